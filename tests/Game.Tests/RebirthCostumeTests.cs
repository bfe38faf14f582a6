using UnityEngine;
using Xunit;

// D1-D3 rebirth, roulette and relics; E1-E3 costumes
public class RebirthCostumeTests
{
	static void Set (int slot, int index, object v) { Play.Db.DictionarySetData ("userData" + slot, index, v.ToString ()); }

	static string Relics () { string s = ""; for (int i = 0; i < 40; i++) s += Play.UserData (3, i) + ","; return s; }

	static int Owned () { int n = 0; for (int i = 0; i < 40; i++) if (Play.UserData (3, i) != "0") n++; return n; }

	// the relic tab of the equipment screen
	static void RelicTab (string relicPoints)
	{
		Play.NewGame ("relic");
		Set (0, 1, relicPoints);
		Play.Do ("click Main_EquipTapOpen", "click InventoryRelic", "wait 1");
	}

	static void CostumeRoom ()
	{
		Play.NewGame ("costume");
		NetworkManager.Instance.mi_meter = 1000; // the costume room opens at 50 m
		PlayerPrefs.SetInt ("myHighMeter", 1000);
		Play.Do ("click Main_KHCRoomTapOpen", "wait 1"); // the first visit gives the head costume 30
	}

	static string Costume (int type, int idx, string key) { return CostumeData.ChoData (type, idx) == null ? null : CostumeData.ChoData (type, idx) [key].Str; }

