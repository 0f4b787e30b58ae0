/*
 * Recharge window with two pages; show keeps the open tween from replaying when switching pages,
 * and Hide clears it so the next Show plays it again.
 */
using UnityEngine;

public class ZuanChongzhi : MonoBehaviour {

	public GameObject page1;
	public GameObject page2;
	public UIPlayTween PT;
	private bool show=false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Show1(){
		if(!show)
			PT.Play(true);
		show=true;
		page1.gameObject.SetActive(true);
		page2.gameObject.SetActive(false);
	}
	
	public void Show2(){
		if(!show)
			PT.Play(true);
		show=true;
		page1.gameObject.SetActive(false);
		page2.gameObject.SetActive(true);
	}
	
	public void Hide(){
		show=false;
		PT.Play(false);
	}
}
