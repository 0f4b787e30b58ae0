/*
 * Selects one shop tab by setting the toggle at that list index; other toggles are left as they
 * are.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShop : MonoBehaviour {
	public List<UIToggle> shop=new List<UIToggle>();
	
	public void SetShowshop(int _index){
		for(int i=0;i<shop.Count;i++){
			if(_index==i){
				shop[i].value=true;
			}
		}
	}
}
