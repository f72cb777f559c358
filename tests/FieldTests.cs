/*
 * Tests the playing field: building units from configs, player motion, wall and spring hits, HP,
 * death and revive screens, racket upgrades, hazards, recording and replaying tracks, the shooter
 * editor panel, and affect handling. Play builds a level through LevelFixture, loads the map,
 * opens the gaming UI and runs past the intro, then returns the player unit. Touch fakes a
 * collision by sending a collision message to a unit's object, with a contact point offset from
 * the player. Tests that write files under Application.dataPath, or change the shared config list,
 * undo those changes in finally blocks.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GS2;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static LevelFixture;

public class FieldTests : GameTest
{
    /// <summary>
    /// The contact normal used for every fake hit.
    /// </summary>
    static readonly Vector3 Back = new Vector3(0, 0, -1);
    /// <summary>
    /// Set by Play; later assertions read the clock, the pause button and the hearts from it.
    /// </summary>
    GamingUI gaming;
    // Level select's part: the field loaded, "UIGaming" opened, the intro over (AddPlayerBuff and the clock ran).
    Unit Play(int level, System.Action setup = null)
    {
        Build(level);
        setup?.Invoke();
        // Tutorials 1 to 3 are marked seen. Tutorial 4 is not, and the spring test expects its
        // screen.
        GamePlayerInfo.Instance.Tutorial1 = GamePlayerInfo.Instance.Tutorial2 = GamePlayerInfo.Instance.Tutorial3 = 1;
        LevelResManager.instance.LoadLevelMap();
        gaming = Gaming();
        UnityHost.Run(2.2f);
        return Find(Player);
    }

    static void Touch(Unit on, Unit player, string message, Vector3 offset, Vector3 normal)
    {
        Vector3 p = player.transform.position;
        // The contact point is the player's position plus offset. With Vector3.right the hit comes
        // from +x, and the tests then expect the player pushed to x < -0.15.
        on.gameObject.SendMessage(message, new Collision(player.actor.GetComponent<Collider>(), new ContactPoint(p + offset, normal)));
    }

    /// <summary>
    /// Below 1 while the player blinks after a hit, back to 1 once the blink ends.
    /// </summary>
    static float Blink(Unit player) => player.actor.transform.Find("2/m").GetComponent<MeshRenderer>().material.GetFloat("_TransparentsIntensity");
    /// <summary>
    /// True when the first child of the n-th sibling of the heart item is active. The HP tests
    /// expect heart 4 to go off after a hit from 4 HP, and heart 3 to come back after regeneration.
    /// </summary>
    static bool Heart(GamingUI ui, int n) => ui.Hhu.HeartItem.transform.parent.GetChild(n).GetChild(0).gameObject.activeSelf;

    [Fact]
    public void LevelFieldIsBuiltFromUnitConfigsAndTornDown()
    {
        Build(1);
        LevelResManager.instance.LoadLevelMap();
        var units = FieldManager.Instance.units.ToList();
        // Level 1 yields the floor, two springs, the player and the joystick, in this order.
        Assert.Equal(new[] { Floor, Spring, Spring, Player, Stick }, units.Select(u => u.unitPName));
        Assert.Equal(new[] { "LevelMap01(Clone)", "Spring(Clone)", "Spring(Clone)", "Player(Clone)", "VariableJoystickAss(Clone)" },
            units.Select(u => u.actor.name));
        // Each actor is parented under its unit's Main child.
        Assert.All(units, u => Assert.Same(u.transform.Find("Main"), u.actor.transform.parent));
        // The second spring stands at (3, 0, 4), turned 315 degrees about y.
        Assert.Equal(new Vector3(3, 0, 4), units[2].transform.position);
        Assert.Equal(315f, units[2].transform.eulerAngles.y, 3);

        // After one step the field list is empty and every unit and actor is destroyed.
        LevelResManager.instance.DestroyScene();
        UnityHost.Step(0.02f);
        Assert.Empty(FieldManager.Instance.units);
        Assert.All(units, u => Assert.True(u == null && u.actor == null));

        // Level ID 5 loads LevelMap02 with a single spring.
        GameGlobal.CurrentLevelID = 5;
        LevelResManager.instance.LoadLevelMap();
        Assert.Equal("LevelMap02(Clone)", Find(Floor).actor.name);
        Assert.Single(FieldManager.Instance.units, u => u.unitPName == Spring);
    }

    [Fact]
    public void PlayerSpinsStartsAtStartMovesByJoystickFollowedByCameraAndReachesGoal()
    {
        StartRankServer();
        var player = Play(1);
        var body = player.GetComponent<Rigidbody>();
        // The player starts at (0, 0, -10), spinning at about 1.047 rad/s about y.
        Assert.Equal(new Vector3(0, 0, -10), player.transform.position);
        Assert.Equal(1.04719f, body.angularVelocity.y, 4);

        var stick = Object.FindObjectOfType<Joystick>();
        stick.OnPointerDown(new PointerEventData(null) { position = Vector2.zero }); // the floating stick centres on the press
        // Dragging straight up moves the player along +z. After 1 s it has gone from -10 to about
        // -2, consistent with the 8 base maxSpeed checked later.
        stick.OnDrag(new PointerEventData(null) { position = new Vector2(0, 100) });
        UnityHost.Run(1f);
        Assert.Equal(-2f, player.transform.position.z, 0);
        // The camera keeps the fixed offset (0, 43.5, -12).
        Assert.Equal(player.transform.position + new Vector3(0, 43.5f, -12), Camera.main.transform.position);
        Assert.True(gaming.timeSwitch);

        // After 2.5 s in all, about 20 units from -10, the player is at the goal, z 10. The clock
        // has stopped, pause is disabled and the stick is scaled to zero. The success screen only
        // appears 2.1 s later, together with level 2 unlocked and isOpenNewLevel set.
        UnityHost.Run(1.5f);
        stick.OnPointerUp(null);
        Assert.False(gaming.timeSwitch);
        Assert.False(gaming.PauseBtn.interactable);
        Assert.Equal(Vector3.zero, Find(Stick).actor.transform.localScale);
        Assert.Null(GameObject.Find("UISuccess(Clone)"));
        UnityHost.Run(2.1f);
        Assert.Equal(new Vector3(0, 0, 10), player.transform.position);
        Assert.NotNull(GameObject.Find("UISuccess(Clone)"));
        Assert.Equal(2, GamePlayerInfo.Instance.PlayerMaxCanPlayLevel);
        Assert.True(GameGlobal.isOpenNewLevel);
    }

    [Fact]
    public void WallHitPushesSpinsCostsHpAndTimeThenBlinksAndSpeaksAfterThreeHits()
    {
        // HP level 2 gives 4 HP.
        GamePlayerInfo.Instance.EffectHpLevel = 2;
        var player = Play(2);
        var wall = Find(Floor);
        var ava = player.GetAffect<AttrVHAffect>();
        Assert.Equal(4f, ava.cur);
        float spent = gaming.timeSpend;
        AnalyticsLog.Events.Clear();

        // One hit costs 1 HP and adds 3 s to timeSpend. It also empties heart 4, shows a Compose
        // object and logs an ADShow event with ADType FullHp.
        Touch(wall, player, "OnCollisionStay", Vector3.right, Back);
        Assert.Equal(3f, ava.cur);
        Assert.Equal(spent + 3, gaming.timeSpend, 3);
        Assert.False(Heart(gaming, 4));
        Assert.NotNull(GameObject.Find("Compose(Clone)"));
        Assert.Contains(AnalyticsLog.Events, e => e.Name == "ADShow" && e.Parameters["ADType"].Equals("FullHp"));
        // One step after the hit the player spins at -500 about y. By 0.15 s it is blinking,
        // pushed toward -x, and back to its normal spin.
        UnityHost.Step(0.02f);
        Assert.Equal(-500f, player.GetComponent<Rigidbody>().angularVelocity.y);
        UnityHost.Run(0.15f);
        Assert.True(Blink(player) < 1);
        Assert.True(player.transform.position.x < -0.15f);
        Assert.Equal(1.04719f, player.GetComponent<Rigidbody>().angularVelocity.y, 4);

        Touch(wall, player, "OnCollisionStay", Vector3.right, Back); // still invincible: no cost
        Assert.Equal(3f, ava.cur);
        // The blink is over by 0.45 s after the first hit.
        UnityHost.Run(0.3f);
        Assert.Equal(1f, Blink(player));
        var voice = gaming.voiceMgr.GetComponent<AudioSource>();
        // The voice is stopped so that only playback started by the next hits counts.
        voice.Stop();
        // The second costly hit brings no voice. The third, at 1 HP, plays a Collision clip.
        Touch(wall, player, "OnCollisionStay", Vector3.right, Back);
        UnityHost.Run(0.4f);
        Assert.False(voice.isPlaying);
        Touch(wall, player, "OnCollisionStay", Vector3.right, Back);
        Assert.Equal(1f, ava.cur);
        Assert.True(voice.isPlaying);
        Assert.StartsWith("Collision", voice.clip.name);
    }

    [Fact]
    public void SpringBumpPushesSpinsReversesBladeAndSpinAndShowsTutorialOnce()
    {
        var player = Play(2);
        var spring = Find(Spring);
        // The blade is actor child 4.
        var blade = player.actor.transform.GetChild(4);
        float x = blade.localScale.x;

        // A spring bump flips the blade's x scale, negates PlayerAngleSpeed, plays the spring's
        // audio and opens TutorialUI4 with time paused.
        Touch(spring, player, "OnCollisionEnter", Vector3.right, Back);
        Assert.Equal(-x, blade.localScale.x);
        Assert.Equal(-1.04719f, GamePlayerInfo.Instance.PlayerAngleSpeed);
        Assert.True(spring.actor.GetComponent<AudioSource>().isPlaying);
        var tutorial = GameObject.Find("TutorialUI4(Clone)");
        Assert.Equal(0f, Time.timeScale);
        UnityHost.Step(0.02f);
        // Tapping the tutorial background restores time and destroys the tutorial.
        tutorial.GetComponentInChildren<TutorialItem>().BgBtn.onClick.Invoke();
        UnityHost.Step(0.02f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(tutorial == null);
        // The player spins at -500 briefly, then at the reversed rate of -1.047, and is pushed
        // toward -x.
        Assert.Equal(-500f, player.GetComponent<Rigidbody>().angularVelocity.y);
        UnityHost.Run(0.2f);
        Assert.Equal(-1.04719f, player.GetComponent<Rigidbody>().angularVelocity.y, 4);
        Assert.True(player.transform.position.x < -0.15f);

        // The second bump opens no tutorial and flips the blade and the spin back.
        Touch(spring, player, "OnCollisionEnter", Vector3.right, Back);
        Assert.Null(GameObject.Find("TutorialUI4(Clone)"));
        Assert.Equal(x, blade.localScale.x);
        Assert.Equal(1.04719f, GamePlayerInfo.Instance.PlayerAngleSpeed);
    }

    void Kill(Unit player)
    {
        // Three wall hits, 0.35 s apart. From the default of 3 HP the tests expect the player dead
        // afterwards.
        for (int i = 0; i < 3; i++) { Touch(Find(Floor), player, "OnCollisionStay", Vector3.right, Back); UnityHost.Run(0.35f); }
    }

    [Fact]
    public void HpRegeneratesOnePointEachRecoveryInterval()
    {
        var player = Play(2);
        var ava = player.GetAffect<AttrVHAffect>();
        // The hit drops HP from 3 to 2. It is still 2 after 7.5 s and back to 3, with heart 3 lit,
        // by 8 s.
        Touch(Find(Floor), player, "OnCollisionStay", Vector3.right, Back);
        UnityHost.Run(7.5f);
        Assert.Equal(2f, ava.cur);
        Assert.False(Heart(gaming, 3));
        UnityHost.Run(0.5f);
        Assert.Equal(3f, ava.cur);
        Assert.True(Heart(gaming, 3));
    }

    [Theory]
    [InlineData(2, "AdActivateUI(Clone)")]
    [InlineData(5, "UISuccess(Clone)")]
    [InlineData(10, "AdActivateUI(Clone)")]
    public void DeathOpensTheModesScreenAndReturnsThePlayer(int level, string screen)
    {
        // The level under test is the furthest unlocked level, so unlocking can be checked after
        // death.
        GamePlayerInfo.Instance.PlayerMaxCanPlayLevel = level;
        StartRankServer();
        var player = Play(level);
        var bombs = level == 10 ? gaming.GetCurrentRandomPlace().bombList.ToList() : null;
        Kill(player);
        Assert.NotNull(GameObject.Find(screen));
        Assert.Null(Find(Player));
        Assert.NotEqual(Vector3.zero, GamePlayerInfo.Instance.PlayerDeadPos);
        // Only level 5 shows the success screen and unlocks level 6. Only level 2 counts the death
        // in DeadNum.
        Assert.Equal(level == 5 ? 6 : level, GamePlayerInfo.Instance.PlayerMaxCanPlayLevel);
        Assert.Equal(level == 2 ? 1 : 0, GameGlobal.DeadNum);
        if (bombs == null) return;
        // On level 10 the three bombs of the current random place are destroyed and three live
        // ones stand in the list afterwards.
        Assert.Equal(3, bombs.Count);
        Assert.All(bombs, b => Assert.True(b == null));
        Assert.Equal(3, gaming.GetCurrentRandomPlace().bombList.Count(b => b != null));
    }

    [Fact]
    public void AdReviveBringsThePlayerBackWhereItDiedWithFullHpAndAShield()
    {
        var player = Play(2);
        Kill(player);
        Vector3 dead = GamePlayerInfo.Instance.PlayerDeadPos;
        Assert.False(gaming.timeSwitch);
        // Watching the ad closes the screen and returns the player at its death position with 3 HP
        // and the clock running.
        Object.FindObjectOfType<AdActivateUI>().ADBtn.onClick.Invoke();
        UnityHost.Run(0.1f);
        Assert.Null(GameObject.Find("AdActivateUI(Clone)"));
        var revived = Find(Player);
        Assert.Equal(dead, revived.transform.position);
        Assert.Equal(3f, revived.GetAffect<AttrVHAffect>().cur);
        Assert.True(gaming.timeSwitch);
        // A wall hit right after reviving costs nothing.
        Touch(Find(Floor), revived, "OnCollisionStay", Vector3.right, Back);
        Assert.Equal(3f, revived.GetAffect<AttrVHAffect>().cur);
    }

    [Fact]
    public void ThirdDeathOnALevelOffersTheSpecialReviveWithABoostedRacket()
    {
        var player = Play(2);
        // Presetting DeadLevel and DeadNum makes this death the third on level 2, which offers
        // SpecialAdUI instead of AdActivateUI.
        GameGlobal.DeadLevel = 2;
        GameGlobal.DeadNum = 2;
        Kill(player);
        Assert.Null(GameObject.Find("AdActivateUI(Clone)"));
        Object.FindObjectOfType<SpecialAdUI>().AdBtn.onClick.Invoke();
        UnityHost.Run(0.1f);
        var revived = Find(Player);
        // The revived racket has a (0.7, 1, 0.7) blade and 8 x 1.5 maxSpeed, and DeadNum is reset.
        Assert.Equal(new Vector3(0.7f, 1, 0.7f), revived.actor.transform.GetChild(4).localScale);
        Assert.Equal(8 * 1.5f, revived.GetAffect<BBBMoveAffect>().maxSpeed, 3);
        Assert.Equal(0, GameGlobal.DeadNum);
        Assert.True(gaming.timeSwitch);
    }

    [Fact]
    public void RacketUpgradesScaleBladesBodySpeedAndHpAtLevelStart()
    {
        var profile = GamePlayerInfo.Instance;
        profile.EffectWidth = 3;
        profile.EffectLength = 4;
        profile.EffectSpeed = 5;
        profile.EffectHpLevel = 2;
        profile.UsingPreItemID = 1;
        // With a negative PlayerAngleSpeed the test expects negative x scales on the blade and
        // child 3, the same flip a spring bump gives.
        profile.PlayerAngleSpeed = -1;
        var actor = Play(2).actor.transform;
        Assert.Equal(new Vector3(-0.91f, 1, 0.94f), actor.GetChild(4).localScale);
        Assert.Equal(new Vector3(-0.91f, 1, 1), actor.GetChild(3).localScale);
        Assert.Equal(Vector3.one * 0.91f, actor.GetChild(0).localScale);
        // The expected speed is the 8 base times 1.2 and 1.1; the expected max HP is 4.
        Assert.Equal(8 * 1.2f * 1.1f, Find(Player).GetAffect<BBBMoveAffect>().maxSpeed, 3);
        Assert.Equal(4f, Find(Player).GetAffect<AttrVHAffect>().max);
    }

    [Fact]
    public void HazardsStartWithTheLevelAndResetWhenItEnds()
    {
        // The setup runs after Build and before LoadLevelMap, so its changes to the LevelMap01
        // prefab appear in the loaded map.
        Play(2, () =>
        {
            var floor = Resources.Load<GameObject>("LevelMap01");
            Prefabs.Child(floor, "RollBall/r/Ball");
            Prefabs.Child(floor, "RollBall/r/StartPos").transform.position = new Vector3(5, 0, -5);
            Prefabs.Child(floor, "RollBall/r/EndPos").transform.position = new Vector3(5, 0, 0);
            var roll = (RollBallCtrl)Prefabs.Add(floor.transform.Find("RollBall/r").gameObject, typeof(RollBallCtrl));
            Prefabs.Clips(roll.ani, "Shoot");
            roll.StartWaitTime = 0.5f;
            var bucket = Prefabs.Child(floor, "Bucket/b", typeof(Bucket));
            bucket.transform.position = new Vector3(2, 0, 0);
            // The bucket and turret start inactive; the test expects the level start to activate
            // them and turn the turret to y 180.
            bucket.SetActive(false);
            var turret = (Turret)Prefabs.Add(Prefabs.Child(floor, "Turret/t"), typeof(Turret));
            turret.transform.position = new Vector3(0, 0, -7);
            Prefabs.Add(turret.Bullet, typeof(GameBullet));
            turret.Bullet.SetActive(false);
            Prefabs.Clips(turret.ani, "ShootSmall");
            turret.gameObject.SetActive(false);
        });
        var map = Find(Floor).actor.transform;
        var ball = map.Find("RollBall/r/Ball");
        Assert.True(map.Find("Bucket/b").gameObject.activeSelf);
        Assert.True(map.Find("Turret/t").gameObject.activeSelf);
        Assert.Equal(180f, map.Find("Turret/t").eulerAngles.y, 1);
        Assert.Equal(-5f, ball.position.z);
        // After the 0.5 s wait the ball rolls toward +z. By 3 s it is hidden, and by 3.5 s Shoot
        // plays and the ball is back near its start.
        UnityHost.Run(0.5f);
        Assert.True(ball.position.z > -5f);
        UnityHost.Run(2.5f);
        Assert.False(ball.gameObject.activeSelf);
        UnityHost.Run(0.5f);
        Assert.True(map.Find("RollBall/r/ani").GetComponent<Animation>().IsPlaying("Shoot"));
        Assert.True(ball.gameObject.activeSelf && ball.position.z < -4f);
        var shots = Object.FindObjectsOfType<GameBullet>();
        // Turret bullets fly along -z from z -7, staying on x 0.
        Assert.True(shots.Length >= 2 && shots.All(b => b.transform.position.z < -7.1f && b.transform.position.x == 0));

        // The bucket is moved so the reset has a position to restore.
        map.Find("Bucket/b").position = new Vector3(9, 0, 9);
        // The reset deactivates the roll root, returns the ball to (5, 0, -5), deactivates the
        // bucket at (2, 0, 0) and the turret, and destroys the bullets.
        LevelResManager.instance.DeActivateSubassembly();
        UnityHost.Step(0.02f);
        Assert.False(map.Find("RollBall/r").gameObject.activeSelf);
        Assert.Equal(new Vector3(5, 0, -5), ball.position);
        Assert.False(map.Find("Bucket/b").gameObject.activeSelf);
        Assert.Equal(new Vector3(2, 0, 0), map.Find("Bucket/b").position);
        Assert.False(map.Find("Turret/t").gameObject.activeSelf);
        Assert.All(shots, b => Assert.True(b == null));
    }

    [Fact]
    public void TrackedRunIsSavedToTheLevelsTrackFile()
    {
        string file = Application.dataPath + "/Resources/GameData/CommonTrackLevelMap01.txt", shipped = File.ReadAllText(file);
        try
        {
            // Emptying the file means the assertions see only this run's records. The shipped
            // contents are written back in finally.
            File.WriteAllText(file, "[]");
            StartRankServer();
            var player = Play(1, () => GS2GameLauncher.Instance.isTrack = true);
            var stick = Object.FindObjectOfType<Joystick>();
            stick.OnPointerDown(new PointerEventData(null) { position = Vector2.zero });
            stick.OnDrag(new PointerEventData(null) { position = new Vector2(0, 100) });
            // The run reaches the goal. 2.1 s later recording is off and the file holds 20 to 60
            // points, from about z -10 to z 10.
            UnityHost.Run(2.5f);
            stick.OnPointerUp(null);
            UnityHost.Run(2.1f);
            Assert.False(player.actor.GetComponent<TrackRecord>().enabled);
            var track = JsonConvert.DeserializeObject<List<TrackData>>(File.ReadAllText(file));
            Assert.InRange(track.Count, 20, 60);
            Assert.InRange(track[0].Position.z, -10f, -9f);
            Assert.Equal(10f, track[track.Count - 1].Position.z, 1);
        }
        finally { File.WriteAllText(file, shipped); }
    }

    [Fact]
    public void GhostReplaysTheRecordedTrackWhileTheClockRuns()
    {
        var cube = UnityHost.NewPrefab("Cube");
        // Cube's children are ghost, commonMark and bestMark, and ghost holds common and best.
        var ghost = Prefabs.Child(cube, "ghost", typeof(ShadowTrackCtrl));
        foreach (string c in new[] { "ghost/common", "ghost/best", "commonMark", "bestMark" }) Prefabs.Child(cube, c).SetActive(false);
        UnityHost.RegisterPrefab("Cube", cube);
        Play(1, () => GS2GameLauncher.Instance.isShowTrack = true);
        var shadow = Object.FindObjectOfType<ShadowTrackCtrl>().transform;
        // The ghost shows its common child, not best.
        Assert.True(shadow.GetChild(0).gameObject.activeSelf);
        Assert.False(shadow.GetChild(1).gameObject.activeSelf);
        float z = shadow.position.z;
        UnityHost.Run(1f);
        // In 1 s the ghost advances about 8.33 in z. The sibling at index 1 follows 0.45 ahead of
        // it.
        Assert.Equal(z + 8.33f, shadow.position.z, 0);
        Assert.Equal(shadow.position + new Vector3(0, 0, 0.45f), shadow.parent.GetChild(1).position);
        UnityHost.Run(2f);
        // After 2 more seconds the ghost is destroyed and that sibling is hidden.
        Assert.True(shadow == null);
        Assert.False(GameObject.Find("Cube(Clone)").transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void EditorPanelShowsTheChosenConfigAndSavesGizmoEdits()
    {
        string file = Application.dataPath + "/Resources/GS2/UnitConfigs.json", shipped = File.ReadAllText(file);
        var configs = SingleBase<ConfigDataManager>.Instance.units;
        // Two branches, at 0 and 90; the test expects one active arrow per branch.
        var shooter = new ShooterCommonAffectCD { branchs = { 0, 90 } };
        configs.Add(new UnitConfigData { pName = "gun", uName = "Gun", modelName = "Spring", affectCDs = { shooter } });
        try
        {
            Build(1);
            LevelResManager.instance.LoadLevelMap();
            // Spawns the added config on the loaded field.
            GS2System.CreateUnit(null, configs[configs.Count - 1], 0, null);
            var gun = Find("gun");
            var panel = Prefabs.Scene<ShooterEditPanel>("ShooterEditPanel");
            Prefabs.Child(panel.cdListPanel.itemTemplate.gameObject, "label", typeof(Text));
            panel.Close.onClick.AddListener(panel.OnCloseBtn);
            var gizmo = panel.cdInfoListPanel.gizmo;
            gizmo.arrow.SetActive(false);
            gizmo.gameObject.SetActive(false); // Initial shows it
            UnityHost.Step(0.02f);
            // The first Button found is skipped; the rest are one per config, in list order.
            var items = panel.cdListPanel.GetComponentsInChildren<Button>().Skip(1).ToList();
            Assert.Equal(new[] { "Floor", "Player", "Joystick", "Spring", "Gun" }, items.Select(b => b.GetComponentInChildren<Text>().text));
            items[4].onClick.Invoke();
            Assert.Equal("Gun", panel.titleText.text);
            Assert.Contains("fireCD: 1", panel.cdInfoListPanel.infoText.text);

            Assert.Equal(2, gizmo.GetComponentsInChildren<Transform>().Count(t => t.name == "arrow(Clone)" && t.gameObject.activeSelf));
            // Closing the panel after moving the gizmo by (1, 0, 2) from the gun should save that
            // offset as offsetPos of the last unit's first affect in the JSON file.
            gizmo.transform.position = gun.transform.position + new Vector3(1, 0, 2);
            UnityHost.Step(0.02f);
            panel.Close.onClick.Invoke();
            Assert.False(panel.gameObject.activeSelf);
            var saved = JObject.Parse(File.ReadAllText(file))["units"].Last["affectCDs"][0]["offsetPos"];
            Assert.Equal(new[] { 1f, 0, 2 }, new[] { (float)saved["x"], (float)saved["y"], (float)saved["z"] });
        }
        finally
        {
            configs.RemoveAt(configs.Count - 1);
            File.WriteAllText(file, shipped);
        }
    }

    [Fact]
    public void HandleAffectReplacesOnlyOneTypesKeepsOthersAndRefusesUnknownUnitsOrClasses()
    {
        Build(1);
        LevelResManager.instance.LoadLevelMap();
        var stick = Find(Stick);
        AffectBase Give(AffectConfigData cd, int unit) => GS2System.HandleAffect(new AffectData { ownerUnitID = unit, cdName = cd });
        // A second SummonMaxAffectCD replaces the first, which is destroyed, while both
        // PlayerBuffCD affects are kept.
        var first = Give(new SummonMaxAffectCD { Max = 2 }, stick.unitID);
        var second = Give(new SummonMaxAffectCD { Max = 2 }, stick.unitID);
        var buffs = new[] { Give(new PlayerBuffCD(), stick.unitID), Give(new PlayerBuffCD(), stick.unitID) };
        // An unknown unit ID and an unknown typeName each return null and log a message.
        Assert.Null(Give(new PlayerBuffCD(), -1));
        Assert.Null(Give(new PlayerBuffCD { typeName = "Nope" }, stick.unitID));
        UnityHost.Step(0.02f);
        Assert.Equal(new[] { second, buffs[0], buffs[1] }, stick.affs);
        Assert.True(first == null);
        Assert.Contains(Log, l => l.Contains("no unit -1"));
        Assert.Contains(Log, l => l.Contains("no affect class for Nope"));
        // Clears the unit's affects before the test ends.
        stick.ReturnGo();
    }

    [Fact]
    public void UnitReturnGoReturnsItsAffectsThenLeavesTheFieldAndIsDestroyed()
    {
        Build(1);
        LevelResManager.instance.LoadLevelMap();
        var player = Find(Player);
        var affs = player.affs.ToList();
        var seen = new List<(int, bool)>();
        var before = BattleEventCenter.BeforeUnitExit;
        // Swapped for a recorder and restored in finally, so other tests see the original handler.
        BattleEventCenter.BeforeUnitExit = u => seen.Add((u.affs.Count, FieldManager.Instance.units.Contains(u)));
        try { player.ReturnGo(); }
        finally { BattleEventCenter.BeforeUnitExit = before; }
        Assert.Equal(new[] { (0, true) }, seen); // affects returned while still on the field
        Assert.DoesNotContain(player, FieldManager.Instance.units);
        // After one step the unit and all its affects are destroyed, and GetPlayerPos reads zero.
        UnityHost.Step(0.02f);
        Assert.True(player == null);
        Assert.All(affs, a => Assert.True(a == null));
        Assert.Equal(Vector3.zero, LevelResManager.instance.GetPlayerPos());
    }

    [Fact]
    public void UnknownUnitConfigIsSkippedWithAWarning()
    {
        var configs = SingleBase<ConfigDataManager>.Instance;
        Assert.Null(configs.GetUnitData("unknown"));
        var spring = (UnitConfigData)configs.GetUnitData(Spring);
        // The spring config is missing only while the level builds and is added back in finally.
        configs.units.Remove(spring);
        try
        {
            Build(1);
            LevelResManager.instance.LoadLevelMap();
        }
        finally { configs.units.Add(spring); }
        Assert.Equal(new[] { Floor, Player, Stick }, FieldManager.Instance.units.Select(u => u.unitPName));
        // Level 1's two springs are skipped, each logging a line containing 找不到.
        Assert.Equal(2, Log.Count(l => l.Contains("找不到")));
    }
}
