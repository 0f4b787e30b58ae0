public enum AchievementStatus {
	未开启,
	未完成,
	已完成,
	已领取,
}

public enum AchievementType {
	成就,
	任务,
}

/// <summary>
/// Ids of the special-event achievements in AchievementMain.
/// </summary>
public enum AchvType {
	GetSmallType = 14,				// 累计吃到100个侏儒蘑菇
	Level_ColorStarAddTypeId2 = 15,	// 用孱弱小编累计吃到500个彩星
	Level_EatMagnet2Type = 21,		// 累计用磁铁吸21111个金币
	GetSheildType = 22,				// 累计在游戏中吃到200个环保安全帽
}

/// <summary>
/// Event ids passed as int: 4 is achievement 4 in AchievementMain, 8 is quest 8 in QuestMain.
/// </summary>
public static class Achievement_AchType {
	public const int 购买次数 = 4;			// 从商店获得一枚任意道具
	public const int 飞行游戏最多次数 = 8;	// 累计完成三次飞行
}
