/*
 * Conditions share one virtual double Data property. Target conditions, mostly Cond_数字, hold a
 * fixed threshold. Progress conditions either store a counter that callers raise through Data, or
 * compute Data live from PlayerInfo.Prop and discard writes. IsConditionPass counts a target as
 * met when its Data is not NaN and is no greater than the progress Data. Each newCondition returns
 * a fresh instance of its own class, so progress can be reset without changing its type.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Cond_宠数Rank0 : AchievementCondition
{
	/// <summary>
	/// Compared against the pet's rank divided by ten in integer division, so rank 23 falls in
	/// group 2; the subclasses set 1, 2 or 3 in their constructors.
	/// </summary>
	protected int needrank = 0;
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_宠数Rank0();
	}

	public override double Data {
		get {
			// Counts distinct petid values in the group, so owned pets with petids 5, 5 and 7 give
			// 2; pets whose petConfig is null are skipped.
			List<int> petIds = new List<int>();
			foreach(var i in PlayerInfo.Prop.petList)
			{
				if(i.Value.petConfig==null)
					continue;
				if(i.Value.petConfig.rank/10 != needrank)
					continue;
				if(!petIds.Contains(i.Value.petid))
					petIds.Add(i.Value.petid);
			}
			return petIds.Count;
		}
		// The empty setter means Data += n from event calls has no effect; the value is recomputed
		// on every read.
		set {
		}
	}
}

[Serializable]
public class Cond_宠数Rank1 : Cond_宠数Rank0
{
	public Cond_宠数Rank1()
	{
		needrank = 1;
	}
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_宠数Rank1();
	}
}

[Serializable]
public class Cond_宠数Rank2 : Cond_宠数Rank0
{
	public Cond_宠数Rank2()
	{
		needrank = 2;
	}
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_宠数Rank2();
	}
}

[Serializable]
public class Cond_宠数Rank3 : Cond_宠数Rank0
{
	public Cond_宠数Rank3()
	{
		needrank = 3;
	}
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_宠数Rank3();
	}
}

[Serializable]
public class Cond_人物数 : AchievementCondition
{
	public override AchievementCondition newCondition ()
	{
		return new Cond_人物数();
	}

	public override double Data {
		get {
			return PlayerInfo.Prop.charaList.Count;
		}
		set {
		}
	}
}

[Serializable]
public class Cond_进入所有地图 : AchievementCondition
{
	/// <summary>
	/// Holds map ids recorded on this instance; the setter truncates the value to int and ignores
	/// ids already present.
	/// </summary>
	List<int> MapIDs = new List<int>();
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_进入所有地图();
	}

	public override double Data {
		get {
			// Reads 0 until three distinct ids are stored, then 1. Callers use Data += n, so the
			// setter receives the current reading plus n; before the threshold that reading is 0,
			// which means n itself is stored as the id.
			return MapIDs.Count >= 3 ? 1 : 0;
		}
		set {
			if(!MapIDs.Contains((int)value))
				MapIDs.Add((int)value);
		}
	}
}

[Serializable]
public class Cond_升到顶级 : AchievementCondition
{
	public override AchievementCondition newCondition ()
	{
		return new Cond_升到顶级();
	}

	public override double Data {
		get {
			int n = 0;
			foreach (var i in PlayerInfo.Prop.charaList) {
				// Counts characters whose Level exactly equals their LevelLimit.
				if(i.Value.Level == i.Value.LevelLimit)
				{
					n ++;
				}
			}
			return n;
		}
		set {
		}
	}
}

[Serializable]
public class Cond_拥有宠物 : AchievementCondition
{
	public override AchievementCondition newCondition ()
	{
		return new Cond_拥有宠物();
	}

	public override double Data {
		get {
			return PlayerInfo.Prop.petList.Count;
		}
		set {
		}
	}
}

[Serializable]
public class Cond_累计拥有宠物 : AchievementCondition
{
	public override AchievementCondition newCondition ()
	{
		return new Cond_累计拥有宠物();
	}

	public override double Data {
		get {
			int n = 0;
			// HavedPet is read at 1 through MaxFlag, hence the i + 1 offset. The count comes from
			// set flags, not from current petList entries.
			for (int i = 0; i < PlayerInfo.Prop.HavedPet.MaxFlag; i++) {
				if(PlayerInfo.Prop.HavedPet[i + 1])
					n ++;
			}
			return n;
		}
		set {
		}
	}
}


/// <summary>
/// 普通数字, 合格条件为m_data>=数字
/// </summary>
[Serializable]
public class Cond_数字 : AchievementCondition
{
	public Cond_数字()
	{
	}
	
	public Cond_数字(double setto)
	{
		Data = setto;
	}
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_数字();
	}

	double _data;
	public override double Data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
		}
	}
}

/// <summary>
/// 星星数
/// </summary>
[Serializable]
public class Cond_星星数 : AchievementCondition
{
	public override AchievementCondition newCondition ()
	{
		return new Cond_星星数();
	}

	double _data;
	public override double Data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
		}
	}
}

/// <summary>
/// 彩星数
/// </summary>
[Serializable]
public class Cond_彩星数 : Cond_星星数
{
	public override AchievementCondition newCondition ()
	{
		return new Cond_彩星数();
	}
}

/// <summary>
/// 飞行距离
/// </summary>
[Serializable]
public class Cond_距离 : AchievementCondition
{
	public Cond_距离()
	{
		Data = 0d;
	}
	
	public Cond_距离(double setto)
	{
		Data = setto;
	}
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_距离();
	}

	double _data;
	public override double Data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
		}
	}
}

/// <summary>
/// 操作分
/// </summary>
[Serializable]
public class Cond_操作分 : AchievementCondition
{
	public Cond_操作分()
	{
		Data = 0d;
	}
	
	public Cond_操作分(double setto)
	{
		Data = setto;
	}
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_操作分();
	}

	double _data;
	public override double Data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
		}
	}
}

/// <summary>
/// 赛道圈数
/// </summary>
[Serializable]
public class Cond_圈数 : AchievementCondition
{
	public Cond_圈数()
	{
		Data = 0d;
	}
	
	public Cond_圈数(double setto)
	{
		Data = setto;
	}
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_圈数();
	}

	double _data;
	public override double Data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
		}
	}	
}

/// <summary>
/// 使用道具数
/// </summary>
[Serializable]
public class Cond_使用道具数 : AchievementCondition
{
	public Cond_使用道具数()
	{
		Data = 0d;
	}
	
	public Cond_使用道具数(double setto)
	{
		Data = setto;
	}
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_使用道具数();
	}

	double _data;
	public override double Data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
		}
	}	
}

/// <summary>
/// 特殊事件发生
/// </summary>
[Serializable]
public class Cond_特殊事件 : AchievementCondition
{
	public Cond_特殊事件()
	{
		Data = 0d;
	}
	
	public Cond_特殊事件(double setto)
	{
		Data = setto;
	}
	
	public override AchievementCondition newCondition ()
	{
		return new Cond_特殊事件();
	}

	double _data;
	public override double Data
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
		}
	}	
}

[Serializable]
public class AchievementCondition
{
	/// <summary>
	/// 在成就 合格条件情况下 实例化 新条件
	/// </summary>
	/// <param name='setto'>
	/// 要算"合格"的数字
	/// </param>
	public AchievementCondition(double setto)
	{
		Data = setto;
	}
	
	public AchievementCondition()
	{
	}
	
	/// <summary>
	/// 此函数判定成就是否达成
	/// </summary>
	/// <returns>
	/// The condition pass.
	/// </returns>
	/// <param name='target'>
	/// 比较成就的标准
	/// </param>
	/// <param name='progress'>
	/// 需要判定的成就
	/// </param>
	public static bool IsConditionPass(AchievementCondition target, AchievementCondition progress)
	{
		// Any comparison with NaN is false, so a NaN progress also fails. With target 20, a
		// progress of 19.5 fails and 20 passes.
		if(!Double.IsNaN(target.Data) && target.Data <= progress.Data)
			return true;
		return false;
	}
	
	/// <summary>
	/// The base reads 0 and drops writes, so a bare AchievementCondition used as a target passes
	/// for any progress of at least 0.
	/// </summary>
	public virtual double Data	{ get	{		return 0;	}	set	   { }	}
	
	/// <summary>
	/// A subclass that does not override this would be reset into a base instance whose Data is
	/// always 0.
	/// </summary>
	public virtual AchievementCondition newCondition()
	{
		return new AchievementCondition();
	}
}
