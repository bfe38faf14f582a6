/*
 * Runs the in-app shop flow: it opens shop popups, checks balances before spending premium
 * currency, and grants goods once a store purchase reports success. Each popup opener instantiates
 * a prefab, parents it under swordUIBoxPopUpParent, passes it to PrefabCreatePRSDefalt and shows
 * it with POPUP_OPEN. Some openers keep the instance in a field so later purchase handlers can
 * refresh or close it. Grants go either through PSD_Save, whose four counts are potion, stone,
 * diamond and high stone in that order as the call sites show, or straight into userData0 slots 3
 * (potion), 4 (stone) and 44 (diamond). Completed purchases enter through
 * purchaseSucceededSetData, which shows loading and hands off to a delayed coroutine that grants,
 * syncs and closes loading.
 */
using UnityEngine;
using System.Collections;

public partial class GameManager : MonoBehaviour
{
	#region GPGS

	/// <summary>
	/// Forwards the share request to the GPGSMng singleton; nothing here depends on the result.
	/// </summary>
	public void GPGSShareMessage()
	{
		Singleton<GPGSMng>.GetInstance.ShareMessage();
	}

	#endregion

	#region 인앱 팝업 열기

	// 0 : 포션
	// 1 : 스톤
	public void InAppPotionStonPopUpList(int number)
	{
		// Cleared first so that an unknown number leaves the field null rather than pointing at a
		// popup from an earlier call.
		InAppBuyOneDestroy = null;
        // Cases 0 to 4 each load a different shop prefab into InAppBuyOneDestroy; for example,
        // number 3 opens "popup_inapp_buy_diamond", which EmergencyDiaPurch also reuses.
        switch (number)
        {
            case 0:
                InAppBuyOneDestroy = Instantiate(GameDatabase.LoadResourcesPrefab("popup_inapp_buy_potion")) as GameObject;
                InAppBuyOneDestroy.transform.parent = swordUIBoxPopUpParent.transform;
                break;
            case 1:
                InAppBuyOneDestroy = Instantiate(GameDatabase.LoadResourcesPrefab("popup_inapp_buy_ston")) as GameObject;
                InAppBuyOneDestroy.transform.parent = swordUIBoxPopUpParent.transform;
                break;
            case 2:
                InAppBuyOneDestroy = Instantiate(GameDatabase.LoadResourcesPrefab("popup_inapp_buy_high1ston")) as GameObject;
                InAppBuyOneDestroy.transform.parent = swordUIBoxPopUpParent.transform;
                break;
            case 3:
                InAppBuyOneDestroy = Instantiate(GameDatabase.LoadResourcesPrefab("popup_inapp_buy_diamond")) as GameObject;
                InAppBuyOneDestroy.transform.parent = swordUIBoxPopUpParent.transform;
                break;
			case 4:
			        InAppBuyOneDestroy = Instantiate(GameDatabase.LoadResourcesPrefab("popup_inapp_buy_cristmas_pkg")) as GameObject;
                InAppBuyOneDestroy.transform.parent = swordUIBoxPopUpParent.transform;
				break;
			// Any other number returns before the shared setup below, so no popup is created or
			// opened and InAppBuyOneDestroy stays null.
			default:
				return;
		}
        // Runs once for whichever case was chosen; every case has already parented the instance,
        // so this shared step relies on that having happened.
        PrefabCreatePRSDefalt(InAppBuyOneDestroy);
        POPUP_OPEN(InAppBuyOneDestroy);
	}

