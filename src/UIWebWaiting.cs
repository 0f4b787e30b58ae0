/*
 * Shows its child objects as a waiting indicator once login is missing, or a save or load status
 * has stayed WAIT, for longer than minWaitSec.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWebWaiting : MonoBehaviour {
	
	private float waitSecLeft = 0;
	public float minWaitSec = 0;
	
	private bool _Show = true;
	List<GameObject> childrenGO = new List<GameObject>();
	
	
	void Awake()
	{
		childrenGO.Clear();
		for(int i=0;i<transform.childCount;++i)
		{
			childrenGO.Add((transform.GetChild(i)).gameObject);
		}
		ShowChildren(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if((!SDK163.isLogin
			|| PlayerSave.SaveStatus=="WAIT"
			|| PlayerSave.LoadStatus == "WAIT"
			|| PlayerSave.SaveCharPayRecordStatus == "WAIT"
			|| PlayerSave.SaveCharBuyRecordStatus == "WAIT"))
		{
			waitSecLeft += Time.deltaTime;
		}else
		{
			waitSecLeft = 0;
		}
		// waitSecLeft counts continuous waiting and drops to 0 once nothing waits; with minWaitSec
		// 0.5, the children appear after 0.6 s and hide as soon as the wait ends.
		Show = (waitSecLeft > minWaitSec);
	}
	
	public bool Show
	{
		set
		{
			// Only a change calls ShowChildren; _Show starts true to match Awake showing every
			// child.
			if(_Show == value) return;
			_Show = value;
			
			ShowChildren(_Show);
		}
		
		get{return _Show;}
	}
	
	public void ShowChildren(bool setto)
	{
		for(int i=0;i<childrenGO.Count;++i)
		{
			childrenGO[i].SetActive(setto);
		}
	}
	


}
