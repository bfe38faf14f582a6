/// <summary>
/// Six button tags numbered 0 to 5, with None as the default.
/// </summary>
public enum RebirthButtonTag
{
	None,
	MaxLevel,
	RebirthLevelUp,
	RebirthSell,
	EvolutionLevelUpNoti,
	EvolutionLevelUp
}
