using UnityEngine;

public class Roll_ActionCallBack : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Moves the effect's parent out of view once the animation ends.
	/// </summary>
	void OnRollAnimeEnd()
	{
		transform.parent.position = new Vector3(0,20000,0);
	}
}
