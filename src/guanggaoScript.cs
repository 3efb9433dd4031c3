/*
 * At Start, lays out the revive and online-reward buttons by GameData.guanggao. At 0 the video-ad
 * buttons are hidden and the plain buttons move to x = 0. Otherwise the video buttons show and the
 * plain ones shift left to -87 and -97.8. Y positions are kept, and the layout is not redone if
 * guanggao changes later.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class guanggaoScript : MonoBehaviour
{

    public Image fuhuo;
    public GameObject shipinFuhuo;
    public Image zaixianjiangliLingqu;
    public GameObject zaixianjiangliShipinLingqu;
    void Start()
    {
        if (GameData.guanggao == 0)//广告是否开启
        {
            shipinFuhuo.SetActive(false);
            fuhuo.rectTransform.anchoredPosition = new Vector2(0, fuhuo.rectTransform.anchoredPosition.y);

            zaixianjiangliShipinLingqu.SetActive(false);
            zaixianjiangliLingqu.rectTransform.anchoredPosition = new Vector2(0, zaixianjiangliLingqu.rectTransform.anchoredPosition.y);
        }
        else//如果广告是开启状态
        {
            shipinFuhuo.SetActive(true);
            fuhuo.rectTransform.anchoredPosition = new Vector2(-87, fuhuo.rectTransform.anchoredPosition.y);

            zaixianjiangliShipinLingqu.SetActive(true);
            zaixianjiangliLingqu.rectTransform.anchoredPosition = new Vector2(-97.8f, zaixianjiangliLingqu.rectTransform.anchoredPosition.y);
        }
    }


    void Update()
    {

    }
}
