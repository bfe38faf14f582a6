/*
 * Handles the pet ("pocket") side of GameManager together with the reward flows for ads, quests,
 * sharing and links. Which pet slots are visible comes from the default and boss pet counts in
 * pDataReturn. PetInit and PocketballMonsterCreate use those counts to reveal the first slots out
 * of 30 default and 10 boss slots. The PetAttackTime coroutine reschedules itself to throw a
 * random pet sprite with throwNum 1 or 20, and PetAttackDamageAction treats 20 as a boss hit. The
 * potion, stone and diamond reward popups are built lazily by the Only...RewardPopUpCreate
 * helpers, which must run before their count labels are written. Time-scale buffs are counters in
 * EncryptedPlayerPrefs that ShowAdsFinished sets and TiemScaleStart and TimeScaleEnd read.
 */
using System.Collections.Generic;
using ScottGarland;
using System;
using P31.Http;
using System.Collections;
using System.Text;
using UnityEngine;
using DamageSpace;
using TnkAd;

public partial class GameManager : MonoBehaviour
{
		/// <summary>
		/// Lays out the pet slots on load: it resets each slot's index and transform, shows the
		/// first mDefaltCnt default slots and the first mPetBossCnt boss slots, and hides the rest.
		/// </summary>
		private void PetInit ()
		{
				int save0 = GameDatabase.GetInstance ().pDataReturn.mDefaltCnt;
				int save1 = GameDatabase.GetInstance ().pDataReturn.mPetBossCnt;
				int save2 = GameDatabase.GetInstance ().pDataReturn.mDefaltCnt;

				// Stores the level divided by ten in userData0 slot 10 when the level is at least
				// 10. For example, level 27 stores 2, and below level 10 the slot is not touched
				// here.
				int save3 = GameDatabase.GetInstance ().pDataReturn.mPetDefaltLevel;
				if (save3 >= 10) {
						int save4 = (int)Math.Truncate ((double)(save3 / 10));
						GameDatabase.GetInstance ().DictionarySetData ("userData0", 10, save4.ToString ());
				}
				int save5 = GameDatabase.GetInstance ().pDataReturn.mPetBossCnt;
						
				// The loops hardcode 30 default slots and 10 boss slots, so create_defalt_pocket
				// and create_boss_pocket must hold at least that many entries.
				for (int i = 0; i < 30; i++) {
						create_defalt_pocket [i].number = i;
						create_defalt_pocket [i].transform.localPosition = Vector3.zero;
						create_defalt_pocket [i].transform.localScale = Vector3.one;
						create_defalt_pocket [i].transform.localEulerAngles = Vector3.zero;
						if (i < save0) {
								create_defalt_pocket [i].sprite_mon.alpha = 1f;
								NGUITools.SetActive (create_defalt_pocket [i].gameObject, true);
						} else {
								create_defalt_pocket [i].sprite_mon.alpha = 0f;
								NGUITools.SetActive (create_defalt_pocket [i].gameObject, false);
						}
				}

				for (int i = 0; i < 10; i++) {
						create_boss_pocket [i].number = i;
						create_boss_pocket [i].transform.localPosition = Vector3.zero;
						create_boss_pocket [i].transform.localScale = Vector3.one;
						create_boss_pocket [i].transform.localEulerAngles = Vector3.zero;
						if (i < save1) {
								create_boss_pocket [i].sprite_mon.alpha = 1f;
								NGUITools.SetActive (create_boss_pocket [i].gameObject, true);
						} else {
							create_boss_pocket [i].sprite_mon.alpha = 0f;
							NGUITools.SetActive (create_boss_pocket [i].gameObject, false);
						}
				}

				// A count above 30 hits the break, so CreatePetPocketIn never gets an index past
				// 29. The boss loop below caps at 10 the same way.
				for (int i = 0; i < save2; i++) {
					if (i < 30) {
						CreatePetPocketIn ("pocket_defalt", i);
					} else {
						break;
					}
				}

				for (int i = 0; i < save5; i++) {
					if (i < 10) {
							CreatePetPocketIn ("pocket_boss", i);
					} else {
						break;
					}
				}

				// The pocket counter effect is switched on as soon as any pet exists, and nothing
				// in this method switches it off.
				if (save2 + save5 > 0) {
					if (!pocketeCntffect.activeSelf) {
						NGUITools.SetActive (pocketeCntffect, true);
					}
				}

				PetLabelSet ();
		}

