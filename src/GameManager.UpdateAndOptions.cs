/*
 * Runs the per-frame and timed logic of the main game screen: input handling, deferred server
 * sends, self-restarting coroutine timers, purchase and coupon confirmation popups, and the option
 * toggles saved to PlayerPrefs. Update consumes flag-and-timer pairs (EquipSender, StatSender,
 * PdPSender) that are armed outside these lines, and sends once each timer runs out. Timer
 * coroutines such as BossDungeonTimeAttack, EquipmentCompleateCheck, SessionSenderData and
 * ChrtMonsterTalk start a fresh copy of themselves at the end instead of looping, so one start
 * keeps each chain running. EquipTapNotice fills EquipNoticeMoney and PocketNoticeMoney, which
 * EquipmentCompleateCheck compares against total money each second, and gType gates the
 * boss-dungeon countdown.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using Boomlagoon.JSON;
using ScottGarland;
using System;
using System.Collections.Generic;
using P31RestKit;
using Prime31;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Clears the payload fields that the confirm button carries into its handler and empties the
	/// confirmation label, so a later popup does not reuse values from an earlier purchase.
	/// </summary>
	public void BuyConfirmPurchaseInfoReset()
	{
		notic_ok_button.etcNumber = 0;
		notic_ok_button.etcNumber2 = 0;
		notic_ok_button.etcString = string.Empty;
		notic_ok_button.bt = ButtonTag.None;
		lab_conf_info.text = string.Empty;
	}
	
	/// <summary>
	/// Maps a store product id to a popup text code and stores a per-product value in etcNumber2
	/// for the confirm button to carry. An id that matches no case leaves sTextCode at 0 and
	/// etcNumber2 unchanged, and the popup is still raised.
	/// </summary>
	public void ConsumeBuyMecanicConfirm(string pkName)
	{
		int sTextCode = 0;
		StringBuilderRemove();
		
		switch(pkName)
		{
		case "com.mobs.sword_bossdungeonkey_1":
			sTextCode = 48;
			notic_ok_button.etcNumber2 = 20;
			break;
			
		case "com.mobs.sword_bossdungeonkey_5":
			sTextCode = 49;
			notic_ok_button.etcNumber2 = 100;
			break;
			
		case "com.mobs.sword_bossdungeonkey_10":
			sTextCode = 50;
			notic_ok_button.etcNumber2 = 200;
			break;
			
		// The ids with and without the trailing "a" get identical text and value.
		case "com.mobs.sword_10bombs_5":
		case "com.mobs.sword_10bombs_5a":
			sTextCode = 51;
			notic_ok_button.etcNumber2 = 40;
			break;
			
		case "com.mobs.sword_10bombs_11":
		case "com.mobs.sword_10bombs_11a":
			sTextCode = 52;
			notic_ok_button.etcNumber2 = 100;
			break;
			
		case "com.mobs.sword_10bombs_22":
		case "com.mobs.sword_10bombs_22a":
			sTextCode = 53;
			notic_ok_button.etcNumber2 = 200;
			break;
			
		case "com.mobs.sword_commitmentfruit_5":
			sTextCode = 54;
			notic_ok_button.etcNumber2 = 40;
			break;
			
		case "com.mobs.sword_commitmentfruit_11":
			sTextCode = 55;
			notic_ok_button.etcNumber2 = 100;
			break;
			
		case "com.mobs.sword_commitmentfruit_22":
			sTextCode = 56;
			notic_ok_button.etcNumber2 = 200;
			break;

		case "com.mobs.sword_mechanicfinger_1":
			sTextCode = 36;
			notic_ok_button.etcNumber2 = 20;
			break;
			
		case "com.mobs.sword_mechanicfinger_6":
			sTextCode = 37;
			notic_ok_button.etcNumber2 = 100;
			break;
			
		case "com.mobs.sword_mechanicfinger_12":
			sTextCode = 38;
			notic_ok_button.etcNumber2 = 200;
			break;
		}
		
		// The popup is tagged InAppExpendablesBuy, so the confirm press goes to that handler
		// together with the etcNumber2 set above.
		gm.NotiTextPopUp(sTextCode, null, ButtonTag.InAppExpendablesBuy, true, false);
	}
	
	/// <summary>
	/// Only counts of 50, 100, 250 and 500 raise a popup, each with its own text code. Any other
	/// count does nothing beyond StringBuilderRemove.
	/// </summary>
	public void ConsumeBuyDesignConfirm(int pCnt)
	{
		StringBuilderRemove();
		
		switch(pCnt)
		{
		case 50:
			gm.NotiTextPopUp(39, null, ButtonTag.BuyMakingDesign, true, false);
			break;
			
		case 100:
			gm.NotiTextPopUp(40, null, ButtonTag.BuyMakingDesign, true, false);
			break;
			
		case 250:
			gm.NotiTextPopUp(41, null, ButtonTag.BuyMakingDesign, true, false);
			break;
			
		case 500:
			gm.NotiTextPopUp(42, null, ButtonTag.BuyMakingDesign, true, false);
			break;
		}
	}
	
	/// <summary>
	/// Creates the coupon popup from its prefab on first use, parents it under the popup parent,
	/// and reuses the cached instance on every later open.
	/// </summary>
	public void CuponTapOpen()
	{
        if (obj_Cupon == null)
        {
			GameObject obj = Instantiate(GameDatabase.LoadPrefab("popup_coupon")) as GameObject;
			obj.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(obj);
			
			obj_Cupon = obj;
        }
		
		POPUP_OPEN(obj_Cupon);
	}
	
	/// <summary>
	/// Handles the server reply to a coupon entry. The loading indicator closes first, whatever the
	/// result. Result 1 shows text 22, closes the coupon popup and requests the mailbox list. -201
	/// and -202 have their own texts. -200 and any other code fall to text 23.
	/// </summary>
	public void CouponResultRecv(JSONObject jObj)
	{
		LoadingClose();
		switch((int)jObj["result"].Number)
		{
		case 1:
			NotiTextPopUp(22, null, ButtonTag.TapCloseButton, true, true);
            POPUP_CLOSE(obj_Cupon, 0);
            NetworkManager.Instance.MailBoxListSender();
            break;
		case -201:
			NotiTextPopUp (24, null, ButtonTag.TapCloseButton, false, true);
			break;
		case -202:
			NotiTextPopUp (486, null, ButtonTag.TapCloseButton, false, true);
			break;
		case -200:
		default:
			NotiTextPopUp (23, null, ButtonTag.TapCloseButton, false, true);
			break;
		}
    }
	
	/// <summary>
	/// Turns on the magic finger at once, without checking stored ownership. Slot 0 of the finger
	/// sprite, effect and button arrays belongs to the magic finger.
	/// </summary>
	public void StartMagicFingerFree()
	{
		GameDatabase.GetInstance().gInfoValue.MagicFinger = true;
		object_mFinger_spr[0].spriteName = "small_magic_finger";
		object_mFinger_spr[0].MakePixelPerfect();
		NGUITools.SetActive(object_mFinger_eff[0], true);
		NGUITools.SetActive(object_mFinger_btn[0], true);
	}
	
	/// <summary>
	/// Mind-finger counterpart of StartMagicFingerFree, using slot 1 of the same arrays.
	/// </summary>
	public void StartMindFingerFree()
	{
		GameDatabase.GetInstance().gInfoValue.MindFinger = true;
		object_mFinger_spr[1].spriteName = "small_mind_finger";
		object_mFinger_spr[1].MakePixelPerfect();
		NGUITools.SetActive(object_mFinger_eff[1], true);
		NGUITools.SetActive(object_mFinger_btn[1], true);
	}

	/// <summary>
	/// Turns a finger on only when its stored flag in userData0 reads 1: index 15 for "magic", 16
	/// for "mind". It then writes "1" to index 17 or 18 and shows the same sprite, effect and
	/// button as the Free variants. Any other string is ignored, and int.Parse throws if the stored
	/// value is not numeric.
	/// </summary>
	public void StartMagicMindFinger(string str)
	{
		switch(str)
		{
		case "magic":
		    int magic = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 15));
			if(magic == 1)
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 17, "1");
				GameDatabase.GetInstance().gInfoValue.MagicFinger = true;
				object_mFinger_spr[0].spriteName = "small_magic_finger";
				object_mFinger_spr[0].MakePixelPerfect();
				NGUITools.SetActive(object_mFinger_eff[0], true);
				NGUITools.SetActive(object_mFinger_btn[0], true);
			}
			break;
			
		case "mind":
			int mind = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 16));
			if(mind == 1)
			{
				GameDatabase.GetInstance().DictionarySetData("userData0", 18, "1");
				GameDatabase.GetInstance().gInfoValue.MindFinger = true;
				object_mFinger_spr[1].spriteName = "small_mind_finger";
				object_mFinger_spr[1].MakePixelPerfect();
				NGUITools.SetActive(object_mFinger_eff[1], true);
				NGUITools.SetActive(object_mFinger_btn[1], true);
			}
			break;
		}
	}
	
	/// <summary>
	/// Plays a hit effect where the most recent touch ends, drawing from a ring of 20 pooled
	/// animations. cntTouch advances on every call that sees a touch, not only when one ends. A
	/// slot whose animation is still enabled is skipped, so a running effect is never restarted.
	/// </summary>
	void TouchPositionEffect()
	{
		if(Input.touchCount > 0)
		{
			// The last index in Input.touches is the newest touch, so with several fingers down
			// only that one is tracked.
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			Vector2 mousePosition = calcurateTargetPos(touch.position);
			
			if(touch.phase == TouchPhase.Ended)
			{
				if(ani_screenAttack[cntTouch].enabled == false)
				{
					trn_screenAttack[cntTouch].transform.localPosition = mousePosition;
					ani_screenAttack[cntTouch].enabled = true;
				}
			}

			cntTouch += 1;
			if(cntTouch >= 20)
			{
				cntTouch = 0;
			}
		}
	}

	/// <summary>
	/// Every 600 seconds multiplied by Time.timeScale and truncated to int (600 at scale 1), saves
	/// local data, sends user info, then starts a fresh copy of itself.
	/// </summary>
	IEnumerator SessionSenderData()
	{
		yield return new WaitForSeconds((int)(600.0f * Time.timeScale));
		GPGServiceDataManager.OnlyPrefabSave(0);
		NetworkManager.Instance.UserInfoSender();
		StartCoroutine(SessionSenderData());
    }

	/// <summary>
	/// Each call takes one off the encrypted "FiverMonsterAppear" counter, stopping at 0, adds one
	/// to gPlayTime and refreshes server time. A stored 0 is left untouched.
	/// </summary>
	public void Func()
	{
		int temp_time =  EncryptedPlayerPrefs.GetInt("FiverMonsterAppear");
		if (temp_time > 0)
		{
			temp_time -= 1;
			if (temp_time <= 0)
			{
				temp_time = 0;
			}
			EncryptedPlayerPrefs.SetInt("FiverMonsterAppear",temp_time);
		}
		gPlayTime +=1;
		
		ServerRefreshTime();
	}
	
	void Update()
	{
		#region DontTouchThis
		if(Input.GetKeyDown(KeyCode.L))
		{
			GameDatabase.GetInstance().MakingCountRefresh();
		}
		#endregion
		
		// 안드로이드 뒤로가기 버튼
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// keyDownUp debounces the back key. It is cleared on press and set again on release,
			// so a held key triggers AppEscapeKeyDown once.
			if(keyDownUp)
			{
				AppEscapeKeyDown();
				keyDownUp = false;
			}
			// Ends Update on the press frame, so boss checks, finger tracking and pending sends
			// are skipped for that frame.
			return;
		}
		else if(Input.GetKeyUp (KeyCode.Escape))
		{
			keyDownUp = true;
		}
		
		// 보스몬스터 어택 체크
		if(mBossAttackStart)
		{
			// The boss timer runs only in the basic game and the day dungeon. Other game types
			// ignore mBossAttackStart.
			switch(gType)
			{
			case GameType.BasicGame:
			case GameType.DayDungeon:
				BossTime();
				break;
			}
		}

		// 마법의손가락
		if(GameDatabase.GetInstance().gInfoValue.MagicFinger)
		{
			int touchCount = Input.touchCount;
			
			// The touch effect follows a single finger only. The sprite is hidden when the mapped
			// y is below -110 or above 320 UI units, e.g. a touch at y = 400 is invisible.
			if(touchCount == 1)
			{
				Touch touch = Input.touches[0];
				tch_ScrPos = calcurateTargetPos(touch.position);
				mg_finger_tchEffect.localPosition = tch_ScrPos;
				
				if ((tch_ScrPos.y < -110.0f) || (tch_ScrPos.y > 320))
				{
					mg_finger_tchSpr.alpha = 0.0f;
				} else {
					mg_finger_tchSpr.alpha = 1.0f;
				}
			}
		}

		// 장비변경 네트워크 연결
		if(EquipSender)
		{
			// Counts down in scaled time. The flag is cleared before sending, so the sends run
			// once per arming, and ViewInfoRefresh runs first so the display is up to date.
			EquipSenderTime -= Time.deltaTime * Time.timeScale;
			if(EquipSenderTime < 0.0f)
			{
				ViewInfoRefresh();
				EquipSender = false;
				NetworkManager.Instance.SkillUpdateSender();
				NetworkManager.Instance.UserInfoSender();
			}
		}
		
		// 유저스텟 네트워크 연결
		if(StatSender)
		{
			StatSenderTime -= Time.deltaTime * Time.timeScale;
			if(StatSenderTime < 0.0f)
			{
				ViewInfoRefresh();
				StatSender = false;
				NetworkManager.Instance.StatUpdateSender();
				NetworkManager.Instance.UserInfoSender();
			}
		}
		
		// 펫 네트워크 연결
		if(PdPSender)
		{
			// The pet send has only UserInfoSender, with no separate update call as the equip and
			// stat sends have.
			PdPSenderTime -= Time.deltaTime * Time.timeScale;
			if(PdPSenderTime < 0.0f)
			{
				Debug.Log("PdPSender");
				ViewInfoRefresh();
				PdPSender = false;
				NetworkManager.Instance.UserInfoSender();
			}
		}
	}

	/// <summary>
	/// Leaves the reward screen and sets gType to BossDungeon. BossDungeonTimeAttack decrements
	/// only while gType is BossDungeon, so the countdown resumes from here.
	/// </summary>
	public void BossDungeonPlayReward()
	{
		gType = GameType.BossDungeon;
		uProg_bdInReward.value = 0.0f;
		NGUITools.SetActive(ETC_GAMEOBJECT[11], false);
		POPUP_CLOSE(bd_reward_popup, 0);
	}

	/// <summary>
	/// Ticks once per second. When in the boss dungeon and not paused, it takes 1 from bdTimeState,
	/// sets the progress bar to bdTimeState / bd_time and shows mm:ss. For example, 125 gives (125
	/// % 3600) / 60 = 2.08, shown as 02, and 125 % 60 = 5, giving 02:05.
	/// </summary>
	IEnumerator BossDungeonTimeAttack()
	{
		yield return new WaitForSeconds(1.0f);

		if(gType == GameType.BossDungeon)
		{
			if(BossDungeonTimePauseCheck())
			{
				bdTimePause = true;
			} else {
				bdTimePause = false;
			}

			// The >= 0 test lets the value step from 0 to -1. That next tick is what triggers the
			// end below.
			if(bdTimeState >= 0.0f && gType == GameType.BossDungeon && bdTimePause == false)
			{
				bdTimeState -= 1.0f;
				prog_BossTreasureHp.value = bdTimeState / bd_time;
				var rwd_minute = (bdTimeState % 3600) / 60;
				var rwd_second = bdTimeState % 60;
				
				label_BossTreasureTime.text = string.Format("{0:00}:{1:00}", (int)rwd_minute, (int)rwd_second);
			}
		}

		// This check runs even outside the boss dungeon. Until the time goes negative, the chain
		// keeps restarting every second whatever gType is.
		if(bdTimeState < 0.0f)
		{
			BossDungeonEndTime();
			yield break;
		}

		StartCoroutine(BossDungeonTimeAttack());
	}

	/// <summary>
	/// Ends a boss-dungeon run. It pauses the game, fills and opens the end popup, and saves the
	/// monster manager's rotate count, map number and enemy HP to userData0 indexes 40 to 42.
	/// </summary>
	void BossDungeonEndTime()
	{
		NGUITools.SetActive(ETC_GAMEOBJECT[3], false);
		gType = GameType.GamePause;
		
		// On first use the popup is created and its labels and close button are cached by child
		// name. Later calls reuse these cached references.
		if(bd_End_AllReward_popup == null)
		{
			GameObject getPrefab = Instantiate(GameDatabase.LoadResourcesPrefab("popup_BossDungeonEnd")) as GameObject;
			getPrefab.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(getPrefab);
			
			bd_End_AllReward_popup = getPrefab;
			
			Transform[] trObj = getPrefab.GetComponentsInChildren<Transform>();
			
			foreach(Transform item in trObj)
			{
				if(item.name == "Label_end_deco_getCnt")
				{
					bd_end_reward_deco[0] = item.GetComponent<UILabel>();
				} if (item.name == "Label_end_deco_kipCnt") {
					bd_end_reward_deco [1] = item.GetComponent<UILabel> ();
				} if (item.name == "Label_end_rel_getCnt") {
					bd_end_reward_rel [0] = item.GetComponent<UILabel> ();
				} if (item.name == "Label_end_rel_kipCnt") {
					bd_end_reward_rel [1] = item.GetComponent<UILabel> ();
				} if (item.name == "Button-close") {
					bd_end_close = item.gameObject;
				}
            }

        }

        // The close button stays hidden until BossDungeonEndClose runs from the Invoke below,
        // after 1 × timeScale seconds.
        NGUITools.SetActive(bd_end_close, false);

        // Index 0 of each label pair shows the points gained this run (bd_nowPointKip). Index 1
        // shows the value returned by BossDungeonRewardKipValue.
        bd_end_reward_deco [0].text = string.Format ("{0:n0}", bd_nowPointKip [0]);
		bd_end_reward_rel [0].text = string.Format ("{0:n0}", bd_nowPointKip [1]);

		bd_GetKipReward = GameDatabase.GetInstance().gInfoValue.BossDungeonRewardKipValue ();

		bd_end_reward_deco [1].text = string.Format ("{0:n0}", bd_GetKipReward [0]);
		bd_end_reward_rel [1].text = string.Format ("{0:n0}", bd_GetKipReward [1]);
		
		var cnt_left = now_MonsterObjMng.map_rotateCnt;
		var Map_Num = now_MonsterObjMng.mapNum;
		var enemy_HP = now_MonsterObjMng.enemy_hp;
        GameDatabase.GetInstance ().DictionarySetData ("userData0", 40, cnt_left.ToString ());
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 41, Map_Num.ToString ());
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 42, enemy_HP.ToString ());

		POPUP_OPEN(bd_End_AllReward_popup);
		
		DiaBoxOpen("boss_reward");
		
		Invoke("BossDungeonEndClose",Time.timeScale * 1.0f);
    }
	
	void BossDungeonEndClose()
	{
		NGUITools.SetActive(bd_end_close, true);
	}

	/// <summary>
	/// One-second tick for notice badges and the mechanic-finger timer. When the equipment tab is
	/// closed it sets the equip badge from cached prices. When the tab is open it refreshes
	/// whichever sub-panel is showing.
	/// </summary>
	IEnumerator EquipmentCompleateCheck()
	{
		yield return new WaitForSeconds(1.0f);

		if(city_Time_Notice)
		{
			etc_sprEffect[10].enabled = true;
		}
		
		if(city_bTime_Notice)
		{
			etc_sprEffect[11].enabled = true;
		}
		
		// 장비 탭이 열리지 않았다면 
		if(equipTapObject.activeSelf == false)
		{
            var allMoney = GetAllMoney();
			
			// A nonzero EquipNoticeMoney takes priority. If it is set but not affordable, the
			// pocket price is not checked at all.
			if(EquipNoticeMoney != 0)
			{
				if(allMoney >= EquipNoticeMoney)
				{
					etc_sprEffect[3].enabled = true;
				}
			} else if(PocketNoticeMoney != 0 && allMoney >= PocketNoticeMoney) {
				etc_sprEffect[3].enabled = true;
			}
			
			// 제작 창일 경우
			if(making_list.activeSelf == true)
			{
				making_popup.m_init.making_sm.MakingImteList();
			}
			else if(equipInit_relic.gameObject.activeSelf == true)
			{
				equipInit_relic.RebirthSellCheck();
			}
		} else {
			EquipmentTapOpenRefresh();
		}

		int now_exp3Time = 0;
		// The remaining time is kept in encrypted prefs and lowered by one each tick unless
		// MechanicFingerTimePauseCheck returns true. It is shown as minutes and seconds, e.g. 75
		// becomes 01 : 15.
		if(ia_expend3 == InAppExpendState_3.ON && MechanicFingerTimePauseCheck() == false)
		{
			now_exp3Time = EncryptedPlayerPrefs.GetInt ("userData21_expend_value3_t");
			now_exp3Time -= 1;
			
			EncryptedPlayerPrefs.SetInt ("userData21_expend_value3_t", now_exp3Time);
			
			var minute = (now_exp3Time % 3600) / 60;
			var second = now_exp3Time % 60;
			
			label_main_expend3.text = string.Format("{0:00} : {1:00}", (int)minute, (int)second);

            // The ads popup label is written only when that popup has been created.
            if (object_PopUpAds != null)
            {
                aInit.aInfo[1].reTime.text = string.Format("{0:00} : {1:00}", (int)minute, (int)second);
            }

			// When time runs out, the state is set OFF, the stored value is forced to 0, and
			// InAppExpendActiveEnd(3) is called.
			if(now_exp3Time <= 0)
			{
				ia_expend3 = InAppExpendState_3.OFF;
				swordBScale.enabled = false;
				EncryptedPlayerPrefs.SetInt ("userData21_expend_value3_t", 0);
				InAppExpendActiveEnd(3);
			}
		}

		StartCoroutine(EquipmentCompleateCheck());
    }

	/// <summary>
	/// Checks the sub-panels in a fixed order (equip, skill, family, everlasting) and refreshes
	/// only the first active one.
	/// </summary>
	void EquipmentTapOpenRefresh()
	{
		if(uipanel_equipTap_equip.gameObject.activeSelf == true)
		{
			equipInit_equip.EquipTapEquipRefresh();
			equipInit_equip.EquipmentAllLevelUpCheck();
		}
		else if(uipanel_equipTap_skill.gameObject.activeSelf == true)
		{
			equipInit_skill.EquipTapSkillRefresh();
		}
		else if(uipanel_equipTap_family.gameObject.activeSelf == true)
		{
			equipInit_family.FamilyAllLevelUpCheck();
		}
		else if(uipanel_equipTap_everlasting.gameObject.activeSelf == true)
		{
			equipInit_everl.EquipTapEverlastingRefresh();
		}		
	}
	
	/// <summary>
	/// Recomputes the notice prices. It collects the level-up price of each upgradable item into
	/// eqPlusDmgPrice and keeps the first one collected. That is the first by index, not the
	/// cheapest; e.g. with slot 0 at its cap and slot 1 below it, slot 1's price is used.
	/// </summary>
	void EquipTapNotice()
	{
		EquipNoticeMoney = 0;
		PocketNoticeMoney = 0;
        int maxCnt = 100;
		// Index 0 to 3 are the userData4 equipment slots, 4 is the pet, and 5 is the damage-plus
		// level. When EquipmentCount + 2 is 4 or less, indexes 4 and 5 are never reached and
		// PocketNoticeMoney stays 0.
		for(int i = 0; i < GameDatabase.GetInstance().gInfoValue.EquipmentCount + 2; i++)
		{
			if(i < 4)
			{
				// A slot counts only while its level is below both 100 and mGetSwordLevel.
				if(int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i)) < maxCnt &&
				int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i)) < mGetSwordLevel)
				{
					long level = GameDatabase.GetInstance().gInfoValue.EquipmentLevelUpPrice(i);
					eqPlusDmgPrice.Add(level);
				}
			}
			else if(i == 4)
			{
				int Pet_Lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 9));
				if(Pet_Lv < GameDatabase.GetInstance().pDataReturn.pocketMaxLv)
				{
					long pBuyMoney = GameDatabase.GetInstance().gInfoValue.GetPetLevelUpPrice();
					PocketNoticeMoney = pBuyMoney;
				} else {
					PocketNoticeMoney = 0;
				}
			}
			else if(i == 5)
			{
				int Sword_Lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 2));
				long level = GameDatabase.GetInstance().gInfoValue.GetDamagePlusLevelUpPrice();
				// Damage-plus is limited by the sword level and a cap of 130, the same limits that
				// DamagePlusUpgrade enforces.
				if(Sword_Lv < mGetSwordLevel && Sword_Lv < 130)
				{
					eqPlusDmgPrice.Add(level);
				}
			}
		}
		
		if(eqPlusDmgPrice.Count > 0)
		{
			EquipNoticeMoney = eqPlusDmgPrice[0];
		} else {
			EquipNoticeMoney = 0;
		}
		
		// SwordReinfoceBgCheck sets this sprite to "main-copy2_05" just before calling here, so
		// this hiding branch runs only on other call paths.
		if(ETC_SPRITE[2].spriteName != "main-copy2_05")
		{
			etc_sprEffect[3].enabled = false;
			ETC_SPRITE[3].alpha = 0.0f;
		}
		
		// The list is a field shared between calls, so it is emptied to let the next call start
		// from nothing.
		eqPlusDmgPrice.Clear();
	}

	public void EquipmentSkillUpdateSender()
	{
	}
	
	/// <summary>
	/// Creates the help popup on first use under swordUiBoxPnt, then resets its local position to
	/// the origin. The cached instance is reused afterwards.
	/// </summary>
	public void HelpOpen()
	{
        if (object_Help == null)
        {
			GameObject obj = Instantiate(GameDatabase.LoadResourcesPrefab("popup_help")) as GameObject;
			obj.transform.parent = swordUiBoxPnt.transform;
			PrefabCreatePRSDefalt(obj);
			obj.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);

            object_Help = obj;
        }
		
		POPUP_OPEN(object_Help);
	}

	public void HelpClose()
	{
		POPUP_CLOSE(object_Help, 0);
	}
	
	/// <summary>
	/// Shows ON or OFF for each auto skill only once it is unlocked by sword level (userData0 index
	/// 0). Slot 0 needs 25 or more, slot 1 needs 80 or more, and slot 2 is always shown. Locked
	/// slots get an empty label.
	/// </summary>
	public void AutoSkillBottomOnOffText()
	{
		bottom_skOnOff[0] = GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2;
		bottom_skOnOff[1] = GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5;
		bottom_skOnOff[2] = GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp;
		
		bool check = false;
		for(int i = 0; i < bottom_skOnOff.Length; i++)
		{
			int getSwordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
			
			switch(i)
			{
			case 0:
				if(getSwordLv >= 25)
				{
					check = true;
				} else {
					check = false;
				}
				break;
				
			case 1:
				if(getSwordLv >= 80)
				{
					check = true;
				} else {
					check = false;
				}
				break;
				
			case 2:
				check = true;
				break;
			}
			
			if(check)
			{
				if(bottom_skOnOff[i] == 0)
				{
					label_skill_bottom_onoff[i].text = "OFF";
				} else {
					label_skill_bottom_onoff[i].text = "ON";
				}
			} else {
				label_skill_bottom_onoff[i].text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Flips the sound option. A current value of 0 saves 1 and mutes all sound, and 1 saves 0 and
	/// unmutes. The label is chosen from Option_Sound as read after SetOption().
	/// </summary>
	public void OptionSound()
	{
		if(GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
		{
			PlayerPrefs.SetInt("option_sound", 1);
			SoundMgr.GetInstance.SoundAllMute(true);
			uspr_optionSound_bg.spriteName = "main-copy_61";
		} else {
			PlayerPrefs.SetInt("option_sound", 0);
			SoundMgr.GetInstance.SoundAllMute(false);
			uspr_optionSound_bg.spriteName = "main3_07";
		}
		
		GameDatabase.GetInstance().gInfoValue.SetOption();
		
		StringBuilderRemove();
		
		if(GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
		{
			text_optionSound.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[271];
		} else if(GameDatabase.GetInstance().gInfoValue.Option_Sound == 1) {
			text_optionSound.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[272];
		}
	}
	
	/// <summary>
	/// Flips the auto-skill option in PlayerPrefs. Text 282 and "main3_07" mean on, and text 283
	/// and "main-copy_61" mean off. The bottom ON/OFF labels are then redrawn.
	/// </summary>
	public void OptionAutoSkill()
	{
        int optAutoSkill = GameDatabase.GetInstance().gInfoValue.Option_AutoSkill;
        if (optAutoSkill == 0)
        {
            PlayerPrefs.SetInt("option_autoskill", 1);
            optAutoSkill = 1;
            //1 = On
            text_optionAutoSkill.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[282];
            uspr_optionAutoSkill_bg.spriteName = "main3_07";
        } else if (optAutoSkill == 1)
        {
            PlayerPrefs.SetInt("option_autoskill", 0);
            optAutoSkill = 0;
            text_optionAutoSkill.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[283];
            uspr_optionAutoSkill_bg.spriteName = "main-copy_61";
        }

        GameDatabase.GetInstance().gInfoValue.SetOption();
		AutoSkillBottomOnOffText();
	}
	
	public void OptionAutoSkillChange()
	{
		int optAutoSkillChange = GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange;
		if(optAutoSkillChange == 0)
		{
			// The prefs key is spelled "optuon_autoskill_change". OptionTapOpen reads the same
			// spelling, so both must stay identical.
			PlayerPrefs.SetInt("optuon_autoskill_change", 1);
			optAutoSkillChange = 1;
			//1 = On
			
			uspr_optionAutoSkillChange_bg.spriteName = "main3_07";
			text_optionAutoSkillChange.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[284];
		} else if(optAutoSkillChange == 1) {
			PlayerPrefs.SetInt("optuon_autoskill_change", 0);
			optAutoSkillChange = 0;
			uspr_optionAutoSkillChange_bg.spriteName = "main-copy_61";
			text_optionAutoSkillChange.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[285];
		}
		
		GameDatabase.GetInstance().gInfoValue.SetOption();
	}
	
	/// <summary>
	/// Flips push notifications. Turning them on reschedules the magic and mind finger pushes and
	/// registers for push. Turning them off cancels local notifications 1 to 3 and 5 to 8, marks
	/// city production 5 to 7 "OFF" and cancels all cloud messages. Both paths end with a login
	/// send.
	/// </summary>
	public void OptionPush()
	{
		if(PlayerPrefs.GetInt("option_push") == 0)
		{
			PlayerPrefs.SetInt("option_push", 1);
			uspr_optionPush_bg.spriteName = "main3_07";
			text_optionPush.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[273];
			
			long ct = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp (DateTime.Now);

			long mafT = 0;
			long minT = 0;
			// An empty stored string leaves the time at 0 and skips that push. Otherwise the delay
			// is the stored timestamp minus now, e.g. 1000 - 940 = 60 seconds.
			if(EncryptedPlayerPrefs.GetString("LocalPushMagicFinger") != string.Empty)
			{
				mafT = long.Parse(EncryptedPlayerPrefs.GetString("LocalPushMagicFinger"));
			}
			
			if(EncryptedPlayerPrefs.GetString("LocalPushMindFinger") != string.Empty)
			{
				minT = long.Parse(EncryptedPlayerPrefs.GetString("LocalPushMindFinger"));
			}
			
			if(mafT > 0){
				MagicFingerLocalPush(mafT - ct);
			}
			if(minT > 0){
				MindFingerLocalPush(minT - ct);
			}

			Singleton<GPGSMng>.GetInstance.GCMPush();
		} else {
			PlayerPrefs.SetInt("option_push", 0);
			uspr_optionPush_bg.spriteName = "main-copy_61";
			text_optionPush.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[274];

			// iOS & Android
			LocalNotification.CancelNotification(1);
			LocalNotification.CancelNotification(2);
			LocalNotification.CancelNotification(3);

			// RUN SEND CITY 
			PlayerPrefs.SetString("cityProduc5" , "OFF");
			LocalNotification.CancelNotification(5);
			
			PlayerPrefs.SetString("cityProduc6" , "OFF");
			LocalNotification.CancelNotification(6);
			
			PlayerPrefs.SetString("cityProduc7" , "OFF");
			LocalNotification.CancelNotification(7);
			
			// RUN SEND BOSS
			LocalNotification.CancelNotification(8);
			
			// Android
			GoogleCloudMessaging.cancelAll();
		}

		
		NetworkManager.Instance.LoginSender(NetworkManager.Instance.UserId());
	}
	
	/// <summary>
	/// Syncs all four option labels and backgrounds with the saved settings before opening the
	/// popup. Push state is read directly from PlayerPrefs, and sound and auto skill come from
	/// gInfoValue after SetOption().
	/// </summary>
	public void OptionTapOpen()
	{
		GameDatabase.GetInstance().gInfoValue.SetOption();
		StringBuilderRemove();

		if(GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
		{
			text_optionSound.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[271];
		} else if(GameDatabase.GetInstance().gInfoValue.Option_Sound == 1) {
			text_optionSound.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[272];
		}

		if(PlayerPrefs.GetInt("option_push") == 0)
		{
			text_optionPush.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[274];
			uspr_optionPush_bg.spriteName = "main-copy_61";
		} else if(PlayerPrefs.GetInt("option_push") == 1) {
			text_optionPush.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[273];
			uspr_optionPush_bg.spriteName = "main3_07";
		}
		
		if(GameDatabase.GetInstance().gInfoValue.Option_AutoSkill == 1)
		{
			uspr_optionAutoSkill_bg.spriteName = "main3_07";
			text_optionAutoSkill.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[282];
		} else {
			uspr_optionAutoSkill_bg.spriteName = "main-copy_61";
			text_optionAutoSkill.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[283];
		}

		if(PlayerPrefs.GetInt("optuon_autoskill_change")==0)
		{
			text_optionAutoSkillChange.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[285];
			uspr_optionAutoSkillChange_bg.spriteName = "main-copy_61";
		} else {
			text_optionAutoSkillChange.text  = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[284];
			uspr_optionAutoSkillChange_bg.spriteName = "main3_07";
		}
		
		POPUP_OPEN(object_Option);
	}
	
	/// <summary>
	/// Maps a screen pixel to centered UI coordinates. For example, with a screen width of 1080 and
	/// a UI width of 720, x = 540 gives 0 and x = 0 gives -360. Mathf.Lerp clamps its factor to
	/// 0..1, so points off screen land on the edge.
	/// </summary>
	Vector2 calcurateTargetPos(Vector2 mousePos)
	{
		Vector2 tPos = new Vector2();

		tPos.x = Mathf.Lerp(-mUIWidth/2f, mUIWidth/2f, mousePos.x / mScreenWidth);
		tPos.y = Mathf.Lerp(-mUIHeight/2f, mUIHeight/2f, mousePos.y / mScreenHeight);

		return tPos;
	}
	
	/// <summary>
	/// Shows the reinforce button as unavailable ("main-copy2_05") when total money is below the
	/// price for the current sword level, or during a boss attack. In that case, if sprite 3 is
	/// visible, the notice prices are recomputed.
	/// </summary>
	void SwordReinfoceBgCheck()
	{
        var vo2ctodc = GetAllMoney();
		int getSwordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        var swordPrice = (BigInteger)GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(getSwordLv);
		
		if(vo2ctodc < swordPrice || mBossAttackStart)
		{
			ETC_SPRITE[2].spriteName = "main-copy2_05";
			if(ETC_SPRITE[3].alpha != 0.0f)
			{
				EquipTapNotice();
			}
		}
		else if(vo2ctodc >= swordPrice && !mBossAttackStart)
		{
			ETC_SPRITE[2].spriteName = "main-copy2_04";
		}
	}
	
	public bool EquipmentLevelUpNeed(string eqName)
	{
		bool getCheck = false;
		switch(eqName)
		{
		case "hat":
			break;
			
		case "armor":
			break;
			
		case "gloves":
			break;
			
		case "shoes":
			break;
		}
		
		return getCheck;
	}
	
	/// <summary>
	/// Returns the sword reinforce price at the current sword level (userData0 index 0).
	/// </summary>
	public BigInteger RewardBonusGold()
	{
		int getSwordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        return (BigInteger)GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(getSwordLv);
	}
	
	/// <summary>
	/// Shows a random line from "chrt_talk" and plays the open animation. After 10 seconds it
	/// closes, and after 5 more it restarts, a 15-second cycle. Random.Range with ints excludes the
	/// upper bound, so the index runs from 1 to Length - 1 and entry 0 is never shown.
	/// </summary>
	IEnumerator ChrtMonsterTalk()
	{
		int lastCnt1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("chrt_talk").Length;
		label_SwordView[10].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("chrt_talk"	)[UnityEngine.Random.Range(1, lastCnt1)];
		ani_chrtTalk.Play("chrt_talk");
		yield return new WaitForSeconds(10.0f);
		ani_chrtTalk.Play("chrt_talk_close");

		yield return new WaitForSeconds(5.0f);
		StartCoroutine(ChrtMonsterTalk());
	}
	
	/// <summary>
	/// Raises the damage-plus level by one when it is below the sword level and below 130 and total
	/// money covers the price. The price is read before the stored level goes up, and
	/// CalculationMoneySave with -1 deducts it. For example, sword level 50 with plus level 50
	/// returns at once.
	/// </summary>
	public void DamagePlusUpgrade()
	{
		int mxLV  = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",0));
        int plusLV = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 2));

		if (plusLV >= mxLV)
		{	
			return;
		}
		if (plusLV < 130)
		{
			BigInteger getMoney = GetAllMoney ();
			long addDmg = GameDatabase.GetInstance ().gInfoValue.GetDamagePlusLevelUpPrice ();
			if(getMoney >= (BigInteger)addDmg)
			{
				GameDatabase.GetInstance ().DictionarySetData ("userData0", 2, (plusLV + 1).ToString ());
				CalculationMoneySave (addDmg.ToString (), -1, false, false);
				GameDatabase.GetInstance().gInfoValue.PlusDamage();
			}
		}
		else
		{	return;				}
	}
}
