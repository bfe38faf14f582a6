/// <summary>
/// Reinforce result states; NONE aliases RF_NORMAL, both 0, so the two compare equal.
/// </summary>
public enum SwordReinforceState
{
	RF_NORMAL,
	NONE = RF_NORMAL,
	Progress,
	RF_TRUE,
	RF_FALSE
}