		/// <summary>
		/// Raises the default pet level by one only when it is below pocketMaxLv and total money
		/// covers GetPetLevelUpPrice. SwordReinfoceBgCheck runs whether or not the upgrade
		/// happened.
		/// </summary>
		public void PetSizeUpgrade (string upType = "one")
		{
				GameDatabase.GetInstance ().pDataReturn.SettingPetDamage ();
				int PetLv = GameDatabase.GetInstance ().pDataReturn.mPetDefaltLevel;
				if (PetLv < GameDatabase.GetInstance ().pDataReturn.pocketMaxLv) {
						BigInteger tMoney = GetAllMoney ();
						long petOutlayMoney = GameDatabase.GetInstance ().gInfoValue.GetPetLevelUpPrice ();
						if (tMoney >= petOutlayMoney) {
								// The new level is written to userData0 slot 9 and read back, so
								// slot 10 is derived from the stored string. For example, going
								// from 9 to 10 sets slot 10 to 1, and any level under 10 writes 0.
								GameDatabase.GetInstance ().DictionarySetData ("userData0", 9, (PetLv + 1).ToString ());
								int dictIndex = int.Parse (GameDatabase.GetInstance ().DictionaryGetData ("userData0", 9));
								if (dictIndex >= 10) {
										int divideNum = (int)Math.Truncate ((double)(dictIndex / 10));
										GameDatabase.GetInstance ().DictionarySetData ("userData0", 10, divideNum.ToString ());
								} else {
										GameDatabase.GetInstance ().DictionarySetData ("userData0", 10, 0.ToString ());												
								}
								// Money is deducted only after the new level and tier are saved.
								CalculationMoneySave (petOutlayMoney.ToString (), -1, false, false);
								PetLabelSet ();
								// "one" passes true to IllustType and "all" passes false; any
								// other upType skips the call.
								if (upType == "one") {
										IllustType ("monball", true);
								} else if (upType == "all") {
										IllustType ("monball", false);
								}
						}
				}
				SwordReinfoceBgCheck ();
		}

		/// <summary>
		/// Works out pet attack speed from pocketAttackSpd, adding rebrithValue[0] only when relic
		/// 0 is owned.
		/// </summary>
		public void PetLabelSet ()
		{
				int num0 = GameDatabase.GetInstance ().pDataReturn.mPetDefaltLevel;
				float attackSpeed = 1f;
				if (GameDatabase.GetInstance ().rDataReturn.GetRelicsBoolCheck (0)) {
						attackSpeed = GameDatabase.GetInstance ().pDataReturn.pocketAttackSpd + GameDatabase.GetInstance ().rDataReturn.rebrithValue [0];
				} else {
						attackSpeed = GameDatabase.GetInstance ().pDataReturn.pocketAttackSpd;
				}
		}

		public Transform PocketballTarget ()
		{
				return pocketMosRateTarget;
		}

		/// <summary>
		/// Turns on one slot of the named kind if it is off. Names other than the two kinds are
		/// ignored, and number must be within that kind's slot array.
		/// </summary>
		void CreatePetPocketIn (string name, int number)
		{
				if (name == "pocket_defalt") {
						if (!create_defalt_pocket [number].gameObject.activeSelf) {
								NGUITools.SetActive (create_defalt_pocket [number].gameObject, true);
						}
				} else if (name == "pocket_boss") {
						if (!create_boss_pocket [number].gameObject.activeSelf) {
								NGUITools.SetActive (create_boss_pocket [number].gameObject, true);
						}
				}
		}

		/// <summary>
		/// Makes the sprites of the given kind opaque again, up to its current count, and then
		/// makes sure the counter effect is on.
		/// </summary>
		public void PocketballMonsterCreate (string pocketType)
		{
				int save0 = GameDatabase.GetInstance ().pDataReturn.mDefaltCnt;
				int save1 = GameDatabase.GetInstance ().pDataReturn.mPetBossCnt;
				int dg0 = GameDatabase.GetInstance ().pDataReturn.mPetDefaltLevel;
				int dg1 = GameDatabase.GetInstance ().pDataReturn.mPetBossLevel;
				if (pocketType == "pocket_defalt") {
						for (int i = 0; i < 30; i++) {
								if (i < save0) {
										create_defalt_pocket [i].sprite_mon.alpha = 1f;
								}
						}
				} else if (pocketType == "pocket_boss") {
						for (int i = 0; i < 10; i++) {
							if (i < save1) {
									create_boss_pocket [i].sprite_mon.alpha = 1f;
							}
						}
				}
				if (!pocketeCntffect.activeSelf) {
						NGUITools.SetActive (pocketeCntffect, true);
				}

				PetLabelSet ();
		}

		/// <summary>
		/// Resets a transform to the local origin with no rotation and unit scale. It is static, so
		/// callers do not need a GameManager instance.
		/// </summary>
		public static void PrefabCreatePRSDefalt (GameObject obj)
		{
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localEulerAngles = Vector3.zero;
				obj.transform.localScale = Vector3.one;
		}

		/// <summary>
		/// Grants rCnt potions, since the first PSD_Save argument pairs with the potion popup and
		/// the second with the stone popup. It then shows the count as text such as "x3" for rCnt
		/// 3.
		/// </summary>
		public void AdPopCornReward (int rCnt)
		{
				OnlyPotionRewardPopUpCreate ();
				GameDatabase.GetInstance ().gInfoValue.PSD_Save (rCnt, 0,0,0, true, true);
				// sb is shared across methods in this class, so StringBuilderRemove is called
				// before every Append chain.
				StringBuilderRemove ();
				rewardPotion_CntTxt.text = sb.Append ("x").Append (rCnt).ToString ();
				POPUP_OPEN (rewardPop_potion);
		}

