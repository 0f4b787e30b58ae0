using UnityEngine;
using GameMessage;

public class UIExit : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Quits the application from the exit dialog.
	/// </summary>
	public void Exit(){
		Application.Quit();
	}
}
