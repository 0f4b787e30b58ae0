/*
 * Shows star count and whole-metre distance every frame, and drives the pause button, pause menu
 * and countdown.
 */
using UnityEngine;

public class UIGameP : MonoBehaviour 
{
    public UILabel 星星;
    public UILabel 米;

    public Collider 暂停按钮;
    public GameObject 暂停Menu;

    public GameObject 倒数;

	void Update () 
	{
        星星.text = PlayerInfo.Runtime.StarCount.ToString();
        米.text = PlayerInfo.Runtime.FlyDistance.ToString("F0");
	}

    public void to暂停()
    {
        暂停按钮.gameObject.SetActive(false);
        暂停Menu.gameObject.SetActive(true);
    }
    /// <summary>
    /// Only hides the menu; the pause button stays hidden.
    /// </summary>
    public void to继续()
    {
        暂停Menu.gameObject.SetActive(false);
    }

    public void begin倒数()
    {
        // The pause collider is turned off before the countdown animation plays.
        暂停按钮.enabled = false;
        倒数.GetComponent<UIPlayAnimation>().Play(true, false);
    }
}
