using UnityEngine;

/// <summary>
/// 英雄表 (Resources/heroData)
/// </summary>
public class heroData : ScriptableObject
{
    public heroDataData[] dataArray;
}

[System.Serializable]
public class heroDataData
{
    public int Pricetype;//0游戏币 1人民币 2跑够米数解锁
    public int Price;
    public int Jiesuomi;//解锁米数
    public int Type;
    public float Feixingshijian;//飞行时间(秒)
    public float Fuhuojilv;//自动复活几率
    public int Zengjiajinbi;//每个金币加几
}
