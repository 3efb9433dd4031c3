/*
 * Pause menu that uses the same pop-in and shrink-out tweens as the other panels. Its music and
 * sound toggles call GameData.setYinyue and setYinxiao, which flip the stored value and save it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class PauseScript : MonoBehaviour
{
    public GameObject pausePanel;//菜单
    public Transform pauseObj;  //缩放框
    public Toggle yinyue;
    public Toggle yinxiao;

    void Start()
    {
        // Each toggle starts on when its stored value is 0, which for music is the state in which
        // setYinyue has paused it.
        if (GameData.yinyue == 0)
        {
            yinyue.isOn = true;
        }
        else
        {
            yinyue.isOn = false;
        }
        if (GameData.yinxiao == 0)
        {
            yinxiao.isOn = true;
        }
        else
        {
            yinxiao.isOn = false;
        }
    }


    void Update()
    {
    }


    public void OpenPause()
    {
        pausePanel.SetActive(true);
        pauseObj.localScale = Vector3.zero;
        pauseObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
    }
    public void ClosePause()
    {
        pauseObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(ClosePause1);
    }
    private void ClosePause1()
    {
        pausePanel.SetActive(false);
    }
    public void setYinyue()
    {
        GameData.setYinyue();
    }
    public void setYinxiao()
    {
        GameData.setYinxiao();
    }
}