		/// <summary>
		/// The reward kind comes from TnkAd.EventHandler.stationsName. "potion" and "ston" grant
		/// and show the matching popup, and any other name grants nothing.
		/// </summary>
		public void AdTnkReward (int rCnt)
		{
				string TnkName = TnkAd.EventHandler.stationsName;
				if (TnkName == "potion") {
						OnlyPotionRewardPopUpCreate ();
						GameDatabase.GetInstance ().gInfoValue.PSD_Save (rCnt, 0,0,0, true, true);
						StringBuilderRemove ();
						rewardPotion_CntTxt.text = sb.Append ("x").Append (rCnt).ToString ();
						POPUP_OPEN (rewardPop_potion);
				} else if (TnkName == "ston") {
						OnlyStonRewardPopUpCreate ();
						GameDatabase.GetInstance ().gInfoValue.PSD_Save (0, rCnt,0,0, true, true);
						StringBuilderRemove ();
						rewardSton_CntTxt.text = sb.Append ("x").Append (rCnt).ToString ();
						POPUP_OPEN (rewardPop_ston);
				}

		}

		/// <summary>
		/// Builds the stone popup once under swordUIBoxPopUpParent at local z -1000 and caches it
		/// with its Label_result0 label. Later calls reuse the cached object.
		/// </summary>
		void OnlyStonRewardPopUpCreate ()
		{
				if (rewardPop_ston == null) {
						GameObject popRs = GameObject.Instantiate (GameDatabase.LoadPrefab ("popup_ads_Reward_ston")) as GameObject;
						popRs.transform.parent = swordUIBoxPopUpParent.transform;
						popRs.transform.localPosition = new Vector3 (0, 0, -1000);
						popRs.transform.localEulerAngles = Vector3.zero;
						popRs.transform.localScale = Vector3.one;
						rewardPop_ston = popRs;
						// GetComponentsInChildren also returns the root and, by default, only
						// active objects. If several are named Label_result0, the last match is
						// kept.
						Transform[] childs = popRs.GetComponentsInChildren<Transform> ();
						foreach (Transform obj0 in childs) {
								if (obj0.name == "Label_result0") {
										rewardSton_CntTxt = obj0.GetComponent<UILabel> ();
								}
						}
				}
		}

		/// <summary>
		/// Same lazy, build-once pattern as the stone popup, but for potions.
		/// </summary>
		void OnlyPotionRewardPopUpCreate ()
		{
				if (rewardPop_potion == null) {
						GameObject popPotion = GameObject.Instantiate (GameDatabase.LoadPrefab ("popup_ads_Reward_potion")) as GameObject;
						popPotion.transform.parent = swordUIBoxPopUpParent.transform;
						popPotion.transform.localPosition = new Vector3 (0, 0, -1000);
						popPotion.transform.localEulerAngles = Vector3.zero;
						popPotion.transform.localScale = Vector3.one;
						rewardPop_potion = popPotion;
						Transform[] childs = popPotion.GetComponentsInChildren<Transform> ();
						foreach (Transform obj0 in childs) {
								if (obj0.name == "Label_result0") {
										rewardPotion_CntTxt = obj0.GetComponent<UILabel> ();
								}
						}
				}
		}

		/// <summary>
		/// Same lazy, build-once pattern, for the diamond popup and its label.
		/// </summary>
		void OnlyDiaRewardPopUpCreate ()
		{
				if (rewardPop_dia == null) {
						GameObject popDiamond = GameObject.Instantiate (GameDatabase.LoadPrefab ("popup_ads_Reward_dia")) as GameObject;
						popDiamond.transform.parent = swordUIBoxPopUpParent.transform;
						popDiamond.transform.localPosition = new Vector3 (0, 0, -1000);
						popDiamond.transform.localEulerAngles = Vector3.zero;
						popDiamond.transform.localScale = Vector3.one;
						rewardPop_dia = popDiamond;
						Transform[] childs = popDiamond.GetComponentsInChildren<Transform> ();
						foreach (Transform obj0 in childs) {
								if (obj0.name == "Label_result0") {
										rewardDia_CntTxt = obj0.GetComponent<UILabel> ();
								}
						}
				}

		}

		/// <summary>
		/// Rolls a reward count, stores it encoded in video_level_diabox.rewardCnt and opens that
		/// popup. Only "dia_box" also spends one mi_dia_box, restarts the making list and calls
		/// RewardClick right away; other types only open the popup.
		/// </summary>
		public void DiaBoxOpen (string box_reward_type)
		{
				// Both bounds are kept as encoded strings and decoded at run time. Unity's integer
				// Random.Range excludes max.
				int min = int.Parse (GameDatabase.DecodeString ("MQ=="));
				int max = int.Parse (GameDatabase.DecodeString ("Ng=="));
				video_level_diabox.rewardCnt = GameDatabase.EncodeString (UnityEngine.Random.Range (min, max).ToString ());
				POPUP_OPEN (video_level_diabox.gameObject);
				if (box_reward_type == "dia_box") {
						NetworkManager.Instance.mi_dia_box -= 1;
						making_popup.mm_init.MakingListStart ();
						video_level_diabox.RewardClick ();
				}
		}

