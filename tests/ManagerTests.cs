/*
 * Checks EventManager and PoolManager directly instead of driving them through a host. Listeners
 * are called by name with zero, one or two arguments, and a pool hands a pushed object back and
 * then tops its queue up.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ManagerTests : Fresh
{
    [Fact]
    public void EventManager_adds_invokes_and_removes_by_name()
    {
        var events = new EventManager();
        var seen = new List<string>();
        UnityEngine.Events.UnityAction none = () => seen.Add("none");
        events.AddEvent("plain", none);
        events.AddEvent<int>("one", v => seen.Add("one " + v));
        events.AddEvent<int, string>("two", (a, b) => seen.Add("two " + a + b));
        events.InvokEvent("plain");
        events.InvokEvent("one", 5);
        events.InvokEvent("two", 1, "x");
        // Invoking or removing an unknown name adds nothing and does not throw. After the removal,
        // plain stays silent, so seen ends with just three entries.
        events.InvokEvent("unknown");
        events.InvokEvent("unknown", 3);
        events.RemoveEvent("plain", none);
        events.RemoveEvent("unknown", none);
        events.InvokEvent("plain");
        Assert.Equal(new[] { "none", "one 5", "two 1x" }, seen);
    }

    [Fact]
    public void PoolManager_gives_back_a_pushed_object_and_refills_with_two_copies()
    {
        var pool = new PoolManager();
        Engine.RegisterScene("pool_test", () => { });
        Engine.LoadNow("pool_test");
        var prefab = new GameObject("Bullet");
        var first = pool.spwnObj(prefab, "Bullet", null);
        Assert.NotSame(prefab, first);
        pool.PushObj(first, "Bullet");
        Assert.False(first.activeSelf);

        // Pushing an object that is already inactive leaves the queue at a single entry, and the
        // later spawn shows that entry is first.
        var inactive = new GameObject("Bullet");
        inactive.SetActive(false);
        pool.PushObj(inactive, "Bullet");
        Assert.Single(pool.PoolDic["Bullet"].PoolQueue);

        var parent = new GameObject("Parent").transform;
        var again = pool.spwnObj(prefab, "Bullet", parent);
        Assert.Same(first, again);
        Assert.True(again.activeSelf);
        Assert.Same(parent, again.transform.parent);
        // Taking first out is followed by the queue being refilled with two objects, each named
        // Bullet.
        Assert.Equal(2, pool.PoolDic["Bullet"].PoolQueue.Count);
        Assert.All(pool.PoolDic["Bullet"].PoolQueue, g => Assert.Equal("Bullet", g.name));
    }
}
