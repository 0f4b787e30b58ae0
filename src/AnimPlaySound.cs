using UnityEngine;

public class AnimPlaySound : MonoBehaviour {
	public AudioSource AS; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Restarts AS from the beginning; AS must be assigned in the Inspector.
	/// </summary>
	public void AnimPlayAS()
	{
		AS.Play ();
		
	}
}
