/*
 * Skill buff that absorbs one death. The first OnDie plays the game UI's tween and starts a
 * coroutine. One frame later that coroutine clears navigation buffs, adds the cooldown and 3003
 * revive buffs, passes fromskill to the revive buff and removes this buff. OnDie returns false
 * every time.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Buff_2003_技能 : Buff {

    /// <summary>
    /// Set on the first OnDie, so later deaths skip the tween and the revive.
    /// </summary>
    private bool isUsed = false;

    public Buff_2003_技能() {
    }
    public override string name {
        get {
            return "技能";
        }
    }

    public override void OnCreate() {
        if (ownergo.buffctrl.HasBuff(GiftData.Gift_Type.小马达下降3013)) {
            ownergo.buffctrl.DelBuff(GiftData.Gift_Type.小马达下降3013);
        }

        base.OnCreate();
    }

    public override Buff CreateBuff() {
        return new Buff_2003_技能();
    }

    IEnumerator AddBuff() {
        yield return 1;
        ownergo.buffctrl.ClearNavigationBuffs();
        ownergo.buffctrl.AddBuffImmediately(GiftData.Gift_Type.技能冷却);
        Buff buff = ownergo.buffctrl.AddBuffImmediately(GiftData.Gift_Type.原地复活3003);
        buff.fromskill = fromskill;
        RemoveBuff(0f);
    }

    public override bool OnDie() {
        if (!isUsed) {
            isUsed = true;

            UIPlayTween tween = UIManage.Instance.UIGame.GetComponent<UIPlayTween>();
            tween.tweenGroup = 0;
            tween.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
            tween.Play(true);
            ownergo.StartCoroutine(AddBuff());
            base.OnDie();
        }
        return false;
    }
}
