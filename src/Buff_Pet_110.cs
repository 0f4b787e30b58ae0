/*
 * Adds 0.02 to TotalPointUp during property calculation, but only when PlayerInfo.IsMale is true.
 */
using UnityEngine;

public class Buff_Pet_110 : Buff
{
    public override Buff CreateBuff()
    {
        return new Buff_Pet_110();
    }

    public override void OnCalcProp(ref CharacterProp cp)
    {
        if (PlayerInfo.IsMale)
            cp.TotalPointUp += 0.02f;
        base.OnCalcProp(ref cp);
    }
}