		/// <summary>
		/// The diamond buff sets speed 1.2 and, if a video buff is also counted, ends the video
		/// buff. A video buff alone sets 1.1. Either case shows "fps20low" and starts tsBuff.
		/// </summary>
		public void TiemScaleStart ()
		{
				bool timeScaleState = false;
				int num0 = EncryptedPlayerPrefs.GetInt ("TIME_SCALE_DIA");
				if (num0 > 0) {
						Time.timeScale = 1.2f;
						int num1 = EncryptedPlayerPrefs.GetInt ("TIME_SCALE_VIDEO");
						timeScaleState = true;
						if (num1 > 0) {
								tsBuff.BuffTimeScaleVideoEnd ();
						}
				} else if (num0 <= 0) {
						int num1 = EncryptedPlayerPrefs.GetInt ("TIME_SCALE_VIDEO");
						if (num1 > 0) {
								timeScaleState = true;
								Time.timeScale = 1.1f;
						}
				}
				if (timeScaleState) {
						DamageText ("fps20low");
						tsBuff.BuffOnMng ();
				}
		}

		/// <summary>
		/// Subtracts 0.1 for the video buff and 0.2 for the diamond buff when each counter is 1 or
		/// less, then floors the result at 1. For example, 1.2 with the diamond counter at 0 and
		/// the video counter at 5 gives 1.0, and with both counters low 1.2 drops to 0.9 and is
		/// raised to 1.
		/// </summary>
		public void TimeScaleEnd ()
		{
				int num0 = EncryptedPlayerPrefs.GetInt ("TIME_SCALE_VIDEO");
				int num1 = EncryptedPlayerPrefs.GetInt ("TIME_SCALE_DIA");
				float timeScale = Time.timeScale;
				if (num0 <= 1) {
						timeScale = timeScale - 0.1f;
						tsBuff.BuffTimeScaleVideoEnd ();
				}
				if (num1 <= 1) {
						timeScale = timeScale - 0.2f;
						tsBuff.BuffTimeScaleDiaEnd ();
				}
				Time.timeScale = timeScale;
				if (Time.timeScale < 1f) {
						Time.timeScale = 1f;
				}
		}

		/// <summary>
		/// Every finished ad first advances day quest "5", and then the placement name picks the
		/// reward. Every name, including unknown ones, ends with VideoCompleteRandomFinger and the
		/// two family activations.
		/// </summary>
		public void ShowAdsFinished (string name)
		{
				ToDayQuestClass.SetValueQuest ("5");
				switch (name) {
				case "TIME_SCALE_VIDEO":
						EncryptedPlayerPrefs.SetInt ("TIME_SCALE_VIDEO", 900);
						EncryptedPlayerPrefs.SetInt ("TIME_SCALE_VIDEO_OF", 1);
						TiemScaleStart ();
						break;
				case "buff_angel":
						// VideoAngelFinger takes one off buff_angel_time each second, so 900 lasts
						// about fifteen minutes unless MechanicFingerTimePauseCheck pauses it.
						EncryptedPlayerPrefs.SetInt ("buff_angel_time", 900);
                            GameDatabase.GetInstance().gInfoValue.AngelFinger = true;
                            // The angel finger button is shown only while userData0 slot 35 is
                            // "0".
                            if (GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "0")
                            {
						NGUITools.SetActive (object_mFinger_btn [2].gameObject, true);
                            }
                            StartCoroutine(VideoAngelFinger());

						if (object_PopUpAds != null) {
								aInit.aInfo [4].SetData ();
						}
						break;
				case "adsReinforcePotion":
						OnlyPotionRewardPopUpCreate ();
						// Adds 5 to the count in userData0 slot 3 and shows a fixed "x5"; the
						// stone case below does the same with slot 4.
						int saveView = int.Parse (GameDatabase.GetInstance ().DictionaryGetData ("userData0", 3));
						GameDatabase.GetInstance ().DictionarySetData ("userData0", 3, (saveView + 5).ToString ());
						rewardPotion_CntTxt.text = "x5";
						POPUP_OPEN (rewardPop_potion);
						break;
				case "adsReinforceSton":
						OnlyStonRewardPopUpCreate ();
						int saveView2 = int.Parse (GameDatabase.GetInstance ().DictionaryGetData ("userData0", 4));
						GameDatabase.GetInstance ().DictionarySetData ("userData0", 4, (saveView2 + 5).ToString ());
						rewardSton_CntTxt.text = "x5";
						POPUP_OPEN (rewardPop_ston);
						break;
				// Each treasure tier 1 to 5 passes its number and ETC_GAMEOBJECT[7]'s local
				// position to BoxRewardFieldItween.
				case "treasureReward1":
						BoxRewardFieldItween (1, ETC_GAMEOBJECT [7].transform.localPosition);
						break;
				case "treasureReward2":
						BoxRewardFieldItween (2, ETC_GAMEOBJECT [7].transform.localPosition);
						break;
				case "treasureReward3":
						BoxRewardFieldItween (3, ETC_GAMEOBJECT [7].transform.localPosition);
						break;
				case "treasureReward4":
						BoxRewardFieldItween (4, ETC_GAMEOBJECT [7].transform.localPosition);
						break;
				case "treasureReward5":
						BoxRewardFieldItween (5, ETC_GAMEOBJECT [7].transform.localPosition);
						break;
				// The number after "X" in the name is passed straight to
				// BossKillVideoRewardBoxResult.
				case "bosskill_X2":
						BossKillVideoRewardBoxResult (2);
						break;
				case "bosskill_X3":
						BossKillVideoRewardBoxResult (3);
						break;
				case "bosskill_X4":
						BossKillVideoRewardBoxResult (4);
						break;
				case "bosskill_X5":
						BossKillVideoRewardBoxResult (5);
						break;
				default:
						break;
				}
				VideoCompleteRandomFinger ();
                aFamilyDatabase.Active_IDX_5();
                aFamilyDatabase.Active_IDX_19();
                
		}

