using UnityEngine;

public class CityButtonMng : MonoBehaviour
{
	public CityButtonTag city_bt;
	public int city_idx;

	/// <summary>
	/// Popup that the CityTapClose, CityClose and CityBuildingDestruction cases close after acting.
	/// </summary>
	[SerializeField] GameObject getObject;

	/// <summary>
	/// cIdx, cCity and cLevel are passed to the creation, destruction and upgrade calls, while
	/// city_idx serves the tap, floor-select, free-item and on/off cases.
	/// </summary>
	public int cIdx;
	public int cCity;
	public int cLevel;

	/// <summary>
	/// Does nothing without internet or while the component is disabled, then runs exactly one
	/// action chosen by city_bt.
	/// </summary>
	void OnClick()
	{
		if (!NetworkManager.Instance.InternetReachability())
			return;

		if (!enabled)
			return;

		switch (city_bt)
		{
		case CityButtonTag.None:
			break;

		case CityButtonTag.CityTapClose:
			GameManager.gm.POPUP_CLOSE(getObject);
			break;

		case CityButtonTag.CityClose:
			GameManager.gm.UI_OriginalHome();
			GameManager.gm.POPUP_TapList_CLOSE(getObject);
			break;

		case CityButtonTag.CityBuyTapFloorBuy:
			GameManager.CityMng.BuyFloor();
			break;

		case CityButtonTag.CityFloorBuy:
			GameManager.CityMng.CityFloorBuy();
			break;

		case CityButtonTag.CityBuildingCreateTap:
			GameManager.CityMng.CityBuildingCreateNotiTap();
			break;

		case CityButtonTag.CityBuildingCreateNoti:
			GameManager.CityMng.CityFirstAddBuildingNoti(cIdx, cCity);
			break;

		case CityButtonTag.CityBuildingCreate:
			GameManager.CityMng.CityFirstAddBuilding(cIdx, cCity);
			break;

		case CityButtonTag.CityBuildingDestructionNoti: {
				int level = cLevel;
				GameManager.CityMng.CityDestructionNoti (cIdx, cCity, level);
		}
			break;

		case CityButtonTag.CityBuildingDestruction:
			GameManager.CityMng.CityDestruction();
			GameManager.gm.POPUP_CLOSE(getObject);
			break;

		case CityButtonTag.CityNowStateProgress:
			GameManager.CityMng.CityCreateProgressNoti();
			break;

		case CityButtonTag.CityBuildingUpgradeTap:
			GameManager.CityMng.CityBuildingUpgradeTap(city_idx);
			break;

		case CityButtonTag.CityBuildingUpgrade:
			GameManager.CityMng.CityUpgrade(cIdx, cCity, cLevel);
			break;

		case CityButtonTag.CityInstantCreateTap:
			GameManager.CityMng.CityInstantCreateNotiTap();
			break;

		case CityButtonTag.CityUpgrade_pLack:
			// Each shortage case closes the upgrade popup first, then opens a notice whose button
			// tag leads to the matching shop.
			GameManager.gm.POPUP_CLOSE(GameManager.CityMng.buildingUpgrade);
			GameManager.gm.NotiTextPopUp(103, null, ButtonTag.PotionBuyTapMove);
			break;

		case CityButtonTag.CityUpgrade_sLack:
			GameManager.gm.POPUP_CLOSE(GameManager.CityMng.buildingUpgrade);
			GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove);
			break;

		case CityButtonTag.CityUpgrade_dLack:
			GameManager.gm.POPUP_CLOSE(GameManager.CityMng.buildingUpgrade);
			GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove);
			break;

		case CityButtonTag.CityIdx:
			GameManager.CityMng.CityFloorSelect(city_idx, false);
			break;

		case CityButtonTag.CityDetailInfo:
			GameManager.CityMng.CityInfoViewPopUp();
			break;

		case CityButtonTag.CityFreeItemGet:
			// CityFreeItemGetState acts as a busy flag, so a click arriving while it is set is
			// ignored.
			if (GameManager.CityMng.CityFreeItemGetState)
				return;
			
