/*
 * Ten-second dash. Creation aims navigation at the ring after the next one and turns on
 * invincibility and magnet. Each physics step eases speed from NavigateSpeed toward
 * InitialVelocity while keeping direction, and removal adds the 反向9003 buff.
 */
using UnityEngine;

public class Buff_3001_技能 : Buff {

    private float maxLifeSecondLeft = 10f;

    public Buff_3001_技能() {
    }
    public override string name {
        get {
            return "冲刺";
        }
    }
    public override Buff CreateBuff() {
        return new Buff_3001_技能();
    }

    public override void OnCreate() {
        ownergo.NavigateQ = QuanManage.GetNextQuan().NextQuan;
        IsActive = true;
        LifeSecondLeft = maxLifeSecondLeft;

        ShouldBeInNavigate = true;
        ShouldBeInvincible = true;
        ShouldBeUseMagnet = true;
        base.OnCreate();
    }

    public override void OnFixedUpdate() {
        // As LifeSecondLeft falls from 10 to 0, delta rises from 0 to 1; with 4 s left it is 0.6.
        float delta = (maxLifeSecondLeft - LifeSecondLeft) / maxLifeSecondLeft;
        Vector3 velocity = ownergo.rigidbody.velocity.normalized * Mathf.Lerp(ownergo.NavigateSpeed, ownergo.InitialVelocity, delta);
        if (!float.IsNaN(velocity.x))
            ownergo.rigidbody.velocity = velocity;
        base.OnFixedUpdate();
    }

    public override void OnRemove() {
        ownergo.buffctrl.AddBuff(GiftData.Gift_Type.反向9003);
        base.OnRemove();
    }
}
