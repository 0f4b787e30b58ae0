/*
 * Implements a short shield with 1.5 seconds of invincibility. Buff_5_变大 adds it on removal. It
 * has no name override.
 */
using UnityEngine;

public class Buff_9002_护盾1秒 : Buff
{
    public override string iconPath
    {
        get
        {
            return "icon/djtb_2";
        }
    }
    public override Buff CreateBuff()
    {
        return new Buff_9002_护盾1秒();
    }
    public override void OnCreate()
    {
        LifeSecondLeft = 1.5f;
        ShouldBeInvincible = true;
        base.OnCreate();
    }
}
