/// <summary>
/// Three states with OFF as the default zero, then ON and BOM_ATTACK.
/// </summary>
public enum GRIGI_State
{
	OFF,
	ON,
	BOM_ATTACK
}
