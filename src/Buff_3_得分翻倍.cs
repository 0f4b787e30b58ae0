/*
 * Implements a score doubler that lasts 15 seconds and doubles each gold amount passed through
 * OnGold.
 */
using UnityEngine;

public class Buff_3_得分翻倍 : Buff
{
    public override string name
    {
        get
        {
            return "得分翻倍";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_3";
        }
    }
    float multiplier = 2;
    public override Buff CreateBuff()
    {
        return new Buff_3_得分翻倍();
    }
    public override void OnCreate()
    {
        IsActive = true;
        LifeSecondLeft = 15;
        base.OnCreate();
    }
    public override void OnGold(Gift_Star gift, ref float gold)
    {
        // Adding 0.5 before the int cast rounds non-negative results to the nearest whole number;
        // for example, 2.7 becomes 5.4, then 5.9, then 5.
        float rg = multiplier * gold + 0.5f;
        gold = (int)rg;
    }
}
