/*
 * Purchase dialog: ShowBuyGoodsData slides it in through its UIPlayTween and shows one entry's
 * name, description, icon and prices, Buy checks both currencies and calls
 * PlayerInterface.BuyItem, and Hide slides it out.
 */
using UnityEngine;

public class GoodsBuyBox : MonoBehaviour {

    GoodList.GoodOne goodsData;

    UIPlayTween PT;

    public UILabel LName;
    public UITexture TIcon;
    public UILabel LDesc;

    public UISprite SJiage0;
    public UILabel LJiage0;

    public UISprite SJiage1;
    public UILabel LJiage1;

	void Awake ()
    {
        PT = GetComponent<UIPlayTween>();
    }
	void Update ()
    {

    }

    public void ShowBuyGoodsData(GoodList.GoodOne _goods)
    {
        // PT is fetched again in case this runs before Awake has cached it.
        if (PT == null)
        {
            PT = GetComponent<UIPlayTween>();
        }
        PT.Play(true);

        goodsData = _goods;

        LName.text = _goods.name;
        LDesc.text = _goods.desc;
        TIcon.mainTexture = Resources.Load<Texture2D>(goodsData.icon);

        // Same price layout as GoodsBox: two slots only when both prices are positive.
        if (_goods.priceGold > 0 && _goods.priceJewel > 0)
        {
            SJiage0.spriteName = "jin";
            LJiage0.text = _goods.priceGold.ToString("F0");

            SJiage1.gameObject.SetActive(true);
            LJiage1.gameObject.SetActive(true);
            SJiage1.spriteName = "zuan";
            LJiage1.text = _goods.priceJewel.ToString("F0");
        }
        else
        {
            SJiage1.gameObject.SetActive(false);
            LJiage1.gameObject.SetActive(false);

            if (_goods.priceGold > 0)
            {
                SJiage0.spriteName = "jin";
                LJiage0.text = _goods.priceGold.ToString("F0");
            }
            else
            {
                SJiage0.spriteName = "zuan";
                LJiage0.text = _goods.priceJewel.ToString("F0");
            }
        }
    }

    public void Hide()
    {
        if (PT == null)
        {
            PT = GetComponent<UIPlayTween>();
        }
        PT.Play(false);
    }
    public void Buy()
    {

        Debug.Log("买买买!");

        // Each positive price must be covered, so an entry with gold 100 and jewel 20 needs at
        // least 100 gold and 20 jewel; the first shortfall opens its warning panel and stops the
        // purchase.
        if (goodsData.priceGold > PlayerInterface.GetGold())
        {
            Debug.Log("金币不足！");
            MenuManage.Instance.Box_金币不足.Play(true);
            return;
        }
        if (goodsData.priceJewel > PlayerInterface.GetJewel())
        {
            Debug.Log("钻石不足！");
            UITongyong.Instance.UI钻石不足.Play(true);
            return;
        }

 
        if (PlayerInterface.BuyItem(goodsData.index))
        {
            // After a successful purchase both shop lists are flagged through their static
            // isUpdata fields before the dialog closes.
            GoodsTuijian.isUpdata = true;
            GoodsShop.isUpdata = true;
            Hide();
        }
    }

    public void AddJin()
    {
        // Adds a fixed 222 gold tagged MoneyGetByWay.debug.
        PlayerInterface.AddGold(222, MoneyGetByWay.debug);
    }
}
