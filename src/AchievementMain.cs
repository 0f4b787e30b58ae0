/*
 * Builds the static achievement catalogue once in the static constructor and exposes the game
 * hooks. OnGameStart and OnGameEnd forward to AchievementBase. Gameplay code reports events by
 * index through SetEventAch or AddEventAch, or by progress type through AddEventForType. Each
 * event entry point reads Status first and changes progress only while the entry is 未完成.
 */
using System.Collections.Generic;
using System;

public class AchievementMain
{
	/// <summary>
	/// Shared mutable state: AchievementBase replaces or raises each entry's myfinished in place.
	/// </summary>
	public static List<AchievementData> datalist;
	
	static AchievementMain ()
	{
		var tmplist = new List<AchievementData>();

		// Each entry pairs a Cond_数字 threshold with a progress condition. Entries with
		// gameendclear true reset at every game start; false ones accumulate across runs. FindData
		// returns the first match, so a duplicate index would hide the later entry.
		tmplist.Add(AchievementData.NewAchievement(1, "单局成功拾取20个星星", 
			new Cond_数字(20),
			new Cond_星星数(), 
			true, 
			new AchievementGift(200,0,0)));
		tmplist.Add(AchievementData.NewAchievement(2, "单局钻圈20个", 
			new Cond_数字(20),
			new Cond_圈数(), 
			true, 
			new AchievementGift(50,0,0)));
		tmplist.Add(AchievementData.NewAchievement(3, "单局飞行1000米", 
			new Cond_数字(1000),
			new Cond_距离(), 
			true, 
			new AchievementGift(0,0,2)));
		tmplist.Add(AchievementData.NewAchievement(4, "从商店获得一枚任意道具", 
			new Cond_数字(1),
			new Cond_特殊事件(), 
			false, 
			new AchievementGift(0,10,0)));
		tmplist.Add(AchievementData.NewAchievement(5, "成功使用死亡冲刺", 
			new Cond_数字(1),
			new Cond_特殊事件(), 
			true, 
			new AchievementGift(0,15,0)));
		// Set to 1 by Roll_ChangeWorld when a world change finishes.
		tmplist.Add(AchievementData.NewAchievement(6, "成功进入下一张地图", 
			new Cond_数字(1),
			new Cond_特殊事件(), 
			true, 
			new AchievementGift(0,20,0)));
		tmplist.Add(AchievementData.NewAchievement(7, "任意一个人物角色到达满级", 
			new Cond_数字(1),
			new Cond_升到顶级(), 
			false, 
			new AchievementGift(0,20,0)));

		//8
		tmplist.Add(AchievementData.NewAchievement(8, "在一局里面进入所有地图", 
			new Cond_数字(1),
			new Cond_进入所有地图(), 
			false, 
			new AchievementGift(0,25,0)));
		tmplist.Add(AchievementData.NewAchievement(9, "拥有三个角色", 
			new Cond_数字(3),
			new Cond_人物数(), 
			false, 
			new AchievementGift(0,18,0)));
		tmplist.Add(AchievementData.NewAchievement(10, "拥有20种宠物", 
			new Cond_数字(20),
			new Cond_累计拥有宠物(), 
			false, 
			new AchievementGift(0,30,0)));
		
		tmplist.Add(AchievementData.NewAchievement(11, "拥有30个宠物", 
			new Cond_数字(30),
			new Cond_拥有宠物(), 
			false, 
			new AchievementGift(0,15,0)));
		
		tmplist.Add(AchievementData.NewAchievement(12, "拥有5个不同的星星宠物", 
			new Cond_数字(5),
			new Cond_宠数Rank0(), 
			false, 
			new AchievementGift(0,30,0)));
		
		tmplist.Add(AchievementData.NewAchievement(13, "拥有5个不同的月亮宠物", 
			new Cond_数字(5),
			new Cond_宠数Rank1(), 
			false, 
			new AchievementGift(0,20,0)));

		tmplist.Add(AchievementData.NewAchievement(14, "累计吃到100个侏儒蘑菇", 
			new Cond_数字(100),
			new Cond_特殊事件(), 
			false, 
			new AchievementGift(788,0,0)));
		
		tmplist.Add(AchievementData.NewAchievement(15, "用孱弱小编累计吃到500个彩星", 
			new Cond_数字(500),
			new Cond_特殊事件(), 
			false, 
			new AchievementGift(700,0,0)));
		
		tmplist.Add(AchievementData.NewAchievement(16, "累计使用胖编完成30局游戏", 
			new Cond_数字(30),
			new Cond_特殊事件(), 
			false, 
			new AchievementGift(655,0,0)));
		
		tmplist.Add(AchievementData.NewAchievement(17, "拥有一个神宠", 
			new Cond_数字(1),
			new Cond_宠数Rank3 (), 
			false, 
			new AchievementGift(0,20,0)));
		
		tmplist.Add(AchievementData.NewAchievement(18, "累计磁铁时间500秒", 
			new Cond_数字(500),
			new Cond_特殊事件(), 
			false, 
			new AchievementGift(0,20,0)));
		
		tmplist.Add(AchievementData.NewAchievement(19, "当局分数尾数为8", 
			new Cond_数字(1),
			new Cond_特殊事件(), 
			true, 
			new AchievementGift(0,20,0)));
		
		tmplist.Add(AchievementData.NewAchievement(20, "当局分数尾数为6", 
			new Cond_数字(1),
			new Cond_特殊事件(), 
			true, 
			new AchievementGift(0,20,0)));
		
		tmplist.Add(AchievementData.NewAchievement(21, "累计用磁铁吸21111个金币", 
			new Cond_数字(21111),
			new Cond_特殊事件(), 
			false, 
			new AchievementGift(0,20,0)));
		
		tmplist.Add(AchievementData.NewAchievement(22, "累计在游戏中吃到200个环保安全帽", 
			new Cond_数字(200),
			new Cond_特殊事件(), 
			false, 
			new AchievementGift(0,20,0)));
		
		tmplist.Add(AchievementData.NewAchievement(23, "通过宠物技能获得200个道具", 
			new Cond_数字(200),
			new Cond_特殊事件(), 
			false, 
			new AchievementGift(0,20,0)));
		
		datalist = tmplist;
	}
	
