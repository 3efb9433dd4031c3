/*
 * Fills the hero detail panel for one hero id from GameData.pifu ownership, the SeeMianFeiPiFu
 * flag and the GameData.Instance.heroObj data. Buy clicks are forwarded to GameData.buyHero, which
 * calls showUpDataHero again after a gold purchase. Awake stores the instance that this callback
 * reaches.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HeroScript : MonoBehaviour
{

    public Sprite[] heroTypeSprite;
    public Sprite[] buyTypeSprite;
    public Sprite[] heroNameSprite;
    public Image buyType;
    public Image heroNameImage;
    public Image heroTypeImage;
    public Text heroPrice;
    public Text heroMijiesuo;

    public GameObject yuan;
    public GameObject start;
    public GameObject buy;
    public GameObject Jiesuo;

    private static HeroScript _instance;
    public static HeroScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HeroScript();
            }
            return HeroScript._instance;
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

    }
    public void buyHero(int id)
    {//购买时候判定
        GameData.Instance.buyHero(id);
    }
    public void showUpDataHero(int id)
    {
        // A pifu[id] value below 1 means locked. pifu starts as {1, 0, ...}, so at first only id 0
        // is owned.
        if (GameData.pifu[id] < 1)//未解锁
        {
            buyType.gameObject.SetActive(true);
            heroPrice.gameObject.SetActive(true);
            buy.SetActive(true);
            start.SetActive(false);
            // Price types 0 and 1 pick buyTypeSprite by the type value and show yuan only for type
            // 1. Type 2 and above hide the icon and set the record-based unlock text, which is
            // visible only while SeeMianFeiPiFu is 0.
            if (GameData.Instance.heroObj.dataArray[id].Pricetype < 2)
            {//0显示游戏币 图标，1显示RMB 图标
                buyType.gameObject.SetActive(true);
                heroMijiesuo.gameObject.SetActive(false);
                buyType.sprite = buyTypeSprite[GameData.Instance.heroObj.dataArray[id].Pricetype];
                if (GameData.Instance.heroObj.dataArray[id].Pricetype == 0)
                {
                    yuan.SetActive(false);
                }
                else
                {
                    yuan.SetActive(true);
                }
            }
            else
            {
                if (GameData.SeeMianFeiPiFu == 0)
                {
                    heroMijiesuo.gameObject.SetActive(true);
                }
                else
                {
                    heroMijiesuo.gameObject.SetActive(false);
                }
                buyType.gameObject.SetActive(false);
                heroMijiesuo.text = "记录超过" + GameData.Instance.heroObj.dataArray[id].Jiesuomi + "后解锁";
            }
        }
        else
        {//已解锁
            buyType.gameObject.SetActive(false);
            heroPrice.gameObject.SetActive(false);
            heroMijiesuo.gameObject.SetActive(false);
            buy.SetActive(false);
            start.SetActive(true);
        }
        heroNameImage.sprite = heroNameSprite[id];
        heroTypeImage.sprite = heroTypeSprite[GameData.Instance.heroObj.dataArray[id].Type];
        // Type 1 prices get ".00" appended, so a price of 6 shows as 6.00. Other types show the
        // bare number.
        if (GameData.Instance.heroObj.dataArray[id].Pricetype == 1)
        {//显示正常价格
            this.heroPrice.text = GameData.Instance.heroObj.dataArray[id].Price.ToString() + ".00";
        }
        else
            this.heroPrice.text = GameData.Instance.heroObj.dataArray[id].Price.ToString();

        // These run last, so they override the button states set above for hero 1. With
        // SeeMianFeiPiFu at 1, start is shown and buy is hidden even while pifu[1] is 0. With it
        // at 0, the Jiesuo overlay is shown. For every other id, Jiesuo is hidden.
        MianFeiPiFuButtonControl(id);
        MianfeiPifuJiesuoButtonBgCtr(id);
    }

    private void MianFeiPiFuButtonControl(int id)
    {
        if (id == 1 && GameData.SeeMianFeiPiFu == 1)
        {
            Jiesuo.SetActive(false);
            start.SetActive(true);
            buy.SetActive(false);
        }
    }

    private void MianfeiPifuJiesuoButtonBgCtr(int id)
    {
        if (id == 1 && GameData.SeeMianFeiPiFu == 0)
        {
            Jiesuo.SetActive(true);
        }
        else
        {
            Jiesuo.SetActive(false);
        }
    }
}
