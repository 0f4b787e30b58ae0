/*
 * Implements a one-hit shield. On creation it removes itself at once if the owner's controller
 * reports a shield buff for this id; otherwise it grants invincibility.
 */
using UnityEngine;

public class Buff_2_护盾 : Buff
{
    public override string name
    {
        get
        {
            return "环保安全帽";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_2";
        }
    }
    private int leftusetimes = 1;
    public override Buff CreateBuff()
    {
        return new Buff_2_护盾();
    }
    public override void OnCreate()
    {
        if (ownergo.buffctrl.IsHaveShieldBuff(id))
        {
            RemoveBuff(0);
        }
        else
        {
            ShouldBeInvincible = true;
        }
        base.OnCreate();
    }

   
    /// <summary>
    /// Leaving a layer-8 collider consumes a use only if no other buff already grants
    /// invincibility, so the shield is not spent while something else protects the player.
    /// </summary>
    public override void OnCollisionExitCheck(Collider collider)
    {
        if (collider.gameObject.layer == 8)
        {
            foreach (var item in ownergo.buffctrl.bufflist)
            {
                if (item.Value != this && item.Value.ShouldBeInvincible == true)
                {
                    return;
                }
            }
            leftusetimes--;
            if (leftusetimes < 1)
            {
                // The 0.1-second wait keeps the shield enabled, and the player invincible, through
                // the end of the collision.
                RemoveBuff(0.1f);
            }
        }
        base.OnCollisionExitCheck(collider);
    }
}
