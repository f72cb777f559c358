/*
 * Checks small components: vhPool lending and returning, vhPoolGo's destroy fallback, the rotation
 * and pulse decorations, PingpongGameImage's index lookup, ConsoleProDebug's tagged lines and
 * ModifyChildName's renaming. Each test builds plain objects and steps host frames to let them
 * run.
 */
using DORLAVEL;
using UnityEngine;
using Xunit;

public class UtilityTests : GameTest
{
    [Fact]
    public void PoolLendsACloneLaterTakesItBackInactiveAndLendsItAgain()
    {
        var demo = UnityHost.NewPrefab("Coin");
        var pool = new GameObject("Pool").AddComponent<vhPool>();
        GameObject lent = null;
        // Asked before any template exists, so the request is queued.
        pool.Borrow(go => lent = go);
        UnityHost.Step(0.02f);
        Assert.Null(lent); // held until a template is assigned
        pool.demo = demo;
        UnityHost.Step(0.02f);
        Assert.NotNull(lent);
        // The clone is active and parented under the pool.
        Assert.Equal("Coin(Clone)", lent.name);
        Assert.True(lent.activeSelf);
        Assert.Same(pool.transform, lent.transform.parent);

        // Returned clones go inactive and are handed out again before a new one is made.
        lent.GetComponent<vhPoolGo>().ReturnGo();
        Assert.False(lent.activeSelf);
        GameObject again = null;
        pool.Borrow(go => again = go);
        UnityHost.Step(0.02f);
        Assert.Same(lent, again);
        Assert.True(again.activeSelf);

        GameObject outer = null, inner = null; // a callback that borrows again is served after it, once
        pool.Borrow(go => { if (outer == null) { outer = go; pool.Borrow(g => inner = g); } });
        // No frame is stepped, so both callbacks have run by the time Borrow returns.
        Assert.NotNull(inner);
        Assert.NotSame(outer, inner);
    }

    [Fact]
    public void UnpooledObjectIsDestroyedOnReturn()
    {
        var go = new GameObject("Loose");
        // With no pool above it, the object is destroyed by the next frame.
        go.AddComponent<vhPoolGo>().ReturnGo();
        UnityHost.Step(0.02f);
        Assert.True(go.IsDestroyed());
    }

    [Fact]
    public void RotateBuffSpinsAroundYAndPulses()
    {
        var go = new GameObject("Buff");
        go.AddComponent<RotateBuff>();
        UnityHost.Run(1.5f);
        Assert.NotEqual(0f, go.transform.eulerAngles.y);
        Assert.Equal(0f, go.transform.eulerAngles.x, 3);
        // After 1.5 s the scale has pulsed below 1.
        Assert.True(go.transform.localScale.x < 1f);
        Object.Destroy(go);
        UnityHost.Step(0.02f);
    }

    [Fact]
    public void FixedAroundRightPlayerFacingAndImageListDecorations()
    {
        var idle = new GameObject("Idle").AddComponent<RotateCtrl>(); // no player on the field yet: left as it is
        idle.transform.rotation = Quaternion.Euler(0, 10, 0);
        UnityHost.Step(0.02f);
        Assert.Equal(10f, idle.transform.eulerAngles.y, 3);
        var parent = new GameObject("P");
        // The 45° parent shows RotateFixed holds world rotation at identity despite the parent.
        parent.transform.rotation = Quaternion.Euler(0, 45, 0);
        var still = new GameObject("Fixed");
        still.transform.SetParent(parent.transform, false);
        still.AddComponent<RotateFixed>();
        var around = new GameObject("Around").AddComponent<RotateAroundRight>();
        UnityHost.RegisterPrefab("Model", UnityHost.NewPrefab("Model"));
        // The created unit has a yaw of 30°; two frames later the new RotateCtrl reads 300°.
        GS2System.CreateUnit(null, new UnitConfigData { pName = "39ceca75-8f40-4511-80c4-f79047d26e4e", modelName = "Model" }, 0,
            go => go.transform.eulerAngles = new Vector3(0, 30, 0));
        var facing = new GameObject("Cube").AddComponent<RotateCtrl>();
        var images = new GameObject("Images").AddComponent<PingpongGameImage>();
        var second = new GameObject("2").AddComponent<UnityEngine.UI.Image>();
        new GameObject("1").AddComponent<UnityEngine.UI.Image>().transform.SetParent(images.transform);
        second.transform.SetParent(images.transform);
        UnityHost.Step(0.02f);
        UnityHost.Step(0.02f);
        Assert.True(still.transform.rotation == Quaternion.identity);
        Assert.True(around.transform.rotation == Quaternion.AngleAxis(100 * Mathf.Rad2Deg, Vector3.right)); // 50 radians a frame about world X
        Assert.Equal(300f, facing.transform.eulerAngles.y, 3);
        // Lookup follows sibling order: "2" was created first but parented second, so it is index
        // 1.
        Assert.Same(second, PingpongGameImage.Instance.GetListImgByIndex(1));
    }

    [Fact]
    public void ConsoleProLinesCarryTheirFilterAndWatchTags()
    {
        ConsoleProDebug.LogToFilter("hit wall", "Combat");
        ConsoleProDebug.Watch("hp", "3");
        // Each line is the message, a newline, then a CPAPI JSON tag naming the filter or watch.
        Assert.Contains("hit wall\nCPAPI:{\"cmd\":\"Filter\" \"name\":\"Combat\"}", Log);
        Assert.Contains("hp : 3\nCPAPI:{\"cmd\":\"Watch\" \"name\":\"hp\"}", Log);
    }

    [Fact]
    public void ModifyChildNameRenamesChildrenBySiblingOrder()
    {
        var root = new GameObject("Lines");
        Prefabs.Child(root, "b");
        Prefabs.Child(root, "a");
        root.AddComponent<ModifyChildName>();
        root.SendMessage("ChangeIt"); // the context-menu command
        // Names follow sibling order, numbered from 1, whatever the old names were.
        Assert.Equal("Line_1", root.transform.GetChild(0).name);
        Assert.Equal("Line_2", root.transform.GetChild(1).name);
    }
}
