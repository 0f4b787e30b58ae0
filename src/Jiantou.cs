/*
 * Points an arrow from the player toward the next ring while that ring is off camera and the
 * player is alive, and hides the arrow otherwise.
 */
using UnityEngine;

public class Jiantou : MonoBehaviour 
{
	bool mActtive = false;
	
	void Start () 
	{
		acttive = false;	
	}
	
	/// <summary>
	/// Hides by zero scale rather than by deactivation, so Update keeps running and can show the
	/// arrow again.
	/// </summary>
	bool acttive
	{
		set
		{
			mActtive = value;
			transform.localScale = mActtive ? Vector3.one : Vector3.zero;
		}
		
		get{return mActtive; }
	}
	
		
	void Update () 
	{
		if(!QuanManage.GetNextQuan().isCamshow && !PlayerInfo.IsDie && !PlayerInfo.Player.WaitToDie)
		{		
			if(!acttive)
			{
				acttive = true;
			}
			
			Quaternion lookRotation =
				Quaternion.LookRotation( ( QuanManage.GetNextQuan().NextQuan.transform.position -
					PlayerInfo.Player.transform.position ).normalized );
										 
			transform.rotation = lookRotation;
		}else
		{
			if(acttive)acttive = false;
		}
	}
}
