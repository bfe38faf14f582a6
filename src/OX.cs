/// <summary>
/// Two-value answer where No is the default zero and Ok is 1.
/// </summary>
public enum OX
{
	No,
	Ok
}
