/*
 * Builds energy from collected gold and triggers buff 2001 when full. Power reads 1 while that
 * buff is active.
 */
using UnityEngine;

public class Skill_1_胖编 : Skill
{
    /// <summary>
    /// 每吃一个星星能量增加程度
    /// </summary>
    public float powerPerStar = 0.001f; // 每吃一个星星能量增加程度

    public override Skill CreateSkill()
    {
        return new Skill_1_胖编();
    }

    public override void OnCreate()
    {
        skillbuff = 2001; //星愈大统计buff
        base.OnCreate();
    }

    public override void OnDestroy()
    {
        ownergo.buffctrl.DelBuff(skillbuff);

        base.OnDestroy();
    }

    public override void OnRoll(Roll roll)
    {
        base.OnRoll(roll);
    }

    public override void OnGold(ref float gold)
    {
        //这里要检测是否已经激活，如果激活了则狂怒buff已经在了不再增涨能量
        //并检测是否激活过了 
        if (!ownergo.buffctrl.HasBuff(2001) && !ownergo.buffctrl.HasBuff(GiftData.Gift_Type.冲刺3001))
        {
            // The setter clamps at 1, so any overshoot lands exactly on 1f. For example, gold of
            // 10 per call adds 0.01, and the buff fires after about 100 calls.
            power += powerPerStar * gold;
            if (power == 1f)
            {
                power = 0f;
                //添加BUFF
                ownergo.buffctrl.AddBuffImmediately(skillbuff);
            }
        }

        base.OnGold(ref gold);
    }

    public override float power { get {
        if (ownergo.buffctrl.HasBuff(2001))
            return 1f;
        return base.power;
    } }

    public override string iconPath { get { return "1"; } }
    public override string descPath { get { return "skill/desc_1"; } }
    public override SkillType type { get { return SkillType.循环; } }
}
