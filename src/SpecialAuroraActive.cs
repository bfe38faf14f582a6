/// <summary>
/// NONE is zero; ACTIVE1 to ACTIVE4 take the values 1 to 4.
/// </summary>
public enum SpecialAuroraActive
{
	NONE,
	ACTIVE1,
	ACTIVE2,
	ACTIVE3,
	ACTIVE4
}
