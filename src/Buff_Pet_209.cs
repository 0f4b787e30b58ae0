/*
 * Each roll whose quan type is Ju has a 10% chance to add the 护盾 buff.
 */
using UnityEngine;

public class Buff_Pet_209 : Buff
{
    public override Buff CreateBuff()
    {
        return new Buff_Pet_209();
    }

    public override void OnRoll(Roll roll)
    {
        if (roll.mQ.qType == LevelData.QuanType.Ju && Random.Range(0, 1f) < 0.1f)
        {
            ownergo.buffctrl.AddBuff((int)BuffID.护盾);
        }
        base.OnRoll(roll);
    }
}
