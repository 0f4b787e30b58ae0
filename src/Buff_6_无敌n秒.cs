/*
 * Implements a timed, navigated, invincible magnet rush lasting 10 seconds plus RushTimeUp. Each
 * physics step re-scales the current direction to a speed that eases from NavigateSpeed to
 * InitialVelocity as time runs out. On removal it adds buff 9003 for one more invincible lap.
 */
using UnityEngine;

public class Buff_6_无敌n秒 : Buff
{
    public override string name
    {
        get
        {
            return "黑锅";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_6";
        }
    }
    float maxLifeSecondLeft = 10;
    public override Buff CreateBuff()
    {
        return new Buff_6_无敌n秒();
    }
    public override void OnCreate()
    {
        IsActive = true;
        maxLifeSecondLeft += PlayerInfo.CharProp.RushTimeUp;
        LifeSecondLeft = maxLifeSecondLeft;
        ShouldBeInNavigate = true;
        ShouldBeInvincible = true;
        ShouldBeUseMagnet = true;
        base.OnCreate();
    }
    public override void OnFixedUpdate()
    {
        // For example, with a maximum of 12 and 3 seconds left, rate is 0.75. The NaN check skips
        // the write when the computed velocity is NaN.
        float rate = (maxLifeSecondLeft - LifeSecondLeft) / maxLifeSecondLeft;
        Vector3 fixedvel = ownergo.GetComponent<Rigidbody>().velocity.normalized * Mathf.Lerp(ownergo.NavigateSpeed, ownergo.InitialVelocity, rate);
        if (!float.IsNaN(fixedvel.x))
        {
            ownergo.GetComponent<Rigidbody>().velocity = fixedvel;
        }
        base.OnFixedUpdate();
    }
    public override void OnRemove()
    {
        ownergo.buffctrl.AddBuff((int)BuffID.无敌导航内);
        base.OnRemove();
    }
}
