// 자주 쓰는 이름 (ToString 으로 씀)
public class CommonData
{
	/// <summary>
	/// These names are used through ToString, so renaming a member changes the text it produces.
	/// </summary>
	public enum ECC
	{
		design,
		item,
		userData0,
		ms_,
		orichalcone_,
		ancient_big_size,
		userData11,
		meter,
		popup_story_toon,
		popup_story_choice_view,
		main3_03,
		jewelry_,
		day_dg_item_,
		Lv,
		rebirth_screen,
		day,
		clear_level,
		main,
		stay,
		basicgame,
		userData1,
		hp_monster_,
		P_idle
	}
}
