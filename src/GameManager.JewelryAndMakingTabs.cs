using UnityEngine;
using System.Collections.Generic;
using ScottGarland;

// 보석 탭, 제작 탭
public partial class GameManager : MonoBehaviour
{
	private MakingMng making_mng;

	/// <summary>
	/// Builds a popup from a prefab under parent with a reset transform and returns it inactive.
	/// Callers show it later with POPUP_OPEN or POPUP_TapList_OPEN.
	/// </summary>
	private static GameObject PopUpCreate(string name, Transform parent)
	{
		GameObject obj = Instantiate(GameDatabase.LoadResourcesPrefab(name)) as GameObject;
		obj.transform.parent = parent;
		PrefabCreatePRSDefalt(obj);
		NGUITools.SetActive(obj, false);
		return obj;
	}

	public void JewelryTapCreate()
	{
		// Every entry point calls this, so the tab and its cached panels are built only once.
		if (JryTap != null)
			return;
		JryTap = PopUpCreate("tap_jewelry_list", swordUiBoxPnt.transform);
		foreach (Transform t in JryTap.GetComponentsInChildren<Transform>(true))
		{
			// Panels are found by child name. If a child in the prefab is renamed, its field stays
			// null and the selection reset below throws.
			if (t.name == "ScrollView-Panel_jewelry") jryInit = t.GetComponent<JewelryInit>();
			if (t.name == "ScrollView-Panel_combination") jryCombInit = t.GetComponent<JewelryCombinationInit>();
			if (t.name == "ScrollView-Panel_purchase") jryPurchaseInit = t.GetComponent<JewelryPurchaseInit>();
		}
		// 프리팹의 초기값: 선택 없음
		jryInit.SelectIdx = jryInit.SelectLv = jryCombInit.SelectIdx = jryCombInit.SelectLv = -1;
	}

	public void JewelryTapOpen()
	{
		JewelryTapCreate();
		POPUP_TapList_OPEN(JryTap);
		JewelryTap(0);
	}

	// 0: 보석 목록, 1: 조합, 2: 구매
	public void JewelryTap(int n)
	{
		JewelryTapCreate();
		// Any n outside 0 to 2 hides all three panels and refreshes nothing.
		NGUITools.SetActive(jryInit.gameObject, n == 0);
		NGUITools.SetActive(jryCombInit.gameObject, n == 1);
		NGUITools.SetActive(jryPurchaseInit.gameObject, n == 2);
		if (n == 0)
			jryInit.JewelryListRefresh();
		else if (n == 2)
			jryPurchaseInit.Refresh();
	}

	// state 0: 검 장착 팝업 열기, 1: 닫기
	public void JewelryTapMng(int state, int type)
	{
		if (state == 0)
			POPUP_OPEN(Jry_Sword_Wearing);
		else
			POPUP_CLOSE(Jry_Sword_Wearing, 0);
	}

	public void JewelrySelect(int jIdx, int jLevel, int jCount)
	{
		JewelryTapCreate();
		jryInit.SelectIdx = jIdx;
		jryInit.SelectLv = jLevel;
		jryInit.SelectCnt = jCount;
		jryInit.SelectJewelryInfo();
	}

	public void JewelryCombSelect(int jIdx, int jLevel, int jCount)
	{
		JewelryTapCreate();
		jryCombInit.SelectIdx = jIdx;
		jryCombInit.SelectLv = jLevel;
		jryCombInit.SelectCnt = jCount;
		jryCombInit.SelectJewelryInfo();
	}

