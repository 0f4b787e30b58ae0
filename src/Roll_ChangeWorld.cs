/*
 * Switches the world when the player's gift collider enters this trigger. It freezes the player
 * and makes them invincible, then blacks out the camera to a few layers. It warps to the next
 * ring, waits, changes map and sky, and waits again. Finally it restores camera and control, flies
 * toward the next ring and records achievements 8 and 6. IsEntered makes this fire once per
 * component instance.
 */
using UnityEngine;
using System.Collections;

public class Roll_ChangeWorld : MonoBehaviour {
	bool IsEntered;
	public Roll roll;
	public float WaitTimeBeforChange;
	public float WaitTimeAfterChange;

	public int ChangeToWorldType;

	IEnumerator ieOnTriggerEnter (Collider collider)
	{
		Camera cam = PlayerInfo.Player.zuanquancam.pkCam.camera;
		GlobalFog gf = cam.transform.GetComponent<GlobalFog>();
		gf.enabled = false;
		cam.clearFlags = CameraClearFlags.SolidColor;
		cam.backgroundColor = Color.black;
		// During the transition only layers 10, 11, 13 and 16 render, over a black background with
		// fog disabled.
		cam.cullingMask = (1<<10) | (1<<11) | (1<<13) | (1<<16);

		PlayerInfo.Player.WarpToNextQuan();
		yield return new WaitForSeconds(WaitTimeBeforChange);

		Debug.Log("to " + ChangeToWorldType);
		MapManage.mapmange.ChangeMap(ChangeToWorldType);
		MapManage.mapmange.ChangeSky(ChangeToWorldType);
		
		yield return new WaitForSeconds(WaitTimeAfterChange);
		
		PlayerInfo.IsStart = true;
		PlayerInfo.Player.IsInvincible = false;
		
		cam.clearFlags = CameraClearFlags.Skybox;
		// After the transition every layer except 5 and 13 renders.
		cam.cullingMask = ~((1<<5) | (1<<13));

		// AddEventAch adds ChangeToWorldType to a Data that reads 0 before the threshold, so the
		// world type itself is stored as the map id.
		AchievementMain.AddEventAch(8, ChangeToWorldType);

		if(!PlayerInfo.Player.InNavigate)
		{
			// Flight speed depends on whether navigation is active.
			PlayerInfo.Player.FlyToPoint(roll.addspeed, QuanManage.GetNextQuan().NextQuan.transform.position);
		}
		else
		{
			PlayerInfo.Player.FlyToPoint(PlayerInfo.Player.NavigateSpeed, QuanManage.GetNextQuan().NextQuan.transform.position);
		}
		
		PlayerInfo.Player.buffctrl.AddBuff((int)Buff.BuffID.重生);
		PlayerInfo.Player.ShowFireworks();
		PlayerInfo.Player.buffctrl.OnChangeWorld();
		
		//成就6
		AchievementMain.SetEventAch(6, 1);
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(!PlayerInfo.IsNormal)
		{
			return;
		}
		if(PlayerInfo.Player.WaitToDie)
			return;
		if(collider.gameObject==   PlayerInfo.Player.GoCollisionGift)
		{
			// Nothing here clears IsEntered, so later entries are ignored.
			if(IsEntered) return;
			IsEntered = true;
			
			Debug.LogWarning("Roll_ChangeWorld: " + transform.parent.parent.name);
			
			//lock player
			PlayerInfo.Player.rigidbody.velocity = Vector3.zero;
			PlayerInfo.Player.rigidbody.angularVelocity = Vector3.zero;
			PlayerInfo.IsStart = false;
			PlayerInfo.Player.IsInvincible = true;

			StartCoroutine(ieOnTriggerEnter(collider));
		}
	}
	
}
