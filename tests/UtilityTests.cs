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
        pool.Borrow(go => lent = go);
        UnityHost.Step(0.02f);
        Assert.Null(lent); // held until a template is assigned
        pool.demo = demo;
        UnityHost.Step(0.02f);
        Assert.NotNull(lent);
        Assert.Equal("Coin(Clone)", lent.name);
        Assert.True(lent.activeSelf);
        Assert.Same(pool.transform, lent.transform.parent);

        lent.GetComponent<vhPoolGo>().ReturnGo();
        Assert.False(lent.activeSelf);
        GameObject again = null;
        pool.Borrow(go => again = go);
        UnityHost.Step(0.02f);
        Assert.Same(lent, again);
        Assert.True(again.activeSelf);
    }

    [Fact]
    public void UnpooledObjectIsDestroyedOnReturn()
    {
        var go = new GameObject("Loose");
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
        Assert.True(go.transform.localScale.x < 1f);
        Object.Destroy(go);
        UnityHost.Step(0.02f);
    }

    [Fact]
    public void ConsoleProLinesCarryTheirFilterAndWatchTags()
    {
        ConsoleProDebug.LogToFilter("hit wall", "Combat");
        ConsoleProDebug.Watch("hp", "3");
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
        Assert.Equal("Line_1", root.transform.GetChild(0).name);
        Assert.Equal("Line_2", root.transform.GetChild(1).name);
    }
}
