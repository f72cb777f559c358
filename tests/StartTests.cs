/*
 * Boots the game the way the host scene does and checks start-up and analytics. Launch builds
 * "Client" with the launcher, music, FPS and analytics components, adds a camera and steps one
 * frame. Before launching, the tests clear singletons and globals so the assertions prove the
 * launcher recreated them. The constructor starts the rank server the launch login talks to.
 */
using System.Linq;
using System.Threading;
using GameHttps;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    public StartTests() { StartRankServer(); }

    // The host's scene: "Client" with the launcher, music, FPS counter and analytics start, and the camera.
    static void Launch()
    {
        var client = new GameObject("Client");
        foreach (var t in new[] { typeof(GS2GameLauncher), typeof(SoundBgMusicHelp), typeof(HUDFPS), typeof(RecordInitialization) })
            client.AddComponent(t);
        client.GetComponent<HUDFPS>().enabled = false; // off until the loading screen goes
        var music = client.GetComponent<SoundBgMusicHelp>();
        (music.Bg1, music.Bg2, music.Bg3) = (Resources.Load<AudioClip>("Bg1"), Resources.Load<AudioClip>("Bg2"), Resources.Load<AudioClip>("Bg3"));
        client.GetComponent<AudioSource>().clip = music.Bg1;
        new GameObject("Main Camera").AddComponent<Camera>();
        // One frame lets the new components start.
        UnityHost.Step(0.02f);
    }

    [Fact]
    public void LauncherStartsSystemsLoadsDataLogsInAndLeavesLoadingForMainMenu()
    {
        GamePlayerInfo.Instance.Gold = "2.5K";
        GamePlayerInfo.Instance.PlayerMaxCanPlayLevel = 12; // chapter 2
        UnityHost.Reset(true);
        var oldTips = TipCCSystem.Instance;
        // Cleared so the NotNull checks show the launcher created these.
        WinVHSysMgr.Instance = null;
        FlyCoinSystem.Instance = null;
        GameGlobal.token = null;
        GameGlobal.CurrentLevelID = GameGlobal.CurrentChapter = 0; // an app restart
        Prefabs.Make<LoadingUI>("LoadingUI");
        Prefabs.Make<MainUI>("MainUI");

        Launch();
        Assert.NotNull(WinVHSysMgr.Instance);
        Assert.NotNull(FlyCoinSystem.Instance);
        // A fresh instance proves the tips system was rebuilt instead of reused.
        Assert.NotSame(oldTips, TipCCSystem.Instance);
        Assert.Equal(50, LevelDataManagerCsv.instance.GetLevelDataList().Count);
        Assert.NotEmpty(RacketItemDataManagerCsv.instance.Type1Datalist);
        Assert.Equal("1K", BigIntegerUnitCsv.instance.Big2Str(1000));
        Assert.NotEmpty(SingleBase<ConfigDataManager>.Instance.units);
        Assert.Equal("2.5K", GamePlayerInfo.Instance.Gold);

        // Polls up to 250 times 20 ms, about 5 s, for the login token.
        for (int i = 0; i < 250 && GameGlobal.token == null; i++) { Thread.Sleep(20); UnityHost.Step(0.02f); }
        Assert.NotNull(GameGlobal.token);
        Assert.NotNull(GameObject.Find("MainUI(Clone)"));
        UnityHost.Step(0.02f);
        // The loading screen is gone one frame after the main menu appears.
        Assert.Null(GameObject.Find("LoadingUI(Clone)"));
        Assert.True(GameObject.Find("Client").GetComponent<HUDFPS>().enabled);
        Assert.Equal("Bg1", GameObject.Find("Client").GetComponent<AudioSource>().clip.name);
        UnityHost.Run(2f);
        // After 2 s the music has moved on from Bg1 to Bg2.
        Assert.Equal("Bg2", GameObject.Find("Client").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void AnalyticsEventsReachAllFourServices()
    {
        // A stored value of 0 shows up as Register "0" in LoginLog.
        GamePlayerInfo.Instance.IsFirstLogin = 0;
        UnityHost.Reset(true);
        AnalyticsLog.Events.Clear();
        Launch();
        GameGlobal.CurrentLevelID = 7;
        GameGlobal.BoomNum = 3;
        GamePlayerInfo.Instance.UsingPreItemID = 2;
        var record = RecordDataMgr.Instance;
        record.LevelEnter();
        record.LevelFinnish("SS", "41.5");
        record.ADShow(UnityADType.FullHp);
        record.PartUpgrade(3, 4);

        var services = new[] { "Flurry", "UnityAnalytics", "TalkingData", "MTA" };
        foreach (var (name, key, value) in new[] { ("LoginLog", "Register", "0"), ("LevelEnter", "PrePropType", "2"),
            ("LevelFinnish", "VirusKilled", "3"), ("ADShow", "ADType", "FullHp"), ("PartUpgrade", "LevelAfter", "4") })
            Assert.Equal(services, AnalyticsLog.Events.Where(e => e.Name == name && (string)e.Parameters[key] == value).Select(e => e.Service));
        Assert.Equal("7", AnalyticsLog.Events.First(e => e.Name == "LevelFinnish").Parameters["LevelID"]);
        // Resets the static level so later tests don't inherit 7.
        GameGlobal.CurrentLevelID = 0;
    }
}