		/// <summary>
		/// Ticks once per second by starting a fresh copy of itself and then ending. While
		/// buff_angel_time is positive, the counter is decremented unless
		/// MechanicFingerTimePauseCheck returns true. Once the counter is no longer positive, it
		/// clears the labels, zeroes the counter and, when slot 35 is "0", turns off AngelFinger
		/// and its button.
		/// </summary>
		IEnumerator VideoAngelFinger ()
		{
				yield return new WaitForSeconds (1f);
				if (EncryptedPlayerPrefs.GetInt ("buff_angel_time") > 0) {
						int now = EncryptedPlayerPrefs.GetInt ("buff_angel_time");
                            if (!MechanicFingerTimePauseCheck())
                            {
								int cnt = now - 1;
								EncryptedPlayerPrefs.SetInt ("buff_angel_time", cnt);
						}
						if (now > 0) {
                            if (GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "0")
                            {
									// Shows the value read before this tick's decrement; for
									// example, 125 becomes "02 : 05". Whole hours are dropped by
									// the % 3600.
									int reMinute = now % 3600 / 60;
									int reSecond = now % 60;
									label_angelfinger.text = string.Format ("{0:00} : {1:00}", reMinute, reSecond);
									if (object_PopUpAds != null)
									{
									aInit.aInfo[4].reTime.text = string.Format("{0:00} : {1:00}", reMinute, reSecond);
									}
                            }
                            else
                            {
									label_angelfinger.text = string.Empty;
						}
                                // This chain keeps running only through this restart; every other
                                // branch ends with yield break.
                                StartCoroutine(VideoAngelFinger());
				} else {
									label_angelfinger.text = "00 : 00";
                            EncryptedPlayerPrefs.SetInt("buff_angel_time", 0);
                            if (GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "0")
                            {
									GameDatabase.GetInstance().gInfoValue.AngelFinger = false;
									NGUITools.SetActive(object_mFinger_btn[2].gameObject, false);
							}
							yield break;								
						}
                    }
                    else
                    {
									label_angelfinger.text = string.Empty;
									if (object_PopUpAds != null)
									{
									aInit.aInfo[4].reTime.text = string.Empty;
									}
									EncryptedPlayerPrefs.SetInt("buff_angel_time", 0);
                             if (GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "0")
                             {
									GameDatabase.GetInstance().gInfoValue.AngelFinger = false;
									NGUITools.SetActive(object_mFinger_btn[2].gameObject, false);
							}
								yield break;
				}
		}

		/// <summary>
		/// Type 1 grants potions, 0 grants stones, 2 grants diamonds and calls UserInfoSender, and
		/// 3 opens a random diamond box. Any other type does nothing.
		/// </summary>
		public void QuestReward (int type, int rwd_cnt)
    {
        switch (type)
        {
				case 1:
						OnlyPotionRewardPopUpCreate ();
						GameDatabase.GetInstance ().gInfoValue.PSD_Save (rwd_cnt, 0,0,0, false, false);
						StringBuilderRemove ();
						rewardPotion_CntTxt.text = sb.Append ("x").Append (rwd_cnt).ToString ();
						POPUP_OPEN (rewardPop_potion);
                        break;
                
                
				case 0:
						OnlyStonRewardPopUpCreate ();
						GameDatabase.GetInstance ().gInfoValue.PSD_Save (0, rwd_cnt,0,0, false, false);
						StringBuilderRemove ();
						rewardSton_CntTxt.text = sb.Append ("x").Append (rwd_cnt).ToString ();
						POPUP_OPEN (rewardPop_ston);
                        break;
                
                
				case 2:
						OnlyDiaRewardPopUpCreate ();
						GameDatabase.GetInstance ().gInfoValue.PSD_Save (0, 0, rwd_cnt,0, true, false);
						StringBuilderRemove ();
						rewardDia_CntTxt.text = sb.Append ("x").Append (rwd_cnt).ToString ();
						NetworkManager.Instance.UserInfoSender ();
						POPUP_OPEN (rewardPop_dia);
                        break;
                case 3:
						DiaBoxOpen ("day_quest_reward");
                        break;
        }
    }

