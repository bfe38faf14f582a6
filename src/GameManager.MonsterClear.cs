/*
 * Handles the death of the front monster in three game modes. MonsterClear picks a handler by
 * gType: basic field, boss dungeon or day dungeon. Each handler rotates now_MonsterObjList: the
 * dead front object is moved to fntMonsterBackPos, taken off index 0 and appended at the end, the
 * new index 0 becomes now_MonsterObjMng, and moveposNum is renumbered to match list order. The
 * recycled back object is then reloaded with a sprite, HP and type, counters in GameDatabase
 * dictionaries are updated, and the handler restarts the run and attack cycle. The reward helpers
 * put gold, potion and stone amounts on labels or pooled drop objects and add them to the stored
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using ScottGarland;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Day dungeon kill. day_dungeon_killCount decides when the run ends and which monster refills
	/// the back slot. day_dg_monster_num only feeds the regular sprite name and enemy_num.
	/// </summary>
	private void GameTypeDayDungeonClear()
	{
		day_dungeon_killCount++;
		day_dg_monster_num++;
		int dayDg_Type = day_DglevelInit.DayDg_Type;
		int dayDg_LvNumber = day_DglevelInit.DayDg_LvNumber;
		// Turns on the first inactive pocket icon, one per kill. When every icon is already
		// active, nothing changes.
		for (int i = 0; i < pocketdefalt_List.Count; i++)
		{
			if (!pocketdefalt_List[i].activeSelf)
			{
				NGUITools.SetActive(pocketdefalt_List[i], true);
				break;
			}
		}
		// The front object is captured before RemoveAt so it can be re-added at the tail. After
		// the removal index 0 must still exist, so the list needs at least two objects.
		MonsterObjectMng monsterObjMng = now_MonsterObjList[0];
		now_MonsterObjMng.transform.localPosition = fntMonsterBackPos;
		now_MonsterObjMng = null;
		now_MonsterObjList.RemoveAt(0);
		now_MonsterObjMng = now_MonsterObjList[0];
		now_MonsterObjList.Add(monsterObjMng);
		// Example: with six entries in DayMonsterHp, the sixth kill plays the success animation
		// and ends the dungeon instead of refilling.
		if (day_dungeon_killCount >= DayMonsterHp.Count)
		{
			animation_Player.Play("bosssuccess");
			DayDungeonEndPopUp(true);
		}
		else
		{
			// On the fifth kill the new front monster gets the boss head costume. The skill button
			// image also changes when the auto skill option is 1.
			if (day_dungeon_killCount == 5)
			{
				if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
				{
					MainKangtaGrigiButtonImage(1);
				}
				now_MonsterObjMng.BossHeadCostume();
			}
			for (int j = 0; j < now_MonsterObjList.Count; j++)
			{
				now_MonsterObjList[j].moveposNum = j;
			}
			// After the increment only kills 1 and 2 load a new monster into the recycled slot,
			// with HP taken from DayMonsterHp at the kill count. Kill 2 loads the day boss sprite
			// with enemy_num 20. Kill 1 loads the regular "monster_{type}_{num}" sprite.
			if (day_dungeon_killCount < 3)
			{
				ScottGarland.BigInteger hp = DayMonsterHp[day_dungeon_killCount];
				if (day_dungeon_killCount == 2)
				{
					StringBuilderRemove();
					monsterObjMng.EnemySprite(sb.Append("day_monster_").Append(dayDg_Type).ToString());
					monsterObjMng.BossHeadCostume();
					monsterObjMng.enemy_num = 20;
				}
				else
				{
					StringBuilderRemove();
					monsterObjMng.EnemySprite(sb.Append("monster_").Append(dayDg_Type).Append("_").Append(day_dg_monster_num).ToString());
					monsterObjMng.enemy_num = day_dg_monster_num;
				}
				monsterObjMng.defalt_hp = hp;
				monsterObjMng.enemy_hp = hp;
				monsterObjMng.treasure_type = -1;
				monsterObjMng.mapNum = dayDg_Type;
				monsterObjMng = null;
			}
			else
			{
				// From the third kill on, the recycled object gets no new HP or type. Only its
				// sprite name is set to "No".
				monsterObjMng.enemy_spr.spriteName = "No";
			}
			MapMove = true;
			MonsterKillPlayerRun();
			DelayInvokeAttack();
			updateActionPause = true;
		}
	}

	/// <summary>
	/// Boss dungeon kill. bd_killCntEnd4 counts through 0..4 and becomes the refilled monster's
	/// mapNum. bd_StartMapRotate is the rotation number that keys both the reward tables and the HP
	/// table.
	/// </summary>
	private void GameTypeBossDungeonMonsteClear()
	{
		// The check sees the count before its reset further down. Example: bd_killCntEnd4 = 5 on
		// entry, so the rotation goes up by one, the count resets to 0, and the refilled monster
		// starts the next cycle.
		if (bd_killCntEnd4 >= 5)
		{
			bd_StartMapRotate++;
		}
		// The progress bar fills in fifths: mapNum 0 gives 0.2 and mapNum 4 gives 1.0, the kill
		// that opens the reward popup.
		uProg_bdInReward.value = (float)(now_MonsterObjMng.mapNum + 1) * 0.2f;
		switch (now_MonsterObjMng.mapNum)
		{
		case 4:
			NGUITools.SetActive(ETC_GAMEOBJECT[11], true);
			// Clamps the rotation to 1..202, so the table lookups below use indexes 0..201.
			if (bd_StartMapRotate <= 0)
			{
				bd_StartMapRotate = 1;
			}
			int num = bd_StartMapRotate;
			if (num > 202)
			{
				num = 202;
			}
			int num2 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("bd_deco_reward")[num - 1]);
			int num3 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("bd_reli_reward")[num - 1]);
			bd_reward_deco[0].text = string.Format("{0:n0}", num2);
			bd_reward_rel[0].text = string.Format("{0:n0}", num3);
			// The per-run totals in bd_nowPointKip grow by this kill's rewards. The stored totals
			// are then written and read back, and the values read back fill the second label of
			// each pair.
			bd_nowPointKip[0] += num2;
			bd_nowPointKip[1] += num3;
			GameDatabase.GetInstance().gInfoValue.BossDungeonSetRewardKip(num2, num3);
			bd_GetKipReward = GameDatabase.GetInstance().gInfoValue.BossDungeonRewardKipValue();
			bd_reward_deco[1].text = string.Format("{0:n0}", bd_GetKipReward[0]);
			bd_reward_rel[1].text = string.Format("{0:n0}", bd_GetKipReward[1]);
			NGUITools.SetActive(bd_reward_close, false);
			// The game type switches to GamePause while the reward popup coroutine runs.
			gType = GameType.GamePause;
			StartCoroutine(BossDungeonRewardPopUp());
			break;
		}
		// The rotation value is replaced by the value BossDungeonMapRotateCount returns for it,
		// and the result keys the HP lookup below.
		bd_StartMapRotate = GameDatabase.GetInstance().gInfoValue.BossDungeonMapRotateCount(bd_StartMapRotate);
		MonsterObjectMng monsterObjectMng = now_MonsterObjList[0];
		now_MonsterObjMng.transform.localPosition = fntMonsterBackPos;
		now_MonsterObjMng = null;
		// Negative HP on the monsters still alive is clamped to zero before the list rotates.
		// Index 0 is skipped because it is the monster being cleared.
		for (int i = 1; i < now_MonsterObjList.Count; i++)
		{
			if (now_MonsterObjList[i].enemy_hp < ((ScottGarland.BigInteger)0))
			{
				now_MonsterObjList[i].enemy_hp = (ScottGarland.BigInteger)0;
			}
		}
		now_MonsterObjList.RemoveAt(0);
		now_MonsterObjMng = now_MonsterObjList[0];
		now_MonsterObjList.Add(monsterObjectMng);
		for (int j = 0; j < now_MonsterObjList.Count; j++)
		{
			now_MonsterObjList[j].moveposNum = j;
		}
		if (bd_killCntEnd4 >= 5)
		{
			bd_killCntEnd4 = 0;
		}
		StringBuilderRemove();
		// The HP key combines rotation and cycle position, for example "hp_monster_3_2", read with
		// column 20. The sprite is always "monster_{cycle}_20", and every refilled monster uses
		// the boss head costume.
		string value = sb.Append("hp_monster_").Append(bd_StartMapRotate).Append("_").Append(bd_killCntEnd4).ToString();
		ScottGarland.BigInteger monsterHp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(value, 20);
		StringBuilderRemove();
		monsterObjectMng.EnemySprite(sb.Append("monster_").Append(bd_killCntEnd4).Append("_").Append(20).ToString());
		monsterObjectMng.map_rotateCnt = bd_StartMapRotate;
		monsterObjectMng.defalt_hp = monsterHp;
		monsterObjectMng.enemy_hp = monsterHp;
		monsterObjectMng.enemy_num = 20;
		monsterObjectMng.treasure_type = -1;
		monsterObjectMng.mapNum = bd_killCntEnd4;
		monsterObjectMng.BossHeadCostume();
		monsterObjectMng = null;
		// Distance advances one meter per kill, is shown with an "m" suffix, and is saved to
		// userData0 slot 43.
		bd_inMeter++;
		StringBuilderRemove();
		label_SwordView[9].text = sb.Append(bd_inMeter).Append("m").ToString();
		GameDatabase.GetInstance().DictionarySetData("userData0", 43, bd_inMeter.ToString());
		MapMove = true;
		MonsterKillPlayerRun();
		DelayInvokeAttack();
		// Incremented only after the refill, so the next kill's mapNum continues the cycle.
		bd_killCntEnd4++;
		// A second clamp runs after the attack has been rescheduled, so no list member keeps
		// negative HP.
		for (int k = 0; k < now_MonsterObjList.Count; k++)
		{
			if (now_MonsterObjList[k].enemy_hp < ((ScottGarland.BigInteger)0))
			{
				now_MonsterObjList[k].enemy_hp = (ScottGarland.BigInteger)0;
			}
		}
		updateActionPause = true;
	}

	/// <summary>
	/// Basic field kill. tempNowFourMonster holds monster ids in the same order as
	/// now_MonsterObjList, and id 20 marks a boss. userData2 holds the ids still left on the map,
	/// and how many remain decides what refills the back slot.
	/// </summary>
	private void GameTypeBasicMonsterClear()
	{
		updateActionPause = true;
		bossCheck = false;
		label_MonsterHp.text = "0";
		int monsterId = tempNowFourMonster[0];
		int count = 0;
		if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
		{
			count = GameDatabase.GetInstance().UserDicCount("userData2");
		}
		bool treasure_check = false;
		if (monsterId == 20)
		{
			bossCheck = true;
		}
		// userData0 slot 0 is the same value BossKillReward passes to SwordReinforcePrice. Below
		// 260 it lets fiver monsters appear and carries the killed monster's fiver flag into
		// NowFiver.
		int value_bpote2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		if (value_bpote2 < 260)
		{
			GameDatabase.GetInstance().NowFiver = now_MonsterObjMng.fiverMonster;
		}
		int enemy_num2 = now_MonsterObjMng.enemy_num;
		int treasure_rtg = 0;
		// userData1 slot 4 stores the id picked as the treasure monster. A match means a treasure
		// kill: the box rating is taken, the drop position falls back to (55, 450, 0) if unset,
		// the slot is reset to "100", and the saved field rating is reset to 0.
		if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 4)) == monsterId)
		{
			treasure_check = true;
			if (v3_dropPSG == Vector3.zero)
			{
				v3_dropPSG = new Vector3(55f, 450f, 0f);
			}
			treasure_rtg = now_MonsterObjMng.treasure_type;
			GameDatabase.GetInstance().DictionarySetData("userData1", 4, "100");
			m_FieldSaveTreasureBoxRating = 0;
		}
		else
		{
			treasure_check = false;
			treasure_rtg = -1;
		}
		if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
		{
			// Removes the first stored entry among keys 0..99 whose value equals the killed id,
			// then saves userData2. Keys from 100 up are never scanned.
			for (int i = 0; i < 100; i++)
			{
				if (GameDatabase.GetInstance().userDicData["userData2"].ContainsKey(i) && int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData2", i)) == monsterId)
				{
					GameDatabase.GetInstance().userDicData["userData2"].Remove(i);
					break;
				}
			}
			GameDatabase.GetInstance().gInfoValue.DicDataPrefSave("userData2");
		}
		// The front id is dropped so tempNowFourMonster stays aligned with the list after the
		// rotation below.
		tempNowFourMonster.RemoveAt(0);
		now_MonsterObjMng.transform.localPosition = fntMonsterBackPos;
		MonsterObjectMng monsterObjMng_find4 = now_MonsterObjList[0];
		now_MonsterObjList.RemoveAt(0);
		now_MonsterObjMng = now_MonsterObjList[0];
		now_MonsterObjList.Add(monsterObjMng_find4);
		for (int n = 0; n < now_MonsterObjList.Count; n++)
		{
			if (now_MonsterObjList[n].enemy_hp < ((ScottGarland.BigInteger)0))
			{
				now_MonsterObjList[n].enemy_hp = (ScottGarland.BigInteger)0;
			}
			now_MonsterObjList[n].moveposNum = n;
		}
		// userData1 slot 1 holds the map number and slot 0 the map rotation. Both key HP tables
		// and sprite names below.
		int mRand = returnMonsterNumber(0, "play");
		int count_bpote2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
		int lv_bpote3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0));
		ScottGarland.BigInteger value3 = (ScottGarland.BigInteger)0;
		string hp_tempKey = string.Empty;
		// The remaining count is read again because the killed monster was just removed from
		// userData2.
		if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
		{
			count = GameDatabase.GetInstance().UserDicCount("userData2");
		}
		// The back object at index 3, so the list needs four objects, is refilled by remaining
		// count. Above 3 it gets a regular, treasure or fiver monster. At exactly 3 it gets the
		// boss (id 20). Below 3 it gets a placeholder with HP 0.
		if (count > 3)
		{
			bool per_check = false;
			for (int j = 0; j < now_MonsterObjList.Count; j++)
			{
				if (now_MonsterObjList[j].treasure_type != -1)
				{
					per_check = true;
					break;
				}
			}
			float r = bossfail_momlineBox_min;
			int v = UnityEngine.Random.Range(0, 100);
			// The treasure roll happens only when exactly 11 monsters remain and no list member is
			// already a treasure. Random.Range(0, 100) yields 0..99, so the chance is
			// bossfail_momlineBox_min percent.
			if (count == 11 && !per_check && (float)v < r)
			{
				GameDatabase.GetInstance().DictionarySetData("userData1", 4, mRand.ToString());
			}
			if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 4)) == mRand && !per_check)
			{
				// The rating drops to 0 when the roll is above m_vbox or no video ad is available.
				// The first treasure after a reset stores its rating. Later ones reuse the stored
				// rating while ads are available.
				int tRating = GameDatabase.GetInstance().gInfoValue.TreasureRating(lv_bpote3, 0);
				int random = UnityEngine.Random.Range(0, 100);
				if (random > GameDatabase.GetInstance().gInfoValue.m_vbox)
				{
					tRating = 0;
				}
				else if (!Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
				{
					tRating = 0;
				}
				if (m_FieldSaveTreasureBoxRating == 0)
				{
					m_FieldSaveTreasureBoxRating = tRating;
				}
				else if (Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
				{
					tRating = m_FieldSaveTreasureBoxRating;
				}
				now_MonsterObjList[3].fiverMonster = false;
				now_MonsterObjList[3].treasure_type = tRating;
				StringBuilderRemove();
				now_MonsterObjList[3].EnemySprite(sb.Append("TreasureBox_").Append(tRating).ToString());
				StringBuilderRemove();
				hp_tempKey = sb.Append("hp_monster_").Append(lv_bpote3).Append("_").Append(count_bpote2)
					.ToString();
				// Treasure boxes read HP from column 19 of the map's HP row.
				value3 = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(hp_tempKey, 19);
			}
			else
			{
				// A fiver monster uses its own sprite and gets twice the regular HP for mRand.
				bool fiver_true = GameDatabase.GetInstance().FiverMonsterRandom();
				if (fiver_true && value_bpote2 < 260)
				{
					now_MonsterObjList[3].fiverMonster = true;
					now_MonsterObjList[3].treasure_type = -1;
					now_MonsterObjList[3].EnemySprite("fiver_monster");
					StringBuilderRemove();
					hp_tempKey = sb.Append("hp_monster_").Append(lv_bpote3).Append("_").Append(count_bpote2)
						.ToString();
					value3 = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(hp_tempKey, mRand) * (ScottGarland.BigInteger)2;
				}
				else
				{
					now_MonsterObjList[3].fiverMonster = false;
					now_MonsterObjList[3].treasure_type = -1;
					StringBuilderRemove();
					now_MonsterObjList[3].EnemySprite(sb.Append("monster_").Append(count_bpote2).Append("_")
						.Append(mRand)
						.ToString());
					StringBuilderRemove();
					hp_tempKey = sb.Append("hp_monster_").Append(lv_bpote3).Append("_").Append(count_bpote2)
						.ToString();
					value3 = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(hp_tempKey, mRand);
				}
			}
			// Each branch appends the refilled id so the id list keeps four entries in step with
			// the objects. The boss and empty branches append their own.
			tempNowFourMonster.Add(mRand);
		}
		else if (count == 3)
		{
			StringBuilderRemove();
			hp_tempKey = sb.Append("hp_monster_").Append(lv_bpote3).Append("_").Append(count_bpote2)
				.ToString();
			value3 = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(hp_tempKey, 20);
			mRand = 20;
			tempNowFourMonster.Add(mRand);
			StringBuilderRemove();
			now_MonsterObjList[3].EnemySprite(sb.Append("monster_").Append(count_bpote2).Append("_")
				.Append(mRand)
				.ToString());
			now_MonsterObjList[3].treasure_type = -1;
			now_MonsterObjList[3].fiverMonster = false;
		}
		else if (count < 3)
		{
			value3 = (ScottGarland.BigInteger)0;
			StringBuilderRemove();
			now_MonsterObjList[3].EnemySprite(sb.Append("monster_").Append(count_bpote2).Append("_")
				.Append(mRand)
				.ToString());
			now_MonsterObjList[3].treasure_type = -1;
			now_MonsterObjList[3].fiverMonster = false;
			tempNowFourMonster.Add(mRand);
		}
		now_MonsterObjList[3].enemy_hp = value3;
		now_MonsterObjList[3].defalt_hp = value3;
		now_MonsterObjList[3].enemy_num = mRand;
		// Non-treasure kill: item drops, daily quest progress and pet counters. countNumString
		// pairs the map number with the killed monster's enemy_num, captured before the rotation.
		if (!treasure_check)
		{
			int mp_Rotate_Num = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
			int petDefalt_Cnt = GameDatabase.GetInstance().pDataReturn.mDefaltCnt;
			int petBoss_Cnt = GameDatabase.GetInstance().pDataReturn.mPetBossCnt;
			int maxDefaltCnt = GameDatabase.GetInstance().pDataReturn.mPetDefaltLevel;
			int maxBossCnt = GameDatabase.GetInstance().pDataReturn.mPetBossLevel;
			StringBuilderRemove();
			string countNumString = sb.Append(count_bpote2).Append("_").Append(enemy_num2)
				.ToString();
			if (bossCheck)
			{
				if (monsterObjMng_find4.bossKillCollectionUpdate)
				{
					MonsterClass.BossCollectionUpdate(lv_bpote3, count_bpote2);
				}
				MakingItemDrop(true, count_bpote2);
				ToDayQuestClass.SetValueQuest("4");
			}
			else
			{
				MakingItemDrop(false, -1);
				ToDayQuestClass.SetValueQuest("3");
			}
			if (!bossCheck)
			{
				MonsterKillPotionStonDrop();
				// At map rotation number 1000 or more, a regular kill drops an h1ston with 20
				// percent chance: randomR < 20 holds for 20 of the 100 integer values.
				if (mp_Rotate_Num >= 1000)
				{
					float randomR = UnityEngine.Random.Range(0, 100);
					if (randomR < 20f)
					{
						HighStonMakingItemDropItem("h1ston");
					}
				}
				GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(5);
				int vint = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 20));
				GameDatabase.GetInstance().DictionarySetData("userData0", 20, (vint + 1).ToString());
				// The regular pet counter rises until it reaches its max level. Only the first 30
				// kills are recorded in userData8 and get a pocket entry.
				if (petDefalt_Cnt < maxDefaltCnt)
				{
					GameDatabase.GetInstance().DictionarySetData("userData0", 7, (petDefalt_Cnt + 1).ToString());
					GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
					if (petDefalt_Cnt < 30)
					{
						GameDatabase.GetInstance().DictionarySetData("userData8", petDefalt_Cnt, countNumString);
						CreatePetPocketIn("pocket_defalt", petDefalt_Cnt);
					}
				}
				// Shows the first hidden pocket-in icon among slots 0..3. Slot 4 is reserved for
				// bosses.
				if (petDefalt_Cnt < maxDefaltCnt)
				{
					for (int k = 0; k <= 3; k++)
					{
						if (!object_pocketin[k].activeSelf)
						{
							NGUITools.SetActive(object_pocketin[k], true);
							StringBuilderRemove();
							sprite_pocketin[k].spriteName = sb.Append("monster_").Append(countNumString).ToString();
							break;
						}
					}
				}
			}
			else
			{
				// A boss kill clears bheadCost on every list member, so the head costume is
				// removed.
				for (int k = 0; k < now_MonsterObjList.Count; k++)
				{
					now_MonsterObjList[k].bheadCost = 0;
				}
				// Same pattern as the regular counter, with at most 10 boss kills recorded in
				// userData9.
				if (petBoss_Cnt < maxBossCnt)
				{
					GameDatabase.GetInstance().DictionarySetData("userData0", 8, (petBoss_Cnt + 1).ToString());
					GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
					if (petBoss_Cnt < 10)
					{
						GameDatabase.GetInstance().DictionarySetData("userData9", petBoss_Cnt, countNumString);
						CreatePetPocketIn("pocket_boss", petBoss_Cnt);
					}
				}
				// Extra boss pocket icons appear only when relic 2 is active.
				if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(2))
				{
					for (int k = 0; k < pocketboss_List.Count; k++)
					{
						if (!pocketboss_List[k].activeSelf)
						{
							NGUITools.SetActive(pocketboss_List[k], true);
							break;
						}
					}
					if (petBoss_Cnt < maxBossCnt)
					{
						NGUITools.SetActive(object_pocketin[4], true);
						StringBuilderRemove();
						sprite_pocketin[4].spriteName = sb.Append("monster_").Append(countNumString).ToString();
					}
				}
			}
		}
		else if (!bossCheck && !mBossAttackStart)
		{
			// Treasure kill outside a boss attack. Rating 0 pays out straight away on the field at
			// v3_dropPSG. A positive rating opens the treasure popup. A negative rating gives
			// nothing.
			GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(18);
			for (int j = 0; j < pocketdefalt_List.Count; j++)
			{
				if (!pocketdefalt_List[j].activeSelf)
				{
					NGUITools.SetActive(pocketdefalt_List[j], true);
					break;
				}
			}
			if (treasure_rtg == 0)
			{
				BoxRewardFieldItween(treasure_rtg, v3_dropPSG);
			}
			else if (treasure_rtg > 0)
			{
				TreasureBox(treasure_rtg, string.Empty);
			}
		}
		// Ids of 0 or below are replaced by 100, 101 and so on. Example: [0, 0, 7, 5] becomes
		// [100, 101, 7, 5], and a front id of 100 then signals the end of the map.
		int adjust_num = 100;
		for (int k = 0; k < tempNowFourMonster.Count; k++)
		{
			if (tempNowFourMonster[k] <= 0)
			{
				tempNowFourMonster[k] = adjust_num;
				adjust_num++;
			}
		}
		// The boss popup appears only while boss time remains. A boss killed with no time left
		// falls through to the normal flow.
		if (bossCheck && bossAttackTime > 0f)
		{
			BossKillSuccessPopUp(count_bpote2, monsterObjMng_find4.bossKillCollectionUpdate, lv_bpote3);
		}
		else
		{
			bool newMapCheck = false;
			if (tempNowFourMonster[0] == 100)
			{
				// Map number 4 triggers a new stage and any other number a new map. Both add one
				// to userData0 slot 13.
				if (count_bpote2 == 4)
				{
					newMapCheck = true;
					NewStageMonterCreate("newStage");
				}
				else
				{
					newMapCheck = true;
					NewStageMonterCreate("newMap");
				}
				int newStageMonter = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 13));
				GameDatabase.GetInstance().DictionarySetData("userData0", 13, (newStageMonter + 1).ToString());
			}
			// The run animation starts only when no new map is being created.
			if (!newMapCheck)
			{
				MapMove = true;
				MonsterKillPlayerRun();
			}
			// The new front monster's id and its HP, clamped at zero, are saved to userData1 slots
			// 2 and 3.
			GameDatabase.GetInstance().DictionarySetData("userData1", 2, now_MonsterObjMng.enemy_num.ToString());
			if (now_MonsterObjMng.enemy_hp < ((ScottGarland.BigInteger)0))
			{
				now_MonsterObjMng.enemy_hp = (ScottGarland.BigInteger)0;
			}
			GameDatabase.GetInstance().DictionarySetData("userData1", 3, now_MonsterObjMng.enemy_hp.ToString());
			MeterCheck();
			DelayInvokeAttack();
			// When fiver mode is active, the tap list closes, a 5-second notice appears and the
			// sword reinforce mode starts.
			if (GameDatabase.GetInstance().NowFiver)
			{
				POPUP_TapList_CLOSE();
				_notic.closeTime = 5;
				NotiTextPopUp(485, null, ButtonTag.InSwordFiverStart, true, false);
				gm.SowrdReinforceStart(true, false);
			}
		}
	}

	/// <summary>
	/// Entry point after a front monster dies. While actions are paused it does nothing. While a
	/// popup is open and the front monster is a treasure box, it only sets both attack timers to 1
	/// and leaves the monster in place.
	/// </summary>
	public void MonsterClear()
	{
		if (ActionPauseCheck())
		{
			return;
		}
		if ((bool)nowPopup && now_MonsterObjMng.treasure_type > -1)
		{
			attacktime = 1f;
			petattacktime = 1f;
		}
		else if (gType == GameType.Basic)
		{
			GameTypeBasicMonsterClear();
		}
		else if (gType == GameType.BossDungeon)
		{
			GameTypeBossDungeonMonsteClear();
		}
		else if (gType == GameType.DayDungeon)
		{
			GameTypeDayDungeonClear();
		}
	}

	/// <summary>
	/// Pays out a treasure reward on the first free drop object out of three. Gold is
	/// RewardBonusGold times column 0 of the rating's reward row, potions from column 1 go to
	/// userData0 slot 3, and stones from column 2 go to slot 4. If all three drop objects are busy,
	/// nothing is paid, but the popup still closes.
	/// </summary>
	public void BoxRewardFieldItween(int rating, Vector3 onPos)
	{
		for (int i = 0; i < 3; i++)
		{
			if (!object_field_touch_drop[i].gameObject.activeSelf)
			{
				string[] array = GameDatabase.GetInstance().gInfoValue.TreasureRewardValue(rating);
				ScottGarland.BigInteger x = RewardBonusGold() * int.Parse(array[0]);
				lab_drop_rwd_g[i].text = ConvertMoneyToString(x.ToString());
				StringBuilderRemove();
				lab_drop_rwd_p[i].text = sb.Append("x").Append(array[1]).ToString();
				StringBuilderRemove();
				lab_drop_rwd_s[i].text = sb.Append("x").Append(array[2]).ToString();
				CalculationMoneySave(x.ToString());
				int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
				long newValue = num + int.Parse(array[1]);
				GameDatabase.GetInstance().DictionarySetData("userData0", 3, newValue.ToString());
				int num2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				int newValue2 = num2 + int.Parse(array[2]);
				GameDatabase.GetInstance().DictionarySetData("userData0", 4, newValue2.ToString());
				object_field_touch_drop[i].localPosition = onPos;
				NGUITools.SetActive(object_field_touch_drop[i].gameObject, true);
				break;
			}
		}
		POPUP_CLOSE(treasure_popup1[0]);
	}

	/// <summary>
	/// Fills the base reward labels (rating 0) and the labels for treasRating. Then it sets the
	/// popup title and box layout from the rating, boxType and video ad availability, and opens the
	/// popup root treasure_popup1[0].
	/// </summary>
	public void TreasureBox(int treasRating, string title, bool boxType = true)
	{
		string[] array = GameDatabase.GetInstance().gInfoValue.TreasureRewardValue(0);
		ScottGarland.BigInteger x = RewardBonusGold() * int.Parse(array[0]);
		label_treasure_reward_gold1[0].text = ConvertMoneyToString(x.ToString());
		StringBuilderRemove();
		label_treasure_reward_potion[0].text = sb.Append("x").Append(array[1]).ToString();
		StringBuilderRemove();
		label_treasure_reward_ston[0].text = sb.Append("x").Append(array[2]).ToString();
		string[] array2 = GameDatabase.GetInstance().gInfoValue.TreasureRewardValue(treasRating);
		ScottGarland.BigInteger x2 = RewardBonusGold() * int.Parse(array2[0]);
		label_treasure_reward_gold1[treasRating].text = ConvertMoneyToString(x2.ToString());
		StringBuilderRemove();
		label_treasure_reward_potion[treasRating].text = sb.Append("x").Append(array2[1]).ToString();
		StringBuilderRemove();
		label_treasure_reward_ston[treasRating].text = sb.Append("x").Append(array2[2]).ToString();
		// Index 0 is the popup root, so the loop starts at 1. It hides every rating panel except
		// the chosen one.
		for (int i = 1; i < GameDatabase.GetInstance().gInfoValue.TreasureCnt; i++)
		{
			if (i != treasRating)
			{
				NGUITools.SetActive(treasure_popup1[i], false);
			}
			else
			{
				NGUITools.SetActive(treasure_video_box, true);
			}
		}
		string text = title;
		// With a positive rating and an ad available, the title comes from etc_string 401..405 for
		// ratings 1..5, unless a title was passed in. Without an ad, or for rating 0 or boxType
		// false, the title is etc_string 406.
		if (boxType && treasRating > 0)
		{
			if (Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
			{
				if (title == string.Empty)
				{
					switch (treasRating)
					{
					case 1:
						text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[401];
						break;
					case 2:
						text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[402];
						break;
					case 3:
						text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[403];
						break;
					case 4:
						text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[404];
						break;
					case 5:
						text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[405];
						break;
					}
				}
				string[] array3 = GameDatabase.GetInstance().gInfoValue.TreasureRewardValue(treasRating);
				ScottGarland.BigInteger x3 = RewardBonusGold() * int.Parse(array3[0]);
				label_treasure_reward_gold1[treasRating].text = ConvertMoneyToString(x3.ToString());
				StringBuilderRemove();
				label_treasure_reward_potion[treasRating].text = sb.Append("x").Append(array3[1]).ToString();
				StringBuilderRemove();
				label_treasure_reward_ston[treasRating].text = sb.Append("x").Append(array3[2]).ToString();
				NGUITools.SetActive(treasure_video_box, true);
				NGUITools.SetActive(treasure_popup1[treasRating], true);
				treasure_defalt_box.transform.localPosition = defaltBoxPos[0];
			}
			else
			{
				text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[406];
				treasure_defalt_box.transform.localPosition = defaltBoxPos[0];
				NGUITools.SetActive(treasure_video_box, true);
				NGUITools.SetActive(treasure_popup1[treasRating], true);
			}
		}
		else
		{
			// Only the default box is shown, moved to the second position, and the video box is
			// hidden.
			text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[406];
			treasure_defalt_box.transform.localPosition = defaltBoxPos[1];
			NGUITools.SetActive(treasure_video_box, false);
		}
		string text2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[58];
		StringBuilderRemove();
		// The final title is the chosen text followed by etc_string 58.
		label_treasure_reward_title1.text = sb.Append(text).Append(text2).ToString();
		POPUP_OPEN(treasure_popup1[0]);
	}

	/// <summary>
	/// Grants a boss or level-up reward multiplied by xVal. Gold is SwordReinforcePrice of
	/// userData0 slot 0. Potions and stones come from tables chosen by bosskill_reward.type, or 1
	/// each for any other type. Everything is saved and shown on the first free drop object.
	/// </summary>
	public void BossKillReward(int xVal, bool popup_close = true)
	{
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		ScottGarland.BigInteger x = (ScottGarland.BigInteger)GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(num);
		string type = bosskill_reward.type;
		int num2 = 0;
		int num3 = 1;
		int num4 = 1;
		if (type == "boss")
		{
			int textFieldValueLenth = GameDatabase.GetInstance().gInfoValue.GetTextFieldValueLenth("boss_kill_reward_potion");
			// Example: a stored value of 3 gives index 15. With a 10-entry table the index clamps
			// to 9, the last entry.
			num2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0)) * 5;
			if (num2 >= textFieldValueLenth)
			{
				num2 = textFieldValueLenth - 1;
			}
			num3 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("boss_kill_reward_potion")[num2]);
			num4 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("boss_kill_reward_ston")[num2]);
		}
		else if (type == "swordLvUp")
		{
			if (LvJump10BoolReward)
			{
				// When LvJump10BoolReward is set, the reward row one level lower is used.
				num--;
			}
			num3 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sUp_rwdValp")[num]);
			num4 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sUp_rwdVals")[num]);
		}
		ScottGarland.BigInteger val = x * xVal;
		int num5 = num3 * xVal;
		int num6 = num4 * xVal;
		CalculationMoneySave(val.ToString());
		int num7 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
		long newValue = num7 + num5;
		GameDatabase.GetInstance().DictionarySetData("userData0", 3, newValue.ToString());
		int num8 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
		int newValue2 = num8 + num6;
		GameDatabase.GetInstance().DictionarySetData("userData0", 4, newValue2.ToString());
		for (int i = 0; i < 3; i++)
		{
			if (!object_field_touch_drop[i].gameObject.activeSelf)
			{
				lab_drop_rwd_g[i].text = ConvertMoneyToString(val.ToString());
				StringBuilderRemove();
				lab_drop_rwd_p[i].text = sb.Append("x").Append(num5).ToString();
				StringBuilderRemove();
				lab_drop_rwd_s[i].text = sb.Append("x").Append(num6).ToString();
				object_field_touch_drop[i].localPosition = ETC_GAMEOBJECT[7].transform.localPosition;
				NGUITools.SetActive(object_field_touch_drop[i].gameObject, true);
				break;
			}
		}
		POPUP_CLOSE(bosskill_reward.gameObject);
	}

	/// <summary>
	/// Runs only while popup ETC_GAMEOBJECT[4] is closed, so a repeat call before it closes grants
	/// nothing. It counts the boss kill, sets up the collection view, adds rebirth points and opens
	/// the popup.
	/// </summary>
	private void BossKillSuccessPopUp(int map_Num, bool collect, int map_rot)
	{
		if (!ETC_GAMEOBJECT[4].activeSelf)
		{
			QuestBossKillCountAdd(map_Num);
			tempMapNum = map_Num;
			mBossUpdate = false;
			animation_Player.Play("bosssuccess");
			if (collect)
			{
				fieldBcSuccess.map_rot = map_rot;
				fieldBcSuccess.map_num = map_Num;
				NGUITools.SetActive(fieldBcSuccess.gameObject, true);
				NGUITools.SetActive(ETC_GAMEOBJECT[31], false);
			}
			else
			{
				NGUITools.SetActive(fieldBcSuccess.gameObject, false);
				NGUITools.SetActive(ETC_GAMEOBJECT[31], true);
				fieldBcSuccess.map_rot = -1;
				fieldBcSuccess.map_num = -1;
			}
			int boss_kill_reb_cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 21));
			int num = 1;
			int boss_kill_reb_max = GameDatabase.GetInstance().gInfoValue.BossKillRebPointMaxCnt;
			// The kill count was already raised by QuestBossKillCountAdd. Example: the first kill
			// gives count 1 and reads index 0. Once the count reaches BossKillRebPointMaxCnt,
			// index max is used for good.
			num = ((boss_kill_reb_cnt >= boss_kill_reb_max) ? int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_boss_kill_Point")[boss_kill_reb_max]) : int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_boss_kill_Point")[boss_kill_reb_cnt - 1]));
			long value_bpote = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
			string str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[395];
			string[] inputArray = new string[1]
			{
				num.ToString()
			};
			label_bosspopText[4].text = GameDatabase.GetInstance().StringChangeInput(str, inputArray);
			// The rebirth points shown in the label are added to userData0 slot 1.
			GameDatabase.GetInstance().DictionarySetData("userData0", 1, (value_bpote + num).ToString());
			if (equipInit_relic.gameObject.activeSelf)
			{
				equipInit_relic.RebirthSellCheck();
			}
			POPUP_OPEN(ETC_GAMEOBJECT[4]);
		}
	}

	/// <summary>
	/// Maps 0..4 advance quests 6..10. Any other map advances no quest but still adds one to the
	/// boss kill count in userData0 slot 21.
	/// </summary>
	public void QuestBossKillCountAdd(int mon_stage_num)
	{
		switch (mon_stage_num)
		{
		case 0:
			GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(6);
			break;
		case 1:
			GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(7);
			break;
		case 2:
			GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(8);
			break;
		case 3:
			GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(9);
			break;
		case 4:
			GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(10);
			break;
		}
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 21));
		GameDatabase.GetInstance().DictionarySetData("userData0", 21, (num + 1).ToString());
	}

	/// <summary>
	/// The run speed follows the road background's UV scroll rate times 8 and the current
	/// timeScale, so the legs match the scrolling ground. The poke ball roll always plays at 0.2
	/// speed.
	/// </summary>
	private void MonsterKillPlayerRun()
	{
		animation_Player.Play("P_run");
		ETC_ANIMATION[4].Play("poketball_roll");
		ETC_ANIMATION[4]["poketball_roll"].speed = 0.2f;
		animation_Player["P_run"].speed = sMapping.uvAnimationRate_roadBg.x * (8f * Time.timeScale);
	}
}
