/*
 * Each color-star gold event has a 10% chance to add the 无敌n秒 rush buff; the gold amount is left
 * unchanged.
 */
using UnityEngine;

public class Buff_Pet_401 : Buff
{
    public override Buff CreateBuff()
    {
        return new Buff_Pet_401();
    }

    public override void OnGold(Gift_Star gift, ref float gold)
    {
        if (gift.IsColorStar && Random.Range(0, 1f) < 0.1f)
        {
            ownergo.buffctrl.AddBuff((int)BuffID.无敌n秒);
        }
        base.OnGold(gift, ref gold);
    }
}