		/// <summary>
		/// Shares at once if the external storage write permission is held. Otherwise it requests
		/// the permission, shares when it is granted, and shows notice 574 when it is denied.
		/// </summary>
		public void ToDayShare ()
		{
			if (UniAndroidPermission.IsPermitted (AndroidPermission.WRITE_EXTERNAL_STORAGE)) {
					ShareNow ();
			} else {
					UniAndroidPermission.RequestPremission (AndroidPermission.WRITE_EXTERNAL_STORAGE, 
						() => {
							ShareNow();
						}, () =>
						{
							gm.NotiTextPopUp(574, null, ButtonTag.PopUpCloseNoAction, false, false);
						}
					);
			}
		}
		/// <summary>
		/// The box reward is given only once: dayOfWeek is set to "completion" and ToDayShareReward
		/// is scheduled a second later. shrRwd and ShareMessage still run on every call.
		/// </summary>
		private void ShareNow() {
			CsvData.ed eD = CsvData.GetInstance().GetEdata();
			if (eD.dayOfWeek != "completion")
			{
				eD.dayOfWeek = "completion";
				CsvData.GetInstance().SetEdata(eD);
				Invoke("ToDayShareReward", 1f);
            }
			VoidDelegate.shrRwd();
			GPGSMng.GetInstance.ShareMessage();
		}

		void ToDayShareReward ()
		{
				DiaBoxOpen ("todayshare");
		}

		/// <summary>
		/// Invoke counts scaled time, so multiplying by Time.timeScale keeps the real wait near 0.2
		/// seconds. For example, at 1.2 it waits 0.24 game seconds, which is 0.2 real seconds.
		/// </summary>
		public void FBLike ()
		{
				Invoke ("FacebookLikeReward", Time.timeScale * 0.2f);
		}
		/// <summary>
		/// Marks userData0 slot 19 as "1", grants 200 potions and refreshes aInfo[2] if the ads
		/// popup exists.
		/// </summary>
		void FacebookLikeReward ()
		{
				OnlyPotionRewardPopUpCreate ();
				GameDatabase.GetInstance ().DictionarySetData ("userData0", 19, "1");
				GameDatabase.GetInstance ().gInfoValue.PSD_Save (200, 0, 0, 0, true, false);
				rewardPotion_CntTxt.text = "x200";
				POPUP_OPEN (rewardPop_potion);
				if (object_PopUpAds != null) {
						aInit.aInfo [2].SetData ();
				}
		}

		public void CafeLink ()
		{
				Invoke ("CafeLinkReward", Time.timeScale * 0.2f);
		}

		/// <summary>
		/// Same as the like reward, but it marks slot 24 and refreshes aInfo[3].
		/// </summary>
		void CafeLinkReward ()
		{
				OnlyPotionRewardPopUpCreate ();
				GameDatabase.GetInstance ().DictionarySetData ("userData0", 24, "1");
				GameDatabase.GetInstance ().gInfoValue.PSD_Save (200, 0, 0, 0, true, false);
				rewardPotion_CntTxt.text = "x200";
				POPUP_OPEN (rewardPop_potion);
				if (object_PopUpAds != null) {
						aInit.aInfo [3].SetData ();
				}
		}

		/// <summary>
		/// Opens the share first, then takes the next allowed reward time from the "share" pref, or
		/// five seconds from now if that pref is empty. It checks that time about half a real
		/// second later.
		/// </summary>
		public void FriendLink ()
		{
				GPGSMng.GetInstance.ShareUrl ();
				if (PlayerPrefs.GetString ("share") != string.Empty) {
						friendShareTime = long.Parse (PlayerPrefs.GetString ("share"));
				} else {
						friendShareTime = GPGSMng.GetInstance.uADMng.DateTimeToUnixTimestamp (DateTime.Now) + 5;						
				}
				Invoke ("FriendShareLinkRefresh", Time.timeScale * 0.5f);
		}

		/// <summary>
		/// Rewards 200 potions only once the current Unix time reaches friendShareTime. It then
		/// stores a new allowed time five hours ahead (3600 * 5 seconds) in "share", so an earlier
		/// check grants nothing.
		/// </summary>
		void FriendShareLinkRefresh ()
		{
				if (GPGSMng.GetInstance.uADMng.DateTimeToUnixTimestamp (DateTime.Now) >= friendShareTime) {
            OnlyPotionRewardPopUpCreate();
						long u_time = GPGSMng.GetInstance.uADMng.DateTimeToUnixTimestamp (DateTime.Now) + 3600 * 5;
						PlayerPrefs.SetString ("share", u_time.ToString ());
						GameDatabase.GetInstance().gInfoValue.PSD_Save(200, 0, 0, 0, true, false);
						rewardPotion_CntTxt.text = "x200";
						POPUP_OPEN(rewardPop_potion);
						fu_share.ShareSetData ();
				}
		}

