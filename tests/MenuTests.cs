/*
 * Exercises the main menu. Menu builds the bottom frame in the scene and a MainUI prefab with its
 * level picker, as the engine would have deserialized them. Picker adds a level field, the
 * player's furthest level and an opened level select. Tests then invoke buttons, toggles and drags
 * and advance engine time, asserting on panels, texts, GamePlayerInfo data, the loaded map and
 * logged output. Tests that read the frame field must call Menu or Picker first. Recharge and Buy
 * stage a purchase screen and play it under a chosen UI culture.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The instantiated bottom frame, replaced by each Menu call.
    /// </summary>
    MainFrameUI frame;

    // The bottom frame in the scene (its chapter panel carries SelectChapterUI) and the "MainUI" prefab with the level
    // picker as child 1, as the engine would have deserialized them.
    GameObject Menu()
    {
        GameDataLoader.LoadAll();
        // The hint prefab the frame shows for notices such as the research tab's and the diamond
        // shortage.
        var hint = Prefabs.Make<UIShopBuyHint>("UIShopBuyHint", "AssetLib/UIShop/UIShopBuyHint.prefab").gameObject;
        hint.AddComponent<RectTransform>();
        hint.AddComponent<CanvasGroup>();
        var f = UnityHost.NewPrefab("MainFrameUI");
        Prefabs.Clips(Prefabs.Child(f, "Frame", typeof(Animation)).GetComponent<Animation>(), "startGame");
        var mf = (MainFrameUI)Prefabs.Add(f, typeof(MainFrameUI));
        var ch = (SelectChapterUI)Prefabs.Add(mf.ChapterTrans.gameObject, typeof(SelectChapterUI));
        // Each of the five chapter buttons gets four hidden marks; the chapter panel shows those
        // fitting each chapter, which the chapter test reads back by name.
        foreach (var b in new[] { ch.SelectBtn1, ch.SelectBtn2, ch.SelectBtn3, ch.SelectBtn4, ch.SelectBtn5 })
            foreach (var n in new[] { "NoPass", "Pass", "Hook", "Clock" }) Prefabs.Child(b.gameObject, n).SetActive(false);
        // Both panels start hidden so the tests can see the tabs open them.
        mf.ChapterTrans.gameObject.SetActive(false);
        mf.MergeTrans.gameObject.SetActive(false);
        // Only the frame is instantiated here; the MainUI prefab is returned for the caller to
        // clone or register.
        frame = Object.Instantiate(f).GetComponent<MainFrameUI>();

        var m = UnityHost.NewPrefab("MainUI");
        Prefabs.Clips(m.AddComponent<Animation>(), "startGame");
        m.AddComponent<MainUI>();
        Prefabs.Child(m, "Bg");
        // The picker follows "Bg", matching the tests' checks on child 1.
        var p = Prefabs.Child(m, "SelectLevelUI");
        Prefabs.Child(p, "Bg");
        Prefabs.Clips(Prefabs.Child(p, "Ani", typeof(Animation)).GetComponent<Animation>(), "levelChange");
        var s = (SelectLevelUI)Prefabs.Add(p, typeof(SelectLevelUI));
        Prefabs.Clips(s.blackAni, "levelChangeB");
        // Moves each add-boost button into its own "<name>Group" object so the picker can hide a
        // whole group; the diamond purchase asserts that parent goes inactive.
        foreach (var b in new[] { s.ItemMoveAddBtn, s.ItemWidthAddBtn, s.ItemLengthAddBtn, s.ItemHpCDAddBtn })
            b.transform.SetParent(Prefabs.Child(p, b.name + "Group").transform, false);
        // Six marks per level circle: 0 to 4 are grade marks, of which exactly one shows, and 5
        // marks the selected level.
        for (int i = 0; i < 6; i++) Prefabs.Child(s.CircleItemObj, "c" + i).SetActive(false);
        Prefabs.Child(s.LF.gameObject, "Button", typeof(Button));
        foreach (var n in new[] { "List", "paihangbang", "shuxingshuaxin", "Text (1)" }) Prefabs.Child(s.LF.gameObject, n);
        Prefabs.Add(s.pageView.gameObject, typeof(ScrollRect));
        // Hides the boost panel, the buy panel, the chapter panel and the picker itself, so each
        // can be seen opening.
        foreach (var g in new[] { s.PrePropObj, s.BuyUITrans.gameObject, s.ChapterTrans.gameObject, p }) g.SetActive(false);
        Prefabs.Make<LevelUIItem>("LevelUIItem", "AssetLib/LevelUIItem/LevelUIItem.prefab");
        return m;
    }

    // The level field of `level` (see LevelFixture), the menu, and level select opened with `max` the furthest level.
    SelectLevelUI Picker(int level, int max)
    {
        LevelFixture.Build(level);
        GamePlayerInfo.Instance.PlayerMaxCanPlayLevel = max;
        // Opens level select from a fresh MainUI clone; one frame then lets the new objects run
        // Start.
        Object.Instantiate(Menu()).GetComponent<MainUI>().LoadSelectLevelUI();
        UnityHost.Step(0.02f);
        return SelectLevelUI.Instance;
    }

    static void Drag(SelectLevelUI s, float dx)
    {
        // The drag starts at (500, 900) and ends dx to the right; in the tests +120 moves from
        // level 5 to 4, while +30 is too short to change anything.
        var e = new PointerEventData(null) { position = new Vector2(500, 900) };
        s.pageView.OnBeginDrag(e);
        e.position += new Vector2(dx, 0);
        s.pageView.OnEndDrag(e);
    }

    /// <summary>
    /// The level circles under CircleRoot in child order, one per level of the chapter.
    /// </summary>
    static Transform[] Circles(SelectLevelUI s) => s.CircleRoot.Cast<Transform>().ToArray();

    [Fact]
    public void FrameTabsOpenTheChapterPanelTheMergePanelAResearchHintAndSettings()
    {
        Menu();
        Prefabs.Make<SettingUI>("SettingUI");
        UnityHost.Step(0.02f);
        // Merge, then Levels: each tab hides the other's panel, and Levels also hides the button
        // row.
        frame.MergeBtn.onClick.Invoke();
        Assert.True(frame.MergeTrans.gameObject.activeSelf);
        frame.LevelBtn.onClick.Invoke();
        Assert.True(frame.ChapterTrans.gameObject.activeSelf);
        Assert.False(frame.MergeTrans.gameObject.activeSelf);
        Assert.False(frame.ButtonTrans.gameObject.activeSelf);

        frame.ResearchBtn.onClick.Invoke();
        // Research opens a hint that closes itself; 2.3 s later none is left.
        Assert.Equal("功能开发中，敬请期待", frame.hint.GetComponentInChildren<UIShopBuyHint>().content.text);
        UnityHost.Run(2.3f);
        Assert.Null(frame.hint.GetComponentInChildren<UIShopBuyHint>());
        frame.SettingBtn.onClick.Invoke();
        Assert.NotNull(GameObject.Find("SettingUI(Clone)"));
    }

    [Fact]
    public void ChapterPanelMarksPassedCurrentAndLockedChaptersAndAChoiceOpensItsFirstLevel()
    {
        UnityHost.RegisterPrefab("MainUI", Menu());
        // With 23 as the furthest level, chapters 1 and 2 read passed, 3 current, 4 and 5 locked;
        // only the first three take clicks.
        GameGlobal.isOpenNewLevel = false;
        GamePlayerInfo.Instance.PlayerMaxCanPlayLevel = 23;
        // The menu already open, which choosing a chapter must replace.
        var old = Object.Instantiate(Resources.Load<GameObject>("MainUI"));
        UnityHost.Step(0.02f);
        frame.LevelBtn.onClick.Invoke();
        UnityHost.Step(0.02f);
        var ch = frame.ChapterTrans.GetComponent<SelectChapterUI>();
        var btns = new[] { ch.SelectBtn1, ch.SelectBtn2, ch.SelectBtn3, ch.SelectBtn4, ch.SelectBtn5 };
        // GetComponentsInChildren without includeInactive returns only active transforms and
        // starts with the button itself, so Skip(1) and concatenation spell the shown marks:
        // "Pass" + "Hook" gives "PassHook".
        Assert.Equal(new[] { "PassHook", "PassHook", "NoPass", "Clock", "Clock" },
            btns.Select(b => string.Concat(b.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name))));
        Assert.Equal(new[] { true, true, true, false, false }, btns.Select(b => b.interactable));
        ch.RetrunBtn.onClick.Invoke();
        Assert.True(frame.ButtonTrans.gameObject.activeSelf);

        frame.LevelBtn.onClick.Invoke();
        // Chapter 2 opens at level 11, named "2-1", after one frame in which the old menu is
        // destroyed.
        ch.SelectBtn2.onClick.Invoke();
        Assert.False(frame.ChapterTrans.gameObject.activeSelf);
        Assert.True(frame.ButtonTrans.gameObject.activeSelf);
        UnityHost.Step(0.02f);
        Assert.True(old == null);
        Assert.True(MainUI.Instance.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(11, GameGlobal.CurrentLevelID);
        Assert.Equal("2-1", SelectLevelUI.Instance.LevelNameText.text);
    }

    [Fact]
    public void PickerShowsTheChaptersLevelsMarksAndMoneyAndASwipeSwapsTheMap()
    {
        var info = GamePlayerInfo.Instance;
        // Grades for levels 1 to 3 so the circles show one mark per grade: SSS at index 0, SS at
        // 1, S at 2.
        info.AddSSSLevelToList(1);
        info.AddSSLevelToList(2);
        info.AddSLevelToList(3);
        info.Gold = "150";
        info.Diamond = "20";
        var s = Picker(5, 5);
        Assert.Equal("150", s.glodText.text);
        Assert.Equal("20", s.diamondText.text);
        Assert.Equal(Enumerable.Range(1, 10).Select(i => "1-" + i), s.LevelNameObjList.Select(o => o.GetComponent<LevelUIItem>().LevelNameText.text));
        // Single also fails the test when a circle shows no mark or more than one; levels 4 and 5
        // expect mark 3 and levels 6 to 10 mark 4.
        Assert.Equal(new[] { 0, 1, 2, 3, 3, 4, 4, 4, 4, 4 }, Circles(s).Select(c => Enumerable.Range(0, 5).Single(i => c.GetChild(i).gameObject.activeSelf)));
        Assert.Equal("1-5", s.LevelNameText.text);
        // After about a second level 5's map, LevelMap02, is on the field, and the joystick is
        // shrunk to zero while the picker is open.
        UnityHost.Run(1.05f);
        Assert.Equal("LevelMap02(Clone)", LevelFixture.Find(LevelFixture.Floor).actor.name);
        Assert.Equal(Vector3.zero, GameObject.Find("VariableJoystickAss(Clone)").transform.localScale);

        // Level 4 is selected at once: start is disabled during the change, only circle 3 shows
        // the selection mark and the black fade plays; by 0.3 s the old map is gone and by 0.8 s
        // LevelMap01 and the player are back.
        Drag(s, 120);
        Assert.False(s.StartBtn.interactable);
        Assert.Equal(4, GameGlobal.CurrentLevelID);
        Assert.Equal("1-4", s.LevelNameText.text);
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 10).Where(i => Circles(s)[i].GetChild(5).gameObject.activeSelf));
        Assert.True(s.blackAni.IsPlaying("levelChangeB"));
        UnityHost.Run(0.3f);
        Assert.Null(LevelFixture.Find(LevelFixture.Floor));
        UnityHost.Run(0.5f);
        Assert.Equal("LevelMap01(Clone)", LevelFixture.Find(LevelFixture.Floor).actor.name);
        Assert.NotNull(LevelFixture.Find(LevelFixture.Player));
    }

    [Fact]
    public void AShortDragOrADragTowardALockedLevelKeepsTheSelectionAndItsMap()
    {
        var s = Picker(5, 5);
        // Lets level 5's map load so its floor unit can be compared afterwards.
        UnityHost.Run(0.8f);
        var floor = LevelFixture.Find(LevelFixture.Floor);
        // -120 heads toward level 6, past the furthest level 5, and +30 is too short; neither
        // swaps the selection or the floor unit.
        Drag(s, -120);
        Drag(s, 30);
        UnityHost.Run(1f);
        Assert.Equal(5, GameGlobal.CurrentLevelID);
        Assert.Same(floor, LevelFixture.Find(LevelFixture.Floor));
    }

    [Fact]
    public void ABoostIsSelectedThenBoughtWithDiamondsAndAnotherEarnedByAnAd()
    {
        // 25 diamonds cover one 10-diamond purchase: 25 − 10 = 15. From level 6 on the boost panel
        // is unlocked.
        GamePlayerInfo.Instance.Diamond = "25";
        var s = Picker(6, 6);
        Assert.False(s.PrePropLockTrans.gameObject.activeSelf);
        s.PrePropBtn.onClick.Invoke();
        Assert.True(s.PrePropObj.activeSelf);
        // Turning a boost toggle on closes the panel and selects that boost's id: width 2, length
        // 3, move 1.
        s.ItemWidthTog.isOn = true;
        Assert.False(s.PrePropObj.activeSelf);
        Assert.Equal(2, GamePlayerInfo.Instance.UsingPreItemID);
        Assert.Equal("宽度减少", s.PrePropInfoText.text);

        // Buying width with diamonds grants 3 and hides its add group; the buy panel closes.
        s.ItemWidthAddBtn.onClick.Invoke();
        Assert.True(s.BuyUITrans.gameObject.activeSelf);
        Assert.Equal("购买减少粗细道具", s.BuyTitle.text);
        s.DiamondBtn.onClick.Invoke();
        Assert.Equal("15", GamePlayerInfo.Instance.Diamond);
        Assert.Equal("15", s.diamondText.text);
        Assert.Equal("3", s.ItemWidthNumText.text);
        Assert.False(s.ItemWidthAddBtn.transform.parent.gameObject.activeSelf);
        Assert.False(s.BuyUITrans.gameObject.activeSelf);

        s.ItemLengthAddBtn.onClick.Invoke();
        // Watching the ad grants one length boost and selects it; the stored list holds one count
        // per boost at index id − 1: width 3 at index 1, length 1 at index 2.
        s.ADBtn.onClick.Invoke();
        Assert.Equal("1", s.ItemLengthNumText.text);
        Assert.Equal(3, GamePlayerInfo.Instance.UsingPreItemID);
        Assert.Equal("长度降低", s.PrePropInfoText.text);
        Assert.Equal("[0,3,1,0]", GamePlayerInfo.Instance.PreItemDataNumList);

        GameObject.Find("Client").AddComponent<SoundBgMusicHelp>(); // the earned boost is the one the level starts with
        UnityHost.Run(1f);
        // Starting spends one of the selected length boost: index 2 drops from 1 to 0.
        s.StartBtn.onClick.Invoke();
        UnityHost.Run(0.55f);
        Assert.Equal(3, GamePlayerInfo.Instance.UsingPreItemID);
        Assert.Equal("[0,3,0,0]", GamePlayerInfo.Instance.PreItemDataNumList);
    }

    [Fact]
    public void BoostsShowLockedBelowLevelSixAndTooFewDiamondsOrASkippedAdGiveNothing()
    {
        // 9 diamonds are one short of the 10 a boost costs, so the purchase is refused with a
        // hint; below level 6 the boost panel shows its lock.
        GamePlayerInfo.Instance.Diamond = "9";
        var s = Picker(5, 5);
        Assert.True(s.PrePropLockTrans.gameObject.activeSelf);
        s.ItemMoveAddBtn.onClick.Invoke();
        s.DiamondBtn.onClick.Invoke();
        Assert.Equal("9", GamePlayerInfo.Instance.Diamond);
        Assert.Equal("钻石不足，无法购买", frame.hint.GetComponentInChildren<UIShopBuyHint>().content.text);
        // A skipped ad grants nothing and leaves the buy panel open.
        Advertisement.NextResult = ShowResult.Skipped;
        s.ADBtn.onClick.Invoke();
        Assert.True(s.BuyUITrans.gameObject.activeSelf);
        Assert.Equal("[0,0,0,0]", GamePlayerInfo.Instance.PreItemDataNumList);
        Assert.Equal(0, GamePlayerInfo.Instance.UsingPreItemID);
    }

    [Fact]
    public void StartShrinksTheMenusSpendsTheBoostAndOpensTheLevelInItsRowsModeWithItsMusic()
    {
        AnalyticsLog.Events.Clear();
        // Chapter 0 lets the final assert show that starting sets it to 1.
        GameGlobal.CurrentChapter = 0;
        // A saved count of two move boosts, which starting with move selected spends down to one.
        PlayerPrefs.SetString("Player.PreItemDataList", "[2,0,0,0]");
        var s = Picker(0, 10);
        var music = GameObject.Find("Client").AddComponent<SoundBgMusicHelp>();
        music.Bg1 = Resources.Load<AudioClip>("Bg1");
        UnityHost.Run(1f);
        s.ItemMoveTog.isOn = true;
        s.StartBtn.onClick.Invoke();
        // Start plays "startGame" on the MainUI and on the frame's first child; GameMode reads 1
        // now and 3 once, 0.55 s later, UIGaming is open and the menu gone.
        Assert.True(MainUI.Instance.GetComponent<Animation>().IsPlaying("startGame"));
        Assert.True(frame.transform.GetChild(0).GetComponent<Animation>().IsPlaying("startGame"));
        Assert.Equal(1, GameGlobal.GameMode);

        UnityHost.Run(0.55f);
        Assert.NotNull(GameObject.Find("UIGaming(Clone)"));
        Assert.Null(GameObject.Find("MainUI(Clone)"));
        Assert.Equal(3, GameGlobal.GameMode);
        Assert.Equal("[1,0,0,0]", GamePlayerInfo.Instance.PreItemDataNumList);
        Assert.Equal(1, GamePlayerInfo.Instance.UsingPreItemID);
        Assert.Contains(AnalyticsLog.Events, e => e.Name == "LevelEnter");
        Assert.Same(music.Bg1, music.GetComponent<AudioSource>().clip);
        Assert.Equal(1, GameGlobal.CurrentChapter);
    }

    [Fact]
    public void SettingsSoundButtonsSwitchSoundAndMusicLinksOpenAndRenameShowsTheNameDialog()
    {
        // The "Client" holder of the background music, whose volume follows the sound switch: 0
        // when off, 1 when on.
        var music = new GameObject("Client").AddComponent<SoundBgMusicHelp>();
        GameGlobal.nickName = "Ann";
        var un = Prefabs.Make<UpNameData>("UpNameData").gameObject;
        Prefabs.Child(un, "InputField", typeof(InputField));
        Prefabs.Child(un, "OkBtn", typeof(Button));
        var s = Prefabs.Scene<SettingUI>("SettingUI");
        UnityHost.Step(0.02f);
        Assert.True(s.SoundOpenBtn.gameObject.activeSelf);
        Assert.False(s.SoundCloseBtn.gameObject.activeSelf);
        // The open button switches sound off and swaps to the close button; the close button
        // reverses both.
        s.SoundOpenBtn.onClick.Invoke();
        Assert.Equal(0, GamePlayerInfo.Instance.SoundSwitch);
        Assert.Equal(0f, music.GetComponent<AudioSource>().volume);
        Assert.True(s.SoundCloseBtn.gameObject.activeSelf);
        Assert.False(s.SoundOpenBtn.gameObject.activeSelf);
        s.SoundCloseBtn.onClick.Invoke();
        Assert.Equal(1, GamePlayerInfo.Instance.SoundSwitch);
        Assert.Equal(1f, music.GetComponent<AudioSource>().volume);
        Assert.True(s.SoundOpenBtn.gameObject.activeSelf);

        s.PolicyBtn.onClick.Invoke();
        s.RateBtn.onClick.Invoke();
        // Opened URLs show up as console lines collected in Log; both links are https and the
        // policy link ends in /privacy.html.
        Assert.Contains(Log, l => l.StartsWith("Application.OpenURL") && l.EndsWith("/privacy.html"));
        Assert.Equal(2, Log.Count(l => l.StartsWith("Application.OpenURL https://")));
        s.ReNameBtn.onClick.Invoke();
        // The rename dialog's input starts with the current nickname.
        Assert.Equal("Ann", GameObject.Find("UpNameData(Clone)").transform.Find("InputField").GetComponent<InputField>().text);
        s.CloseBtn.onClick.Invoke();
        UnityHost.Step(0.02f);
        // Unity's == reports the destroyed settings screen as null.
        Assert.True(s == null);
    }

    [Fact]
    public void SoundsVoicesAndToggleClicksPlayOnlyWhileSoundIsOn()
    {
        var clip = Resources.Load<AudioClip>("click");
        // The AudioSource exists with its clip before the sound component T is added.
        AudioSource Src<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.AddComponent<AudioSource>().clip = clip;
            go.AddComponent<T>();
            return go.GetComponent<AudioSource>();
        }
        GamePlayerInfo.Instance.SoundSwitch = 0;
        var all = new[] { Src<SoundHelp>(), Src<SoundAutoHelp>(), Src<ToggleSoundHelp>(), Src<VoiceMgr>() };
        // Triggers each helper its own way: direct calls for three, and an off-then-on flip of the
        // toggle.
        void Play()
        {
            all[0].GetComponent<SoundHelp>().PlaySound();
            all[1].GetComponent<SoundAutoHelp>().PlaySound();
            all[2].GetComponent<Toggle>().isOn = false;
            all[2].GetComponent<Toggle>().isOn = true;
            all[3].GetComponent<VoiceMgr>().PlaySoundByClip(clip);
        }
        // One frame first so the new components run Start before they are asked to play.
        UnityHost.Step(0.02f);
        Play();
        // With the switch at 0 none of the four sources plays; at 1 all four do.
        Assert.All(all, a => Assert.False(a.isPlaying));
        GamePlayerInfo.Instance.SoundSwitch = 1;
        Play();
        Assert.All(all, a => Assert.True(a.isPlaying));
    }

    /// <summary>
    /// A RechargeUI prefab with one item whose text carries 60; the paid purchase is expected to
    /// add that many diamonds, 20 + 60 = 80.
    /// </summary>
    static GameObject Recharge()
    {
        var r = Prefabs.Make<RechargeUI>("RechargeUI");
        var item = (RechargeItem)Prefabs.Add(Prefabs.Child(r.gameObject, "Item"), typeof(RechargeItem));
        item.DiamondText.text = "钻石*60";
        return r.gameObject;
    }

    static GameObject Buy(SelectLevelUI s, string culture)
    {
        var was = CultureInfo.CurrentUICulture;
        // The UI culture is set only for the click and restored in finally even if the click
        // throws, so later code keeps the previous culture.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try { s.RechargeBtn.onClick.Invoke(); }
        finally { CultureInfo.CurrentUICulture = was; }
        var ui = GameObject.Find("RechargeUI(Clone)");
        // Null means the click opened no recharge screen, which the test expects for en-US.
        if (ui == null) return null;
        UnityHost.Step(0.02f);
        // One frame for Start, then a click on the screen's IAP button starts the purchase.
        ui.GetComponentInChildren<IAPButton>().GetComponent<Button>().onClick.Invoke();
        return ui;
    }

    [Fact]
    public void RechargeOpensInChineseAndAPaidPurchaseAddsItsDiamonds()
    {
        GamePlayerInfo.Instance.Diamond = "20";
        var s = Picker(1, 1);
        Recharge();
        // The next purchase completes as paid; without it the purchase fails, as the other test
        // shows.
        IAPButton.CompleteNextPurchaseForTest = true;
        var ui = Buy(s, "zh-CN");
        Assert.Equal("80", GamePlayerInfo.Instance.Diamond);
        Assert.Equal("80", s.diamondText.text);
        ui.GetComponent<RechargeUI>().CloseBtn.onClick.Invoke();
        UnityHost.Step(0.02f);
        Assert.True(ui == null);
    }

    [Fact]
    public void AnUnpaidPurchaseAddsNothingAndRechargeStaysShutInOtherLanguages()
    {
        GamePlayerInfo.Instance.Diamond = "20";
        var s = Picker(1, 1);
        Recharge();
        // en-US opens no screen; zh-TW opens one, but the purchase isn't completed, so "OnFailed"
        // is logged and diamonds stay at 20.
        Assert.Null(Buy(s, "en-US"));
        Assert.NotNull(Buy(s, "zh-TW"));
        Assert.Equal("20", GamePlayerInfo.Instance.Diamond);
        Assert.Contains("OnFailed", Log);
    }
}
