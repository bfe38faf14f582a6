/// <summary>
/// Holds one family's index and level as two plain public fields.
/// </summary>
public class FamilyMng
{
	public int f_idx;
	public int f_level;
}