		public MonsterObjectMng NowMonMng ()
		{
				return now_MonsterObjMng;
		}
		
	// 펫 공격 러틴
		IEnumerator PetAttackTime ()
		{
			// After the wait, the coroutine retries in one second without throwing if a popup is
			// open, the game is paused or switching, no pets exist, or aFmy_chrt_mng is inactive.
			yield return new WaitForSeconds (petattacktime);
			bool stop = false;
			if (nowPopup) {
				stop = true;
			}
			if (gType == GameType.GamePause || gType == GameType.GameTypeChangeWait) {
				stop = true;
			}
			if (GameDatabase.GetInstance ().pDataReturn.mDefaltCnt + GameDatabase.GetInstance ().pDataReturn.mPetBossCnt == 0) {
					stop = true;
			} 
			if (stop) {
				petattacktime = 1f;
				StartCoroutine (PetAttackTime ());
				yield break;
			}
			if (aFmy_chrt_mng.gameObject.activeSelf == false) {
				petattacktime = 1f;
				StartCoroutine (PetAttackTime ());
				yield break;
			}
			// A throw happens only while the enemy hp is not negative, but the loop reschedules
			// either way.
			if (now_MonsterObjMng.enemy_hp >= 0) {
					string d_Rmon_str = string.Empty;
					float d_rnd = GameDatabase.GetInstance ().pDataReturn.mDefaltCnt / 2;
					float b_rnd = GameDatabase.GetInstance ().pDataReturn.mPetBossCnt;
					// rnd_prc runs from 0 to 100 and b_rnd is the boss pet count, so a boss roll
					// happens about count percent of the time. For example, 4 boss pets give
					// roughly a 4% chance.
					float rnd_prc = UnityEngine.Random.Range (0f, 100f);
					if (rnd_prc >= b_rnd) {
							int d_rVal = UnityEngine.Random.Range (0, GameDatabase.GetInstance ().UserDicCount ("userData8"));
							d_Rmon_str = GameDatabase.GetInstance ().DictionaryGetData ("userData8", d_rVal);
							StringBuilderRemove ();
							pocketAttackSpr [petAttackAniNum].spriteName = sb.Append ("monster_").Append (d_Rmon_str).ToString ();
							pocketAttackSpr [petAttackAniNum].height = 30;
							pocketAttackSpr [petAttackAniNum].width = 30;
							pocketAttackThrow [petAttackAniNum].throwNum = 1;
					} else {
							// Even on a boss roll, the 60-pixel boss sprite with throwNum 20 is
							// used only with relic 2. Without it, the throw falls back to a
							// 30-pixel default sprite with throwNum 1.
							if (GameDatabase.GetInstance ().rDataReturn.GetRelicsBoolCheck (2)) {
									int b_rVal = UnityEngine.Random.Range (0, GameDatabase.GetInstance ().UserDicCount ("userData9"));
									string b_Rmon_str = GameDatabase.GetInstance ().DictionaryGetData ("userData9", b_rVal);
									StringBuilderRemove ();
									pocketAttackSpr [petAttackAniNum].spriteName = sb.Append ("monster_").Append (b_Rmon_str).ToString ();
									pocketAttackSpr [petAttackAniNum].height = 60;
									pocketAttackSpr [petAttackAniNum].width = 60;
									pocketAttackThrow [petAttackAniNum].throwNum = 20;
							} else {
									int d_rVal = UnityEngine.Random.Range (0, GameDatabase.GetInstance ().UserDicCount ("userData8"));
									d_Rmon_str = GameDatabase.GetInstance ().DictionaryGetData ("userData8", d_rVal);
									StringBuilderRemove ();
									pocketAttackSpr [petAttackAniNum].spriteName = sb.Append ("monster_").Append (d_Rmon_str).ToString ();
									pocketAttackSpr [petAttackAniNum].height = 30;
									pocketAttackSpr [petAttackAniNum].width = 30;
									pocketAttackThrow [petAttackAniNum].throwNum = 1;
							}
					}
					pocketAttackThrow [petAttackAniNum].Shoot ();
					// Throwers are used in round-robin order; with 5 throwers, the index runs 0 to
					// 4 and then wraps to 0.
					petAttackAniNum += 1;
					if (petAttackAniNum >= pocketAttackThrow.Count) {
							petAttackAniNum = 0;
					}
			}
			// The next delay is the inverse of pocketAttackSpd plus rebrithValue[0]. For example,
			// a speed of 2 and a bonus of 0.5 give 0.4 seconds.
			petattacktime = 1f / (GameDatabase.GetInstance ().pDataReturn.pocketAttackSpd + GameDatabase.GetInstance ().rDataReturn.rebrithValue [0]);
			StartCoroutine (PetAttackTime ());
		}


