/*
 * A lazily created shared instance answers lookups about relics by index: whether one can evolve,
 * which levels play a level-up animation, and which effect sprite an evolution level uses.
 */
using UnityEngine;

public class Relice
{
	/// <summary>
	/// Implicit members continue from the previous value: PocketMonster_18 to 20 are 17 to 19, and
	/// Angel_8 is 27.
	/// </summary>
	public enum ReliceTag { PocketMonster_1 = 0, PocketMonster_3 = 2, PocketMonster_4 = 3, PocketMonster_8 = 7, PocketMonster_11 = 10, PocketMonster_17 = 16, PocketMonster_18, PocketMonster_19, PocketMonster_20, Angel_7 = 26, Angel_8 }
	static Relice _relice;
	
	public Relice ()
	{	
	}
	
	public static Relice getInstance ()
	{
		if(_relice == null)
		{
			_relice = new Relice();	
		}
		
		return _relice;
	}
	
	/// <summary>
	/// Shifts the zero-based index to one-based, so only indexes 3 and 7 return false.
	/// </summary>
	public bool BoolEvolution(int rIdx)
	{
		rIdx += 1;
		
		bool ret = false;
		
		switch( rIdx)
		{
		case 4:
		case 8:
			ret = false;
			break;
			
		default:
			ret = true;
			break;
		}

		return ret;
	}
	
	#region 진화유물 에니메이션 함수
	
	public bool ReliceLevelUpType(int rLv)
	{
		switch( rLv)
		{		
		case 14: case 17: case 10:
			return true;
		}
		
		return false;
	}
	
	public string EvolutionEffectBgName(int relicslv)
	{
		switch( relicslv)
		{
		case 11: // 39.강화의아이템케이스  유물로 전용 
			return "rating_attack_eff_8";
		case 12: // 40.전투의아이템케이스
			return "rating_attack_eff_9";
		case 13: // 44.공속제로깡통
			return "rating_attack_eff_13";
		case 14: // 45.마나제로깡통
			return "rating_attack_eff_12";
		case 15: // 47.도개장치고양이
			return "rating_attack_eff_11";
		case 16: // 48.변환장치고양이
			return "boss_e_3";
		case 17: // 49.터보장치고양이
			return "boss_e_0";
			
		case 18: 
			return "boss_e_2";
		case 19: 
			return "boss_e_1";
		case 20: 
			return "boss_e_4";
		}
		
		// Levels outside 11 to 20 get the literal text "No".
		return "No";
	}
	#endregion
}
