/*
 * Drives the game through Program.Step events under xUnit and checks the scene, PlayerPrefs and
 * engine state each scenario leaves. xUnit makes a new instance per test, so the constructor gives
 * every test emptied PlayerPrefs and a freshly loaded scene. The tests share the static scene
 * list, Input, Time, AudioListener and the PlayerPrefs file, so they must not run in parallel.
 */
using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    /// <summary>
    /// A field-like event keeps its handlers in a private instance field of the same name, which
    /// the ads test reads with these flags.
    /// </summary>
    private const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
    private static CanvasController Canvas { get { return Object.FindObjectOfType<CanvasController>(); } }
    private static BallControlScript Ball { get { return Object.FindObjectOfType<BallControlScript>(); } }
    private static Rigidbody Body { get { return Ball.GetComponent<Rigidbody>(); } }
    private static Transform MainCamera { get { return Camera.main.transform; } }

    private static void Steps(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Step(line);
        }
    }

    private static void AssertShown(string shown, params GameObject[] objects)
    {
        Assert.Equal(shown, Program.Shown(objects));
    }

    [Fact]
    public void FirstLaunchSeedsDefaultsAndLaterLaunchKeepsThem()
    {
        // With nothing saved, the first launch must write Money 10, Life 5 and CurrentLevel 0, and
        // leave the ball locked even though BuildScene sets isUse true. The second Start stands
        // for a later launch reading 42 and 2 back.
        Assert.Equal(new[] { 10, 5, 0 }, new[] { PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("Life"), PlayerPrefs.GetInt("CurrentLevel") });
        Assert.Equal(1, PlayerPrefs.GetFloat("MyAudio"));
        Assert.Equal("5", Canvas.lifeText.text);
        Assert.Equal("10", Canvas.moneyText.text);
        Assert.False(Ball.isUse);

        PlayerPrefs.SetInt("Money", 42);
        PlayerPrefs.SetInt("Life", 2);
        Program.Start();
        Assert.Equal("42", Canvas.moneyText.text);
        Assert.Equal("2", Canvas.lifeText.text);
    }

    [Fact]
    public void PanelsOpenOneAtATimeAndToggle()
    {
        // Opening the shop must close settings, and clicking an open panel closes it.
        Steps("click settings", "click shop");
        AssertShown("01", Canvas.settingPanel, Canvas.shopPanel);
        Steps("click settings");
        AssertShown("10", Canvas.settingPanel, Canvas.shopPanel);
        Steps("click settings", "click myballs", "click ballshop");
        AssertShown("0011", Canvas.settingPanel, Canvas.shopPanel, Program.myBallsPanel, Program.ballShopPanel);
        Steps("click myballs", "click ballshop");
        AssertShown("00", Program.myBallsPanel, Program.ballShopPanel);
    }

    [Fact]
    public void GameStartHidesButtonsUnlocksBallAndRunsTime()
    {
        // Zeroed first so the check below shows the start click sets it to 1.
        Time.timeScale = 0;
        Steps("click start");
        AssertShown("0", Canvas.bottomButtons);
        Assert.True(Ball.isUse);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DragThrowsTheBallOnceUntilBallReset()
    {
        Steps("click start", "press 540 900", "release 540 1500");
        Assert.Equal(14, Body.velocity.y, 3);
        AssertShown("110", Canvas.Lifes);
        Steps("frames 60");
        // The release frame and the 60 frames each move the ball 14/60 units, so y = 1 + 61 × 14 /
        // 60 ≈ 15.23.
        Assert.Equal(15.23, Ball.transform.position.y, 2);

        // Without a ball reset, a second drag must change neither the velocity nor the markers.
        Steps("press 540 900", "release 540 1500");
        Assert.Equal(14, Body.velocity.y, 3);
        AssertShown("110", Canvas.Lifes);

        Steps("click ballreset", "press 540 900", "release 1080 900");
        Assert.True(Body.velocity.x > 0);
        AssertShown("100", Canvas.Lifes);
    }

    [Fact]
    public void NoThrowWhileLockedOrOnReleaseWithoutPress()
    {
        // The first drag comes before start, while the ball is locked; after start, a release
        // alone must not launch the ball either.
        Steps("press 540 900", "release 540 1500");
        Steps("click start", "release 540 1500");
        Assert.Equal(0, Body.velocity.y);
        AssertShown("111", Canvas.Lifes);
    }

    [Fact]
    public void UseLifeHidesMarkersFromLastAndFullLifeShowsThem()
    {
        // UseLife returns the markers left, 2, 1, 0, and stays at 0 once none is left.
        Assert.Equal(new[] { 2, 1, 0, 0 }, new[] { Canvas.UseLife(), Canvas.UseLife(), Canvas.UseLife(), Canvas.UseLife() });
        AssertShown("000", Canvas.Lifes);
        Steps("click fulllife");
        AssertShown("111", Canvas.Lifes);
    }

    [Fact]
    public void OnlyTheTriggerTagPassesTheLevel()
    {
        Steps("hit Wall");
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.False(Body.isKinematic);
        Steps("hit Trigger");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(Body.isKinematic);
    }

    [Fact]
    public void CollisionPlaysTheSound()
    {
        Steps("bump");
        Assert.True(Ball.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void StopTheBallFreezesAndBallResetFreesIt()
    {
        Steps("click stopball");
        Assert.True(Body.isKinematic);
        Steps("click ballreset");
        Assert.False(Body.isKinematic);
        Assert.True(Ball.isUse);
    }

    [Fact]
    public void CameraFollowsTheBallAboveUpperBoundAndReturnsBelow()
    {
        Steps("click stopball");
        Ball.transform.position = new Vector3(0, 8, 0);
        // 600 frames are 10 s of game time, long enough for the camera to settle.
        Steps("frames 600");
        Assert.Equal(10, MainCamera.position.y, 2);
        Assert.Equal(10, Camera.main.orthographicSize, 2);

        Ball.transform.position = new Vector3(0, 1, 0);
        Steps("frames 600");
        Assert.Equal(3.2, MainCamera.position.y, 2);
        Assert.Equal(5.6, Camera.main.orthographicSize, 2);
    }

    [Fact]
    public void OverviewTurnsInputOffAndResetsTheGame()
    {
        Steps("click start", "press 540 900", "release 540 1500", "frames 30", "click overview", "frames 600");
        Assert.Equal(1, Ball.transform.position.y);
        Assert.True(Body.isKinematic);
        Assert.False(Ball.isUse);
        AssertShown("111", Canvas.Lifes);
        Assert.Equal(14.2, MainCamera.position.y, 2);
        Assert.Equal(16.25, Camera.main.orthographicSize, 2);

        Steps("click overview", "frames 600");
        Assert.True(Ball.isUse);
        Assert.Equal(3.2, MainCamera.position.y, 2);
    }

    [Fact]
    public void RampCameraFollowsInsideItsBox()
    {
        Steps("click stopball");
        Ball.transform.position = new Vector3(5, 3, 1);
        Steps("frames 1");
        // x 5 is held to xMax 2, y 3 lies inside 0 to 8, and z is expected at the ball's 1 plus
        // distance -6, giving (2, 3, -5).
        Assert.Equal(new Vector3(2, 3, -5), Program.rampCamera.position);
    }

    [Fact]
    public void VolumeIsSavedAndRestoredOnNextLaunch()
    {
        Steps("volume 0.25");
        Assert.Equal(0.25f, AudioListener.volume);
        // Reset so the 0.25 after the next Start can only come from PlayerPrefs.
        AudioListener.volume = 1;
        Program.Start();
        Assert.Equal(0.25f, AudioListener.volume);
    }

    [Fact]
    public void HomeReloadsTheSceneAndKeepsPlayerPrefs()
    {
        var canvas = Canvas;
        Steps("click settings", "hit Trigger", "click home");
        // A different CanvasController proves the scene was rebuilt; the level passed before it
        // stays saved.
        Assert.NotSame(canvas, Canvas);
        AssertShown("0", Canvas.settingPanel);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void AdsShowInterstitialOnTimerAndGiveCoins()
    {
        var stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // 900 frames are 15 s and 600 more bring 25 s, so the interstitial must show once in
        // between.
        Steps("frames 900");
        Assert.DoesNotContain("Interstitial Show", output.ToString());
        Steps("frames 600");
        Console.SetOut(stdout);
        // This Assert.Single counts the output lines equal to Interstitial Show.
        Assert.Single(output.ToString().Split('\n'), "Interstitial Show");
        var interstitial = typeof(GoogleMobileAdsDemoScript).GetField("interstitial", Hidden).GetValue(Object.FindObjectOfType<GoogleMobileAdsDemoScript>());
        Assert.Single(((Delegate)typeof(Ad).GetField("OnAdClosed", Hidden).GetValue(interstitial)).GetInvocationList());

        Steps("click reward", "click home");
        // From the seeded 10 coins each reward adds 100: 110 after the click, then 210 after
        // OnAdRewarded is raised by hand as the ad service would.
        Assert.Equal("110", Canvas.moneyText.text);
        ((Delegate)typeof(RewardBasedVideoAd).GetField("OnAdRewarded", Hidden).GetValue(RewardBasedVideoAd.Instance)).DynamicInvoke(null, new Reward());
        Assert.Equal("210", Canvas.moneyText.text);
    }
}
