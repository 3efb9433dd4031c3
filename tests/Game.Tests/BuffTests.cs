using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BuffTests
{
    [Fact]
    public void BuffManagerGivesFivePoisonBuffsAtMostThreeAtOnceAndEachEndsAfterTenTicks()
    {
        StandIn.Reset();
        GameObject target = null;
        StandIn.RegisterScene("BuffTest", () =>
        {
            target = new GameObject("target");
            target.AddComponent<TestPlayer>();
            new GameObject("BuffManager").AddComponent<BuffManager>().taget = target;
        });
        StandIn.LoadScene("BuffTest");
        int Count() => target.GetComponent<Buff>().buffList.Count;

        StandIn.Frame();
        Assert.Equal(1, Count());
        StandIn.Seconds(3f);
        Assert.Equal(3, Count());
        StandIn.Seconds(2f);
        Assert.Equal(3, Count());
        StandIn.Seconds(10f);
        Assert.Equal(0, Count());
    }
}
