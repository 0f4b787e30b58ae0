/*
 * Each color-star gold event has a 5% chance to add the 磁铁 buff; the gold amount itself is left
 * unchanged.
 */
using UnityEngine;

public class Buff_Pet_201 : Buff
{
    public override Buff CreateBuff()
    {
        return new Buff_Pet_201();
    }

    public override void OnGold(Gift_Star gift, ref float gold)
    {
        if (gift.IsColorStar && Random.Range(0, 1f) < 0.05f)
        {
            ownergo.buffctrl.AddBuff((int)BuffID.磁铁);
        }
        base.OnGold(gift, ref gold);
    }
}
