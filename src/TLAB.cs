using UnityEngine;

/// <summary>
/// Places CtrlGo, or this object, at a fixed distance from NearGo along the line toward the
/// player's mesh bounds centre.
/// </summary>
public class TLAB : MonoBehaviour
{
	public GameObject CtrlGo;
	public GameObject NearGo;
	public float distance;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		PlayerController pc = PlayerInfo.Player;
		// Skipped until the player and its mesh renderer exist.
		if (!pc || !pc.SMR)
			return;
		
		Transform thisctrl = CtrlGo ? CtrlGo.transform : transform;
		thisctrl.position = (pc.SMR.bounds.center - NearGo.transform.position).normalized * distance + NearGo.transform.position;
	}
}
