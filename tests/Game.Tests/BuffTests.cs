using System.Linq;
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
        // At 0.02 s a frame, Seconds(3f) is 150 frames, so the counts are read after 1 frame and
        // then after 3, 5 and 15 more seconds.
        StandIn.Seconds(3f);
        Assert.Equal(3, Count());
        StandIn.Seconds(2f);
        Assert.Equal(3, Count());
        StandIn.Seconds(10f);
        Assert.Equal(0, Count());
    }

    [Fact]
    public void AtTheStackCapTheFirstBuffOfThatNameEndsAndOtherNamesDoNotCount()
    {
        Play.Launch();
        StandIn.LoadScene("BuffTest");
        GameObject target = Host.Find("target");
        BuffManager manager = Host.Live<BuffManager>();
        HarmBuff Poison(string name) => new HarmBuff(new BuffInfo
        {
            buffName = name,
            superpositionMax = 2,
            Scope = new BuffEffect { intervalTimer = 1, timer = 1, intervalCount = 10 },
        });
        HarmBuff first = Poison("毒"), fire = Poison("火");
        manager.AddBuff(target, first);
        manager.AddBuff(target, fire);
        manager.AddBuff(target, Poison("毒"));
        manager.AddBuff(target, Poison("毒"));

        Buff buffs = target.GetComponent<Buff>();
        Assert.Equal(2, buffs.buffList.Count(b => b.buffName == "毒"));
        Assert.DoesNotContain(first, buffs.buffList);
        Assert.Contains(fire, buffs.buffList);
        // 1.1 s is 55 frames, past the 1 s interval. The removed first buff is left at 10 and the
        // kept one drops to 9.
        StandIn.Seconds(1.1f);
        Assert.Equal(10, first.buffInfo.Scope.intervalCount);
        Assert.Equal(9, fire.buffInfo.Scope.intervalCount);
    }
}