	[Fact]
	public void RebirthAboveTheLevelResetsTheRunAndPaysRelicAndDecoPoints ()
	{
		Play.NewGame ("rebirth");
		Set (0, 0, 20); // rebirth needs sword Lv 30 - 10
		Set (0, 44, 100);
		int ex = Engine.ExceptionCount;
		Assert.StartsWith ("click: ", Play.Do ("click JuvenRoulette")); // only on the rebirth popup
		string shown = Play.Do ("click RecoveryConfirmPopUp", "wait 1", "show");
		long relics = GameDatabase.GetInstance ().gInfoValue.JuvenAllRewardRelics ();
		Assert.Contains ("Label_rbt_pnt0: text 151" + relics, shown);
		Play.Do ("click \"popup_Recovery_confirm(Clone)/Button-Roulette\"", "click JuvenRouletteStartNoti", "click JuvenRouletteStart", "wait 5");
		Assert.True (NetworkManager.Instance.DecoRouletteX > 1);
		Assert.Equal ("90", Play.UserData (0, 44)); // roulette_price
		Play.Do ("click popup_roulette(Clone)/Button-close", "click Button-ok"); // after a spin its close asks first (notice 155)
		Assert.False (GameManager._roulette.gameObject.activeSelf);
		long deco = GameDatabase.GetInstance ().gInfoValue.DecoReward ();
		Play.Do ("click JuvenComnfirmNoti");
		for (int t = 0; t < 3 && Play.UserData (0, 22) == "0"; t++) { // refused while the field moves to the next map
			for (int w = 0; w < 100 && (GameManager.gm.MapMove || GameManager.gm.updateActionPause); w++) Play.Do ("wait 0.1");
			shown = Play.Do ("click JuvenComnfirm", "wait 3", "show");
		}
		Assert.Equal ("1", Play.UserData (0, 22));
		Assert.Equal ("1", Play.UserData (0, 0));
		Assert.Equal (relics.ToString (), Play.UserData (0, 1));
		Assert.Equal (deco.ToString (), Play.UserData (0, 28));
		Assert.Contains ("Label_Deco_text: text 168[00C9FFFF]" + deco.ToString ("n0"), shown);
		Assert.Equal (1, NetworkManager.Instance.DecoRouletteX);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void RebirthBelowTheLevelIsRefused ()
	{
		Play.NewGame ("rebirth");
		Set (0, 0, 19);
		Assert.DoesNotContain ("Label_rbt_pnt0", Play.Do ("click RecoveryConfirmPopUp", "wait 1", "show"));
		Play.Do ("click JuvenComnfirm", "wait 3"); // the server answers, the game checks the level again
		Assert.Equal ("19", Play.UserData (0, 0));
		Assert.Equal ("0", Play.UserData (0, 22));
		Assert.Equal ("0", Play.UserData (0, 1));
	}

	[Fact]
	public void DrawingARelicTakesItsPriceAndAddsAnUnownedRelic ()
	{
		RelicTab ("10");
		int ex = Engine.ExceptionCount;
		Play.Do ("click rbt_Bmng", "wait 1"); // the first relic is free (rebirth_all_cnt)
		string shown = Play.Do ("click rbt_Bmng", "wait 1", "show");
		Assert.Equal (2, Owned ());
		Assert.Equal ("8", Play.UserData (0, 1));
		Assert.Contains ("Label_Reb_mainTxt: 유물 ", shown);
		Assert.Contains ("Label_Rebirth_Point: 8 / 4", shown);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void ARelicLevelsUpEvolvesAndSellsForItsPrice ()
	{
		RelicTab ("500");
		Play.Do ("click rbt_Bmng", "wait 1");
		int k = System.Array.IndexOf (Relics ().Split (','), "1");
		int ex = Engine.ExceptionCount;
		string shown = Play.Do ("click rIb", "wait 1", "show"); // the first row: the owned relic
		Assert.Equal ("2", Play.UserData (3, k));
		Assert.Equal ("480", Play.UserData (0, 1)); // rebirth_up_point[1]
		Assert.Contains ("label_rebirth 0: Lv2, 유물 " + (k + 1), shown);
		Assert.Matches ("label_rebirth 1: [^\n]*[0-9]\n", shown); // the owned relic's effect number
		Assert.DoesNotContain ("{0}", shown);

		Set (3, k, 0); k = 0; // relics 4 and 8 never evolve
		Set (3, k, 10); Set (0, 44, 100); Set (0, 4, 100);
		GameManager.equipInit_relic.RebirthPopOnRefresh ();
		Play.Do ("wait 1", "click rIb", "wait 1"); // Lv 10: the evolution notice
		shown = Play.Do ("click okBtn", "wait 1", "show");
		Assert.Equal ("11", Play.UserData (3, k));
		Assert.Equal ("370", Play.UserData (0, 1)); // rebirth_up_point[10]
		Assert.Equal ("45", Play.UserData (0, 44)); // val_relice_upDia[10]
		Assert.True (shown.Contains ("Lv11, 유물 " + (k + 1)), shown);

		GameInfoValue giv = GameDatabase.GetInstance ().gInfoValue;
		int price = int.Parse (giv.GetTxtFileData ("rebirth_sell_ston") [10]) + int.Parse (giv.GetTxtFileData ("rebirth_cnt_sell_ston") [GameDatabase.GetInstance ().rDataReturn.mRelicsProssAllCount]);
		long refund = GameDatabase.GetInstance ().rDataReturn.RebirthRefound (11);
		shown = Play.Do ("click rIb_Sell", "wait 1", "show");
		Assert.Contains (string.Format ("{0} {1:n0}", price, refund), shown); // the notice's price and refund
		Play.Do ("click Button-ok", "wait 1");
		Assert.Equal ("0", Play.UserData (3, k));
		Assert.Equal ((100 - price).ToString (), Play.UserData (0, 4));
		Assert.Equal ((370 + refund).ToString (), Play.UserData (0, 1));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void RelicsAreRefusedWithoutTheirPrice ()
	{
		RelicTab ("1");
		Play.Do ("click rbt_Bmng", "wait 1");
		Play.Do ("click rbt_Bmng", "wait 1"); // the second costs 2
		Assert.Equal (1, Owned ());
		int k = System.Array.IndexOf (Relics ().Split (','), "1");
		Play.Do ("click rIb", "wait 1"); // level up costs 20 points
		Assert.Equal ("1", Play.UserData (3, k));
		Set (3, k, 0); k = 0; // relics 4 and 8 never evolve
		Set (3, k, 10); Set (0, 44, 0);
		GameManager.equipInit_relic.RebirthPopOnRefresh ();
		Assert.StartsWith ("no tag or active object", Play.Do ("wait 1", "click rIb", "wait 1", "click okBtn")); // too few points: no notice
		Set (0, 1, 1000);
		Play.Do ("click rIb", "wait 1", "click okBtn", "wait 1"); // no diamonds
		Assert.Equal ("10", Play.UserData (3, k));
		Assert.Equal ("1000", Play.UserData (0, 1));
		Set (0, 1, 0);
		Play.Do ("click rbt_Bmng", "wait 1"); // no points at all
		Assert.Equal (1, Owned ());
	}

	[Fact]
	public void SelectingACostumeShowsItsNameAndWearingChangesTheWornSlot ()
	{
		CostumeRoom ();
		int ex = Engine.ExceptionCount;
		string shown = Play.Do ("click cost_object_info 0", "wait 1", "show");
		Assert.Contains ("costName: 머리 코스튬 30", shown);
		Assert.Contains ("costInfo: text 3381.50%", shown);
		Assert.Contains ("lab_text: text 239", shown); // worn
		Play.Do ("click cost_release_Button costumTag=CostumeRelease", "wait 1");
		Assert.Equal ("0", Play.UserData (17, 0));
		NetworkManager.Instance.CostumeListSender (); // what the server stored
		Play.Do ("wait 1");
		Assert.Equal ("0", Costume (1, 30, "c_use"));
		Play.Do ("click cost_wear_Button costumTag=CostumeWear", "wait 1");
		Assert.Equal ("30", Play.UserData (17, 0));
		NetworkManager.Instance.CostumeListSender ();
		Play.Do ("wait 1");
		Assert.Equal ("1", Costume (1, 30, "c_use"));
		shown = Play.Do ("click CostumeSelectTap 1", "wait 1", "show"); // the armor tab
		Assert.Equal (1, GameManager.gm.mCostumeTapInfo.nowSelectTap);
		Assert.Contains ("costAllAbility: text 41 : [FFAE00FF]0/", shown);
		Assert.Contains (Object.FindObjectsOfType<CostumeListInfo> (), r => r.number == 36); // the rows shown: the armor's battle costume 36, without head 36
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void MakingACostumeTakesItsPriceAndAddsTheCostumeOrATry ()
	{
		CostumeRoom ();
		Set (0, 4, 500);
		int ex = Engine.ExceptionCount;
		Play.Do ("click cost_object_info 3", "wait 1"); // head 18, not owned: 120 stones
		string shown = Play.Do ("click cost_buy2_button costumTag=CostumeBuy etcNumber=1", "click costumeOkBtn", "wait 1", "show");
		Assert.Equal ("380", Play.UserData (0, 4));
		Assert.Equal ("1", Play.UserData (17, 18));
		Assert.Equal ("18", Play.UserData (17, 0));
		Assert.Equal ("1", Costume (1, 18, "c_use"));
		Assert.Contains ("costAllAbility: text 41 : [FFAE00FF]2/58", shown);

		GameManager.gm.CalculationMoneySave ("100000000000000");
		for (int i = 0; i < 26; i++) Set (13, i, 5000);
		Play.Do ("click cost_object_info " + GameManager.gm.mCostumeTapInfo.getCostOX.IndexOf (30), "wait 1", "click TapArrowMaking", "wait 1"); // head 30, owned: its making tab
		string gold = GameManager.GetAllMoney ().ToString ();
		Play.Do ("click cbt_cb", "wait 1");
		Assert.Equal ("3750", Play.UserData (13, 1));
		Assert.NotEqual (gold, GameManager.GetAllMoney ().ToString ());
		Assert.Equal ("1", Costume (1, 30, "c_tolerance")); // the try reached the level's count
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void GrowingACostumeRaisesItsLevelAndAbilities ()
	{
		CostumeRoom ();
		GameManager.gm.CalculationMoneySave ("100000000000000");
		for (int i = 0; i < 26; i++) Set (13, i, 50000);
		Play.Do ("click cost_object_info 0", "wait 1", "click TapArrowMaking", "wait 1");
		int ex = Engine.ExceptionCount;
		string shown = "";
		for (int t = 0; t < 10 && Costume (1, 30, "c_tolerance") != "2"; t++) shown += Play.Do ("click cbt_cb", "wait 1", "show");
		Assert.Equal ("2", Costume (1, 30, "c_tolerance"));
		Assert.Contains ("level: LEVEL 2", shown);
		Assert.Contains ("costName: Lv2, 머리 코스튬 30", shown);
		Assert.Matches ("aft_hp: HP \\+[1-9]", shown);
		Assert.Equal (0.0155f, CostumeData.ChoCostumeNoWearAbiPercent (0, 0)); // a grown costume beside the best adds a share by its rating: the lowest, the least
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AGrownCostumesAbilitiesAreRecastForDiamonds ()
	{
		CostumeRoom ();
		var hat = CostumeData.ChoData (1, 30);
		hat ["c_tolerance"] = "10"; hat ["c_op1"] = "1,5"; hat ["c_op2"] = "2,5"; hat ["c_op3"] = "3,5";
		Set (0, 44, 500);
		Play.Do ("click cost_object_info 0", "wait 1");
		int ex = Engine.ExceptionCount;
		string shown = Play.Do ("click TapArrowAbility", "wait 1", "show");
		Assert.Matches ("choAbilityText 0: 능력 1 \\+[0-9.]+%\\([0-9.]+%\\)\n", shown); // the name, then its numbers
		Play.Do ("click choAbilityShake_Btn 0", "wait 1"); // recast all three
		shown = Play.Do ("click choNewAbilityAcquisitionPopUp/newAbilityStart", "wait 1", "show");
		Assert.Equal ((500 - CostumeData.ChoAbilityShakePrice (0)).ToString (), Play.UserData (0, 44));
		Assert.NotEqual ("1,5|2,5|3,5", hat ["c_op1"].Str + "|" + hat ["c_op2"].Str + "|" + hat ["c_op3"].Str);
		NetworkManager.Instance.CostumeListSender (); // what the server stored
		Play.Do ("wait 1");
		Assert.Equal (hat ["c_op1"].Str, CostumeData.ChoData (1, 30) ["c_op1"].Str);
		Play.Do ("click choNewAbilityAcquisitionPopUp/Button-close", "click TapArrowAbility", "click choAbility_btn", "wait 1"); // its abilities in use
		Assert.Equal ("1", CostumeData.ChoData (1, 30) ["c_use_ability"].Str);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void ACostumesAbilityPopupsOpenOnlyAtItsAbilityLevels ()
	{
		CostumeRoom ();
		GameManager.gm.CalculationMoneySave ("100000000000000");
		for (int i = 0; i < 26; i++) Set (13, i, 50000);
		Set (0, 44, 500);
		Play.Do ("click cost_object_info 0", "wait 1", "click TapArrowAbility", "wait 1");
		Assert.Contains ("notic_text: text 432", Play.Do ("click choAbilityShake_Btn 1", "wait 1", "show")); // Lv0: no recast
		Assert.Equal ("no tag or active object newAbilityStart", Play.Do ("click Button-ok", "click newAbilityStart"));
		CostumeData.ChoData (1, 30) ["c_tolerance"] = "2"; // this ancient costume's first ability comes at Lv3
		Play.Do ("click TapArrowMaking", "wait 1");
		for (int t = 0; t < 20 && Costume (1, 30, "c_tolerance") != "3"; t++) Play.Do ("click cbt_cb", "wait 1");
		Assert.Equal ("no tag or active object choLvUpAbilityPopUp/Button-randomRe", Play.Do ("click choLvUpAbilityPopUp/Button-randomRe"));
		Play.Do ("click cs_choLvUp/close", "wait 1"); // the level-up's close: the new ability on its popup
		string op = Costume (1, 30, "c_op1");
		Assert.NotEqual ("0,0", op);
		Play.Do ("click choLvUpAbilityPopUp/Button-randomRe", "wait 1");
		Assert.Equal ("450", Play.UserData (0, 44));
		Assert.NotEqual (op, Costume (1, 30, "c_op1"));
		Play.Do ("click choLvUpAbilityPopUp/Button-close");
		Assert.DoesNotContain (GameManager.popupLIST, p => p.name == "choLvUpAbilityPopUp");
	}

	[Fact]
	public void AWornCostumeShowsOnTheCharacterAndHides ()
	{
		CostumeRoom ();
		UISprite hat = GameManager.gm.pEquipment.equip_hat [0];
		Assert.Equal ("No", hat.spriteName); // the first visit's head 30 is put away
		Play.Do ("click cost_object_info 0", "wait 1", "click cost_wear_Button costumTag=CostumeWear", "wait 1");
		Assert.Equal ("cost_head_29", hat.spriteName);
		Play.Do ("click cost_hide_Button", "wait 1");
		Assert.Equal ("No", hat.spriteName);
		Play.Do ("click cost_hide_Button", "wait 1");
		Assert.Equal ("cost_head_29", hat.spriteName);
		Play.Do ("click cost_release_Button costumTag=CostumeRelease", "wait 1");
		Assert.Equal ("No", hat.spriteName);
	}

	[Fact]
	public void ACostumeReachesLevelTen ()
	{
		CostumeRoom ();
		GameManager.gm.CalculationMoneySave ("100000000000000000000");
		for (int i = 0; i < 26; i++) Set (13, i, 5000000);
		CostumeData.ChoData (1, 30) ["c_tolerance"] = "9";
		Play.Do ("click cost_object_info 0", "wait 1", "click TapArrowMaking", "wait 1");
		int ex = Engine.ExceptionCount;
		string shown = "";
		for (int t = 0; t < 40 && Costume (1, 30, "c_tolerance") != "10"; t++) shown = Play.Do ("click cbt_cb", "wait 1", "show");
		Assert.Equal ("10", Costume (1, 30, "c_tolerance"));
		Assert.Contains ("level: LEVEL 10", shown);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void ACostumeIsRefusedWithoutItsPrice ()
	{
		CostumeRoom ();
		Set (0, 4, 100);
		Play.Do ("click cost_object_info 3", "wait 1", "click cost_buy2_button costumTag=CostumeBuy etcNumber=1", "click costumeOkBtn", "wait 1");
		Assert.Equal ("100", Play.UserData (0, 4));
		Assert.Equal ("0", Play.UserData (17, 18));
		Assert.Null (Costume (1, 18, "c_use"));
		Play.Do ("click cost_object_info 0", "wait 1", "click TapArrowMaking", "wait 1", "click cbt_cb", "wait 1"); // no gold, no materials
		Assert.Equal ("0", Costume (1, 30, "c_num"));
		Assert.Equal ("0", Costume (1, 30, "c_tolerance"));
	}
}
