/*
 * Implements a revive shield with 3.5 seconds of invincibility. It has no name, so the base
 * class's null name is used.
 */
using UnityEngine;

public class Buff_9001_护盾3秒 : Buff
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
        return new Buff_9001_护盾3秒();
    }
    public override void OnCreate()
    {
        LifeSecondLeft = 3.5f;
        ShouldBeInvincible = true;
        base.OnCreate();
    }
}
