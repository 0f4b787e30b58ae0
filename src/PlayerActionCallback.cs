/*
 * Routes an animation status to the current PlayerController when one exists. Otherwise it reads
 * or writes the STATUS integer on this object's Animator, which is fetched on first need.
 */
using UnityEngine;
public class PlayerActionCallback : MonoBehaviour
{
    public Animator ani;
    public void ChangeStatus(int changeto)
    {
        if (PlayerInfo.Player != null)
        {
            PlayerInfo.Player.SetAnimationStatus(changeto);
        }
        else
        {
            if (ani == null)
            {
                Debug.Log("nu;;;;;;;;;;");
                ani = gameObject.GetComponent<Animator>();
            }

            ani.SetInteger("STATUS", changeto);
        }
    }
    /// <summary>
    /// Has no fallback, so PlayerInfo.Player must be set before this is called.
    /// </summary>
    public void Change123()
    {
        PlayerInfo.Player.ToRandomFlyPos(false);
    }
    public int GetStatus()
    {
        if (PlayerInfo.Player != null)
        {
            return PlayerInfo.Player.GetAnimationStatus();
        }
        else
        {
            if (ani == null)
            {
                Debug.Log("nu;;;;;;;;;;");
                ani = gameObject.GetComponent<Animator>();
            }

            return ani.GetInteger("STATUS");
        }
    }
    /// <summary>
    /// Resets the status to 0 through ChangeStatus.
    /// </summary>
    public void SetDefaut()
    {
        ChangeStatus(0);
    }
}
