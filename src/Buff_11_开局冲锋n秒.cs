/*
 * Implements a start-of-run rush. Buff_11_开局冲锋n秒 arms itself in OnUI if its good is owned. On the
 * first update after FlyDistance passes 30, it adds buff 1011 if armed, consumes one good, and
 * removes itself regardless. Buff_1011_开局冲锋n秒 is a timed, navigated, invincible magnet rush that
 * eases speed toward InitialVelocity and hands over to buff 9003 when removed. GetAnimeNowClip is
 * a standalone static helper.
 */
using UnityEngine;

public class Buff_11_开局冲锋n秒 : Buff
{
    public override string name
    {
        get
        {
            return "开局冲锋";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_11";
        }
    }
    public override Buff CreateBuff()
    {
        return new Buff_11_开局冲锋n秒();
    }

    /// <summary>
    /// isUse records that OnUI found the good owned. isUsed stops 1011 from being added twice.
    /// </summary>
    bool isUsed = false;
    bool isUse = false;
    public override void OnUI()
    {
        if (isUse == false && fromgood != null && PlayerInterface.GetBuyGoodCount(fromgood.index) > 0)
        {
            isUse = true;
        }
        base.OnUI();
    }

    /// <summary>
    /// Matches each clip on the layer against the current state's name and returns the first hit.
    /// It returns null when the animator is null or no clip name matches.
    /// </summary>
    public static AnimationClip GetAnimeNowClip(Animator avatar, int animeLayer = 0)
    {
        if (avatar != null)
        {
            AnimatorStateInfo currentAnimatorStateInfo = avatar.GetCurrentAnimatorStateInfo(animeLayer);
            AnimationInfo[] currentAnimationClipState = avatar.GetCurrentAnimationClipState(animeLayer);
            foreach (AnimationInfo animationInfo in currentAnimationClipState)
            {
                if (currentAnimatorStateInfo.IsName(animationInfo.clip.name))
                {
                    return animationInfo.clip;
                }
            }
        }
        return null;
    }


    public override void OnUpdate()
    {
        // If OnUI never armed the buff, crossing 30 simply removes it without effect.
        if(PlayerInfo.Runtime.FlyDistance > 30)
        {
            if (isUse && isUsed == false)
            {
                ownergo.buffctrl.AddBuff(1011);
                PlayerInterface.DelBuyGood(fromgood.index);
                isUsed = true;
            }
            RemoveBuff();
        }
    }
}

public class Buff_1011_开局冲锋n秒 : Buff
{
    public override string name
    {
        get
        {
            return "开局冲锋";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_11";
        }
    }
    public override Buff CreateBuff()
    {
        return new Buff_1011_开局冲锋n秒();
    }
    /// <summary>
    /// The base of 10 seconds, increased by RushTimeUp in OnCreate.
    /// </summary>
    float maxLifeSecondLeft = 10;
    public override void OnCreate()
    {
        IsActive = true;
        maxLifeSecondLeft += PlayerInfo.CharProp.RushTimeUp;
        LifeSecondLeft = maxLifeSecondLeft;
        ShouldBeInNavigate = true;
        ShouldBeInvincible = true;
        ShouldBeUseMagnet = true;
        base.OnCreate();
    }
    public override void OnFixedUpdate()
    {
        // Same easing as the 1010 rush: with 2.5 seconds left out of 10, rate is 0.75.
        float rate = (maxLifeSecondLeft - LifeSecondLeft) / maxLifeSecondLeft;
        Vector3 fixedvel = ownergo.GetComponent<Rigidbody>().velocity.normalized * Mathf.Lerp(ownergo.NavigateSpeed, ownergo.InitialVelocity, rate);
        if (!float.IsNaN(fixedvel.x))
        {
            ownergo.GetComponent<Rigidbody>().velocity = fixedvel;
        }
        base.OnFixedUpdate();
    }
    public override void OnRemove()
    {
        // Continues invincible navigation for one more lap after the timed rush ends.
        ownergo.buffctrl.AddBuff((int)BuffID.无敌导航内);
        base.OnRemove();
    }
}
