/*
 * Base class for player skills. The static SkillConfig holds one prototype per skill id, and
 * SkillCtrl gets a fresh instance through CreateSkill, so the prototypes are never bound to a
 * player. Subclasses override the lifecycle hooks, OnGold, OnRoll, type and power.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill
{
    public PlayerController ownergo;

    public enum SkillType
    {
        无效 = 0,
        被动 = 1,
        单次 = 2,
        循环 = 3,
    }

    private float _power = 0f;
    /// <summary>
    /// A 被动 skill reports 1 while its skillbuff is present and 0 otherwise. 单次 and 循环 skills report
    /// the stored value, and 无效 reports 0.
    /// </summary>
    public virtual float power { get {
        switch (type)
        {
            case SkillType.被动:
                return ownergo.buffctrl.FindBuff(skillbuff) == null ? 0f : 1f;
            case SkillType.单次:
            case SkillType.循环:
                return _power;
            default:
                return 0f;
        }
    } set {
        // Clamps to 0–1, so 1.3 is stored as 1 and -0.2 as 0.
        _power = value > 0 ? (value > 1 ? 1f : value) : 0f;
    } }

    public int skillbuff;
    public int CDbuff;

    /// <summary>
    /// Subclasses override this so a clone keeps their type. This base version returns a plain
    /// Skill.
    /// </summary>
    public virtual Skill CreateSkill()
    {
        return new Skill();
    }

    static Skill()
    {
        //和表中的技能匹配
        var dic = new Dictionary<int, Skill>();
        dic.Add(1, new Skill_1_胖编());
        dic.Add(2, new Skill_2_弱编());
        dic.Add(3, new Skill_3_主编());
        SkillConfig = dic;
    }

    public static Dictionary<int, Skill> SkillConfig;

    public virtual void OnCreate()
    { }
    public virtual void OnDestroy()
    {}

    public virtual void OnRoll(Roll roll)
    { }
    public virtual void OnGold(ref float gold)
    { }

    public virtual string iconPath { get { return null; } }
    public virtual string descPath { get { return null; } }
    public virtual SkillType type { get { return SkillType.无效; } }
}
