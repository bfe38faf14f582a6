/// <summary>
/// Costume use popup index; its one member, Use, equals 1.
/// </summary>
public enum CostumeUsePopUpIndex
{
	Use = 1
}
