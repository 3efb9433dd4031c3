/// <summary>
/// 道路与难度数据
/// </summary>
public class BBJShuJu
{
    /// <summary>
    /// 每种道路的大小，顺序同Road.RoadType
    /// </summary>
    public static int[] BBj_DaXiao = { 1, 2, 3, 4, 1, 1, 1, 1, 1, 1, 1, 1 };

    /// <summary>
    /// 难度0..4下每种道路出现的概率(%)，每列之和为100：难度低平路多，难度高机关多
    /// </summary>
    public static int[,] BBjShuJuGaiLV0 =
    {
        { 15, 13, 11,  7,  3 },//Type00
        { 25, 23, 21, 17, 12 },//Type01
        { 25, 23, 21, 17, 12 },//Type02
        { 19, 17, 15, 11,  9 },//Type03
        {  2,  3,  4,  6,  8 },//BuShouJia
        {  2,  3,  4,  6,  8 },//DianWang
        {  2,  3,  4,  6,  8 },//ShiRenHua
        {  2,  3,  4,  6,  8 },//TanHuang
        {  2,  3,  4,  6,  8 },//TNT
        {  2,  3,  4,  6,  8 },//DiCi
        {  2,  3,  4,  6,  8 },//Penhuo
        {  2,  3,  4,  6,  8 },//shixiang
    };

    /// <summary>
    /// 最大横向飞行速度
    /// </summary>
    public static float MaxSpeed = 12;

    /// <summary>
    /// 旗子间隔米数
    /// </summary>
    public static int GetFlagRate(int mi)
    {
        return mi < 500 ? 20 : 50;
    }

    /// <summary>
    /// 每跑20米难度加一
    /// </summary>
    public static void IncreaseDifficultyIndex()
    {
        GameData.nandu[GameData.levelID]++;
    }

    /// <summary>
    /// 复活后难度减一
    /// </summary>
    public static void DecreaseDifficultyIndex()
    {
        if (GameData.nandu[GameData.levelID] > 0)
        {
            GameData.nandu[GameData.levelID]--;
        }
    }

    /// <summary>
    /// 难度越高飞得越快，不超过MaxSpeed
    /// </summary>
    public static void ChangeFlySpeed(int nandu)
    {
        float speed = GameData.sudu[GameData.levelID] + nandu * 0.5f;
        MyPlayer.myPlayer.X_Aix_Speed = speed > MaxSpeed ? MaxSpeed : speed;
    }
}
