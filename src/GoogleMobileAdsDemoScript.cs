using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private float deltaTime = 0.0f;
    public Shop Shopss;
    public Text testText;
    float timeLeft = 20f; // in seconds
    public void Start()
    {
#if UNITY_ANDROID
        string appId = "ca-app-pub-0000000000000000~0000000000";
#elif UNITY_IPHONE
        string appId = "ca-app-pub-0000000000000000~1111111111";
#else
        string appId = "unexpected_platform";
#endif

        // Initialize the Google Mobile Ads SDK.
        MobileAds.SetiOSAppPauseOnBackground(true);
        MobileAds.Initialize(appId);

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;

        // Called when an ad request has successfully loaded.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;


        this.RequestBanner();
        this.RequestInterstitial();
        this.RequestRewardBasedVideo();
    }
    public void OnDestroy()
    {
        // Called when the scene is unloaded: the reward based video ad outlives this script.
        rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdLoaded -= this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening -= this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted -= this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication -= this.HandleRewardBasedVideoLeftApplication;
        bannerView.Destroy();
    }
    public void Update()
    {
        // Calculate simple moving average for time to render screen. 0.1 factor used as smoothing
        // value.
        this.deltaTime += (Time.deltaTime - this.deltaTime) * 0.1f;



        timeLeft -= Time.deltaTime;
        leftTime = Mathf.Round(timeLeft);
        Console.WriteLine("update", "asd");

        if (leftTime < 5)
        {
            timeLeft = 180f;
            this.ShowInterstitial();
        }

    }
     static string outputMessage = string.Empty;
    static float leftTime= 0f;

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    private void RequestBanner()
    {
#if UNITY_EDITOR
        string adUnitId = "unused";
#elif UNITY_ANDROID
        string adUnitId = "ca-app-pub-0000000000000000/0000000001";
#elif UNITY_IPHONE
        string adUnitId = "ca-app-pub-0000000000000000/1111111112";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Clean up banner before reusing
        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        // Create a 320x50 banner at top of the screen
        bannerView = new BannerView(adUnitId, AdSize.Banner, 200, 0);


        // Register for ad events.
        bannerView.OnAdLoaded += this.HandleAdLoaded;
        bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleAdOpened;
        bannerView.OnAdClosed += this.HandleAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(this.CreateAdRequest());
    }

    public void RequestInterstitial()
    {
#if UNITY_EDITOR
        string adUnitId = "unused";
#elif UNITY_ANDROID
        string adUnitId = "ca-app-pub-0000000000000000/0000000002";
#elif UNITY_IPHONE
        string adUnitId = "ca-app-pub-0000000000000000/1111111113";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Initialize an InterstitialAd.
        if (interstitial == null)
        {
            this.interstitial = new InterstitialAd(adUnitId);

            // Called when an ad request has successfully loaded.
            this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
            // Called when an ad request failed to load.
            this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
            // Called when an ad is shown.
            this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
            // Called when the ad is closed.
            this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
            // Called when the ad click caused the user to leave the application.
            this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        }

        // Load an interstitial ad.
        if (!interstitial.IsLoaded())
        {
            this.interstitial.LoadAd(this.CreateAdRequest());
        }

        else
        {
            this.interstitial.Show();
        }

    }

    public void RequestRewardBasedVideo()
    {
#if UNITY_EDITOR
        string adUnitId = "unused";
#elif UNITY_ANDROID
        string adUnitId = "ca-app-pub-0000000000000000/0000000003";
#elif UNITY_IPHONE
        string adUnitId = "ca-app-pub-0000000000000000/1111111114";
#else
        string adUnitId = "unexpected_platform";
#endif


        print("Reward video Load");
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);


    }

    //show ınterstitial
     public void ShowInterstitial()
    {
        print("Interstitial Show");
        if (this.interstitial.IsLoaded())
        {
            interstitial.Show();
            this.RequestInterstitial();
        }
        else
        {
            print("Interstitial is not ready yet");
            RequestInterstitial();
        }
    }

    //show reward 
    public void ShowRewardBasedVideo()
    {
        
        if (rewardBasedVideo.IsLoaded())
        {
            print("Reward based video show");
            this.rewardBasedVideo.Show();
            this.RequestRewardBasedVideo();         
            
        }
        else
        {
          

            print("Reward based video ad is not ready yet");
            RequestRewardBasedVideo();
            ShowInterstitial();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 100);
            Shopss.UpdateText();
           
        }
    }



    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }




    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        interstitial.LoadAd(this.CreateAdRequest());
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }
    #endregion


    #region RewardBasedVideo callback handlers



    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(
           "HandleRewardBasedVideoFailedToLoad event received with message: "

                           + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {

        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 100);
        Shopss.UpdateText();

}



public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
{

}

    #endregion
}
