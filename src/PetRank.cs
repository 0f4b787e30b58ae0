/// <summary>
/// Pet ranks as PetConfig keeps them: the tens digit is the tier (星 0, 月 1, 日 2, 神 3), the
/// ones digit the stars.
/// </summary>
public enum PetRank {
	星1 = 1,
	月1 = 11,
	日1 = 21,
	神1 = 31,
}
