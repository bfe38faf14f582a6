/*
 * Each family member hits the current monster once every f_atk_f_spd seconds with the damage last
 * given to ThrowAttackDamage. A hit is skipped while the game is paused, a popup is open, or the
 * monster is moving or dead. Indices 10 and 11 trigger extra actions after each hit.
 */
using UnityEngine;
using ScottGarland;

// 필드에 배치된 가족 한 명의 공격 (f_atk_f_spd 초마다 몬스터 공격)
public class aFamilyAttackMng : MonoBehaviour
{
	[SerializeField]
	private UISprite spr_chrt;
	[SerializeField]
	private UISprite spr_throw;

	public int f_atk_f_use;
	public int f_atk_f_idx;
	public int f_atk_f_level;
	public int f_atk_f_p_level;
	public float f_atk_f_spd;
	public string atk_string;
	public string atk_throw_name;
	public string atk_end_name;

	private BigInteger atk_damage = 0;
	private float atk_time = 0;

	public void ThrowAttackDamage(BigInteger dmg)
	{
		atk_damage = dmg;
		atk_time = 0;
	}

	void Update()
	{
		// A zero speed or zero damage turns attacking off.
		if (f_atk_f_spd <= 0 || atk_damage <= 0)
			return;

		atk_time += Time.deltaTime;
		if (atk_time < f_atk_f_spd)
			return;
		// The timer also resets when a hit is skipped, so the next attempt waits a full interval.
		atk_time = 0;

		GameManager gm = GameManager.gm;
		if (gm.nowPopup || gm.ActionPauseCheck() || gm.now_MonsterObjMng == null)
			return;
		if (gm.now_MonsterObjMng.moveState || gm.now_MonsterObjMng.enemy_hp < 0)
			return;

		spr_chrt.spriteName = atk_string;
		spr_throw.spriteName = atk_throw_name;
		gm.MonsterAttackDamage(atk_damage, "family", false);
		spr_throw.spriteName = atk_end_name;

		if (f_atk_f_idx == 10)
			aFamilyDatabase.Active_IDX_10();
		else if (f_atk_f_idx == 11)
			aFamilyDatabase.Active_IDX_11();
	}
}
