/*
 * Defines the base class and registry for player buffs. BuffConfig maps integer ids to prototype
 * instances, and each prototype's CreateBuff returns a new object of its own subclass. A buff's
 * lifetime is held in three counters that start at NaN and are read by IsBuffEnable. Subclasses
 * override the empty virtual hooks to react to creation, removal, frames, collisions, gold, rolls,
 * UI and property calculation. The static id lists classify buffs. GetOnStartStoreBuffs and
 * GetOnDieStoreBuffs return the current player's buffs from two of those lists whose source good
 * is still owned.
 */
using UnityEngine;
using System.Collections.Generic;

public class Buff {
	/// <summary>
	/// These values are the keys used by BuffConfig and the id lists. 无敌n米 (7) appears in
	/// NavigationBuffs but has no BuffConfig entry.
	/// </summary>
	public enum BuffID
	{
		磁铁=1,
		护盾=2,
		得分翻倍=3,
		变小=4,
		变大=5,
		无敌n秒=6,
		无敌n米=7,
		原地重生=8,
		死亡接力=9,
		死亡冲刺=10,
		开局冲锋=11,
		重生=9001,		// 复活后的护盾 (Buff_9001_护盾3秒)
		无敌导航内=9003	// 冲刺结束后的无敌1圈 (Buff_9003_无敌1圈)
	}
    /// <summary>
    /// Ids outside the enum are plain literals, and three keys are GiftData.Gift_Type constants.
    /// Every key must be distinct, because the collection initializer calls Add, which throws on a
    /// duplicate key.
    /// </summary>
    public static Dictionary<int, Buff> BuffConfig = new Dictionary<int, Buff>()
    {
        {(int)BuffID.磁铁,new Buff_1_磁铁()},
        {(int)BuffID.护盾,new Buff_2_护盾()},
        {(int)BuffID.得分翻倍,new Buff_3_得分翻倍()},
        {(int)BuffID.变小,new Buff_4_变小()},
        {(int)BuffID.变大,new Buff_5_变大()},
        {(int)BuffID.无敌n秒,new Buff_6_无敌n秒()},
        {(int)BuffID.原地重生,new Buff_8_原地重生()},
        {(int)BuffID.死亡接力,new Buff_9_死亡接力()},
        {(int)BuffID.死亡冲刺,new Buff_10_死亡冲刺()},
        {(int)BuffID.开局冲锋,new Buff_11_开局冲锋n秒()},
        {1010,new Buff_1010_死亡冲刺()},
        {1011,new Buff_1011_开局冲锋n秒()},
        {2001,new Buff_2001_技能()},
        {2003,new Buff_2003_技能()},
		{GiftData.Gift_Type.技能冷却,new Buff_2103_技能冷却()},
        {GiftData.Gift_Type.冲刺3001,new Buff_3001_技能()},
        {GiftData.Gift_Type.原地复活3003,new Buff_3003_技能()},

        {4008,new Buff_刷新_磁铁()},
        {4009,new Buff_刷新_护盾()},
        {4010,new Buff_刷新_得分翻倍()},
        {4011,new Buff_刷新_变小()},
        {4012,new Buff_刷新_变大()},
        {4013,new Buff_刷新_无敌n秒()},

        {5109,new Buff_Pet_109()},
        {5110,new Buff_Pet_110()},
        {5201,new Buff_Pet_201()},
        {5202,new Buff_Pet_202()},
        {5203,new Buff_Pet_203()},
        {5204,new Buff_Pet_204()},
        {5207,new Buff_Pet_207()},
        {5208,new Buff_Pet_208()},
        {5209,new Buff_Pet_209()},
        {5301,new Buff_Pet_301()},
        {5302,new Buff_Pet_302()},
        {5304,new Buff_Pet_304()},
        {5306,new Buff_Pet_306()},
        {5401,new Buff_Pet_401()},
        {5402,new Buff_Pet_402()},
        {5403,new Buff_Pet_403()},
        {5404,new Buff_Pet_404()},
        {5405,new Buff_Pet_405()},
        {5406,new Buff_Pet_406()},
        {(int)BuffID.重生,new Buff_9001_护盾3秒()},
        {9002,new Buff_9002_护盾1秒()},
        {(int)BuffID.无敌导航内,new Buff_9003_无敌1圈()},
		{9999,new Buff_9999_永久无敌()}
    };

    

    public static List<int> DiedActionBuffs = new List<int>()
    {
        1010,
		GiftData.Gift_Type.原地复活3003
    };

    /// <summary>
    /// Read only by GetOnStartStoreBuffs.
    /// </summary>
    public static List<int> OnStartStoreBuffs = new List<int>()
	{
		(int)BuffID.开局冲锋
    };

    /// <summary>
    /// Read only by GetOnDieStoreBuffs.
    /// </summary>
    public static List<int> OnDieStoreBuffs = new List<int>()
	{
		(int)BuffID.原地重生,
        (int)BuffID.死亡冲刺,
        (int)BuffID.死亡接力
    };

