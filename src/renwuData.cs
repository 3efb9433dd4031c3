using UnityEngine;

/// <summary>
/// 任务表 (Resources/renwuData)
/// </summary>
public class renwuData : ScriptableObject
{
    public renwuDataData[] dataArray;
}

[System.Serializable]
public class renwuDataData
{
    public int Renwutype;//0跑Mi米 1在Miao_mi[0]秒内跑Miao_mi[1]米 2在Tiao_mi[0]跳内跑Tiao_mi[1]米
    public int Mi;
    public int[] Miao_mi;
    public int[] Tiao_mi;
    public int Nandutype;//0简单 1普通 2困难
}
