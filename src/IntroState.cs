/// <summary>
/// Its only member is NewJewelryListSender, fixed at the value 8.
/// </summary>
public enum IntroState
{
	NewJewelryListSender = 8
}
