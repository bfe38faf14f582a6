/// <summary>
/// Six values, Defalt through None, numbered 0 to 5 in order.
/// </summary>
public enum BK_Tag
{
	Defalt,
	X2,
	X3,
	X4,
	X5,
	None
}
