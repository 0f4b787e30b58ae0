/*
 * goldup grows by 0.1 on every world change and is added to AddGoldUp; after two changes it adds
 * 0.2.
 */
using UnityEngine;

public class Buff_Pet_306 : Buff
{
    public override Buff CreateBuff()
    {
        return new Buff_Pet_306();
    }
    float goldup = 0;
    public override void OnChangeWorld()
    {
        goldup += 0.1f;
        base.OnChangeWorld();
    }
    public override void OnCalcProp(ref CharacterProp cp)
    {
        cp.AddGoldUp += goldup;
        base.OnCalcProp(ref cp);
    }
}
