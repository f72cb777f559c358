/*
 * Exercises the merge board, the shop and the racket upgrade screen through their UI handlers in a
 * stepped Unity host. Board stubs the prefabs the merge panel needs, seeds the player's saved
 * merge items and opens the panel. The shop and upgrade tests add their own prefabs on top of
 * that. At and Outline find items and slots by exact world position on the y 300 row. Several
 * tests call UnityHost.Reset with keepPersistentData and then Board again, to check that saved
 * state comes back after a restart.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class EconomyTests : GameTest
{
    // The merge panel as the scene holds it; saved items (levels "a#b", types) sit in the first slots.
    MergeUI Board(string levels = null, string types = null, int progress = 1)
    {
        GameDataLoader.LoadAll();
        var p = GamePlayerInfo.Instance;
        p.PlayerMaxCanPlayLevel = progress;
        if (levels != null)
        {
            // n is the number of '#'-separated levels, so "1#1#3" gives 3.
            int n = levels.Split('#').Length;
            p.MergeItemLevelList = levels;
            // Without types every item gets type 1, so "1#1#3" is paired with "1#1#1".
            p.MergeItemTypeList = types ?? string.Join("#", Enumerable.Repeat("1", n));
            // Positions start at x -225 and step by 150 on y 300, so three items sit at -225, -75
            // and 75. These are the x values that At and Outline look up.
            p.MergeItemPosList = string.Join("#", Enumerable.Range(0, n).Select(i => (-225 + 150 * i) + ",300"));
        }
        // The slot prefab carries the Animation with the mergeOutline clip, which Outline later
        // reads from the panel's slots.
        var place = Prefabs.Make<Animation>("Place");
        Prefabs.Clips(place, "mergeOutline");
        Prefabs.Add(place.gameObject, typeof(RectTransform));
        Prefabs.Child(place.gameObject, "outline");
        var item = Prefabs.Make<Item>("PingpongItem");
        Prefabs.Add(item.gameObject, typeof(RectTransform));
        Prefabs.Add(item.gameObject, typeof(Image));
        Prefabs.Make<MergeEffectUI>("MergeEffectUI");
        new GameObject("CircleBirdPlaceRoot");
        new GameObject("CircleBirdItemRoot");
        Prefabs.Scene<ModelUI>("ModelUI");
        var ui = Prefabs.Scene<MergeUI>("MergeUI");
        // One 0.02 s step lets the panel's start-up run before the caller inspects the board.
        UnityHost.Step(0.02f);
        return ui;
    }

    /// <summary>
    /// Returns null when the spot is empty. SingleOrDefault throws if two items share the spot, so
    /// every lookup also checks that items don't stack.
    /// </summary>
    static Item At(float x) => SlotDataMgr.Instance.ItemList.Select(t => t.GetComponent<Item>())
        .SingleOrDefault(i => i.transform.position == new Vector3(x, 300, 0));

    /// <summary>
    /// Single requires exactly one slot at that x.
    /// </summary>
    static Animation Outline(float x) => SlotDataMgr.Instance.PlaceList
        .Single(t => t.position == new Vector3(x, 300, 0)).GetComponent<Animation>();

    static void Drag(Item item, Vector3 to)
    {
        // The release point is 5 right of and 5 below the target, so a drop only needs to land
        // near an item. All three drag handlers get the same event.
        var e = new PointerEventData(null) { position = new Vector2(to.x + 5, to.y - 5) };
        ((IBeginDragHandler)item).OnBeginDrag(e);
        ((IDragHandler)item).OnDrag(e);
        ((IEndDragHandler)item).OnEndDrag(e);
        UnityHost.Step(0.02f);
    }

    [Fact]
    public void MergeBoardRestoresMergesSwapsAndGrowsAcrossRestart()
    {
        // Three items with progress 1 give four slots, leaving the slot at 225 empty.
        Board("1#1#3");
        Assert.Equal(4, SlotDataMgr.Instance.PlaceList.Count);
        Item a = At(-225), b = At(-75), c = At(75);
        Assert.Equal(new[] { 1, 1, 3 }, new[] { a.level, b.level, c.level });

        // (-70, 295) is over b at -75.
        var e = new PointerEventData(null) { position = new Vector2(-70, 295) };
        a.OnBeginDrag(e);
        // Starting a drag lights only the outline of an equal-level item. c at level 3 stays dark.
        Assert.True(Outline(-75).IsPlaying("mergeOutline"));
        Assert.False(Outline(75).IsPlaying("mergeOutline"));
        a.OnDrag(e);
        a.OnEndDrag(e);
        UnityHost.Step(0.02f);
        // After the drop the outline stops, a is destroyed, b rises to 2 and a merge effect is
        // placed under TempRoot.
        Assert.False(Outline(-75).IsPlaying("mergeOutline"));
        Assert.True(a == null);
        Assert.Equal(2, b.level);
        Assert.NotNull(MergeUI.Instance.TempRoot.GetComponentInChildren<MergeEffectUI>());

        // b at level 2 dropped on c at level 3 does not merge; the two swap slots.
        Drag(b, c.transform.position);
        Assert.Equal(2, b.level);
        Assert.Same(b, At(75));
        Assert.Same(c, At(-75));

        var mgr = SlotDataMgr.Instance; // a new slot, then a new layout: each item keeps its slot, old slots go
        mgr.AddNewSlot();
        UnityHost.Run(0.05f);
        Assert.Equal(5, mgr.PlaceList.Count);
        Assert.Same(b, At(75));
        Assert.Same(c, At(-75));
        mgr.CreateNewSlotByNum(6);
        UnityHost.Run(0.05f);
        Assert.Equal(6, mgr.PlaceTrans.childCount);
        Assert.Same(b, At(75));
        mgr.AddItemByPosAndLevel(new Vector3(-225, 150, 0), 4, 1, true); // two drops close together both land
        mgr.AddItemByPosAndLevel(new Vector3(-75, 150, 0), 5, 1, true);
        UnityHost.Run(0.3f);
        Assert.Equal(new Vector3(-225, 150, 0), mgr.ItemList.Single(t => t.GetComponent<Item>().level == 4).position);
        Assert.Equal(new Vector3(-75, 150, 0), mgr.ItemList.Single(t => t.GetComponent<Item>().level == 5).position);

        // Board with no levels reads back what the first board saved. b and c stay in their
        // swapped slots, and the merged-away slot at -225 stays empty.
        UnityHost.Reset(keepPersistentData: true);
        Board(progress: 6);
        Assert.Equal(5, SlotDataMgr.Instance.PlaceList.Count);
        Assert.Equal(2, At(75).level);
        Assert.Equal(3, At(-75).level);
        Assert.Null(At(-225));
    }

    [Fact]
    public void SavedItemPositionsReadBackUnderACommaDecimalCulture()
    {
        // de-DE writes decimals with a comma, the same character that separates x and y in the
        // saved list. The test expects -224.5 and 300.25 to come back exactly.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Board("1");
        SlotDataMgr.Instance.ItemList[0].position = new Vector3(-224.5f, 300.25f, 0);
        SlotDataMgr.Instance.SaveItemPosList();
        UnityHost.Reset(keepPersistentData: true);
        Board();
        Assert.Equal(new Vector3(-224.5f, 300.25f, 0), SlotDataMgr.Instance.ItemList[0].position);
    }

    [Fact]
    public void OnlyEqualLevelAndTypeBelowThirtyMerge()
    {
        // Two level-30 items of type 1, then two level-1 items of types 1 and 2.
        Board("30#30#1#1", "1#1#1#2");
        Item a = At(-225), c = At(75), d = At(225);
        // The level-30 pair neither merges nor swaps; a stays at -225.
        Drag(a, At(-75).transform.position);
        Assert.Same(a, At(-225));
        Assert.Equal(30, At(-75).level);
        // Equal levels but different types: c and d swap instead of merging.
        Drag(c, d.transform.position);
        Assert.Same(c, At(225));
        Assert.Same(d, At(75));
        Assert.Equal(1, c.level);
        // A drop far from any slot sends c back to its slot. The unchanged count of four shows
        // nothing merged.
        Drag(c, new Vector3(0, -500, 0));
        Assert.Same(c, At(225));
        Assert.Equal(4, SlotDataMgr.Instance.ItemList.Count);
    }

    static void HintPrefab()
    {
        // Registered under its asset path. The shop and upgrade tests read its content text
        // through Hints.
        var hint = Prefabs.Make<UIShopBuyHint>("UIShopBuyHint", "AssetLib/UIShop/UIShopBuyHint.prefab");
        Prefabs.Add(hint.gameObject, typeof(RectTransform));
        Prefabs.Add(hint.gameObject, typeof(CanvasGroup));
    }

    // The shop prefab and its assets; a 700 high list of 100 high rows shows merge orders 1-7.
    static void ShopPrefabs()
    {
        HintPrefab();
        // The names under UpGroup are the paths that Shown, Buy and the price checks look up.
        GameObject r = Prefabs.Make<UIShop>("UIShop").gameObject, up = Prefabs.Child(r, "UpGroup", typeof(UIShopUpGroup));
        foreach (string b in new[] { "BuyBtn", "BackBtn" }) Prefabs.Child(up, b, typeof(Button));
        foreach (string t in "hourglass hp speed thickness length".Split(' ')) Prefabs.Child(up, "Introduce/" + t + "/Content", typeof(Text));
        foreach (string t in new[] { "Name", "Price/Text" }) Prefabs.Child(up, t, typeof(Text));
        Prefabs.Child(up, "Price/Diamond");
        Prefabs.Child(up, "Price/Gold");
        var view = Prefabs.Child(r, "Scroll View", typeof(RectTransform), typeof(ShopUIScrollView));
        ((RectTransform)view.transform).sizeDelta = new Vector2(600, 700);
        Prefabs.Child(view, "Content", typeof(RectTransform), typeof(ToggleGroup), typeof(VerticalLoopListRenderer));
        Prefabs.Child(r, "UIShopMsgHint", typeof(RectTransform), typeof(UIShopMsgHint));
        GameObject row = Prefabs.Make<UIShopItem>("ShopItem", "AssetLib/UIShop/ShopItem.prefab").gameObject;
        Prefabs.Add(row, typeof(Toggle));
        Prefabs.Add(row, typeof(RectTransform));
        Prefabs.Child(row, "Text", typeof(Text));
        Prefabs.Child(row, "selected");
        Prefabs.Child(row, "Image", typeof(Image));
        Prefabs.Make<WealthBar>("WealthBar", "AssetLib/WealthBar/WealthBar.prefab");
        Prefabs.Child(Prefabs.Make<UIShopShowModel>("ShopModelCamera", "AssetLib/UIShop/ShopModelCamera.prefab").gameObject, "Rotate");
        // One racket prefab per merge order 1 to 7, registered by path, so the preview can
        // instantiate racket_N under Rotate.
        for (int i = 1; i <= 7; i++) UnityHost.RegisterPrefab("AssetLib/Art/Prefab/racket_" + i + ".prefab", UnityHost.NewPrefab("racket_" + i));
    }

    /// <summary>
    /// Single means exactly one row must exist for each merge order.
    /// </summary>
    static Toggle Row(int mergeOrder) => GameObject.Find("UIShop(Clone)").GetComponentsInChildren<UIShopItem>()
        .Single(i => ((UIShopItemDate)i.GetData()).itemModel.mergeOrder == mergeOrder).GetComponent<Toggle>();

    static string Shown(string path) => GameObject.Find("UIShop(Clone)").transform.Find("UpGroup/" + path).GetComponent<Text>().text;

    static void Buy()
    {
        GameObject.Find("UIShop(Clone)").transform.Find("UpGroup/BuyBtn").GetComponent<Button>().onClick.Invoke();
        UnityHost.Step(0.02f);
    }

    static void Pick(int mergeOrder)
    {
        // Picking a locked row fails the test here, before its toggle is turned on.
        Toggle t = Row(mergeOrder);
        Assert.True(t.interactable);
        t.isOn = true;
    }

    [Fact]
    public void ShopListsLocksPreviewsAndSellsForGoldAndDiamondsOntoTheBoard()
    {
        ShopPrefabs();
        GamePlayerInfo.Instance.Gold = "1000";
        GamePlayerInfo.Instance.Diamond = "50";
        // One level-6 item at -225 with progress 1. The test expects rows 5 and 7 to be locked.
        Board("6").ShopBtn.onClick.Invoke();
        Assert.False(Row(5).interactable);
        Assert.False(Row(7).interactable);

        // Order 4 costs 30 and shows the diamond icon; its racket is previewed.
        Pick(4);
        Assert.Equal("球拍4", Shown("Name"));
        Assert.Equal("30", Shown("Price/Text"));
        Assert.True(GameObject.Find("UIShop(Clone)").transform.Find("UpGroup/Price/Diamond").gameObject.activeSelf);
        Assert.Equal("racket_4(Clone)", GameObject.Find("ShopModelCamera(Clone)").transform.Find("Rotate").GetChild(0).name);
        // 50 - 30 leaves 20 diamonds, shown in the wealth bar. The new level-4 item lands in the
        // first free slot, -75.
        Buy();
        Assert.Equal("20", GamePlayerInfo.Instance.Diamond);
        Assert.Equal("20", GameObject.Find("UIShop(Clone)").GetComponentInChildren<WealthBar>().DiamondText.text);
        Assert.Equal(4, At(-75).level);

        // Order 1 costs 100 gold: 1000 - 100 leaves 900. After the purchase the shown price rises
        // to 117, and the item takes the next free slot, 75.
        Pick(1);
        Assert.Equal("100", Shown("Price/Text"));
        Buy();
        Assert.Equal("900", GamePlayerInfo.Instance.Gold);
        Assert.Equal("900", GameObject.Find("UIShop(Clone)").GetComponentInChildren<WealthBar>().GoldText.text);
        Assert.Equal("117", Shown("Price/Text"));
        Assert.Equal(1, At(75).level);
        Assert.Equal("购买成功", GameObject.Find("UIShop(Clone)").GetComponentInChildren<UIShopBuyHint>().content.text);

        UnityHost.Reset(keepPersistentData: true);
        Board();
        Assert.Equal(1, At(75).level);
    }

    static string[] Hints() => Object.FindObjectsOfType<UIShopBuyHint>().Select(h => h.content.text).ToArray();

    [Fact]
    public void ShopRefusesPurchaseWithoutMoneyOrRoomAndChargesNothing()
    {
        ShopPrefabs();
        GamePlayerInfo.Instance.Gold = "99";
        GamePlayerInfo.Instance.Diamond = "29";
        // Four items fill all four slots at progress 1. The first attempt fails on gold (99 <
        // 100), the second on diamonds (29 < 30), and the third, with 1000 gold, fails because the
        // board has no room.
        Board("6#1#1#1").ShopBtn.onClick.Invoke();
        Pick(1);
        Buy();
        Pick(4);
        Buy();
        GamePlayerInfo.Instance.Gold = "1000";
        Pick(1);
        Buy();
        // No attempt charges anything or adds an item. Each attempt leaves its own failure hint.
        Assert.Equal(("1000", "29"), (GamePlayerInfo.Instance.Gold, GamePlayerInfo.Instance.Diamond));
        Assert.Equal(4, SlotDataMgr.Instance.ItemList.Count);
        Assert.Equal(new[] { "购买失败", "购买失败", "购买失败" }, Hints());
    }

    PlayerUpgradeUI UpgradeScreen(string gold)
    {
        GameDataLoader.LoadAll();
        GamePlayerInfo.Instance.Gold = gold;
        HintPrefab();
        Prefabs.Scene<MainFrameUI>("MainFrameUI");
        var ui = Prefabs.Make<PlayerUpgradeUI>("PlayerUpgradeUI");
        // The clips are added to the prefab before it is copied.
        Prefabs.Clips((Animation)Prefabs.Add(ui.gameObject, typeof(Animation)), "upgradeLoop", "upgradeOpen");
        Prefabs.Add(ui.gameObject, typeof(SoundHelp));
        // This is the label whose text the max-level test reads.
        Prefabs.Child(ui.UpgradeBtn.gameObject, "Label", typeof(Text));
        // The screen under test is an instance of the prefab; the prefab itself stays untouched.
        ui = Object.Instantiate(ui.gameObject).GetComponent<PlayerUpgradeUI>();
        UnityHost.Step(0.02f);
        return ui;
    }

    [Fact]
    public void RacketUpgradesCostGoldAndReachThePlayerAtTheNextLevel()
    {
        var ui = UpgradeScreen("1000");
        // Tog2 is the stat at Lv1 costing 100. Upgrading takes 1000 to 900, shows level 2 with
        // attribute 4, and the next price becomes 400.
        ui.Tog2.isOn = true;
        Assert.Equal("耐久   Lv1", ui.InfoName.text);
        Assert.Equal("100", ui.PriceText.text);
        ui.UpgradeBtn.onClick.Invoke();
        Assert.Equal("900", GamePlayerInfo.Instance.Gold);
        Assert.Equal("2", ui.Level2.text);
        Assert.Equal("耐久度 4", ui.Attr2.text);
        Assert.Equal("400", ui.PriceText.text);
        ui.Tog3.isOn = true;
        // The Tog3 upgrade also costs 100, leaving 800. EffectHpLevel and EffectWidth then both
        // read 2.
        ui.UpgradeBtn.onClick.Invoke();
        Assert.Equal("800", GamePlayerInfo.Instance.Gold);
        Assert.Equal((2, 2), (GamePlayerInfo.Instance.EffectHpLevel, GamePlayerInfo.Instance.EffectWidth));
        ui.CloseBtn.onClick.Invoke();
        Assert.False(ui.gameObject.activeSelf);

        // A level is then played to check that the upgrades reach the player: a max HP of 4 and
        // blade child 4 with z scale 0.97.
        LevelFixture.Build(2);
        LevelResManager.instance.LoadLevelMap();
        LevelFixture.Gaming();
        UnityHost.Run(3f);
        var player = LevelFixture.Find(LevelFixture.Player);
        Assert.Equal(4f, player.GetAffect<AttrVHAffect>().max);
        Assert.Equal(0.97f, player.actor.transform.GetChild(4).localScale.z, 3);
    }

    [Fact]
    public void UpgradeIsRefusedWithoutGoldAndClosedAtMaxLevel()
    {
        // EffectSpeed is set before the screen opens. With Tog4 selected the test expects the
        // button disabled, the label 等级已满 and an empty price.
        GamePlayerInfo.Instance.EffectSpeed = 12;
        var ui = UpgradeScreen("99");
        ui.Tog2.isOn = true;
        // 99 gold is below the 100 price, so gold and level stay unchanged and a single hint
        // appears.
        ui.UpgradeBtn.onClick.Invoke();
        Assert.Equal(("99", 1), (GamePlayerInfo.Instance.Gold, GamePlayerInfo.Instance.EffectHpLevel));
        Assert.Equal(new[] { "金币不足，升级失败" }, Hints());
        ui.Tog4.isOn = true;
        Assert.False(ui.UpgradeBtn.interactable);
        Assert.Equal("等级已满", ui.UpgradeBtn.GetComponentInChildren<Text>().text);
        Assert.Equal("", ui.PriceText.text);
    }
}
