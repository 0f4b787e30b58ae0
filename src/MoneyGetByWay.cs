/// <summary>
/// Where gold or diamonds came from: an index into PlayerOtherInfo.GetGoldFrom/GetJewelFrom (8
/// slots).
/// </summary>
public enum MoneyGetByWay {
	game = 0,
	shop = 1,
	pay = 2,
	quest = 3,
	ach = 4,
	pet = 5,
	debug = 6,
}
