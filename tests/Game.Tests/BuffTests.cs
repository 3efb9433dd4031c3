using UnityEngine;
using Xunit;

public class BuffTests
{
    [Fact]
    public void BuffManagerGivesFivePoisonBuffsAtMostThreeAtOnceAndEachEndsAfterTenTicks()
    {
        Play.Launch();
        StandIn.LoadScene("BuffTest");
        GameObject target = Host.Find("target");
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
