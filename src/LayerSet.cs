/// <summary>
/// Layer numbers. 5 is the UI, 8 the obstacles, 9 the gifts, 11 the player model, 16 the pets.
/// </summary>
public enum LayerSet {
	Player_Center2 = 10,	// the player's centre collider that fans push
}
