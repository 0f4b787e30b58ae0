/// <summary>
/// Values of a pet Animator's STATUS parameter: 1 in the menu, 2 on a pet card.
/// </summary>
public enum PetAnimEnums {
	ResultWalk = 3,	// 结算画面
}
