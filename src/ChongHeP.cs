/*
 * Builds the fusion panel for one tier. Up to five unused owned pets whose rank tens digit equals
 * the tier minus one are cloned from itemPre into the ChongCailiao slots, and the tier's price is
 * read from SellGoodList. Hecheng then buys the fused pet with those cards as materials. On
 * success the new pet is kept in newPT, and hechengShow animates the materials away, after which
 * UpdateItemlist redraws the panel. That redraw shows newPT in newPTItem once and then clears it.
 * hechengShow also sets ChongItems.isUpdateItemlist so the pet list rebuilds on its next Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChongHeP : MonoBehaviour {

    public UILabel toJiage;
    public UILabel toDesc;

    /// <summary>
    /// Slot parents; ChongcailiaoData[j] is the card placed under ChongCailiao[j], and a null entry
    /// is an empty slot, which Hecheng treats as too few materials.
    /// </summary>
    public Transform[] ChongCailiao = new Transform[5];
    private ChongItem[] ChongcailiaoData = new ChongItem[5];
    public ChongItem itemPre;
    /// <summary>
    /// Tier currently shown; -1 means none yet, so OnEnable skips the redraw and ShowHecheng's
    /// same-tier return cannot match.
    /// </summary>
    int nowJi = -1;


    /// <summary>
    /// Result of the last successful fuse, consumed by the next full redraw in ShowHecheng.
    /// </summary>
    private PetSaveStruct newPT = null;
    public BoxCollider hechengCollider;
    public ChongItem newPTItem;
    /// <summary>
    /// Re-enabling drops any pending result and redraws the current tier so the materials match
    /// pets changed while the panel was hidden.
    /// </summary>
    void OnEnable()
    {
        if(nowJi >= 0)
        {
            newPT = null;
            UpdateItemlist();
        }
    }

    public void ShowHecheng(int _ji)
    {
        // Hidden before the same-tier return, so every call unblocks the panel even when nothing
        // is redrawn.
        hechengCollider.gameObject.SetActive(false);

        if (nowJi == _ji)
        {
            return;
        }


        
        // Old material cards are destroyed first; slots that find no matching pet below stay null.
        for (int i = 0; i < ChongcailiaoData.Length; i++)
        {
            if( ChongcailiaoData[i] != null )
                Destroy(ChongcailiaoData[i].gameObject);
            ChongcailiaoData[i] = null;
        }

        // With no pending result the slot shows a placeholder name and no model; the tier star
        // sprite is set in both branches.
        if (newPT == null)
        {
            newPTItem.LName.text = "???";
            newPTItem.GridTrans.Pre.GetComponent<UISprite>().spriteName = "xing" + _ji;
            newPTItem.CleanModel();
        }
        else
        {

            newPTItem.GridTrans.Pre.GetComponent<UISprite>().spriteName = "xing" + _ji;
            newPTItem.SetPetDate(newPT);
            // Cleared here so the result appears on this one redraw only.
            newPT = null;
        }
        nowJi = _ji;

        toDesc.text = "合成将随机获得一个";
        int goodsid = 0;
        // Tier to shop goods id: 1 gives 2012, 2 gives 2013, 3 gives 2014. Any
        // other tier leaves goodsid 0, which must still exist in SellGoodList or the price lookup
        // throws.
        switch (nowJi)
        {
            case 1:
                goodsid = 2012;
                toDesc.text += "月亮宠";
                break;
            case 2:
                goodsid = 2013;
                toDesc.text += "太阳宠";
                break;
            case 3:
                goodsid = 2014;
                toDesc.text += "神宠";
                break;
        }
        
        toJiage.text = GoodList.SellGoodList[goodsid].priceJewel.ToString();


        List<PetSaveStruct> petlist = PlayerInterface.GetHavePetList();

        int j = 0;
        for (int i = 0; i < petlist.Count; i++)
        {
			// Pets without config or already in use are never offered as material.
			if( petlist[i].petConfig == null || petlist[i].isInUse)
				continue;
            // rank / 10 is the star group, e.g. rank 23 gives 2, which matches tier 3.
            if (petlist[i].petConfig.rank / 10 == (_ji - 1) && j < ChongCailiao.Length)
            {

                ChongcailiaoData[j] = (ChongItem)Instantiate(itemPre);

                ChongcailiaoData[j].name = petlist[i].petConfig.name;
                ChongcailiaoData[j].transform.parent = ChongCailiao[j].transform;
                ChongcailiaoData[j].transform.localPosition = Vector3.zero;
                ChongcailiaoData[j].transform.localRotation = Quaternion.identity;
                ChongcailiaoData[j].transform.localScale = Vector3.one;

                ChongcailiaoData[j].SetPetDate(petlist[i]);

                j++;
                // Stops once all five slots are filled; further matching pets are ignored.
                if (j == ChongCailiao.Length)
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Clears nowJi first so ShowHecheng's same-tier return does not fire and the current tier is
    /// rebuilt.
    /// </summary>
    public void UpdateItemlist()
    {
        int backupji = nowJi;
        nowJi = -1;
        ShowHecheng(backupji);
    }

    /// <summary>
    /// Fuses the current tier's materials. Needs a known tier, enough diamonds for the price and
    /// every material slot filled.
    /// </summary>
    public void Hecheng()
    {
        int id = 0;
        switch(nowJi)
        {
        case 1:
            id = 2012;
            break;
        case 2:
            id = 2013;
            break;
        case 3:
            id = 2014;
            break;
        }


        // Checked before the slot count, so a player short on both sees only the diamond message.
        if (PlayerInterface.GetJewel() < GoodList.SellGoodList[id].priceJewel)
        {
            UITongyong.Instance.UIMsg.Show("钻石不足", null);
            return;
        }


        bool haveAll = true;
        // Fusion needs every slot filled, i.e. exactly ChongcailiaoData.Length materials.
        for (int i = 0; i < ChongcailiaoData.Length; i++)
        {
            if (ChongcailiaoData[i] == null)
            {
                haveAll = false;
                break;
            }
        }

        if (!haveAll)
        {
            UITongyong.Instance.UIMsg.Show("数量不足", null);
            return;
        }



        object buylist = null;
        // The material cards go to BuyItemRet, which fills buylist; on success it is cast to a pet
        // list whose first entry is the fused pet.
        if (id > 0 && PlayerInterface.BuyItemRet(id, ref buylist, ChongcailiaoData))
        {
            List<PetSaveStruct> petlist = (List<PetSaveStruct>)buylist;
            newPT = petlist[0];

            StartCoroutine(hechengShow());

        }else
        {
            UITongyong.Instance.UIMsg.Show("合成失败", null);
        }

        

    }


    /// <summary>
    /// Timeline: at 0 s input is blocked and slot spin sped up; at 0.5 s each material flies along
    /// its slot's path for 0.6 s; at 1.1 s the panel is rebuilt, showing newPT, and spin returns to
    /// 4 s.
    /// </summary>
    private IEnumerator hechengShow()
    {
        ChongItems.isUpdateItemlist = true;
        hechengCollider.gameObject.SetActive(true);
        newPTItem.LName.text = "???";
        newPTItem.CleanModel();

        for (int i = 0; i < ChongCailiao.Length; i++)
        {

            TweenRotation tr = ChongCailiao[i].gameObject.GetComponentInChildren<TweenRotation>();
            tr.duration = 1;
        }

        yield return new WaitForSeconds(0.5F);
        for (int i = 0; i < ChongCailiao.Length; i++)
        {
            TweenPosition tp = ChongCailiao[i].gameObject.GetComponent<TweenPosition>();
            ChongItem item = ChongCailiao[i].gameObject.GetComponentInChildren<ChongItem>();
            // Moving the card to the slot's parent puts it in the same space as the slot's
            // TweenPosition values, so the copied from and to move it along that path.
            item.transform.parent = ChongCailiao[i].parent;

            TweenPosition itemtp = item.gameObject.AddComponent<TweenPosition>();
            itemtp.from = tp.from;
            itemtp.to = tp.to;
            itemtp.animationCurve = tp.animationCurve;
            itemtp.duration = 0.6f;
            itemtp.PlayForward();
        }

        yield return new WaitForSeconds(0.6F);
        // ChongcailiaoData still references the moved cards, so this redraw destroys them before
        // placing new ones.
        UpdateItemlist();
        hechengCollider.gameObject.SetActive(false);

        for (int i = 0; i < ChongCailiao.Length; i++)
        {
            TweenRotation tr = ChongCailiao[i].gameObject.GetComponentInChildren<TweenRotation>();
            tr.duration = 4;
        }
    }

}
