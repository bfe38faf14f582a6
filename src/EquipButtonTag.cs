/// <summary>
/// Equipment button actions. The screens set None wherever no action should be armed, such as at
/// max level.
/// </summary>
public enum EquipButtonTag
{
	None,
	InventoryEverlastingDgSword,
	SkillEvolutionUp,
	InvenroryItemLvUp,
	SkillKangTaEvoLevelUp,
	InventoryEverlastingUp,
	EquipLevelUp,
	PetSizeUp,
	PlusDamageUp,
	InventoryFamilyLvUp,
	InvenroryEquip,
	InvenroryItem,
	InvenroryFamily,
	InventoryEverlasting,
	InventoryRelic
}