	/// <summary>
	/// Opens one of four consumable shop popups and keeps its ConsumeBuyList in InAppPopUp_expend0
	/// to 3. ExpendItemBuySuccess uses those stored references to call SetData after a purchase. A
	/// number outside 0 to 3 does nothing and leaves the stored references as they were.
	/// </summary>
	public void InAppExpendPopUpList(int number)
	{
		switch(number)
		{
			case 0:
				GameObject expend0 = Instantiate(GameDatabase.LoadResourcesPrefab("popup_inapp_buy_consume_0")) as GameObject;
				expend0.transform.parent = swordUIBoxPopUpParent.transform;
				PrefabCreatePRSDefalt(expend0);
				// Stored so a later ExpendItemBuySuccess can refresh this popup; each call
				// overwrites the previous reference for the same slot.
				InAppPopUp_expend0 = expend0.GetComponent<ConsumeBuyList>();
				POPUP_OPEN(InAppPopUp_expend0.gameObject);
				break;
			case 1:
				GameObject expend1 = Instantiate(GameDatabase.LoadResourcesPrefab("popup_inapp_buy_consume_1")) as GameObject;
				expend1.transform.parent = swordUIBoxPopUpParent.transform;
				PrefabCreatePRSDefalt(expend1);
				InAppPopUp_expend1 = expend1.GetComponent<ConsumeBuyList>();
				POPUP_OPEN(InAppPopUp_expend1.gameObject);
				break;
			case 2:
				GameObject expend2 = Instantiate(GameDatabase.LoadResourcesPrefab("popup_inapp_buy_consume_2")) as GameObject;
				expend2.transform.parent = swordUIBoxPopUpParent.transform;
				PrefabCreatePRSDefalt(expend2);
				InAppPopUp_expend2 = expend2.GetComponent<ConsumeBuyList>();
				POPUP_OPEN(InAppPopUp_expend2.gameObject);
				break;
			case 3:
				GameObject expend3 = Instantiate(GameDatabase.LoadResourcesPrefab("popup_inapp_buy_consume_3")) as GameObject;
				expend3.transform.parent = swordUIBoxPopUpParent.transform;
				PrefabCreatePRSDefalt(expend3);
				InAppPopUp_expend3 = expend3.GetComponent<ConsumeBuyList>();
				POPUP_OPEN(InAppPopUp_expend3.gameObject);
				break;
		}
	}

