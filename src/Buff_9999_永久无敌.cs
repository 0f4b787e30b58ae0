/*
 * Implements permanent invincible navigation with magnet. It sets no lifetime counter, so only
 * RemoveBuff or RemoveBuffImmediately ends it. On removal it adds buff 9003 for one more
 * invincible lap.
 */
using UnityEngine;

public class Buff_9999_永久无敌 : Buff
{
    public override string name
    {
        get
        {
            return "无敌(永久)";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_6";
        }
    }
    public override Buff CreateBuff()
    {
        return new Buff_9999_永久无敌();
    }

    public override void OnCreate()
    {
        IsActive = true;
        ShouldBeInNavigate = true;
        ShouldBeInvincible = true;
        ShouldBeUseMagnet = true;
        base.OnCreate();
    }
    public override void OnRemove()
    {
        ownergo.buffctrl.AddBuff((int)BuffID.无敌导航内);
        base.OnRemove();
    }
}
