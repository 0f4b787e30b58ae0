public class AnimatorControl {
	/// <summary>
	/// Values of the player Animator's STATUS parameter, passed as int: 0 start, 1-3 flying poses,
	/// 4 navigation, 5 high flight, 31/32 the countdown.
	/// </summary>
	public static class AnimationStatus {
		public const int Result = 6;	// 结算画面
	}
}
