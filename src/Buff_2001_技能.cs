/*
 * Skill buff that gives invincibility for one pass through a brick and then hands over to the 3001
 * dash. Creation clears the other shield buffs and the 星NUM2 buff. A layer-8 collision exit spends
 * its single use unless another buff is already invincible. Removal adds the dash buff carrying
 * this skill's fromskill.
 */
using UnityEngine;

public class Buff_2001_技能 : Buff {

    /// <summary>
    /// Uses left. The first counted layer-8 exit drops this to 0, which triggers RemoveBuff(0.1f).
    /// </summary>
    private int leftusetimes = 1;

    public Buff_2001_技能() {
    }
    public override string name {
        get {
            return "技能";
        }
    }
    public override Buff CreateBuff() {
        return new Buff_2001_技能();
    }
    public override string iconPath {
        get {
            return "icon/djtb_2";
        }
    }

    public override void OnCreate() {
        if (ownergo.buffctrl.IsHaveShieldBuff(id)) {
            foreach (var pair in ownergo.buffctrl.bufflist) {
                if (pair.Key == id)
                    continue;  //跳过它自己

                if (Buff.IsShieldBuff(pair.Key))
                    pair.Value.RemoveBuff(0f);  //将T套护盾去掉
            }
        }

        ownergo.buffctrl.DelBuff(GiftData.Gift_Type.星NUM2);

        ShouldBeInvincible = true;
        base.OnCreate();
    }
    public override void OnCollisionExitCheck(Collider collider) {
        //判断是在这一帧即将脱离砖块冲刺才消失
        if (collider.gameObject.layer == 8) {
            //判断是不是其他的无敌类的BUFF存在，如果存在，则不消失
            foreach (var pair in ownergo.buffctrl.bufflist) {
                if (pair.Key != id && pair.Value.ShouldBeInvincible)
                    return;
            }

            //判断剩余的穿越机会是否已经用完
            leftusetimes--;
            if (leftusetimes < 1)
                RemoveBuff(0.1f);
        }
        base.OnCollisionExitCheck(collider);
    }

    public override void OnRemove() {
        Buff buff = ownergo.buffctrl.AddBuffImmediately(GiftData.Gift_Type.冲刺3001);
        if (buff != null)
            buff.fromskill = fromskill;
        base.OnRemove();
    }
}
