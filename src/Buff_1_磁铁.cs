/*
 * Implements a magnet buff that lasts 15 seconds plus MagnetTimeUp and sets ShouldBeUseMagnet.
 * Each frame it adds the frame's delta time to achievement event 18.
 */
using UnityEngine;

public class Buff_1_磁铁 : Buff
{
    public override string name
    {
        get
        {
            return "魅力磁铁";
        }
    }
    public override string iconPath
    {
        get
        {
            return "icon/djtb_1";
        }
    }
    public override Buff CreateBuff()
    {
        return new Buff_1_磁铁();
    }
    public override void OnCreate()
    {
        IsActive = true;
        LifeSecondLeft = 15;
        // For example, a MagnetTimeUp of 5 gives 20 seconds.
        LifeSecondLeft += PlayerInfo.CharProp.MagnetTimeUp;
        ShouldBeUseMagnet = true;
        base.OnCreate();
    }
    public override void OnUpdate()
    {
        AchievementMain.AddEventAch(18, Time.deltaTime);
        base.OnUpdate();
    }
}
