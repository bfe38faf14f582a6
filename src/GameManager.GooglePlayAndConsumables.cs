/*
 * Runs the three numbered consumable boosts, reports scores and achievements to Google Play,
 * schedules local notifications, drives several self-restarting timers and sets up or fails the
 * day dungeon. Each boost n keeps an on/off flag under "userData21_expend{n}" plus a value key in
 * EncryptedPlayerPrefs, and mirrors it in the ia_expend1..3 fields. Starting a boost goes
 * InAppExpendActive, then InAppExpendActiveButton, then CounsumeItemMainLabel.
 * InAppExpendActiveEnd can call InAppExpendActive again, which uses up the next owned item. Many
 * text-building steps share the sb builder and call StringBuilderRemove before each new chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ScottGarland;
using System;
using Debug = UnityEngine.Debug;
using UnityEngine.SocialPlatforms;

public partial class GameManager : MonoBehaviour
{
    #region - Game Mecanic Finger -  //보라 자동연타
	/// <summary>
	/// Shows the start popup for boost 3, but only while its flag is 0 and the making popup is
	/// visible. The popup is built once and cached in popup_ExpendStart. On that first build its
	/// icon, name and bottom-text widgets are found by child name. Later calls reuse those widgets
	/// and only refresh their text.
	/// </summary>
	private void MecanicUsePopUp()
    {
        int godbed_tutoriallll = EncryptedPlayerPrefs.GetInt("userData21_expend3");

        if (godbed_tutoriallll == 0 && making_popup.gameObject.activeSelf)
        {
            if (popup_ExpendStart == null)
            {
                // Parenting under swordUIBoxPopUpParent and then PrefabCreatePRSDefalt places the
                // new instance in the UI hierarchy. Only after that is it stored, so a null check
                // on the next call skips this whole block.
                GameObject m_Ads_sync = Instantiate(GameDatabase.LoadResourcesPrefab("popup_ExpendStart")) as GameObject;
                m_Ads_sync.transform.parent = swordUIBoxPopUpParent.transform;
                PrefabCreatePRSDefalt(m_Ads_sync);
                popup_ExpendStart = m_Ads_sync;
                int godbed_tutorials_num = 0;
                Transform[] godbed_tutorials_childList = m_Ads_sync.GetComponentsInChildren<Transform>();
                // Each child name is checked against all three names, so a widget is assigned
                // whichever name it matches. If a name is missing from the prefab, its field stays
                // null and the text assignments below would throw.
                foreach (Transform godbed_tutorials_child in godbed_tutorials_childList)
                {
                    if (godbed_tutorials_child.name == "Sprite_icon")
                    {
                        use_exp_buyIcon = godbed_tutorials_child.GetComponent<UISprite>();
                    }
                    if (godbed_tutorials_child.name == "Label_name")
                    {
                        use_exp_buyName = godbed_tutorials_child.GetComponent<UILabel>();
                    }
                    if (godbed_tutorials_child.name == "Label_bottom_text")
                    {
                        use_exp_buybottomTxt = godbed_tutorials_child.GetComponent<UILabel>();
                        
                    }
                }
            }
            StringBuilderRemove();
            // The icon name is built from a fixed index 3 and gives "inapp_icon_expend_3". Index 3
            // also selects boost 3's entry in the name and usage text lists.
            use_exp_buyIcon.spriteName = sb.Append("inapp_icon_expend_").Append(3).ToString();
            StringBuilderRemove();
            use_exp_buyName.text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[3]).Append(" x1").ToString();
            StringBuilderRemove();
            // The text data stores line breaks as the two characters backslash and n. Replace
            // turns them into real newlines for the label.
            use_exp_buybottomTxt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("expend_use")[3].Replace("\\n", "\n");
            POPUP_OPEN(popup_ExpendStart);
        }
    }
    #endregion

    #region = InApp Button Active =
    /// <summary>
    /// Starts boost i_num when type is 0, or only refreshes it when type is 1. A cousume value of 1
    /// means one owned item is taken from the inventory as part of the start. The code after the
    /// type checks runs in every case.
    /// </summary>
    public void InAppExpendActive(int i_num, int type, int cousume = 0)
    {
        // type = 0 : 시작 1 : 유지
        if(type == 0)
        {
            // For boost 3 the timer key "userData21_expend_value3_t" decides the path. A timer of
            // 0 or less starts a new run, with the popup and an optional item use. A running timer
            // instead flips the on/off flag between 0 and 1.
            if (i_num == 3)
            {
                int godTimeCheck = EncryptedPlayerPrefs.GetInt("userData21_expend_value3_t");
                if (godTimeCheck <= 0)
                {
                    if (making_popup != null)
                    {
                        // MecanicUsePopUp runs before the item is used and reads the flag itself.
                        // So the popup appears only while the flag is still 0.
                        MecanicUsePopUp();

                        if (cousume == 1)
                        {
                            GameDatabase.GetInstance().gInfoValue.CounsumeItemMinus(3);
                            if (making_popup.gameObject.activeSelf)
                            {
                                int btngodBed = EncryptedPlayerPrefs.GetInt("userData21_expend3");
                                // The making list restarts only when the flag is already 1. With
                                // the flag at 0, the popup opened above is left for the player to
                                // act on.
                                if(btngodBed == 1)
                                {
                                    making_popup.mm_init.MakingListStart();
                                }
                            }
                        }
                    }
                }
                else
                {
                    int btngodBed = EncryptedPlayerPrefs.GetInt("userData21_expend3");
                    if (btngodBed == 0)
                    {
                        EncryptedPlayerPrefs.SetInt("userData21_expend3", 1);
                    }
                    else if (btngodBed == 1)
                    {
                        EncryptedPlayerPrefs.SetInt("userData21_expend3", 0);
                    }
                }
            }
            else if(i_num == 1 || i_num == 2)
            {
                // Boosts 1 and 2 have no timer here; their only start-time effect is using up an
                // item when cousume is 1.
                if(cousume == 1)
                {
                    GameDatabase.GetInstance().gInfoValue.CounsumeItemMinus(i_num);
                }
            }
        }
        // Runs for every boost and type, including a boost-3 flag toggle. The button state and
        // labels therefore always match the prefs changed above.
        InAppExpendActiveButton(i_num, type);
    }

    /// <summary>
    /// Turns boost i_num on and writes its current value to the main and result labels. It then
    /// finishes by refreshing the item count labels.
    /// </summary>
    public void InAppExpendActiveButton(int i_num,int type)
    {
        switch(i_num)
        {
            case 1:
                ia_expend1 = InAppExpendState_1.ON;
                int exp1_a = EncryptedPlayerPrefs.GetInt("userData21_expend_value1");
                EncryptedPlayerPrefs.SetInt("userData21_expend1", 1);
                // A stored value of 0 means no value yet, so boost 1 is reset to its default of
                // 10. Both labels show "10" in that case.
                if (exp1_a == 0)
                {
                    EncryptedPlayerPrefs.SetInt("userData21_expend_value1", 10);
                    label_main_expend1.text = "10";
                    label_result_expend1.text = "10";
                }
                else
                {
                    label_main_expend1.text = exp1_a.ToString();
                    label_result_expend1.text = exp1_a.ToString();
                }
                making_popup.mm_init.InAppExpendInfo(i_num);
                break;
            case 2:
                ia_expend2 = InAppExpendState_2.ON;
                float exp2_a = EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
                EncryptedPlayerPrefs.SetInt("userData21_expend2", 1);
                // A boost-2 value of 0 shows "0%". Any other value is formatted with N2 and
                // prefixed with a plus sign, so 1.5 becomes "+1.50%".
                if (exp2_a == 0)
                {
                    EncryptedPlayerPrefs.SetFloat("userData21_expend_value2", 0);
                    label_main_expend2.text = "0%";
                    label_result_expend2.text = "0%";
                }
                else
                {
                    StringBuilderRemove();
                    string str_a = sb.Append("+").Append(exp2_a.ToString("N2")).Append("%").ToString();
                    label_main_expend2.text = str_a;
                    label_result_expend2.text = str_a;
                }

                making_popup.mm_init.InAppExpendInfo(i_num);
                break;
            case 3:
                int godbedExitBtn = EncryptedPlayerPrefs.GetInt("userData21_expend3");

                // If boost 3 is already on and its flag is 1, nothing is restarted. Only the info
                // panel and sword scale animation are brought back, so a running timer is not
                // reset.
                if (ia_expend3 == InAppExpendState_3.ON && godbedExitBtn == 1)
                {
                    EncryptedPlayerPrefs.SetInt("userData21_expend3", 1);
                    making_popup.mm_init.InAppExpendInfo(3);
                    if(swordBScale.enabled == false)
                    {
                        swordBScale.enabled = true;
                    }
                }
                else {
                    ia_expend3 = InAppExpendState_3.ON;
                    int exp3_a = EncryptedPlayerPrefs.GetInt("userData21_expend_value3_t");
                    // A fresh start, with type 0 and the timer used up, sets the flag and a
                    // 3600-second timer. 3600 seconds is 60 minutes, which matches the "60:00"
                    // label. It also advances quest "6" when CurrentDay returns 0 or 2.
                    if (type == 0 && exp3_a <= 0)
                    {
                        EncryptedPlayerPrefs.SetInt("userData21_expend3", 1);
                        EncryptedPlayerPrefs.SetInt("userData21_expend_value3_t", 3600);
                        label_main_expend3.text = "60:00";
                        int setDay = GameDatabase.GetInstance().CurrentDay();
                        
                        if (setDay == 0 || setDay == 2)
                        {
                            ToDayQuestClass.SetValueQuest("6");
                        }

                        making_popup.mm_init.InAppExpendInfo(3);
                        if (swordBScale.enabled == false)
                        {
                            swordBScale.enabled = true;
                        }
                    }
                    else if (type == 1 && exp3_a > 0)
                    {
                        if (swordBScale.enabled == false)
                        {
                            swordBScale.enabled = true;
                        }
                    }
                }
                break;
        }
        CounsumeItemMainLabel();
    }

    /// <summary>
    /// Runs when boost i_num has finished one use and decides whether to stop it or chain the next
    /// item. The count used is owned items plus the city's free production count. Boosts 1, 2 and 3
    /// map to production slots 5, 6 and 7.
    /// </summary>
    public void InAppExpendActiveEnd(int i_num)
    {
        int listCount = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(i_num);
        switch (i_num)
        {
            case 1:
                listCount += CityAbility.getInstance().FreeProgucedCount(5);
                break;
            case 2:
                listCount += CityAbility.getInstance().FreeProgucedCount(6);
                break;
            case 3:
                listCount += CityAbility.getInstance().FreeProgucedCount(7);
                break;
        }
        StringBuilderRemove();
        // The flag key is built from the number, so i_num 2 reads "userData21_expend2".
        string a = sb.Append("userData21_expend").Append(i_num).ToString();
        int expnegValue = EncryptedPlayerPrefs.GetInt(a);

        // Reached when at most one item remains or the flag is 0. For example, a count of 1 with
        // the flag on still enters here. Boosts 1 and 2 then use up that last item and send user
        // info before being switched off.
        if (listCount <= 1 || expnegValue == 0)
        {
            if(i_num == 1 || i_num == 2)
            {
                if (listCount <= 1)
                {
                    GameDatabase.GetInstance().gInfoValue.CounsumeItemMinus(i_num);
                    NetworkManager.Instance.UserInfoSender();
                }
            }

            switch (i_num)
            {
                case 1:
                    ia_expend1 = InAppExpendState_1.OFF;
                    EncryptedPlayerPrefs.SetInt("userData21_expend1", 0);
                    EncryptedPlayerPrefs.SetInt("userData21_expend_value1", 10);
                    Expend1SetState(10);
                    break;
                case 2:
                    ia_expend2 = InAppExpendState_2.OFF;
                    EncryptedPlayerPrefs.SetInt("userData21_expend2", 0);
                    EncryptedPlayerPrefs.SetFloat("userData21_expend_value2", 0);
                    break;
                case 3:
                    // Boost 3 fully switches off only when no items remain. It then clears the
                    // flag and timer, shows "00:00" and resets the sword scale to one.
                    if (listCount == 0)
                    {
                        ia_expend3 = InAppExpendState_3.OFF;
                        EncryptedPlayerPrefs.SetInt("userData21_expend3", 0);
                        EncryptedPlayerPrefs.SetInt("userData21_expend_value3_t", 0);
                        label_main_expend3.text = "00:00";
                        if (swordBScale.enabled == true)
                        {
                            swordBScale.enabled = false;
                        }
                        swordBScale.transform.localScale = Vector3.one;
                    }
                    else
                    {
                        int exp3_a = EncryptedPlayerPrefs.GetInt("userData21_expend3");
                        if (exp3_a == 1 && listCount > 0)
                        {
                            // Setting the state to OFF first makes InAppExpendActiveButton skip
                            // its "already on" branch. That lets it start a fresh 3600-second
                            // timer. InAppExpendActive(3, 0, 1) then uses up one item. The making
                            // list is restarted from material 0.
                            ia_expend3 = InAppExpendState_3.OFF;
                            InAppExpendActive(3, 0, 1);
                            making_popup.mm_init.now_mMaterialNum = 0;
                            making_popup.mm_init.MakingListStart();
                        }
                    }
                    break;
            }

            // Hides the active marker at index i_num on both the main and the result screen. This
            // also happens when boost 3 has just been restarted above.
            NGUITools.SetActive(object_expend_mainActive[i_num], false);
            NGUITools.SetActive(object_expend_resultActive[i_num], false);
        }
        else if (listCount > 1 || expnegValue == 1)
        {
            // Reached with more than one item left and a nonzero flag. For example, with a count
            // of 3 and the flag at 1, boost 1 resets its value to 10 and then uses up the next
            // item through InAppExpendActive(1, 0, 1).
            switch (i_num)
            {
                case 1:
                    EncryptedPlayerPrefs.SetInt("userData21_expend_value1", 10);
                    break;
                case 3:
                    int exp3_b = EncryptedPlayerPrefs.GetInt("userData21_expend3");
                    // Boost 3 chains the same way as above: the state is set to OFF so the restart
                    // starts a new timer. Here the making list is not restarted.
                    if (exp3_b == 1 && listCount > 0)
                    {
                        Debug.Log("메카카카카 2 ");
                        ia_expend3 = InAppExpendState_3.OFF;
                        InAppExpendActive(3, 0, 1);
                    }
                    break;
            }
            if (i_num == 1 || i_num == 2)
            {
                InAppExpendActive(i_num, 0, 1);
            }
        }
        CounsumeItemMainLabel();
	}
    #endregion
    #region - InApp Expend Click Manager -
    /// <summary>
    /// Handles a tap on boost c_idx. With at least one owned or free-produced item, its flag flips
    /// between 0 and 1. With none, the flag is forced to 0, so it cannot be switched on
    /// empty-handed.
    /// </summary>
    public void CounsumItemOnOff(int c_idx)
    {
        StringBuilderRemove();
        string a = sb.Append("userData21_expend").Append(c_idx).ToString();
        int counsum_state = EncryptedPlayerPrefs.GetInt(a);
        int counsuming_value = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(c_idx);
        switch(c_idx)
        {
            case 1:
                counsuming_value += CityAbility.getInstance().FreeProgucedCount(5);
                break;
            case 2:
                counsuming_value += CityAbility.getInstance().FreeProgucedCount(6);
                break;
            case 3:
                counsuming_value += CityAbility.getInstance().FreeProgucedCount(7);
                break;
        }

		if (counsuming_value > 0) {
			switch (c_idx) {
				case 1:
				case 2:
				case 3:
					// Only a flag of 0 or 1 is flipped. Any other stored value is left unchanged.
					if (counsum_state == 0) {
						EncryptedPlayerPrefs.SetInt (a, 1);
					} else if (counsum_state == 1) {
						EncryptedPlayerPrefs.SetInt (a, 0);
					}
					break;
			}
		} else if (counsuming_value <= 0) {
			EncryptedPlayerPrefs.SetInt (a, 0);
		}

        CounsumeItemMainLabel();
    }
    #endregion - InApp Expend Click Manager -

    #region = purchase ston =
    public void StonBuyEndEffect()
    {
		// Slot 6 of "userData0" is parsed as an int. A non-numeric value would make int.Parse
		// throw.
		int i_ai_so_type = int.Parse (GameDatabase.GetInstance ().DictionaryGetData ("userData0", 6));
		if (i_ai_so_type != 0 || i_ai_so_type != 1) {
			SwordStonePlusPercentCheck ("Button-stone-reinforce-lvnodown");
		}
        MoneyViewRefresh("ston",true);
    }
    public void High1StonBuyEndEffect()
    {
		int i_ai_so_type = int.Parse (GameDatabase.GetInstance ().DictionaryGetData ("userData0", 6));
		// The high-stone toggle is skipped when slot 6 of "userData0" is 2. The money view refresh
		// below runs either way.
		if (i_ai_so_type != 2) {
			SwordHigh1StonOnOff ();
		}
        MoneyViewRefresh("h1ston", true);
    }
    #endregion = purcahse ston =

    #region = Iite Control =
	/// <summary>
	/// Cancels the angel finger: it clears slot 35 of "userData0" to "0", drops the runtime
	/// AngelFinger flag and reinitialises the cash item view. It also hides the finger button at
	/// index 2 if that button exists.
	/// </summary>
	public void AngelCancel()
	{
		GameDatabase.GetInstance().DictionarySetData("userData0", 35, "0");
		GameDatabase.GetInstance().gInfoValue.AngelFinger = false;
		aInit_cash.InitData();

		if (object_mFinger_btn[2] != null) {
			NGUITools.SetActive (object_mFinger_btn [2].gameObject, false);
		}
	}
    #endregion = Iite Control =

    #region = AD Item =

	#region = 5/1 ad item =
    /// <summary>
    /// Schedules notification id 1 pTime seconds from now, but only when slot 15 of "userData0" is
    /// 0. The absolute Unix time of the alert is saved under "LocalPushMagicFinger".
    /// </summary>
    public void MagicFingerLocalPush(long pTime)
    {
		int i_ai_finger_use_type = int.Parse (GameDatabase.GetInstance().DictionaryGetData("userData0", 15));
		if (i_ai_finger_use_type == 0) {
			long utcTime = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp (System.DateTime.Now) + (long)pTime;
			// finalTime is the target time minus the current time, read a second time, so it is
			// about pTime. For example, a pTime of 600 gives about 600 seconds of delay.
			long finalTime = utcTime - Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp (System.DateTime.Now);
			EncryptedPlayerPrefs.SetString ("LocalPushMagicFinger", utcTime.ToString ());
			string text = Application.companyName;
			string msg = GameDatabase.EtcStringLoad ("etc_string", 536);
			LocalNotification.SendNotification (1, finalTime, text, msg, new Color32 (0xff, 0x44, 0x44, 0xff), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);

            // With pushes turned off in the options ("option_push" is 0), the alert is cancelled
            // right after being scheduled. The saved timestamp is still kept.
            if (PlayerPrefs.GetInt("option_push") == 0)
            {
                LocalNotification.CancelNotification(1);
            }
		}
    }

	/// <summary>
	/// Same flow as MagicFingerLocalPush, but gated by slot 16 of "userData0". It uses notification
	/// id 2, the key "LocalPushMindFinger" and text 537.
	/// </summary>
	public void MindFingerLocalPush (long pTime)
    {
		int i_ai_ft_rt = int.Parse (GameDatabase.GetInstance().DictionaryGetData("userData0", 16));
		if (i_ai_ft_rt == 0) {
			long utcTime = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp (System.DateTime.Now) + (long)pTime;
			long finalTime = utcTime - Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp (System.DateTime.Now);
			EncryptedPlayerPrefs.SetString ("LocalPushMindFinger", utcTime.ToString ());
			string text = Application.productName;
			string msg = GameDatabase.EtcStringLoad ("etc_string", 537);
			LocalNotification.SendNotification (2, finalTime, text, msg, new Color32 (0xff, 0x44, 0x44, 0xff), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);

            if (PlayerPrefs.GetInt("option_push") == 0)
            {
                LocalNotification.CancelNotification(2);
            }
		}
    }
	#endregion

	#region - Push Local Active -
	/// <summary>
	/// Schedules notification id 3 for 3900 seconds (65 minutes) ahead. Unlike the finger pushes,
	/// it stores no timestamp, is not gated by a slot and ignores "option_push".
	/// </summary>
	public void LongTimeMoneyPush()
    {
        long utcTime = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now) + 3900;
        long finalTime = utcTime - Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now);
        string text = Application.productName;
		string msg = GameDatabase.EtcStringLoad ("etc_string",538);
        LocalNotification.SendNotification(3, finalTime, text, msg, new Color32(0xff, 0x44, 0x44, 0xff), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);
    }
    #endregion

	#endregion = AD Item =

	#region = KHC Button =
    /// <summary>
    /// Opens the costume tab list. The prefab and its CostumeTapInfo are created once and cached in
    /// object_khc_room. OnStart runs on every open, so the tab data is refreshed each time.
    /// </summary>
    public void KHCRoomListTapOpen()
    {
        if (object_khc_room == null)
        {
            GameObject m_Ads_sync = Instantiate(GameDatabase.LoadResourcesPrefab("tap_costume")) as GameObject;
            m_Ads_sync.transform.parent = swordUiBoxPnt.transform;
            PrefabCreatePRSDefalt(m_Ads_sync);
            object_khc_room = m_Ads_sync;
            mCostumeTapInfo = m_Ads_sync.GetComponent<CostumeTapInfo>();
            Transform[] he1a = m_Ads_sync.GetComponentsInChildren<Transform>();
        }
        POPUP_TapList_OPEN(object_khc_room);
        mCostumeTapInfo.OnStart();
    }
	#endregion = KHC Button =

    #region = Dungeon System =
    /// <summary>
    /// Opens the day dungeon chooser only from a free state. Each blocked case returns early with
    /// its own notice: 138 inside a day dungeon, 137 in a boss dungeon or pause, and 136 when a
    /// boss fight is pending in the start room.
    /// </summary>
    public void DungeonTapOpen()
    {
        bool dungeonChoice = false;
        string A = string.Empty;

        if (gm.gType == GameType.DayDungeon)
        {
            NotiTextPopUp(138, null, ButtonTag.TapCloseButton, false, true);
            return;
        }else if(gm.gType == GameType.BossDungeon  || gm.gType == GameType.GamePause)
        {
            NotiTextPopUp(137, null, ButtonTag.TapCloseButton, false,true);
            return;
        }

        if (gm.gType == GameType.StartRoom)
        {
            if (gm.mBossUpdate || gm.mBossAttackStart)
            {
                NotiTextPopUp(136, null, ButtonTag.TapCloseButton, false,true);
                return;
            }
        }

        gm.DayDungeonChoice();
    }
    #endregion = Dungeon System =

    #region - Google Play Leader Board -

    /// <summary>
    /// Sends all leaderboard scores in a coroutine. When bbbb is true, it then opens the Google
    /// Play leaderboard screen.
    /// </summary>
    public void GooglaLeaderBoardSend(bool bbbb)
    {
        StartCoroutine(RankAllSender(bbbb));
    }

    private IEnumerator RankAllSender(bool bbbb)
    {
        // The three reports go out 0.1 seconds apart. The extra one-second wait gives them time
        // before the leaderboard screen opens. The rebirth score is not sent here.
        Meter_google_Rank();
        yield return new WaitForSeconds(0.1f);
        Touch_google_Rank();
        yield return new WaitForSeconds(0.1f);
        SwordReinforce_google_Rank();
        yield return new WaitForSeconds(1f);
        if (bbbb)
        {
            Singleton<GPGSMng>.GetInstance.ClickShowLeaderBoard();
        }
    }


    /// <summary>
    /// Returns true for a fixed set of user ids. Every score and achievement sender returns early
    /// for these ids.
    /// </summary>
    bool AchMyTest()
    {
        string myUserid = NetworkManager.Instance.UserId();
        switch (myUserid)
        {
            case "g00000000000000000001":
            case "100000000000000000001":
            case "100000000000000000002":
            case "g00000000000000000002":
            case "100000000000000000003":
                return true;
        }

        return false;
    }

    public void Meter_google_Rank()
    {
        // The meter score is reported only when it is higher than NetworkManager's mi_meter value.
        // Equal or lower values are not sent.
        int mapIdx = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();

        if (mapIdx > NetworkManager.Instance.mi_meter)
        {
            GoogleRanKSender(0, mapIdx);
        }
    }

    public void Touch_google_Rank()
    {
        GoogleRanKSender(1, GameDatabase.GetInstance().gInfoValue.myTouchCount);
    }

    public void SwordReinforce_google_Rank()
    {
        GoogleRanKSender(2, GameDatabase.GetInstance().gInfoValue.mi_sword_limit);
    }

    public void Rebirth_google_Rank()
    {
		int myReRankValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        GoogleRanKSender(3, myReRankValue);
    }

    /// <summary>
    /// rSen selects the board id from the "g_leader_id" list. Index 0 is the meter, 1 touches, 2
    /// sword limit and 3 rebirths.
    /// </summary>
    void GoogleRanKSender(int rSen, long value)
    {
        if (AchMyTest())
            return;

        string leader_id = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_leader_id")[rSen];
        Social.ReportScore(value, leader_id,(bool success) => {
                            if (success) {
            } else {
            }
        });
    }

    #endregion = Google Leader Board =

    #region = Google Achievement =
	/// <summary>
	/// Unlocks one of ten sword achievements only when mi_sword_limit equals a threshold exactly.
	/// For example, 25 maps to index 1 of "g_ach_id_0", while 30 matches nothing. The sword rank is
	/// reported only on a match.
	/// </summary>
	public void SwordReinforce_google_Achievement()
    {
        if (AchMyTest())
            return;

        int useSendValue = -1;
        string gAchId;
        long swordLimitValue = GameDatabase.GetInstance().gInfoValue.mi_sword_limit;
        switch (swordLimitValue)
        {
            case 10:
                useSendValue = 0;
                break;
            case 25:
                useSendValue = 1;
                break;
            case 50:
                useSendValue = 2;
                break;
            case 75:
                useSendValue = 3;
                break;
            case 100:
                useSendValue = 4;
                break;
            case 250:
                useSendValue = 5;
                break;
            case 500:
                useSendValue = 6;
                break;
            case 750:
                useSendValue = 7;
                break;
            case 1000:
                useSendValue = 8;
                break;
            case 2000:
                useSendValue = 9;
                break;
        }
        if (useSendValue != -1)
        {
            gAchId = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_ach_id_0")[useSendValue];
            AchievementSender(gAchId);
            SwordReinforce_google_Rank();
        }
    }


	/// <summary>
	/// Same exact-match scheme for the touch count against "g_ach_id_1". For example, exactly
	/// 100000 touches unlocks index 2; any count between thresholds sends nothing.
	/// </summary>
	public void TouchCount_google_Achievement()
    {
        if (AchMyTest())
            return;

		int useSendValue = -1;
		string gAchId;
		long touchCountValue = GameDatabase.GetInstance().gInfoValue.myTouchCount;
		switch (touchCountValue)
		{
			case 1000:
				useSendValue = 0;
				break;
			case 10000:
				useSendValue = 1;
				break;
			case 100000:
				useSendValue = 2;
				break;
			case 1000000:
				useSendValue = 3;
				break;
			case 5000000:
				useSendValue = 4;
				break;
			case 10000000:
				useSendValue = 5;
				break;
			case 25000000:
				useSendValue = 6;
				break;
			case 50000000:
				useSendValue = 7;
				break;
			case 80000000:
				useSendValue = 8;
				break;
			case 100000000:
				useSendValue = 9;
				break;
		}
		if (useSendValue != -1)
		{
			gAchId = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_ach_id_1")[useSendValue];
			AchievementSender(gAchId);
		}
    }

    /// <summary>
    /// Maps the rebirth count in slot 22 of "userData0" to "g_ach_id_2" by exact match, so 7
    /// rebirths gives index 3. The rebirth rank is reported whether or not an achievement matched.
    /// </summary>
    public void Rebirth_google_Achievement()
    {
        if (AchMyTest())
            return;

		int useSendValue = -1;
		string gAchId;
		int rebirthCountValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
		switch (rebirthCountValue)
		{
			case 1:
				useSendValue = 0;
				break;
			case 3:
				useSendValue = 1;
				break;
			case 5:
				useSendValue = 2;
				break;
			case 7:
				useSendValue = 3;
				break;
			case 9:
				useSendValue = 4;
				break;
			case 12:
				useSendValue = 5;
				break;
			case 15:
				useSendValue = 6;
				break;
			case 30:
				useSendValue = 7;
				break;
			case 50:
				useSendValue = 8;
				break;
			case 100:
				useSendValue = 9;
				break;
		}
		if (useSendValue != -1)
		{
			gAchId = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_ach_id_2")[useSendValue];
			AchievementSender(gAchId);
		}
        Rebirth_google_Rank();
    }

    /// <summary>
    /// Exact thresholds are handled by the cases. The default branch puts every other point count
    /// into the next higher bucket, so 30 falls in the 25 to 50 range and gives index 3. Counts of
    /// 0 or less, or above 250, send nothing.
    /// </summary>
    public void Star_google_Achievement(int s_point)
    {
        if (AchMyTest())
            return;

        int useSendValue = -1;
        string gAchId;
        int starCountValue = s_point;
        switch (starCountValue)
        {
            case 1:
                useSendValue = 0;
                break;
            case 10:
                useSendValue = 1;
                break;
            case 25:
                useSendValue = 2;
                break;
            case 50:
                useSendValue = 3;
                break;
            case 75:
                useSendValue = 4;
                break;
            case 100:
                useSendValue = 5;
                break;
            case 125:
                useSendValue = 6;
                break;
            case 150:
                useSendValue = 7;
                break;
            case 200:
                useSendValue = 8;
                break;
            case 250:
                useSendValue = 9;
                break;
            default:
                if (s_point == 1)
                {
                    useSendValue = 0;
                } else if (s_point > 1 && s_point <= 10)
                {
                    useSendValue = 1;
                } else if (s_point > 10 && s_point <= 25)
                {
                    useSendValue = 2;
                } else if (s_point > 25 && s_point <= 50)
                {
                    useSendValue = 3;
                } else if (s_point > 50 && s_point <= 75)
                {
                    useSendValue = 4;
                } else if (s_point > 75 && s_point <= 100)
                {
                    useSendValue = 5;
                } else if (s_point > 100 && s_point <= 125)
                {
                    useSendValue = 6;
                } else if (s_point > 125 && s_point <= 150)
                {
                    useSendValue = 7;
                } else if (s_point > 150 && s_point <= 200)
                {
                    useSendValue = 8;
                } else if (s_point > 200 && s_point <= 250)
                {
                    useSendValue = 9;
                }
                break;
        }
        if (useSendValue != -1)
        {
            gAchId = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_ach_id_3")[useSendValue];
            AchievementSender(gAchId);
        }
    }

    /// <summary>
    /// Maps myInGameCount to "g_ach_id_4" by exact match, so the tenth game gives index 4. Any
    /// other count sends nothing.
    /// </summary>
    public void InGame_google_Achievement()
    {
        if (AchMyTest())
            return;

        int useSendValue = -1;
        string gAchId;
        int inGameCountValue = GameDatabase.GetInstance().gInfoValue.myInGameCount;
        switch (inGameCountValue)
        {
            case 1:
                useSendValue = 0;
                break;
            case 2:
                useSendValue = 1;
                break;
            case 4:
                useSendValue = 2;
                break;
            case 7:
                useSendValue = 3;
                break;
            case 10:
                useSendValue = 4;
                break;
            case 15:
                useSendValue = 5;
                break;
            case 30:
                useSendValue = 6;
                break;
            case 50:
                useSendValue = 7;
                break;
            case 80:
                useSendValue = 8;
                break;
            case 100:
                useSendValue = 9;
                break;

        }
        if (useSendValue != -1)
        {
            gAchId = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_ach_id_4")[useSendValue];
            AchievementSender(gAchId);
        }
    }

    /// <summary>
    /// Reports 100 percent progress, which unlocks the achievement, and only when the local user is
    /// signed in. The callback sends user info whether the report succeeded or failed.
    /// </summary>
    void AchievementSender(string gAchID)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(gAchID, 100.0, (bool success) =>
            {
                NetworkManager.Instance.UserInfoSender();
            });
        }
    }

    #endregion = Google Achievement =
    #region - glacial Finger -  // 빙하검 자동연타.
    /// <summary>
    /// Attacks with the magic finger only while its flag is set and the primary mouse button or
    /// touch is held.
    /// </summary>
    private void MagicFingerAutoStart()
    {
        if (GameDatabase.GetInstance().gInfoValue.MagicFinger && Input.GetMouseButton(0)) {
            TouchAttack(3f, 2);
        }
    }
    /// <summary>
    /// The mind finger attacks on every call while its flag is set, with no input needed.
    /// </summary>
    private void MindFingerAutoStart()
    {
        if (GameDatabase.GetInstance().gInfoValue.MindFinger) {
            TouchAttack(3f, 3);
        }
    }

    /// <summary>
    /// A self-rescheduling loop: each pass waits mc_fTime, then starts a new copy of itself.
    /// Attacks repeat every 0.12 seconds while boost 3 is on and no popup is open. Otherwise the
    /// loop idles at 1-second checks.
    /// </summary>
    public IEnumerator MechanicFinger()
    {
        yield return new WaitForSeconds(mc_fTime);
        if(!nowPopup) {
            if (ia_expend3 == InAppExpendState_3.ON)
            {
                ////// 매카니컬중 터지기 시작
                TouchAttack(2f, 3);
                if (ETC_GAMEOBJECT[25].activeSelf)
                {
                    // Effects cycle through a ring of mechanicTouch slots, each placed at a random
                    // position from attackMechanicEffPos. attackMechanicEffPos must have at least
                    // as many entries as mechanicTouch. With 4 slots the index runs 0, 1, 2, 3, 0.
                    mechanicTouch_trn[mk_fingerToucgNum].localPosition = attackMechanicEffPos[UnityEngine.Random.Range(0, mechanicTouch.Length)];
                    mechanicTouch[mk_fingerToucgNum].enabled = true;
                    mk_fingerToucgNum = mk_fingerToucgNum + 1;
                    if (mk_fingerToucgNum >= mechanicTouch.Length)
                    {
                        mk_fingerToucgNum = 0;
                    }
                }
                mc_fTime = 0.12f;
            }
            else {
                mc_fTime = 1f;
            }
        }else
        {
            mc_fTime = 1f;
        }
       StartCoroutine(MechanicFinger());
    }
    #endregion - glacial Finger -

	/// <summary>
	/// Public access to the GetSwordLevel field for other classes.
	/// </summary>
	public int mGetSwordLevel
	{
		get { return GetSwordLevel; }
		set { GetSwordLevel = value; }
	}

	/// <summary>
	/// Public access to the OneScondGold amount, which OneScondCoin adds on each pass.
	/// </summary>
	public long mOneScondGold
	{
		get { return OneScondGold; }
		set { OneScondGold = value; }
	}

    /// <summary>
    /// Every 0.2 seconds it hides the magic finger touch sprite when the finger is on but not
    /// pressed. It then adds mOneScondGold through CalculationMoneySave and starts itself again.
    /// </summary>
    private IEnumerator OneScondCoin()
    {
        yield return new WaitForSeconds(0.2f);

        if (GameDatabase.GetInstance().gInfoValue.MagicFinger && Input.GetMouseButton(0) == false)
        {
            mg_finger_tchSpr.alpha = 0;
        }

		CalculationMoneySave (mOneScondGold.ToString (), 1, false,false);

        StartCoroutine(OneScondCoin());
    }

    /// <summary>
    /// Waits a delay taken from the "videobox_time" list, indexed by the level in slot 4 of
    /// "userData16". After the wait it may spawn a field treasure box, then starts itself again.
    /// </summary>
    private IEnumerator RandomTreasureBoxFild()
    {
        int evr_4_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 4));
        float boxTime = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("videobox_time")[evr_4_lv]);
        yield return new WaitForSeconds(boxTime);
        // Only the start room with no popup and no boss attack qualifies. The other gType checks
        // are already implied by gType being StartRoom.
        if (gType == GameType.StartRoom && gType != GameType.GamePause && gType != GameType.GameTypeChangeWait && !nowPopup && !mBossAttackStart)
        {
            int rnd_treasure = UnityEngine.Random.Range(0, 100);
            // Random.Range with int bounds returns 0 to 99. So a bossFailFildTreasurePercent of 20
            // spawns a box on 20 of 100 rolls.
            if (rnd_treasure < bossFailFildTreasurePercent)
            {
                // The box becomes a video box only when an ad is available and a second roll falls
                // below t_vbox. Otherwise a plain box is shown.
                if (Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck() == true)
                {
                    int video_rnd = UnityEngine.Random.Range(0, 100);
                    if (video_rnd < GameDatabase.GetInstance().gInfoValue.t_vbox)
                    {
                        random_treasure_sc.boxType = true;
                        NGUITools.SetActive(random_treasure, true);
                    }
                    else {
                        random_treasure_sc.boxType = false;
                        NGUITools.SetActive(random_treasure, true);
                    }
                }
                else {
                    random_treasure_sc.boxType = false;
                    NGUITools.SetActive(random_treasure, true);
                }
            }
        }
        StartCoroutine(RandomTreasureBoxFild());
    }
    #region = Day Dungeon Setting =

    /// <summary>
    /// Subtracts damage from the day dungeon target's HP. While HP stays above zero, it updates the
    /// label and the bar as current over starting HP. The two 0.1 factors cancel, so 750 of 1000
    /// gives 0.75. At zero or below, the run is failed with text 111.
    /// </summary>
    public void DayDungeonKhcHp(long Dmg)
    {
        day_dg_khcHp = day_dg_khcHp - Dmg;
        if (day_dg_khcHp > 0)
        {
            label_khc_hp.text = ConvertMoneyToString(day_dg_khcHp.ToString());
            double temp = day_dg_khcHp * 0.1f;
            double temp2 = day_dg_DefaltKhcHp * 0.1f;
            uProg_khc_hp.value = (float)(temp / temp2);
        }
        else
        {
            animation_Player.Play("bossfailed");
            label_khc_hp.text = "0원";
            uProg_khc_hp.value = 0;
            DayResult = false;
            uProg_bdInReward.value = 0;
            DayDungeonFail(111);
        }
    }

    /// <summary>
    /// Shows notice 114 with the dungeon level and name as fill-ins, and only while in a day
    /// dungeon. Its button leads to DayDungeonQuit.
    /// </summary>
    public void DayDungeonFailNoti()
    {
        if (gType == GameType.DayDungeon)
        {
            int txtNum = day_DglevelInit.DayDg_LvNumber;
            int dayDgTxt = day_DglevelInit.DayDg_Type;
            string name = GameDatabase.GetInstance().gInfoValue.DayDg_DataText(dayDgTxt, "name");
            string closeTxt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[114];
            string[] numStr = { txtNum.ToString(), name };
            NotiTextPopUp(114, numStr, ButtonTag.DayDungeonQuit, false, false);
        }
    }

    /// <summary>
    /// Ends a day dungeon run as lost: it plays the failure animation and zeroes the HP and reward
    /// bars. It then fills text txt_Num with the level and dungeon name and opens the result popup
    /// ETC_GAMEOBJECT[5].
    /// </summary>
    public void DayDungeonFail(int txt_Num)
    {
        animation_Player.Play("bossfailed");
        label_khc_hp.text = "0원";
        uProg_khc_hp.value = 0;
        DayResult = false;
        uProg_bdInReward.value = 0;
        StringBuilderRemove();
        int txtNum = day_DglevelInit.DayDg_LvNumber;
        int dayDgTxt = day_DglevelInit.DayDg_Type;
        string name = GameDatabase.GetInstance().gInfoValue.DayDg_DataText(dayDgTxt, "name");
        string closeTxt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[txt_Num];
        string[] numStr = { txtNum.ToString(),name };
        label_SwordView[18].text = GameDatabase.GetInstance().StringChangeInput(closeTxt, numStr).Replace("\\n", "\n");
        POPUP_OPEN(ETC_GAMEOBJECT[5]);
    }

    public void DayDungeonChoice()
    {
        POPUP_OPEN(tap_dg_choice);
    }

    public void DayDungeonInNotic()
    {
        NotiTextPopUp(130, null, ButtonTag.TapCloseButton, false, true);
    }

    /// <summary>
    /// Prepares a day dungeon run at the level chosen in day_DglevelInit. A "free" entry uses up
    /// one daily entry. Counters reset and the per-monster HP table is rebuilt. The game then
    /// pauses while a transition plays and DayDungeonMapChange is invoked later.
    /// </summary>
    public void DayDungeonStart(string type)
    {
        DayMonsterHp.Clear();
        int dd_fi = day_DglevelInit.DayDg_Type;
        // Levels count from 1, while the "dayDg_hp" list counts from 0, hence the minus one.
        int dd_la = day_DglevelInit.DayDg_LvNumber-1;
		if (type == "free") {
			GameDatabase.GetInstance ().gInfoValue.InDayDungeonDeduction();
		}
		else if (type == "potion") {
		}

		day_dg_nowLv = day_DglevelInit.DayDg_LvNumber;
		day_dungeon_killCount = 0;
		day_dg_monster_num = 1;

        string dungeonHp = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("dayDg_hp")[dd_la];

        BigInteger originHp = new BigInteger(dungeonHp);
        // Builds six monsters from the level's HP. Monsters 0 to 4 get the HP divided by 6, 5, 4,
        // 3 and 2, and monster 5 gets the full amount. For example, 600 gives 100, 120, 150, 200,
        // 300 and 600.
        for (int i = 0; i < 6;i++) {
            if (i < 5)
            {
                int divisionInitValue = 10;
                switch(i)
                {
                    case 0:
                        divisionInitValue = 6;
                        break;
                    case 1:
                        divisionInitValue = 5;
                        break;
                    case 2:
                        divisionInitValue = 4;
                        break;
                    case 3:
                        divisionInitValue = 3;
                        break;
                    case 4:
					divisionInitValue = 2;
                        break;
                }
                DayMonsterHp.Add(i, originHp / divisionInitValue);
            } else {
                DayMonsterHp.Add(i, originHp);
            }
        }
		// Pausing here stops the field loops that require the start room while the transition
		// runs. That includes the treasure box roll.
		gType = GameType.GamePause;

		POPUP_TapList_CLOSE (tap_dg_list);

        POPUP_CLOSE(OBJ_Notic, 0);
        LoadingClose();
        NGUITools.SetActive(ETC_ANIMATION[0].gameObject, true);
        NGUITools.SetActive(object_boss_direct, false);
        ETC_ANIMATION[0].Play("rebirth_screen");
        // The map change waits 1.2 seconds times the current timeScale. At the normal scale of 1
        // that is 1.2 seconds.
        Invoke("DayDungeonMapChange", (Time.timeScale*1.2f));
		SoundMgr.GetInstance.SoundSP ("dungeon");
    }
        #endregion
}
