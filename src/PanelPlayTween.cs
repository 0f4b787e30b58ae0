/*
 * Opens and closes a panel through every UIPlayTween on this object; Awake hides their targets,
 * and Hide resets each listed scroll view, each of which needs a UIScrollView, before tweening
 * out.
 */
using UnityEngine;

public class PanelPlayTween : MonoBehaviour {
	private UIPlayTween[] PTs;
	public Transform[] reSetTrans; //复位位置
	void Awake(){
		PTs = gameObject.GetComponents<UIPlayTween>();
		for(int i=0;i<PTs.Length;i++){
			PTs[i].tweenTarget.gameObject.SetActive(false);
		}
	}
	
	public void Show(){
		for(int i=0;i<PTs.Length;i++){
			PTs[i].Play(true);
		}
	}
	public void Hide(){
		foreach(Transform t in reSetTrans){
			t.gameObject.GetComponent<UIScrollView>().ResetPosition();
		}
		for(int i=0;i<PTs.Length;i++){
			PTs[i].Play(false);
		}
	}
}
