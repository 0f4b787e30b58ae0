/*
 * Rebuilds a scrolling ranking list each time the object is enabled. It destroys the rows made
 * last time, then picks one of three ranking sets from PlayerInfo.RankingLists by paiType, along
 * with a unit suffix. It passes the player's own rank to UIpaihang and clones paihangItem rows
 * stacked downward under this transform. Items keeps the clones so the next rebuild can remove
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaihangList : MonoBehaviour
{
    public enum paihangType
    {
        积分 = 0,
        距离 = 1,
        表现 = 2
    }
    public paihangType paiType;
    public paihangItem paihangItemPre;
    public UIScrollView SView;
    /// <summary>
    /// Rows created by the last rebuild; UpdatePaihangList empties and refills it.
    /// </summary>
    List<paihangItem> Items = new List<paihangItem>();
    // Use this for initialization
    void Start ( )
    {
    
    }
    // Update is called once per frame
    void Update ( )
    {
    
    }
    void OnEnable()
    {
        UpdatePaihangList();
    }
    void UpdatePaihangList()
    {
        //清空
        foreach(paihangItem c in Items)
        {
            Destroy(c.gameObject);
        }
        Items.Clear();
        // Puts the scroll view back at its start so the new rows don't open at the old scroll
        // offset.
        SView.ResetPosition();
       
        string unit="";
        PlayerRankingsOne _datas=null;

        switch (paiType)
        {
            case paihangType.积分:
                _datas = PlayerInfo.RankingLists.JiFen;
                unit = "分";
                break;
            case paihangType.距离:
                _datas = PlayerInfo.RankingLists.FlyDistance;
                unit = "米";
                break;
            case paihangType.表现:
                _datas = PlayerInfo.RankingLists.FlyPoint;
                unit = "分";
                break;
        }
        
        // Returning here, after the clear, leaves the list empty when no ranking data is loaded.
        if (_datas == null||_datas.RankList==null) return;
        if (_datas.MyData != null)
        {
            UIpaihang.SetMyPaihang(_datas.MyRanking.ToString(), _datas.MyData.data + unit);
        }
        float posY = 0;
        foreach (KeyValuePair<int, JFTools.KVPair<string, PlayerRankingData>> c in _datas.RankList)
        {
            paihangItem pai = (paihangItem)Instantiate(paihangItemPre);

            // The key is the rank. Ranks 1 to 3 get their own badge sprite: rank 2 uses
            // "paihang2", while rank 7 falls back to "paihang0".
            if (c.Key <= 3)
            {
                pai.PaiNum.spriteName = "paihang" + c.Key;
            }
            else
            {
                pai.PaiNum.spriteName = "paihang0";
            }

            pai.LpaiNum.text = c.Key.ToString();
            pai.LName.text = c.Value.Key;
            pai.Tou.spriteName = "paihangTou" + (c.Value.Value.usechara );
            pai.LData.text = c.Value.Value.data+"" + unit;
            pai.transform.parent = this.transform;
            pai.transform.localScale = Vector3.one;
            pai.transform.localPosition = new Vector3(0, posY);
            // Each row sits 72 units below the one before (y is 0, -72, -144 and so on), in the
            // order RankList enumerates.
            posY -= 72f;
            // Linking each row to SView lets a drag that starts on a row scroll the list.
            pai.gameObject.GetComponent<UIDragScrollView>().scrollView = SView;
            Items.Add(pai);
        }
    }
}
