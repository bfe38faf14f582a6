/// <summary>
/// Four text color states, from Original as the default zero to LevelUp as 3.
/// </summary>
public enum RebirthTextColor
{
	Original,
	NotHave,
	Sell,
	LevelUp
}
