/// <summary>
/// A two-state click flag. OFF comes first, so the default value is OFF.
/// </summary>
public enum ClickState
{
	OFF,
	ON
}
