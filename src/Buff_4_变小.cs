/*
 * Implements a shrink buff that sets PlayerScale to 0.2 for 10 seconds plus ZoomTimeUp. It first
 * deletes any 变大 buff, since both buffs write PlayerScale.
 */
using UnityEngine;

public class Buff_4_变小 : Buff
{
    public override string name
    {
        get
        {
            return "侏儒蘑菇";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_4";
        }
    }
    float scale = 0.2f;
    public override Buff CreateBuff()
    {
        return new Buff_4_变小();
    }
    public override void OnCreate()
    {
        IsActive = true;
        LifeSecondLeft = 10;
        LifeSecondLeft += PlayerInfo.CharProp.ZoomTimeUp;
        ownergo.buffctrl.DelBuff((int)BuffID.变大);
        ownergo.PlayerScale = scale;
        ownergo.OnChange((int)BuffID.变小, true);
        base.OnCreate();
    }
    public override void OnRemove()
    {
        ownergo.PlayerScale = 1f;
        base.OnRemove();
    }

    public override void OnUpdate()
    {
        // In the final second, the scale is restored early and OnChange(false) is sent. The scale
        // check makes that happen only once, and OnRemove resets the scale again.
        if (LifeSecondLeft < 1 && ownergo.PlayerScale != 1f)
        {
            ownergo.PlayerScale = 1f;
            ownergo.OnChange((int)BuffID.变小, false);
        }
        base.OnUpdate();
    }
}
