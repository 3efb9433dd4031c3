/// <summary>
/// 复活状态
/// </summary>
public enum GangFuHuo
{
    GangGangFuHuo,//刚刚复活
    ZhunBeiHaole,//准备好了
}
