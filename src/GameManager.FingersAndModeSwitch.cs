/*
 * Handles several per-session game duties on the shared GameManager: a random reward roll after a
 * video that can grant a timed free finger buff with a one-hour lockout, city timer notices
 * scheduled through Invoke, a per-call tick that advances the server clock and every countdown,
 * the startup sequence, and switching between the basic game and the boss dungeon. A mode switch
 * is a timed Invoke chain that moves gType from GamePause to GameTypeChangeWait and then to the
 * target mode, so input and updates can see the in-between states. State is shared through
 * GameDatabase dictionary fields, EncryptedPlayerPrefs keys and NetworkManager.Instance fields,
 * which other methods read as well as these. Every Invoke and WaitForSeconds delay is multiplied
 * by Time.timeScale; these waits run on scaled time, so the two cancel and the delay stays in real
 * seconds while the scale is constant.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;
public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Rolls 0–99: below 10 tries the first free buff, 10–14 tries the second, and 15 and above
	/// grants nothing. So the odds are 10% and 5% before the first-day override.
	/// </summary>
	public void VideoCompleteRandomFinger()
	{
		int num = UnityEngine.Random.Range(0, 100);
		if (NetworkManager.Instance.FirstDay)
		{
			int num2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
			if (num2 >= 30 && EncryptedPlayerPrefs.GetInt("FirstUserRandomMagicFinger") == 0)
			{
				// On the first day, at level field 30 or more, the first call forces a roll of 14,
				// which lands in the second branch (VideoRandomMindFinger). The next forced roll
				// is 4, which lands in the first branch. Each pref flag makes its override happen
				// only once.
				num = 14;
				EncryptedPlayerPrefs.SetInt("FirstUserRandomMagicFinger", 1);
			}
			else if (num2 >= 30 && EncryptedPlayerPrefs.GetInt("FirstUserRandomMindFinger") == 0)
			{
				num = 4;
				EncryptedPlayerPrefs.SetInt("FirstUserRandomMindFinger", 1);
			}
		}
		if (num < 10)
		{
			// FreeFinger1Houe[0] is set after a grant and cleared by MagicFingerVideoFreeNextTime,
			// so this branch grants at most once per hour of that coroutine.
			if (!this.FreeFinger1Houe[0])
			{
				int num3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 15));
				if (num3 == 0)
				{
					// Seeds an unset key with "0", because int.Parse on an empty string throws a
					// FormatException.
					if (EncryptedPlayerPrefs.GetString("LocalPushMagicFinger") == string.Empty)
					{
						EncryptedPlayerPrefs.SetString("LocalPushMagicFinger", "0");
					}
					int num4 = int.Parse(EncryptedPlayerPrefs.GetString("LocalPushMagicFinger"));
					int @int = EncryptedPlayerPrefs.GetInt("VideoFreeMagicFinger");
					// The buff is granted only when the push counter and the video-buff counter
					// are both at or below zero and the NetworkManager period flag is off. This
					// keeps it from stacking on an active buff.
					if (num4 <= 0 && @int <= 0 && !NetworkManager.Instance.m_period_magicfinger)
					{
						this.VideoRandomMagicFinger();
						// StartCoroutine runs the coroutine up to its first yield, so the one-hour
						// wait is pending before the lock flag below is set.
						base.StartCoroutine(this.MagicFingerVideoFreeNextTime());
						this.FreeFinger1Houe[0] = true;
					}
				}
			}
		}
		else if (num < 15)
		{
			if (!this.FreeFinger1Houe[1])
			{
				int num5 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 16));
				if (num5 == 0)
				{
					if (EncryptedPlayerPrefs.GetString("LocalPushMindFinger") == string.Empty)
					{
						EncryptedPlayerPrefs.SetString("LocalPushMindFinger", "0");
					}
					int num6 = int.Parse(EncryptedPlayerPrefs.GetString("LocalPushMindFinger"));
					int int2 = EncryptedPlayerPrefs.GetInt("VideoFreeMindFinger");
					if (num6 <= 0 && int2 <= 0 && !NetworkManager.Instance.m_period_mindfinger)
					{
						this.VideoRandomMindFinger();
						base.StartCoroutine(this.MindFingerVideoFreeNextTime());
						this.FreeFinger1Houe[1] = true;
					}
				}
			}
		}
	}

	private IEnumerator MagicFingerVideoFreeNextTime()
	{
		// With timeScale 2 the wait is 7200 scaled seconds, which is 3600 real seconds. With
		// timeScale 0 at the moment of the call the wait is zero and the lock clears on the next
		// frame.
		yield return new WaitForSeconds(3600f * Time.timeScale);
		this.FreeFinger1Houe[0] = false;
		yield break;
	}

	private IEnumerator MindFingerVideoFreeNextTime()
	{
		yield return new WaitForSeconds(3600f * Time.timeScale);
		this.FreeFinger1Houe[1] = false;
		yield break;
	}

	private void FingerInstPopUp(string fgr_instName)
	{
		// Instantiates the named prefab, parents it under the shared popup root, resets its
		// transform with PrefabCreatePRSDefalt, and opens it through POPUP_OPEN.
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(GameDatabase.LoadPrefab(fgr_instName));
		gameObject.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt(gameObject);
		this.POPUP_OPEN(gameObject);
	}

	private void VideoRandomMagicFinger()
	{
		// Stores 300 in the counter that VideoCompleteRandomFinger checks, so no further free
		// grant of this kind is rolled while it stays above zero.
		EncryptedPlayerPrefs.SetInt("VideoFreeMagicFinger", 300);
		this.MagicFingerUseState();
		this.FingerInstPopUp("popup_video_free_magicfinger");
	}

	private void VideoRandomMindFinger()
	{
		EncryptedPlayerPrefs.SetInt("VideoFreeMindFinger", 300);
		this.MindFingerUseState();
		this.FingerInstPopUp("popup_video_free_mindfinger");
	}

	public void AngelFingerUserState()
	{
		// Field 35 equal to "1" enables the angel finger without a timer. Otherwise a positive
		// buff_angel_time enables it and starts the VideoAngelFinger coroutine. In every other
		// case it is disabled and its button hidden.
		if (GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "1")
		{
			GameDatabase.GetInstance().gInfoValue.AngelFinger = true;
			NGUITools.SetActive(this.object_mFinger_btn[2].gameObject, true);
		}
		else if (EncryptedPlayerPrefs.GetInt("buff_angel_time") > 0)
		{
			GameDatabase.GetInstance().gInfoValue.AngelFinger = true;
			base.StartCoroutine(this.VideoAngelFinger());
			NGUITools.SetActive(this.object_mFinger_btn[2].gameObject, true);
		}
		else
		{
			GameDatabase.GetInstance().gInfoValue.AngelFinger = false;
			NGUITools.SetActive(this.object_mFinger_btn[2].gameObject, false);
		}
	}

	public void FingerPerionUseState()
	{
	}

	private void FacebookActivateApp()
	{
		// Returns early when AppCountry() is "JP", so the FB SDK is neither initialised nor told
		// about app activation there.
		if (NetworkManager.Instance.AppCountry() == "JP")
		{
			return;
		}
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
		}
		else
		{
			// When the SDK is not yet initialised, ActivateApp runs in the Init callback instead
			// of immediately.
			FB.Init(delegate
			{
				FB.ActivateApp();
			}, null, null);
		}
		// FB.Init completes asynchronously, so on the Init path this log can print false even
		// though activation follows.
		Debug.Log("FB.IsInitialized:" + FB.IsInitialized);
	}

	public void WordMapOpen()
	{
		this.POPUP_OPEN(this.inst_word_map);
	}

	public void CityNotice()
	{
		// Cancels both pending notices and clears the flags and sprites first, so repeated calls
		// never leave an older, later timer running next to the new one.
		this.CancelInvoke("CityFreeProdCompleteNotice");
		this.CancelInvoke("CityCreateCompleteNotice");
		this.CityNotiCancel();
		bool flag = false;
		if (CityAbility.getInstance().CityData != null)
		{
			JSONArray cityData = CityAbility.getInstance().CityData;
			// An empty array returns here, which also skips the c1_abilityOfOff update at the end.
			if (cityData.Length == 0)
			{
				return;
			}
			long num = 0L;
			long num2 = 0L;
			long mSvTime = NetworkManager.Instance.mSvTime;
			List<long> list = new List<long>();
			List<long> list2 = new List<long>();
			for (int i = 0; i < cityData.Length; i++)
			{
				int num3 = int.Parse(cityData[i].Obj["c_city"].Str);
				long num4 = long.Parse(cityData[i].Obj["c_time"].Str);
				long num5 = long.Parse(cityData[i].Obj["c_build_time"].Str);
				if (num3 == 1)
				{
					flag = true;
				}
				if (num4 > 0L)
				{
					// Remaining time is the entry's end time minus the server clock. Overdue
					// entries are clamped to 1 so their notice fires after one second. For
					// example, c_time 1000 with mSvTime 1005 gives -5, which becomes 1.
					long num6 = num4 - mSvTime;
					if (num6 < 0L)
					{
						num6 = 1L;
					}
					list.Add(num6);
				}
				if (num5 > 0L)
				{
					long num7 = num5 - mSvTime;
					if (num7 < 0L)
					{
						num7 = 1L;
					}
					list2.Add(num7);
				}
			}
			if (list.Count > 0)
			{
				// Sorts ascending so the soonest-finishing entry decides the delay; only one
				// notice is scheduled per kind.
				list.Sort();
				num2 = list[0];
				// (long)Time.timeScale truncates the scale. A scale of 1.5 schedules 120 remaining
				// seconds at 120, while a scale of 0.5 truncates to 0 and the notice fires at
				// once.
				this.Invoke("CityFreeProdCompleteNotice", (float)((long)Time.timeScale * num2));
			}
			else
			{
				this.city_Time_Notice = false;
			}
			if (list2.Count > 0)
			{
				list2.Sort();
				num = list2[0];
				this.Invoke("CityCreateCompleteNotice", (float)((long)Time.timeScale * num));
			}
			else
			{
				this.city_bTime_Notice = false;
			}
		}
		// flag stays false when no entry has c_city 1 or when CityData is null, and in both cases
		// the pref is set to 1.
		if (!flag)
		{
			EncryptedPlayerPrefs.SetInt("c1_abilityOfOff", 1);
		}
	}

	private void CityFreeProdCompleteNotice()
	{
		// Only sprite 10 is turned on here, while CityNotiCancel turns off both 10 and 11.
		this.etc_sprEffect[10].enabled = true;
		this.city_Time_Notice = true;
	}

	private void CityCreateCompleteNotice()
	{
		this.city_bTime_Notice = true;
	}

	public void CityNotiCancel()
	{
		this.etc_sprEffect[10].enabled = false;
		this.etc_sprEffect[11].enabled = false;
		this.city_Time_Notice = false;
		this.city_bTime_Notice = false;
	}

	private void GameActionStart()
	{
		// Resets the player animation root to a fixed pose before any coroutine starts moving it.
		this.animation_Player.transform.localPosition = new Vector3(-20f, -1f, 0f);
		this.animation_Player.transform.localEulerAngles = new Vector3(0f, 0f, -3f);
		this.animation_Player.transform.localScale = Vector3.one;
		if (EncryptedPlayerPrefs.GetInt("userData21_expend1") == 1)
		{
			this.InAppExpendActive(1, 1, 0);
		}
		if (EncryptedPlayerPrefs.GetInt("userData21_expend2") == 1)
		{
			this.InAppExpendActive(2, 1, 0);
		}
		// The third purchase effect depends on a time counter rather than a 1 flag: a positive
		// value reactivates it, and zero or less ends it.
		if (EncryptedPlayerPrefs.GetInt("userData21_expend_value3_t") > 0)
		{
			this.InAppExpendActive(3, 1, 0);
		}
		else
		{
			this.InAppExpendActiveEnd(3);
		}
		int num = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
		// Keeps the stored high meter as a maximum; a lower current value never replaces it.
		if (NetworkManager.Instance.mi_meter < num)
		{
			NetworkManager.Instance.mi_meter = num;
			PlayerPrefs.SetInt("myHighMeter", num);
		}
		aFamilyDatabase.DefaultValue();
		aFamilyDatabase.AbilitySetting();
		this.CityNotice();
		this.StartInfo();
		this.EquipTapNotice();
		base.StartCoroutine(this.OneScondCoin());
		base.StartCoroutine(this.EquipmentCompleateCheck());
		base.StartCoroutine(this.RandomTreasureBoxFild());
		base.StartCoroutine(this.ChrtMonsterTalk());
		this.MailNotic();
		CityAbility.getInstance().DataRefresh(9, -1);
		this.SwordJewelryMainIcon();
		this.DamageText("start");
		// enemy_num 20 is handled as the boss slot: the boss flags are reset and the first boss
		// attack starts. The same check below picks button image mode 1 instead of 0.
		if (this.now_MonsterObjMng.enemy_num == 20)
		{
			this.mBossAttackStart = false;
			this.mBossUpdate = false;
			this.AttackFirstBossMonster();
		}
		for (int i = 0; i < this.main_eff_sword_jry_root.Length; i++)
		{
			obj_Optimization.Add(this.main_eff_sword_jry_root[i]);
		}
		if (this.now_MonsterObjMng.enemy_num == 20)
		{
			this.MainKangtaGrigiButtonImage(1);
		}
		else
		{
			this.MainKangtaGrigiButtonImage(0);
		}
		for (int j = 0; j < this.skill_lac.Length; j++)
		{
			this.skill_lac[j].GetSkillLevelAtlas();
		}
		// SkillStart runs one scaled second later. It clears updateActionPause and starts the
		// repeating skill, quest and relic calls.
		base.Invoke("SkillStart", Time.timeScale * 1f);
		base.StartCoroutine(this.PetAttackTime());
		this.C_s = ClickState.ON;
		// Repeats SwordDamageLabel once per scaled second for the rest of the session.
		base.InvokeRepeating("OneSecondCall", Time.timeScale * 1f, Time.timeScale * 1f);
	}

	private void OneSecondCall()
	{
		this.SwordDamageLabel();
	}

	public void AutoAttackInvok()
	{
		float mAutoAttackSpd = GameDatabase.GetInstance().gInfoValue.mAutoAttackSpd;
		// Cancels first so that each call replaces the repeating attack rather than stacking
		// another one at the new speed.
		base.CancelInvoke("AutoInvokAttack");
		base.InvokeRepeating("AutoInvokAttack", Time.timeScale * mAutoAttackSpd, Time.timeScale * mAutoAttackSpd);
	}

	private void ServerRefreshTime()
	{
		// Each call adds one to mSvTime and takes one from each active countdown below.
		NetworkManager.Instance.mSvTime += 1L;
		if (NetworkManager.Instance.m_mounth_VideoItem)
		{
			// The monthly flag is cleared on the first call after its remaining time has reached
			// zero.
			if (NetworkManager.Instance.m_mounthVideo_LastDayTime > 0L)
			{
				NetworkManager.Instance.m_mounthVideo_LastDayTime -= 1L;
			}
			else
			{
				NetworkManager.Instance.m_mounth_VideoItem = false;
			}
		}
		// While the weekly speed item is active, the video and diamond speed counters are not
		// decremented at all.
		if (NetworkManager.Instance.m_week_Speed20Item)
		{
			if (NetworkManager.Instance.m_weekSpeed20_LastDayTime > 0L)
			{
				NetworkManager.Instance.m_weekSpeed20_LastDayTime -= 1L;
			}
			this.tsBuff.WeekGameSpeed20TimeState();
		}
		else
		{
			int @int = EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO");
			if (@int > 0)
			{
				// The counter is pre-decremented and then stored. TimeScaleEnd is scheduled on the
				// call where it drops to 1. For example: 3 is stored as 2, then 2 becomes 1 and
				// schedules the end, then 1 becomes 0 with no further schedule.
				EncryptedPlayerPrefs.SetInt("TIME_SCALE_VIDEO", --@int);
				if (@int == 1)
				{
					base.Invoke("TimeScaleEnd", Time.timeScale * 1f);
				}
				this.tsBuff.BuffTimeScaleVideoState(@int);
			}
			int int2 = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA");
			if (int2 > 0)
			{
				EncryptedPlayerPrefs.SetInt("TIME_SCALE_DIA", --int2);
				if (int2 == 1)
				{
					base.Invoke("TimeScaleEnd", Time.timeScale * 1f);
				}
				this.tsBuff.BuffTimeScaleDiaState(int2);
			}
		}
		if (CityMng != null && CityMng.gameObject.activeSelf)
		{
			// City slots are visited from index 1 through 16; index 0 of city_state is never
			// touched here.
			for (int i = 1; i <= 16; i++)
			{
				if (CityMng.city_state[i].createBool)
				{
					CityMng.city_state[i].CreateTime();
				}
				if (CityMng.city_state[i].mFreeProduce)
				{
					CityMng.city_state[i].FreeProdTime();
				}
			}
		}
		if (NetworkManager.Instance.m_JryRefreshTime > 0L)
		{
			NetworkManager.Instance.m_JryRefreshTime -= 1L;
		}
		else
		{
			// At zero or below the timer is pinned at -100, and the jewelry list refreshes on this
			// call and on every later call until the timer is set positive again.
			NetworkManager.Instance.m_JryRefreshTime = -100L;
			if (jryPurchaseInit != null)
			{
				jryPurchaseInit.JewelryListRefresh();
			}
		}
		if (NetworkManager.Instance.dayDungeonInTime > 0L)
		{
			NetworkManager.Instance.dayDungeonInTime -= 1L;
			if (tap_dg_list.activeSelf)
			{
				day_DglevelInit.TimeLabel(NetworkManager.Instance.dayDungeonInTime);
			}
		}
		else if (NetworkManager.Instance.dayDungeonInTime != -100L)
		{
			NetworkManager.Instance.GetMemberData();
		}
		if (NetworkManager.Instance.DayDgInCnt > 0)
		{
			// Checks activeSelf first so SetActive is only called when the visibility actually
			// changes.
			if (!this.ETC_GAMEOBJECT[30].activeSelf)
			{
				NGUITools.SetActive(this.ETC_GAMEOBJECT[30], true);
			}
		}
		else if (this.ETC_GAMEOBJECT[30].activeSelf)
		{
			NGUITools.SetActive(this.ETC_GAMEOBJECT[30], false);
		}
	}

	public void MailNotic()
	{
		// The badge is shown only when there is mail, but the count label is updated in both
		// cases, including "0".
		int count = MailBoxList.getInstance().GetMailBoxList().Count;
		if (count > 0)
		{
			NGUITools.SetActive(this.ETC_GAMEOBJECT[28], true);
		}
		else
		{
			NGUITools.SetActive(this.ETC_GAMEOBJECT[28], false);
		}
		this.label_etc[6].text = count.ToString();
	}

	private void StartInfo()
	{
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
		StringBuilderRemove();
		// Builds "Lv" followed by level field 13 and the map name. The map name is taken at one
		// past the stage index held in userData1 field 1.
		this.label_SwordView[11].text = sb.Append("Lv").Append(GameDatabase.GetInstance().DictionaryGetData("userData0", 13)).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("map_name")[num + 1]).ToString();
		this.StageMapLoad("basicgame");
		this.tempNowFourMonster.Clear();
		this.temp_monCnt.Clear();
		this.MonsterEnemyInit("basicgame");
		GameDatabase.GetInstance().gInfoValue.Equip();
		// Re-applies the four equipment slots after gInfoValue.Equip() has recomputed the equipped
		// state.
		this.pEquipment.SetEquipmentWear("hat");
		this.pEquipment.SetEquipmentWear("armor");
		this.pEquipment.SetEquipmentWear("gloves");
		this.pEquipment.SetEquipmentWear("shoes");
		this.AutoSkillBottomOnOffText();
		this.TapUnLockButton("start");
		this.ViewInfoRefresh();
	}

	public void OutBossDungeonInBasicGameMapMonsterSetting()
	{
		// Pauses and clears the current monster manager immediately. The map rebuild waits 0.5
		// scaled seconds so the rebirth_screen transition can cover it.
		this.now_MonsterObjMng = null;
		this.gType = GameType.GamePause;
		this.uProg_bdInReward.value = 0f;
		NGUITools.SetActive(this.ETC_ANIMATION[0].gameObject, true);
		this.ETC_ANIMATION[0].Play("rebirth_screen");
		base.Invoke("GameTypeChangeBasic", Time.timeScale * 0.5f);
		SoundMgr.GetInstance.SoundSP("main");
		NetworkManager.Instance.UserInfoSender();
	}

	private void GameTypeChangeBasic()
	{
		// gType stays GameTypeChangeWait until GameTypeTagBasic sets BasicGame one scaled second
		// later.
		this.gType = GameType.GameTypeChangeWait;
		this.StageMapLoad("basicgame");
		this.tempNowFourMonster.Clear();
		this.temp_monCnt.Clear();
		// Destroys every spawned monster object before clearing the list, so none are left in the
		// scene after the switch.
		for (int i = 0; i < this.now_MonsterObjList.Count; i++)
		{
			UnityEngine.Object.Destroy(this.now_MonsterObjList[i].gameObject);
		}
		this.now_MonsterObjList.Clear();
		this.MonsterEnemyInit("basicgame");
		if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
		{
			this.MainKangtaGrigiButtonImage(0);
		}
		NGUITools.SetActive(this.topBuff_parent, true);
		NGUITools.SetActive(this.uProg_bdInReward.gameObject, false);
		this.mBossUpdate = false;
		this.mBossAttackStart = false;
		NGUITools.SetActive(this.ETC_GAMEOBJECT[3], false);
		this.gType = GameType.GameTypeChangeWait;
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0));
		int num2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
		int level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 2));
		StringBuilderRemove();
		// The HP table key comes from userData1 fields 0 and 1. For example, values 3 and 7 give
		// "hp_monster_3_7", looked up at the level in field 2.
		string key = sb.Append("hp_monster_").Append(num).Append("_").Append(num2).ToString();
		ScottGarland.BigInteger monsterHp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(key, level);
		this.now_MonsterObjMng.enemy_hp = monsterHp;
		this.now_MonsterObjMng.defalt_hp = monsterHp;
		this.SetMonsterHp(this.now_MonsterObjMng.enemy_hp, this.now_MonsterObjMng.defalt_hp);
		this.SetMonsterName();
		this.ViewInfoRefresh();
		base.Invoke("GameTypeTagBasic", Time.timeScale * 1f);
	}

	private void GameTypeTagBasic()
	{
		this.gType = GameType.BasicGame;
	}

	public void DungeonInKeyCheckPopUp()
	{
		// The popup only opens from BasicGame; in any other mode the call does nothing.
		if (this.gType == GameType.BasicGame)
		{
			// The popup is built once and cached, and its child widgets are found by their exact
			// object names. A renamed child would leave its reference unset.
			if (this.bd_inKeyCheckpopup == null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(GameDatabase.LoadResourcesPrefab("popup_BossDungeonIn"));
				gameObject.transform.parent = swordUIBoxPopUpParent.transform;
				PrefabCreatePRSDefalt(gameObject);
				this.bd_inKeyCheckpopup = gameObject;
				Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>();
				foreach (Transform transform in componentsInChildren)
				{
					if (transform.name == "Label_cnt")
					{
						this.bd_inKeyCnt = transform.GetComponent<UILabel>();
					}
					if (transform.name == "Button-ok")
					{
						this.bd_inKey_btn[0] = transform.GetComponent<ButtonMng>();
					}
					if (transform.name == "Button-close")
					{
						this.bd_inKey_btn[1] = transform.GetComponent<ButtonMng>();
					}
					if (transform.name == "Sprite_bd_inkeyIcon")
					{
						this.bd_inkeyIcon = transform.GetComponent<UISprite>();
					}
					if (transform.name == "Label_notic")
					{
						this.bd_inKeyNotic = transform.GetComponent<UILabel>();
					}
					if (transform.name == "Label_inBtnText")
					{
						this.bd_inBtnText = transform.GetComponent<UILabel>();
					}
				}
			}
			int num = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(0);
			int num2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 37));
			// Available keys are the count of consumable item 0 plus the stored count in userData0
			// field 37. The OK button is disabled with grey tint when the sum is zero or less.
			int num3 = num + num2;
			if (num3 <= 0)
			{
				this.bd_inKey_btn[0].bt = ButtonTag.None;
				this.bd_inkeyIcon.color = Color.gray;
				this.bd_inBtnText.color = Color.gray;
				this.bd_inKeyNotic.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[336];
			}
			else
			{
				this.bd_inKey_btn[0].bt = ButtonTag.BossDungeonIn;
				this.bd_inkeyIcon.color = Color.white;
				this.bd_inBtnText.color = Color.white;
				this.bd_inKeyNotic.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[337];
			}
			StringBuilderRemove();
			StringBuilderRemove();
			// Shows the two sources separately, for example "(2/1)" for two items and one stored
			// key.
			this.bd_inKeyCnt.text = sb.Append("(").Append(num).Append("/").Append(num2).Append(")").ToString();
			this.POPUP_OPEN(this.bd_inKeyCheckpopup);
		}
	}

	public void OutBasicGameInBossDungeonMapMonsterSetting()
	{
		// Builds and caches the reward popup hidden, so it exists before the dungeon needs its
		// labels.
		if (this.bd_reward_popup == null)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(GameDatabase.LoadResourcesPrefab("popup_BossDungeonReward"));
			gameObject.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(gameObject);
			this.bd_reward_popup = gameObject;
			Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform transform in componentsInChildren)
			{
				if (transform.name == "Label_deco_getCnt")
				{
					this.bd_reward_deco[0] = transform.GetComponent<UILabel>();
				}
				if (transform.name == "Label_deco_kipCnt")
				{
					this.bd_reward_deco[1] = transform.GetComponent<UILabel>();
				}
				if (transform.name == "Label_rel_getCnt")
				{
					this.bd_reward_rel[0] = transform.GetComponent<UILabel>();
				}
				if (transform.name == "Label_rel_kipCnt")
				{
					this.bd_reward_rel[1] = transform.GetComponent<UILabel>();
				}
				if (transform.name == "Button-close")
				{
					this.bd_reward_close = transform.gameObject;
				}
			}
			NGUITools.SetActive(this.bd_reward_popup, false);
		}
		int num2 = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(0);
		int num3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 37));
		int num4 = num2 + num3;
		// With no key the switch is cancelled: the key label shows "x0", object 12 is hidden, and
		// the mode never changes.
		if (num4 <= 0)
		{
			this.label_SwordView[15].text = "x0";
			NGUITools.SetActive(this.ETC_GAMEOBJECT[12], false);
			return;
		}
		NGUITools.SetActive(this.ETC_GAMEOBJECT[12], true);
		this.POPUP_CLOSE(this.bd_inKeyCheckpopup, 0);
		gm.POPUP_CLOSE(tap_dg_choice, 0);
		// Spends a stored key first (for example 2 becomes "1"), and only uses consumable item 0
		// when none are stored.
		if (num3 > 0)
		{
			GameDatabase.GetInstance().DictionarySetData("userData0", 37, (num3 - 1).ToString());
		}
		else
		{
			GameDatabase.GetInstance().gInfoValue.CounsumeItemMinus(0);
		}
		// Sends user info right after the key is spent, before the mode switch starts.
		NetworkManager.Instance.UserInfoSender();
		this.gType = GameType.GamePause;
		this.uProg_bdInReward.value = 0f;
		NGUITools.SetActive(this.ETC_ANIMATION[0].gameObject, true);
		NGUITools.SetActive(this.object_boss_direct, false);
		this.ETC_ANIMATION[0].Play("rebirth_screen");
		// The dungeon map loads after 1.5 scaled seconds, three times the delay used when
		// returning to the basic game.
		base.Invoke("GameTypeChangeDungeon", Time.timeScale * 1.5f);
		GameDatabase.GetInstance().AnalyticsCustomEvent("BossDungeonIn");
		SoundMgr.GetInstance.SoundSP("dungeon");
	}

	private void GameTypeChangeDungeon()
	{
		this.gType = GameType.GameTypeChangeWait;
		this.StageMapLoad("bossdungeon");
		this.tempNowFourMonster.Clear();
		this.temp_monCnt.Clear();
		this.MonsterEnemyInit("bossdungeon");
		if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
		{
			this.MainKangtaGrigiButtonImage(1);
		}
		NGUITools.SetActive(this.topBuff_parent, false);
		NGUITools.SetActive(this.uProg_bdInReward.gameObject, true);
		this.mBossUpdate = false;
		this.label_etc[8].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[129];
		NGUITools.SetActive(this.ETC_GAMEOBJECT[3], true);
		int num = this.bd_time;
		// Formats bd_time as minutes and seconds. For example, 125 becomes "02:05". Whole hours
		// are dropped, so 3725 also shows "02:05".
		int num2 = num % 3600 / 60;
		int num3 = num % 60;
		this.label_BossTreasureTime.text = string.Format("{0:00}:{1:00}", num2, num3);
		this.prog_BossTreasureHp.value = 1f;
		base.Invoke("GameTypeTagBossDungeon", Time.timeScale * 1f);
	}

	private void GameTypeTagBossDungeon()
	{
		this.SetMonsterName();
		// bdTimeState is copied from bd_time before gType becomes BossDungeon, so the countdown
		// coroutine starts from the full time.
		this.bdTimeState = this.bd_time;
		this.gType = GameType.BossDungeon;
		base.StartCoroutine(this.BossDungeonTimeAttack());
	}

	private void SkillStart()
	{
		this.updateActionPause = false;
		// Both skill slots are polled every 0.15 scaled seconds, quests every second, and relic
		// skills every 0.25 seconds.
		base.InvokeRepeating("SkillOneAutoAction", Time.timeScale * 0.15f, Time.timeScale * 0.15f);
		base.InvokeRepeating("SkillTwooAutoAction", Time.timeScale * 0.15f, Time.timeScale * 0.15f);
		base.InvokeRepeating("QuestCheck", Time.timeScale * 1f, Time.timeScale * 1f);
		base.InvokeRepeating("RelicsSkillActive", Time.timeScale * 0.25f, Time.timeScale * 0.25f);
	}

	public void AttackItemMainIcon()
	{
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 5));
		int num2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 7));
		// The unlock level is userData0 field 0, or userData16 field 7 while in DayDungeon.
		int num3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		if (this.gType == GameType.DayDungeon)
		{
			num3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
		}
		// The x2 icon is hidden below level 25 and the x5 icon below 80. Once the userData4 field
		// 5 or 7 reaches 100, the evolved sprite is used. For example, 120 at level 30 shows
		// mIcon_x4_evo with string 261.
		if (num < 100)
		{
			if (num3 < 25)
			{
				this.attackx2.spriteName = "No";
				this.attackx2_name.text = string.Empty;
			}
			else
			{
				this.attackx2.spriteName = "mIcon_x2_def";
				this.attackx2_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[260];
			}
		}
		else if (num >= 100)
		{
			if (num3 < 25)
			{
				this.attackx2.spriteName = "No";
				this.attackx2_name.text = string.Empty;
			}
			else
			{
				this.attackx2.spriteName = "mIcon_x4_evo";
				this.attackx2_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[261];
			}
		}
		if (num2 < 100)
		{
			if (num3 < 80)
			{
				this.attackx5.spriteName = "No";
				this.attackx5_name.text = string.Empty;
			}
			else
			{
				this.attackx5.spriteName = "mIcon_x5_def";
				this.attackx5_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[262];
			}
		}
		else if (num2 >= 100)
		{
			if (num3 < 80)
			{
				this.attackx5.spriteName = "No";
				this.attackx5_name.text = string.Empty;
			}
			else
			{
				this.attackx5.spriteName = "mIcon_x10_evo";
				this.attackx5_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[263];
			}
		}
		this.attackx2.MakePixelPerfect();
		this.attackx5.MakePixelPerfect();
	}

	public void MainKangtaGrigiButtonImage(int mon_type)
	{
		int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		if (this.gType == GameType.DayDungeon)
		{
			num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
		}
		GameDatabase.GetInstance().gInfoValue.SkillData();
		// Mode 0 sets each enabled slot (field 29 or 30 above zero) to 2, and mode 1 sets it to 1.
		// A zero field stays zero, and any other mode value leaves both fields unchanged.
		if (mon_type == 0)
		{
			if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29)) > 0)
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 29, "2");
			}
			if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30)) > 0)
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 30, "2");
			}
		}
		else if (mon_type == 1)
		{
			if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29)) > 0)
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 29, "1");
			}
			if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30)) > 0)
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 30, "1");
			}
		}
		int num2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));
		int num3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30));
		// The first button is refreshed only from level 10 and the second only from level 55. A
		// field value outside 0–2 keeps the previous label and sprite.
		if (num >= 10)
		{
			switch (num2)
			{
			case 0:
				this.mSkillBtn_Kg_Name[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[254];
				this.MskillBtn_KG_imange[0].spriteName = "main-copy_35";
				break;
			case 1:
				this.mSkillBtn_Kg_Name[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[255];
				this.MskillBtn_KG_imange[0].spriteName = "kangta_1";
				break;
			case 2:
				this.mSkillBtn_Kg_Name[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[256];
				this.MskillBtn_KG_imange[0].spriteName = "kangta_2";
				break;
			}
			this.MskillBtn_KG_imange[0].MakePixelPerfect();
		}
		if (num >= 55)
		{
			switch (num3)
			{
			case 0:
				this.mSkillBtn_Kg_Name[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[257];
				this.MskillBtn_KG_imange[1].spriteName = "main-copy_38";
				break;
			case 1:
				this.mSkillBtn_Kg_Name[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[258];
				this.MskillBtn_KG_imange[1].spriteName = "girgi_1";
				break;
			case 2:
				this.mSkillBtn_Kg_Name[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[259];
				this.MskillBtn_KG_imange[1].spriteName = "girgi_2";
				break;
			}
			this.MskillBtn_KG_imange[1].MakePixelPerfect();
		}
	}

	public void NaverCafeSdkHome()
	{
		// Only runs for "KR", and only opens the GLink home when GetSDKLevel() is 16 through 27
		// inclusive.
		if (NetworkManager.Instance.AppCountry() != "KR")
		{
			return;
		}
		if (this.GetSDKLevel() >= 16 && this.GetSDKLevel() < 28)
		{
			GLink.sharedInstance().executeHome();
		}
	}
}
