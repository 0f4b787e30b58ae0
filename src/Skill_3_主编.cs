/*
 * Gives passive skill buff 2003 on creation unless the cooldown buff is present, and removes the
 * buff when destroyed.
 */
using UnityEngine;

public class Skill_3_主编 : Skill
{
    public override Skill CreateSkill()
    {
        return new Skill_3_主编();
    }

    public override void OnCreate()
    {
        // skillbuff must be set before the base power check, which looks for it while the type is
        // 被动.
        skillbuff = 2003; // 虹灾效果
        CDbuff = GiftData.Gift_Type.技能冷却; //虹灾进入冷却buff

        if (!ownergo.buffctrl.HasBuff(CDbuff))
        {
            ownergo.buffctrl.AddBuffImmediately(skillbuff);
        }

        base.OnCreate();
    }

    public override void OnDestroy()
    {
        ownergo.buffctrl.DelBuff(skillbuff);

        base.OnDestroy();
    }

    public override string iconPath { get { return "3"; } }
    public override string descPath { get { return "skill/desc_3"; } }
    public override SkillType type { get { return SkillType.被动; } }
}
