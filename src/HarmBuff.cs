/*
 * A damage-over-time buff that counts down BuffInfo.Scope.timer each frame and, on each expiry,
 * calls DeBuff and uses up one interval. When no intervals remain, it removes itself from its
 * Buff's list and update event. Timing state lives in the BuffInfo it was built with, so that
 * object must not be shared with another buff.
 */
using UnityEngine;

/// <summary>
/// 对角色的伤害BUFF
/// </summary>
public class HarmBuff : BuffBase
{
    /// <summary>
    /// Set only when EnterBuff receives a TestPlayer; otherwise DeBuff is passed null.
    /// </summary>
    private object taget;

    public HarmBuff(BuffInfo buffInfo)
    {
        this.buffInfo = buffInfo;
        buffName = buffInfo.buffName;
    }

    public override void EnterBuff(object taget, Buff buff)
    {
        this.buff = buff;
        if (taget is TestPlayer)
        {
            this.taget = taget;
        }
    }

    /// <summary>
    /// With intervalTimer 1 and intervalCount 10, a tick fires about every second; after the tenth
    /// the count is 0, and the next frame calls BuffEnd.
    /// </summary>
    public override void OnUpdate()
    {
        bool timerEnd = true;
        if (buffInfo.Scope.intervalCount > 0)
        {
            timerEnd = false;
            buffInfo.Scope.timer -= Time.deltaTime;
            // The timer is reset to the full interval instead of adding the overshoot, so each gap
            // is slightly longer than intervalTimer.
            if (buffInfo.Scope.timer < 0)
            {
                buffInfo.Scope.intervalCount--;
                buffInfo.Scope.timer = buffInfo.Scope.intervalTimer;
                buffInfo.Scope.buffScope.DeBuff(taget as TestPlayer);
            }
        }
        if (timerEnd)
        {
            BuffEnd();
        }
    }

    public override void BuffEnd()
    {

        // Unsubscribes and leaves the list, so Buff stops updating this instance and it no longer
        // counts toward the stack limit.
        buff.buffOnUpdateEvent -= OnUpdate;
        buff.buffList.Remove(this);
        Debug.Log("BUFF消失");
    }
}