	#region interface
	
	/// <summary>
	/// Returns false for an unknown index or for an entry that is not 已完成.
	/// </summary>
	public static bool SendGift(int index)
	{
		var f = FindData(index);
		if(f == null)
			return false;
		return AchievementBase.SendGift(f);	
	}
	
	public static void OnGameStart()
	{		
		AchievementBase.OnGameStart(ref datalist);
	}
	
	public static void OnGameEnd()
	{
		// Run totals are added first, then the event entries keyed on player model and score.
		AchievementBase.OnGameEnd(ref datalist);
		
		//Add is pang
		if(PlayerInfo.Player.ModelID == 1)
		{
			AddEventAch(16);
		}
		//is end x8
		if(PlayerInfo.Runtime.FlyPoint % 10 == 8)
			AddEventAch(19);
		//is end x6
		if(PlayerInfo.Runtime.FlyPoint % 10 == 6)
			AddEventAch(20);
	}
	#endregion
	#region 杂类函数
	
	public static AchievementData FindData(int id)
	{
		foreach (var i in datalist) {
			if(i.index == id)
				return i;
		}
		// Linear scan over datalist; callers treat null as unknown and do nothing.
		return null;
	}
	
	public static void SetEventAch(int index, double setn = 1)
	{
		var f = FindData(index);
		if(f == null)
			return;
		if(f.Status != AchievementStatus.未完成)
			return;
		// This overwrites the progress; for Cond_进入所有地图 the value would instead be stored as a map
		// id.
		f.myfinished.Data = setn;
	}
	
	public static void AddEventAch(int index, double addn = 1)
	{
		var f = FindData(index);
		if(f == null)
			return;
		if(f.Status != AchievementStatus.未完成)
			return;
		// Goes through the getter, then the setter; for conditions computed live the write is
		// dropped.
		f.myfinished.Data += addn;
	}
	
	public static void AddEventForType(Type t, double add = 1)
	{
		for (int i = 0; i < datalist.Count; i++) {
			var f = datalist[i];
			if(f == null)
				continue;
			if(f.Status != AchievementStatus.未完成)
				continue;
			// Compares exact runtime types, so a Cond_星星数 argument does not match Cond_彩星数
			// progress.
			if(f.myfinished.GetType() == t)
				f.myfinished.Data += add;
		}
	}
	
	#endregion
}
