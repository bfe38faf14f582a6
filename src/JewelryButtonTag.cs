/// <summary>
/// JewelryButtonMng.OnClick switches on these fifteen tags; None and JewelryAddHoleMkNo do nothing
/// there.
/// </summary>
public enum JewelryButtonTag
{
	None,
	JewelryAddHole,
	JewelryAddHoleDia,
	JewelryAddHoleMkNo,
	JewelryComniNotic,
	JewelryFreeRefresh,
	JewelrySelect,
	JewelryStonRefresh,
	JewelryVacateNoSlot,
	SlotAllOpen,
	SwordJewelryVacate,
	SwordJewelryVacateSelectSlot,
	SwordJewelryWearing,
	JewelryPurchase,
	InvenExpend
}
