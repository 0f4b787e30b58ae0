/*
 * Runs a panel for buying one, three or five pets with gold, and offers one free single purchase.
 * Each Buy method checks gold and the pet limit, then buys through PlayerInterface.BuyItemRet. On
 * success it switches its own dan tween to the fast kuai motion, freezes its wenhao tweener and
 * starts BuyOK. After one second BuyOK returns all three slots to the slow yuan motion and hands
 * the bought pets to mChongNewlist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChongBuyP : MonoBehaviour {

    public ChongItems ChongBao;

    public UILabel jiage1;
    public TweenPosition dan1;
    public UITweener wenhao1;
    public GameObject jiage1_newGO;

    public UILabel jiage3;
    public TweenPosition dan3;
    public UITweener wenhao3;
    public UILabel jiage3_new;

    public UILabel jiage5;
    public TweenPosition dan5;
    public UITweener wenhao5;
    public UILabel jiage5_new;

    public ChongNewlist mChongNewlist;

    public GameObject Dang99;

    /// <summary>
    /// Fast motion used while a purchase is shown: 0.2 seconds between x -3 and x 3 at height 60.
    /// </summary>
    float kuai = .2f;
    Vector3 kuaifrom = new Vector3(-3, 60, 0);
    Vector3 kuaito = new Vector3(3, 60, 0);
    /// <summary>
    /// Resting motion restored by BuyOK: 1.5 seconds between y 58 and y 62.
    /// </summary>
    float yuan = 1.5f;
    Vector3 yuanfrom = new Vector3(0, 58, 0);
    Vector3 yuanto = new Vector3(0, 62, 0);

	void Start () {
        // jiage1_newGO stays visible only until Buy1 records the free purchase in FreeChong.
        if (!PlayerInfo.Prop.FreeChong)
        {
            jiage1_newGO.SetActive(true);
        }
        else
        {
            jiage1_newGO.SetActive(false);
        }
        // jiage3 and jiage5 show three and five times the single price, next to the real bundle
        // prices of items 2002 and 2003. With the built-in table that is 18000 and 30000 beside
        // 16000 and 24000. Indexing throws if an item is missing.
        int p = GoodList.SellGoodList[2001].priceGold;
        jiage1.text = p.ToString();
        jiage3.text = (p * 3).ToString();
        jiage5.text = (p * 5).ToString();
        jiage3_new.text = GoodList.SellGoodList[2002].priceGold.ToString();
        jiage5_new.text = GoodList.SellGoodList[2003].priceGold.ToString();
	}
	void Update () {
	}

    public void Buy1()
    {
        // While FreeChong is false, the single purchase uses item 2021, priced at zero in the
        // built-in table, and the gold and pet-limit checks below do not run.
        if (!PlayerInfo.Prop.FreeChong)
        {
            object gb = null;
            if (PlayerInterface.BuyItemRet(2021, ref gb))
            {
                // FreeChong is set only after a successful purchase, so a failed free attempt can
                // be tried again.
                PlayerInfo.Prop.FreeChong = true;
                jiage1_newGO.SetActive(false);
                // Switches this slot to the fast motion and stops its wenhao tweener at zero
                // rotation; BuyOK undoes both after one second.
                dan1.duration = kuai;
                dan1.from = kuaifrom;
                dan1.to = kuaito;
                wenhao1.enabled = false;
                wenhao1.transform.localRotation = Quaternion.identity;
                StartCoroutine(BuyOK(gb));
            }
            else
            {
                UITongyong.Instance.UIMsg.Show("购买失败", null);
            }
        }
        else
        {
            // Gold is checked first and pet room second; either failure shows a message and buys
            // nothing.
            if (PlayerInterface.GetGold() < GoodList.SellGoodList[2001].priceGold)
            {
                UITongyong.Instance.UIMsg.Show("金币不足", null);
                return;
            }
            // PetFull gets the number of pets this purchase adds: 1 here, 3 in Buy3, 5 in Buy5.
            if (PlayerInterface.PetFull(1))
            {
                UITongyong.Instance.UIMsg.Show("购买失败。您已拥有" + PlayerInfo.Prop.petList.Count + "只宠物，购买后将超过上限（" + PlayerInfo.MaxPet + "只）。", null);
                return;
            }
            object gb = null;
            if (PlayerInterface.BuyItemRet(2001, ref gb))
            {
                dan1.duration = kuai;
                dan1.from = kuaifrom;
                dan1.to = kuaito;
                wenhao1.enabled = false;
                wenhao1.transform.localRotation = Quaternion.identity;
                StartCoroutine(BuyOK(gb));
            }
            else
            {
                UITongyong.Instance.UIMsg.Show("购买失败", null);
            }
        }


    }

    public void Buy3()
    {
        // Same sequence as the paid path of Buy1, with item 2002 and slot 3.
        if (PlayerInterface.GetGold() < GoodList.SellGoodList[2002].priceGold)
        {
            UITongyong.Instance.UIMsg.Show("金币不足", null);
            return;
        }
        if (PlayerInterface.PetFull(3))
        {
            UITongyong.Instance.UIMsg.Show("购买失败。您已拥有" + PlayerInfo.Prop.petList.Count + "只宠物，购买后将超过上限（" + PlayerInfo.MaxPet + "只）。", null);
            return;
        }
        object gb = null;
        if (PlayerInterface.BuyItemRet(2002, ref gb))
        {
            dan3.duration = kuai;
            dan3.from = kuaifrom;
            dan3.to = kuaito;
            wenhao3.enabled = false;
            wenhao3.transform.localRotation = Quaternion.identity;
            StartCoroutine(BuyOK(gb));
        }
        else
        {
            UITongyong.Instance.UIMsg.Show("购买失败", null);
        }
    }

    public void Buy5()
    {
        if (PlayerInterface.GetGold() < GoodList.SellGoodList[2003].priceGold)
        {
            UITongyong.Instance.UIMsg.Show("金币不足", null);
            return;
        }
        if (PlayerInterface.PetFull(5))
        {
            UITongyong.Instance.UIMsg.Show("购买失败。您已拥有" + PlayerInfo.Prop.petList.Count + "只宠物，购买后将超过上限（" + PlayerInfo.MaxPet + "只）。", null);
            return;
        }
        object gb = null;
        if (PlayerInterface.BuyItemRet(2003, ref gb))
        {
            dan5.duration = kuai;
            dan5.from = kuaifrom;
            dan5.to = kuaito;
            wenhao5.enabled = false;
            wenhao5.transform.localRotation = Quaternion.identity;
            StartCoroutine(BuyOK(gb));
        }
        else
        {
            UITongyong.Instance.UIMsg.Show("购买失败", null);
        }
    }

    /// <summary>
    /// Runs after every successful purchase and resets all three slots, whichever one started it.
    /// </summary>
    IEnumerator BuyOK(object _buyedpet)
    {
        // Dang99 stays active during the one-second wait and is turned off at the end.
        Dang99.SetActive(true);
        yield return new WaitForSeconds(1f);
        dan1.duration = yuan;
        dan1.from = yuanfrom;
        dan1.to = yuanto;
        dan3.duration = yuan;
        dan3.from = yuanfrom;
        dan3.to = yuanto;
        dan5.duration = yuan;
        dan5.from = yuanfrom;
        dan5.to = yuanto;
        wenhao1.enabled = true;
        wenhao3.enabled = true;
        wenhao5.enabled = true;

        // gb must hold the List<PetSaveStruct> filled by BuyItemRet; any other type makes this
        // cast throw.
        List<PetSaveStruct> buyedpetlist = (List<PetSaveStruct>)_buyedpet;

        mChongNewlist.AddChongnew(buyedpetlist);

        ChongItems.isUpdateItemlist = true;
        Dang99.SetActive(false);
    }
}
