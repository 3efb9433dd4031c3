/*
 * A buff that only stores its target and its Buff owner and does nothing per frame. It stays in
 * the owner's list until BuffEnd is called, for example by Buff.IsBuff when the stack limit is
 * reached.
 */
using UnityEngine;

/// <summary>
/// 对目标进行增益或减益的操作
/// </summary>
public class EnhanceOrDampingBuff : BuffBase
{
    /// <summary>
    /// Stays null when EnterBuff receives anything other than a TestPlayer.
    /// </summary>
    private TestPlayer taget;

    public EnhanceOrDampingBuff(BuffInfo buffInfo)
    {
        this.buffInfo = buffInfo;
        buffName = buffInfo.buffName;
    }

    public override void EnterBuff(object taget, Buff buff)
    {
        this.buff = buff;
        if (taget is TestPlayer)
        {
            this.taget = taget as TestPlayer;
        }
    }

    public override void OnUpdate()
    {
    }

    /// <summary>
    /// Requires EnterBuff to have run first, because buff is set only there.
    /// </summary>
    public override void BuffEnd()
    {
        buff.buffOnUpdateEvent -= OnUpdate;
        buff.buffList.Remove(this);
        Debug.Log("BUFF消失");
    }
}
