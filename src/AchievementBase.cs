/*
 * Drives achievement and quest progress over a list of AchievementData entries. OnGameStart resets
 * per-run progress, and OnGameEnd adds the run's PlayerInfo.Runtime totals to entries still 未完成.
 * SendGift pays out an entry that is 已完成 and saves. CalcIsFinsh checks an entry's target against
 * its progress through AchievementCondition.IsConditionPass.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementBase : object
{
	public static void OnGameEnd(ref List<AchievementData> dl)
	{
		for (int i = 0; i < dl.Count; i++) {
			if(dl[i].Status == AchievementStatus.未完成)
			{
				// The match is on the exact runtime type name of the progress object, so only
				// these three classes get run totals here; any other type, including a subclass,
				// falls to default. Each += goes through that class's Data getter and setter.
				switch(dl[i].myfinished.GetType().ToString())
				{
					case "Cond_距离":
					{
						dl[i].myfinished.Data += PlayerInfo.Runtime.FlyDistance;
					}
						break;
					case "Cond_操作分":
					{
						dl[i].myfinished.Data += PlayerInfo.Runtime.StarCount;
					}
						break;
					case "Cond_圈数":
					{
						dl[i].myfinished.Data += PlayerInfo.Runtime.FlyRollCount;
					}
						break;
						
					default:
					{
						
					}
						break;
				}
			}
		}
	}
	
	public static void OnGameStart(ref List<AchievementData> dl)
	{
		for (int i = 0; i < dl.Count; i++) {
			// Entries flagged gameendclear get a fresh instance of the same condition type, so
			// their counter starts from zero each run.
			if(dl[i].gameendclear)
				dl[i].myfinished = dl[i].myfinished.newCondition();
		}	
	}
	
	public static bool SendGift(AchievementData q)
	{
		// Reading Status can also set the finished flag as a side effect.
		if(q.Status == AchievementStatus.已完成)
		{
			MoneyGetByWay way = MoneyGetByWay.debug;
			if(q.type == AchievementType.成就)
				way = MoneyGetByWay.ach;
			if(q.type == AchievementType.任务)
				way = MoneyGetByWay.quest;
			
			if(q.Gift.Gold > 0)
				PlayerInterface.AddGold(q.Gift.Gold, way);
			if(q.Gift.Jewel > 0)
				PlayerInterface.AddJewel(q.Gift.Jewel, way);
			if(q.Gift.VIT > 0)
				PlayerInterface.AddVIT(q.Gift.VIT);
			
			// JiFen is added on every successful claim, whatever the gift holds.
			PlayerInterface.AddJiFen(10);
			
			{
				// Setting the gifted flag makes Status read 已领取 afterwards, so a second call for
				// the same entry returns false.
				q.FinishCountPlus();
				q.GiftCountPlus();
			}
			PlayerSave.SaveAll(PlayerSave.DefaultSaveCallback);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public static bool CalcIsFinsh(AchievementData q)
	{
		return AchievementCondition.IsConditionPass(q.condition, q.myfinished);
	}
}
