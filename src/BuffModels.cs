/*
 * Shows BuffModel only while the current player has at least one effect named in buffList, and
 * checks this on Start, on OnEnable and every frame. Entries are buff ids looked up through the
 * player's BuffCtrl, except -1, -2 and -3, which test the IsInvincible, InNavigate and UseMagnet
 * flags.
 */
using UnityEngine;

public class BuffModels : MonoBehaviour {

    public GameObject BuffModel;
    /// <summary>
    /// -4 needs IsInvincible plus either a shield buff or neither navigation nor the Buff.BuffID.变大
    /// buff. An empty array keeps the model hidden.
    /// </summary>
    public int[] buffList = new int[0];
	// Use this for initialization
	void Start ()
    {
        CheckBuff();
    }
	
	// Update is called once per frame
	void Update ()
    {
        CheckBuff();
    }
    void OnEnable()
    {
        CheckBuff();
    }
    private void CheckBuff()
    {
        bool ret = false;
        // A dead or missing player, or one waiting to die, hides the model whatever buffList
        // holds.
        if(PlayerInfo.IsDie || PlayerInfo.Player == null || PlayerInfo.Player.WaitToDie)
        {
            BuffModel.SetActive(ret);
            return;
        }


        for (int i = 0; i < buffList.Length; i++)
        {
            if (PlayerInfo.Player != null)
            {
                if (buffList[i] == -1 && PlayerInfo.Player.IsInvincible)
                {
                    ret = true;
                    break;
                }
                if (buffList[i] == -2 && PlayerInfo.Player.InNavigate)
                {
                    ret = true;
                    break;
                }
                if (buffList[i] == -3 && PlayerInfo.Player.UseMagnet)
                {
                    ret = true;
                    break;
                }
                if (buffList[i] == -4 && PlayerInfo.Player.IsInvincible)
                {
                    if ((!PlayerInfo.Player.InNavigate && !PlayerInfo.Player.buffctrl.HasBuff((int)Buff.BuffID.变大)) ||
                        PlayerInfo.Player.buffctrl.IsHaveShieldBuff())
                    {
                        ret = true;
                        break;
                    }
                }

                // Runs for every entry, including negative codes whose flag test failed, so a held
                // buff with that id still matches.
                if (PlayerInfo.Player.buffctrl.FindBuff(buffList[i]) != null)
                {
                    ret = true;
                    break;
                }
            }

        }
        BuffModel.SetActive(ret);
    }
}
