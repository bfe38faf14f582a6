using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameDatabase
{
	// ---- 검 ----
	// 초월(131~260)은 1~130 의 그림을 다시 쓴다
	public int SsSwordLvAtlasLv(int lv)
	{
		if (lv > 130)
			return lv - 130;
		return lv < 1 ? 1 : lv;
	}

	// 등급 0~6 (색, 세트, 구멍 가격)
	public int SwordRating(int lv)
	{
		if (lv > 130)
			return 6;
		if (lv <= 20)
			return 0;
		return (lv - 1) / 22;
	}

	public string SwordImage(int lv)
	{
		sb.Remove(0, sb.Length);
		return sb.Append("sword_").Append(SsSwordLvAtlasLv(lv)).ToString();
	}

	// 0 = 월요일 … 6 = 일요일 (서버 시간)
	public int CurrentDay()
	{
		DateTime t = NetworkManager.Instance._systemDateTime;
		if (t == default(DateTime))
			t = DateTime.Now;
		return ((int)t.DayOfWeek + 6) % 7;
	}

	// ---- 피버 몬스터 ----
	public bool FiverMonsterRandom()
	{
		if (EncryptedPlayerPrefs.GetInt("FiverOnOff") == 1) // 옵션에서 피버 끔 (OptionTap.FiverOnOffMode)
			return false;
		return UnityEngine.Random.Range(0, 100) < 5;
	}

	public void MapRotateFiverMonsterReset()
	{
		EncryptedPlayerPrefs.SetInt("FiverMonsterAppear", 0);
		NowFiver = false;
	}

	// ---- 인트로 ----
	GameObject introNotic;
	UILabel introNoticLabel;
	ButtonMng introOkButton;
	ButtonMng mNoButton;
	public ButtonMng noButton { get { IntroNoticMake(); return mNoButton; } }

	public string IntroTextLoad(int num)
	{
		return gInfoValue.GetTxtFileData("introText")[num].Replace("\\n", "\n");
	}

	void IntroNoticMake()
	{
		if (introNotic != null)
			return;
		introNotic = new GameObject("popup_intro_notice");
		introNoticLabel = new GameObject("Label_text").AddComponent<UILabel>();
		introNoticLabel.transform.parent = introNotic.transform;
		introOkButton = new GameObject("Button_ok").AddComponent<ButtonMng>();
		introOkButton.transform.parent = introNotic.transform;
		mNoButton = new GameObject("Button_no").AddComponent<ButtonMng>();
		mNoButton.transform.parent = introNotic.transform;
		introOkButton.getObject = introNotic;
		mNoButton.getObject = introNotic;
		NGUITools.SetActive(introNotic, false);
	}

	// 인트로 알림: noOn = 취소 버튼 표시, noTag = 취소 버튼, okTag = 확인 버튼
	public void IntroNotic(int num, string[] input, bool noOn, ButtonTag noTag, ButtonTag okTag)
	{
		IntroNoticMake();
		introNoticLabel.text = StringChangeInput(IntroTextLoad(num), input);
		mNoButton.bt = noTag;
		introOkButton.bt = okTag;
		NGUITools.SetActive(introNotic, true);
		NGUITools.SetActive(mNoButton.gameObject, noOn);
		NGUITools.SetActive(introOkButton.gameObject, true);
	}

	public void IntroSignFail(int num)
	{
		IntroNotic(num, null, false, ButtonTag.None, ButtonTag.OptionTapClose); // 확인: 알림만 닫는다 (인트로 씬)
	}

	// 계정 정지
	public void UserAccountPause()
	{
		if (SceneManager.GetActiveScene().name == "Game")
			GameManager.gm.NotiTextPopUp(576, null, ButtonTag.AppQuit, false, false);
		else
			IntroNotic(41, null, false, ButtonTag.None, ButtonTag.AppQuit);
	}

	// LevelInfo 응답: 동영상 상자 확률(%)과 보스 실패 최소값
	public void VideoBoxPercent(JSONObject obj)
	{
		levelInfo = obj;
		gInfoValue.t_vbox = (float)obj["t_vbox"].Number;
		gInfoValue.m_vbox = (float)obj["m_vbox"].Number;
		gInfoValue.b_vbox = (float)obj["b_vbox"].Number;
		gInfoValue.s_vbox = (float)obj["s_vbox"].Number;
		gInfoValue.mBossfail_rBox_min = (float)obj["bossfail_rBox_min"].Number;
		gInfoValue.mBossfail_psDrop_min = (float)obj["bossfail_psDrop_min"].Number;
		gInfoValue.mBossfail_mlBox_min = (float)obj["bossfail_mlBox_min"].Number;
	}

	// ---- 해킹 앱 검사 ----
	static readonly string[] hackApps = { "com.cih.gamecih2", "com.cih.game_cih", "cn.maocai.gamekiller", "idv.aqua.bulldog", "com.sbtools.gamehack", "org.sbtools.gamehack", "catch_.me_.if_.you_.can_", "com.gameguardian.gg" };

	// 기기에 설치된 앱 목록 (stand-in 기기에는 설치된 앱이 없다)
	List<string> InstalledApps()
	{
		return new List<string>();
	}

	public bool IsDeviceAppInstalled()
	{
		List<string> apps = InstalledApps();
		foreach (string h in hackApps)
		{
			if (apps.Contains(h))
				return true;
		}
		return false;
	}

	public void Hackprogram()
	{
		if (SceneManager.GetActiveScene().name == "Game")
			GameManager.gm.NotiTextPopUp(575, null, ButtonTag.HackNext, false, false);
		else
			IntroNotic(42, null, false, ButtonTag.None, ButtonTag.HackNext);
	}

	// ---- 분석 (기록만) ----
	public void AnalyticsCustomEvent(string name)
	{
		analyticsLog.Add(name);
	}

	public void AnalyticsBuySuccess(string id, object token, object signature)
	{
		analyticsLog.Add("buy:" + id);
	}

	// 가격은 스토어가 알려준다 (스토어 없음)
	public string InAppPriceText(string packgName)
	{
		return gInfoValue.GetTxtFileData("tap_text")[0];
	}

	// ---- 손가락 기간 상품: {다이아, 시간} ----
	public int[] MagicFingerBuyDia(string type)
	{
		return FingerBuyDia(type.Replace("magic", string.Empty));
	}

	public int[] MindFingerBuyDia(string type)
	{
		return FingerBuyDia(type.Replace("mind", string.Empty));
	}

	int[] FingerBuyDia(string period)
	{
		switch (period)
		{
			case "1hour": return new int[] { 10, 1 };
			case "1day": return new int[] { 50, 24 };
			case "3day": return new int[] { 120, 72 };
			case "7day": return new int[] { 250, 168 };
			case "14day": return new int[] { 450, 336 };
			default: return new int[] { 800, 720 };
		}
	}

	// ---- 장신구 구멍을 여는 날의 던전 재료 ----
	public List<int> DayItemNumber(int sword, int slot)
	{
		List<int> l = new List<int>();
		l.Add((sword + slot) % 25);
		int second = (sword * 3 + slot + 11) % 25;
		if (second != l[0])
			l.Add(second);
		return l;
	}

	public List<long> DayItemCount(int sword, int slot)
	{
		List<long> l = new List<long>();
		for (int i = 0; i < DayItemNumber(sword, slot).Count; i++)
			l.Add(1 + sword / 10 + slot + i);
		return l;
	}

	// ---- 제작 (오라 = userData12 "a,b,…," , 필드 아이템 = userData13) ----
	// 필드 아이템 → {오라, userData12 칸}
	static readonly int[,] makingItem = { { 0, 2 }, { 0, 3 }, { 0, 4 }, { 0, 5 }, { 1, 3 }, { 1, 4 }, { 1, 5 }, { 1, 6 }, { 2, 3 }, { 2, 4 }, { 2, 5 }, { 2, 6 },
		{ 3, 3 }, { 3, 4 }, { 3, 5 }, { 3, 6 }, { 4, 2 }, { 4, 3 }, { 4, 4 }, { 4, 5 }, { 4, 6 } };

	public int[] MakingItemArrNumber(int item)
	{
		if (item >= 0 && item < makingItem.GetLength(0))
			return new int[] { makingItem[item, 0], makingItem[item, 1] };
		return new int[] { 5, item - makingItem.GetLength(0) };
	}

	public List<int> MakingPossible(int num, string type)
	{
		List<int> l = new List<int>();
		if (type == "item" && num >= 0 && num < makingItem.GetLength(0))
			l.Add(makingItem[num, 0]);
		else if (type == "design" && num >= 0 && num < 5)
			l.Add(num);
		return l;
	}

	public string LoadMakingDicData(int idx)
	{
		return DictionaryGetData("userData12", idx);
	}

	public string[] MakingStringChangeArray(string data)
	{
		return data.Split(',');
	}

	public void SaveMakingDataArr(string[] arr, int idx)
	{
		sb.Remove(0, sb.Length);
		for (int i = 0; i < arr.Length; i++)
		{
			if (i == arr.Length - 1 && arr[i] == string.Empty)
				break;
			sb.Append(arr[i]).Append(",");
		}
		DictionarySetData("userData12", idx, sb.ToString());
	}

	// 오라 5종 기본값
	public void OoraMakingValueDicIn()
	{
		for (int i = 0; i < 5; i++)
			DictionaryGetData("userData12", i);
	}

	// 필드 아이템 27종 (음수는 0)
	public void MakingCountRefresh()
	{
		for (int i = 0; i <= 26; i++)
		{
			long n;
			if (!long.TryParse(DictionaryGetData("userData13", i), out n) || n < 0)
				DictionarySetData("userData13", i, "0");
			// 오라 재료 칸(userData12)에 보유 개수 반영
			if (i < makingItem.GetLength(0))
			{
				string[] arr = MakingStringChangeArray(LoadMakingDicData(makingItem[i, 0]));
				arr[makingItem[i, 1]] = DictionaryGetData("userData13", i);
				SaveMakingDataArr(arr, makingItem[i, 0]);
			}
		}
	}
}
