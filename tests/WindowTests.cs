/*
 * Drives the UI window code through a stepped Unity host in xunit tests. It covers a shop window
 * opened and closed by name, window cloning under the UI2D page layer, tips posted through
 * TipCCSystem and coins flown through FlyCoinSystem. Helpers build each prefab hierarchy in code
 * and register it before the code that loads it runs, and Launch comes first in every test that
 * reaches a system's Instance. Step advances one frame and Run a span of seconds, and the asserts
 * check positions, scales and active states at those points.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WindowTests : GameTest
{
    // The scene root "Client" with the launcher: it starts the ISystem services.
    static UI2D Launch()
    {
        var client = new GameObject("Client");
        client.AddComponent<SoundBgMusicHelp>();
        client.AddComponent<GS2GameLauncher>();
        var ui = Prefabs.Scene<UI2D>("UI2D");
        // One frame lets the launcher's components start before any test reads
        // TipCCSystem.Instance or FlyCoinSystem.Instance.
        UnityHost.Step(0.02f);
        return ui;
    }

    // The shop window prefab "UIShop" and the assets it loads.
    static void Shop()
    {
        var shop = UnityHost.NewPrefab("UIShop");
        var up = Prefabs.Child(shop, "UpGroup");
        // Child paths are relative to UpGroup, so nested names such as "Introduce/hp/Content" and
        // "Price/Text" create each level of the path.
        foreach (var p in new[] { "BuyBtn", "BackBtn" }) Prefabs.Child(up, p, typeof(Button));
        foreach (var p in new[] { "hourglass", "hp", "speed", "thickness", "length" }) Prefabs.Child(up, "Introduce/" + p + "/Content", typeof(Text));
        foreach (var p in new[] { "Name", "Price/Text" }) Prefabs.Child(up, p, typeof(Text));
        Prefabs.Child(up, "Price/Diamond"); Prefabs.Child(up, "Price/Gold");
        Prefabs.Add(up, typeof(UIShopUpGroup));
        Prefabs.Child(shop, "Scroll View", typeof(RectTransform), typeof(ShopUIScrollView));
        Prefabs.Child(shop, "Scroll View/Content", typeof(RectTransform), typeof(ToggleGroup), typeof(VerticalLoopListRenderer));
        Prefabs.Child(shop, "UIShopMsgHint", typeof(UIShopMsgHint));
        Prefabs.Add(shop, typeof(UIShop));
        UnityHost.RegisterPrefab("UIShop", shop);
        Prefabs.Make<WealthBar>("WealthBar", "AssetLib/WealthBar/WealthBar.prefab");
        var item = Prefabs.Make<UIShopItem>("ShopItem", "AssetLib/UIShop/ShopItem.prefab").gameObject;
        Prefabs.Add(item, typeof(RectTransform)); Prefabs.Add(item, typeof(Toggle));
        Prefabs.Child(item, "Text", typeof(Text)); Prefabs.Child(item, "selected"); Prefabs.Child(item, "Image", typeof(Image));
        Prefabs.Child(Prefabs.Make<UIShopShowModel>("ShopModelCamera", "AssetLib/UIShop/ShopModelCamera.prefab").gameObject, "Rotate");
        // The racket prefab is registered under its asset path so that loading that path finds an
        // object.
        UnityHost.RegisterPrefab("AssetLib/Art/Prefab/racket_1.prefab", UnityHost.NewPrefab("racket_1"));
    }

    [Fact]
    public void ShopButtonOpensTheShopWindowByNameAndItsCloseButtonHidesIt()
    {
        Launch();
        Shop();
        var open = Prefabs.Scene<OpenWinVH>("ShopBtn");
        var btn = open.gameObject.AddComponent<Button>();
        btn.onClick.AddListener(open.ShowWin);
        var close = Prefabs.Scene<HideWinVH>("CloseShop");

        btn.onClick.Invoke();
        // The shop is found by its clone name, which shows it was instantiated from the registered
        // "UIShop" prefab.
        var shop = GameObject.Find("UIShop(Clone)");
        Assert.True(shop.activeSelf);
        Assert.Equal("球拍1", shop.transform.Find("UpGroup/Name").GetComponent<Text>().text);
        UnityHost.Step(0.02f);
        close.btn.onClick.Invoke();
        Assert.False(shop.activeSelf);
        // Reopening after the close must show the same clone, which the single UIShop check
        // confirms: no second window is created.
        btn.onClick.Invoke();
        Assert.True(shop.activeSelf);
        Assert.Single(Object.FindObjectsOfType<UIShop>());
    }

    [Fact]
    public void WindowIsClonedFromItsAssetPathUnderThePageLayerAndANameWithoutPathMakesNothing()
    {
        // No Launch here; only the UI2D object with its pageRoot is needed.
        var ui = Prefabs.Scene<UI2D>("UI2D");
        Prefabs.Make<DoozyWinVH>("UIShop");
        GameObject win = null;
        WinVHHelp.CreateWindVH(WinVHName.ShopUI, go => win = go);
        Assert.Same(ui.pageRoot, win.transform.parent);
        Assert.Equal("UIShop(Clone)", win.name);
        win.GetComponent<DoozyWinVH>().HideWin();
        Assert.False(win.activeSelf);
        win.GetComponent<DoozyWinVH>().ShowWin();
        Assert.True(win.activeSelf);

        // The callback would clear win, so win staying non-null proves the callback never ran for
        // a name with no path.
        WinVHHelp.CreateWindVH(WinVHName.Other, go => win = null);
        Assert.NotNull(win);
        // A Transform enumerates its children, so this asserts the page layer still holds only the
        // shop clone.
        Assert.Single(ui.pageRoot);
        Assert.Contains(Log, l => l.Contains("预制路径Other"));
    }

    [Fact]
    public void TestButtonPostsATipThatGrowsRisesHoldsThenFadesAway()
    {
        var ui = Launch();
        var w = Prefabs.Make<TipCCWindow>("TipClashRoyale", "UICommon/TipClashRoyale");
        w.demoItem.gameObject.AddComponent<CanvasGroup>();
        new GameObject("TipTest").AddComponent<TipCCTest>();

        UnityHost.ClickGUIButton("添加一个默认的 Vhk");
        UnityHost.Step(0.02f);
        var win = TipCCSystem.Instance.ui;
        var tip = win.items["这是一个默认的 item"];
        Assert.Same(ui.tipRoot, win.transform.parent);
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("这是一个默认的 item", tip.content.text);
        // After one 0.02 s frame the tip is at half scale; after 0.75 s more it has grown to 1 and
        // risen to y 130.
        Assert.Equal(0.5f, tip.transform.localScale.x, 2);
        UnityHost.Run(0.75f);
        Assert.False(win.demoItem.gameObject.activeSelf);
        Assert.Equal(130f, tip.transform.localPosition.y, 2);
        Assert.Equal(1f, tip.transform.localScale.x, 2);
        // At about 1.67 s in, the tip is still fully opaque; 0.6 s later, about 2.27 s in all, it
        // has faded and been deactivated.
        UnityHost.Run(0.9f);
        Assert.Equal(1f, tip.GetComponent<CanvasGroup>().alpha);
        UnityHost.Run(0.6f);
        Assert.False(tip.gameObject.activeSelf);
    }

    [Fact]
    public void RepeatedTextRestartsItsOwnTipWhileANewTextGetsANewOneOnTop()
    {
        Launch();
        var w = Prefabs.Make<TipCCWindow>("TipClashRoyale", "UICommon/TipClashRoyale");
        w.demoItem.gameObject.AddComponent<CanvasGroup>();
        TipCCSystem.Instance.AddMsg(Vector3.zero, "a");
        // 2.5 s is past the whole tip lifetime, so tip "a" is inactive but still kept in items
        // under its text.
        UnityHost.Run(2.5f);
        var win = TipCCSystem.Instance.ui;
        var a = win.items["a"];
        Assert.False(a.gameObject.activeSelf);

        // Posting the same text reactivates the existing tip object rather than adding one.
        TipCCSystem.Instance.AddMsg(new Vector3(0, 50, 0), "a");
        UnityHost.Run(1f);
        Assert.True(a.gameObject.activeSelf);
        // Posted at y 50, after one second the tip sits at y 80, so the rise is measured from the
        // posted position.
        Assert.Equal(80f, a.transform.localPosition.y, 1);
        TipCCSystem.Instance.AddMsg(Vector3.zero, "a");
        // A third post of "a" restarts its animation at once, dropping the scale back to 0.5.
        Assert.Equal(0.5f, a.transform.localScale.x, 2);
        TipCCSystem.Instance.AddMsg(Vector3.zero, "b");
        var b = win.items["b"];
        Assert.Equal(2, win.items.Count);
        Assert.NotSame(a, b);
        // Sibling index 0 puts the new tip "b" first among its siblings, the slot the test calls
        // on top.
        Assert.Equal(0, b.transform.GetSiblingIndex());
    }

    // The flying-coin window prefab "FlyCoinWin" (a gold and a gem flier with their counters) and an orthographic UI camera.
    static FlyCoinWin Coins(UI2D ui)
    {
        ui.uiCamera.orthographic = true;
        // The UI camera is orthographic, so the coin positions asserted below don't depend on
        // depth.
        ui.uiCamera.orthographicSize = 960;
        ui.uiCamera.transform.position = new Vector3(0, 0, -100);
        var w = Prefabs.Make<FlyCoinWin>("FlyCoinWin");
        Prefabs.Add(w.gameObject, typeof(RectTransform));
        foreach (var f in new[] { w.goldFly, w.diamond }) Prefabs.Add(f.coinDemo, typeof(FlyCoinItem));
        w.goldEndPos.localPosition = new Vector3(-400, 900, 0);
        w.diamondPos.localPosition = new Vector3(400, 900, 0);
        return w;
    }

    [Fact]
    public void GoldBurstsAroundTheTapThenFliesToTheGoldCounterAndTheCoinsArePooled()
    {
        Coins(Launch());
        FlyCoinSystem.Instance.Fly((int)CurrencyEnum.Gold, new Vector3(640, 1160, 0), 5);
        var fly = GameObject.Find("FlyCoinWin(Clone)").GetComponent<FlyCoinWin>().goldFly;
        Assert.Same(UI2D.Instance.tipRoot, fly.transform.parent.parent);
        UnityHost.Step(0.02f);
        var coins = fly.GetComponentsInChildren<FlyCoinItem>();
        Assert.Equal(5, coins.Length);
        UnityHost.Run(0.58f);
        foreach (var c in coins)
            Assert.True(Mathf.Abs(c.transform.localPosition.x - 100) <= 100.5f && Mathf.Abs(c.transform.localPosition.y - 200) <= 100.5f);
        UnityHost.Run(0.7f);
        // GetComponentsInChildren skips inactive objects, so an empty result means every coin has
        // arrived and been deactivated.
        Assert.Empty(fly.GetComponentsInChildren<FlyCoinItem>());

        FlyCoinSystem.Instance.Fly((int)CurrencyEnum.Gold, new Vector3(540, 960, 0), 5);
        Assert.Equal(5, fly.GetComponentsInChildren<FlyCoinItem>().Length);
        // Five active coins with six children in all means the five pooled coins were reused next
        // to one other child, with no new objects.
        Assert.Equal(6, fly.transform.childCount);
    }

    [Fact]
    public void GemsFlyToTheDiamondCounterAndAnUnknownCurrencyFliesNothing()
    {
        Coins(Launch());
        FlyCoinSystem.Instance.Fly((int)CurrencyEnum.Gem, new Vector3(540, 960, 0), 2);
        // Currency 7 is not a known CurrencyEnum value; it must fly nothing and log the unknown
        // currency instead.
        FlyCoinSystem.Instance.Fly(7, new Vector3(540, 960, 0), 2);
        var win = GameObject.Find("FlyCoinWin(Clone)").GetComponent<FlyCoinWin>();
        UnityHost.Step(0.02f);
        // The gold flier keeps its one original child, so neither the gem call nor currency 7
        // spawned gold coins.
        Assert.Equal(1, win.goldFly.transform.childCount);
        var gems = win.diamond.GetComponentsInChildren<FlyCoinItem>();
        Assert.Equal(2, gems.Length);
        UnityHost.Run(1.2f);
        Assert.False(gems[0].gameObject.activeSelf);
        // After 1.2 s the first gem has already been deactivated while the second rests at the
        // diamond counter's y of 900.
        Assert.Equal(900f, gems[1].transform.localPosition.y, 1);
        Assert.Contains(Log, l => l.Contains("无法识别的货币种类7"));
    }
}
