/*
 * Builds one grid of GoodsBox slots for the goods PlayerInterface lists under GoodsWindow: Start
 * instantiates and places one slot per entry, and each later OnEnable refreshes owned counts and
 * clears every toggle. On the first activation OnEnable runs before Start, so the list is still
 * empty then and nothing is refreshed.
 */
using UnityEngine;
using System.Collections.Generic;


public class GoodsPanel : MonoBehaviour {

    public enum WindowType
    {
        推荐,
        道具,
        金币,
        体力,
        买人物,
        买宠物,
        升级宠物
    };

    //  被实例化的预制体在那个父节点下面
    public Transform ParentTrans;

    //  具体页面的物体预制体
    public GameObject GoodsBoxPre;

    //  具体页面的视窗类型
    public WindowType GoodsWindow = WindowType.道具;

    //  具体页面的物体 每页个数
    public Vector2 PageGoodscount = new Vector2(3, 2);


    //  具体页面的物体 第一格子坐标
    public Vector2 PosStart = new Vector2(-160, 340);
    //  具体页面的物体 格子间隔
    public Vector2 PosPadding = new Vector2(160, -180);

    //  该claas实例化出来的商品按钮列表
    [HideInInspector]
    public List<GoodsBox> GoodsBoxlist = new List<GoodsBox>();


    public void Start ()
    {
        if (ParentTrans == null)
        {
            ParentTrans = transform;
        }

        InitGoodsBoxs();
    }

    public void OnEnable()
    {
      UpdateGoods ();
        for (int i = 0; i < GoodsBoxlist.Count; ++i)
        {
            GoodsBoxlist[i].toggle.mStarted = false;
            GoodsBoxlist[i].toggle.value = false;
            GoodsBoxlist[i].toggle.mStarted = true;
        }
    }
    
    //  初始化该页的货物预制体列表
    private void InitGoodsBoxs()
    {
        GoodsBoxlist.Clear();

        //  搜集该页的商品列表
        List<GoodList.GoodOne> goodsList = PlayerInterface.GetGoodListByWindow(GoodsWindow);
        for (int i = 0; i < goodsList.Count; ++i)
        {
            GameObject mGoodsGO = (GameObject)Instantiate(GoodsBoxPre);
            mGoodsGO.name = "Goods_" + GoodsBoxlist.Count;
            mGoodsGO.transform.parent = ParentTrans.transform;
            mGoodsGO.transform.localPosition = Vector3.zero;
            // The index is the list count before Add, so it equals i.
            UpdateGoodsPos(mGoodsGO, GoodsBoxlist.Count);

            GoodsBox mGoodsBox = mGoodsGO.GetComponent<GoodsBox>();
            // 10 plus the window index keeps each window's toggles in their own group; 道具 gives
            // 11.
            mGoodsBox.SetGoodsData(10 + (int)GoodsWindow, goodsList[i]);
            GoodsBoxlist.Add(mGoodsBox);
        }
    }

    //  更新商品的格子坐标
    private void UpdateGoodsPos(GameObject _go, int _index)
    {
        // With 3 per row and 2 rows, index 7 gives row 2 and column 1, and the row wraps to 0, so
        // it lands at (0, 340), the same spot as index 1; later pages overlap earlier ones.
        int hang = _index / (int)PageGoodscount.x;
        int lie = _index % (int)PageGoodscount.x;
        // A row count of zero or less turns the row wrapping off.
        if (PageGoodscount.y > 0)
        {
            hang %= (int)PageGoodscount.y;
        }
        _go.transform.localScale = Vector3.one;
        _go.transform.localPosition = new Vector3(PosStart.x + lie * PosPadding.x, PosStart.y + hang * PosPadding.y);

    }

    //  刷新商品数量显示
    public void UpdateGoods()
    {
        foreach (var item in GoodsBoxlist)
        {
            item.UpdataGoodCount();
        }
    }

}
