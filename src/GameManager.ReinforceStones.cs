/*
 * Resolves one sword reinforcement attempt and keeps the potion, stone and high-stone toggles,
 * their counters and labels in step with values stored in userData0. It also ends timed attack
 * items and computes skill damage. SwordReinforceCorutin reads the sDM flags that
 * SwordPotionPlusPercentCheck and SwordStonePlusPercentCheck set, consumes the matching items,
 * rolls against the current success percent and writes the new level back to userData0 slot 0.
 * Slot 6 holds the stone mode (0 off, 1 normal stone, 2 high stone), shared by the stone toggle,
 * MainStonSpriteCount and the attempt through sDM. Two expend values in EncryptedPlayerPrefs can
 * add an extra level on success and accumulate a bonus percent. SkillDamage builds a BigInteger
 * damage for skills 0 and 2 from sword damage, buffs, jewelry, dungeon modifiers and family
 * bonuses.
 */
using System;
using LitJson;
using ScottGarland;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Runs one attempt charged with levelupmoney. rf_state moves to Progress, then to RF_TRUE or
	/// RF_FALSE, and returns to NONE through a delayed Invoke, so other code can read it during the
	/// attempt. While NowFiver is set, no potion or stone is consumed.
	/// </summary>
	public void SwordReinforceCorutin(long levelupmoney)
	{
		LvJump10BoolReward = false;
		rf_state = SwordReinforceState.Progress;
		bool flag = false;
		// The cost table is read by index: [0] potions, [1] normal stones, [2] high stones,
		// matching the slots used in the PSD_Counsume calls below.
		int[] array = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton();
		float num = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
		// Random.value lies in [0,1], so the roll lies in [0,100]; with a 40 percent chance, a
		// roll of 25.3 succeeds and a roll of 40.0 or higher fails.
		float num2 = UnityEngine.Random.value * 100f;
		upgradeResultBg.spriteName = "review_reward_bg_white";
		upgradeResultBg.alpha = 0f;
		upgradeResultTxt[0].text = string.Empty;
		upgradeResulTweenObject.EnableStart();
		upgradeResultBgTweenObject.EnableStart();
		CalculationMoneySave(levelupmoney.ToString(), -1);
		if (sDM.PotionOnOff && !GameDatabase.GetInstance().NowFiver)
		{
			// The potion is charged before the roll, so it is spent whether or not the attempt
			// succeeds.
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(array[0], 0, 0, 0);
		}
		if (!GameDatabase.GetInstance().NowFiver)
		{
			// Only one stone kind is used per attempt, checked in this order. flag records that a
			// stone was in play, so a failure can feed the expend2 bonus. The High2 branch sets
			// flag without a PSD_Counsume call.
			if (sDM.StoneOnOff)
			{
				flag = true;
				GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, array[1], 0, 0);
			}
			else if (sDM.High1StonOff)
			{
				flag = true;
				GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, 0, array[2]);
			}
			else if (sDM.High2StonOff)
			{
				flag = true;
			}
		}
		// Slot 0 of userData0 holds the sword level as a string; int.Parse throws if it is not
		// numeric.
		int num3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		if (num2 < num)
		{
			GameDatabase.GetInstance().gInfoValue.mi_sword_limit++;
			SwordReinforce_google_Achievement();
			num3++;
			// Activates only the first inactive explosion effect, one per success; if all are
			// already active, none is added.
			if (sword_upgrad_expl_root.activeSelf)
			{
				for (int i = 0; i < sword_upgrad_expl.Length; i++)
				{
					if (!sword_upgrad_expl[i].activeSelf)
					{
						NGUITools.SetActive(sword_upgrad_expl[i], true);
						break;
					}
				}
			}
			srIn.on_swordLv = num3;
			rf_state = SwordReinforceState.RF_TRUE;
			GameDatabase.GetInstance().DictionarySetData("userData0", 0, num3.ToString());
			// With expend1 on, SwordReinforceSuccess is held back to the expend1 block below,
			// which runs it after adding the bonus level.
			if (ia_expend1 != InAppExpendState_1.ON)
			{
				SwordReinforceSuccess();
			}
			if (!GameDatabase.GetInstance().NowFiver)
			{
				NGUITools.SetActive(result_share, true);
			}
			else
			{
				NGUITools.SetActive(result_share, false);
			}
			NGUITools.SetActive(upgradeResultEff.gameObject, true);
		}
		else
		{
			rf_state = SwordReinforceState.RF_FALSE;
			// A failure lowers the level by one only outside NowFiver, and the lowered value is
			// saved only when no potion was used. For example, level 30 that fails becomes 29 with
			// the potion off and stays 30 in storage with the potion on.
			if (!GameDatabase.GetInstance().NowFiver)
			{
				num3--;
				if (!sDM.PotionOnOff)
				{
					GameDatabase.GetInstance().DictionarySetData("userData0", 0, num3.ToString());
				}
			}
			NGUITools.SetActive(result_share, false);
		}
		if (!obj_upgradeResultPop.activeSelf)
		{
			POPUP_OPEN(obj_upgradeResultPop);
		}
		if (ia_expend1 == InAppExpendState_1.ON)
		{
			// The expend1 counter drops by one on every attempt under expend1, success or not. At
			// zero or below, InAppExpendActiveEnd(1) runs, and on days 1, 3 or 4 quest "6" is
			// advanced.
			int num4 = GameDatabase.GetInstance().CurrentDay();
			int @int = EncryptedPlayerPrefs.GetInt("userData21_expend_value1");
			EncryptedPlayerPrefs.SetInt("userData21_expend_value1", @int - 1);
			int int2 = EncryptedPlayerPrefs.GetInt("userData21_expend_value1");
			Expend1SetState(int2);
			if (int2 <= 0)
			{
				InAppExpendActiveEnd(1);
				if (num4 == 1 || num4 == 3 || num4 == 4)
				{
					ToDayQuestClass.SetValueQuest("6");
				}
			}
			if (rf_state == SwordReinforceState.RF_TRUE)
			{
				// Re-reads the level just saved by the success branch and adds one more while it
				// is below 260, so a success under expend1 yields two levels. LvJump10BoolReward
				// is set when the new level ends in 2: 11 becomes 12, and 12 % 10 == 2.
				int num5 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
				if (num5 < 260)
				{
					GameDatabase.GetInstance().DictionarySetData("userData0", 0, (num5 + 1).ToString());
				}
				if ((num5 + 1) % 10 == 2)
				{
					LvJump10BoolReward = true;
				}
				SwordReinforceSuccess();
				InAppExpendActiveEnd(1);
				if (num4 == 1 || num4 == 3 || num4 == 4)
				{
					ToDayQuestClass.SetValueQuest("6");
				}
			}
		}
		if (rf_state == SwordReinforceState.RF_TRUE)
		{
			upgradeResultTxt[0].color = swordResult_TxtColor[0];
			upgradeResultTxt[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[355];
			upgradeResultBg.spriteName = "review_reward_bg";
			// expend_value2 is the bonus built up by failed stone attempts. A success with a
			// positive bonus ends expend2 when it is on, or hides its indicators otherwise. The
			// value is reset to 0 below only when expend2 is on.
			float @float = EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
			if (@float > 0f)
			{
				int num6 = GameDatabase.GetInstance().CurrentDay();
				if (ia_expend2 == InAppExpendState_2.ON)
				{
					InAppExpendActiveEnd(2);
					if (num6 == 5 || num6 == 6)
					{
						ToDayQuestClass.SetValueQuest("6");
					}
				}
				else
				{
					if (object_expend_mainActive[2].activeSelf)
					{
						NGUITools.SetActive(object_expend_mainActive[2], false);
					}
					if (object_expend_resultActive[2].activeSelf)
					{
						NGUITools.SetActive(object_expend_resultActive[2], false);
					}
				}
			}
			if (ia_expend2 == InAppExpendState_2.ON)
			{
				EncryptedPlayerPrefs.SetFloat("userData21_expend_value2", 0f);
			}
		}
		else
		{
			upgradeResultTxt[0].color = swordResult_TxtColor[1];
			upgradeResultTxt[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[354];
			upgradeResultBg.spriteName = "review_reward_bg_gray";
			// A failed attempt that used a stone, with expend2 on, adds a tenth of that stone's
			// percent-up to the stored bonus, checked as High1, then High2, then normal stone. For
			// example, a percent-up of 5 adds 0.5, and the labels then show "+0.50%".
			if (flag)
			{
				if (ia_expend2 == InAppExpendState_2.ON)
				{
					float num7 = EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
					if (sDM.High1StonOff)
					{
						num7 += GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h1ston") * 0.1f;
					}
					else if (sDM.High2StonOff)
					{
						num7 += GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h2ston") * 0.1f;
					}
					else if (sDM.StoneOnOff)
					{
						num7 += GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston") * 0.1f;
					}
					EncryptedPlayerPrefs.SetFloat("userData21_expend_value2", num7);
				}
				else
				{
					if (object_expend_mainActive[2].activeSelf)
					{
						NGUITools.SetActive(object_expend_mainActive[2], false);
					}
					if (object_expend_resultActive[2].activeSelf)
					{
						NGUITools.SetActive(object_expend_resultActive[2], false);
					}
				}
			}
		}
		// Both expend2 labels show the stored bonus with two decimals, whatever the outcome.
		float float2 = EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
		StringBuilderRemove();
		label_main_expend2.text = sb.Append("+").Append(float2.ToString("N2")).Append("%")
			.ToString();
		StringBuilderRemove();
		label_result_expend2.text = sb.Append("+").Append(float2.ToString("N2")).Append("%")
			.ToString();
		string text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[223];
		StringBuilderRemove();
		// SwordReinforcePercent is queried again after the level change, so the displayed chance
		// matches the next attempt.
		label_SwordView[3].text = sb.Append(text).Append(GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent().ToString("N2"))
			.Append("%")
			.ToString();
		label_SwordView[3].applyGradient = false;
		// The level is read back from the store rather than from num3, so a potion-protected
		// failure still shows the unchanged sword. vector3_Sword is indexed by level and needs an
		// entry for every reachable level.
		int num8 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		string text2 = GameDatabase.GetInstance().SwordImage(num8);
		sprite_sword[0].spriteName = text2;
		sprite_sword[0].transform.localPosition = vector3_Sword[num8];
		upgradeResultSword.spriteName = text2;
		upgradeResultSword.transform.localPosition = vector3_Sword[num8];
		SwordAtlasChange(num8);
		srIn.OnEnableStart();
		// The reset to NONE is delayed by Time.timeScale * 0.1, as passed to Invoke.
		Invoke("SwordReinStateNone", Time.timeScale * 0.1f);
	}

	/// <summary>
	/// Called through Invoke from SwordReinforceCorutin to end the attempt's state.
	/// </summary>
	private void SwordReinStateNone()
	{
		rf_state = SwordReinforceState.NONE;
	}

	public void MakingTapJewelryOpenClose()
	{
		making_popup.mm_init.MakingListStart();
	}

	/// <summary>
	/// Applies the chosen making material. It clears the highlighted icon, remembers when material
	/// 4 was chosen, resets the selection and rebuilds the list before closing the expend popup.
	/// mckUse is set before MakingFirstUseOff runs, so the flag is cleared in the same call.
	/// </summary>
	public void MakingTapConsumeUse()
	{
		if (making_popup.mm_init.sprite_NowIconLine != null)
		{
			making_popup.mm_init.sprite_NowIconLine.spriteName = "No";
		}
		if (making_popup.mm_init.now_mMaterialNum == 4)
		{
			mckUse = true;
		}
		NGUITools.SetActive(making_popup.mm_init.InAppExpendItemBtnParent, false);
		making_popup.mm_init.now_mMaterialNum = 0;
		making_popup.mm_init.now_mMaterialStr = string.Empty;
		making_popup.mm_init.MakingListStart();
		MakingFirstUseOff();
		POPUP_CLOSE(popup_ExpendStart, 0);
	}

	/// <summary>
	/// Writes 0 to "userData21_expend3" once per set mckUse and then drops mckUse, so repeated
	/// calls write only once.
	/// </summary>
	private void MakingFirstUseOff()
	{
		if (mckUse)
		{
			EncryptedPlayerPrefs.SetInt("userData21_expend3", 0);
			mckUse = false;
		}
	}

	/// <summary>
	/// Mirrors the remaining expend1 count onto the main and result screens.
	/// </summary>
	private void Expend1SetState(int result_10bombs)
	{
		label_main_expend1.text = result_10bombs.ToString();
		label_result_expend1.text = result_10bombs.ToString();
	}

	/// <summary>
	/// Maintains the potion toggle in userData0 slot 11 (0 or 1) against the potion count in slot
	/// 3. "refresh" and any unmatched type only re-apply the stored state; the button case flips
	/// it.
	/// </summary>
	public void SwordPotionPlusPercentCheck(string type)
	{
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
		int num2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 11));
		int num3 = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton()[0];
		switch (type)
		{
		case "refresh":
			break;
		case "Button-potion-reinforce-lvpercent":
			// The flip is written first. With enough potions, the inner branch writes the same
			// value again, so the net effect is a flip; with too few potions, the toggle is forced
			// to 0. checkPotionInit only records that this has happened once.
			if (num2 == 0)
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 11, "1");
			}
			else
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 11, "0");
			}
			if (num >= num3)
			{
				if (checkPotionInit)
				{
					if (num2 == 0)
					{
						GameDatabase.GetInstance().DictionarySetData("userData0", 11, "1");
					}
					else
					{
						GameDatabase.GetInstance().DictionarySetData("userData0", 11, "0");
					}
				}
				else
				{
					checkPotionInit = true;
				}
			}
			else
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 11, "0");
			}
			break;
		}
		int num4 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 11));
		// The potion counts as on only with both the stored flag and enough potions, so a stored 1
		// with too few potions still shows OFF and leaves sDM.PotionOnOff false.
		if (num >= num3 && num4 == 1)
		{
			sDM.PotionOnOff = true;
			lab_potionOnOff.text = "ON,";
			NGUITools.SetActive(ItemButtonEffect[2], true);
		}
		else
		{
			sDM.PotionOnOff = false;
			lab_potionOnOff.text = "OFF,";
			NGUITools.SetActive(ItemButtonEffect[2], false);
		}
		StringBuilderRemove();
		label_SwordView[13].text = sb.Append("x").Append(num3).ToString();
		MoneyViewRefresh("potion", false);
	}

	public void SwordHigh1StonOnOff()
	{
		SwordStonePlusPercentCheck("High1Ston");
	}

	/// <summary>
	/// Maps a stone mode to its percent-up: 1 is normal, 2 is High1 and 3 is High2; any other value
	/// returns 10.
	/// </summary>
	public float StonPercent(int onoff)
	{
		float result = 10f;
		if (onoff == 1)
		{
			result = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston");
		}
		else if (onoff == 2)
		{
			result = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h1ston");
		}
		else if (onoff == 3)
		{
			result = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h2ston");
		}
		return result;
	}

	/// <summary>
	/// Grays the High1 stone icon when the owned high stones are below the per-attempt cost.
	/// </summary>
	public void HighStonButtonRef()
	{
		int[] array = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton();
		int num = GameDatabase.GetInstance().gInfoValue.HighStonAll();
		if (num < array[2])
		{
			spr_onoff_h1ston_icon.spriteName = "high_ston_big_size_gray";
		}
		else
		{
			spr_onoff_h1ston_icon.spriteName = "high_ston_big_size";
		}
	}

	/// <summary>
	/// Updates the stone mode in slot 6 and the stone labels, effects and sDM flags for the given
	/// button type. num starts as the stone count from slot 4 and num2 as the stored mode. While
	/// NowFiver is set and the mode is off, it returns at once and changes nothing.
	/// </summary>
	public void SwordStonePlusPercentCheck(string type)
	{
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
		int num2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
		if (GameDatabase.GetInstance().NowFiver && num2 == 0)
		{
			return;
		}
		int[] array = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton();
		int num3 = array[1];
		HighStonButtonRef();
		// The icon is reset to the normal stone before the type is handled, and the high-stone
		// branches set it back. An early return in "High1Ston" leaves it as the normal stone.
		spr_StonButtonIcon.spriteName = "Quest_3";
		spr_StonButtonIcon.MakePixelPerfect();
		string text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[223];
		string text2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];
		string text3 = string.Empty;
		switch (type)
		{
		// Downgrades a stored mode the player can no longer pay for, normal to off and high to
		// normal, before applying it. This case returns by itself and skips the shared code after
		// the switch.
		case "refresh":
			if (num2 == 1)
			{
				num = GameDatabase.GetInstance().gInfoValue.StonAll();
				if (num < array[1])
				{
					num2 = 0;
				}
				else
				{
					num2 = 1;
				}
			}
			else if (num2 == 2)
			{
				num = GameDatabase.GetInstance().gInfoValue.HighStonAll();
				if (num < array[2])
				{
					num2 = 1;
				}
				else
				{
					num2 = 2;
				}
			}
			// num7 becomes the percent-up shown in label_etc[5] after the branches; it stays 0
			// only when mode 2 falls back and normal stones are also short.
			float result = 1f;
			float num6 = 10f;
			float num7 = 0f;
			if (num2 == 0)
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
				sDM.StoneOnOff = false;
				lab_stonOnOff.text = "OFF,";
				StringBuilderRemove();
				label_SwordView[14].text = sb.Append("x").Append(array[1]).ToString();
				NGUITools.SetActive(ItemButtonEffect[0], false);
				sDM.High1StonOff = false;
				NGUITools.SetActive(ItemButtonEffect[5], false);
				StringBuilderRemove();
				high1StonOnOff.text = sb.Append("OFF,x").Append(array[2]).ToString();
				num7 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston");
			}
			else if (num2 == 1)
			{
				// Checks the stored count in slot 4 rather than StonAll. With too few stones the
				// flags turn off, but slot 6 keeps its value.
				num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				if (num < array[1])
				{
					sDM.StoneOnOff = false;
					lab_stonOnOff.text = "OFF,";
					NGUITools.SetActive(ItemButtonEffect[0], false);
				}
				else
				{
					GameDatabase.GetInstance().DictionarySetData("userData0", 6, "1");
					sDM.StoneOnOff = true;
					lab_stonOnOff.text = "ON,";
					NGUITools.SetActive(ItemButtonEffect[0], true);
					StringBuilderRemove();
					high1StonOnOff.text = sb.Append("ON,x").Append(array[2]).ToString();
				}
				StringBuilderRemove();
				label_SwordView[14].text = sb.Append("x").Append(array[1]).ToString();
				num7 = StonPercent(1);
				string txtFileData = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];
				StringBuilderRemove();
				label_etc[5].text = sb.Append(txtFileData).Append("+").Append(num7.ToString("N2"))
					.Append("%")
					.ToString();
				num6 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston");
				StringBuilderRemove();
				text3 = sb.Append("(+ ").Append(num6.ToString("N2")).Append("%")
					.Append(text2)
					.Append(")")
					.ToString();
				result = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
				StringBuilderRemove();
				label_SwordView[3].text = sb.Append(text).Append(result.ToString("N2")).Append("%")
					.ToString();
				sDM.High1StonOff = false;
				NGUITools.SetActive(ItemButtonEffect[5], false);
				StringBuilderRemove();
				high1StonOnOff.text = sb.Append("OFF,x").Append(array[2]).ToString();
			}
			else if (num2 == 2)
			{
				// When short of high stones, the mode drops to normal if enough normal stones
				// remain and to off otherwise. When high stones suffice, mode 2 is kept and the
				// High1 cost and bonus are shown.
				num = GameDatabase.GetInstance().gInfoValue.HighStonAll();
				if (num < array[2])
				{
					GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
					sDM.High1StonOff = false;
					NGUITools.SetActive(ItemButtonEffect[5], false);
					StringBuilderRemove();
					high1StonOnOff.text = sb.Append("OFF,x").Append(array[2]).ToString();
					text3 = string.Empty;
					StringBuilderRemove();
					label_SwordView[14].text = sb.Append("x").Append(num3).ToString();
					num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
					if (num < array[1])
					{
						GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
						StringBuilderRemove();
						lab_stonOnOff.text = "OFF,";
						sDM.StoneOnOff = false;
						NGUITools.SetActive(ItemButtonEffect[0], false);
						text3 = string.Empty;
					}
					else
					{
						GameDatabase.GetInstance().DictionarySetData("userData0", 6, "1");
						num7 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston");
						StringBuilderRemove();
						label_SwordView[14].text = sb.Append("x").Append(num3).ToString();
						lab_stonOnOff.text = "ON,";
						sDM.StoneOnOff = true;
						NGUITools.SetActive(ItemButtonEffect[0], true);
						num6 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston");
						StringBuilderRemove();
						text3 = sb.Append("(+ ").Append(num6.ToString("N2")).Append("%")
							.Append(text2)
							.Append(")")
							.ToString();
					}
				}
				else
				{
					GameDatabase.GetInstance().DictionarySetData("userData0", 6, "2");
					num7 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h1ston");
					string txtFileData2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];
					StringBuilderRemove();
					label_etc[5].text = sb.Append(txtFileData2).Append("+").Append(num7.ToString("N2"))
						.Append("%")
						.ToString();
					StringBuilderRemove();
					label_SwordView[14].text = sb.Append("x").Append(array[2]).ToString();
					sDM.High1StonOff = true;
					NGUITools.SetActive(ItemButtonEffect[0], true);
					NGUITools.SetActive(ItemButtonEffect[5], true);
					spr_StonButtonIcon.spriteName = "high_ston_big_size";
					spr_StonButtonIcon.width = 56;
					spr_StonButtonIcon.height = 62;
					StringBuilderRemove();
					high1StonOnOff.text = sb.Append("ON,x").Append(array[2]).ToString();
					StringBuilderRemove();
					text3 = sb.Append("(+ ").Append(StonPercent(2).ToString("N2")).Append("%")
						.Append(text2)
						.Append(")")
						.ToString();
				}
			}
			result = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
			string txtFileData3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];
			StringBuilderRemove();
			label_etc[5].text = sb.Append(txtFileData3).Append("+").Append(num7.ToString("N2"))
				.Append("%")
				.ToString();
			StringBuilderRemove();
			label_SwordView[3].text = sb.Append(text).Append(result.ToString("N2")).Append("%")
				.ToString();
			MainStonSpriteCount();
			return;
		// Works like the potion toggle: with enough normal stones the net effect flips between off
		// and normal, so a stored 2 also becomes 0; with too few stones it is forced to 0.
		case "Button-stone-reinforce-lvnodown":
			if (num2 == 0)
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 6, "1");
			}
			else
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
			}
			num3 = array[1];
			if (num >= num3)
			{
				if (checkStoneInit)
				{
					if (num2 == 0)
					{
						GameDatabase.GetInstance().DictionarySetData("userData0", 6, "1");
					}
					else
					{
						GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
					}
				}
				else
				{
					checkStoneInit = true;
				}
			}
			else
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
			}
			break;
		// Moves to mode 2 from off or normal, and back to off from mode 2, only when high stones
		// cover the cost; otherwise it returns with slot 6 unchanged.
		case "High1Ston":
			num3 = array[2];
			num = GameDatabase.GetInstance().gInfoValue.HighStonAll();
			if (num < num3)
			{
				return;
			}
			if (num2 == 0 || num2 == 1)
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 6, "2");
			}
			else
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
			}
			break;
		}
		// From here, num and num3 are the count and cost of whichever stone kind the case checked;
		// an unmatched type uses normal stones. Mode 3 has a percent-up here but no branch below,
		// so its sDM flags keep their earlier values and the percent-up falls back to the normal
		// stone's.
		int num8 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
		if (num >= num3 && num8 > 0)
		{
			float num9 = 10f;
			if (num8 == 1)
			{
				num9 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston");
			}
			else if (num8 == 2)
			{
				num9 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h1ston");
			}
			else if (num8 == 3)
			{
				num9 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h2ston");
			}
			lab_stonOnOff.text = "ON,";
			StringBuilderRemove();
			text3 = sb.Append("(+ ").Append(num9.ToString("N2")).Append("%")
				.Append(text2)
				.Append(")")
				.ToString();
			NGUITools.SetActive(ItemButtonEffect[0], true);
		}
		else
		{
			lab_stonOnOff.text = "OFF,";
			text3 = string.Empty;
			NGUITools.SetActive(ItemButtonEffect[0], false);
		}
		string text4 = "ston";
		if (num8 == 0)
		{
			num3 = array[1];
			text4 = "ston";
			StringBuilderRemove();
			high1StonOnOff.text = sb.Append("OFF,x").Append(array[2]).ToString();
			NGUITools.SetActive(ItemButtonEffect[5], false);
			sDM.StoneOnOff = false;
			sDM.High1StonOff = false;
			sDM.High2StonOff = false;
		}
		else if (num8 == 1)
		{
			num3 = array[1];
			text4 = "ston";
			StringBuilderRemove();
			high1StonOnOff.text = sb.Append("OFF,x").Append(array[2]).ToString();
			NGUITools.SetActive(ItemButtonEffect[5], false);
			sDM.StoneOnOff = true;
			sDM.High1StonOff = false;
			sDM.High2StonOff = false;
		}
		else if (num8 == 2)
		{
			num3 = array[2];
			text4 = "h1ston";
			spr_StonButtonIcon.spriteName = "high_ston_big_size";
			spr_StonButtonIcon.width = 60;
			spr_StonButtonIcon.height = 70;
			StringBuilderRemove();
			high1StonOnOff.text = sb.Append("ON,x").Append(array[2]).ToString();
			sDM.StoneOnOff = false;
			sDM.High1StonOff = true;
			sDM.High2StonOff = false;
			NGUITools.SetActive(ItemButtonEffect[5], true);
		}
		float num10 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp(text4);
		string txtFileData4 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];
		StringBuilderRemove();
		label_etc[5].text = sb.Append(txtFileData4).Append("+").Append(num10.ToString("N2"))
			.Append("%")
			.ToString();
		StringBuilderRemove();
		label_SwordView[14].text = sb.Append("x").Append(num3).ToString();
		float num11 = 1f;
		num11 = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
		StringBuilderRemove();
		label_SwordView[3].text = sb.Append(text).Append(num11.ToString("N2")).Append("%")
			.ToString();
		MainStonSpriteCount();
	}

	/// <summary>
	/// Shows the owned count and icon for the stone kind in slot 6: normal stones for 0 and 1, high
	/// stones at 60x70 for 2; any other value changes nothing. The n0 format groups digits in the
	/// current culture, so 12345 shows as "x12,345" under an English culture.
	/// </summary>
	public void MainStonSpriteCount()
	{
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
		switch (num)
		{
		case 0:
		case 1:
		{
			int num3 = GameDatabase.GetInstance().gInfoValue.StonAll();
			StringBuilderRemove();
			label_SwordView[6].text = sb.Append("x").Append($"{num3:n0}").ToString();
			spr_mainSton.spriteName = "Quest_3";
			spr_setMainSton.spriteName = "Quest_3";
			spr_mainSton.MakePixelPerfect();
			spr_setMainSton.MakePixelPerfect();
			break;
		}
		case 2:
		{
			int num2 = GameDatabase.GetInstance().gInfoValue.HighStonAll();
			StringBuilderRemove();
			label_SwordView[6].text = sb.Append("x").Append($"{num2:n0}").ToString();
			spr_mainSton.spriteName = "high_ston_big_size";
			spr_mainSton.width = 60;
			spr_mainSton.height = 70;
			spr_setMainSton.spriteName = "high_ston_big_size";
			spr_setMainSton.width = 60;
			spr_setMainSton.height = 70;
			break;
		}
		}
	}

	public void SetSkillOneMoney()
	{
	}

	/// <summary>
	/// Applies skill one's damage to monsters using list_skill1_coin with the "skill" tag.
	/// </summary>
	public void SetSkillOneHpAtcion()
	{
		MonsterAttackDamage(list_skill1_coin, "skill", false);
	}

	/// <summary>
	/// Each timed effect owns one slot of label_uProgTimeTxt and uProgressBar: speed 0, KangTa 1,
	/// X2 2, Girgi 3, X5 4. The item buffs reset their bar to 1 and the skill timers reset theirs
	/// to 0; each sets its timer to -1.
	/// </summary>
	public void ProgressBarSpeedUp()
	{
		sDM.ItemAttackSpdUp = false;
		NGUITools.SetActive(ItemButtonEffect[1], false);
		label_uProgTimeTxt[0].text = string.Empty;
		uProgressBar[0].value = 1f;
		itemAttackSpd = -1f;
	}

	public void ProgressBarKangTa()
	{
		label_uProgTimeTxt[1].text = string.Empty;
		uProgressBar[1].value = 0f;
		timeSkillOne = -1f;
	}

	/// <summary>
	/// X2 and X5 share ItemButtonEffect[4], so the effect is hidden only when the other buff is
	/// also off. AttackData runs last, so attack values are recomputed after the flag is cleared.
	/// </summary>
	public void ProgressBarX2()
	{
		sDM.ItemAttackPowerUpX2 = false;
		iAttackpowerUp.ItemAttackPowerUpStart();
		if (!sDM.ItemAttackPowerUpX5)
		{
			NGUITools.SetActive(ItemButtonEffect[4], false);
		}
		label_uProgTimeTxt[2].text = string.Empty;
		uProgressBar[2].value = 1f;
		itemAttackPowerX2 = -1f;
		AttackData();
	}

	public void ProgressBarGirgi()
	{
		label_uProgTimeTxt[3].text = string.Empty;
		uProgressBar[3].value = 0f;
		timeSkillTwoo = -1f;
	}

	public void ProgressBarX5()
	{
		sDM.ItemAttackPowerUpX5 = false;
		iAttackpowerUp.ItemAttackPowerUpStart();
		if (!sDM.ItemAttackPowerUpX2)
		{
			NGUITools.SetActive(ItemButtonEffect[4], false);
		}
		label_uProgTimeTxt[4].text = string.Empty;
		uProgressBar[4].value = 1f;
		itemAttackPowerX5 = -1f;
		AttackData();
	}

	/// <summary>
	/// Computes damage for a skill index. Only 0 and 2 have their own inputs; other indices keep
	/// the base 10 percent with no upgrade or family bonus. GetSwordMaxDmg receives 1 in the day
	/// dungeon and 0 elsewhere.
	/// </summary>
	private BigInteger SkillDamage(int skillNum)
	{
		int num = 0;
		if (gType == GameType.DayDungeon)
		{
			num = 1;
		}
		long num2 = GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(num) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;
		int num3 = 0;
		float num4 = 1f;
		float num5 = GameDatabase.GetInstance().gInfoValue.Jewelry0_Ability();
		// GetSkillLevelAtlas is called on each skill_lac entry before any values are read.
		for (int i = 0; i < skill_lac.Length; i++)
		{
			skill_lac[i].GetSkillLevelAtlas();
		}
		switch (skillNum)
		{
		case 0:
			// Skill 0 reads its upgrade choice from slot 29, and skill 2 reads its choice from
			// slot 30. Choice 1 boosts only against enemy_num 20, and choice 2 only against any
			// other enemy. The boost scales by 1 + level × 0.05 with the level taken from
			// userData4, so level 4 gives 1.2.
			num3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));
			num5 += GameDatabase.GetInstance().gInfoValue.mSkillPercent[0];
			if (num3 >= 1)
			{
				int num9 = 1;
				switch (num3)
				{
				case 1:
					if (now_MonsterObjMng.enemy_num == 20)
					{
						num9 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 8));
						num4 = 1f + (float)num9 * 0.05f;
					}
					break;
				case 2:
					if (now_MonsterObjMng.enemy_num != 20)
					{
						num9 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 9));
						num4 = 1f + (float)num9 * 0.05f;
					}
					break;
				}
			}
			break;
		case 2:
			num3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30));
			num5 += GameDatabase.GetInstance().gInfoValue.mSkillPercent[2];
			if (num3 >= 1)
			{
				int num10 = 1;
				switch (num3)
				{
				case 1:
					if (now_MonsterObjMng.enemy_num == 20)
					{
						num10 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 10));
						num4 = 1f + (float)num10 * 0.05f;
					}
					break;
				case 2:
					if (now_MonsterObjMng.enemy_num != 20)
					{
						num10 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 11));
						num4 = 1f + (float)num10 * 0.05f;
					}
					break;
				}
			}
			break;
		}
		// Any upgrade choice raises the base skill percent from 10 to 15.
		int num6 = 10;
		if (num3 > 0)
		{
			num6 = 15;
		}
		int num7 = 0;
		float num8 = 0f;
		// X2 adds 2 and X5 adds 5, each with its skill percent and one Jewelry1_Ability. One more
		// Jewelry1_Ability is added regardless of buffs, so with both buffs active it counts three
		// times.
		if (sDM.ItemAttackPowerUpX2)
		{
			num7 += 2;
			num8 += GameDatabase.GetInstance().gInfoValue.mSkillPercent[1];
			num8 += GameDatabase.GetInstance().gInfoValue.Jewelry1_Ability();
		}
		if (sDM.ItemAttackPowerUpX5)
		{
			num7 += 5;
			num8 += GameDatabase.GetInstance().gInfoValue.mSkillPercent[3];
			num8 += GameDatabase.GetInstance().gInfoValue.Jewelry1_Ability();
		}
		num8 += GameDatabase.GetInstance().gInfoValue.Jewelry1_Ability();
		int num11 = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
		// Damage builds in two steps: bigInteger is the base raised by the buff percents, b is
		// bigInteger raised by the skill percent, and a sums both. For example, num6 15, num5 2
		// and num4 1.2 give (15 + 2) × 1.2 = 20.4 passed to IntFloat.
		BigInteger bigInteger = num2 + BigIntBigDamage(num2, IntFloat((float)num7 + num8));
		BigInteger b = bigInteger + BigIntBigDamage(bigInteger, IntFloat(((float)num6 + num5) * num4));
		BigInteger a = bigInteger + b;
		if (sDM.ItemAttackPowerUpX2 || sDM.ItemAttackPowerUpX5)
		{
			a += BigIntBigDamage(a, IntFloat((float)xInt * GameDatabase.GetInstance().gInfoValue.xSkl_kg_x));
		}
		// In the day dungeon, the amount BigIntBigDamage returns above a2 is subtracted from a2,
		// and type 4 adds DayDungeonAddAbility[4] to the value first.
		if (gType == GameType.DayDungeon)
		{
			int dayDg_Type = day_DglevelInit.DayDg_Type;
			float num12 = GameDatabase.GetInstance().gInfoValue.DayDungeonAbility[2];
			BigInteger a2 = a;
			if (dayDg_Type == 4)
			{
				num12 += GameDatabase.GetInstance().gInfoValue.DayDungeonAddAbility[4];
			}
			a = a2 - (BigIntBigDamage(a2, IntFloat(num12)) - a2);
		}
		BigInteger b2 = 0L;
		switch (skillNum)
		{
		// Skill 0 takes family bonuses from IDX 0 (1.5) and IDX 25 (3), and skill 2 from IDX 1 and
		// IDX 26. With both active, 4.5 goes through IntFloat; with neither, b2 stays 0.
		case 0:
		{
			float num22 = 0f;
			if (aFamilyDatabase.Active_IDX_0())
			{
				num22 += 1.5f;
			}
			if (aFamilyDatabase.Active_IDX_25())
			{
				num22 += 3f;
			}
			if (num22 > 0f)
			{
				b2 = BigIntBigDamage(a, IntFloat(num22));
			}
			break;
		}
		case 2:
		{
			float num22 = 0f;
			if (aFamilyDatabase.Active_IDX_1())
			{
				num22 += 1.5f;
			}
			if (aFamilyDatabase.Active_IDX_26())
			{
				num22 += 3f;
			}
			if (num22 > 0f)
			{
				b2 = BigIntBigDamage(a, IntFloat(num22));
			}
			break;
		}
		}
		return a + b2;
	}

	public void SkillOneClick()
	{
		SkillOneAttack();
	}
}
