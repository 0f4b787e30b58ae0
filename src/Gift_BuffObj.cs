/*
 * When the player itself hits this pickup, counts a shrink or shield achievement by gift type and
 * adds the buff named by AddBuffID; every hit then goes through the star's gold and count
 * handling.
 */
using UnityEngine;

public class Gift_BuffObj : Gift_Star
{
    public Buff.BuffID AddBuffID;
    public override void OnHit(GameObject hiter)
    {
        if (hiter == PlayerInfo.Player.gameObject)
        {
            if (GType == LevelData.GiftType.变小)
                AchievementMain.AddEventAch((int)AchvType.GetSmallType, 1);
            else if (GType == LevelData.GiftType.护盾)
                AchievementMain.AddEventAch((int)AchvType.GetSheildType, 1);
            PlayerInfo.Player.buffctrl.AddBuff((int)AddBuffID);
        }
        base.OnHit(hiter);
    }
	
}
