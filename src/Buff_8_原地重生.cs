/*
 * Implements two revive store buffs that act on their first OnUI call while their good is owned.
 * Each revives the player at a random other fly position, pauses the game, plays the game UI
 * tween, starts the countdown and consumes one good. 原地重生 restores the chosen model, while 死亡接力
 * switches to a random other model. Both remove themselves on that first OnUI call whether or not
 * they acted.
 */
using UnityEngine;

public class Buff_8_原地重生 : Buff
{

    public override string name
    {
        get
        {
            return "原地重生";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_8";
        }
    }
    public override Buff CreateBuff()
    {
        return new Buff_8_原地重生();
    }

    /// <summary>
    /// Prevents a second revive if OnUI runs again before removal.
    /// </summary>
    bool IsUsed = false;
    public override void OnUI()
    {
        if (IsUsed == false && fromgood != null && PlayerInterface.GetBuyGoodCount(fromgood.index) > 0)
        {
            IsUsed = true;
            ownergo.GameRevive();

            ownergo.ModelID = PlayerInfo.Prop.ModelChoice;
            ownergo.ToRandomOtherFlyPos(true);
            
            // The game is paused before the countdown begins.
            PlayerInfo.IsPause = true;
            var tw = UIManage.Instance.UIGame.GetComponent<UIPlayTween>();
            tw.tweenGroup = 0;
            tw.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
            tw.Play(true);

            UIManage.Instance.UIGame.begin倒数();

            PlayerInterface.DelBuyGood(fromgood.index);
        }
        // Runs on every path, so an unused buff is also discarded after one OnUI call.
        RemoveBuff();
        base.OnUI();
    }
}

public class Buff_9_死亡接力 : Buff
{

    public override string name
    {
        get
        {
            return "死亡接力";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_8";
        }
    }
    public override Buff CreateBuff()
    {
        return new Buff_9_死亡接力();
    }

    bool IsUsed = false;
    public override void OnUI()
    {
        if (IsUsed == false && fromgood != null && PlayerInterface.GetBuyGoodCount(fromgood.index) > 0)
        {
            IsUsed = true;

            ownergo.GameRevive();
            // Unlike 原地重生, this buff changes the model instead of restoring
            // PlayerInfo.Prop.ModelChoice.
            ownergo.ToRandomOtherModel();
            ownergo.ToRandomOtherFlyPos(true);

            PlayerInfo.IsPause = true;
            var tw = UIManage.Instance.UIGame.GetComponent<UIPlayTween>();
            tw.tweenGroup = 0;
            tw.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
            tw.Play(true);

            UIManage.Instance.UIGame.begin倒数();

            PlayerInterface.DelBuyGood(fromgood.index);
        }
        RemoveBuff();
        base.OnUI();
    }
}
