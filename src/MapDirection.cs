/// <summary>
/// The four sides of a map tile; Map.Random_Direction counts on the values 0 to 3.
/// </summary>
public enum MapDirection {
	Up = 0,
	Right = 1,
	Down = 2,
	Left = 3,
}
