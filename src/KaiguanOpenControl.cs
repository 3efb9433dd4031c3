/*
 * Static UI entry points: one opens QiandaoScript's panel and the other only shows the
 * out-of-items tip.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class KaiguanOpenControl : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {

    }
    /// <summary>
    /// 打开签到
    /// </summary>
    public static void openQiandao()
    {
        QiandaoScript.Instance.openQiandao();
    }

    /// <summary>
    /// 打开道具礼包
    /// </summary>
    public static void openDaojulibao()
    {
        MyTips.Instance.openTips("道具不足");
    }
}
