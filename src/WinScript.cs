/*
 * Victory panel holder. OpenShengli activates shengliPanel and sets win, and CloseShengli
 * deactivates the panel. Start resets win to false, and QiangjinbiScript.closeGold checks it to
 * choose which result screen to reopen.
 */
using UnityEngine;

public class WinScript : MonoBehaviour
{
    private static WinScript _instance;

    public GameObject shengliPanel; 

    public bool win;


    public static WinScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance  = new WinScript();
            }
            return WinScript._instance;
        }
    }


    public void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        win = false;
    }


    void Update()
    {
    }


    public void OpenShengli()
    {
        if (!win)//第一次进入打开胜利界面
        {
            shengliPanel.SetActive(true);
        }
        else
        {
            shengliPanel.SetActive(true);
        }
        win = true;
        
    }

    public void CloseShengli()
    {
      CloseShengliPanel();
    }
    private void CloseShengliPanel()
    {

        shengliPanel.SetActive(false);

    }
}
