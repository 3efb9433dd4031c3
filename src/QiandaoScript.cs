/*
 * Sign-in panel holder: Awake makes the scene object the one Instance returns, and openQiandao
 * activates qiandaoPanel; this class never hides it.
 */
using UnityEngine;

/// <summary>
/// 签到
/// </summary>
public class QiandaoScript : MonoBehaviour
{
    private static QiandaoScript _instance;
    public GameObject qiandaoPanel;

    public static QiandaoScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new QiandaoScript();
            }
            return QiandaoScript._instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }

    public void openQiandao()
    {
        qiandaoPanel.SetActive(true);
    }
}
