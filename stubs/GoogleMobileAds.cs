// Stand-in for the Google Mobile Ads SDK, an ad service that can't be reached here: only what
// GoogleMobileAdsDemoScript uses. There is no ad server, so every ad fails to load and none is shown.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }

        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// Each builder method ignores its argument and Build returns an empty request, unlike
            /// the SDK's builder, which stores the test device, keywords and extras in the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                return this;
            }

            public Builder SetBirthday(DateTime birthday)
            {
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tag)
            {
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public enum Gender
    {
        Male
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
    }

    /// <summary>
    /// What the banner, the interstitial and the rewarded video share.
    /// </summary>
    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            // Fails inside the LoadAd call itself, whereas the SDK reports the result later, once
            // its request completes.
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad server here" });
        }

        public bool IsLoaded()
        {
            return false;
        }

        public void Show()
        {
        }

        public void Destroy()
        {
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, int x, int y)
        {
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            LoadAd(request);
        }
    }
}
