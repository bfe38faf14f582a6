/// <summary>
/// Outline color choice: None as the default zero, otherwise Red as 1.
/// </summary>
public enum OutLineColor
{
	None,
	Red
}
