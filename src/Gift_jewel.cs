/*
 * Adds its jewel count to the player's jewels and to a quest event, then runs the star handling.
 */
using UnityEngine;

public class Gift_jewel : Gift_Star
{
    public int jewel = 0;
	public override void OnHit (UnityEngine.GameObject hiter)
	{
        PlayerInterface.AddJewel(jewel, MoneyGetByWay.game);
        QuestMain.AddEventAch(7, jewel);
		base.OnHit (hiter);
	}
}
