/*
 * Drives the in-level HUD through whole play sessions. Play builds a level with LevelFixture,
 * opens the GamingUI screen and advances engine time. The tests then feed collisions, button
 * clicks and more time, and assert on the HUD's texts, fills, tag positions and animations. The ui
 * and player fields are set by Play and read by every helper, so Touch, WallHit and FullHearts
 * only work after Play has run. Tests set player progress flags before Play where a tutorial must
 * be skipped or an unlock reached.
 */
using System.Linq;
using GS2;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    /// <summary>
    /// The HUD instance opened by Play; null until Play runs.
    /// </summary>
    GamingUI ui;
    Unit player;

    // The level as SelectLevelUI starts it, run for `run` seconds; the prefab's heartbeat starts hidden with a looping clip.
    void Play(int level, float run = 2.1f, System.Action prepare = null)
    {
        LevelFixture.Build(level);
        // Runs after Build has registered the prefabs but before the map and HUD are cloned, so a
        // test can add children or components to a prefab and find them in the clones.
        prepare?.Invoke();
        var hud = Resources.Load<GameObject>("UIGaming").GetComponent<GamingUI>();
        hud.HeartBeatObj.SetActive(false);
        var beat = hud.HeartBeatObj.GetComponent<AudioSource>();
        beat.clip = Resources.Load<AudioClip>("heartbeat");
        beat.loop = true;
        // Pinning ProgressRight at x=600 fixes the scale of every tag position asserted below: a
        // threshold of t seconds lands at t/60 of 600, so 50 gives 500 and 30 gives 300.
        hud.ProgressRight.position = new Vector3(600, 0, 0);
        LevelResManager.instance.LoadLevelMap();
        player = LevelFixture.Find(LevelFixture.Player);
        ui = LevelFixture.Gaming();
        // The default 2.1 seconds lets the HUD finish its intro; the first test shows the clock
        // still off at 0.1 s and running 2 s later.
        UnityHost.Run(run);
    }

    void Touch(GameObject go, string message = "OnCollisionEnter")
    {
        // The contact point sits one unit to the right of the player, with its normal pointing
        // back at the player, and the collider is the player's actor, so the touched object reacts
        // as if the player ran into it.
        go.SendMessage(message, new Collision(player.actor.GetComponent<Collider>(),
            new ContactPoint(player.transform.position + Vector3.right, -Vector3.right)));
        // 0.4 s of play lets whatever the touch sets off run on before the caller asserts.
        UnityHost.Run(0.4f);
    }

    /// <summary>
    /// In these tests each call costs one heart: two calls take HP from 3/3 to 1/3.
    /// </summary>
    void WallHit() { Touch(LevelFixture.Find(LevelFixture.Floor).gameObject, "OnCollisionStay"); }

    int FullHearts()
    {
        // Counts heart slots, HeartItem and its siblings, that are shown and still have their
        // first child, the "full" mark, active.
        return ui.Hhu.HeartItem.transform.parent.Cast<Transform>().Count(h => h.gameObject.activeSelf && h.GetChild(0).gameObject.activeSelf);
    }

    /// <summary>
    /// One 0.02 s frame lets destroyed objects go and new ones run Start before the asserts.
    /// </summary>
    void Click(UnityEngine.UI.Button b) { b.onClick.Invoke(); UnityHost.Step(0.02f); }

    [Fact]
    public void HudPlaysIntroThenRunsClockDrainsBarAndShowsHeartsAndLowHpPulse()
    {
        // At 0.1 s the intro is still playing, so the clock is off and pause is disabled.
        Play(2, 0.1f);
        Assert.True(ui.ani.IsPlaying("beforeStart"));
        Assert.False(ui.PauseBtn.interactable);
        Assert.False(ui.timeSwitch);
        Assert.Equal("3/3", ui.HpText.text);
        Assert.Equal(3, FullHearts());
        Assert.Equal(400f, ui.SSTag.position.x, 2); // thresholds 30,40,50,60: SS at 40/60 of the bar
        Assert.Equal(500f, ui.STag.position.x, 2);
        Assert.False(ui.SSSTag.gameObject.activeSelf);

        UnityHost.Run(2f);
        Assert.True(ui.timeSwitch);
        Assert.True(ui.PauseBtn.interactable);
        // After the intro the clock runs; 15.05 s more reads 15 seconds, and the draining bar
        // holds 1 - 15/60 = 0.75.
        UnityHost.Run(15.05f);
        Assert.StartsWith("00'15'", ui.CountTimeText.text);
        Assert.Equal(1 - 15f / 60, ui.ProgressBar.fillAmount, 2);
        Assert.True(ui.PulseNormal.activeSelf);

        // At 2/3 there is no heartbeat; only the second hit, at 1/3, switches to the fast pulse
        // and starts the looping clip Play set up.
        WallHit();
        Assert.False(ui.HeartBeatObj.activeSelf);
        WallHit();
        Assert.Equal("1/3", ui.HpText.text);
        Assert.Equal(1, FullHearts());
        Assert.True(ui.PulseFast.activeSelf);
        Assert.False(ui.PulseNormal.activeSelf);
        Assert.True(ui.HeartBeatObj.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SurvivalModeBarFillsTowardSssAndHidesTheKillCounter()
    {
        // Marks the level-5 tutorial as seen so the clock starts; without it TutorialUI2 holds the
        // level, as the theory test shows.
        GamePlayerInfo.Instance.Tutorial2 = 1;
        Play(5, 12.1f);
        Assert.Equal(0, ui.ProgressBar.fillOrigin);
        Assert.Equal(ui.timeSpend / 60, ui.ProgressBar.fillAmount, 2); // thresholds read reversed: SSS 60, SS 50, S 40, A 30
        // In this mode SSS at 60 sits at the bar's end, 600, and A at 30 at 300.
        Assert.Equal(600f, ui.SSSTag.position.x, 2);
        Assert.Equal(500f, ui.SSTag.position.x, 2);
        Assert.Equal(300f, ui.ATag.position.x, 2);
        Assert.True(ui.SSSTag.gameObject.activeSelf);
        Assert.False(ui.EliminateNumText.gameObject.activeSelf);
    }

    [Fact]
    public void PauseFreezesClockContinueResumesRestartReplaysAndReturnOpensLevelSelect()
    {
        Play(2, 3f);
        Click(ui.PauseBtn);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(ui.Trans.gameObject.activeSelf);
        string clock = ui.CountTimeText.text;
        // Frames still run while paused; only the clock text must stay put.
        UnityHost.Run(1f);
        Assert.Equal(clock, ui.CountTimeText.text);
        Click(ui.ContinueBtn);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ui.Trans.gameObject.activeSelf);
        UnityHost.Run(0.5f);
        Assert.NotEqual(clock, ui.CountTimeText.text);

        WallHit();
        // Moves the player off the start so the restart's reset of position is visible.
        player.transform.position = new Vector3(5, 0, 5);
        Click(ui.RestartBtn);
        Assert.Equal("3/3", ui.HpText.text);
        Assert.Equal("00'00'00", ui.CountTimeText.text);
        Assert.Equal(LevelDataMgr.instance.GetCurrentLevelStartPos(), player.transform.position);
        Assert.False(ui.timeSwitch);
        // Restart replays the intro, so the clock is off until another 2.1 s pass.
        UnityHost.Run(2.1f);
        Assert.True(ui.timeSwitch);

        // Return needs a MainUI prefab to open; its SelectLevel child starts hidden, and the final
        // assert expects child 1 shown after Return.
        var menu = Prefabs.Make<MainUI>("MainUI");
        Prefabs.Clips(menu.gameObject.AddComponent<Animation>(), "startGame");
        Prefabs.Child(menu.gameObject, "Frame");
        Prefabs.Child(menu.gameObject, "SelectLevel").SetActive(false);
        Click(ui.ReturnBtn);
        Assert.Null(GamingUI.Instance);
        Assert.True(MainUI.Instance.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void FirstPlayTutorialPagesRunBackToFrontThenTheLevelStartsAndFirstSpringHitTeachesOnce()
    {
        Play(1, 2.1f, () =>
        {
            var tutorial = Resources.Load<GameObject>("TutorialUI1");
            // Hides the prefab's first page and adds page2, so the order can be followed: page2 is
            // the one clicked first.
            tutorial.transform.GetChild(0).gameObject.SetActive(false);
            var page = Prefabs.Child(tutorial, "page2");
            page.AddComponent<TutorialItem>().tu = tutorial.GetComponent<TutorialUI>();
            Prefabs.Add(page, typeof(TutorialItem));
        });
        // Showing the tutorial records it as seen, while the clock waits for the pages.
        Assert.Equal(1, GamePlayerInfo.Instance.Tutorial1);
        Assert.False(ui.timeSwitch);
        var shown = GameObject.Find("TutorialUI1(Clone)").transform;
        // Clicking page2 removes it, leaving one page, which is now shown.
        Click(shown.GetChild(1).GetComponent<TutorialItem>().BgBtn);
        Assert.Equal(1, shown.childCount);
        Assert.True(shown.GetChild(0).gameObject.activeSelf);
        Click(shown.GetChild(0).GetComponent<TutorialItem>().BgBtn);
        // The last page closes the whole screen; Unity's overloaded == reports the destroyed
        // transform as null, which Assert.Null would not see.
        Assert.True(shown == null);
        Assert.True(ui.timeSwitch);

        var spring = LevelFixture.Find(LevelFixture.Spring).gameObject;
        // The first spring hit pauses the game behind TutorialUI4; dismissing it resumes, and a
        // second hit opens no tutorial.
        Touch(spring);
        Assert.Equal(0f, Time.timeScale);
        Click(GameObject.Find("TutorialUI4(Clone)").transform.GetChild(0).GetComponent<TutorialItem>().BgBtn);
        Assert.Equal(1f, Time.timeScale);
        Touch(spring);
        Assert.Null(GameObject.Find("TutorialUI4(Clone)"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData(5, "TutorialUI2")]
    [InlineData(10, "TutorialUI3")]
    public void LevelsFiveAndTenOpenTheirOwnTutorialBeforeStarting(int level, string screen)
    {
        Play(level);
        Assert.NotNull(GameObject.Find(screen + "(Clone)"));
        Assert.False(ui.timeSwitch);
    }

    [Fact]
    public void TutorialAlreadySeenIsSkipped()
    {
        GamePlayerInfo.Instance.Tutorial1 = 1;
        Play(1);
        Assert.Null(GameObject.Find("TutorialUI1(Clone)"));
        Assert.True(ui.timeSwitch);
    }

    [Fact]
    public void RefillButtonShowsAtHalfHpOrLessAndRefillsHp()
    {
        Play(2);
        // One hit leaves 2/3, above half, so no refill button; the second, at 1/3, shows it.
        WallHit();
        Assert.False(ui.FullHpAdBtn.gameObject.activeSelf);
        WallHit();
        Assert.True(ui.FullHpAdBtn.gameObject.activeSelf);
        Click(ui.FullHpAdBtn);
        Assert.Equal("3/3", ui.HpText.text);
        Assert.Equal(3, FullHearts());
        Assert.False(ui.FullHpAdBtn.gameObject.activeSelf);
    }

    [Fact]
    public void ComboBallsPayGoldChainWithinTheWindowAndCountKillsToThePass()
    {
        Play(2, 2.1f, () =>
        {
            // Adds five balls under LevelMap01's "Balls" so the map clone carries them; ordering
            // by name lines them up 0 to 4.
            for (int i = 0; i < 5; i++)
                Prefabs.Child(Resources.Load<GameObject>("LevelMap01"), "Balls/" + i, typeof(SphereCollider), typeof(ComboBall))
                    .AddComponent<MeshRenderer>();
        });
        var balls = Object.FindObjectsOfType<ComboBall>().OrderBy(b => b.name).Select(b => b.gameObject).ToArray();
        // The counter's starting color, which restart must bring back after the pass turned it
        // green.
        Color plain = ui.EliminateNumText.color;
        // A first ball pays the base 10 gold and hides its mesh; a second within the window pays
        // 10 × 1.2 = 12 and shows combo 1.
        Touch(balls[0]);
        Assert.Equal("+10", ui.GoldBuff.text);
        Assert.True(ui.perfectAni.IsPlaying("perfect_show"));
        Assert.False(balls[0].GetComponentInChildren<MeshRenderer>().enabled);
        Touch(balls[1]);
        Assert.Equal("+12", ui.GoldBuff.text); // GoldVaue 10 at rate 1.2
        Assert.Equal("1", ui.ComboNum.text);
        // Touching an eliminated ball again pays nothing: gold stays 10 + 12 = 22 and kills stay
        // 2.
        Touch(balls[1]);
        Assert.Equal(22, (int)GameGlobal.LevelGoldReward);
        Assert.Equal("消灭病毒数:  2/5", ui.EliminateNumText.text);

        // 2.5 s without a ball lets the combo lapse: the label plays its disappear clip and the
        // next ball pays 10 again.
        UnityHost.Run(2.5f);
        Assert.True(ui.perfectAni.IsPlaying("perfect_disappear"));
        Touch(balls[2]);
        Assert.Equal("+10", ui.GoldBuff.text);
        Touch(balls[3]);
        Assert.False(ui.isPass);
        // The fifth of five kills meets the pass and turns the counter green.
        Touch(balls[4]);
        Assert.Equal("消灭病毒数:  5/5", ui.EliminateNumText.text);
        Assert.Equal(Color.green, ui.EliminateNumText.color);
        Assert.True(ui.isPass);

        // Restart shows and re-enables every ball and zeroes the counter and pass.
        Click(ui.RestartBtn);
        Assert.True(balls[0].GetComponentInChildren<MeshRenderer>().enabled);
        Assert.True(balls[0].GetComponent<SphereCollider>().enabled);
        Assert.Equal("消灭病毒数:  0/5", ui.EliminateNumText.text);
        Assert.False(ui.isPass);
        Assert.Equal(plain, ui.EliminateNumText.color);
    }

    [Fact]
    public void BossLevelShowsBossBarPointsArrowToNearestBombAndBossDeathOpensSuccess()
    {
        // Skips level 10's tutorial and makes 10 the furthest level, so the win shows it rising to
        // 11; the rank server answers the success screen's upload.
        GamePlayerInfo.Instance.Tutorial3 = 1;
        GamePlayerInfo.Instance.PlayerMaxCanPlayLevel = 10;
        StartRankServer();
        Play(10);
        Assert.True(ui.BossHpTrans.gameObject.activeSelf);
        Assert.Equal("病毒王", ui.BossName.text);
        var bombs = ui.GetCurrentRandomPlace().sceneBombList;
        Assert.Equal(3, bombs.Count);
        // Far from every bomb, the arrow shows 400 units from (540, 1124) toward the bombs; next
        // to a bomb it hides.
        player.transform.position = new Vector3(100, 0, 100);
        UnityHost.Run(0.6f);
        Assert.True(ui.ArrowImg.gameObject.activeSelf);
        var arrow = ui.ArrowImg.transform.position; // 400 from its anchor, toward the bombs at the lower left
        Assert.Equal(400f, (arrow - new Vector3(540, 1124, 0)).magnitude, 1);
        Assert.True(arrow.x < 300 && arrow.y < 900);
        player.transform.position = bombs[0].transform.position + Vector3.right;
        UnityHost.Run(0.6f);
        Assert.False(ui.ArrowImg.gameObject.activeSelf);

        // Each touched bomb leaves sceneBombList and takes a third of the boss bar: 3 bombs, 2
        // left, 2/3.
        Touch(bombs[0]);
        Assert.Equal(2, bombs.Count);
        Assert.Equal(2 / 3f, ui.BossHpImg.fillAmount, 3);
        while (bombs.Count > 0) Touch(bombs[0]);
        // One frame after the last bomb the bar is empty, the clock stops and the boss plays its
        // death clip; the blast appears by 0.7 s and the success screen by 1.7 s.
        UnityHost.Step(0.02f);
        Assert.Equal(0f, ui.BossHpImg.fillAmount);
        Assert.False(ui.timeSwitch);
        Assert.True(GameObject.Find("boss_001").GetComponent<Animation>().IsPlaying("boss_die"));
        UnityHost.Run(0.7f);
        Assert.NotNull(GameObject.Find("Bossbomb(Clone)"));
        UnityHost.Run(1f);
        Assert.NotNull(GameObject.Find("UISuccess(Clone)"));
        Assert.Equal(11, GamePlayerInfo.Instance.PlayerMaxCanPlayLevel);
    }

    [Fact]
    public void BossRestartRefillsTheBossAndLaysANewBombField()
    {
        GamePlayerInfo.Instance.Tutorial3 = 1;
        Play(10);
        // Copies the list because restart rebuilds it; the copies show the old bombs destroyed.
        var first = ui.GetCurrentRandomPlace().sceneBombList.ToArray();
        // Dropping the bar first shows that restart refills it to 1.
        ui.DecBossHp();
        Click(ui.RestartBtn);
        Assert.Equal(1f, ui.BossHpImg.fillAmount);
        Assert.All(first, b => Assert.True(b == null));
        Assert.Equal(3, ui.GetCurrentRandomPlace().sceneBombList.Count);
        // The new field is live: one hit gives 2/3 again.
        ui.DecBossHp();
        Assert.Equal(2 / 3f, ui.BossHpImg.fillAmount, 3);

        ui.GetCurrentRandomPlace().InitpartsLstByNum(40); // frames never overlap one another
        var frames = GameObject.FindGameObjectsWithTag("BombFrame").Select(f => f.GetComponent<BoxCollider>().bounds).ToArray();
        // 43 frames give 43 × 42 / 2 = 903 pairs checked for overlap.
        Assert.Equal(43, frames.Length);
        for (int i = 0; i < frames.Length; i++)
            for (int j = i + 1; j < frames.Length; j++) Assert.False(frames[i].Intersects(frames[j]));
    }
}
