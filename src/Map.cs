/*
 * Road segment: GetLength returns its public x length, and DestroyMap removes its object.
 */
using UnityEngine;

/// <summary>
/// 地图块
/// </summary>
public class Map : MonoBehaviour
{
    public float length;//沿x的长度

    public float GetLength()
    {
        return length;
    }

    public void DestroyMap()
    {
        Destroy(gameObject);
    }
}
