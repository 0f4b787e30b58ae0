/*
 * Implements a grow buff that sets PlayerScale to 10 for 12 seconds plus ZoomTimeUp, grants
 * invincibility and deletes any 变小 buff. While active, touching a layer-8 collider breaks the Roll
 * found under it. On removal the scale resets and buff 9002 adds a 1.5-second shield.
 */
using UnityEngine;

public class Buff_5_变大 : Buff
{
    public override string name
    {
        get
        {
            return "大力蘑菇";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_5";
        }
    }
    float scale = 10;
    /// <summary>
    /// Remembers the last Roll broken, so several colliders of one Roll trigger only one shake,
    /// vibration and Break.
    /// </summary>
    Roll lastroll;
    public override Buff CreateBuff()
    {
        return new Buff_5_变大();
    }
    public override void OnCreate()
    {
        IsActive = true;
        LifeSecondLeft = 12;
        LifeSecondLeft += PlayerInfo.CharProp.ZoomTimeUp;
        ShouldBeInvincible = true;
        ownergo.buffctrl.DelBuff((int)BuffID.变小);
        ownergo.PlayerScale = scale;
        ownergo.OnChange((int)BuffID.变大, true);
        base.OnCreate();
    }
    public override void OnRemove()
    {
        ownergo.PlayerScale = 1f;
        ownergo.buffctrl.AddBuff(9002);
        base.OnRemove();
    }
    public override void OnCollisionEnterCheck(Collider collider)
    {
        if (collider.gameObject.layer == 8)
        {
            // Searches the collider's object and its children. A null result means there is
            // nothing to break.
            Roll r = Roll.FindRollInChildrens(collider.gameObject);
            if (r != null && r != lastroll)
            {
                Camera.main.transform.shake(0.3f, new Vector3(1f, 1f, 1f));
                Handheld.Vibrate();
                r.Break();
                lastroll = r;
            }
        }
        base.OnCollisionEnterCheck(collider);
    }

    public override void OnUpdate()
    {
        // In the final second, the scale is restored early and OnChange(false) is sent once.
        if (LifeSecondLeft < 1 && ownergo.PlayerScale != 1f)
        {
            ownergo.PlayerScale = 1f;
            ownergo.OnChange((int)BuffID.变大, false);
        }
        base.OnUpdate();
    }
}
