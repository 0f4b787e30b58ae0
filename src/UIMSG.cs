/*
 * Shows a message popup through a tween, with the text wrapped in NGUI black colour tags, and
 * keeps an optional callback for Close.
 */
using UnityEngine;

public class UIMSG :MonoBehaviour {

	public UIPlayTween PT;
	public UILabel Lmsg;
	public UISprite BKGround;

	System.Action callback;

	public void Show(string _label,System.Action _callback=null)
	{
		Lmsg.text="[000000]"+_label+"[-]";
		PT.Play(true);
		callback=_callback;
		// Each Show hides the background, so ShowBKGround must be called after Show.
		if(BKGround.gameObject.activeSelf)
			BKGround.gameObject.SetActive(false);
	}

	public void ShowBKGround()
	{
		BKGround.gameObject.SetActive(true);
	}

	public void ShowBKGround(Color bkcolor)
	{
		BKGround.gameObject.SetActive(true);
		BKGround.color=bkcolor;
	}

	public void Close()
	{
		PT.Play(false);
		if(callback!=null)
			callback();
		// Cleared so a second Close does not rerun the callback.
		callback=null;
		if(BKGround.gameObject.activeSelf)
			BKGround.gameObject.SetActive(false);
	}
}
