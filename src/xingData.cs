/*
 * ScriptableObject table whose dataArray rows each hold one Xing string.
 */
using UnityEngine;

/// <summary>
/// 姓氏表 (Resources/xingData)
/// </summary>
public class xingData : ScriptableObject
{
    public xingDataData[] dataArray;
}

[System.Serializable]
public class xingDataData
{
    public string Xing;
}
