/*
 * Plays levels through the level fixture to the success screen and checks the clear-time readout,
 * the grade, the reward count-up, the best-time record, the lucky spin and the claim back to level
 * select. Level builds the level and patches the UISuccess resource with grade clips, hidden grade
 * objects and coin labels. It also adds a MainUI, then runs 2.1 s. Finish stops the clock at a
 * chosen time, opens the screen and runs 6 s so the count-up settles. Both share the gaming field.
 */
using System;
using System.Linq;
using System.Reflection;
using GameHttps;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ResultsTests : GameTest
{
    /// <summary>
    /// Set by Level; Finish and the tests write its clock fields.
    /// </summary>
    GamingUI gaming;

    // Level `level` started as level select starts it, with the success screen's grade clips, coin labels and "MainUI".
    void Level(int level)
    {
        StartRankServer();
        GameGlobal.LevelGoldReward = 0; // an app restart
        LevelFixture.Build(level);
        var s = Resources.Load<GameObject>("UISuccess").GetComponent<SuccessUI>();
        foreach (GameObject g in new[] { s.BObj, s.AObj, s.SObj, s.SSObj, s.SSSObj })
            Prefabs.Clips((Animation)Prefabs.Add(g, typeof(Animation)), g.name);
        // Edits the loaded prefab itself, so every later Instantiate starts with these objects
        // hidden.
        foreach (GameObject g in new[] { s.BObj, s.AObj, s.SObj, s.SSObj, s.SSSObj, s.BtoA, s.AtoS, s.StoSS, s.SStoSSS,
            s.transform.Find("newbest").gameObject, s.LuckyButton.gameObject }) g.SetActive(false);
        Prefabs.Child(s.LevelCoinObj, "T", typeof(Text));
        Prefabs.Child(s.ExtraCoinObj, "T", typeof(Text));
        var main = Prefabs.Make<MainUI>("MainUI").gameObject;
        Prefabs.Child(main, "Frame");
        Prefabs.Child(main, "SelectLevel").SetActive(false);
        LevelResManager.instance.LoadLevelMap();
        gaming = LevelFixture.Gaming();
        UnityHost.Run(2.1f);
    }

    // The level's clock stopped at `time` and the screen opened, as the goal, the boss or a mode-2 death opens it.
    SuccessUI Finish(float time, bool pass = false)
    {
        // Stopping the clock keeps timeSpend at the value set next.
        gaming.timeSwitch = false;
        gaming.timeSpend = time;
        gaming.isPass = pass;
        var s = Object.Instantiate(Resources.Load<GameObject>("UISuccess")).GetComponent<SuccessUI>();
        UnityHost.Run(6f);
        return s;
    }

    [Fact]
    public void ClearIsTimedGradedPaidDoubledAndClaimedBackToLevelSelect()
    {
        GamePlayerInfo.Instance.PlayerMaxCanPlayLevel = 2;
        GamePlayerInfo.Instance.Gold = "1000";
        Level(2);
        // 25 s of 0.25 s frames gives a clear time starting "00'25'".
        UnityHost.Run(25f, 0.25f);
        GameGlobal.LevelGoldReward = 58; // the run's combo gold
        // Moving the player to the level's end position triggers the success screen.
        LevelFixture.Find(LevelFixture.Player).transform.position = LevelDataMgr.instance.GetCurrentLevelEndPos();
        UnityHost.Run(2.1f);
        var ui = GameObject.Find("UISuccess(Clone)").GetComponent<SuccessUI>();
        UnityHost.Step(0.1f);
        string early = ui.ClearTimeText.text;
        UnityHost.Run(1f);
        Assert.StartsWith("00'25'", ui.ClearTimeText.text);
        // The readout changes between reads, so it counts up to the final time.
        Assert.NotEqual(early, ui.ClearTimeText.text);
        Assert.Equal(gaming.timeSpend, GamePlayerInfo.Instance.GetLastTimeToLevel(2));
        Assert.True(ui.transform.Find("newbest").gameObject.activeSelf);
        UnityHost.Run(0.5f);
        Assert.True(ui.SSObj.activeSelf);
        Assert.True(GamePlayerInfo.Instance.IsContainSSLevel(2));
        Assert.False(ui.GetBtn.interactable);

        UnityHost.Run(4.5f);
        Assert.Equal("538", ui.RewardNumText.text); // level gold 480 plus combo gold 58
        Assert.True(ui.GetBtn.interactable);
        Assert.Equal(1, GamePlayerInfo.Instance.SuccessNum);
        Assert.False(ui.LuckyButton.gameObject.activeSelf);
        ui.DoubleGetBtn.onClick.Invoke();
        UnityHost.Run(2f);
        // 538 tripled is 1614, shown as "1.614K".
        Assert.Equal("1.614K", ui.RewardNumText.text);
        Assert.False(ui.DoubleGetBtn.interactable);

        ui.GetBtn.onClick.Invoke();
        UnityHost.Step(0.02f);
        // 1000 starting gold plus 1614 gives 2614.
        Assert.Equal("2.614K", GamePlayerInfo.Instance.Gold);
        // Unity's == reports destroyed objects as null, so both screens were destroyed.
        Assert.True(ui == null && gaming == null);
        // Child 1 is the "SelectLevel" object added after "Frame".
        Assert.True(MainUI.Instance.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(3, GamePlayerInfo.Instance.PlayerMaxCanPlayLevel);
    }

    // Thresholds (s): modes 1 and 3 "30,40,50,60", faster is better; mode 2 "20,30,40,50,60" survived, longer is better.
    [Theory]
    [InlineData(2, 45f, false, "SObj", "360", "S")]
    [InlineData(2, 45f, true, "StoSS", "480", "SS")]
    [InlineData(5, 45f, false, "SObj", "540", "S")]
    [InlineData(10, 25f, false, "SSSObj", "1.4K", "SSS")]
    public void GradeRewardAndListsFollowTheModeRulesAndTheBestTimeIsKept(int level, float time, bool pass, string shown, string reward, string list)
    {
        // A stored best of 40 s: 45 s keeps 40 with no newbest, and 25 s replaces it and shows
        // newbest.
        GamePlayerInfo.Instance.SetLastTimeToLevel(level, 40f);
        Level(level);
        var ui = Finish(time, pass);
        Assert.True(ui.transform.Find(shown).gameObject.activeSelf);
        Assert.Equal(reward, ui.RewardNumText.text);
        var p = GamePlayerInfo.Instance;
        Assert.Equal(new[] { list == "S", list == "SS", list == "SSS" }, new[] { p.IsContainSLevel(level), p.IsContainSSLevel(level), p.IsContainSSSLevel(level) });
        Assert.Equal(Math.Min(40f, time), p.GetLastTimeToLevel(level));
        Assert.Equal(time < 40f, ui.transform.Find("newbest").gameObject.activeSelf);
    }

    [Fact]
    public void ARewardBeyondTheIntRangeCountsUpAndCanBeClaimed()
    {
        Level(2);
        // 3,000,000,000 exceeds int.MaxValue (2,147,483,647); the expected 3,000,000,360 adds the
        // level's 360.
        GameGlobal.LevelGoldReward = 3000000000;
        var ui = Finish(45f);
        Assert.Equal(BigIntegerUnitCsv.instance.Big2Str(3000000360), ui.RewardNumText.text);
        Assert.True(ui.GetBtn.interactable);
    }

    [Fact]
    public void ThirdWinInARowOpensTheLuckySpinWhoseLandedRowMultipliesTheReward()
    {
        // Two earlier wins make this clear the third; the counter then resets to 0 and the lucky
        // button appears.
        GamePlayerInfo.Instance.SuccessNum = 2;
        GamePlayerInfo.Instance.Gold = "0";
        var win = Prefabs.Make<TriggerWin>("TriggerWin");
        Prefabs.Clips(win.endAni, "end");
        win.triggerResultShow.gos = Enumerable.Range(0, 5).Select(i => Prefabs.Child(win.triggerResultShow.gameObject, "x" + i)).ToArray();
        for (int i = 0; i < 3; i++)
            Prefabs.Child(win.gameObject, "Reel" + i + "/Content", typeof(RectTransform), typeof(VerticalLayoutGroup)).transform.parent.gameObject.AddComponent<SlotTrigger>();
        var cell = Prefabs.Make<SlotCell>("SlotItem", "AssetLib/TriggerWin/SlotItem.prefab");
        Prefabs.Add(cell.gameObject, typeof(RectTransform));
        Prefabs.Add(cell.gameObject, typeof(Image));
        Level(2);
        var ui = Finish(45f);
        Assert.Equal(0, GamePlayerInfo.Instance.SuccessNum);
        Assert.True(ui.LuckyButton.gameObject.activeSelf);

        ui.LuckyButton.onClick.Invoke();
        Assert.False(ui.LuckyButton.interactable);
        Assert.False(ui.DoubleGetBtn.gameObject.activeSelf);
        win = GameObject.Find("TriggerWin(Clone)").GetComponent<TriggerWin>();
        UnityHost.Run(4f);
        // The active result marker's index, 2 to 4, is the multiplier, and each reel's second cell
        // shows it.
        int num = Array.FindIndex(win.triggerResultShow.gos, g => g.activeSelf);
        Assert.Contains(num, new[] { 2, 3, 4 });
        Assert.All(win.GetComponentsInChildren<SlotTrigger>(), r => Assert.Equal(num.ToString(), r.transform.Find("Content").GetChild(1).GetComponent<SlotCell>().numText.text));
        UnityHost.Run(6f);
        Assert.False(win.gameObject.activeSelf);
        // The reward is 360 times the landed number, for example 1080 for 3.
        string reward = BigIntegerUnitCsv.instance.Big2Str(360 * num);
        Assert.Equal(reward, ui.RewardNumText.text);
        ui.GetBtn.onClick.Invoke();
        Assert.Equal(reward, GamePlayerInfo.Instance.Gold);

        var view = new GameObject("SlotView").AddComponent<SlorScrollView>(); // a started scroll view speeds up to its cap
        var content = Prefabs.Child(view.gameObject, "Content", typeof(RectTransform)).GetComponent<RectTransform>();
        // The content is stored in ScrollRect's private m_Content, so it is hooked up by
        // reflection.
        typeof(ScrollRect).GetField("m_Content", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(view, content);
        view.StartRotate(0, 5f, 100f, 400f, null);
        UnityHost.Run(1f, 0.05f);
        Assert.Equal(-90f, content.position.y, 0);
    }

    [Fact]
    public void ClearThatOpensTheNextChapterClaimsBackToItsFirstLevel()
    {
        GamePlayerInfo.Instance.PlayerMaxCanPlayLevel = 10;
        GamePlayerInfo.Instance.Tutorial3 = 1;
        Level(10);
        UnityHost.Run(0.5f);
        // Five hits defeat level 10's boss, and the claim goes on to level 11.
        for (int i = 0; i < 5; i++) gaming.DecBossHp();
        UnityHost.Run(9f);
        GameObject.Find("UISuccess(Clone)").GetComponent<SuccessUI>().GetBtn.onClick.Invoke();
        Assert.Equal(11, GameGlobal.CurrentLevelID);
        Assert.True(MainUI.Instance.transform.GetChild(1).gameObject.activeSelf);
    }
}
