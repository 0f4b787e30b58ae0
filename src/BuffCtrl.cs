/*
 * Holds the player's active buffs, at most one per id, and forwards every game event to each of
 * them. A buff is added at once through AddBuffImmediately or queued with AddBuff. Queued ids are
 * applied only at the end of BuffLifeUpdate, after lifetimes are counted down and expired buffs
 * are removed. BuffUpdate runs that pass and then OnFixedUpdate. ClearBuff keeps store-bought,
 * id-range and died-action buffs unless asked to clear all.
 */
using UnityEngine;
using System.Collections.Generic;
public class BuffCtrl : MonoBehaviour
{
    public PlayerController playerController;
    /// <summary>
    /// Adding an id that is already present replaces the old instance. BuffLifeUpdate and ClearBuff
    /// gather keys first and remove afterwards, because changing a Dictionary inside its foreach
    /// throws InvalidOperationException.
    /// </summary>
    public Dictionary<int, Buff> bufflist = new Dictionary<int, Buff>();

    #region 对外属性&方法
    public bool ShouldBeInvincible//无敌
    {
        get
        {
            foreach(KeyValuePair<int, Buff> i in bufflist)
            {
                if(i.Value.ShouldBeInvincible)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Each read of ShouldBeInNavigate refreshes this field: it becomes 0 when no navigation buff
    /// is held, otherwise the LifeSecondLeft of the first matching buff found.
    /// </summary>
    public float TimeToInNavigateEnd;
    public bool ShouldBeInNavigate//导航
    {
        get
        {
            TimeToInNavigateEnd = 0;
            foreach (KeyValuePair<int, Buff> i in bufflist)
            {
                if (i.Value.ShouldBeInNavigate)
                {
                    TimeToInNavigateEnd = Mathf.Max(TimeToInNavigateEnd, i.Value.LifeSecondLeft);
                    return true;
                }
            }
            return false;
        }
    }
    public bool ShouldBeUseMagnet//磁铁
    {
        get
        {
            foreach (KeyValuePair<int, Buff> i in bufflist)
            {
                if (i.Value.ShouldBeUseMagnet)
                {
                    return true;
                }
            }
            return false;
        }
    }
    #endregion

    #region 对外接口
    /// <summary>
    /// This method and the On* methods after it forward the call to every held buff, in dictionary
    /// enumeration order.
    /// </summary>
    public void OnStart()
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnStart();
        }
    }
    public void OnReset()
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnReset();
        }
    }
    /// <summary>
    /// Stops at the first buff whose OnDie returns false and returns false without calling the
    /// rest. Returns true when all buffs agree or none are held.
    /// </summary>
    public bool OnDie()
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            if (! i.Value.OnDie())
            {
                return false;
            }
        }
        return true;
    }
    public void OnUpdate()
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnUpdate();
        }
    }
    public void OnFixedUpdate()
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnFixedUpdate();
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnCollisionEnter(collision);
        }
    }
    public void OnCollisionEnterCheck(Collider collider)
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnCollisionEnterCheck(collider);
        }
    }
    public void OnCollisionStayCheck(Collider collider)
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnCollisionStayCheck(collider);
        }
    }
    public void OnCollisionExitCheck(Collider collider)
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnCollisionExitCheck(collider);
        }
    }

    public void OnGift(Gift gift)
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnGift(gift);
        }
    }
    /// <summary>
    /// gold is passed by ref through each buff in turn, so each buff sees the value left by the
    /// ones before it.
    /// </summary>
    public void OnGold(Gift_Star gift, ref float gold)
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnGold(gift, ref gold);
        }
    }
    public void OnRoll(Roll roll)
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnRoll(roll);
        }
    }
    public void OnCalcProp(ref CharacterProp cp)
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnCalcProp(ref cp);
        }
    }
    public void OnChangeWorld()
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            i.Value.OnChangeWorld();
        }
    }
    #endregion

    #region 创建&删除
    /// <summary>
    /// Returns null when buffid has no Buff.BuffConfig entry. It also returns null for a navigation
    /// buff while any navigation buff is held, so at most one exists at a time.
    /// </summary>
    public Buff AddBuffImmediately(int buffid)
    {
        Buff BuffConfigOne;
        if (!Buff.BuffConfig.TryGetValue(buffid, out BuffConfigOne))
        {
            return null;
        }
        if (Buff.IsNavigationBuff(buffid))
        {
            //如果是导航道具
            if(IsHaveNavigationBuffs())
            { 
                return null;
            }
        }

        // Re-adding an id calls OnRemove on the old instance and swaps in a fresh one from
        // CreateBuff.
        if (bufflist.ContainsKey(buffid))
        {
            DelBuff(buffid);
        }
        Buff bbuff = BuffConfigOne.CreateBuff();
        bbuff.id = buffid;
        bbuff.ownergo = playerController;
        bufflist.Add(buffid, bbuff);
        bbuff.OnCreate();
        return bbuff;
    }
    /// <summary>
    /// Ignores the entry whose key equals buffid, so a shield buff can ask whether some other
    /// shield buff is held. The default -1 skips nothing unless -1 is a key.
    /// </summary>
    public bool IsHaveShieldBuff(int buffid = -1)
    {
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            if(i.Key == buffid)
            {
                continue;
            }
            if (Buff.IsShieldBuff(i.Key))
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    List<int> WaitAddBuff = new List<int>();
    /// <summary>
    /// Nothing is created until the next BuffLifeUpdate, and a rejection there by
    /// AddBuffImmediately is discarded.
    /// </summary>
    public void AddBuff(int buffid)
    {
        if (!WaitAddBuff.Contains(buffid))
        {
            WaitAddBuff.Add(buffid);
        }
    }
    public void DelBuff(int buffid)
    {
        Buff bbuff;
        if (!bufflist.TryGetValue(buffid, out bbuff))
        {
            return;
        }
        bbuff.OnRemove();
        bufflist.Remove(buffid);
    }
    #region 生命期

    /// <summary>
    /// Adds at once the buff whose id is args[0] of each purchased good with a positive count and
    /// type AddBuffAtStart. Setting fromgood keeps these buffs through ClearBuff(false).
    /// </summary>
    public void SetStoreBuff()
    {
        for(int i = 0 ; i < PlayerInfo.Prop.buyGoodList.Count ; i++)
        {
            if(PlayerInfo.Prop.buyGoodList[i].count <= 0)
            {
                continue;
            }
            GoodList.GoodOne go = GoodList.FindGood(PlayerInfo.Prop.buyGoodList[i].index);
            if (go == null)
            {
                continue;
            }
            if (go.type != GoodList.GoodType.AddBuffAtStart)
            {continue; }
            Buff b = AddBuffImmediately((int)go.args[0]);  
            if (b != null)
            {
                b.fromgood = go;
            }
        }
    }


    /// <summary>
    /// Counts WaitDelete and LifeSecondLeft down by Time.fixedDeltaTime, and LifeMeterLeft by this
    /// update's flight distance. A buff is removed on the call after a counter reaches zero or
    /// below: LifeSecondLeft 0.03 with a 0.02 step becomes 0.01, then -0.01, and is deleted on the
    /// third call.
    /// </summary>
    public void BuffLifeUpdate()
    {
        List<int> waitdel = new List<int>();
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            Buff b = i.Value;
            if (b.WaitDelete != float.NaN && b.WaitDelete <= 0)
            {
                waitdel.Add(i.Key);
                continue;
            }
            if (b.LifeMeterLeft != float.NaN && b.LifeMeterLeft <= 0)
            {
                waitdel.Add(i.Key);
                continue;
            }
            if (b.LifeSecondLeft != float.NaN && b.LifeSecondLeft <= 0)
            {
                waitdel.Add(i.Key);
                continue;
            }
            if (b.WaitDelete != float.NaN)
            {
                b.WaitDelete -= Time.fixedDeltaTime;
            }
            if (b.LifeMeterLeft != float.NaN)
            {
                b.LifeMeterLeft -= PlayerInfo.Runtime.FlyDistanceThisUpdate;
            }
            if (b.LifeSecondLeft != float.NaN)
            {
                b.LifeSecondLeft -= Time.fixedDeltaTime;
            }
        }
        for(int i = 0; i < waitdel.Count ; i ++)
        {
            DelBuff(waitdel[i]);
        }
        // Queued adds run after deletions and go through AddBuffImmediately's checks, so a queued
        // navigation buff is dropped while another is still held.
        for(int i = 0; i < WaitAddBuff.Count ; i ++)
        {
            AddBuffImmediately(WaitAddBuff[i]);
        }
        WaitAddBuff.Clear();
    }
    public void BuffUpdate()
    {
        BuffLifeUpdate();
        OnFixedUpdate();
    }
    public bool HasBuff(int buffid)
    {
        return FindBuff(buffid) != null;
    }
    public Buff FindBuff(int buffid)
    {
        Buff bbuff;
        if (!bufflist.TryGetValue(buffid, out bbuff))
        {
            return null;
        }
        return bbuff;
    }
    /// <summary>
    /// With All, every entry is dropped at once. Otherwise a buff stays when it came from a store
    /// good, when its id is in 2000–2999 or 4000–5999 (which holds pet buff ids such as 5109), or
    /// when it is in Buff.DiedActionBuffs. Both paths remove straight from the dictionary, so
    /// OnRemove is not called.
    /// </summary>
    public void ClearBuff(bool All = false)
    {
        if (All)
        {
            bufflist.Clear();
            return;
        }
        List<int> keys = new List<int>();
        foreach (KeyValuePair<int, Buff> i in bufflist)
        {
            if (i.Value.fromgood != null)
            {
                continue;
            }
            if ((i.Key >= 2000 && i.Key < 3000) || (i.Key >= 4000 && i.Key < 6000))
            {
                continue;
            }

            if (Buff.DiedActionBuffs.Contains(i.Key))
            {
                continue;
            }
            keys.Add(i.Key);
            
        }
        foreach (int i in keys)
        {
            bufflist.Remove(i);
        }
    }
    public void ClearNavigationBuffs()
    {
        foreach(int i in Buff.NavigationBuffs)
        {
            DelBuff(i);
        }
    }
    public bool IsHaveNavigationBuffs()
    {
        foreach (int i in Buff.NavigationBuffs)
        {
            if (bufflist.ContainsKey(i))
            {
                return true;
            }
        }
        return false;
    }

    #endregion
}
