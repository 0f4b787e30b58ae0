public class GiftData {
	/// <summary>
	/// Buff ids passed as int (keys of Buff.BuffConfig, but for 3013, which no buff has).
	/// </summary>
	public static class Gift_Type {
		public const int 星NUM1 = 1;			// 磁铁
		public const int 星NUM2 = 2;			// 护盾
		public const int 星NUM3 = 3;			// 得分翻倍
		public const int 星NUM5 = 5;			// 变大
		public const int 技能冷却 = 2103;
		public const int 冲刺3001 = 3001;
		public const int 原地复活3003 = 3003;
		public const int 小马达下降3013 = 3013;
		public const int 反向9003 = 9003;
	}
}
