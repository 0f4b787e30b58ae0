/*
 * While a player-centre collider stays in this trigger, records a distance-weakened push in the
 * linked fan's AddSpeedList; when several zones reach one object in a step, the largest value is
 * kept.
 */
using UnityEngine;

public class Fan_Zone : MonoBehaviour
{
	public Fan_Main fan;
	public float addspeed;
	public float damping;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.layer == (int)LayerSet.Player_Center2)
		{
			GameObject go = collider.gameObject.transform.parent.gameObject;
			
			// Linear fall-off: addspeed 10, damping 2, 3 units from the fan gives 10 - 6 = 4; from
			// 5 units on, nothing is recorded.
			float speed = addspeed - (go.transform.position - fan.transform.position).magnitude * damping;
			if (speed > 0)
			{
				float oldSpeed;
				if (!fan.AddSpeedList.TryGetValue(go, out oldSpeed))
				{
					oldSpeed = 0;
				}
				if (speed > oldSpeed)
				{
					fan.AddSpeedList[go] = speed;
				}
			}
		}
	}
}
