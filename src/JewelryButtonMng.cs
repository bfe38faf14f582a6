/*
 * Routes each jewelry-screen click by jb_tag to GameManager screens, NewJewelryDataBase or
 * NetworkManager. Cases that reach the server return early when InternetReachability fails.
 * Diamond-paid cases run DiamondLack first, which opens notice 73 and stops when the total is
 * short. HoleDiaPrice and SelectSlot read the sword selected in Jry_Sword_Init.
 */
using UnityEngine;
using Boomlagoon.JSON;

// 장신구(보석) 화면 버튼: jb_tag 에 따라 NewJewelryDataBase / 장신구 화면들을 부른다
public class JewelryButtonMng : MonoBehaviour
{
	public JewelryButtonTag jb_tag;
	// 슬롯 버튼의 슬롯 번호 (1~5)
	public int etcNumber;

	void OnClick()
	{
		switch (jb_tag)
		{
		case JewelryButtonTag.None:
			break;

		// 고른 보석을 검에 끼우러 간다
		case JewelryButtonTag.JewelrySelect:
			GameManager.gm.JewelrySelectWearing();
			GameManager.gm.JewelryTapMng(0, 1);
			break;

		// 조합 안내 (1: 물약+스톤, 2: 다이아)
		case JewelryButtonTag.JewelryComniNotic:
			// Passes 2 only for jryCombInit's combination-start button; every other button with
			// this tag passes 1.
			NewJewelryDataBase.JewelryCombinNotic(this == GameManager.jryCombInit.jBm_CombinationStart ? 2 : 1);
			break;

		case JewelryButtonTag.JewelryFreeRefresh:
			if (!NetworkManager.Instance.InternetReachability())
				return;
			GameManager.jryPurchaseInit.JewelryListShake(1);
			break;

		case JewelryButtonTag.JewelryStonRefresh:
			if (!NetworkManager.Instance.InternetReachability())
				return;
			// Needs at least 100 at userData0 index 4; below that, notice 104 opens instead of a
			// refresh.
			if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4)) < 100)
			{
				GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove, false, false);
				return;
			}
			GameManager.jryPurchaseInit.JewelryListShake(2);
			break;

		case JewelryButtonTag.SwordJewelryWearing:
			if (!NetworkManager.Instance.InternetReachability())
				return;
			NewJewelryDataBase.SwordJewelryAdd(0);
			break;

		// 슬롯에서 보석 빼기
		case JewelryButtonTag.SwordJewelryVacate:
			// A negative VacateSlotNumber means no slot has been picked yet; SelectSlot sets it.
			if (GameManager.Jry_Sword_Init.VacateSlotNumber < 0)
				return;
			NewJewelryDataBase.SwordJewelryVacate();
			break;

		case JewelryButtonTag.SwordJewelryVacateSelectSlot:
			SelectSlot();
			break;

		case JewelryButtonTag.JewelryVacateNoSlot:
			GameManager.Jry_Sword_Vacate.LockSlotButtonPopUpOpen();
			break;

		// 구멍 뚫기: 재료
		case JewelryButtonTag.JewelryAddHole:
			if (!NetworkManager.Instance.InternetReachability())
				return;
			NGUITools.SetActive(GameManager.Sword_HoleAdd.button_root, false);
			NewJewelryDataBase.SwordHoleAdd(0, 0);
			break;

		// 구멍 뚫기: 다이아
		case JewelryButtonTag.JewelryAddHoleDia:
			if (!NetworkManager.Instance.InternetReachability())
				return;
			// The price is computed before the diamond check; during the tutorial it is 0.
			int price = HoleDiaPrice();
			if (DiamondLack(price))
				return;
			NGUITools.SetActive(GameManager.Sword_HoleAdd.button_root, false);
			NewJewelryDataBase.SwordHoleAdd(1, price);
			break;

		case JewelryButtonTag.JewelryAddHoleMkNo:
			break;

		case JewelryButtonTag.SlotAllOpen:
			GameManager.Sword_HoleAdd.HoleMax();
			break;

		// 보석 구매: 다이아가 모자라면 안내 73
		case JewelryButtonTag.JewelryPurchase:
			if (!NetworkManager.Instance.InternetReachability())
				return;
			if (DiamondLack(int.Parse(GameDatabase.GetInstance().gInfoValue.JewelryBuyCount(GameManager.jryPurchaseInit.SelectLv))))
				return;
			NewJewelryDataBase.JewelryBuyFinsh();
			break;

		// 가방 확장 (inven_expend 다이아, 한 번에 7칸)
		case JewelryButtonTag.InvenExpend:
			if (!NetworkManager.Instance.InternetReachability())
				return;
			// The price row is the current jry_invenLv, decoded and then parsed, so level 0
			// charges the row 0 price.
			int expend = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("inven_expend")[NetworkManager.Instance.jry_invenLv]));
			if (DiamondLack(expend))
				return;
			// The level rises only after the diamond check passes, so the next expansion reads the
			// next row.
			NetworkManager.Instance.jry_invenLv++;
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, expend); // 서버 저장 (mi_sword_item_slot)
			GameManager.gm.POPUP_CLOSE(GameManager.obj_Jewelry_Extend, 0);
			GameManager.jryInit.JewelryListRefresh();
			break;
		}
	}

	// 다이아가 모자라면 안내 73 (다이아 상점으로)
	bool DiamondLack(int price)
	{
		if (GameDatabase.GetInstance().gInfoValue.DiamondAll() >= price)
			return false;
		GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false, false);
		return true;
	}

	// SwordHoleAddTap.DiamondSlotOpen 과 같은 가격
	int HoleDiaPrice()
	{
		if (GameManager.TutorialBool)
			return 0;
		int sword = GameManager.Jry_Sword_Init.SelectSwordNumber;
		int open = NewJewelryDataBase.SwordSlotOpenNumber(sword);
		// Sword numbers are 1-based, so sword 1 reads row 0; the row value multiplies the price
		// for the open-slot count, so 2 × 50 gives 100.
		int pos = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("holeadd_dCnt_slot")[sword - 1]);
		return pos * GameDatabase.GetInstance().gInfoValue.SlotAddDiamondPrice(open);
	}

	void SelectSlot()
	{
		int slot = etcNumber;
		// Only slots 1 to 5 are handled; any other etcNumber does nothing.
		if (slot < 1 || slot > 5)
			return;
		JSONObject info = NewJewelryDataBase.NowSwordSlotInfo(GameManager.Jry_Sword_Init.SelectSwordNumber);
		if (info == null)
			return;
		// VacateSlotNumber is stored 0-based while the info keys are 1-based: slot 3 stores 2 and
		// reads ss_slot3 and ss_level3.
		GameManager.Jry_Sword_Init.VacateSlotNumber = slot - 1;
		int jIdx = int.Parse(info["ss_slot" + slot].Str);
		int jLv = int.Parse(info["ss_level" + slot].Str);
		GameManager.Jry_Sword_Vacate.SelectVacate(slot, jIdx, jLv);
	}
}
