using UnityEngine;

/// <summary>
/// 金币表
/// </summary>
public class goldData : ScriptableObject
{
}
