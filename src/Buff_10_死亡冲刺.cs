/*
 * Implements a two-stage death rush. Buff_10_死亡冲刺 acts on its first OnUI call while its good is
 * still owned: it plays the game UI tween, clears navigation buffs, adds buff 1010 and consumes
 * one good. It removes itself on that call either way. Buff_1010_死亡冲刺 then revives the player,
 * holds the start flag off for one second, and runs a navigated, invincible magnet rush whose
 * speed eases from NavigateSpeed to InitialVelocity. When that rush is removed, the player is
 * killed again.
 */
using UnityEngine;
using System.Collections;

public class Buff_10_死亡冲刺 : Buff
{
    public override string name
    {
        get
        {
            return "死亡冲刺";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_10";
        }
    }
    public override Buff CreateBuff()
    {
        return new Buff_10_死亡冲刺();
    }

    /// <summary>
    /// Prevents a second trigger if OnUI runs again before the removal takes effect.
    /// </summary>
    bool IsUsed = false;
    public override void OnUI()
    {
        if (IsUsed == false && fromgood != null && PlayerInterface.GetBuyGoodCount(fromgood.index) > 0)
        {
            IsUsed = true;

            var tw = UIManage.Instance.UIGame.GetComponent<UIPlayTween>();
            tw.tweenGroup = 0;
            tw.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
            tw.Play(true);

            // Clearing first keeps another navigation buff from running alongside 1010, which is
            // itself listed in NavigationBuffs.
            ownergo.buffctrl.ClearNavigationBuffs();
            ownergo.buffctrl.AddBuffImmediately(1010);

            PlayerInterface.DelBuyGood(fromgood.index);

            AchievementMain.SetEventAch(5, 1 );
        }
        // Runs whether or not the good was spent, so this store buff lasts for a single OnUI call.
        RemoveBuff();
        base.OnUI();
    }
}

public class Buff_1010_死亡冲刺 : Buff
{
    public override string name
    {
        get
        {
            return "死亡冲刺";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_10";
        }
    }
    public override Buff CreateBuff()
    {
        return new Buff_1010_死亡冲刺();
    }

    /// <summary>
    /// Started from OnCreate. LifeSecondLeft stays NaN until the last step, so the rush cannot
    /// expire by time during the one-second hold.
    /// </summary>
    IEnumerator reRotation()
    {
        ownergo.GameRevive();
        ownergo.ModelID = PlayerInfo.Prop.ModelChoice;
        ownergo.GetComponent<Rigidbody>().velocity = Vector3.zero;
        ownergo.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        ownergo.ToRandomFlyPos(true);
        ShouldBeInvincible = true;
        PlayerInfo.IsStart = false;
        yield return new WaitForSeconds(1);
        PlayerInfo.IsStart = true;
        PlayerInfo.Player.WaitToDie = false;
        // Yielding any value other than a wait instruction resumes on the next frame, so the
        // navigation target is set one frame after IsStart returns.
        yield return 1;
        ownergo.NavigateQ = QuanManage.GetNextQuan().NextQuan;
        IsActive = true;
        ShouldBeInNavigate = true;
        ShouldBeUseMagnet = true;
        // The base of 10 gets RushTimeUp added; for example, a RushTimeUp of 2 gives a 12-second
        // rush.
        maxLifeSecondLeft += PlayerInfo.CharProp.RushTimeUp;
        LifeSecondLeft = maxLifeSecondLeft;
    }

    float maxLifeSecondLeft = 10;

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnCreate()
    {
        ownergo.StartCoroutine(reRotation());
        base.OnCreate();
    }

    /// <summary>
    /// The 0.1-second delay lets removal finish before the buffs are cleared and the player is
    /// killed.
    /// </summary>
    IEnumerator KillPlayer()
    {
        yield return new WaitForSeconds(0.1f);
        ownergo.buffctrl.ClearBuff(false);
        ownergo.Kill(false);
    }
    public override void OnRemove()
    {
        ownergo.StartCoroutine(KillPlayer());

        base.OnRemove();
    }

    public override void OnFixedUpdate()
    {
        // rate goes from 0 at the start to 1 at expiry. With a maximum of 10 and 4 seconds left,
        // rate is 0.6 and the speed is 60% of the way from NavigateSpeed to InitialVelocity. The
        // NaN check leaves the velocity untouched whenever the computed result is NaN.
        float rate = (maxLifeSecondLeft - LifeSecondLeft) / maxLifeSecondLeft;
        Vector3 fixedvel = ownergo.GetComponent<Rigidbody>().velocity.normalized * Mathf.Lerp(ownergo.NavigateSpeed, ownergo.InitialVelocity, rate);
        if (!float.IsNaN(fixedvel.x))
        {
            ownergo.GetComponent<Rigidbody>().velocity = fixedvel;
        }
        base.OnFixedUpdate();
    }
}
