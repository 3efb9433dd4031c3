/*
 * Reports whether Unity sees any network path; it sends no request.
 */
using UnityEngine;

/// <summary>
/// 网络检测
/// </summary>
public class HttpUtility
{
    public static bool IsHttpConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
