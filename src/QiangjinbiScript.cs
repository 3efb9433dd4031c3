/*
 * Timed tapping round for gold. openGold resets the panel and counters, notes SaveData.miao as the
 * start and spins the pointer once over 5 s, and each qiangjinbi tap adds 50 to goldNum. The round
 * ends in goldTimeEnd, either when the spin finishes or when Update sees the taps get ahead of
 * elapsed time, which sets the large-prize outcome. buyGold then credits goldNum or, for the large
 * prize, starts billing code 3. closeGold hides the panel and reopens the win or lose screen.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

//引用Text使用的类
public class QiangjinbiScript : MonoBehaviour
{
    private static QiangjinbiScript _instance;
    public GameObject goldPanel;//菜单
    public GameObject goldClose;
    public GameObject goldStr1;
    public GameObject goldStr2;
    public GameObject goldStr3;
    public GameObject goldLingqu;
    public GameObject goldQueding;
    public Image zhizhen;
    public Text goldNumText;
    public int goldNum;
    public GameObject goldPrice;

    private int miao;
    private int dianjicishu;
    public ParticleSystem baojinbi;

    private int endType;//0普通奖励,1大奖

    public static QiangjinbiScript Instance
    {
        get
        {
            if (_instance == null)
            {
                // Unlike the other singletons here, a missing instance is looked up in the scene
                // rather than created.
                _instance = FindObjectOfType<QiangjinbiScript>();
            }
            return QiangjinbiScript._instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }
    void Start()
    {

    }


    void Update()
    {
        // An inactive goldClose means the round is still running. Taps must reach 1.5 times the
        // elapsed SaveData.miao, so after 2 units, 3 taps end the round early with endType 1. The
        // SaveData.miao > miao test stops it from firing at the very start with zero taps.
        if (goldPanel.activeSelf&& !goldClose.activeSelf && SaveData.miao > miao && dianjicishu >= (SaveData.miao - miao) * 1.5f)
        {
            endType = 1;
            goldTimeEnd();
        }
    }


    public void openGold()
    {
        miao = SaveData.miao;
        dianjicishu = 0;
        endType = 0;
        goldPanel.SetActive(true);
        goldClose.SetActive(false);
        goldStr1.SetActive(true);
        goldStr2.SetActive(false);
        goldStr3.SetActive(false);
        goldLingqu.SetActive(true);
        goldQueding.SetActive(false);
        goldPrice.SetActive(false);
        goldNum = 0;
        goldNumText.text = "x" + 0;
        if (!goldClose.activeSelf)
        {
            zhizhen.transform.DOLocalRotate(new Vector3(0, 0, -360), 5f, RotateMode.FastBeyond360).OnComplete(goldTimeEnd);
        }
    }

    public void qiangjinbi()
    {
        goldNum += 50;
        goldNumText.text = "x" + goldNum;
        dianjicishu++;
        baojinbi.Play();
    }
    void goldTimeEnd()
    {
        if (endType == 0)
        {
            goldClose.SetActive(true);
            goldStr1.SetActive(false);
            goldStr2.SetActive(true);
            goldLingqu.SetActive(false);
            goldQueding.SetActive(true);
            goldNumText.text = "x" + goldNum;
        }
        else
        {
            goldClose.SetActive(true);
            goldStr1.SetActive(false);
            goldStr3.SetActive(true);
            goldLingqu.SetActive(false);
            goldQueding.SetActive(true);
            goldPrice.SetActive(true);
            // The large-prize result shows a fixed 36000 instead of goldNum.
            goldNumText.text = "x" + 36000;
        }
    }
    public void buyGold()
    {
        if (endType == 0)
        {
            GameData.gold += goldNum;

            MyTips.Instance.openTips("金币+" + goldNum);
            closeGold();
        }
        else
        {

            SdkControl.onBilling(3);
        }
    }
    public void closeGold()
    {
        goldPanel.SetActive(false);
        if (WinScript.Instance.win)
            WinScript.Instance.OpenShengli();
        else if (LoseScript.Instance.lose)
            LoseScript.Instance.OpenShibai();
    }
}