		/// <summary>
		/// Applies a pet hit unless actions are paused, the monster is moving, or its hp is
		/// negative. numType 20 uses boss pet damage, and any other value uses default damage.
		/// </summary>
		public void PetAttackDamageAction (int numType)
		{
				if (ActionPauseCheck ()) {
						return;
				}
				if (now_MonsterObjMng.moveState == false) {
				} else {
						return;
				}
				if (now_MonsterObjMng.enemy_hp < 0) {
						return;
				}
				long tempLong0 = GameDatabase.GetInstance ().pDataReturn.mPetDefaltDmg;
				// 뽑힌 펫이 보스일 경우 데미지 재계산
				if (numType == 20) {
						tempLong0 = GameDatabase.GetInstance ().pDataReturn.mPetBossDmg;
				}
				Vector2 atkVec = Vector2.zero;
				// An effect slot is used only when its sprite is off. If it is still on, atkVec
				// stays zero for AttackCoin and the slot index does not advance.
				if (!spr_AttackEffect [attack_eff_num].enabled) {
						trn_AttackEffect [attack_eff_num].localPosition = attackEffPos [UnityEngine.Random.Range (0, attackEffPos.Length)];
						atkVec = trn_AttackEffect [attack_eff_num].localPosition;
						spr_AttackEffect [attack_eff_num].enabled = true;
						attack_eff_num += 1;
						if (attack_eff_num >= trn_AttackEffect.Length) {
								attack_eff_num = 0;
						}
				}

				AttackCoin (atkVec);

				MonsterAttackDamage ((BigInteger)tempLong0, "pet", false);
		}

		/// <summary>
		/// With ItemAttackSpdUp, the interval is fixed at 0.1. Otherwise attacktimesave is divided
		/// by mAutoAttackSpd when that is positive, so 1.0 / 2 gives 0.5, and a zero or negative
		/// speed keeps the base interval.
		/// </summary>
		public void AttackTimeReset ()
		{
				if (sDM.ItemAttackSpdUp) {
						attacktime = 0.1f;
						return;
				}
				float autoSpeed = GameDatabase.GetInstance ().gInfoValue.mAutoAttackSpd;
				if (autoSpeed > 0f) {
						attacktime = attacktimesave / autoSpeed;
				} else {
						attacktime = attacktimesave;
				}
		}

		/// <summary>
		/// Attacks while hp is not negative and otherwise clears the monster. It does nothing when
		/// there is no current monster.
		/// </summary>
		private void AutoInvokAttack ()
		{
				if (now_MonsterObjMng != null) {
						if (now_MonsterObjMng.enemy_hp >= 0) {
								TouchAttack (1.5f, 0);
						} else {
								MonsterClear ();
						}
				}
		}

		/// <summary>
		/// "basicgame" builds the map on first use with textures for the map number in userData1
		/// slot 1, and later switches through StartTweenColor. The dungeon cases need sMapping to
		/// exist already and use map 0 or DayDg_Type.
		/// </summary>
		private void StageMapLoad (string gt)
		{
				switch (gt) {
				case "basicgame":
						int stageMapNum = int.Parse (GameDatabase.GetInstance ().DictionaryGetData ("userData1", 1));
						if (sMapping == null) {
								GameObject obj0 = Instantiate (GameDatabase.LoadMapPrefab ()) as GameObject;
								obj0.transform.parent = gameParent.transform;
								obj0.transform.localPosition = Vector3.zero;
								obj0.transform.localEulerAngles = Vector3.zero;
								obj0.transform.localScale = Vector3.one;
								sMapping = obj0.GetComponent<Scroll_Mapping> ();
								sMapping.mapNumber = stageMapNum;
								sMapping.rendererRoad.material.mainTexture = mapTxtList [stageMapNum];
								sMapping.rendererRoadTile.material.mainTexture = mapTileTxtList [stageMapNum];
						} else {
								sMapping.mapNumber = stageMapNum;
								StartCoroutine (sMapping.StartTweenColor (mapTxtList [stageMapNum], mapTileTxtList [stageMapNum]));
						}
						break;
				case "bossdungeon":
						int num1 = 0;
						sMapping.mapNumber = num1;
						StartCoroutine (sMapping.StartTweenColor (bossMapTxtList [num1], bossMapTileTxtList [num1]));
						break;
				case "daydungeon":
						int daydungeonNum = day_DglevelInit.DayDg_Type;
						sMapping.mapNumber = daydungeonNum;
						StartCoroutine (sMapping.StartTweenColor (map_day_dungeon [daydungeonNum], map_tile_day_dungeon [daydungeonNum]));
						break;
				default:
						break;
				}
		}

		/// <summary>
		/// Opens the boss dungeon reward popup after half a second and shows its close button half
		/// a second later. Both waits are in scaled time.
		/// </summary>
		IEnumerator BossDungeonRewardPopUp ()
		{
				yield return new WaitForSeconds (0.5f);
				POPUP_OPEN (bd_reward_popup);	
				yield return new WaitForSeconds (0.5f);
				NGUITools.SetActive (bd_reward_close, true);
		}
}
