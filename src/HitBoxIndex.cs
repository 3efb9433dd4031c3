/// <summary>
/// 死亡碰撞盒碰到的机关
/// </summary>
public enum HitBoxIndex
{
    /// <summary>
    /// Declaration order sets the int each member casts to, from Electric 0 to PenhuoJigui4 7.
    /// </summary>
    Electric,
    TNT,
    BushouJia,
    Spring,
    ShiRenHua,
    PenhuoJigui,
    DiciJigui,
    PenhuoJigui4,
}
