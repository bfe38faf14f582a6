/*
 * Runs the family tab. It lists roster indexes of FamilyClass.json_sv_data_family sorted by rating
 * or by placement, and ud_panel2 fills the list items, which temp keeps for later refreshes.
 * Update shows the free summon countdown. The summon methods take payment first, then RaffleStart
 * merges the results into the roster, sends them to the server and rebuilds the list. The bulk
 * level-up coroutine spends gold across families, with cort preventing overlapping runs.
 * sortRating remembers the last sort, so every rebuild uses it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
using ScottGarland;

// 장비 > 가족 탭: 가족 목록(정렬), 소환(뽑기), 배치, 전체 강화, 상세 정보
public class EquipmentTap_aFamilyInit : MonoBehaviour
{
	[SerializeField] private UIDraggablePanel2 ud_panel2;
	[SerializeField] private aFamilyDetail familyDetail;
	[SerializeField] private aFamilyRaffleResult raffleResult;
	[SerializeField] private UILabel label_allDamage;
	[SerializeField] private UILabel label_raffle1_price;
	[SerializeField] private UILabel label_raffle2_price;
	[SerializeField] private UILabel label_ticket_b;
	[SerializeField] private UILabel label_ticket_p;
	[SerializeField] private UILabel label_free_time;
	[SerializeField] private ButtonMng btn_free;
	[SerializeField] private ButtonMng btn_allUp;
	[SerializeField] private UISprite allup_bg;

	public bool et_FamilyOpenBool = false;

	private List<int> sortList = new List<int>();
	private List<EquipmentTap_aFamilyInfo> temp = new List<EquipmentTap_aFamilyInfo>();
	private bool sortRating = false;
	private bool cort = false;
	private bool init = false;

	/// <summary>
	/// OnEnable runs before Start on first activation, so init leaves the first build to Start, and
	/// later enables rebuild the list.
	/// </summary>
	void Start()
	{
		init = true;
		SetInitData();
	}

	void OnEnable()
	{
		et_FamilyOpenBool = true;
		if (init)
			SetInitData();
	}

	void Update()
	{
		if (!et_FamilyOpenBool)
			return;
		// At 0 or below, the free button is armed and FREE is shown. Otherwise the time is shown;
		// for example, 3725 shows 01:02:05.
		long remain = NetworkManager.Instance.mi_family_pick - NetworkManager.Instance.mSvTime;
		btn_free.bt = remain <= 0 ? ButtonTag.FamilyRaffle_Free : ButtonTag.None;
		label_free_time.text = remain <= 0 ? "FREE" : string.Format("{0:00}:{1:00}:{2:00}", remain / 3600, remain % 3600 / 60, remain % 60);
	}

	#region 목록
	public void SetInitData()
	{
		FamilyClass.SettingSlot();
		if (sortRating)
			SortRatingInit();
		else
			SortWearInit();
		AllDamageLabel();
		IllustSummons();
		FamilyAllLevelUpCheck();
	}

	void ListInit()
	{
		temp.Clear();
		// An empty roster still gets one item, with index -1. SetFieldFamily and DetailInfoView
		// ignore negative indexes.
		if (sortList.Count == 0)
			sortList.Add(-1);		// 가족 없음: 소환 안내
		ud_panel2.Init(sortList.Count, (item, index) =>
		{
			EquipmentTap_aFamilyInfo util = item.Target.GetComponent<EquipmentTap_aFamilyInfo>();
			util.SetData(sortList[index]);
			temp.Add(util);
		});
	}

	int Rating(int idx)
	{
		// Rating reads the family's f_idx, then reads f_rating from its table row.
		int f_idx = int.Parse(FamilyClass.json_sv_data_family[idx].Obj["f_idx"].Str);
		return int.Parse(FamilyClass.FamilyInfo(f_idx)["f_rating"].Str);
	}

	int Use(int idx)
	{
		JSONObject o = FamilyClass.json_sv_data_family[idx].Obj;
		// A record without f_use counts as not placed (0).
		return o.ContainsKey("f_use") ? int.Parse(o["f_use"].Str) : 0;
	}

	int Level(int idx)
	{
		return int.Parse(FamilyClass.json_sv_data_family[idx].Obj["f_level"].Str);
	}

	void FillList()
	{
		sortList.Clear();
		for (int i = 0; i < FamilyClass.json_sv_data_family.Length; i++)
			sortList.Add(i);
	}

	public void SortRatingInit()
	{
		sortRating = true;
		FillList();
		// Higher rating comes first, and ties go to the higher level.
		sortList.Sort((a, b) => Rating(a) != Rating(b) ? Rating(b).CompareTo(Rating(a)) : Level(b).CompareTo(Level(a)));
		ListInit();
	}

	public void SortWearInit()
	{
		sortRating = false;
		FillList();
		sortList.Sort((a, b) =>
		{
			// An unplaced 0 becomes 99, so placed families come first by ascending f_use. For
			// example, uses 2, 0, 1 sort as 1, 2, 0, and ties go to the higher rating.
			int ua = Use(a) == 0 ? 99 : Use(a);
			int ub = Use(b) == 0 ? 99 : Use(b);
			return ua != ub ? ua.CompareTo(ub) : Rating(b).CompareTo(Rating(a));
		});
		ListInit();
	}

	public void NowRefresh()
	{
		// Refreshes items in place without sorting again, and skips items that have been
		// destroyed.
		for (int i = 0; i < temp.Count; i++)
		{
			if (temp[i] != null)
				temp[i].SetDataRefresh();
		}
	}

	public void RefreshInit(int idx)
	{
		for (int i = 0; i < temp.Count; i++)
		{
			// Only items showing roster index idx are redrawn. The totals and the level-up button
			// are updated after that.
			if (temp[i] != null && temp[i].nIDX == idx)
				temp[i].SetData(idx);
		}
		AllDamageLabel();
		FamilyAllLevelUpCheck();
	}

	public void AllDamageLabel()
	{
		BigInteger dmg = aFamilyDatabase.FieldFamilyAllDamageStr("equip");
		label_allDamage.text = GameManager.ConvertMoneyToString(dmg.ToString());
	}

	// 소환권 개수, 소환 가격
	public void IllustSummons()
	{
		label_ticket_b.text = NetworkManager.Instance.mi_fmy_ticket_b.ToString();
		label_ticket_p.text = NetworkManager.Instance.mi_fmy_ticket_p.ToString();
		int[] prc = FamilyClass.Raffle1_prc();
		label_raffle1_price.text = prc == null ? string.Empty : prc[1].ToString();
		label_raffle2_price.text = FamilyClass.Raffle2_prc().ToString();
	}
	#endregion

	#region 배치 / 상세
	public void SetFieldFamily(int idx, GameObject getObject)
	{
		if (idx < 0)
			return;
		int f_idx = int.Parse(FamilyClass.json_sv_data_family[idx].Obj["f_idx"].Str);
		bool[] res = FamilyClass.BoolSetField(idx);
		// If neither flag is set, notice 186 is shown and nothing changes. If the first flag is
		// set, DflReset is also called for this family.
		if (!res[0] && !res[1])
		{
			GameManager.gm.NotiTextPopUp(186, null, ButtonTag.PopUpCloseNoAction);		// 배치 슬롯이 가득 참
			return;
		}
		if (res[0])
			aFamilyDatabase.DflReset(f_idx);

		// After a placement change, passive slots, family damage and field families are recomputed
		// before the list is rebuilt.
		GameManager.aFmy_chrt_mng.PassiveSlot();
		GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
		GameManager.aFmy_chrt_mng.FieldFamilySetting();

		if (getObject != null && getObject.activeSelf)
			familyDetail.SetData(idx);
		SetInitData();
	}

	public void DetailInfoView(int idx, string etcString)
	{
		if (idx < 0)
			return;
		GameManager.gm.POPUP_OPEN(familyDetail.gameObject);
		familyDetail.SetData(idx);

		// This tag also plays the familyEver5_ illustration for the family's f_idx.
		if (etcString == "ever_up_5ok")
		{
			int f_idx = int.Parse(FamilyClass.json_sv_data_family[idx].Obj["f_idx"].Str);
			GameManager.StringBuilderRemove();
			GameManager.gm.IllustType(GameManager.sb.Append("familyEver5_").Append(f_idx).ToString(), true);
		}
	}

	public void DetailChangeInfo(int idx)
	{
		if (idx >= 0)
			familyDetail.SetData(idx);
	}
	#endregion

	#region 전체 강화
	public void FamilyAllLevelUpCheck()
	{
		BigInteger money = GameManager.GetAllMoney();
		bool can = false;
		// Stops at the first family below level 200 whose next price fits the money, so one such
		// family is enough to arm the button.
		for (int i = 0; i < FamilyClass.json_sv_data_family.Length && !can; i++)
		{
			int lv = Level(i);
			can = lv < 200 && money >= FamilyClass.mUpPrice(lv);
		}
		btn_allUp.bt = can ? ButtonTag.FamilyAllUp : ButtonTag.None;
		allup_bg.spriteName = can ? "main3_07" : "main-copy_61";
	}

	public void FamilyAll()
	{
		// cort blocks a second run while one is still in progress.
		if (!cort)
			StartCoroutine(AllLevelUp(false));
	}

	public void FamilyDeployedAll()
	{
		if (!cort)
			StartCoroutine(AllLevelUp(true));
	}

	IEnumerator AllLevelUp(bool deployedOnly)
	{
		cort = true;
		GameManager.gm.LoadingOpen("null");
		// Yields once after opening the loading overlay so it can appear before the loop runs.
		yield return new WaitForSeconds(0.01f);

		BigInteger money = GameManager.GetAllMoney();
		BigInteger total = 0;
		bool up = true;
		// Works on a local copy of the money. Each pass raises every affordable family one level,
		// and passes repeat until one raises nothing. For example, with 100 gold and each level
		// costing 30, passes raise two families, then one, then none, spending 90.
		while (up)		// 한 단계씩 돌아가며 고르게 강화
		{
			up = false;
			for (int i = 0; i < FamilyClass.json_sv_data_family.Length; i++)
			{
				// Deployed-only mode skips families whose f_use is 0.
				if (deployedOnly && Use(i) == 0)
					continue;
				int lv = Level(i);
				if (lv >= 200)
					continue;
				BigInteger price = FamilyClass.mUpPrice(lv);
				if (money < price)
					continue;
				money -= price;
				total += price;
				int f_idx = int.Parse(FamilyClass.json_sv_data_family[i].Obj["f_idx"].Str);
				FamilyClass.UpMoneyLevel(i, f_idx, "all");
				up = true;
				GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(13);

				// lv is the level that was priced, so when lv + 1 is 100 or 200 the milestone
				// illustration is played.
				if (lv + 1 == 100 || lv + 1 == 200)
				{
					GameManager.StringBuilderRemove();
					GameManager.gm.IllustType(GameManager.sb.Append(lv + 1 == 100 ? "100Level_family_" : "maxLevel_family_").Append(f_idx).ToString(), false);
				}
			}
		}

		// The money is deducted once, as the total, and saving and recomputing happen only if
		// something was bought.
		if (total > 0)
		{
			GameManager.gm.CalculationMoneySave(total.ToString(), -1, false, false);
			FamilyClass.MoneyLevelCla_SaveAll();
			aFamilyDatabase.AbilitySetting();
			GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
			GameManager.aFmy_chrt_mng.FieldFamilySetting();
			GameManager.gm.MoneyLabelRefresh();
		}
		// These steps run even when nothing was bought, and cort is cleared last.
		NowRefresh();
		AllDamageLabel();
		FamilyAllLevelUpCheck();
		GameManager.gm.LoadingClose();
		cort = false;
	}
	#endregion

	#region 소환
	// 일반 소환 (C~S): free = 3시간마다 무료, cash = 강화석/고급강화석, ticket = 일반 소환권
	public void Raffle1(string type)
	{
		NetworkManager nm = NetworkManager.Instance;
		switch (type)
		{
			case "free":
				// A free pull is only allowed once the stored pick time has passed.
				if (nm.mi_family_pick > nm.mSvTime)
					return;
				nm.GetFamilyPick();
				break;
			case "cash":
				{
					int price = FamilyClass.Raffle1_prc()[1];
					// The stone type chooses high or basic stones. The same price goes to the
					// second argument for basic stones or to the fourth for high stones.
					bool high = FamilyClass.Raffle_StonType() == "h1_ston";
					GameInfoValue giv = GameDatabase.GetInstance().gInfoValue;
					if (high ? giv.HighStonAll() < price : giv.StonAll() < price)
					{
						GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove);
						return;
					}
					giv.PSD_Counsume(0, high ? 0 : price, 0, high ? price : 0, true);
					nm.mi_f_raffle1++;
				}
				break;
			case "ticket":
				if (nm.mi_fmy_ticket_b <= 0)
					return;
				nm.mi_fmy_ticket_b--;
				break;
		}
		// Normal pulls start at rating 0.
		RaffleStart(0);
	}

	// 고급 소환 (B~SS): cash = 다이아, ticket = 고급 소환권
	public void Raffle2(string type)
	{
		NetworkManager nm = NetworkManager.Instance;
		if (type == "cash")
		{
			int price = FamilyClass.Raffle2_prc();
			if (GameDatabase.GetInstance().gInfoValue.DiamondAll() < price)
			{
				GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove);
				return;
			}
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, price, 0, true);
		}
		else if (type == "ticket")
		{
			if (nm.mi_fmy_ticket_p <= 0)
				return;
			nm.mi_fmy_ticket_p--;
		}
		// Advanced pulls start at rating 1.
		RaffleStart(1);
	}

	void RaffleStart(int startRating)
	{
		List<int> res = FamilyClass.RaffleResultList(startRating);
		List<object[]> result = new List<object[]>();

		for (int i = 0; i < res.Count; i++)
		{
			int f_idx = res[i];
			// Negative results are skipped.
			if (f_idx < 0)
				continue;
			JSONObject sv = FamilyClass.GetFamilyData(f_idx);
			if (sv == null)
			{
				// A new family gets level 1, count 1 and unplaced status. It is appended to the
				// roster and inserted on the server.
				sv = new JSONObject();
				sv.Add("f_idx", f_idx.ToString());
				sv.Add("f_level", "1");
				sv.Add("f_p_level", "1");
				sv.Add("f_count", "1");
				sv.Add("f_use", "0");
				FamilyClass.json_sv_data_family.Add(sv);
				NetworkManager.Instance.aFamilyInsertSender(f_idx, 1);
				result.Add(new object[] { f_idx, "New", "ever_up_no", 1 });
				continue;
			}

			int f_p_level = int.Parse(sv["f_p_level"].Str);
			// An owned family's count goes up by one. When aNowCountState reports that its first
			// value has reached the second, f_p_level goes up as well.
			int f_count = int.Parse(sv["f_count"].Str) + 1;
			sv["f_count"] = f_count.ToString();
			int[] now = FamilyClass.aNowCountState(sv, FamilyClass.FamilyInfo(f_idx));
			bool everUp = now != null && now[0] >= now[1];
			if (everUp)
			{
				f_p_level++;
				sv["f_p_level"] = f_p_level.ToString();
			}
			NetworkManager.Instance.aFamilyUpdateSender(f_idx, f_p_level, f_count, int.Parse(sv["f_use"].Str));
			// Each result holds f_idx, New or Old, the ever_up flag and the level to show.
			result.Add(new object[] { f_idx, "Old", everUp ? "ever_up_ok" : "ever_up_no", f_p_level });
		}

		NetworkManager.Instance.UserInfoSender();
		aFamilyDatabase.AbilitySetting();
		GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
		GameManager.aFmy_chrt_mng.FieldFamilySetting();

		GameManager.gm.POPUP_CLOSE(GameManager.OBJ_Notic, 0); // 소환 확인 알림
		GameManager.gm.POPUP_OPEN(raffleResult.gameObject);
		raffleResult.SetData(result);
		SetInitData();

		// The count includes families added by this pull. family_frist is requested on every pull.
		int cnt = FamilyClass.json_sv_data_family.Length;
		GameManager.gm.IllustType("family_frist", false);
		if (cnt >= 15)
			GameManager.gm.IllustType("family_15", false);
		if (cnt >= 30)
			GameManager.gm.IllustType("family_30", false);
	}
	#endregion
}
