using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Ads = ExternalAndroidController;

public class AdTests : HostTest
{
    /// <summary>
    /// Matches whole log lines only: Count("PlayAd(0)") counts entries equal to "[android]
    /// PlayAd(0)", so a line with other text around the call is not counted.
    /// </summary>
    static int Count(string call) { return Engine.Log.Count(l => l == "[android] " + call); }

    [Fact]
    public void AdSwitchPicksTheBuildTypeAndOtherValuesKeepTheLast()
    {
        // Value 1 selects GUANGGAOBAO and 0 selects SHENHEBAO; a value that is neither, like 7,
        // leaves the type from the previous Init in place.
        Environment.SetEnvironmentVariable("AD_SWITCH", "1");
        Ads.Inter.Init();
        Assert.Equal(Ads.GameType.GUANGGAOBAO, Ads.Inter.G_gameType);
        Environment.SetEnvironmentVariable("AD_SWITCH", "7");
        Ads.Inter.Init();
        Assert.Equal(Ads.GameType.GUANGGAOBAO, Ads.Inter.G_gameType);
        // An ObAd call right after the value-7 Init logs no PlayAd(0), while one after the value-0
        // Init logs one.
        Ads.Inter.ObAd();
        Assert.Equal(0, Count("PlayAd(0)"));
        Environment.SetEnvironmentVariable("AD_SWITCH", "0");
        Ads.Inter.Init();
        Assert.Equal(Ads.GameType.SHENHEBAO, Ads.Inter.G_gameType);
        Ads.Inter.ObAd();
        Assert.Equal(1, Count("PlayAd(0)"));
    }

    [Fact]
    public void ObAdPlaysInTheAdBuild()
    {
        Environment.SetEnvironmentVariable("AD_SWITCH", "1");
        Ads.Inter.Init();
        Ads.Inter.ObAd();
        Assert.Equal(1, Count("PlayAd(0)"));
    }

    [Fact]
    public void FirstOpeningOfASceneShowsOneAdAndTheSecondNone()
    {
        StartGame();
        // The first opening of the main menu shows exactly one ad, logged as either PlayAd(0) or
        // showVideoAd(); GetOnFirstOpenScene(3) answers true on repeated calls, so asking does not
        // use the flag up.
        Assert.Equal(1, Count("PlayAd(0)") + Count("showVideoAd()"));
        Assert.True(Ads.Inter.GetOnFirstOpenScene(3));
        Assert.True(Ads.Inter.GetOnFirstOpenScene(3));

        Click("ButtonCreatePlayMode");
        Engine.RunFrame();
        Click("ButtonMainMenu");
        Engine.RunFrame();
        // Coming back to the main menu from the editor adds one more ad, two in all.
        Assert.Equal(2, Count("PlayAd(0)") + Count("showVideoAd()"));
    }

    [Fact]
    public void PushAdHidesOutsideTheMainMenuAndShowsOnReturn()
    {
        StartGame();
        Engine.Run(0.5f);
        // These counts are taken once the menu has settled, so the later asserts measure only what
        // each scene switch adds.
        int shown = Count("showPushAd()"), hidden = Count("hidePushAd()");
        Click("ButtonCreatePlayMode");
        Engine.Run(0.5f);
        Assert.Equal(hidden + 1, Count("hidePushAd()"));
        Click("ButtonMainMenu");
        Engine.Run(0.5f);
        Assert.Equal(shown + 1, Count("showPushAd()"));
        Assert.Equal(hidden + 1, Count("hidePushAd()"));

        // After a second pass through Load one poller is left: leaving the menu hides the ad once.
        GameSceneInit.LoadScene("MainMenu");
        Engine.Run(1.5f);
        hidden = Count("hidePushAd()");
        Click("ButtonCreatePlayMode");
        Engine.Run(0.5f);
        Assert.Equal(hidden + 1, Count("hidePushAd()"));
    }

    [Fact]
    public void TimerLogsOnKeyAndTheAdBuildShowsAVideoEveryMinute()
    {
        Environment.SetEnvironmentVariable("AD_SWITCH", "1");
        StartGame();
        Engine.PressKey(KeyCode.L);
        string logged = Engine.Log.Single(l => l.StartsWith("运行时间："));
        // Substring(5) drops the five-character label; StartGame waited 1.2 s, yet the printed
        // time is only 0.1 to 0.5 s, so the timer counts only part of that wait.
        Assert.InRange(double.Parse(logged.Substring(5)), 0.1, 0.5);
        // Videos come at one-minute marks: none after 59 s of play, and two after 121 s.
        Engine.Run(59);
        Assert.Equal(0, Count("showVideoAd()"));
        Engine.Run(62);
        Assert.Equal(2, Count("showVideoAd()"));
        // A second pass through Load starts the minute again instead of adding a second timer.
        GameSceneInit.LoadScene("MainMenu");
        // After the reload, another 62 s gives exactly one more video, three in all.
        Engine.Run(62);
        Assert.Equal(3, Count("showVideoAd()"));
    }

    [Fact]
    public void EveryAdTime30sPlaysAnAdEveryHalfMinute()
    {
        StartGame();
        int before = Count("PlayAd(0)");
        // EveryAdTime30s runs only once it is started as a coroutine; its ads come at 30 s and 60
        // s, hence none at 29.5 s and two at 60.5 s.
        GameTimeController.Inter.StartCoroutine(GameTimeController.Inter.EveryAdTime30s());
        Engine.Run(29.5f);
        Assert.Equal(before, Count("PlayAd(0)"));
        Engine.Run(31);
        Assert.Equal(before + 2, Count("PlayAd(0)"));
    }

    [Fact]
    public void LoadSceneGoesThroughTheLoadSceneToTheOneAskedFor()
    {
        StartGame();
        GameSceneInit.LoadScene("createTrackScenePlayMode");
        // One frame after LoadScene the Load scene is active, and the requested scene follows
        // within 1.1 s.
        Engine.RunFrame();
        Assert.Equal("Load", Scene());
        Engine.Run(1.1f);
        Assert.Equal("createTrackScenePlayMode", Scene());
    }

    [Fact]
    public void NewDayOnlyOnceAndOddsAtTheirLimits()
    {
        // With each test's fresh data folder, isNewDay answers true once and then false; OddsEvent
        // treats 1 as certain and -1 as never, checked over 50 draws so that a random outcome
        // would show.
        Assert.True(Ads.isNewDay());
        Assert.False(Ads.isNewDay());
        for (int i = 0; i < 50; i++)
        {
            Assert.True(Ads.Inter.OddsEvent(1));
            Assert.False(Ads.Inter.OddsEvent(-1));
        }
    }
}
