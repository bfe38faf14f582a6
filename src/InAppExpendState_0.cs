/// <summary>
/// Single member OFF fixed at 1, so the default zero has no name.
/// </summary>
public enum InAppExpendState_0
{
	OFF = 1
}
