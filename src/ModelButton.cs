using UnityEngine;

public class ModelButton : MonoBehaviour {

	/// <summary>
	/// State this button sends to MenuManage when clicked.
	/// </summary>
	public MenuManage.MenuState ButtonState;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		MenuManage.Instance.ChangeState(ButtonState);
	}
}
