/// <summary>
/// 游戏公用数据：碰撞标签与玩家排行榜ID
/// </summary>
public class MyData
{
    /// <summary>
    /// 标签，ToString()即标签名
    /// </summary>
    public enum Tag
    {
        /// <summary>
        /// Code compares other.tag with these names through ToString(), so each must match a tag
        /// defined in the Unity project; renaming a member breaks that match.
        /// </summary>
        Car,
        TNT,
        DianWang,
        ShiRenHua,
        BuShouJia,
        JiBi,
        Gap,
        TanHuang,
        DaoJu,
        penhuo,
        dici,
        shixiang,
        gunshi,
        Flag,
        PlayerFallenBox,
    }

    /// <summary>
    /// 玩家在排行榜上的ID，由SaveData生成并保存
    /// </summary>
    public static string myUid = string.Empty;
}
