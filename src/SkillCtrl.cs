/*
 * Holds the owner's current skill and forwards OnGold and OnRoll to it. ReSet swaps the skill for
 * the one matching a model id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillCtrl : MonoBehaviour {

    public PlayerController ownergo;
    public Skill _skill;

	// Use this for initialization
	void Start () {

    }

    /// <summary>
    /// OnDestroy runs on the old skill before it is dropped, so its buffs are removed. An id
    /// missing from SkillConfig leaves no skill, and the skill bar is shown either way.
    /// </summary>
    public void ReSet(int modelid)
    {
        if (_skill != null)
        {
            _skill.OnDestroy();
            _skill = null;
        }

        Skill skill;
        if (Skill.SkillConfig.TryGetValue(modelid, out skill))
        {
            _skill = skill.CreateSkill();
            // ownergo is set before OnCreate, since subclass OnCreate reads its buffctrl.
            _skill.ownergo = ownergo;
            _skill.OnCreate();
        }

        UISkillBar.Instance.ShowBar();
    }

    IEnumerator SkillCreate()
    {
        yield return new WaitForSeconds(0.1f);
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void OnGold(ref float gold)
    {
        if (_skill != null)
        {
            _skill.OnGold(ref gold);
        }
    }

    public void OnRoll(Roll roll)
    {
        if (_skill != null)
        {
            _skill.OnRoll(roll);
        }
    }

}
