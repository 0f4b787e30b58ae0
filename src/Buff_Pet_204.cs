/*
 * Each property calculation has a 10% chance to add 0.01 to TotalPointUp, so repeated calculations
 * can give different results.
 */
using UnityEngine;

public class Buff_Pet_204 : Buff
{
    public override Buff CreateBuff()
    {
        return new Buff_Pet_204();
    }

    public override void OnCalcProp(ref CharacterProp cp)
    {
        if (Random.Range(0, 1f) < 0.1f)
            cp.TotalPointUp += 0.01f;
        base.OnCalcProp(ref cp);
    }
}
