/// <summary>
/// Costume tabs, numbered 0 to 3, in the same order nowSelectTap uses.
/// </summary>
public enum CostumeSelectTapType
{
	Head,
	Armor,
	Gloves,
	Shoes
}
