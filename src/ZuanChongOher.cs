/*
 * Custom recharge form that keeps an amount field and a diamond field in step at ten diamonds per
 * unit, and sends the amount to the SDK.
 */
using UnityEngine;
using GameMessage;

public class ZuanChongOher : MonoBehaviour {
	public UIInput InputZuan;
	public UIInput InputRMB;
	public SDK163 sdk163;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void BuyOK(){
		double rmb=0;
		if(double.TryParse(InputRMB.value,out rmb)){
			rmb=JFTools.Round(rmb,1);
			// Amounts rounding to zero or below are ignored without a message; 12.34 is sent as
			// 12.3 with 123 diamonds.
			if(rmb>0){
				sdk163.BuyOther(rmb,rmb*10);
			}
			
		}else{
			UITongyong.Instance.UIMsg.Show("输入的金额有误！");
		}
	}
	
	public void ChangeCallbackZuan(){
		Debug.Log("ChangeCallbackZuan:");
		double zuan=0;
		if(double.TryParse(InputZuan.value,out zuan)){
			if(zuan<=0)zuan=0;
			if(zuan>1000000)zuan=1000000;
			zuan=JFTools.Round(zuan,0);
			Debug.Log("zuan:"+zuan);
			InputZuan.value=zuan.ToString();
			// Mirrors the clamped whole count, e.g. 25 diamonds show an amount of 2.5.
			InputRMB.value=(zuan/10d).ToString();
		}
	}
	
	public void ChangeCallbackRMB(){
		double rmb=0;
		if(double.TryParse(InputRMB.value,out rmb)){
			if(rmb<=0)rmb=0;
			if(rmb>100000)rmb=100000;
			rmb=JFTools.Round(rmb,1);
			Debug.Log("rmb:"+rmb);
			InputZuan.value=(rmb*10).ToString();
			InputRMB.value=rmb.ToString();
		}
	}
}
