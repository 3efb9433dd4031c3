/*
 * Road sign whose DestroySelf removes its own object.
 */
using UnityEngine;

/// <summary>
/// 路上的提示牌
/// </summary>
public class Tips : MonoBehaviour
{
    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
