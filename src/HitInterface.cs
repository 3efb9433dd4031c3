/// <summary>
/// 攻击策略
/// </summary>
public interface HitInterface
{
    void Hit(MyRole m);
}
