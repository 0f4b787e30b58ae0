using UnityEngine;

public class GoodsShop : GoodsPanel {
	public static GoodsShop Instance =null; 
	public static bool isUpdata=false;
	// Use this for initialization
	public void Start () {
		Instance=this;
		base.Start();
		// The last page index, not a count: 10 boxes at 2x3 per page give (10-1)/6=1, and so do 12.
		pageCount=(GoodsBoxlist.Count-1)/((int)(PageGoodscount.x*PageGoodscount.y));
		UpdatePage();
	}
	
	private int PageIndex=0;
	private int pageCount=0;
	public GameObject UpdaPageButton;
	public GameObject DownPageButton;
	
	// Update is called once per frame
	public void Update () {
		if(isUpdata){
			Debug.Log("Shop +   + ++ + + + 道 具更 新 + + + ++ + + +");
			isUpdata=false;
			UpdateGoods();
		}
	}
	
	public void PageLeft()
	{
		PageIndex--;
		if(PageIndex<0)
		{
			// Wraps from the first page to the last one; pageCount is the highest valid index.
			PageIndex=pageCount;
		}
		UpdatePage();
	}
	
	public void PageRight()
	{
		PageIndex++;
		if(PageIndex>pageCount)
		{
			PageIndex=0;
		}
		UpdatePage();
	}
	
	private void UpdatePage()
	{
		// Boxes per page; with 2x3, page 1 shows boxes 6 to 11.
		int perPage= (int)PageGoodscount.x*(int)PageGoodscount.y;
		for(int i=0;i<GoodsBoxlist.Count;i++)
		{
			if(i>=PageIndex*perPage && i<(PageIndex+1)*perPage)
			{
				GoodsBoxlist[i].gameObject.SetActive(true);
			}else{
				
				if(GoodsBoxlist[i].toggle.value){
					// mStarted is cleared around the value change, so unchecking a hidden box does
					// not behave like a user toggle.
					GoodsBoxlist[i].toggle.mStarted=false;
					GoodsBoxlist[i].toggle.value=false;
					GoodsBoxlist[i].toggle.mStarted=true;
				}
				
				GoodsBoxlist[i].gameObject.SetActive(false);
			}
		}
		//更新 Page 按钮
		UpdaPageButton.SetActive(PageIndex>0);
		// The down button hides on the last page, because PageIndex never goes past pageCount.
		DownPageButton.SetActive(PageIndex<pageCount);
	}
}