	// 고른 보석을 끼울 검 목록 준비
	public void JewelrySelectWearing()
	{
		int sword = Jry_Sword_Init.SelectSwordNumber;
		// 0 means no sword is selected, so a sword number is derived from userData0 slot 0.
		if (sword == 0)
			sword = GameDatabase.GetInstance().SsSwordLvAtlasLv(int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0)));
		Jry_Sword_Init.SelectSwordNumber = sword;
		Jry_Sword_Init.JewelrySelectSwordBottomInfo(sword, 0);
		Jry_Sword_Init.SwordJewelryListRefresh();
	}

	// 보석 상자 결과: {idx, lv, cnt}
	public void JewelryBoxOpen(Dictionary<int, int[]> list)
	{
		// 상자 1개 소모 (DiaBoxOpen 과 같이)
		NetworkManager.Instance.mi_jry_box -= 1;
		NetworkManager.Instance.UserInfoSender();
		making_popup.mm_init.MakingListStart();
		if (obj_JryBoxOpenResult == null)
			obj_JryBoxOpenResult = PopUpCreate("popup_jewelry_box_result", swordUIBoxPopUpParent.transform);
		UILabel[] labels = obj_JryBoxOpenResult.GetComponentsInChildren<UILabel>(true);
		UISprite[] sprites = obj_JryBoxOpenResult.GetComponentsInChildren<UISprite>(true);
		int i = 0;
		// Slots are filled in dictionary order. Results beyond the number of sprites or labels are
		// not shown.
		foreach (int[] j in list.Values)
		{
			if (i < sprites.Length)
				sprites[i].spriteName = sb.Clear().Append("jewelry_").Append(j[0]).Append("_").Append(j[1]).ToString();
			if (i < labels.Length)
				labels[i].text = sb.Clear().Append("x").Append(j[2]).ToString();
			i++;
		}
		// jryInit is null when the jewelry tab was never opened.
		if (jryInit != null)
			jryInit.JewelryListRefresh();
		POPUP_OPEN(obj_JryBoxOpenResult);
	}

	// 인벤토리 확장 팝업
	public void JewelryTapOpenExpendStart(GameObject obj)
	{
		if (obj_Jewelry_Extend == null)
		{
			obj_Jewelry_Extend = PopUpCreate("popup_jewelry_inven_extend", swordUIBoxPopUpParent.transform);
			inven_expend_ok = obj_Jewelry_Extend.GetComponentInChildren<JewelryButtonMng>(true);
			inven_expend_ok.jb_tag = JewelryButtonTag.InvenExpend;
		}
		// Closes the popup that called this, unless it is this same popup.
		if (obj != null && obj != obj_Jewelry_Extend)
			POPUP_CLOSE(obj, 0);
		POPUP_OPEN(obj_Jewelry_Extend);
	}

	public void MakingTap()
	{
		POPUP_TapList_CLOSE(null);
		POPUP_TapList_OPEN(making_list);
		making_popup.m_init.MakingListStart();
		// Reopens the sub-tab that was last shown.
		MakingListPanel(making_popup.lastTap);
	}

	public void MakingListPanel(int n)
	{
		making_popup.lastTap = n;
		// panel_making_BtnSpr and panel_makinr_label must be at least as long as panel_making.
		for (int i = 0; i < making_popup.panel_making.Length; i++)
		{
			bool on = i == n;
			NGUITools.SetActive(making_popup.panel_making[i].gameObject, on);
			making_popup.panel_making_BtnSpr[i].color = on ? Color.white : Color.black;
			making_popup.panel_makinr_label[i].color = on ? Color.white : Color.black;
			making_popup.panel_makinr_label[i].effectColor = on ? Color.black : Color.white;
		}
	}

	// 제작 시작: 골드(mk_price)와 스톤(mk_price_ston), 도안과 재료(mk_<idx> 칸별 개수) 소모, mk_percent 확률로 오라 +1, 진행 팝업(MakingMng)
	public void MakingResultStart(int idx)
	{
		GameDatabase gdb = GameDatabase.GetInstance();
		GameInfoValue giv = gdb.gInfoValue;
		BigInteger price = ConvertBigIntegerMoney(giv.GetTxtFileData("mk_price")[idx]);
		int ston = int.Parse(giv.GetTxtFileData("mk_price_ston")[idx]);
		string[] mk = giv.GetTxtFileData("mk_" + idx);
		string[] arr = gdb.MakingStringChangeArray(gdb.LoadMakingDicData(idx));
		bool enough = true;
		// Index 0 holds the aura count (raised on success below). Indexes 1 and up are material
		// slots, so arr needs at least mk.Length entries.
		for (int i = 1; i < mk.Length; i++)
			enough &= int.Parse(arr[i]) >= int.Parse(mk[i]);
		// Every check runs before anything is spent, so a shortfall leaves money, stones and
		// materials unchanged.
		if (!enough || GetAllMoney() < price || int.Parse(gdb.DictionaryGetData("userData0", 4)) < ston)
			return;
		CalculationMoneySave(price.ToString(), -1);
		giv.PSD_Counsume(0, ston, 0, 0);
		for (int i = 1; i < mk.Length; i++)
		{
			arr[i] = (int.Parse(arr[i]) - int.Parse(mk[i])).ToString();
			making_InDt.MinusMakingItemNumber(idx, int.Parse(mk[i]), i);
		}
		// The chance is the base percent plus the rebirth bonus, for example 30 + 5 = 35%. A total
		// of 100 or more always succeeds, and 0 or less never does.
		float percent = float.Parse(giv.GetTxtFileData("mk_percent")[idx]) + gdb.rDataReturn.RebirthMakingPlusPercent(int.Parse(giv.GetTxtFileData("mk_rt")[idx]));
		bool ok = UnityEngine.Random.Range(0f, 100f) < percent;
		if (ok)
			arr[0] = (int.Parse(arr[0]) + 1).ToString();
		// Money and materials are already spent at this point, whether or not the roll succeeded.
		making_InDt.MakingSuccessItemIn(arr, idx);
		making_InDt.MakingSuccessIn2();
		MakingProgressOpen(idx, ok);
	}

	// 특수 오라 제작: csv_aurora 다음 레벨 줄의 골드, 스톤(basic/high), 날의 던전 재료 소모, upgrade_prc 확률로 획득(AuroraSpInsert)/레벨업(AuroraSpUpdate), 결과 팝업
	public void MakingSpecialResultStart(int idx)
	{
		GameInfoValue giv = GameDatabase.GetInstance().gInfoValue;
		Boomlagoon.JSON.JSONObject data = SpecialAurora.GetSpecialAUrora(idx);
		// With no saved entry this is the first making, level 1. Otherwise it is the next level.
		int level = data == null ? 1 : int.Parse(data["a_level"].Str) + 1;
		CsvRowAurora.Csv_Aurora row = CsvRowAurora.GetRowLevelAurora(idx, level);
		BigInteger price = CsvRowAurora.GetUpgradeGold(row.upgrade_gold);
		bool high = row.ston_type != "basic";
		// Pairs of item index and count. An index of -1 marks an empty slot and is skipped in the
		// check and in the spending.
		int[] mat = { row.mat1_idx, row.mat1_count, row.mat2_idx, row.mat2_count, row.mat3_idx, row.mat3_count, row.mat4_idx, row.mat4_count, row.mat5_idx, row.mat5_count };
		bool enough = GetAllMoney() >= price && (high ? giv.HighStonAll() : giv.StonAll()) >= row.upgrade_ston;
		for (int i = 0; i < mat.Length; i += 2)
			enough &= mat[i] == -1 || int.Parse(giv.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[mat[i]].Obj["i_cnt"].Str) >= mat[i + 1];
		if (!enough)
			return;
		CalculationMoneySave(price.ToString(), -1);
		// ston_type picks the pool: high stones go in the fourth argument, basic stones in the
		// second.
		giv.PSD_Counsume(0, high ? 0 : row.upgrade_ston, 0, high ? row.upgrade_ston : 0);
		for (int i = 0; i < mat.Length; i += 2)
			if (mat[i] != -1)
				giv.DayDungeonItemDrop(mat[i], -mat[i + 1]);
		bool ok = UnityEngine.Random.Range(0f, 100f) < row.upgrade_prc;
		if (ok && data == null)
			NetworkManager.Instance.AuroraSpecialInsert(idx, level);
		else if (ok)
			NetworkManager.Instance.AuroraSpecialUpdate(idx, level);
		MakingResultCreate();
		making_RsltInfo.ResultData(idx, level, ok, "special");
		POPUP_OPEN(making_RsltInfo.gameObject);
		making_popup.m_init.making_sm.MakingImteList();
	}

	private void MakingProgressOpen(int idx, bool ok)
	{
		if (making_mng == null)
			making_mng = PopUpCreate("popup_making_progress", swordUIBoxPopUpParent.transform).GetComponent<MakingMng>();
		making_mng.makingNumber = idx;
		making_mng.mResult = MakingResult.Result_SUCCESS; // 결과 나옴: OnEnable 이 결과 팝업을 연다
		POPUP_OPEN(making_mng.gameObject);
		// making_RsltInfo must already exist, for example from MakingResultCreate. This method
		// does not create it.
		making_RsltInfo.ResultData(idx, 0, ok, "old"); // 성공/실패 표시
	}

	public void MakingResultCreate()
	{
		if (making_RsltInfo == null)
			making_RsltInfo = PopUpCreate("popup_making_result", swordUIBoxPopUpParent.transform).GetComponent<MakingResultInfo>();
	}
}