    /// <summary>
    /// Membership here is what IsNavigationBuff reports. It mixes enum ids, the 1010/1011 rush ids
    /// and two gift-type ids.
    /// </summary>
    public static List<int> NavigationBuffs = new List<int>()
	{
		(int)BuffID.无敌n秒,
		(int)BuffID.无敌n米,
		1010,
		1011,
		GiftData.Gift_Type.冲刺3001,
		GiftData.Gift_Type.原地复活3003
    };

    /// <summary>
    /// Membership here is what IsShieldBuff reports.
    /// </summary>
    public static List<int> ShieldBuffs = new List<int>()
	{
		(int)BuffID.护盾,
		2001
    };

	/// <summary>
	/// The buff turns off as soon as any counter is zero or below. A counter still at NaN never
	/// turns it off, because NaN &lt;= 0 is false. For example, with LifeSecondLeft at -0.02 and
	/// the other two at NaN, the result is false.
	/// </summary>
	public bool IsBuffEnable
    {
        get
        {
            if (WaitDelete != float.NaN && WaitDelete <= 0) return false;
            if (LifeMeterLeft != float.NaN && LifeMeterLeft <= 0) return false;
            if (LifeSecondLeft != float.NaN && LifeSecondLeft <= 0) return false;
            return true;
        }
    }

	public virtual string name
    {
        get
        {
            return null;
        }
    }
	public virtual string iconPath
    {
        get
        {
            return null;
        }
    }
    public int id;
	public PlayerController ownergo;
    public GoodList.GoodOne fromgood;
    public Skill fromskill;
    /// <summary>
    /// NaN means no limit by that measure. WaitDelete is written by RemoveBuff.
    /// </summary>
    public float LifeMeterLeft = float.NaN;
    public float LifeSecondLeft = float.NaN;
    public float WaitDelete = float.NaN;


    /// <summary>
    /// Subclasses set these in OnCreate; the base class never sets them true.
    /// </summary>
    public bool ShouldBeInvincible = false;
    public bool ShouldBeInNavigate = false;
    public bool ShouldBeUseMagnet = false;
    public bool IsActive = false;

    public virtual Buff CreateBuff()
    {
        return new Buff();
    }

    /// <summary>
    /// With the default wait of 0, IsBuffEnable returns false at once. With a positive wait such as
    /// 0.1f, the buff stays enabled while WaitDelete is still above zero.
    /// </summary>
    public virtual void RemoveBuff(float waittime = 0)
    {
        WaitDelete = waittime;
    }
    /// <summary>
    /// Skips WaitDelete entirely and asks the owner's buff controller to delete this id directly.
    /// </summary>
    public virtual void RemoveBuffImmediately()
    {
        ownergo.buffctrl.DelBuff(id);
    }

    public virtual void OnCreate() { }
    public virtual void OnRemove() { }
    public virtual void OnStart() { }
    public virtual void OnReset() { }
    /// <summary>
    /// Returns true by default. None of the subclasses here override it.
    /// </summary>
    public virtual bool OnDie() { return true; }
    public virtual void OnUpdate() { }
    public virtual void OnFixedUpdate() { }

    public virtual void OnCollisionEnter(Collision collision) { }
    public virtual void OnCollisionEnterCheck(Collider collider) { }
    public virtual void OnCollisionStayCheck(Collider collider) { }
    public virtual void OnCollisionExitCheck(Collider collider) { }

    public virtual void OnGold(Gift_Star gift, ref float gold) { }
    public virtual void OnGift(Gift gift) { }
    public virtual void OnRoll(Roll roll) { }
	public virtual void OnUI() { }

    public virtual void OnCalcProp(ref CharacterProp cp) { }
    public virtual void OnChangeWorld() { }


    public static bool IsNavigationBuff(int buffid)
    {
        return NavigationBuffs.Contains(buffid);
    }
    public static bool IsShieldBuff(int buffid)
    {
        return ShieldBuffs.Contains(buffid);
    }
    


    /// <summary>
    /// Walks the id list in order and keeps each buff the current player holds whose fromgood is
    /// set and whose buy count is above zero. Buffs without a source good are skipped. The result
    /// is an empty list when nothing matches.
    /// </summary>
    public static List<Buff> GetOnStartStoreBuffs()
    {
        var re = new List<Buff>();
        foreach (var item in OnStartStoreBuffs)
        {
            var buff = PlayerInfo.Player.buffctrl.FindBuff(item);
            if (buff != null && buff.fromgood != null && PlayerInterface.GetBuyGoodCount(buff.fromgood.index) > 0)
            {
                re.Add(buff);
            }
        }
    return re;
    }

    /// <summary>
    /// Same filter as GetOnStartStoreBuffs, applied to the death-time store buffs.
    /// </summary>
    public static List<Buff> GetOnDieStoreBuffs()
    {
        var re = new List<Buff>();
        foreach (var item in OnDieStoreBuffs)
        {
            var buff = PlayerInfo.Player.buffctrl.FindBuff(item);
            if (buff != null && buff.fromgood != null && PlayerInterface.GetBuyGoodCount(buff.fromgood.index) > 0)
            {
                re.Add(buff);
            }
        }
        return re;
    }
}
