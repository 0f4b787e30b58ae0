/*
 * Implements invincible navigation with magnet at a constant InitialVelocity. It sets no lifetime
 * counter and lasts until the player passes one roll. It is then removed after 0.1 seconds, and
 * the velocity is set to that roll's RollSpeed.
 */
using UnityEngine;

public class Buff_9003_无敌1圈 : Buff
{
    public override string name
    {
        get
        {
            return "无敌1圈";
        }
    }
    public override Buff CreateBuff()
    {
        return new Buff_9003_无敌1圈();
    }

    int rollcount = 1;

    public override void OnCreate()
    {
        ShouldBeInNavigate = true;
        ShouldBeInvincible = true;
        ShouldBeUseMagnet = true;
        base.OnCreate();
    }
    public override void OnFixedUpdate()
    {
        // The NaN check leaves the velocity unchanged when the normalized result is NaN.
        Vector3 fixedvel = ownergo.GetComponent<Rigidbody>().velocity.normalized * ownergo.InitialVelocity;
        if (!float.IsNaN(fixedvel.x))
        {
            ownergo.GetComponent<Rigidbody>().velocity = fixedvel;
        }
        base.OnFixedUpdate();
    }
    public override void OnRoll(Roll roll)
    {
        // Starting from 1, the first roll brings the count to 0. Any later roll during the
        // 0.1-second wait makes it negative, so the == 0 branch runs only once.
        rollcount--;
        if (rollcount == 0)
        {
            RemoveBuff(0.1f);
            ownergo.GetComponent<Rigidbody>().velocity = ownergo.GetComponent<Rigidbody>().velocity.normalized * roll.mQ.RollSpeed;
        }
        base.OnRoll(roll);
    }
}
