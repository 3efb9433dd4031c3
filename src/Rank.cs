/// <summary>
/// 排行榜一行
/// </summary>
public class Rank
{
    public string uid;
    public string name;
    public int id;//英雄ID
    public int score;//米数
    public int rank;//名次，从0开始
}
