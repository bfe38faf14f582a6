/*
 * Runs the city screen: it reads each floor's row from CityAbility's CityData by c_idx, checks
 * costs locally, then asks NetworkManager to buy a floor, build, upgrade, finish instantly or
 * demolish. A paying action stores its cost in pending_cost before sending, and the matching
 * success step (FirstCreateCounsum, CityInstanSuccess, CityUpgradeCompleate) spends it through
 * PayPending, so currency leaves only after the reply. sel_cIdx, sel_cCity and sel_cLevel hold the
 * floor a popup acts on and must be set before the action that reads them. FloorState redraws
 * floors 1 to 16.
 */
using UnityEngine;
using Boomlagoon.JSON;

// 도시 화면: 층 구매, 건물 건설/강화/즉시완료/철거, 무급 생산 수령
public class CityManager : MonoBehaviour
{
	/// <summary>
	/// Slot 0 stays unused, so a c_idx indexes the array directly.
	/// </summary>
	public CityState[] city_state;		// c_idx 1..16
	public CityInfoView cInfoView;
	public GameObject buildingNoFloorCreateList;		// 빈 층에 지을 건물 목록
	public GameObject buildingUpgrade;					// 건물 강화 팝업
	public bool CityFreeItemGetState = false;

	[SerializeField] private GameObject buyFloorPopUp;
	[SerializeField] private UILabel label_buyFloorPrice;
	[SerializeField] private GameObject createNotiPopUp;
	[SerializeField] private CityButtonMng btn_create;
	[SerializeField] private UILabel label_createPrice;
	[SerializeField] private CityButtonMng[] btn_createList;		// 건물 코드 1..16
	[SerializeField] private UILabel label_upgradeInfo;
	[SerializeField] private UILabel label_upgradePrice;
	[SerializeField] private CityButtonMng btn_upgrade;
	[SerializeField] private CityButtonMng btn_destruction;
	[SerializeField] private GameObject destructionPopUp;
	[SerializeField] private GameObject progressPopUp;
	[SerializeField] private UILabel label_progress;
	[SerializeField] private GameObject instantPopUp;
	[SerializeField] private UILabel label_instantPrice;
	[SerializeField] private ButtonMng btn_instant;

	const int MaxFloor = 16;
	const int MaxLevel = 10;

	private int sel_cIdx = 0;
	private int sel_cCity = 0;
	private int sel_cLevel = 0;
	/// <summary>
	/// Null while no request waits; PayPending clears it once paid.
	/// </summary>
	private int[] pending_cost;		// 서버 성공 후 차감할 비용 {포션, 강화석, 다이아}

	void Awake()
	{
		// Grows the array to 17 while keeping scene entries, then gives each empty slot 1..16 its
		// own child CityState, so city_state[cIdx] never needs a null check.
		if (city_state == null || city_state.Length <= MaxFloor)
			System.Array.Resize(ref city_state, MaxFloor + 1);
		for (int i = 1; i <= MaxFloor; i++)
		{
			if (city_state[i] != null)
				continue;
			GameObject floor = new GameObject("city_floor" + i);
			floor.transform.parent = transform;
			city_state[i] = floor.AddComponent<CityState>();
		}
	}

	void OnEnable()
	{
		// Only the instance registered as GameManager.CityMng redraws when enabled.
		if (GameManager.CityMng == this)
			FloorState("default");
	}

	#region 데이터
	/// <summary>
	/// Linear search for the row whose c_idx parses to cIdx; null when the data isn't loaded or no
	/// row matches. int.Parse throws on a non-numeric c_idx.
	/// </summary>
	JSONObject Row(int cIdx)
	{
		JSONArray data = CityAbility.getInstance().CityData;
		if (data == null)
			return null;
		for (int i = 0; i < data.Length; i++)
		{
			if (int.Parse(data[i].Obj["c_idx"].Str) == cIdx)
				return data[i].Obj;
		}
		return null;
	}

	int FloorCount()
	{
		JSONArray data = CityAbility.getInstance().CityData;
		// The row count serves as the number of owned floors, for both the floor price and the
		// 16-floor limit.
		return data == null ? 0 : data.Length;
	}

