using UnityEngine;

public class QuanBecame : MonoBehaviour {
	
	public Quan thisQ;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Needs a Renderer on this object. isCamshow follows its visibility to any camera.
	/// </summary>
	void OnBecameVisible()
	{
		thisQ.isCamshow = true;
	}
	
	void OnBecameInvisible()
	{
		thisQ.isCamshow = false;
	}
}
