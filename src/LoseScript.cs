/*
 * Failure popup. OpenShibai shows the panel and bounces the frame from zero to full scale in 0.3
 * s. CloseShibai shrinks it and deactivates the panel only when that tween completes. Start resets
 * lose, which QiangjinbiScript.closeGold reads.
 */
using UnityEngine;
using DG.Tweening;

public class LoseScript : MonoBehaviour
{
    private static LoseScript _instance;
    public GameObject shibaiPanel;
    public Transform shibaiObj;  //缩放框
    public bool lose;

    public static LoseScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LoseScript();
            }
            return LoseScript._instance;
        }
    }


    public void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        lose = false;
    }


    void Update()
    {
    }


    public void OpenShibai()
    {
        shibaiPanel.SetActive(true);
        shibaiObj.localScale = Vector3.zero;
        shibaiObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
    }
    public void CloseShibai()
    {
        shibaiObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(CloseShibaiPanel);
    }
    private void CloseShibaiPanel()
    {

        shibaiPanel.SetActive(false);

    }
}
