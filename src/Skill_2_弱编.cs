/*
 * Behaves as the base Skill, with type 无效 and power 0.
 */
using UnityEngine;

public class Skill_2_弱编 : Skill
{
    public override Skill CreateSkill()
    {
        return new Skill_2_弱编();
    }
}
