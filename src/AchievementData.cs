/*
 * Holds one achievement or daily-quest entry: a target condition, a progress condition, a reset
 * flag and a gift. Status is derived from the PlayerInfo.Prop flag sets picked by type, falling
 * back to comparing the two conditions. Reading Status also sets the flags it reports, and for
 * quests it bumps counters in PlayerInfo.OtherInfo on the first change. SortFlg maps Status to a
 * list position, using separate tables for achievements and quests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public struct AchievementGift
{
	public int Gold;
	public int Jewel;
	public int VIT;
	
	public AchievementGift(int _Gold = 0, int _Jewel = 0, int _VIT = 0)
	{
		this.Gold = _Gold;
		this.Jewel = _Jewel;
		this.VIT = _VIT;
	}
}

/// <summary>
/// 成就 或 任务条目类
/// </summary>
public class AchievementData
{
	/// <summary>
	/// Quests order 已完成, 未完成, 未开启, 已领取; achievements put 已领取 second instead of last.
	/// </summary>
	private static Dictionary<AchievementStatus, int> sortints_que = new Dictionary<AchievementStatus, int>
	{
		{AchievementStatus.已完成, 1},
		{AchievementStatus.未完成, 2},
		{AchievementStatus.未开启, 3},
		{AchievementStatus.已领取, 4},
	};
	private static Dictionary<AchievementStatus, int> sortints_ach = new Dictionary<AchievementStatus, int>
	{
		{AchievementStatus.已完成, 1},
		{AchievementStatus.已领取, 2},
		{AchievementStatus.未完成, 3},
		{AchievementStatus.未开启, 4},
	};

	/// <summary>
	/// index serves both as the lookup id in FindData and as the key into the flag sets and quest
	/// count lists.
	/// </summary>
	public int index;
	public bool IsActive;
	public AchievementType type;
	public string desc;
	public AchievementCondition condition;
	public AchievementCondition myfinished;
	public bool gameendclear;
	public AchievementGift Gift;
	
	public AchievementData(
		int _index,
		AchievementType _type,
		string _desc,
		AchievementCondition _condition,
		AchievementCondition _myfinished,
		bool _gameendclear,
		AchievementGift _Gift)
	{
		this.index = _index;
		this.type = _type;
		this.desc = _desc;
		this.condition = _condition;
		this.myfinished = _myfinished;
		this.gameendclear = _gameendclear;
		this.Gift = _Gift;
	}
	
	public static AchievementData NewAchievement(
		int _index,
		string _desc,
		AchievementCondition _condition,
		AchievementCondition _myfinished,
		bool _gameendclear,
		AchievementGift _Gift)
	{
		// Achievements start active. Quests start inactive and report 未开启 until IsActive is set.
		return new AchievementData(
			_index,
			AchievementType.成就,
			_desc,
			_condition, 
			_myfinished,
			_gameendclear, 
			_Gift)
			{IsActive = true};
	}
	
	public static AchievementData NewQuset(
		int _index,
		string _desc,
		AchievementCondition _condition,
		AchievementCondition _myfinished,
		bool _gameendclear,
		AchievementGift _Gift)
	{
		var q = new AchievementData(
			_index,
			AchievementType.任务,
			_desc,
			_condition, 
			_myfinished,
			_gameendclear, 
			_Gift);
		q.IsActive = false;
		return q;
	}
	
	public AchievementStatus Status
	{
		get
		{
			AchievementStatus status;
			// Order matters: the gifted flag wins even for an inactive entry, and an inactive
			// entry reads 未开启 even when its finished flag is set.
			if(flagsGifted[index])
				status = AchievementStatus.已领取;
			else if(!IsActive)
				status = AchievementStatus.未开启;
			else if(flagsFinished[index])
				status = AchievementStatus.已完成;
			else if(AchievementCondition.IsConditionPass(condition, myfinished))
				status = AchievementStatus.已完成;
			else
				status = AchievementStatus.未完成;
			
			// A pass first detected here is stored as the finished flag, so the entry stays 已完成
			// even if a live count such as petList later drops.
			if(status == AchievementStatus.已领取)
			{
				FinishCountPlus();
				GiftCountPlus();
			}
			else if(status == AchievementStatus.已完成)
			{
				FinishCountPlus();
			}
			
			return status;
		}
	}
	
	public PlayerFlags flagsGifted
	{
		get
		{
			switch (type) {
			case AchievementType.成就:
				return PlayerInfo.Prop.AchievementGifted;
			case AchievementType.任务:
				return PlayerInfo.Prop.DailyQuestGifted;
			default:
				// Any type other than the two cases throws, and Status, SortFlg and both flag
				// properties share this path.
				throw new Exception("未知的成就类型。");
			}
		}
	}
	
	public PlayerFlags flagsFinished
	{
		get
		{
			switch (type) {
			case AchievementType.成就:
				return PlayerInfo.Prop.AchievementFinished;
			case AchievementType.任务:
				return PlayerInfo.Prop.DailyQuestFinished;
			default:
				throw new Exception("未知的成就类型。");
			}
		}			
	}
	
	public void FinishCountPlus()
	{
		if(type == AchievementType.任务)
		{
			// The guard means the flag is set and the count raised only when the flag goes from
			// false to true.
			if(!PlayerInfo.Prop.DailyQuestFinished[index])
			{
				PlayerInfo.Prop.DailyQuestFinished[index] = true;
				
				// The lambda picks the pair whose Key equals index as the one to increment by 1.
				JFTools.KVPairListInc(ref PlayerInfo.OtherInfo.QuestFinishCount, index, (JFTools.KVPair<int,int> kv, int key)=>{ return kv.Key == key; }, 1);
				Debug.Log ("q set f true " + index);
			}
		}
		else if(type == AchievementType.成就 && !PlayerInfo.Prop.AchievementFinished[index])
		{
			PlayerInfo.Prop.AchievementFinished[index] = true;
			Debug.Log ("a set f true " + index);
		}
	}
	
	public void GiftCountPlus()
	{
		if(type == AchievementType.任务)
		{
			if(!PlayerInfo.Prop.DailyQuestGifted[index])
			{
				PlayerInfo.Prop.DailyQuestGifted[index] = true;
				
				JFTools.KVPairListInc(ref PlayerInfo.OtherInfo.QuestGiftCount, index, (JFTools.KVPair<int,int> kv, int key)=>{ return kv.Key == key; }, 1);
				Debug.Log ("q set g true " + index);
			}
		}
		else if(type == AchievementType.成就 && !PlayerInfo.Prop.AchievementGifted[index])
		{
			PlayerInfo.Prop.AchievementGifted[index] = true;
			Debug.Log ("q set g true " + index);
		}
	}
	
	/// <summary>
	/// Reading SortFlg reads Status, so sorting a list also sets the same flags.
	/// </summary>
	public int SortFlg
	{
		get
		{
			switch (type) {
			case AchievementType.成就:
				return sortints_ach[this.Status];
			case AchievementType.任务:
				return sortints_que[this.Status];
			default:
				throw new Exception("unknow AchievementType type: " + type);
			}
		}
	}
}