	// 젬 시작 팩
	public void FirstDiamond200()
	{
		// Grants 200 in the diamond position of PSD_Save (third count), with no potion, stone or
		// high stone.
		GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 200, 0, true, true);
	}

	/// <summary>
	/// Throttles the emergency diamond offer with EmerBool. The first call shows the emergency
	/// popup and starts a 60 second timer. Any call before the timer ends opens the regular diamond
	/// shop (popup 3) instead. For example, a call at t=0 shows the emergency pack, a call at t=30
	/// s shows the diamond shop, and a call at t=61 s shows the emergency pack again.
	/// </summary>
	public void EmergencyDiaPurch()
	{
		if (EmerBool == false)
		{
			GameObject emer = Instantiate(GameDatabase.LoadResourcesPrefab("popup_emergency_dia250_inapp")) as GameObject;
			emer.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(emer);
			POPUP_OPEN(emer);
			// Kept so SuccessInApp can close this exact popup when the emergency diamond product
			// is bought.
			EmergencyDiaPack = emer;
			EmerBool = true;
			// Each successful open starts exactly one timer, because the flag blocks this branch
			// until the timer clears it.
			StartCoroutine(EmergencyDiaPackBool());
		}
		else
		{
			gm.InAppPotionStonPopUpList(3);
		}
	}

	/// <summary>
	/// Re-enables the emergency offer 60 seconds of game time after it was shown, since
	/// WaitForSeconds follows scaled time.
	/// </summary>
	private IEnumerator EmergencyDiaPackBool()
	{
		yield return new WaitForSeconds(60f);
		EmerBool = false;
	}

	/// <summary>
	/// Re-runs InitData on aInit_cash before calling Finger on the first two aInfo entries, so they
	/// act on refreshed data.
	/// </summary>
	public void FingerDiaBuySuccess()
	{
		aInit_cash.InitData();
		aInit_cash.aInfo[0].Finger();
		aInit_cash.aInfo[1].Finger();
	}
	#endregion

	#region 인앱 구매 요청 버튼 눌렀을 떄

	/// <summary>
	/// Writes "2" into userData0 slot 6; DiamondUseItemBuy writes "1" into the same slot when high
	/// stone is bought with diamonds. Afterwards it refreshes the h1ston money display and the
	/// high-stone making result view, and switches on its effect.
	/// </summary>
	public void RebirthBuyHstonMaivViewChange()
	{
		// 중요
		GameDatabase.GetInstance().DictionarySetData("userData0", 6, "2");

		int ehfj = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));

		gm.MoneyViewRefresh("h1ston", true);
		making_popup.mhs_init.ase_setEffect_h1ston.enabled = true;
		making_popup.mhs_init.MakingHighResultStonRef();
	}

	/// <summary>
	/// Confirms a finger purchase paid from userData0 slot 3, which is the slot the potion packs
	/// add to. If the balance is below the price (4999 for magic, 6999 for mind and angel), notice
	/// 103 is shown and nothing else happens. Otherwise etcNumber (0, 1 or 2) tells the confirm
	/// button which finger was chosen, and notice 443 shows the price and the item name from
	/// tap_text.
	/// </summary>
	public void PotionItemBuy(string purId)	// 핑거 포션
	{
		switch (purId)
		{

			case "com.mobs.sword_magicfinger1":
				int need_p1 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));

				// The check is strict, so a balance of exactly 4999 passes; for example, 4998
				// shows notice 103 and returns.
				if (need_p1 < 4999)
				{
					gm.NotiTextPopUp(103, null, ButtonTag.PopUpCloseNoAction);
					return;
				}
				// Has to be set before the confirm popup opens, because the FingerPotionBuy button
				// reads it to decide which finger to grant.
				notic_ok_button.etcNumber = 0;

				string[] temp1 = new string[2];

				temp1[0] = "4999";
				temp1[1] = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[84];
				gm.NotiTextPopUp(443, temp1, ButtonTag.FingerPotionBuy, true);
				break;

			case "com.mobs.sword_mindfinger":
				int need_p2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));

				if (need_p2 < 6999)
				{
					gm.NotiTextPopUp(103, null, ButtonTag.PopUpCloseNoAction);
					return;
				}
				notic_ok_button.etcNumber = 1;

				string[] temp2 = new string[2];

				temp2[0] = "6999";
				temp2[1] = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[87];

				gm.NotiTextPopUp(443, temp2, ButtonTag.FingerPotionBuy, true);
				break;

			case "com.mobs.sword_angelfinger":
				int need_p3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));

				if (need_p3 < 6999)
				{
					gm.NotiTextPopUp(103, null, ButtonTag.PopUpCloseNoAction);
					return;
				}
				notic_ok_button.etcNumber = 2;

				string[] temp3 = new string[2];

				temp3[0] = "6999";
				temp3[1] = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[89];

				gm.NotiTextPopUp(443, temp3, ButtonTag.FingerPotionBuy, true);
				break;
		}
	}

	// 젬으로 구입하기!!!!
	public void DiamondUseItemBuy(string type, int rebRt = -1)
	{
		// The three rebirth cases grant only when rebRt is given; with the default of -1 they do
		// nothing. The grant amount comes from InAppData for that rating, placed in the potion,
		// stone or high stone position of PSD_Save.
		switch (type)
		{
			case "rebirth_rt_buy_potion":
				if (rebRt != -1)
				{
					GameDatabase.GetInstance().gInfoValue.PSD_Save(InAppData.GetInstance().RebirthRatingPotionCount(rebRt), 0, 0, 0, true, true);
				}
				break;
			case "rebirth_rt_buy_ston":
				if (rebRt != -1)
				{
					// Stone and high-stone grants call SwordStonePlusPercentCheck before saving,
					// each with its own key.
					SwordStonePlusPercentCheck("Button-stone-reinforce-lvnodown");
					GameDatabase.GetInstance().gInfoValue.PSD_Save(0, InAppData.GetInstance().RebirthRatingStonCount(rebRt), 0, 0, true, true);
				}
				break;
			case "rebirth_rt_buy_h_ston":
				if (rebRt != -1)
				{
					// DataBase에도 저장 해줘야 한다.
					GameDatabase.GetInstance().DictionarySetData("userData0", 6, "1");
					SwordStonePlusPercentCheck("High1Ston");
					GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 0, InAppData.GetInstance().RebirthRatingHStonCount(rebRt), true, true);
				}
				break;
			// All six magic durations share one path, and the type string is passed on unchanged
			// to select the price and the duration.
			case "magic1hour":
			case "magic1day":
			case "magic3day":
			case "magic7day":
			case "magic14day":
			case "magic30day":
				// While a magic finger period is already running, notice 472 is shown and the
				// purchase is refused.
				if (NetworkManager.Instance.m_period_magicfinger)
				{
					NotiTextPopUp(472, null, ButtonTag.TapCloseButton, true);
					return;
				}
				else
				{
					// Returns at least two values, which become the first two notice arguments;
					// the third argument is the magic finger name from tap_text entry 84.
					int[] t = GameDatabase.GetInstance().MagicFingerBuyDia(type);
					// Saved on the confirm button so that MagicFingerDiaBuy knows which duration
					// was confirmed.
					notic_ok_button.etcString = type;
					string[] temp = new string[3];
					temp[0] = t[0].ToString();
					temp[1] = t[1].ToString();
					temp[2] = GameDatabase.EtcStringLoad("tap_text", 84);
					NotiTextPopUp(471, temp, ButtonTag.MagicFingerDiaBuy, true);
				}
				break;
			case "mind1hour":
			case "mind1day":
			case "mind3day":
			case "mind7day":
			case "mind14day":
			case "mind30day":
				// Same guard as the magic branch, but it uses the mind finger period flag and
				// tap_text entry 87 for the name.
				if (NetworkManager.Instance.m_period_mindfinger)
				{
					NotiTextPopUp(472, null, ButtonTag.TapCloseButton, true);
					return ;
				}
				else
				{
					int[] t = GameDatabase.GetInstance().MindFingerBuyDia(type);
					notic_ok_button.etcString = type;
					string[] temp = new string[3];
					temp[0] = t[0].ToString();
					temp[1] = t[1].ToString();
					temp[2] = GameDatabase.EtcStringLoad("tap_text", 87);
					NotiTextPopUp(471, temp, ButtonTag.MindFingerDiaBuy, true);
				}
				break;
		}
	}
	#endregion

	#region 구입 성공 시 데이터 반영

	/// <summary>
	/// Entry point for a completed store purchase. It opens the loading screen before the delayed
	/// grant so the player sees progress until SuccessInApp closes it.
	/// </summary>
	public void purchaseSucceededSetData(string purId, string type = "")
	{
		LoadingOpen("null");
		StartCoroutine(SuccessInApp(purId, type));
	}

	private IEnumerator SuccessInApp(string purId, string type = "")
	{
		// Grants only after this half-second delay, so the loading screen set up just before is
		// showing while they run.
		yield return new WaitForSeconds(0.5f);
		// Each product id maps to its own grant; an id not listed grants nothing but still falls
		// through to the sync and LoadingClose at the end.
		switch (purId)
		{
			// 대장장이 도우미 패키지
			case "com.mobs.sword_fmytk_p_set":
				// The amounts in this and several later cases come from DecodeShakeString and are
				// parsed with int.Parse, so each decoded string has to be an integer.
				NetworkManager.Instance.mi_fmy_ticket_p += int.Parse(GameDatabase.DecodeShakeString("=UTM"));
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("wATN")), 0, true, true);
				// Counts repeat purchases per product id; PlayerPrefs.GetInt returns 0 when the
				// key is missing, so the first purchase stores 1.
				PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);
				break;

			// 포션세트 0
			case "com.mobs.potionset0s":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(int.Parse(GameDatabase.DecodeShakeString("=ADMwITM")), int.Parse(GameDatabase.DecodeShakeString("==AMwAjN")), 0, 0, true, true);
				break;
			// 포션세트 1
			case "com.mobs.potionset1j":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(int.Parse(GameDatabase.DecodeShakeString("=ADM0YjM")), int.Parse(GameDatabase.DecodeShakeString("=ADMyMTM")), 0, 0, true, true);
				break;
			// 포션세트 2
			case "com.mobs.potionset2d":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(int.Parse(GameDatabase.DecodeShakeString("=ADM2kzM")), int.Parse(GameDatabase.DecodeShakeString("=ADM4kTM")), 0, 0, true, true);
				break;
			// 긴급 다이아
			case "com.mobs.sword_emergency_dia250":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("wUjM")), 0, true, true);
				// Closes the emergency popup opened by EmergencyDiaPurch, through the reference
				// kept in EmergencyDiaPack.
				POPUP_CLOSE(EmergencyDiaPack, 0);
				break;
			// 몸 재료 우편함(패키지)
			case "com.mobs.sword_mi_mat_box":
				// Adds to the existing mailbox count instead of replacing it, then grants diamonds
				// and rechecks purchase state.
				int buy_mat_cnt = int.Parse(GameDatabase.DecodeShakeString("=UTM"));
				NetworkManager.Instance.mi_mat_box_ss = NetworkManager.Instance.mi_mat_box_ss + buy_mat_cnt;
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("wATN")), 0, true, true);
				PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);
				aInit_cash.OnlyPurchasCheck();
				break;
			// 젬
			case "com.mobs.sword_mi_dia_box":
				int now_mi_dia_box = NetworkManager.Instance.mi_dia_box;
				int buy_box_cnt = int.Parse(GameDatabase.DecodeShakeString("wATM"));
				NetworkManager.Instance.mi_dia_box = now_mi_dia_box + buy_box_cnt;
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("wATM")), 0, true, true);
				PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);
				aInit_cash.OnlyPurchasCheck();
				break;

			case "com.mobs.sword_weekblessing":
				NetworkManager.Instance.WeekReceiveSender();
				break;
			case "com.mobs.sword_mountblessing":
				NetworkManager.Instance.MountReceiveSender();
				break;
			// 初心者支援パッケージ
			case "com.mobs.beginnerpack":
				// Set to 1, not incremented, unlike the other packs, so buying it again still
				// leaves the flag at 1.
				PlayerPrefs.SetInt(purId, 1);
				int begi_p = int.Parse(GameDatabase.DecodeShakeString("==AMwAjM"));
				int begi_s = int.Parse(GameDatabase.DecodeShakeString("==AMwATM"));
				int begi_d = int.Parse(GameDatabase.DecodeShakeString("wATN"));
				GameDatabase.GetInstance().gInfoValue.PSD_Save(begi_p, begi_s, begi_d, 0, true, true);
				MoneyViewRefresh("all", true);
				aInit_cash.OnlyPurchasCheck();
				break;

			case "com.mobs.beginnerset00":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("wATN")), 0, true, true);
				PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);
				aInit_cash.OnlyPurchasCheck();
				break;

			case "com.mobs.beginnerset1":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("==AMwETM")), 0, true, true);
				PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);
				aInit_cash.OnlyPurchasCheck();
				break;

			case "com.mobs.beginnerset2":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("==AMwQjM")), 0, true, true);
				PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);
				aInit_cash.OnlyPurchasCheck();
				break;

			case "com.mobs.beginnerset3":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("==AMwITN")), 0, true, true);
				PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);
				aInit_cash.OnlyPurchasCheck();
				break;

			// 명상 포션 22000 개 구입 2000 + 20000
			case "com.mobs.sword_potion22000":
				// The bulk single-currency packs pass false as the fifth PSD_Save argument, where
				// most other grants pass true.
				GameDatabase.GetInstance().gInfoValue.PSD_Save(22000, 0, 0, 0, false, true);
				break;
			// 제련 가루 13200 개 구입 1200 + 12000
			case "com.mobs.sword_ston13200":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 13200, 0, 0, false, true);
				break;
			// 장인의 가루 2200 개 구입 200 + 2000
			case "com.mobs.sword_hston2200":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 0, 2200, false, true);
				break;
			// 명상 젬 4400 개 구입 400 + 4000
			case "com.mobs.sword_diamond4400":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 4400, 0, false, true);
				break;
			// 몸 재료 함 구입
			case "com.mobs.sword_jewelryboxpackage":
				// Adds 1100 to the diamond slot 44 directly, for example 50 becomes 1150, and then
				// sets the jewelry box count to exactly 3 rather than adding to it.
				int jb_pkg_dia1100 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
				GameDatabase.GetInstance().DictionarySetData("userData0", 44, (jb_pkg_dia1100 + 1100).ToString());
				MoneyViewRefresh("diamond", true);
				NetworkManager.Instance.mi_jry_box = 3;
				NetworkManager.Instance.UserInfoSender();
				break;

			// 마법의 미연시
			case "com.mobs.sword_magicfinger1":
				// 특수기능추가로 구입후 데이터 저장
				GameDatabase.GetInstance().DictionarySetData("userData0", 15, "1");
				// Slots 15 and 17 mark the magic finger; the mind finger below uses 16 and 18, and
				// the angel finger uses 35.
				GameDatabase.GetInstance().DictionarySetData("userData0", 17, "1");
				StartMagicMindFinger("magic");
				// aInfo[0] is the magic finger entry and aInfo[1] the mind finger entry, matching
				// StartMagicMindFinger("magic") and ("mind").
				aInit_cash.aInfo[0].FreeFingerStopAndBuyStart();

				aInit_cash.InitData();
				aInit_cash.OnlyPurchasCheck();
				NetworkManager.Instance.UserInfoSender();
				break;
			// 마음의 미연시
			case "com.mobs.sword_mindfinger":
				// 특수기능추가로 구입후 데이터 저장
				GameDatabase.GetInstance().DictionarySetData("userData0", 16, "1");
				GameDatabase.GetInstance().DictionarySetData("userData0", 18, "1");
				StartMagicMindFinger("mind");
				aInit_cash.aInfo[1].FreeFingerStopAndBuyStart();

				aInit_cash.InitData();
				aInit_cash.OnlyPurchasCheck();
				NetworkManager.Instance.UserInfoSender();
				break;

			// 명상 포션 200
			case "com.mobs.sword_potion200":
				// Potion packs add to userData0 slot 3 directly; for example, 1000 plus the 440
				// pack stores "1440" before the potion display refreshes.
				int p_cnt200 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
				GameDatabase.GetInstance().DictionarySetData("userData0", 3, (p_cnt200 + 200).ToString());
				MoneyViewRefresh("potion", true);
				break;
			// 명상 포션 440
			case "com.mobs.sword_potion440":
				int p_cnt440 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
				GameDatabase.GetInstance().DictionarySetData("userData0", 3, (p_cnt440 + 440).ToString());
				MoneyViewRefresh("potion", true);
				break;
			// 명상 포션 660
			case "com.mobs.sword_potion660":
				int p_cnt660 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
				GameDatabase.GetInstance().DictionarySetData("userData0", 3, (p_cnt660 + 660).ToString());
				MoneyViewRefresh("potion", true);
				break;
			// 명상 포션 1320
			case "com.mobs.sword_potion1320":
				int p_cnt1320 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
				GameDatabase.GetInstance().DictionarySetData("userData0", 3, (p_cnt1320 + 1320).ToString());
				MoneyViewRefresh("potion", true);
				break;

			// 제련 가루 100
			case "com.mobs.sword_ston100":
				int s_cnt100 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt100 + 100).ToString());
				// Stone packs add to slot 4 in the same way and then call StonBuyEndEffect instead
				// of a money refresh.
				StonBuyEndEffect();
				break;
			// 제련 가루 220
			case "com.mobs.sword_ston220":
				int s_cnt220 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt220 + 220).ToString());
				StonBuyEndEffect();
				break;
			// 제련 가루 330
			case "com.mobs.sword_ston330":
				int s_cnt330 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt330 + 330).ToString());
				StonBuyEndEffect();
				break;
			// 제련 가루 660
			case "com.mobs.sword_ston660":
				int s_cnt660 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt660 + 660).ToString());
				StonBuyEndEffect();
				break;
			// 제련 가루 2500
			case "com.mobs.sword_ston2500":
				int s_cnt2500 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt2500 + 2500).ToString());
				StonBuyEndEffect();
				break;
			// 제련 가루 6600
			case "com.mobs.sword_ston6600":
				int s_cnt6600 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt6600 + 6600).ToString());
				StonBuyEndEffect();
				break;

			// 장인의 가루 110
			case "com.mobs.sword_high1ston110":
				// High stone packs use PSD_Save with only the fourth count set.
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 0, 110, false, true);
				break;
			// 장인의 가루 330
			case "com.mobs.sword_high1ston330":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 0, 330, false, true);
				break;
			// 장인의 가루 1100
			case "com.mobs.sword_high1ston1100":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 0, 1100, false, true);
				break;

			// 명상 젬 22
			case "com.mobs.sword_diamond22":
				// Diamond packs add to slot 44; for example, 300 plus the 110 pack stores "410"
				// before the diamond display refreshes.
				int diabuy_22 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
				GameDatabase.GetInstance().DictionarySetData("userData0", 44, (diabuy_22 + 22).ToString());
				MoneyViewRefresh("diamond", true);
				break;
			// 명상 젬 110
			case "com.mobs.sword_diamond110":
				int diabuy_110 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
				GameDatabase.GetInstance().DictionarySetData("userData0", 44, (diabuy_110 + 110).ToString());
				MoneyViewRefresh("diamond", true);
				break;
			// 명상 젬 220
			case "com.mobs.sword_diamond220":
				int diabuy_220 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
				GameDatabase.GetInstance().DictionarySetData("userData0", 44, (diabuy_220 + 220).ToString());
				MoneyViewRefresh("diamond", true);
				break;
			// 명상 젬 1100
			case "com.mobs.sword_diamond1100":
				int diabuy_1100 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
				GameDatabase.GetInstance().DictionarySetData("userData0", 44, (diabuy_1100 + 1100).ToString());
				MoneyViewRefresh("diamond", true);
				break;
			// 명상 젬 2200
			case "com.mobs.sword_diamond2200":
				int diabuy_2200 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
				GameDatabase.GetInstance().DictionarySetData("userData0", 44, (diabuy_2200 + 2200).ToString());
				MoneyViewRefresh("diamond", true);
				break;

			// 마법의 미연시, 마음의 미연시
			case "com.mobs.sword_startpackage":
				// Grants currencies and then runs the magic and mind finger unlocks from the
				// single-product cases back to back, so both fingers start in one purchase.
				GameDatabase.GetInstance().gInfoValue.PSD_Save(2400, 1200, 200, 0, true, true);
				GameDatabase.GetInstance().DictionarySetData("userData0", 15, "1");
				GameDatabase.GetInstance().DictionarySetData("userData0", 17, "1");
				StartMagicMindFinger("magic");
				aInit_cash.aInfo[0].FreeFingerStopAndBuyStart();
				GameDatabase.GetInstance().DictionarySetData("userData0", 16, "1");
				GameDatabase.GetInstance().DictionarySetData("userData0", 18, "1");
				StartMagicMindFinger("mind");
				aInit_cash.aInfo[1].FreeFingerStopAndBuyStart();
				aInit_cash.InitData();
				aInit_cash.OnlyPurchasCheck();
				NetworkManager.Instance.UserInfoSender();
				break;
			// 마법의 미연시, 바람의 미연시
			case "com.mobs.sword_startpackage2":
				// Pairs the magic finger unlock with the angel finger unlock, which sets slot 35,
				// sets the AngelFinger flag and zeroes the angel buff time.
				GameDatabase.GetInstance().gInfoValue.PSD_Save(2400, 1200, 200, 0, true, true);
				GameDatabase.GetInstance().DictionarySetData("userData0", 15, "1");
				GameDatabase.GetInstance().DictionarySetData("userData0", 17, "1");
				StartMagicMindFinger("magic");
				aInit_cash.aInfo[0].FreeFingerStopAndBuyStart();
				GameDatabase.GetInstance().DictionarySetData("userData0", 35, "1");
				GameDatabase.GetInstance().gInfoValue.AngelFinger = true;
				EncryptedPlayerPrefs.SetInt("buff_angel_time", 0);
				aInit_cash.InitData();
				// The third finger button may be absent, so it is only activated when present; the
				// timer label in aInit.aInfo[4] is then cleared.
				if (object_mFinger_btn[2] != null)
				{
					NGUITools.SetActive(object_mFinger_btn[2].gameObject, true);
				}
				aInit.aInfo[4].reTime.text = string.Empty;
				aInit_cash.InitData();
				aInit_cash.OnlyPurchasCheck();
				NetworkManager.Instance.UserInfoSender();
				break;

			case "com.mobs.sword_angelfinger":
				GameDatabase.GetInstance().DictionarySetData("userData0", 35, "1");
				GameDatabase.GetInstance().gInfoValue.AngelFinger = true;
				EncryptedPlayerPrefs.SetInt("buff_angel_time", 0);
				aInit_cash.InitData();
				if (object_mFinger_btn[2] != null)
				{
					NGUITools.SetActive(object_mFinger_btn[2].gameObject, true);
				}
				aInit.aInfo[4].reTime.text = string.Empty;
				NetworkManager.Instance.UserInfoSender();
				break;

			// 중급 패키지
			case "com.mobs.sword_middlepackage":
				// Grants and its success popup are handled in MiddlePackageBuySuccess.
				MiddlePackageBuySuccess();
				break;
			
			// 보스 던전 키 패키지 1개
			case "com.mobs.sword_bossdungeonkey_1":
				// Item 1 is passed with 1, 5 or 10 keys.
				BossDungeonKeyGet(1, 1);
				break;
			// 보스 던전 키 패키지 5개
			case "com.mobs.sword_bossdungeonkey_5":
				BossDungeonKeyGet(1, 5);
				break;
			// 보스 던전 키 패키지 10개
			case "com.mobs.sword_bossdungeonkey_10":
				BossDungeonKeyGet(1, 10);
				break;
			// 폭탄 5
			case "com.mobs.sword_10bombs_5":
			// Each bomb tier accepts two product ids with the same grant; the ids end in 5, 11 and
			// 22 but grant 5, 12 and 25.
			case "com.mobs.sword_10bombs_5a":
				ExpendItemBuySuccess(1, 5);
				break;
			// 폭탄 12
			case "com.mobs.sword_10bombs_11":
			case "com.mobs.sword_10bombs_11a":
				ExpendItemBuySuccess(1, 12);
				break;
			// 폭탄 25
			case "com.mobs.sword_10bombs_22":
			case "com.mobs.sword_10bombs_22a":
				ExpendItemBuySuccess(1, 25);
				break;
			// 결심의 열매 5
			case "com.mobs.sword_commitmentfruit_5":
				ExpendItemBuySuccess(2, 5);
				break;
			// 결심의 열매 12
			case "com.mobs.sword_commitmentfruit_11":
				ExpendItemBuySuccess(2, 12);
				break;
			// 결심의 열매 25
			case "com.mobs.sword_commitmentfruit_22":
				ExpendItemBuySuccess(2, 25);
				break;
			// 망치공 지원 팩 1개
			case "com.mobs.sword_mechanicfinger_1":
				// Item 3 gets no main label refresh in ExpendItemBuySuccess, unlike items 1 and 2.
				ExpendItemBuySuccess(3, 1);
				break;
			// 망치공 지원 팩 6개
			case "com.mobs.sword_mechanicfinger_6":
				ExpendItemBuySuccess(3, 6);
				break;
			// 망치공 지원 팩 12개
			case "com.mobs.sword_mechanicfinger_12":
				ExpendItemBuySuccess(3, 12);
				break;
		}
		// Runs after every case, including unknown ids, so server sync and LoadingClose always
		// follow the 0.5 s delay.
		NetworkManager.Instance.UserInfoSender();
		LoadingClose();
	}

	/// <summary>
	/// Grants 4800 potion, 2400 stone and 2000 diamond, plus consumables 1 and 2 (15 each) and 3
	/// (24), then syncs and shows the success popup.
	/// </summary>
	void MiddlePackageBuySuccess()
	{
		GameDatabase.GetInstance().gInfoValue.PSD_Save(4800, 2400, 2000, 0, true, true);
		GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(1, 15);
		GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(2, 15);
		GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(3, 24);
		NetworkManager.Instance.UserInfoSender();
		// The popup is created only the first time and then reused on later purchases;
		// MiddlePackageBuySuccessClose closes it through the same field.
		if (MiddlePacakgeBuySuccessPopUp == null)
		{
			GameObject obj = Instantiate(GameDatabase.LoadResourcesPrefab("popup_MiddleBuySuccess")) as GameObject;
			obj.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(obj);
			MiddlePacakgeBuySuccessPopUp = obj;
		}
		POPUP_OPEN(MiddlePacakgeBuySuccessPopUp);
	}

	public void MiddlePackageBuySuccessClose()
	{
		POPUP_CLOSE(MiddlePacakgeBuySuccessPopUp, 0);
	}

	/// <summary>
	/// Adds b_cnt of consumable i_num (1 bomb, 2 fruit, 3 hammer) and shows a new success popup
	/// naming the item. It also refreshes any open shop popup for that item that
	/// InAppExpendPopUpList has stored.
	/// </summary>
	public void ExpendItemBuySuccess(int i_num, int b_cnt)
	{
		GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(i_num, b_cnt);
		// A new success popup is created on every call; unlike the middle package popup, it is not
		// kept in a field.
		GameObject Emerobj = Instantiate(GameDatabase.LoadResourcesPrefab("popup_ExpendBuySuccess")) as GameObject;
		Emerobj.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt(Emerobj);
		// ConsumeBuyList 에서 SetData 실행
		// 폭탄 1, 열매 2, 망치 3
		Transform[] objects = Emerobj.GetComponentsInChildren<Transform>();
		// Finds the icon and label by child name; if several children share a name, the last one
		// found wins, and if none match, the field keeps its earlier value.
		foreach (Transform o in objects)
		{
			if (o.name == "Sprite_icon")
			{
				exp_buyIcon = o.GetComponent<UISprite>();
			}
			if (o.name == "Label_name")
			{
				exp_buyName = o.GetComponent<UILabel>();
			}
		}
		// Only items 1 and 2 refresh the main consumable label; the shop popup refresh is skipped
		// when that popup was never opened.
		switch (i_num)
		{
			case 1:
				if (InAppPopUp_expend1 != null)
				{
					InAppPopUp_expend1.SetData();
				}
				CounsumeItemMainLabel();
				break;
			case 2:
				if (InAppPopUp_expend2 != null)
				{
					InAppPopUp_expend2.SetData();
				}
				CounsumeItemMainLabel();
				break;
			case 3:
				if (InAppPopUp_expend3 != null)
				{
					InAppPopUp_expend3.SetData();
				}
				break;
		}

		// StringBuilderRemove is called before each Append chain so the icon name and the label
		// text are built separately.
		StringBuilderRemove();
		// For example, i_num 2 gives sprite "inapp_icon_expend_2".
		exp_buyIcon.spriteName = sb.Append("inapp_icon_expend_").Append(i_num).ToString();
		StringBuilderRemove();
		// For example, i_num 1 and b_cnt 12 gives the shop_expend_name entry at index 1 followed
		// by " x12".
		exp_buyName.text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[i_num]).Append(" x").Append(b_cnt).ToString();

		// Opened only after the icon and text are set, so the popup shows the filled-in values.
		POPUP_OPEN(Emerobj);
	}
	#endregion
}