	// 건물 단계 비용 {포션, 강화석, 다이아}: 4, 8레벨은 다이아 강화
	int[] LevelCost(int level)
	{
		// A level with a diamond price from CityUpgradeDia costs only diamonds; otherwise level 3,
		// for example, costs 3000 potions and 300 stones.
		int dia = CityAbility.getInstance().CityUpgradeDia(level);
		if (dia > 0)
			return new int[] { 0, 0, dia };
		return new int[] { 1000 * level, 100 * level, 0 };
	}

	int FloorPrice()
	{
		// Paid in diamonds: with 3 floors owned, the next one costs 150.
		return 50 * FloorCount();
	}

	int InstantPrice()
	{
		JSONObject row = Row(sel_cIdx);
		// One diamond per started 10 minutes of build time left, at least 1: 1250 s left gives
		// (1250 + 599) / 600 = 3. A finished build or a missing row gives 1.
		long remain = row == null ? 0 : long.Parse(row["c_build_time"].Str) - NetworkManager.Instance.mSvTime;
		return Mathf.Max(1, (int)((remain + 599) / 600));
	}

	bool CostCheck(int[] cost)
	{
		GameInfoValue giv = GameDatabase.GetInstance().gInfoValue;
		// Checks potions, then stones, then diamonds, and shows only the first shortage's notice;
		// nothing is spent here.
		if (giv.PotionAll() < cost[0]) { GameManager.gm.NotiTextPopUp(103, null, ButtonTag.PotionBuyTapMove); return false; }
		if (giv.StonAll() < cost[1]) { GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove); return false; }
		if (giv.DiamondAll() < cost[2]) { GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove); return false; }
		return true;
	}

	void PayPending()
	{
		// Spends the cost stored before the request, then clears it, so a second success callback
		// pays nothing.
		if (pending_cost != null)
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(pending_cost[0], pending_cost[1], pending_cost[2], 0, true);
		pending_cost = null;
		GameManager.gm.MoneyViewRefresh("all", true);
	}

	string CostText(int[] cost)
	{
		// Builds on the shared GameManager.sb after clearing it and leaves out zero amounts: {0,
		// 0, 5} gives "D 5".
		GameManager.StringBuilderRemove();
		if (cost[0] > 0) GameManager.sb.Append("P ").Append(cost[0]).Append("  ");
		if (cost[1] > 0) GameManager.sb.Append("S ").Append(cost[1]).Append("  ");
		if (cost[2] > 0) GameManager.sb.Append("D ").Append(cost[2]);
		return GameManager.sb.ToString();
	}
	#endregion

	#region 층 표시 / 선택
	public void FloorState(string state)
	{
		for (int i = 1; i <= MaxFloor && i < city_state.Length; i++)
		{
			// Each floor gets its row, or null when no row has that c_idx.
			if (city_state[i] != null)
				city_state[i].SetData(i, Row(i));
		}
		GameManager.gm.LoadingClose();
	}

	public int CityBuildingChangeLevelSection(int cLevel)
	{
		// Levels 1 to 3 give 1, 4 to 7 give 2, and 8 or more give 3.
		if (cLevel >= 8) return 3;
		if (cLevel >= 4) return 2;
		return 1;
	}

	public void CityFloorSelect(int cIdx, bool onlySelect)
	{
		JSONObject row = Row(cIdx);
		if (row == null)
			return;
		// Stores the selection for later popups even when onlySelect is true; an unknown cIdx
		// changes nothing.
		sel_cIdx = cIdx;
		sel_cCity = int.Parse(row["c_city"].Str);
		sel_cLevel = int.Parse(row["c_level"].Str);
		if (onlySelect)
			return;

		// c_city 0 marks an empty floor, which opens the build list; a floor whose CityState has
		// createBool set opens the progress popup; any other floor opens the upgrade popup.
		if (sel_cCity == 0)
			CityBuildingCreateNotiTap();
		else if (city_state[cIdx].createBool)
			CityCreateProgressNoti();
		else
			CityBuildingUpgradeTap(cIdx);
	}

	public void CityInfoViewPopUp()
	{
		// Hands the last selection to the info view.
		cInfoView.cIdx = sel_cIdx;
		cInfoView.cCity = sel_cCity;
		cInfoView.cLevel = sel_cLevel;
		GameManager.gm.POPUP_OPEN(cInfoView.gameObject);
	}

	public string ReturnCityAbility(int cIdx, int cCity, int cLevel)
	{
		// Returns empty text for an empty floor or level 0. For cCity 2 and cLevel 3 it joins
		// entry 1 of city_list and entry 2 of city_ability_1 with " : ".
		if (cCity <= 0 || cLevel <= 0)
			return string.Empty;
		GameInfoValue giv = GameDatabase.GetInstance().gInfoValue;
		GameManager.StringBuilderRemove();
		// The table name is taken out of sb before the builder is cleared again for the result.
		string table = GameManager.sb.Append("city_ability_").Append(cCity - 1).ToString();
		GameManager.StringBuilderRemove();
		return GameManager.sb.Append(giv.GetTxtFileData("city_list")[cCity - 1]).Append(" : ").Append(giv.GetTxtFileData(table)[cLevel - 1]).ToString();
	}
	#endregion

	#region 층 구매
	public void BuyFloor()
	{
		// Refuses at 16 rows with notice 186; otherwise fills in the price and opens the popup.
		if (FloorCount() >= MaxFloor)
		{
			GameManager.gm.NotiTextPopUp(186, null, ButtonTag.CityMaxLevelNotiClose);
			return;
		}
		label_buyFloorPrice.text = FloorPrice().ToString();
		GameManager.gm.POPUP_OPEN(buyFloorPopUp);
	}

	public void CityFloorBuy()
	{
		int price = FloorPrice();
		if (GameDatabase.GetInstance().gInfoValue.DiamondAll() < price)
		{
			GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove);
			return;
		}
		GameManager.gm.LoadingOpen("null");
		// The new floor's c_idx is the next number after the current rows. The price travels with
		// the request and nothing is deducted here; BuyFloorSuccess only closes the popup and
		// redraws the money.
		NetworkManager.Instance.CityInsert(FloorCount() + 1, 0, 0, "insert", price);
	}

	public void BuyFloorSuccess()
	{
		GameManager.gm.POPUP_CLOSE(buyFloorPopUp);
		GameManager.gm.MoneyViewRefresh("all", true);
	}
	#endregion

	#region 건설
	public void CityBuildingCreateNotiTap()
	{
		for (int i = 0; i < btn_createList.Length; i++)
		{
			// Button i offers building code i + 1. It shows only while CityBuildingExistence finds
			// no such building, so a building already in the city isn't offered again.
			int cCity = i + 1;
			btn_createList[i].city_bt = CityButtonTag.CityBuildingCreateNoti;
			btn_createList[i].cIdx = sel_cIdx;
			btn_createList[i].cCity = cCity;
			NGUITools.SetActive(btn_createList[i].gameObject, cCity <= MaxFloor && CityAbility.getInstance().CityBuildingExistence(cCity) == null);
		}
		GameManager.gm.POPUP_OPEN(buildingNoFloorCreateList);
	}

	public void CityFirstAddBuildingNoti(int cIdx, int cCity)
	{
		// Arms the confirm button with the chosen floor and building; the price shown is level
		// 1's.
		btn_create.city_bt = CityButtonTag.CityBuildingCreate;
		btn_create.cIdx = cIdx;
		btn_create.cCity = cCity;
		label_createPrice.text = CostText(LevelCost(1));
		GameManager.gm.POPUP_OPEN(createNotiPopUp);
	}

	public void CityFirstAddBuilding(int cIdx, int cCity)
	{
		int[] cost = LevelCost(1);
		if (!CostCheck(cost))
			return;
		// The cost is held back and paid only in FirstCreateCounsum; the selection is set to the
		// new building at level 1.
		pending_cost = cost;
		sel_cIdx = cIdx;
		sel_cCity = cCity;
		sel_cLevel = 1;
		GameManager.gm.POPUP_CLOSE(createNotiPopUp);
		GameManager.gm.POPUP_CLOSE(buildingNoFloorCreateList);
		GameManager.gm.LoadingOpen("null");
		NetworkManager.Instance.CityUpdateSender(cIdx, cCity, 1, "firstCreate");
	}

	public void FirstCreateCounsum()
	{
		PayPending();
		GameManager.gm.CityNotice();
	}

	public void CityCreateProgressNoti()
	{
		JSONObject row = Row(sel_cIdx);
		long remain = row == null ? 0 : long.Parse(row["c_build_time"].Str) - NetworkManager.Instance.mSvTime;
		// 3725 s left shows 01:02:05; the hour part isn't wrapped, so more than 99 hours shows
		// extra digits.
		label_progress.text = string.Format("{0:00}:{1:00}:{2:00}", remain / 3600, remain % 3600 / 60, remain % 60);
		GameManager.gm.POPUP_OPEN(progressPopUp);
	}

	public void CityCreateTimeSuccess(string type, int cIdx)
	{
		JSONObject row = Row(cIdx);
		// Redraws first, then refreshes the finished building's ability through DataRefresh with
		// its code and floor index.
		FloorState("default");
		if (row != null)
			CityAbility.getInstance().DataRefresh(int.Parse(row["c_city"].Str), cIdx);
		GameManager.gm.CityNotice();
	}
	#endregion

	#region 즉시 완료
	public void CityInstantCreateNotiTap()
	{
		GameManager.gm.POPUP_CLOSE(progressPopUp);
		label_instantPrice.text = InstantPrice().ToString();
		// Arms the popup's button with the instant-build tag and the popup itself as getObject.
		btn_instant.bt = ButtonTag.CityInstantCreate;
		btn_instant.getObject = instantPopUp;
		GameManager.gm.POPUP_OPEN(instantPopUp);
	}

	public void CityInstantCreate()
	{
		// The price is recomputed at the moment of pressing, so it can be lower than the one shown
		// if time has passed.
		int[] cost = new int[] { 0, 0, InstantPrice() };
		if (!CostCheck(cost))
			return;
		pending_cost = cost;
		GameManager.gm.LoadingOpen("null");
		// Sends the current selection, so CityFloorSelect must already have set it for this floor.
		NetworkManager.Instance.CityUpdateSender(sel_cIdx, sel_cCity, sel_cLevel, "instantUp");
	}

	public void CityInstanSuccess(int cIdx)
	{
		// Pays first, then takes the same path as a build that finished on time.
		PayPending();
		CityCreateTimeSuccess("instantUp", cIdx);
	}
	#endregion

	#region 강화
	public void CityBuildingUpgradeTap(int cIdx)
	{
		// Reloads the selection from the data, so the buttons below carry the floor's stored code
		// and level.
		CityFloorSelect(cIdx, true);
		btn_destruction.city_bt = CityButtonTag.CityBuildingDestructionNoti;
		btn_destruction.cIdx = sel_cIdx;
		btn_destruction.cCity = sel_cCity;
		btn_destruction.cLevel = sel_cLevel;
		btn_upgrade.cIdx = sel_cIdx;
		btn_upgrade.cCity = sel_cCity;
		btn_upgrade.cLevel = sel_cLevel;
		label_upgradeInfo.text = ReturnCityAbility(sel_cIdx, sel_cCity, sel_cLevel).Replace("\\n", "\n");

		// At level 10 the button gets the tag None and the price reads MAX.
		if (sel_cLevel >= MaxLevel)
		{
			btn_upgrade.city_bt = CityButtonTag.None;
			label_upgradePrice.text = "MAX";
		}
		else
		{
			int[] cost = LevelCost(sel_cLevel + 1);
			GameInfoValue giv = GameDatabase.GetInstance().gInfoValue;
			btn_upgrade.city_bt = CityButtonTag.CityBuildingUpgrade;
			// The tag names the first missing currency (potions, then stones, then diamonds), so
			// pressing the button brings up that shortage instead of an upgrade; level 5 to 6
			// costs 6000 potions and 600 stones unless 6 has a diamond price.
			if (giv.PotionAll() < cost[0]) btn_upgrade.city_bt = CityButtonTag.CityUpgrade_pLack;
			else if (giv.StonAll() < cost[1]) btn_upgrade.city_bt = CityButtonTag.CityUpgrade_sLack;
			else if (giv.DiamondAll() < cost[2]) btn_upgrade.city_bt = CityButtonTag.CityUpgrade_dLack;
			label_upgradePrice.text = CostText(cost);
		}
		GameManager.gm.POPUP_OPEN(buildingUpgrade);
	}

	public void CityUpgrade(int cIdx, int cCity, int cLevel)
	{
		// Ignores floors at max level and floors whose CityState has createBool set.
		if (cLevel >= MaxLevel || city_state[cIdx].createBool)
			return;
		int[] cost = LevelCost(cLevel + 1);
		if (!CostCheck(cost))
			return;
		pending_cost = cost;
		sel_cIdx = cIdx;
		sel_cCity = cCity;
		// The selection moves to the new level before the reply arrives; CityUpgradeCompleate pays
		// and redraws.
		sel_cLevel = cLevel + 1;
		GameManager.gm.LoadingOpen("null");
		NetworkManager.Instance.CityUpdateSender(cIdx, cCity, cLevel + 1, "levelUp");
	}

	public void CityUpgradeCompleate(string type)
	{
		PayPending();
		GameManager.gm.POPUP_CLOSE(buildingUpgrade);
		FloorState("default");
		GameManager.gm.CityNotice();
	}
	#endregion

	#region 철거
	public void CityDestructionNoti(int cIdx, int cCity, int cLevel)
	{
		// Takes the selection from the demolish button's fields before swapping popups.
		sel_cIdx = cIdx;
		sel_cCity = cCity;
		sel_cLevel = cLevel;
		GameManager.gm.POPUP_CLOSE(buildingUpgrade);
		GameManager.gm.POPUP_OPEN(destructionPopUp);
	}

	public void CityDestruction()
	{
		// Requires a selected floor that holds a building; CityDestructionComplete is the matching
		// success step.
		if (sel_cIdx <= 0 || sel_cCity <= 0)
			return;
		GameManager.gm.LoadingOpen("null");
		NetworkManager.Instance.CityDelete(sel_cIdx);
	}

	public void CityDestructionComplete()
	{
		// The building code is saved before the selection is cleared, so DataRefresh still
		// receives the removed building.
		int cCity = sel_cCity;
		sel_cCity = 0;
		sel_cLevel = 0;
		FloorState("default");
		CityAbility.getInstance().DataRefresh(cCity);
		GameManager.gm.CityNotice();
	}
	#endregion

	#region 무급 생산
	public void FreeItemItemAdd(int cIdx, int cCity)
	{
		// Adds one stored item, capped at the level's maximum: 2 stored with a max of 3 gives 3,
		// and 3 stored stays 3. The count is written locally under userData21 and sent to the
		// server.
		int stockKey = cCity - 1;			// 5,6,7 → userData21 4,5,6
		int max = CityAbility.getInstance().FreeProducedMaxCount(cCity, int.Parse(Row(cIdx)["c_level"].Str));
		int stock = Mathf.Min(CityAbility.getInstance().FreeProgucedCount(cCity) + 1, max);
		GameDatabase.GetInstance().DictionarySetData("userData21", stockKey, stock.ToString());
		NetworkManager.Instance.ConsumeItemUpdateSender(stockKey, stock);
		FloorState("default");
		CityFreeProducPush(cCity);
		GameManager.gm.CityNotice();
	}

	public void CityFreeProducPush(int cCity)
	{
		GameManager.StringBuilderRemove();
		// A player pref "cityProduc" plus the code that reads OFF turns off this building's
		// notice.
		string strKey = GameManager.sb.Append("cityProduc").Append(cCity).ToString();
		object[] b = CityAbility.getInstance().CityBuildingExistence(cCity);
		if (b == null || PlayerPrefs.GetString(strKey) == "OFF")
			return;
		// b[6] minus the server time is the notice delay: 10900 at server time 10000 gives 900,
		// and a delay of 0 or less sends nothing.
		long delay = (long)b[6] - NetworkManager.Instance.mSvTime;
		if (delay <= 0)
			return;
		string name = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[cCity - 1];
		LocalNotification.SendNotification(cCity, delay, name, CityAbility.getInstance().FreeProducedName(cCity), new Color32(0xff, 0x44, 0x44, 255));
	}
	#endregion
}
