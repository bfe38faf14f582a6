/// <summary>
/// Twelve button kinds; NONE is 0, the default of an unset field.
/// </summary>
public enum BTN
{
	NONE,
	fmy_ticket_b,
	fmy_ticket_p,
	MatBox_c,
	MatBox_b,
	MatBox_a,
	MatBox_s,
	MatBox_ss,
	DiaBox,
	JewelryBox,
	Select,
	ExpendSelect
}
