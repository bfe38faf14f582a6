/// <summary>
/// Two outcomes: None as the default zero and Result_SUCCESS as 1.
/// </summary>
public enum MakingResult
{
	None,
	Result_SUCCESS
}
