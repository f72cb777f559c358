/*
 * Exercises the rank feature against a local rank server: logging in, uploading clear times,
 * opening the level-select preview (ListFrame), entering a nickname, and reading the full RankList
 * and MyRank rows. The helpers build the UI prefabs by hand. They pump the Unity host until a
 * condition holds, and they read each row as space-joined text so assertions compare plain
 * strings. The constructor clears the static session fields, so each test starts logged out and
 * unnamed on level 1, mode 1. Order matters: Login comes before Upload, Preview before
 * GetListFarme, and a wait on a flag or log line comes before any UI is read.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GameHttps;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RankTests : GameTest
{

    public RankTests()
    {
        GameDataLoader.LoadAll();
        StartRankServer();
        GameGlobal.token = GameGlobal.nickName = null;
        GameGlobal.isUpName = false;
        GameGlobal.CurrentLevelID = GameGlobal.GameMode = 1;
    }

    public override void Dispose()
    {
        // Https.TimeoutSeconds is static and the timeout test lowers it, so restoring it here
        // keeps a failed run from leaving the short timeout for later tests.
        Https.TimeoutSeconds = 10f;
        base.Dispose();
    }

    static void Until(Func<bool> done)
    {
        var sw = Stopwatch.StartNew();
        // Steps 10 ms frames with a 2 ms sleep so background HTTP replies can arrive, for at most
        // 5000 ms of wall time; the final assert makes a timeout fail the test instead of hanging.
        while (!done() && sw.ElapsedMilliseconds < 5000) { UnityHost.Step(0.01f); Thread.Sleep(2); }
        Assert.True(done());
    }

    void Logged(string line, Action act)
    {
        // Counts the copies already logged so an older line can't satisfy the wait; with Ok logged
        // twice before, it waits for a third.
        int n = Log.FindAll(l => l == line).Count;
        act();
        Until(() => Log.FindAll(l => l == line).Count > n);
    }

    static void Login(string uid = "me")
    {
        bool done = false;
        // The uid is stored before the login call; the neighbours test logs in seven different
        // uids to seed seven players.
        PlayerPrefs.SetString("Player.Uid", uid);
        Https.Instance.Login(() => done = true);
        Until(() => done);
    }

    // A finish under the level's RankedTime: the upload call SuccessUI makes.
    static void Upload(float time)
    {
        // Uses the token from the preceding Login, so Upload must follow it; the message carries
        // level 1, the time and star 4.
        var up = new UpRankData { token = GameGlobal.token };
        up.message.Add("levelId", 1);
        up.message.Add("time", time);
        up.message.Add("star", 4);
        bool done = false;
        Https.Instance.HttpsPost(up, r => done = true);
        Until(() => done);
    }

    /// <summary>
    /// Calls onClick directly, so the button's interactable state doesn't block the click.
    /// </summary>
    static void Tap(Component c, string path) => c.transform.Find(path).GetComponent<Button>().onClick.Invoke();

    static UpNameData EnterName(ListFrame lf, string name)
    {
        Tap(lf, "Button");
        var un = Object.FindObjectOfType<UpNameData>();
        un.transform.Find("InputField").GetComponent<InputField>().text = name;
        Tap(un, "OkBtn");
        return un;
    }

    static GameObject Texts(GameObject go, string rank)
    {
        // Finds whichever row component the object carries, fills its private gos field with
        // children B0 to B3 by reflection, then adds Text children for rank, name and time.
        var c = go.GetComponent<MyRank>() ?? (Component)go.GetComponent<RankListItem>();
        if (c != null) // the four rank badges
            c.GetType().GetField("gos", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c,
                Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => Prefabs.Child(go, "B" + i)));
        Prefabs.Child(go, rank, typeof(Text));
        Prefabs.Child(go, "Name", typeof(Text));
        Prefabs.Child(go, "Time", typeof(Text));
        return go;
    }

    /// <summary>
    /// Tries both rank paths and drops missing or empty texts, so any row reads like "1 player_1
    /// 00'12'50".
    /// </summary>
    static string Row(Component c) => string.Join(" ", Array.FindAll(Array.ConvertAll(new[] { "Rank", "Rank/Text", "Name", "Time" },
        p => c.transform.Find(p)?.GetComponent<Text>()?.text), t => !string.IsNullOrEmpty(t)));

    // The level-select preview and the prefabs the full list opens.
    static ListFrame Preview()
    {
        // Builds the preview with a Button, three items and three hidden markers, then the
        // RankList, item, MyRank and UpNameData prefabs that the full list opens. ListFrame is
        // added only to the instance, not to the prefab.
        var lf = UnityHost.NewPrefab("LF");
        Prefabs.Child(lf, "Button", typeof(Button));
        for (int i = 0; i < 3; i++) Texts(Prefabs.Child(lf, "List/Item" + i, typeof(ListFrameItem)), "Rank");
        foreach (var n in new[] { "paihangbang", "shuxingshuaxin", "Text (1)" }) Prefabs.Child(lf, n).SetActive(false);
        var item = UnityHost.NewPrefab("Item");
        item.AddComponent<RectTransform>();
        Texts(item.AddComponent<RankListItem>().gameObject, "Rank/Text");
        var rl = Prefabs.Make<RankList>("RankList");
        rl.itemPrefab = item;
        // The 300-high viewport bounds the loop renderer; in these tests the full list shows three
        // rows.
        Prefabs.Child(rl.gameObject, "View", typeof(RectTransform)).GetComponent<RectTransform>().sizeDelta = new Vector2(100, 300);
        Prefabs.Child(rl.gameObject, "View/Content", typeof(RectTransform), typeof(VerticalLoopListRenderer));
        Texts(Prefabs.Child(rl.gameObject, "MyRank", typeof(Button), typeof(MyRank)), "Rank/Text");
        var un = Prefabs.Make<UpNameData>("UpNameData").gameObject;
        Prefabs.Child(un, "InputField", typeof(InputField));
        Prefabs.Child(un, "OkBtn", typeof(Button));
        return Object.Instantiate(lf).AddComponent<ListFrame>();
    }

    static string[] Shown(Component c) => Array.ConvertAll(c.GetComponentsInChildren<ListFrameItem>(), Row);
    static string[] Rows(Component c) => c.GetComponentsInChildren<RankListItem>() // top to bottom
        .OrderBy(r => -((RectTransform)r.transform).anchoredPosition.y).Select(Row).ToArray();
    /// <summary>
    /// This colour marks the player's own row in the preview.
    /// </summary>
    static bool Gold(Component row) => row.transform.Find("Rank").GetComponent<Text>().color == new Color(1, 208 / 255f, 52 / 255f);
    const string Ok = "获取排行榜成功";

    [Fact]
    public void TimeUploadedOnSuccessShowsInPreviewAndFullListWithChosenNickname()
    {
        Login();
        var gaming = Prefabs.Scene<GamingUI>("UIGaming(Clone)");
        // Disabled so its own update can't move timeSpend away from 12.5 s, which shows as
        // 00'12'50.
        gaming.enabled = false;
        Prefabs.Add(gaming.HeartBeatObj, typeof(SoundAutoHelp));
        gaming.timeSpend = 12.5f;
        var ui = UnityHost.NewPrefab("UISuccess");
        Prefabs.Child(ui, "newbest");
        Prefabs.Child(ui, "RewardNum", typeof(RectTransform), typeof(Animation), typeof(SoundHelp));
        Prefabs.Child(ui, "SlotSlider/Image", typeof(Image));
        ui.AddComponent<SuccessUI>().successUiSlotSlider = Prefabs.Child(ui, "SlotSlider", typeof(SuccessUISlotSlider)).GetComponent<SuccessUISlotSlider>();
        var sui = (SuccessUI)Prefabs.Add(ui, typeof(SuccessUI));
        Prefabs.Clips(sui.SSObj.AddComponent<Animation>(), "ss");
        Prefabs.Child(sui.LevelCoinObj, "T", typeof(Text));
        Prefabs.Child(sui.ExtraCoinObj, "T", typeof(Text));
        var success = Object.Instantiate(ui).GetComponent<SuccessUI>();
        Until(() => success.ClearTimeText.text == "00'12'50");

        var lf = Preview();
        lf.GetListFarme(1);
        // The button turns interactable once the rank reply has been applied.
        Until(() => lf.transform.Find("Button").GetComponent<Button>().interactable);
        Assert.Equal("1 player_1 00'12'50", Shown(lf)[0]);
        // Only the rank numbers are checked for rows 2 and 3.
        Assert.Equal(new[] { "2", "3" }, new[] { Shown(lf)[1].Split(' ')[0], Shown(lf)[2].Split(' ')[0] });
        Assert.EndsWith("01'30'00", Shown(lf)[2]); // padded at the level's RankedTime
        Assert.True(lf.transform.Find("paihangbang").gameObject.activeSelf);

        // The entered " Ace " comes back as "Ace" in every list, so surrounding spaces are
        // trimmed.
        var un = EnterName(lf, " Ace ");
        var list = Object.FindObjectOfType<RankList>();
        Until(() => Rows(list).Length > 0);
        Assert.False(un.gameObject.activeSelf);
        Assert.Equal("1 Ace 00'12'50", Rows(list)[0]);
        Assert.Equal("1 Ace 00'12'50", Row(list.GetComponentInChildren<MyRank>()));
        Assert.Equal("1 Ace 00'12'50", Shown(lf)[0]);

        Logged(Ok, () => lf.GetListFarme(1)); // same rank again: the new-record effect over the player's row
        var fx = lf.transform.Find("shuxingshuaxin");
        Assert.True(fx.gameObject.activeSelf);
        Assert.Equal(lf.GetComponentInChildren<ListFrameItem>().transform.position + new Vector3(0, 2, 0), fx.position);
        Assert.Equal(0, GamePlayerInfo.Instance.SuccessTimeChange);
    }

    [Fact]
    public void PreviewShowsThePlayerAmongNeighboursAndMyRankScrollsTheFullListToTheRow()
    {
        // Seven players p0 to p6 post 10 s to 16 s, so the fastest times fill ranks 1 to 7.
        for (int i = 0; i < 7; i++) { Login("p" + i); Upload(10 + i); }
        Login();
        var lf = Preview();
        Logged(Ok, () => lf.GetListFarme(1));
        // The unranked player takes the third preview row, in gold, with the text shown.
        Assert.Equal(new[] { "1 player_1 00'10'00", "2 player_2 00'11'00", "100+ 01'39'98" }, Shown(lf));
        var rows = lf.GetComponentsInChildren<ListFrameItem>();
        Assert.True(Gold(rows[2]) && !Gold(rows[1]));
        EnterName(lf, "Ace");
        var list = Object.FindObjectOfType<RankList>();
        var my = list.GetComponentInChildren<MyRank>();
        Until(() => Rows(list).Length > 0);
        Assert.Equal(new[] { "1 player_1 00'10'00", "2 player_2 00'11'00", "3 player_3 00'12'00" }, Rows(list));
        // MyRank shows the unranked label, a zero time and badge B3.
        Assert.Equal("未上榜 Ace 00'00'00", Row(my));
        Assert.True(my.transform.Find("B3").gameObject.activeSelf);

        // At 13.5 s the player falls between 13 s and 14 s, at rank 5, so the preview shows ranks
        // 4 to 6 with the player's row in the middle.
        Upload(13.5f);
        Logged(Ok, () => lf.GetListFarme(1));
        Assert.Equal(new[] { "4 player_4 00'13'00", "5 Ace 00'13'50", "6 player_5 00'14'00" }, Shown(lf));
        Assert.True(Gold(rows[1]) && !Gold(rows[0]));
        Tap(lf, "Button"); // named now: straight to the list
        Until(() => Row(my).StartsWith("5"));
        Tap(list, "MyRank");
        UnityHost.Step(0.01f);
        // After the MyRank tap the player's row becomes the top visible row.
        Assert.Equal(new[] { "5 Ace 00'13'50", "6 player_5 00'14'00", "7 player_6 00'15'00" }, Rows(list));
    }

    [Fact]
    public void WithoutSessionThePreviewFallsBackToTheCachedReplyAndNameEntryFails()
    {
        Login();
        Upload(20f);
        // An online fetch for level 1 leaves a reply that the later offline fetch reuses.
        Logged(Ok, () => Preview().GetListFarme(1));
        UnityHost.Reset(true); // restart, offline: no login
        GameGlobal.token = null;
        var lf = Preview();
        var btn = lf.transform.Find("Button").GetComponent<Button>();
        // Level 2 has no saved reply, so the button stays disabled and the timeout marker appears
        // after 5.1 s.
        Logged("Warning: no cached ranking", () => lf.GetListFarme(2));
        Assert.False(btn.interactable);
        UnityHost.Run(5.1f);
        Assert.True(lf.transform.Find("Text (1)").gameObject.activeSelf);
        Logged(Ok, () => lf.GetListFarme(1));
        Assert.Equal("1 player_1 00'20'00", Shown(lf)[0]);
        Assert.True(btn.interactable);

        // Without a session the name isn't sent: OK stays usable, isUpName stays false and the
        // list is empty.
        Logged("Warning: userSession 空", () => EnterName(lf, "Ace"));
        Assert.True(Object.FindObjectOfType<UpNameData>().transform.Find("OkBtn").GetComponent<Button>().interactable);
        Assert.False(GameGlobal.isUpName);
        Assert.Empty(Rows(Object.FindObjectOfType<RankList>()));
    }

    [Fact]
    public void NoAnswerInTimeShowsTheTimeoutState()
    {
        // The listener accepts no connection and sends nothing, so each request waits until a
        // timeout.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        Https.ServerUrl = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port;
        Https.TimeoutSeconds = 0.3f; // the transport gives up first
        var lf = Preview();
        lf.GetListFarme(1);
        Until(() => lf.transform.Find("Text (1)").gameObject.activeSelf);
        Assert.False(lf.transform.Find("List").gameObject.activeSelf);

        Https.TimeoutSeconds = 10f; // the preview's own 5 s limit
        var lf2 = Preview();
        lf2.GetListFarme(1);
        // 4.9 s is just under the limit, and 0.2 s more crosses it.
        UnityHost.Run(4.9f);
        Assert.False(lf2.transform.Find("Text (1)").gameObject.activeSelf);
        UnityHost.Run(0.2f);
        Assert.True(lf2.transform.Find("Text (1)").gameObject.activeSelf);
        Assert.False(lf2.transform.Find("List").gameObject.activeSelf);
        silent.Stop();
    }
}
