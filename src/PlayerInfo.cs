/*
 * Holds the player's saved and per-run state as statics reached through PlayerInfo. PlayerProp
 * carries currencies, quest and achievement flags, characters and pets, and its training-flag
 * setters write TrainingFlgs back through PlayerSave under "pp:tf" at once. PlayerInfo.CharProp
 * returns the CharacterProp for the menu's chosen model, or for the live PlayerController's model
 * in play, and builds and caches one from level, pet and buff data when no saved entry exists.
 * ReSet clears run state and that cache. PlayerOtherInfo copies Version, platform, UnitType and
 * ChannelID when constructed, so those statics must be set before it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static JFTools;

[System.Serializable]
public class PlayerProp {
	public double Jewel;
	public double Gold;
	public int JiFen;
	public int VIT;
	public long lastAddVIT;
	public long lastAddPetObj;
	public PetSaveStruct lastAddPetObjPet;
	public int DailyQuestUp;
	public int VIT_RenewUp; // 体力恢复增强100%
	public int ModelChoice; // 玩家角色选择（默认选择玛玛）
	public float HeightistFlyPoint;
	public float HeightistFlyDistance;	
	public DateTime DailyQuestDate; // 上次判拉日期
	public PlayerFlags DailyQuestGifted;
	public PlayerFlags AchievementGifted;
	public int DailyQuestLastActive;
	public PlayerFlags DailyQuestFinished;
	public PlayerFlags AchievementFinished;
	public PlayerFlags HavedPet;
    public List<PlayerBuyGoodST> buyGoodList;
    public Dictionary<int, CharacterProp> charaList;
    /// <summary>
    /// Holds an instance taken from petList, never the object passed to the setter.
    /// </summary>
    PetSaveStruct _PetChoice; // 注意当前宠物是保存的引用，修改参数也会改变保存的宠物，但修改其GUID不会
    public PetSaveStruct PetChoice { // 选择的当前跟随宠物（一个）
        get{ 
			return _PetChoice;
		}
        set{
			// Clearing first means a null value, an empty Guid or a failed lookup all leave no pet
			// chosen, rather than keeping the previous one.
			_PetChoice = null;
            if (value != null){ // 注意如果给的宠物是个克隆体，一定要保证GUID同时克隆，不然可能找不到
                if (value.guid != new Guid()){ // 只有在有GUID的时候才查找
                    // TryGetValue writes straight into the backing field, so a clone with a
                    // matching guid resolves to the saved petList object.
                    if (petList.TryGetValue (value.guid, out _PetChoice)) {
						Debug.Log("找到一只符合GUID的宠物: ID="+_PetChoice.petid+" NAME="+(_PetChoice.petConfig != null?_PetChoice.petConfig.name:"NULL"));
                        Debug.Log("GUID: "+_PetChoice.guid);
                    }else{
                        _PetChoice = null;
                        Debug.LogError("没有找到要设定的宠物。");
                    }
                }
            }
        }
    }
    public Dictionary<Guid, PetSaveStruct> petList;
    public PlayerFlags TrainingFlgs;
    /// <summary>
    /// Each jx value is an index into TrainingFlgs; all of them, 1 to 12 here, must stay below the
    /// 32 flags the constructor allocates.
    /// </summary>
    public static int jx开场动画 = 1;
    public bool HasRunedGame{
        get{return TrainingFlgs[jx开场动画];}
        set{
            TrainingFlgs[jx开场动画] = value;
            // Persists PlayerInfo.Prop's flags, not this instance's, so the write reaches storage
            // only when this object is PlayerInfo.Prop.
            PlayerSave.Save("pp:tf", PlayerInfo.Prop.TrainingFlgs); // 立即保存
        }
    }
	public static int jx一次游戏 = 2;
	public static int jx任务 = 3;
    public static int jx升级 = 4;
    public static int jx技能 = 5;
    public static int jx宠物 = 6;
    public static int jx宠购 = 7;
	public static int jx宠合 = 8;
	public static int jx体力 = 9;
    public static int jx玩法 = 10;

	public static int jxFreeChong = 11;
	public static int jx排行榜 = 12;
	public bool FreeChong{
		get{return TrainingFlgs[jxFreeChong];}
		set{
			TrainingFlgs[jxFreeChong] = value;
			PlayerSave.Save("pp:tf", PlayerInfo.Prop.TrainingFlgs); // 立即保存
		}
	}
	public bool FirstGame{
		get{return TrainingFlgs[jx一次游戏];}
		set{
			TrainingFlgs[jx一次游戏] = value;
			PlayerSave.Save("pp:tf", PlayerInfo.Prop.TrainingFlgs); // 立即保存
		}
	}
	/// <summary>
	/// Reading does no I/O; SetTrainingFlgs below saves the whole flag set on every call.
	/// </summary>
	public bool GetTrainingFlgs(int _flgs){
		return TrainingFlgs[_flgs];
	}

	public void SetTrainingFlgs(int _flgs, bool _value){
		TrainingFlgs[_flgs] = _value;
		PlayerSave.Save("pp:tf", PlayerInfo.Prop.TrainingFlgs); // 立即保存
	}

	public DateTime LastAddLoginJF; // 上次增加登录积分时间，默认是玩家初始时间(Now)

	public PlayerProp(){
		VIT             = 10; // 默认增加10点体力
		ModelChoice     = 2; // 玩家角色选择（默认选择玛玛）
		DailyQuestDate  = DateTime.Now; // 每日任务默认是现在
		// Flag capacities: 12 daily quests, 1024 achievements to match PlayerInfo.AchievementMax,
		// and 512 pet ids for HavedPet.
		DailyQuestGifted      = new PlayerFlags (12);
		AchievementGifted     = new PlayerFlags (1024);
		DailyQuestFinished    = new PlayerFlags (12);
		AchievementFinished   = new PlayerFlags (1024);
		HavedPet              = new PlayerFlags (512);
		buyGoodList           = new List<PlayerBuyGoodST> ();
		// Only model 2 gets an entry by default, and ModelChoice starts on it.
		charaList             = new Dictionary<int, CharacterProp>(){{2, new CharacterProp ()}}; // 默认会有个
		petList               = new Dictionary<Guid, PetSaveStruct>();
        TrainingFlgs          = new PlayerFlags(32); // 这个总长度要大于语练枚举数
		LastAddLoginJF        = DateTime.Now;
	}
}

public class CharacterProp {
	public int Level = 1;
	public int LevelLimit = 50;
	// Meta
	public float TotalPointUp;
	public float AddGoldUp;
	public float MagnetTimeUp;
	public float ColorStarUp;
	public float RushTimeUp;
	public float ZoomTimeUp;
	// 中间计算量，用完清零
	public float MagnetTimeUpMax;
	public float ZoomTimeUpMax;
	public float RushTimeUpMax;

	/// <summary>
	/// Zeroes the summed bonuses and the Max working values before they are rebuilt; Level,
	/// LevelLimit and ColorStarUp are left as they are.
	/// </summary>
	public void ClearWork(){
		TotalPointUp = 0f;
		AddGoldUp = 0f;
		MagnetTimeUp = 0f;
		ZoomTimeUp = 0f;
		RushTimeUp = 0f;
		MagnetTimeUpMax = 0f;
		ZoomTimeUpMax = 0f;
		RushTimeUpMax = 0f;
	}
}

// 排行榜数据结构
public class PlayerRankingData{
	public int usechara;
	public double data;
}

public class PlayerRankingsOne{
    public Dictionary<int, KVPair<string, PlayerRankingData>> RankingList = new Dictionary<int, KVPair<string, PlayerRankingData>>();
	public int MyRanking = -1; // -1表示没有收到上次的应答

	/// <summary>
	/// Returns null until a reply has set MyRanking; after that it returns the dictionary, which
	/// may be empty.
	/// </summary>
	public Dictionary<int, KVPair<string, PlayerRankingData>> RankList {
		get {
			if (MyRanking == -1) {
				return null;
			}else
				return RankingList;
		}
	}

	/// <summary>
	/// Any rank other than 0 or -1 is used as a key into RankingList, so a rank with no entry there
	/// throws KeyNotFoundException.
	/// </summary>
	public PlayerRankingData MyData {
		get {
			if (MyRanking == 0 || MyRanking == -1) {
				return null; // 如果是0表示没有排名，如果是-1表示没有得到返回
			}else
				return RankingList[MyRanking].Value;
		}
	}
}

public class PlayerRankings{
	public PlayerRankingsOne JiFen = new PlayerRankingsOne();
	public PlayerRankingsOne FlyDistance = new PlayerRankingsOne();
	public PlayerRankingsOne FlyPoint = new PlayerRankingsOne ();
}

public class PlayerRuntimeProp {
	public float StarCount;
	public int FlyRollCount;
	public float FlyDistance;
	public float FlyDistanceThisUpdate;
	public float FlyPoint;
	public int ReviveCount;
	public float OldHeightistFlyPoint; // 飞起高度记录，用于判断是否打破记录
	public float AddedGoldNumber;		// 	一次短期游戏获得的金币数量
	public bool IsNewRecord;
}

public class PlayerSetting {
	public bool IsGyroON;
	public bool IsMusicON = true;
}

public class PlayerAuth {
	public string Name = string.Empty;
	public string Account {
		get {
			string strAct,strCh;
			if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor) {
				strAct = SystemInfo.deviceUniqueIdentifier;
				strCh  = "DEBUG";
			}else{
				// 在平台上使用163帐号登录
				strAct = SDK163.isLogin && !String.IsNullOrEmpty(SDK163.uid) ? SDK163.uid : "<ACCOUNT_ERR>";
				strCh = "163";
			}
			return strAct + '@' + strCh;
		}
	}

	public string Channel { // 暂时没有用处....
		get {
			return PlayerInfo.ChannelID.ToString();
		}
	}

	public string Platform { // 平台简称, 如 Lin
		get {
			// Casts the RuntimePlatform value to the enum below; a value with no matching member
			// prints as its number.
			return ((PlatFormName)UnityEngine.Application.platform).ToString();
		}
	}
	
	/// <summary>
	/// Member values follow RuntimePlatform's numbering, so the cast above yields these short
	/// labels.
	/// </summary>
	private enum PlatFormName {
		OSXEdt = 0x00,
		OSX = 0x01,
		Win = 0x02,
		OSXWeb = 0x03,
		OSXDB = 0x04,
		WinWeb = 0x05,
		WinEdt = 0x07,
		IOS = 0x08,
		PS3 = 0x09,
		XBOX360 = 0x0A,
		And = 0x0B,
		NaCl = 0x0C,
		Lin = 0x0D,
		Flash = 0x0F,
		MetroX86 = 0x12,
		MetroX64 = 0x13,
		MetroARM = 0x14,
		WP8 = 0x15,
		BB = 0x16,
		Tizen = 0x17,
		PSP2 = 0x18,
		PS4 = 0x19,
		PSM = 0x1A,
		XboxOne = 0x1B,
		SamsungTV = 0x1C
	}
}
[System.Serializable]
public class PlayerOtherInfo{
	public PlayerOtherInfo(){}
	/// <summary>
	/// Initializers copy the statics at construction; later changes to PlayerInfo.Version or
	/// ChannelID do not reach an existing instance.
	/// </summary>
	public string Version = PlayerInfo.Version;
	public string Platform = PlayerInfo.Auth.Platform;
	public string UnitType = PlayerInfo.UnitType;
	public int Channel = PlayerInfo.ChannelID;
	public List<KVPair<int,int>> GoodsUseCount = new List<KVPair<int, int>>();
	public List<KVPair<int,int>> CharaUseCount = new List<KVPair<int, int>>();
	public List<KVPair<int,int>> PetUseCount = new List<KVPair<int, int>>();
	public List<KVPair<int,int>> QuestFinishCount = new List<KVPair<int, int>>();
	public List<KVPair<int,int>> QuestGiftCount = new List<KVPair<int,int>>();
	public int TotalGameCount;
	public double TotalGetGold;
	public double[] GetGoldFrom = new double[8];	// 使用范围请参照　PlayerGameTotalData.Type_**** ,其他类型抛出到Others
	public double TotalGetJewel;
	public double[] GetJewelFrom = new double[8];
	public double TotalGetVIT;
	public float FlyDistance_adv, FlyDistance_1st, FlyDistance_2nd, FlyDistance_3th;
	public int StartGameCount;
	public int ShareCount;
	public int PetMergeTime;
}

public class PlayerInfo{
	public PlayerInfo(){}

	public static float Quan_Distance = 60f; // 狗按P键瞬移的距离

	public static float everyTaitou = -1.485f; // 头部摇摆角度(没用了，但保留，代码中有关联)

	public static float Defaultaddspeed = 30f;
	
	public static int AchievementMax = 1024;
    public static int QuestMax = 3;
    public static int MaxPet = 30;

	public static bool IsStart = false;
	public static bool IsDie = false;
	public static bool IsDieFly = false;
    /// <summary>
    /// True only between IsStart being set and IsDie being set.
    /// </summary>
    public static bool IsNormal{get{return IsStart && !IsDie;}}
    /// <summary>
    /// Setting false restores a timeScale of 1, not whatever scale was in use before the pause.
    /// </summary>
    public static bool IsPause{get{return Time.timeScale == 0;}set{Time.timeScale = value?0:1;}}

	public static PlayerProp Prop = new PlayerProp();
    static CharacterProp characache;
    static int characachemodel = -1;
    public static CharacterProp CharProp {
        get{
            // On menus there is no PlayerController, so the chosen model's saved entry is used
            // directly; a ModelChoice with no entry throws, and the constructor only adds model 2.
            if (Player == null) return Prop.charaList[Prop.ModelChoice]; // 如果是主界面

            CharacterProp clp;
            // A saved entry for the live model always wins over the built cache.
            if (!Prop.charaList.TryGetValue(Player.ModelID, out clp)) {
                // Rebuilds only when the model differs from the last build; ReSet sets
                // characachemodel to -1, forcing a rebuild in the next run.
                if (characachemodel != Player.ModelID) { // 如果还在这个类型里面，则直接返回
                    characachemodel = Player.ModelID;
                    characache = new CharacterProp();
                    // Starts from zeroed working values, then level, pet and buff bonuses are
                    // added through ref, so each Set call may change or replace characache.
                    characache.ClearWork();
                    // meta属性
                    PlayerInterface.SetLevelProp(Player.ModelID, 1, ref characache);
                    // 宠物
                    PlayerInterface.SetPetCharProp(Player.petctrl.PetArray, ref characache);
                    PlayerInterface.SetPetProp(Player.petctrl.PetArray);
                    // Buff
                    PlayerInterface.SetBuffProp(ref characache);
                }
                clp = characache;
            }
            return clp;
        }
        // Assigning stores into charaList, which adds an entry if needed; that entry then takes
        // precedence over the cache on later reads.
        set{if (Player == null) Prop.charaList[Prop.ModelChoice] = value; else Prop.charaList[Player.ModelID] = value;}
    }

	public static PlayerRuntimeProp Runtime = new PlayerRuntimeProp();
	public static PlayerSetting     Setting = new PlayerSetting();
	public static PlayerAuth 		Auth    = new PlayerAuth();
	public static PlayerRankings    RankingLists = new PlayerRankings();

	public static bool PlayerLoaded = false; // 标示从数据库中读取到数据(至少是尝试过)

    public static PlayerController Player = null; // 现在player和Runtime一起在链表中动态指向玩家角色(PlayerInfo.Player != null 可以入手)

    public static void ReSet(){ // 可重设为非游戏状态
        // Only IsStart and IsDie are reset here; IsDieFly keeps its value.
        IsStart = false; IsDie = false; Runtime = new PlayerRuntimeProp();
        characachemodel = -1; characache = null; // 属性缓冲
    }

	public static string Version = "v0.1.4";
	public static string UnitType = "UNKNOW";

	// 相关配置策划需求..............
	#region ConfigAdded
	public static int ChannelID = 1; // 渠道ID，默认为1
	public static PlayerOtherInfo   OtherInfo = new PlayerOtherInfo(); // after Version, UnitType and ChannelID, which it copies
	public static bool IsMale { // 是男人吗？
		// Dereferences Player, so it can be read only while a PlayerController is set; models 1
		// and 2 count as male.
		get{return Player.ModelID == 1 || Player.ModelID == 2;} // 1是帅克自然，2是帅克黑暗(为什么人家没有名字啊～)
	}
	public static bool isDebug = false; // 调试信息开关
	#endregion
}
