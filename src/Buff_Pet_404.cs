/*
 * Pet buff: gold from a color star has a 10% chance (a roll below 0.1) to add the 星NUM5 buff
 * before base handling.
 */
using UnityEngine;

public class Buff_Pet_404 : Buff {

    public Buff_Pet_404() {
    }

    public override Buff CreateBuff() {
        return new Buff_Pet_404();
    }

    public override void OnGold(Gift_Star gift, ref float gold) {
        if (gift.IsColorStar && Random.Range(0f, 1f) < 0.1f) {
			ownergo.buffctrl.AddBuff(GiftData.Gift_Type.星NUM5);
        }
        base.OnGold(gift, ref gold);
    }
}
