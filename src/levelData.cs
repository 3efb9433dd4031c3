using UnityEngine;

/// <summary>
/// 关卡表 (Resources/levelData)
/// </summary>
public class levelData : ScriptableObject
{
    public levelDataData[] dataArray;
}

[System.Serializable]
public class levelDataData
{
    public int Num;//本关跑够多少米开启下一关
}
