/*
 * Cooldown buff with nothing beyond the base Buff except a factory for new instances.
 */
using UnityEngine;

public class Buff_2103_技能冷却 : Buff {

    public Buff_2103_技能冷却() {
    }
    public override Buff CreateBuff() {
        return new Buff_2103_技能冷却();
    }
}
