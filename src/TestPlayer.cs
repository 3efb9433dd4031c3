using UnityEngine;

/// <summary>
/// buff的目标
/// </summary>
public class TestPlayer : MonoBehaviour
{
}
