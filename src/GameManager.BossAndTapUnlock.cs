/*
 * Settles boss fights and redraws main-screen UI from saved progress. A boss win or loss resets
 * the boss timers and flags and then rebuilds the monster field through NewStageMonterCreate. That
 * method writes the new stage, map and monster HP back as strings into the GameDatabase "userData"
 * dictionaries before loading the scene content. The skill, rebirth, currency and jewel methods
 * read those same counters to set lock overlays, labels and icons. The tab-unlock methods compare
 * NetworkManager's mi_meter with the unLockMeter thresholds to show, gray or hide the bottom tabs
 * and to open an unlock notice. Several methods share the sb StringBuilder, so StringBuilderRemove
 * is called before each new string is built with it.
 */
using UnityEngine;
using System;
using ScottGarland;
using Boomlagoon.JSON;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// On a win, the boss-fail penalties go back to their starting values and boss timing stops.
	/// Progress advances only if the first monster slot holds 100. The level counter is raised,
	/// saved and sent, and the reward box popup opens last.
	/// </summary>
	public void BossSuccess() // 보스 클리어시 보상 상자 팝업창
	{
		// Option_AutoSkillChange 1 means the skill button image follows the fight state: 0 here
		// and in BossFail, 1 when jumping to a boss.
		if(GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1){
			MainKangtaGrigiButtonImage(0);
		}
		
		// These are the starting points that BossFail steps on every failed attempt: percent and
		// box minimum down by 5 each, drop minus up by 0.1.
		this.bossFailFildTreasurePercent = 100;
		this.bossFailPSdropMinus = 0f;
		this.bossfail_momlineBox_min = 100f;

		this.animation_Player.Play( "P_idle" );
		this.mBossUpdate = false;
		this.mBossAttackStart = false;
		this.bossAttackTime = 0f;
		this.tempBossTime = 0f;
		NGUITools.SetActive(this.ETC_GAMEOBJECT[3], false);
		NGUITools.SetActive(object_boss_direct, false);

		bool rearBo = false;
		// When tempMapNum is 4, a new stage starts at map 0; otherwise the map index is raised by
		// one.
		if(tempNowFourMonster[0] == 100)
		{
			if(tempMapNum == 4)
			{
				rearBo = true;
				NewStageMonterCreate("newStage");
			}
			else
			{
				rearBo = true;
				NewStageMonterCreate("newMap");
			}
		}

		// MapRotateFiverMonsterReset runs after the field has been rebuilt, so it acts on the new
		// stage or map.
		GameDatabase.GetInstance().MapRotateFiverMonsterReset();

		this.mBossFailPsDropMinus = 0;
		// userData0 key 13 is a counter kept as text, so it is parsed, incremented and written
		// back as a string.
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 13));
		GameDatabase.GetInstance().DictionarySetData("userData0", 13, (num + 1).ToString());

		// The map index is read only after NewStageMonterCreate has stored the new value. The
		// label then uses map_name entry biginNum + 1, so map 2 shows entry 3.
		int biginNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
		StringBuilderRemove();
		this.label_SwordView[11].text = sb.Append("Lv").Append(GameDatabase.GetInstance().DictionaryGetData("userData0", 13)).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("map_name")[biginNum + 1]).ToString();

		// The updated dictionaries are persisted before tempMapNum is cleared and the reward popup
		// opens.
		GameDatabase.GetInstance().gInfoValue.DicDataPrefSave("userData2");
		GPGServiceDataManager.OnlyPrefabSave(0);

		this.tempMapNum = 0;
		BossKillBox("boss");
		NetworkManager.Instance.MapInfoUpdateSender();
	}
	/// <summary>
	/// The type string stored on the reward popup is read back in BossKillVideoRewardBoxResult to
	/// pick the sprite family. Clearing updateActionPause lets the game loop run while the box is
	/// shown.
	/// </summary>
	void BossKillBox(string type){
		bosskill_reward.type = type;
		this.POPUP_OPEN(bosskill_reward.gameObject );
		updateActionPause = false;
	}

	/// <summary>
	/// rtg is treated as 1-based: "boss" with rtg 3 gives sprite "boss_kill_bos_2". Any other type
	/// keeps the previous sprite name. rtg is also stored on the video button for its later reward.
	/// </summary>
	public void BossKillVideoRewardBoxResult(int rtg){
		StringBuilderRemove();
		string type = bosskill_reward.type;
		if(type == "boss"){
			bk_vRewardResult.spriteName = sb.Append("boss_kill_bos_").Append((rtg-1).ToString()).ToString();
		}else if(type == "swordLvUp"){
			bk_vRewardResult.spriteName = sb.Append("sword_up_box").Append((rtg-1).ToString()).ToString();
		}
		bk_vRewardResult.MakePixelPerfect();
		bk_vRweardBtn.etcNumber = rtg;

		NGUITools.SetActive(Object_explosion, true);
		POPUP_OPEN(bosskill_VidoeReward);
	}

	// 보스 실패
	public void BossFail(){
		// The treasure percent drops 5 per failure and is held at mBossfail_rBox_min at least, so
		// from 100 three failures give 85.
		this.bossFailFildTreasurePercent = this.bossFailFildTreasurePercent - 5f;
		if (this.bossFailFildTreasurePercent < GameDatabase.GetInstance().gInfoValue.mBossfail_rBox_min)
		{
			this.bossFailFildTreasurePercent = GameDatabase.GetInstance().gInfoValue.mBossfail_rBox_min;
		}

		// The drop minus rises 0.1 per failure and is held at mBossfail_psDrop_min at most.
		// mBossFailPsDropMinus counts failures since the last win, which zeroes it.
		this.bossFailPSdropMinus = this.bossFailPSdropMinus + .1f;
		if(this.bossFailPSdropMinus > GameDatabase.GetInstance().gInfoValue.mBossfail_psDrop_min)
		{
			this.bossFailPSdropMinus = GameDatabase.GetInstance().gInfoValue.mBossfail_psDrop_min;
		}
		this.mBossFailPsDropMinus = this.mBossFailPsDropMinus + 1;

		// Same step-and-clamp rule as the treasure percent, against mBossfail_mlBox_min.
		this.bossfail_momlineBox_min = this.bossfail_momlineBox_min - 5f;
		if (this.bossfail_momlineBox_min < GameDatabase.GetInstance().gInfoValue.mBossfail_mlBox_min)
		{
			this.bossfail_momlineBox_min = GameDatabase.GetInstance().gInfoValue.mBossfail_mlBox_min;
		}
		
		if(GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1){
			MainKangtaGrigiButtonImage(0);
		}
		
		// Every monster currently in the field loses its head-costume cost before the map
		// restarts.
		for(int i=0 ; i<this.now_MonsterObjList.Count ; i++)
		{
			this.now_MonsterObjList[i].bheadCost = 0;
		}

		NGUITools.SetActive(this.ETC_GAMEOBJECT[3], false);
		this.animation_Player.Play("P_idle");

		// "100" is the same value the reMap case of NewStageMonterCreate writes, and the saved box
		// rating is cleared as well.
		GameDatabase.GetInstance().DictionarySetData("userData1" , 4 , "100");
		this.m_FieldSaveTreasureBoxRating = 0;
		// MeterCheck refreshes the advance-or-retreat meter.
		this.MeterCheck(); // 전진 or 후퇴 메터

		this.mBossUpdate = false;
		this.mBossAttackStart = false;
		this.bossAttackTime = 0f;
		this.tempBossTime = 0f;

		// The delay is 5 multiplied by Time.timeScale; at timeScale 2 the boss-direct button is
		// scheduled 10 seconds out.
		Invoke("BossDirectButtonOn" , Time.timeScale * 5f);
		// reMap keeps stage and map, then DelayInvokeAttack resumes play unless a popup is open.
		NewStageMonterCreate("reMap"); // 처음부터 다시하기
		DelayInvokeAttack();
	}

	/// <summary>
	/// Skips the rest of the map and starts the boss immediately. The directBoss path keeps the
	/// saved stage and map and only clears the monster pool in userData2.
	/// </summary>
	public void BossDirectStart() // 보스 바로가기
	{
		if(GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1){
			MainKangtaGrigiButtonImage(1);
		}
		this.mBossUpdate = false;
		this.mBossAttackStart = false;
		this.bossAttackTime = 0f;
		this.tempBossTime = 0f;
		NGUITools.SetActive(this.object_boss_direct, false);
		NewStageMonterCreate("directBoss");
	}

	/// <summary>
	/// Resuming is skipped while a popup is open, so the pause stays until something else clears
	/// updateActionPause.
	/// </summary>
	void DelayInvokeAttack(){
		if(!this.nowPopup)
			this.updateActionPause = false;
	}

	/// <summary>
	/// ty chooses how stage and map change before the field is rebuilt. Any string other than the
	/// four cases leaves stage and map unchanged but still rebuilds a normal field.
	/// </summary>
	void NewStageMonterCreate(string ty)
	{
		int stage = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0));
		int map = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));

		bool bossDir = false;
		this.mBossAttackStart = false;
		this.mBossUpdate = false;

		switch(ty)
		{
		case "newStage":
			this.mOneLineMaxDropPs = 0;
			bossDir = false;
			stage++;

			// Random.Range with ints excludes the upper bound, so this stores 5 to 14.
			// returnMonsterNumber reads that value back from userData1 key 4.
			GameDatabase.GetInstance().DictionarySetData("userData1" , 4 , UnityEngine.Random.Range(5 , 15).ToString());
			map = 0;
			break;
		case "newMap":
			this.mOneLineMaxDropPs = 0;
			bossDir = false;
			map++;

			GameDatabase.GetInstance().DictionarySetData("userData1" , 4 , UnityEngine.Random.Range(5 , 15).ToString());
			break;
		case "reMap":
			this.mOneLineMaxDropPs = 0;
			bossDir = false;
			stage = stage;
			map = map;

			GameDatabase.GetInstance().DictionarySetData("userData1", 4, "100");
			this.m_FieldSaveTreasureBoxRating = 0;
			break;
		case "directBoss":
			bossDir = true;
			break;
		}

		if(!bossDir)
		{
			// The monster list is rebuilt before the progress values below are written.
			this.CreateMonsterList();
			bool active4 = false;
			// With city ability 4 active, a normal advance skips one extra map, but a restart does
			// not. The map wraps at 5, so stage 3 map 4 becomes stage 4 map 0.
			if(CityAbility.getInstance().CityActive4() && ty != "reMap")
			{
				map++;
				if(map >= 5)
				{
					map = 0;
					stage++;
				}
				active4 = true;
				this.etc_sprEffect[12].enabled = true;
			}

			GameDatabase.GetInstance().DictionarySetData("userData1", 0, stage.ToString());
			GameDatabase.GetInstance().DictionarySetData("userData1", 1, map.ToString());

			// userData1 key 2 is reset to 1, and the same value is passed to GetMonsterHp.
			int userData14 = 1;
			GameDatabase.GetInstance().DictionarySetData("userData1", 2, userData14.ToString());

			// The relic check runs only after the skipped map has been saved.
			if(active4)
				GameDatabase.GetInstance().gInfoValue.Relics293031Check();

			StringBuilderRemove();
			// The HP key combines stage and map, for example "hp_monster_3_2". The BigInteger
			// result is stored as text in userData1 key 3.
			string hpData = sb.Append("hp_monster_").Append(stage).Append("_").Append(map).ToString();

			BigInteger userData3 = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(hpData , userData14);
			GameDatabase.GetInstance().DictionarySetData("userData1", 3, userData3.ToString()); // 현재 몬스터 체력
		}
		else if(bossDir)
		{
			// The boss path keeps progress but empties the userData2 pool that returnMonsterNumber
			// draws from.
			if(GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
				GameDatabase.GetInstance().userDicData["userData2"].Clear();
		}
		
		this.tempNowFourMonster.Clear();

		// The manager reference is dropped, so MonsterEnemyInit has to assign a new one before
		// BossHeadCostume is called on the boss path.
		this.now_MonsterObjMng = null;

		// Only a normal field reloads the stage map; the boss path reuses the scene already
		// loaded.
		if(!bossDir)
			this.StageMapLoad("basicgame");

		this.MonsterEnemyInit("basicgame");

		if(bossDir)
			this.now_MonsterObjMng.BossHeadCostume();
	}

	//몬스터에서 자신이 아닌것(noNum)에서 랜덤으로 하나를 반환
	int returnMonsterNumber(int noNum , string type){
		// list and temp are shared fields, so they are emptied at the start of every call.
		list.Clear();
		temp.Clear();
		// userData1 key 4 holds the value written in NewStageMonterCreate (5–14 or "100").
		int userData19 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 4));
		int results=0;
		if(GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
		{
			// Pool keys 0 to 99 are probed, and each present entry is parsed as a monster number.
			for( int i = 0; i< 100; i++)
			{
				if(GameDatabase.GetInstance().userDicData["userData2"].ContainsKey(i))
				{
					temp.Add(int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData2", i)));
				}
			}
		}

		// Only when the pool has at least 15 entries is the first entry equal to the key 4 value
		// removed.
		if(temp.Count>14){
			for(int i = 0; i< temp.Count ; i++){
				if(temp[i]==userData19){
					temp.RemoveAt(i);
					break;
				}
			}
		}

		// A candidate must differ from noNum and must not already be in tempNowFourMonster.
		for(int i = 0 ; i < temp.Count ; i++)
		{
			int addDa = temp[i];
			if(noNum != addDa)
			{
				bool hasE = false;
				for(int j = 0 ; j < this.tempNowFourMonster.Count ; j++)
				{
					if(this.tempNowFourMonster[j] == addDa)
						hasE = true;
				}

				if(!hasE)
					this.list.Add(addDa);
			}
		}
		// Entries are drawn at random and removed until the list is empty. results is overwritten
		// on each accepted draw, so the last accepted one is returned. It stays 0 when no
		// candidate is left or tempNowFourMonster is empty.
		while(0 < this.list.Count)
		{
			int a = UnityEngine.Random.Range(0 , this.list.Count);
			int b = this.list[a];
			for(int i = 0 ; i < this.tempNowFourMonster.Count ; i++)
			{
				if( this.tempNowFourMonster[i] != b &&  b != noNum)
				{
					results = b;
					break;
				}
			}
			this.list.RemoveAt(a);
		}

		return results;
	}

	/// <summary>
	/// The progress value comes from userData0 key 0, or from userData16 key 7 in the day dungeon.
	/// Levels 10, 25, 55 and 80 lift lock overlays 0 to 3, so level 30 unlocks the first two.
	/// </summary>
	void SkillLockUnLock()
	{
		int map = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

		if(this.gType == GameType.DayDungeon)
			map = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));

		if(GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
		{
			// Monster number 20 switches the auto skill image to state 1; every other number uses
			// state 0.
			if(now_MonsterObjMng.enemy_num == 20)
				MainKangtaGrigiButtonImage(1);
			else
				MainKangtaGrigiButtonImage(0);
		}

		if(map >= 10)
		{
			NGUITools.SetActive(this.object_buttonlock[0], false);
		}
		else
		{
			NGUITools.SetActive(this.object_buttonlock[0], true);
			this.mSkillBtn_Kg_Name[0].text = string.Empty;

		}

		if(map >= 25)
		{
			NGUITools.SetActive(this.object_buttonlock[1], false);
			StringBuilderRemove();
			this.label_etc[0].text = "x2";
		}
		else
		{
			NGUITools.SetActive(this.object_buttonlock[1], true);
			this.label_etc[0].text = string.Empty;
		}
		
		if(map >= 55)
		{
			NGUITools.SetActive(this.object_buttonlock[2], false);
		}
		else
		{
			NGUITools.SetActive(this.object_buttonlock[2], true);
			this.mSkillBtn_Kg_Name[1].text = string.Empty;
		}

		if(map >= 80)
		{
			NGUITools.SetActive(object_buttonlock[3], false);
			StringBuilderRemove();
			this.label_etc[1].text = "x5";
		}
		else
		{
			NGUITools.SetActive(this.object_buttonlock[3], true);
			this.label_etc[1].text = string.Empty;
		}

		// The rebirth lock and consumable labels are refreshed last, from the same saved data.
		RecoveryLevelLock();
		CounsumeItemMainLabel();
		AttackItemMainIcon();
	}

	/// <summary>
	/// Reads the purchase flags for consumables 1 to 3 and the stored boost values, then shows
	/// counts, ON/OFF text and active markers on both the main and result screens.
	/// </summary>
	public void CounsumeItemMainLabel(){
		int userData21_expend = EncryptedPlayerPrefs.GetInt("userData21_expend_value3_t");
		// i takes 1 to 3, but only 1 and 2 have switch cases, so ia_expend3 is not changed here.
		for (int i = 1; i < 4; i++) {
			StringBuilderRemove();
			string key = sb.Append("userData21_expend").Append(i).ToString();
			int keyValue = EncryptedPlayerPrefs.GetInt(key);
			if(keyValue == 0){
				switch(i){
				case 1: ia_expend1 = InAppExpendState_1.OFF; break;
				case 2: ia_expend2 = InAppExpendState_2.OFF; break;
				}
			}else{
				switch(i){
				case 1: ia_expend1 = InAppExpendState_1.ON; break;
				case 2: ia_expend2 = InAppExpendState_2.ON; break;
				}
			}
		}


		//refresh expend1
		int userData21_expend_value1 = EncryptedPlayerPrefs.GetInt("userData21_expend_value1");
		// The shown count adds the city's free production, so 5 items plus 2 free gives "x7".
		int ex_charge1 = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(1) + CityAbility.getInstance().FreeProgucedCount(5);
		StringBuilderRemove();
		string refrexChar = sb.Append("x").Append(ex_charge1).ToString();
		label_etc[9].text = refrexChar;
		object_expend_resultCnt[1].text = refrexChar;
		if(ia_expend1 == InAppExpendState_1.ON)
		{
			NGUITools.SetActive(object_expend_mainActive[1], true);
			NGUITools.SetActive(object_expend_resultActive[1], true);
			label_etc[10].text = "ON";
			object_expend_resultOnOff[1].text = "ON";

			// A stored value of 0 is displayed as "10".
			if(userData21_expend_value1 == 0){
				label_main_expend1.text = "10";
				label_result_expend1.text = "10";
			}else{
				label_main_expend1.text = userData21_expend_value1.ToString();
				label_result_expend1.text = userData21_expend_value1.ToString();
			}
		}else
		{
			NGUITools.SetActive(object_expend_mainActive[1], false);
			NGUITools.SetActive(object_expend_resultActive[1], false);
			label_etc[10].text = "OFF";
			object_expend_resultOnOff[1].text = "OFF";
		}

		//refex expend2
		float userData21_expend_value2 = EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
		int ex_charge2 = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(2) + CityAbility.getInstance().FreeProgucedCount(6);
		StringBuilderRemove();
		string refex = sb.Append("x").Append(ex_charge2).ToString();
		label_etc[11].text = refex;
		object_expend_resultCnt[2].text = refex;
		if(ia_expend2 == InAppExpendState_2.ON)
		{
			NGUITools.SetActive(object_expend_mainActive[2], true);
			NGUITools.SetActive(object_expend_resultActive[2], true);
			label_etc[12].text = "ON";
			object_expend_resultOnOff[2].text = "ON";

			// Nonzero values use two decimals, so 1.5 shows "+1.50%".
			if(userData21_expend_value2 == 0.00f){
				label_main_expend2.text = "0%";
				label_result_expend2.text = "0%";
			}else{
				StringBuilderRemove();
				string result2 = sb.Append("+").Append(userData21_expend_value2.ToString("N2")).Append("%").ToString();
				
				label_main_expend2.text = result2;
				label_result_expend2.text = result2;
			}
		}else
		{
			NGUITools.SetActive(object_expend_mainActive[2], false);
			NGUITools.SetActive(object_expend_resultActive[2], false);
			label_etc[12].text = "OFF";
			object_expend_resultOnOff[2].text = "OFF";
		}

		//refex expend3
		if(ia_expend3 == InAppExpendState_3.ON)
		{
			// Item 3 is marked active only when its flag is ON and the "value3_t" counter is above
			// zero. When the flag is ON but the counter is zero, the markers keep their state.
			if(userData21_expend > 0)
			{
				NGUITools.SetActive(object_expend_mainActive[3], true);
				NGUITools.SetActive(object_expend_resultActive[3], true);
			}
		}else
		{
			NGUITools.SetActive(object_expend_mainActive[3], false);
			NGUITools.SetActive(object_expend_resultActive[3], false);
		}
	}

	/// <summary>
	/// reb is the first JuvenInfo(-1) entry minus 1. An entry of 0 gives level 30, and an entry of
	/// -10 gives the last RecoveryLevel. Otherwise reb indexes RecoveryLevel, so an entry of 3
	/// reads RecoveryLevel[2]. City ability 8 then lowers the requirement.
	/// </summary>
	public void RecoveryLevelLock(){
		int reb = GameDatabase.GetInstance().gInfoValue.JuvenInfo(-1)[0] - 1;
		int tempLv = 1;
		if(reb != -1 && reb != -11){
			tempLv = GameDatabase.GetInstance().RecoveryLevel[reb];
		}else if(reb == -1){
			tempLv = 30;
		}else{
			tempLv = GameDatabase.GetInstance().RecoveryLevel[GameDatabase.GetInstance().RecoveryLevel.Count-1];
		}
		tempLv -= CityAbility.getInstance().CityActive8();
		// The text file stores line breaks as a literal backslash-n, which is turned into a real
		// newline.
		string result = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[265].Replace("\\n","\n");
		StringBuilderRemove();
		// English puts the level and text on separate lines; other languages join them with a
		// space.
		label_etc[4].text = sb.Append("Lv").Append(tempLv).Append(_language == "EN" ? "\n" : " ").Append(result).ToString();
		int userData19 = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0" ,0));
		// The rebirth button is enabled once the level in userData0 key 0 reaches the required
		// level.
		if(userData19 >= tempLv)
		{
			txt_RebirthButton.text = result;
			spr_RebirthButton.color = Color.white;
			NGUITools.SetActive(object_buttonlock[4], false);
		}
		else
		{
			txt_RebirthButton.text = string.Empty;
			spr_RebirthButton.color = Color.gray;
			NGUITools.SetActive(object_buttonlock[4], true);
		}

		spr_RebirthButton.MakePixelPerfect();
	}

	public void MoneyLabelRefresh()
	{
		label_SwordView[7].text = string.Format("{0:n0}", ConvertMoneyToString(GetAllMoney().ToString()));
	}

	/// <summary>
	/// type picks which currency labels are redrawn, and bo turns on their effect sprites. meraType
	/// (userData0 key 6) decides what label 6 shows: 0 or 1 show the stone count, 2 shows
	/// HighStonAll, and other values leave it.
	/// </summary>
	public void MoneyViewRefresh(string type , bool bo = false)
	{
		int meraType = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0" ,6));

		switch(type)
		{
		case "all":
			// The "all" case redraws potions, stones, money, diamonds and battle coins, then
			// refreshes the making tab.
			int m = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0" ,3));
			StringBuilderRemove();
			label_SwordView[5].text = sb.Append("x").Append(string.Format("{0:n0}", m)).ToString();

			if(meraType == 0 || meraType == 1)
			{
				int m2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0" ,4));
				StringBuilderRemove();
				label_SwordView[6].text = sb.Append("x").Append(string.Format("{0:n0}", m2)).ToString();
				if(bo)
					this.etc_sprEffect[2].enabled = true;
			}
			else if(meraType == 2)
			{
				int m2 = GameDatabase.GetInstance().gInfoValue.HighStonAll();
				StringBuilderRemove();
				label_SwordView[6].text = sb.Append("x").Append(string.Format("{0:n0}", m2)).ToString();
				if(bo)
					this.etc_sprEffect[2].enabled = true;
			}

			MoneyLabelRefresh();
			
			if(bo)
			{
				this.etc_sprEffect[0].enabled = true;
				this.etc_sprEffect[1].enabled = true;
			}

			int m3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0" , 44));
			StringBuilderRemove();
			label_SwordView[16].text = sb.Append("x").Append(string.Format("{0:n0}", m3)).ToString();

			StringBuilderRemove();
			label_SwordView[19].text = sb.Append("x").Append(string.Format("{0:n0}", NetworkManager.Instance.mi_battle_coin)).ToString();

			MakingTapOpenHighTapRef();
			break;

		case "battle_coin":
			StringBuilderRemove();
			label_SwordView[19].text = sb.Append("x").Append(string.Format("{0:n0}", NetworkManager.Instance.mi_battle_coin)).ToString();
			
			if(bo)
				this.etc_sprEffect[13].enabled = true;
			break;

		case "potion":
			int m4 = GameDatabase.GetInstance().gInfoValue.PotionAll();
			StringBuilderRemove();
			label_SwordView[5].text = sb.Append("x").Append(string.Format("{0:n0}", m4)).ToString();
			if(bo)
				this.etc_sprEffect[1].enabled = true;
			break;

		case "ston":
			// "ston" only updates when meraType is 0 or 1, while "h1ston" always writes
			// HighStonAll.
			if(meraType == 0 || meraType == 1)
			{
				int m5 = GameDatabase.GetInstance().gInfoValue.StonAll();
				StringBuilderRemove();
				label_SwordView[6].text = sb.Append("x").Append(string.Format("{0:n0}", m5)).ToString();
				if(bo)
					this.etc_sprEffect[2].enabled = true;
			}
			break;

		case "h1ston":
				int m7 = GameDatabase.GetInstance().gInfoValue.HighStonAll();
				StringBuilderRemove();
				label_SwordView[6].text = sb.Append("x").Append(string.Format("{0:n0}", m7)).ToString();
				if(bo)
					this.etc_sprEffect[2].enabled = true;
			break;

		case "money":
			MoneyLabelRefresh();
			if(bo)
				this.etc_sprEffect[0].enabled = true;
			break;

		case "diamond":
			int m8 = GameDatabase.GetInstance().gInfoValue.DiamondAll();
			StringBuilderRemove();
			label_SwordView[16].text = sb.Append("x").Append(string.Format("{0:n0}", m8)).ToString();
			if(bo)
				this.etc_sprEffect[9].enabled = true;
			break;
		}
	}
	#region 보석

	/// <summary>
	/// Picks the slot data for the current sword plan and draws five jewel icons with matching glow
	/// effects. A null slot record leaves the icons as they are.
	/// </summary>
	public void SwordJewelryMainIcon()
	{
		int userData19 = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0" ,0));
		int planNum = GameDatabase.GetInstance().SsSwordLvAtlasLv(userData19);

		if(this.gType == GameType.DayDungeon)
			planNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16" , 7));

		JSONObject jryInfo = NewJewelryDataBase.NowSwordSlotInfo(planNum);

		if(jryInfo != null)
		{
			for(int i = 1 ; i <= 5 ; i++)
			{
				StringBuilderRemove();
				string slotKey = sb.Append("ss_slot").Append(i).ToString();
				StringBuilderRemove();
				string levelKey = sb.Append("ss_level").Append(i).ToString();
				// Each slot record holds ss_slotN and ss_levelN as strings for N from 1 to 5.
				int slot = int.Parse(jryInfo[slotKey].Str);
				int level = int.Parse(jryInfo[levelKey].Str);

				// A filled slot shows sprite "jewelry_<slot>_<level-1>", so slot 2 at level 3
				// gives "jewelry_2_2". Slot -1 shows "slot_no", and an empty slot shows "No".
				if(slot != -1 && level > 0)
				{
					StringBuilderRemove();
					this.SwordJewelryInfo[i - 1].spriteName = sb.Append("jewelry_").Append(slot).Append("_").Append(level - 1).ToString();
					// Entries 0, 3 and 4 of the color animation become transparent and entries 1
					// and 2 take the slot's color, so at least five entries are needed. The array
					// is assigned back to apply it.
					Color[] changeClolor = main_eff_sword_jry_list[i-1].colorAnimation;
					changeClolor[0].a = 0.0f;
					changeClolor[1] = main_eff_jry_color[slot];
					changeClolor[2] = main_eff_jry_color[slot];
					changeClolor[3].a = 0.0f;
					changeClolor[4].a = 0.0f;
					main_eff_sword_jry_list[i-1].colorAnimation = changeClolor;
					if(!this.main_eff_sword_jry_list[i - 1].gameObject.activeSelf){
						NGUITools.SetActive(this.main_eff_sword_jry_list[i - 1].gameObject, true);
					}
				}
				else
				{
					if(slot == -1)
						this.SwordJewelryInfo[i - 1].spriteName = "slot_no";
					else
						this.SwordJewelryInfo[i - 1].spriteName = "No";

					if(this.main_eff_sword_jry_list[i - 1].gameObject.activeSelf){
						NGUITools.SetActive(this.main_eff_sword_jry_list[i - 1].gameObject, false);
					}
				}

				this.SwordJewelryInfo[i - 1].MakePixelPerfect();
			}
		}
	}

	#endregion
	#region TAP UnLock
	/// <summary>
	/// Compares mi_meter with unLockMeter to lay out the five bottom tabs. Reached tabs are shown
	/// full, the first unreached one is shown gray, and the rest are hidden. A new unlock outside
	/// the "start" call also sends map and user info.
	/// </summary>
	public void TapUnLockButton(string callType = ""){
		int myMeter = NetworkManager.Instance.mi_meter;
		bool saBo = false;
		// Reaching the last threshold opens every tab. The notice for the last tab is skipped when
		// called with "start".
		if(myMeter >= unLockMeter[unLockMeter.Length-1]){
			for(int i=0; i<unLockMeter.Length; i++){
				UnLockTap_iconbg[i].spriteName = "main-copy_60";
				UnLockTap_iconbg[i].width = 116;
				UnLockBoxC[i].size = defBottomBox;
				UnLockTap[i].transform.localPosition = bottomPos[i];
				NGUITools.SetActive(UnLockTap[i], true);
			}
			if(callType != "start"){
				TapUnLockPopUpNoti(unLockMeter.Length-1);
				saBo = true;
			}
			tapLockEndMeter = true;
		}else{
			int meterf = unLockMeter.Length;
			int endOut = -1;
			bool endOutBo = false;
			for(int i=0; i<unLockMeter.Length; i++){
				if(myMeter >= unLockMeter[i]){
					UnLockTap_iconbg[i].spriteName = "main-copy_60";
					UnLockTap_iconbg[i].width = 116;
					UnLockBoxC[i].size = defBottomBox;
					UnLockTap[i].transform.localPosition = bottomPos[i];
					NGUITools.SetActive(UnLockTap[i], true);
					// An exact threshold match raises mi_meter by one, so a later call does not
					// show the same notice again.
					if(callType != "start" && myMeter == unLockMeter[i]){
						NetworkManager.Instance.mi_meter = NetworkManager.Instance.mi_meter+1;
						TapUnLockPopUpNoti(i);
						saBo = true;
					}
					if(i==meterf){
						tapLockEndMeter = true;
					}
				}else{
					if(!endOutBo){
						endOut = i;
						endOutBo = true;
					}
				}
			}
			if(endOut != -1){
				int outF = endOut;
				NGUITools.SetActive(UnLockTap[outF], true);
				UnLockTap_iconbg[outF].spriteName = "main-copy_61";
				UnLockTap_iconbg[outF].width = nextBottomSprX[outF];
				UnLockBoxC[outF].size = nextBottomBoxX[outF];
				UnLockTap[outF].transform.localPosition = nextBottomGrayPos[outF];
				// When the next locked tab is index 3, tab 4 is also shown gray. endOut is raised
				// so the hide loop starts after it.
				if(endOut == 3){
					UnLockTap_iconbg[endOut+1].spriteName = "main-copy_61";
					UnLockTap_iconbg[endOut+1].width = nextBottomSprX[endOut+1];
					UnLockBoxC[endOut+1].size = nextBottomBoxX[endOut+1];
					UnLockTap[endOut+1].transform.localPosition = nextBottomGrayPos[endOut+1];
					NGUITools.SetActive(UnLockTap[endOut+1], true);
					endOut++;
				}
			}
			for(int i=endOut+1; i<unLockMeter.Length; i++){
				NGUITools.SetActive(UnLockTap[i], false);
			}
		}
		if(saBo){
			NetworkManager.Instance.MapInfoUpdateSender();
			NetworkManager.Instance.UserInfoSender();
		}
	}
	// 새로 팝업창이 열릴때 탭을 보여줘라
	public void TapUnLockPopUpNoti(int tapNum, string rePop = ""){
		if(tapUnLockNoti == null){
			GameObject g = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_unlock_info"));
			g.transform.parent = swordUiBoxPnt.transform;
			PrefabCreatePRSDefalt(g);
			tapUnLockNoti = g.GetComponent<TapUnLockNotice>();
			Transform[] tempList = g.GetComponentsInChildren<Transform>();
			foreach(Transform t in tempList){
				if(t.name == "tap0"){
					tapUnLockList[0] = t.gameObject;
				}
				if(t.name == "tap1"){
					tapUnLockList[1] = t.gameObject;
				}
				if(t.name == "tap2"){
					tapUnLockList[2] = t.gameObject;
				}
				if(t.name == "tap3"){
					tapUnLockList[3] = t.gameObject;
				}
				if(t.name == "tap4"){
					tapUnLockList[4] = t.gameObject;
				}
				// 무브
				if(t.name == "Button0"){
					tapUnLockMoveTapBtn[0] = t.gameObject;
				}
				if(t.name == "Button1"){
					tapUnLockMoveTapBtn[1] = t.gameObject;
				}
				if(t.name == "Button2"){
					tapUnLockMoveTapBtn[2] = t.gameObject;
				}
				if(t.name == "Button3"){
					tapUnLockMoveTapBtn[3] = t.gameObject;
				}
				if(t.name == "Button4"){
					tapUnLockMoveTapBtn[4] = t.gameObject;
				}
				if(t.name == "Button4_bList"){
					tapUnLockMoveTap4_bList = t.gameObject;
				}
			}
		}
		for(int i=0; i<tapUnLockList.Length; i++){
			NGUITools.SetActive(tapUnLockList[i], false);
		}
		// The "tuto" call hides the move button for the tab, while other calls show it. For tab 4
		// the extra list object is toggled the opposite way.
		if(rePop == "tuto"){
			NGUITools.SetActive(tapUnLockMoveTapBtn[tapNum], false);
			if(tapNum == 4){
				NGUITools.SetActive(tapUnLockMoveTap4_bList, true);
			}
		}else{
			NGUITools.SetActive(tapUnLockMoveTapBtn[tapNum], true);
			if(tapNum == 4){
				NGUITools.SetActive(tapUnLockMoveTap4_bList, false);
			}
		}
		tapUnLockNoti.openTapNumber = tapNum;
		POPUP_OPEN(tapUnLockNoti.gameObject);
	}

	/// <summary>
	/// Maps tab names to unLockMeter indices 0 to 4 and returns whether mi_meter has reached that
	/// threshold. Unknown names return false without a popup. A locked tab with cType "pop" shows
	/// notice 192 with the required meter value.
	/// </summary>
	public bool TapLockCheck(string tapName, string cType){
		bool results = false;
		string[] value = new string[1]{"10"};
		int myMeter = NetworkManager.Instance.mi_meter;
		switch(tapName){
		case "making":
			if(myMeter >= unLockMeter[0]){
				results = true;
			}else{
				value[0] = unLockMeter[0].ToString();
			}
			break;
		case "costume":
			if(myMeter >= unLockMeter[1]){
				results = true;
			}else{
				value[0] = unLockMeter[1].ToString();
			}
			break;
		case "dungeon":
			if(myMeter >= unLockMeter[2]){
				results = true;
			}else{
				value[0] = unLockMeter[2].ToString();
			}
			break;
		case "jewelry":
			if(myMeter >= unLockMeter[3]){
				results = true;
			}else{
				value[0] = unLockMeter[3].ToString();
			}
			break;
		case "city":
			if(myMeter >= unLockMeter[4]){
				results = true;
			}else{
				value[0] = unLockMeter[4].ToString();
			}
			break;
		default: return false;
		}
		
		if(cType == "pop" && !results){
			NotiTextPopUp(192 , value, ButtonTag.PopUpCloseNoAction, false, true);
		}
		return results;
	}
	#endregion

	/// <summary>
	/// Plan levels up to 100 use the 1–100 atlas and higher ones use the 101–130 atlas, so 120
	/// selects the second atlas for both sword sprites and the upgrade result.
	/// </summary>
	void SwordAtlasChange(int sword_lv)
	{
		int t = GameDatabase.GetInstance().SsSwordLvAtlasLv(sword_lv);

		if(t <= 100)
		{
			sprite_sword[0].atlas = atlas_sword_1_100;
			sprite_sword[1].atlas = atlas_sword_1_100;
			upgradeResultSword.atlas = atlas_sword_1_100;
		}
		else if(t > 100)
		{
			sprite_sword[0].atlas = atlas_sword_101_130;
			sprite_sword[1].atlas = atlas_sword_101_130;
			upgradeResultSword.atlas = atlas_sword_101_130;
		}
	}
}
