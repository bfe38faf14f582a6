/// <summary>
/// Two states where ON is the default zero value and OFF is 1.
/// </summary>
public enum InAppExpendState_3
{
	ON,
	OFF
}
