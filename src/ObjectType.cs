/// <summary>
/// Eight object kinds numbered 0 to 7 in declaration order, starting with PetList.
/// </summary>
public enum ObjectType
{
	PetList,
	IngamePet,
	ChrtList,
	IngameChrt,
	TchList,
	InGameTch,
	InGameCost,
	CostList
}
