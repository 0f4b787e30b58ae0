using UnityEngine;

public class UIQianbao : MonoBehaviour {
	public UILabel Ljin;
	public UILabel Lzuan;
	public UILabel Lti;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each label is optional; the wallet refreshes every frame so any spend shows at once.
		if(Ljin!=null){
			Ljin.text=PlayerInterface.GetGold().ToString();
		}
		if(Lzuan!=null){
			Lzuan.text=PlayerInterface.GetJewel().ToString();
		}
		if(Lti!=null){
			Lti.text=PlayerInterface.GetVIT().ToString();
		}
	}
}
