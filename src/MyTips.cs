/*
 * Shows a message panel for two seconds. A new openTips call restarts the timer, so the latest
 * message stays up for a full two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示框，显示2秒
/// </summary>
public class MyTips : MonoBehaviour
{
    private static MyTips _instance;
    public GameObject tipsPanel;
    public Text tipsText;
    private IEnumerator hide;

    public static MyTips Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MyTips();
            }
            return MyTips._instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }

    public void openTips(string str)
    {
        tipsText.text = str;
        tipsPanel.SetActive(true);
        // Stopping the previous closeTips keeps an older timer from hiding the newer message
        // early.
        if (hide != null)
        {
            StopCoroutine(hide);
        }
        hide = closeTips();
        StartCoroutine(hide);
    }

    IEnumerator closeTips()
    {
        yield return new WaitForSeconds(2f);
        tipsPanel.SetActive(false);
    }
}
