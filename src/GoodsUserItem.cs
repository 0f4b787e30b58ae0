/*
 * One icon in the buff pop-up; clicking it dismisses the whole pop-up and applies its buff once.
 */
using UnityEngine;

public class GoodsUserItem : MonoBehaviour {
	public GoodsUserPanel UserPanel;
	public UITweener Tween;
	private Buff mbuff;
	public UITexture SIcon;
	public UIProgressBar PJindu;
	public static bool isUser=false;
	
	void OnClick()
	{
		// isUser is static, so only the first click among a pop-up's items counts until SetData
		// resets it; clearing diecallback keeps the timeout from running it.
		if(isUser==false)
		{
			isUser=true;
			UserPanel.diecallback=null;
			Tween.PlayReverse();
			UserPanel.HideAll();
			if(mbuff!=null){
				mbuff.OnUI();
			}
		}
		
	}
	
	public void SetData(GoodsUserPanel _UserPanel,Buff _buff)
	{
		isUser=false;
		UserPanel=_UserPanel;
		mbuff=_buff;
		Texture2D icon=Resources.Load<Texture2D>(mbuff.fromgood.icon);
		SIcon.mainTexture=icon;
	}
	
	public void SetTimeCount(float _value,float _max)
	{
		PJindu.value= _value/_max;
	}
	
}
