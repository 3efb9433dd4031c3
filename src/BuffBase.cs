/// <summary>
/// buff基类
/// </summary>
public class BuffBase
{
    /// <summary>
    /// buff消息体
    /// </summary>
    public BuffInfo buffInfo;
    /// <summary>
    /// 存储buff记录的类
    /// </summary>
    protected Buff buff;
    /// <summary>
    /// buff的目标
    /// </summary>
    private object taget;
    /// <summary>
    /// buff的名字
    /// </summary>
    public string buffName;

    /// <summary>
    /// 发生buff
    /// </summary>
    /// <param name="taget"></param>
    public virtual void EnterBuff(object taget, Buff buff)
    {
    }

    /// <summary>
    /// buff整个存在过程
    /// </summary>
    public virtual void OnUpdate()
    {
    }
    /// <summary>
    /// buff结束
    /// </summary>
    public virtual void BuffEnd()
    {
    }
}


/// <summary>
/// buff 消息集合
/// </summary>
public class BuffInfo
{
    /// <summary>
    /// //Buff ID
    /// </summary>
    public int id;
    /// <summary>
    /// Subclass constructors copy this into BuffBase.buffName, which Buff compares to count stacks.
    /// </summary>
    public string buffName;
    /// <summary>
    /// buff叠加的最大数量
    /// </summary>
    public int superpositionMax;
    /// <summary>
    /// 当前buff叠加的数量
    /// </summary>
    public int superposition;

    /// <summary>
    /// BUff作用范围
    /// </summary>
    public BuffEffect Scope;
}


/// <summary>
/// BUFF的作用范围
/// </summary>
public class BuffEffect
{
    /// <summary>
    /// 判断buff作用结束的标识
    /// </summary>
    public BuffEffectEnum buffEffect;
    /// <summary>
    /// Seconds between ticks; HarmBuff resets timer to this after each tick.
    /// </summary>
    public float intervalTimer;
    /// <summary>
    /// Ticks still to come; HarmBuff ends the buff once this is no longer above zero.
    /// </summary>
    public float intervalCount;
    /// <summary>
    /// Countdown to the next tick, lowered by Time.deltaTime. BuffManager starts it at
    /// intervalTimer, so the first tick comes one full interval after the buff is added.
    /// </summary>
    public float timer;
    /// <summary>
    /// Each BuffEffect creates its own BuffScope, so values set through one effect are not seen by
    /// another.
    /// </summary>
    public BuffScope buffScope = new BuffScope();
}


/// <summary>
/// 技能属性作用可能
/// </summary>
public class BuffScope
{
    /// <summary>
    /// HarmBuff passes these amounts to DeBuff on every tick; BuffManager's test buff sets hp to 10
    /// and mp to 5.
    /// </summary>
    public float hp;
    public float mp;
    public float atk;
    public float def;

    /// <summary>
    /// 对主角进行减益
    /// </summary>
    /// <param name="tp"></param>
    public void DeBuff(TestPlayer tp)
    {
        if (hp > 0) { }
        if (mp > 0) { }
        if (atk > 0) { }
    }
}
