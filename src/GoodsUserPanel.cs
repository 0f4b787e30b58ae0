/*
 * Shows a row of buff icons for three seconds: mShow replaces the previous icons with new ones
 * centred in a row, Update counts the timer down and drives each icon's progress bar, and at zero
 * mHide runs any stored death callback. ShowDieGoods stores that callback only when there are
 * buffs to show, and clicking an icon calls HideAll, which stops the timer so the callback does
 * not fire.
 */
using UnityEngine;
using System.Collections.Generic;

	public class GoodsUserPanel : MonoBehaviour {
		public Transform ParentTrans;
		public GoodsUserItem goodsUserPre;
		private bool isShow;
		private float timeCount=3f;
		private float timeNow;
		
		#region delegate & 组件们
		public delegate void dieUIcallback();//销毁UI时的界面切换委托
		public dieUIcallback diecallback=null;
		#endregion
		
		#region mono 方法 && 初始化
		void Awake()
		{
			if(ParentTrans==null)
			{
				ParentTrans=transform;
			}
		}
		
		void Update()
		{
			if(isShow)
			{
				timeNow-=Time.deltaTime;
				if(timeNow<=0)
				{
					mHide();
				}
				
				// Runs after mHide in the same frame, so once timeNow reaches zero every icon
				// tweens out.
				SetBuffTime();
			}
		}
		#endregion
		
		private List<GoodsUserItem> showBuffs=new List<GoodsUserItem>();
		
		private float posPaddingX=140;
		private void mShow (List<Buff> _buffs)
		{ 
			isShow=true;
			timeNow=timeCount;
			
			//清空列表
			for(int i=0;i<showBuffs.Count;i++)
			{
				// Old icons are destroyed before the new set is built, so each call fully replaces
				// the row.
				Destroy(showBuffs[i].gameObject);
			}
			showBuffs.Clear();
			//排列 Buff
			float nowpaddingX = -_buffs.Count/2*posPaddingX+(_buffs.Count%2==0 ? posPaddingX/2f:0);
			for(int i=0;i<_buffs.Count;i++){
				GoodsUserItem goodsUser= (GoodsUserItem)Instantiate(goodsUserPre);
				goodsUser.SetData(this,_buffs[i]);
				goodsUser.transform.parent=ParentTrans;
				goodsUser.transform.localPosition=new Vector3((nowpaddingX+i*posPaddingX),100,0);
				UICamera.SetGoGroupIndex(goodsUser.gameObject,1);
				goodsUser.Tween.PlayForward();
				
				showBuffs.Add(goodsUser);
			}
		}
		
		private void mHide()
		{
			isShow=false;
			timeNow=0;
			
			if(diecallback!=null)
			{
				// Runs only for a death pop-up that timed out without a buff being clicked, and only
				// once: a later pop-up must not run it again.
				diecallback();
				diecallback=null;
			}
		}
		
		public void HideAll()
		{
			isShow=false;
			timeNow=0;
			
			for(int i=0;i<showBuffs.Count;i++)
			{
				showBuffs[i].Tween.PlayReverse();
			}
		}
		
		
		private void SetBuffTime()
		{
			for(int i=0;i<showBuffs.Count;i++)
			{
				showBuffs[i].SetTimeCount(timeNow,timeCount);
				
				if(timeNow<=0)
				{
					showBuffs[i].Tween.PlayReverse();
				}
			}
		}
		#region public 成员方法
		/// <summary>
		/// 显示出开局携带的道具
		/// </summary>
		public  void ShowStartGoods()
		{
			List<Buff> bs=Buff.GetOnStartStoreBuffs();
			mShow(bs);
		}
		
		/// <summary>
		/// 显示猝死道具
		/// </summary>
		public bool ShowDieGoods(dieUIcallback _dieUIShow)
		{
			List<Buff> bs=Buff.GetOnDieStoreBuffs();
			mShow(bs);
			if(bs.Count>0){
				diecallback=_dieUIShow;
				return true;
			}else{
				return false;
			}
	}
	#endregion
	}
