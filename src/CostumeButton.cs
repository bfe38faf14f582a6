/*
 * Handles a click on one costume screen button. costumTag picks the action, and the action reads
 * the selection held in GameManager.gm.mCostumeTapInfo. Each tab keeps its worn state in two
 * places: index 0 of the tab's costume table holds the worn number, and userData0 slot 31 + tab
 * holds a flag. Wear, release and buy update both places, then re-equip and refresh. A purchase
 * takes two clicks: CostumeBuy loads the shared OK button with CostumeBuyOk and this button's
 * etcNumber, and the OK button then pays by that type.
 */
using UnityEngine;

// 코스튬 화면 버튼: costumTag 에 따라 CostumeButtonTap / CostumeTapInfo / CostumeData 를 부른다
public class CostumeButton : MonoBehaviour
{
	public CostumeTag costumTag;
	public int etcNumber;

	bool buttonOn = true;

	public void ButtonOn()
	{
		buttonOn = true;
	}

	public void ButtonOff()
	{
		buttonOn = false;
	}

	void OnClick()
	{
		// After ButtonOff, every tag ignores clicks until ButtonOn is called.
		if (!buttonOn)
			return;
		CostumeTapInfo info = GameManager.gm.mCostumeTapInfo;
		switch (costumTag)
		{
		case CostumeTag.None:
			break;

		case CostumeTag.TapArrowBuySelect:
		case CostumeTag.TapArrowMaking:
		case CostumeTag.TapArrowAbility:
			info.cbt.CostumeButtonTapChange(costumTag);
			break;

		// 재주조 (etcNumber: 잠금 개수)
		case CostumeTag.ChoAbilityNewReNoti:
			info.cbt.ChoCostumeNewAbilityAcquisitionPop(etcNumber);
			break;

		// 재주조 시작 (etcNumber: 잠금 개수, ChoCostumeNewAbilityAcquisitionPop 이 넣는다)
		case CostumeTag.ChoAbilityNewStart:
			info.cbt.ChoCostumeNewAbilityAcquisitionStart(etcNumber);
			break;

		// 레벨업 어빌리티 다시 뽑기 (다이아 50)
		case CostumeTag.ChoAbilityLvUpRandomRe:
			info.cbt.ChoCostumeLvUpRandomRe();
			break;

		case CostumeTag.ChoAbilityNewReNotiLvZero:
			info.cbt.ChoAbilityNoLevelNoti(etcNumber);
			break;

		// 어빌리티 사용 코스튬 선택
		case CostumeTag.ChoCostumeSelectUse:
			CostumeData.ChoCostumeAbilityUse(info.nowSelectTap, info.nowSelectNumber);
			info.cbt.CostumeButtonTapChange(CostumeTag.TapArrowAbility);
			break;

		case CostumeTag.ChoAbilityLockCheck:
			// The lock index is this button's place in choAbilityCheck. A button that is not in
			// that array uses etcNumber instead.
			int idx = System.Array.IndexOf(info.cbt.choAbilityCheck, this);
			info.cbt.ChoCostumeNewAbilityAcquisitionLockCheck(idx >= 0 ? idx : etcNumber);
			break;

		// 코스튬 숨기기 (userData0 31~34)
		case CostumeTag.HideOn:
		case CostumeTag.HideOff:
			// Both hide tags write the tab's userData0 slot; for example, tab 2 (gloves) writes
			// index 33.
			string hide = costumTag == CostumeTag.HideOn ? "1" : "0";
			GameDatabase.GetInstance().DictionarySetData("userData0", 31 + info.nowSelectTap, hide);
			NetworkManager.Instance.UserInfoSender();
			GameManager.gm.pEquipment.SetEquipmentWear(wearName[info.nowSelectTap]);
			info.SelectInfo();
			break;

		case CostumeTag.CostumeMaking:
			info.cbt.CostumeMakingStart();
			break;

		// 머리/갑옷/장갑/신발 탭 (etcNumber: CostumeSelectTapType)
		case CostumeTag.CostumeSelectTap:
			info.nowSelectTap = etcNumber;
			info.OnStart();
			break;

		// 착용 / 착용 해제
		case CostumeTag.CostumeWear:
		case CostumeTag.CostumeRelease:
			string cName = info.constDataName[info.nowSelectTap];
			// The previous worn number is read before it is overwritten, and is passed on as last.
			int last = int.Parse(GameDatabase.GetInstance().DictionaryGetData(cName, 0));
			bool wear = costumTag == CostumeTag.CostumeWear;
			GameDatabase.GetInstance().DictionarySetData(cName, 0, wear ? info.nowSelectNumber.ToString() : "0");
			GameDatabase.GetInstance().DictionarySetData("userData0", 31 + info.nowSelectTap, wear ? "1" : "0");
			GameManager.gm.pEquipment.SetEquipmentWear(wearName[info.nowSelectTap]);
			GameManager.gm.ViewInfoRefresh();
			if (wear)
				info.CostumeWearUpdate(info.nowSelectTap + 1, info.nowSelectNumber, last);
			else
				info.CostumeReleaseInfoUpdate(info.nowSelectTap + 1, last);
			info.SelectInfo();
			break;

		// 구매 확인 팝업 (etcNumber 0: 골드+재료, 1: 스톤/다이아/포션, 2: 배틀코인)
		case CostumeTag.CostumeBuy:
			// Costume numbers start at 1, so costume 3 shows name entry 2.
			info.costumeBuyText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(info.costumeName_str[info.nowSelectTap])[info.nowSelectNumber - 1];
			info.costumeOkBtn.costumTag = CostumeTag.CostumeBuyOk;
			info.costumeOkBtn.etcNumber = etcNumber;
			GameManager.gm.POPUP_OPEN(info.costumeBuyPopUp);
			break;

		case CostumeTag.CostumeBuyOk:
			// A missing connection or a failed payment returns with the popup still open and
			// nothing granted.
			if (!NetworkManager.Instance.InternetReachability() || !CostumeBuyPay(info, info.nowSelectTap, info.nowSelectNumber))
				return;
			string cd = info.constDataName[info.nowSelectTap];
			// CostumeBuyInfoRef gets the old worn number first. Then the bought number is marked
			// as owned and becomes the worn number.
			info.CostumeBuyInfoRef(int.Parse(GameDatabase.GetInstance().DictionaryGetData(cd, 0)), info.nowSelectTap + 1, info.nowSelectNumber);
			GameDatabase.GetInstance().DictionarySetData(cd, info.nowSelectNumber, "1");
			GameDatabase.GetInstance().DictionarySetData(cd, 0, info.nowSelectNumber.ToString());
			GameDatabase.GetInstance().DictionarySetData("userData0", 31 + info.nowSelectTap, "1");
			GameManager.gm.pEquipment.SetEquipmentWear(wearName[info.nowSelectTap]);
			GameManager.gm.POPUP_CLOSE(info.costumeBuyPopUp, 0);
			info.SelectInfo();
			break;
		}
	}

