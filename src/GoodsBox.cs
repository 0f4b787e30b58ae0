/*
 * Shop slot for one goods entry: SetGoodsData shows its name, icon and price and joins the panel's
 * toggle group, UpdataGoodCount shows how many the player owns, and a click passes the stored
 * entry to the menu's buy box.
 */
using UnityEngine;

[RequireComponent(typeof(UIToggle))]
public class GoodsBox : MonoBehaviour {

    [HideInInspector]
    public UIToggle toggle;

    private GoodList.GoodOne goodsData;

    public UILabel LName;
    public UITexture TIcon;

    public UISprite SCount;
    public UILabel LCount;

    public UISprite SJiage0;
    public UILabel LJiage0;

    public UISprite SJiage1;
    public UILabel LJiage1;

	void Awake ()
    {
        // Cached here; SetGoodsData fetches it again if it is still null.
        toggle = gameObject.GetComponent<UIToggle>();
    }

    void Start()
    {

    }
    void Update()
    {

    }

    void OnClick()
    {
        SetBuy();
    }

    public void SetGoodsData(int _Group, GoodList.GoodOne _goods)
    {
        goodsData = _goods;

        if (LName != null)
        {
            LName.text = _goods.name;
        }

        TIcon.mainTexture = Resources.Load<Texture2D>(goodsData.icon);

        if (SJiage0 != null && LJiage0 != null)
        {
            // With both prices positive, slot 0 shows gold and slot 1 jewel. Otherwise slot 1 is
            // hidden and slot 0 shows gold if positive, else the jewel price even when that is
            // zero; gold 0 and jewel 50 give one slot showing 50.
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

        UpdataGoodCount();

        if (toggle == null)
        {
            toggle = gameObject.GetComponent<UIToggle>();
        }
        // The group is 10 plus the panel's window index, so selection is exclusive only within one
        // panel.
        toggle.group = _Group;
    }

    public void UpdataGoodCount()
    {
        // Reloaded from PlayerInterface on each call and stored in the entry; the badge is hidden
        // when the count is zero or less.
        goodsData.haveCount = PlayerInterface.GetBuyGoodCount(goodsData.index);

        if (goodsData.haveCount > 0)
        {
            SCount.enabled = true;
            LCount.enabled = true;
            LCount.text = goodsData.haveCount.ToString("F0");
        }
        else
        {
            SCount.enabled = false;
            LCount.enabled = false;
        }
    }

    public void SetBuy()
    {
        MenuManage.Instance.Box_GoodsBuy.ShowBuyGoodsData(goodsData);
    }
}
