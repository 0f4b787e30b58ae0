/*
 * A goods panel that reloads its goods whenever other code sets the static isUpdata flag, and on
 * start links each goods box to this object's UIScrollView so dragging a box scrolls the list.
 */
using UnityEngine;

public class GoodsTuijian : GoodsPanel {
	public static bool isUpdata=false;
	// Use this for initialization
	public void Start () {
		base.Start();
		bindScrollView();
	}
	
	// Update is called once per frame
	public void Update () {
		if(isUpdata){
			isUpdata=false;
			UpdateGoods();
		}
	}
	
	private void bindScrollView()
	{
		for(int i=0;i<GoodsBoxlist.Count;i++)
		{
			UIDragScrollView dragview= GoodsBoxlist[i].gameObject.GetComponent<UIDragScrollView>();
			if(dragview==null){
				dragview= GoodsBoxlist[i].gameObject.AddComponent<UIDragScrollView>();
			}
			dragview.scrollView=this.gameObject.GetComponent<UIScrollView>();
		}
	}
}
