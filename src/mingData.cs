/*
 * ScriptableObject table whose dataArray rows each hold one Ming string.
 */
using UnityEngine;

/// <summary>
/// 名字表 (Resources/mingData)
/// </summary>
public class mingData : ScriptableObject
{
    public mingDataData[] dataArray;
}

[System.Serializable]
public class mingDataData
{
    public string Ming;
}