		{
			int city = 0;
			int idx = 0;
			int level = 0;
			bool state = false;

			// Set before the lookup and cleared at the end unless a server request was sent.
			GameManager.CityMng.CityFreeItemGetState = true;

			Boomlagoon.JSON.JSONArray tempArray = CityAbility.getInstance().CityData;

			// Finds the entry whose c_idx matches city_idx; with no match, city and level stay 0.
			for (int i = 0; i < tempArray.Length; i++)
			{
				idx = int.Parse (tempArray[i].Obj["c_idx"].Str);

				if (idx == city_idx)
				{
					city = int.Parse (tempArray[i].Obj["c_city"].Str);
					level = int.Parse (tempArray[i].Obj["c_level"].Str);
					break;
				}
			}

			int maxCount = CityAbility.getInstance().FreeProducedMaxCount (city, level);	// 최대 보유 갯수
			int stockCount = CityAbility.getInstance().FreeProgucedCount (city);		// 기존 보유 갯수

			// A stock count of -1 skips both branches, so state stays false and the flag is
			// cleared below.
			if (stockCount != -1)
			{
				// 최대 갯수로 볼수 있도록 해야됨, 넘어갈경우 팝업 내보내주기, 서버에 메시지 보내지 말것
				if (stockCount >= maxCount)
				{
					int companionLevel = 0;	// 동료 레벨

					// Only cities 5, 6 and 7 read a companion level, from slots 1 to 3 of
					// userData21; every other city keeps 0.
					switch (city)
					{
					case 5 : companionLevel = int.Parse (GameDatabase.GetInstance().DictionaryGetData ("userData21", 1)); break;
					case 6 : companionLevel = int.Parse (GameDatabase.GetInstance().DictionaryGetData ("userData21", 2)); break;
					case 7 : companionLevel = int.Parse (GameDatabase.GetInstance().DictionaryGetData ("userData21", 3)); break;
					}

					int curCount = CityAbility.getInstance().FreeProgucedCount (city);
					string productName = CityAbility.getInstance().FreeProducedName (city);

					string[] totalText = new string[4];
					totalText[0] = maxCount.ToString();		// 최대치
					totalText[1] = productName;						// 어떤 항목인지(금광, 주유소등)
					totalText[2] = companionLevel.ToString();		// 동료 레벨
					totalText[3] = curCount.ToString();				// 현재 수치

					GameManager.gm.NotiTextPopUp(527, totalText, ButtonTag.PopUpCloseNoAction);
					state = false;
				}
				else
				{
					// The flag stays set after this request, so further clicks are ignored until
					// it is cleared elsewhere.
					NetworkManager.Instance.CityGetFreeItemUpdate (city_idx, city);
					state = true;
				}
			}

			// Clears the flag when no entry matched or no request went out.
			if (city == 0 || !state)
				GameManager.CityMng.CityFreeItemGetState = false;
		}
			break;

		case CityButtonTag.CityFreeProdPush:
			GameManager.CityMng.cInfoView.FpPushOnOff ();
			break;

		case CityButtonTag.CityGetList:
			NetworkManager.Instance.CityListSender ();
			break;

		case CityButtonTag.CityInsert:
			break;

		case CityButtonTag.CityUpdate:
			break;

		case CityButtonTag.CityDelete:
			break;

		case CityButtonTag.CityOnOff:
			{
				// Flips the stored value between 0 and 1; any other value is left unchanged, but
				// City1_AbilityOnOff still runs.
				int state = EncryptedPlayerPrefs.GetInt("c1_abilityOfOff");
				if (state == 0)
				{
					EncryptedPlayerPrefs.SetInt ("c1_abilityOfOff", 1);
				}
				else if (state == 1)
				{
					EncryptedPlayerPrefs.SetInt ("c1_abilityOfOff", 0);
				}

				// city_idx must be a valid index into city_state.
				GameManager.CityMng.city_state[city_idx].City1_AbilityOnOff ();
			}
			break;
		}
	}
}
