using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gathers the strongest push per object from its zones during the physics step and applies it once
/// here, along the fan's forward.
/// </summary>
public class Fan_Main : MonoBehaviour
{
	public Dictionary<GameObject,float> AddSpeedList = new Dictionary<GameObject, float>();

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Runs once per physics step: what the last step's OnTriggerStay calls gathered is applied once,
	// scaled by the step's time (Time.deltaTime is the fixed step here)
	void FixedUpdate ()
	{
		// No push while the player is navigating, but the list is still cleared so values do not
		// build up.
		if(!PlayerInfo.Player.InNavigate)
		foreach(var pair in AddSpeedList)
		{
			pair.Key.rigidbody.velocity = pair.Key.rigidbody.velocity + (transform.rotation *Vector3.forward) * pair.Value * Time.deltaTime;
		}

		// Cleared every physics step, so a push only lasts while OnTriggerStay keeps adding it.
		AddSpeedList.Clear();
	}
}
