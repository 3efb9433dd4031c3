/*
 * Destroys its GameObject `timer` seconds after Start; the value is hidden from the inspector, so
 * it stays 1 unless code changes it before Start.
 */
using UnityEngine;

/// <summary>
/// 销毁类
/// </summary>
public class DestroyM : MonoBehaviour
{
    /// <summary> 销毁所需时间</summary>
    [HideInInspector]
    public float timer = 1f;

    void Start()
    {
        Destroy(gameObject, timer);
    }
}
