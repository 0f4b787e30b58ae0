/*
 * Star pickup: on hit, GoldAdd is passed by reference through the player's buff and skill
 * controllers, which may change it. It is raised further for colour stars, added to the star
 * points and counted toward quests and achievements before the base class hides the star.
 */
using UnityEngine;

public class Gift_Star : Gift
{
    public int GoldAdd = 1;
    public override void OnHit(GameObject hiter)
    {
        float add = GoldAdd;
        PlayerInfo.Player.buffctrl.OnGold(this, ref add);
        PlayerInfo.Player.skillctrl.OnGold(ref add);
        if (IsColorStar)
        {
            // The colour-star bonus is applied before the star points are added, so the number
            // shown is the number added.
            add *= (1 + PlayerInfo.CharProp.ColorStarUp);
            UIHUD.Instance.ShowText("+ " + add);
            if (PlayerInfo.Player.ModelID == 2)
            {
                AchievementMain.AddEventAch((int)AchvType.Level_ColorStarAddTypeId2, 1);
            }
            QuestMain.AddEventForType(typeof(Cond_彩星数), 1);
            AchievementMain.AddEventForType(typeof(Cond_彩星数), 1);
        }
        PlayerInfo.Player.AddStarPoint(add);

        if (PlayerInfo.Player.buffctrl.HasBuff((int)Buff.BuffID.磁铁)) AchievementMain.AddEventAch((int)AchvType.Level_EatMagnet2Type, 1);
        QuestMain.AddEventForType(typeof(Cond_星星数), 1);
        AchievementMain.AddEventForType(typeof(Cond_星星数), 1);
        base.OnHit(hiter);
    }

    public bool IsColorStar
    {
        get
        {
            // Relies on the six colour-star types sitting in one unbroken run of the enum, from
            // 星星1 to 星星6.
            return GType >= LevelData.GiftType.星星1 && GType <= LevelData.GiftType.星星6;
        }
    }
}
