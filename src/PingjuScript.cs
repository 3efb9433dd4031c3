/*
 * Shows pingjuPanel with its frame scaled from zero to full in a 0.3 s bounce. Closing shrinks the
 * frame and deactivates the panel once that tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class PingjuScript : MonoBehaviour
{
    public GameObject pingjuPanel;

    public Transform pingjuObj;  //缩放框
     
    void Start()
    {
       
    }


    void Update()
    {
        
    }


    public void OpenPingju()
    {
        pingjuPanel.SetActive(true);
        pingjuObj.localScale = Vector3.zero;
        pingjuObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
    }

    public void ClosePingju()
    {
        pingjuObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closePingjuPanel);
    }
    private void closePingjuPanel()
    {
        pingjuPanel.SetActive(false);
    }
}
