public enum CostumeTag
{
	None,
	TapArrowBuySelect,
	TapArrowMaking,
	TapArrowAbility,
	ChoAbilityNewReNoti,
	ChoAbilityNewReNotiLvZero,
	ChoCostumeSelectUse,
	ChoAbilityLockCheck,
	HideOn,
	HideOff,
	CostumeMaking
}
