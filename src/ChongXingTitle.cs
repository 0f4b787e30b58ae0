/*
 * Tab that, when its UIToggle turns on, sends functionName with titleID to funtionGO.
 */
using UnityEngine;

public class ChongXingTitle : MonoBehaviour {

    public GameObject funtionGO;
    public string functionName;
    public int titleID;
	void Awake()
    {
        UIToggle utoggle = GetComponent<UIToggle>();
        EventDelegate.Add(utoggle.onChange, Toggle);
    }
    public  void Toggle()
	{
		bool isActive = UIToggle.current.value;
		// UIToggle.current is the toggle firing the change; turning off, or a disabled component,
		// sends nothing.
		if (this.enabled && isActive)
			funtionGO.SendMessage(functionName, titleID);
	}
}