	/// <summary>
	/// Ordered like the tabs, from hat to shoes, and indexed by nowSelectTap.
	/// </summary>
	static string[] wearName = { "hat", "armor", "gloves", "shoes" };

	// 구매 비용 차감 (모자라면 false)
	bool CostumeBuyPay(CostumeTapInfo info, int t, int n)
	{
		GameInfoValue giv = GameDatabase.GetInstance().gInfoValue;
		if (etcNumber == 2)
		{
			int coin = CostumeData.BattleCostumeMaterial(t, n);
			if (NetworkManager.Instance.mi_battle_coin < coin)
				return false;
			giv.BattleCoinConsum(coin);
			return true;
		}
		if (etcNumber == 1)
		{
			object[] buyType = CostumeData.CostumeBuyTypeCnt(t, info.nowSelectRating, n - 1);
			int price = (int)buyType[1];
			string table = (string)buyType[0];
			// Diamonds are counted with DiamondAll and stones from userData0 index 4. The potion
			// table, or any other table name, reads index 3.
			long have = table == "costume_buy_diamond" ? giv.DiamondAll() : long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", table == "costume_buy_ston" ? 4 : 3));
			if (have < price)
				return false;
			// Only the argument that matches the table gets the price: the first for potions, the
			// second for stones, the third for diamonds.
			giv.PSD_Counsume(table == "costume_buy_potion" ? price : 0, table == "costume_buy_ston" ? price : 0, table == "costume_buy_diamond" ? price : 0, 0, true);
			return true;
		}
		// Gold needs buy1Bool set and enough total money. Costume 3 uses material list
		// getMkKeyValue[2].
		ScottGarland.BigInteger gold = CostumeData.SRating_BuyGold(t, n, info.nowSelectRating);
		if (!info.buy1Bool || GameManager.GetAllMoney() < gold)
			return false;
		foreach (var item in info.getMkKeyValue[n - 1])
		{
			if (item.Value == 0)
				continue;
			// Each material with a nonzero cost is subtracted from userData13, and the new count
			// is sent to the server.
			long left = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", item.Key)) - item.Value;
			GameDatabase.GetInstance().DictionarySetData("userData13", item.Key, left.ToString());
			NetworkManager.Instance.FieldItemUpdateSender(item.Key, left);
		}
		GameManager.gm.CalculationMoneySave(gold.ToString(), -1, false, false);
		return true;
	}
}
