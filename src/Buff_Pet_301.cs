/*
 * Adds 0.03 to TotalPointUp during property calculation, but only when PlayerInfo.IsMale is true.
 */
using UnityEngine;

public class Buff_Pet_301 : Buff
{
    public override Buff CreateBuff()
    {
        return new Buff_Pet_301();
    }

    public override void OnCalcProp(ref CharacterProp cp)
    {
        if (PlayerInfo.IsMale)
            cp.TotalPointUp += 0.03f;
        base.OnCalcProp(ref cp);
    }
}
