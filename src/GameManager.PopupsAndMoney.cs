/*
 * Keeps popup visibility in step with two lists: popupLIST sets nowPopup, and popup_Tap_LIST can
 * be closed one at a time or all at once. NotiTextPopUp fills the shared notice popup and opens it
 * through POPUP_OPEN, so it counts as an open popup. Gold is stored as a decimal string in
 * userData0 slot 5 and is always parsed and written back through ConvertBigIntegerMoney. The pause
 * predicates combine game-state flags for different systems, and AutoPrefabSave writes every user
 * dictionary to local storage each minute.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ScottGarland;

// 팝업, 알림, 로딩, 골드, 일시정지 체크
public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Created by the first LoadingOpen and reused afterwards; each open renames it to the given
	/// type.
	/// </summary>
	private GameObject obj_loading;

	public void POPUP_OPEN(GameObject obj)
	{
		if (obj == null)
			return;
		NGUITools.SetActive(obj, true);
		// The Contains check stops a popup that is opened twice from being listed twice, so the
		// single Remove in POPUP_CLOSE fully unlists it.
		if (!popupLIST.Contains(obj))
			popupLIST.Add(obj);
		nowPopup = true;
	}

	public void POPUP_CLOSE(GameObject obj, int type = 0)
	{
		if (obj == null)
			return;
		NGUITools.SetActive(obj, false);
		popupLIST.Remove(obj);
		// Stays true while any listed popup is still open.
		nowPopup = popupLIST.Count > 0;
	}

	public void POPUP_TapList_OPEN(GameObject obj)
	{
		if (obj == null)
			return;
		NGUITools.SetActive(obj, true);
		if (!popup_Tap_LIST.Contains(obj))
			popup_Tap_LIST.Add(obj);
	}

	public void POPUP_TapList_CLOSE(GameObject obj = null)
	{
		if (obj != null)
		{
			NGUITools.SetActive(obj, false);
			popup_Tap_LIST.Remove(obj);
			return;
		}
		// With no argument, every tab popup is hidden and the list is emptied.
		for (int i = 0; i < popup_Tap_LIST.Count; i++)
			NGUITools.SetActive(popup_Tap_LIST[i], false);
		popup_Tap_LIST.Clear();
	}

	// 데이던전 진입시 닫지 않는 탭
	private bool NoCloseTap(string name)
	{
		return tap_dg_list != null && name == tap_dg_list.name;
	}

	// 알림 팝업: etc_string[code] 의 문구, 확인 버튼은 tag 를 ButtonMng 로 실행
	public void NotiTextPopUp(int code, string[] value, ButtonTag tag, bool noButton = false, bool titleOn = false)
	{
		// Takes the etc_string row at code, turns literal "\n" sequences into line breaks, and
		// then lets StringChangeInput fill in the values.
		string txt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[code].Replace("\\n", "\n");
		if (value != null)
			txt = GameDatabase.GetInstance().StringChangeInput(txt, value);
		lab_conf_info.text = txt;
		notic_ok_button.bt = tag;
		notic_ok_button.getObject = OBJ_Notic;
		notic_no_button.bt = ButtonTag.TapCloseButton;
		notic_no_button.getObject = OBJ_Notic;
		// The cancel button is shown only when noButton is true.
		NGUITools.SetActive(notic_no_button.gameObject, noButton);
		NGUITools.SetActive(notic_title_bg.gameObject, titleOn);
		POPUP_OPEN(OBJ_Notic);
	}

	public void LoadingOpen(string type)
	{
		if (obj_loading == null)
		{
			obj_loading = Instantiate(GameDatabase.LoadResourcesPrefab("popup_loading")) as GameObject;
			obj_loading.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(obj_loading);
		}
		obj_loading.name = type;
		NGUITools.SetActive(obj_loading, true);
	}

	public void LoadingClose()
	{
		if (obj_loading != null)
			NGUITools.SetActive(obj_loading, false);
	}

	public void InternetNo()
	{
		LoadingClose();
		NotiTextPopUp(1, null, ButtonTag.PopUpCloseNoAction);
	}

	// 골드(userData0[5]) 증감: sign 1 더하기, -1 빼기
	public void CalculationMoneySave(string value, int sign = 1, bool effect = false, bool save = false)
	{
		BigInteger money = GetAllMoney();
		BigInteger v = ConvertBigIntegerMoney(value);
		// A negative sign subtracts and any other value adds; the result is clamped at zero, so
		// 100 minus 250 is stored as 0.
		money = sign < 0 ? money - v : money + v;
		if (money < 0)
			money = 0;
		GameDatabase.GetInstance().DictionarySetData("userData0", 5, money.ToString());
		MoneyLabelRefresh();
		if (effect)
			etc_sprEffect[0].enabled = true;
		if (save)
			GPGServiceDataManager.OnlyPrefabSave(0);
	}

	public static BigInteger GetAllMoney()
	{
		return ConvertBigIntegerMoney(GameDatabase.GetInstance().DictionaryGetData("userData0", 5));
	}

	public static BigInteger ConvertBigIntegerMoney(string value)
	{
		// Commas and spaces are stripped and any fraction is cut off, so "1,234.56" becomes 1234;
		// null or empty text gives 0, and "-12" gives 0 - 12.
		value = value == null ? "0" : value.Replace(",", "").Trim();
		if (value.Length == 0)
			value = "0";
		if (value.StartsWith("-"))
			return 0 - ConvertBigIntegerMoney(value.Substring(1));
		if (value.IndexOf('.') >= 0)
			value = value.Substring(0, value.IndexOf('.'));
		return new BigInteger(value);
	}

	// 큰 금액을 단위(MoneyStr: etc_string[453])로 줄인 글
	public static string ConvertMoneyToString(string money)
	{
		string s = ConvertBigIntegerMoney(money).ToString();
		bool minus = s.StartsWith("-");
		if (minus)
			s = s.Substring(1);
		List<string> unit = gm.MoneyStr;
		// idx counts the three-digit groups after the leading ones and is capped at the number of
		// units. For "1234567", idx is 2, head is "1" and tail is "23", giving "1.23" plus
		// unit[1]. For "1000" the tail "00" trims away, giving "1" plus unit[0].
		int idx = (s.Length - 1) / 3;
		if (idx > unit.Count)
			idx = unit.Count;
		if (idx > 0)
		{
			string head = s.Substring(0, s.Length - idx * 3);
			string tail = s.Substring(head.Length, 2).TrimEnd('0');
			s = head + (tail.Length > 0 ? "." + tail : "") + unit[idx - 1];
		}
		return minus ? "-" + s : s;
	}

	public bool ActionPauseCheck()
	{
		// Combat actions stop if any one of these holds, including when no monster is present.
		return gType == GameType.GamePause || gType == GameType.GameTypeChangeWait || MapMove || updateActionPause
			|| illustPause || rebirthTime || now_MonsterObjMng == null || ETC_GAMEOBJECT[5].activeSelf; // 보스 실패 팝업 중엔 싸우지 않는다
	}

	private bool BossDungeonTimePauseCheck()
	{
		return nowPopup || illustPause || updateActionPause || gType == GameType.GamePause;
	}

	private bool MechanicFingerTimePauseCheck()
	{
		return gType == GameType.GamePause || gType == GameType.GameTypeChangeWait || updateActionPause;
	}

	public bool SkillProgressBarDelayCheck()
	{
		return nowPopup || ActionPauseCheck();
	}

	// 주기적 로컬 저장
	private IEnumerator AutoPrefabSave()
	{
		while (true)
		{
			// WaitForSeconds counts scaled time, so multiplying by timeScale keeps the interval
			// near 60 real seconds; at timeScale 2 it waits 120 scaled seconds.
			yield return new WaitForSeconds(60f * Time.timeScale);
			// Iterates over a copy of the keys, so a change to userDicData during saving cannot
			// break the enumeration.
			foreach (string key in new List<string>(GameDatabase.GetInstance().userDicData.Keys))
				GameDatabase.GetInstance().gInfoValue.DicDataPrefSave(key);
			GPGServiceDataManager.OnlyPrefabSave(0);
			gpgs_save_count++;
		}
	}

	// 안드로이드 API 레벨 ("Android OS 9 / API-28")
	public int GetSDKLevel()
	{
		string os = SystemInfo.operatingSystem;
		// For "Android OS 9 / API-28" the digits after "API-" give 28; if there is no "API-" or no
		// digits follow it, the result is 0.
		int i = os.IndexOf("API-");
		int lv = 0;
		if (i >= 0)
			int.TryParse(new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.TakeWhile(os.Substring(i + 4), char.IsDigit))), out lv);
		return lv;
	}
}
