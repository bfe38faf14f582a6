/// <summary>
/// Marks whether a costume ability is in use; the default value is NoUse.
/// </summary>
public enum CostumeMethodType
{
	NoUse,
	Use
}
