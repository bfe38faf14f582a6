/*
 * Drives a freshly started game through scripted player input with Play.Do (click, send, type,
 * wait, show) and checks the outcome in user data cells, GameInfoValue totals, open popups and the
 * shown screen text. Each test begins with Start. Some then seed state directly, through
 * DictionarySetData, PSD_Save, the daily quest JSON or the test server's mail, coupon and sign-up
 * calls, before clicking. Most tests end by comparing Engine.ExceptionCount with the count Start
 * returned, so an exception raised during the play fails them. Waits and Engine.Run advance game
 * time so that popups, timers and server replies settle before the asserts.
 */
using System;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

// H1-H2 dungeons, I1-I2 city, J1-J2 quests, K1-K4 mail, coupon, referrer, attendance
public class DungeonCityQuestMailTests
{
	// a new player far enough on the map for the dungeons and the city, the first-day gift taken, one tap on the monster
	static int Start (string name)
	{
		// Set between NewGame and the first click, so the scripted start already runs with
		// mi_meter at 500.
		Play.NewGame (name);
		NetworkManager.Instance.mi_meter = 500;
		Play.Do ("click FirstUserReward1", "send GameManager ScreenAttack", "wait 1");
		// Returned rather than assumed to be zero: exceptions raised while starting up are
		// tolerated, and only later ones fail a test.
		return Engine.ExceptionCount;
	}

	/// <summary>
	/// Shortcut to the game's info object, which the tests use for the diamond, potion and stone
	/// totals, the day dungeon count and text tables such as etc_string.
	/// </summary>
	static GameInfoValue Giv { get { return Play.Db.gInfoValue; } }

	/// <summary>
	/// Sums i_cnt over every entry of the DayDungeonItem Item array, so a rise in any one material
	/// shows; counts of 3, 0 and 5 give 8.
	/// </summary>
	static long DayItems ()
	{
		long n = 0;
		var items = Giv.DayDungeonItem ["DayDungeonItem"].Obj ["Item"].Array;
		for (int i = 0; i < items.Length; i++) n += long.Parse (items [i].Obj ["i_cnt"].Str);
		return n;
	}

	[Fact]
	public void BossDungeonSpendsAKeyTimesOutAndPaysItsDiamondBox ()
	{
		int ex = Start ("bossdg");
		// Opening the entry popup without entering shows its count label as (0/3).
		Assert.Contains ("Label_cnt: (0/3)", Play.Do ("click BossDungeonInKeyCheck", "show"));
		// Its close button leaves no popup behind and spends nothing, as the later key count of 2
		// confirms.
		Play.Do ("click popup_BossDungeonIn(Clone)/Button-close");
		Assert.Empty (GameManager.popupLIST);
		Play.Do ("click BossDungeonInKeyCheck", "click popup_BossDungeonIn(Clone)/Button-ok", "wait 5");
		// Cell 37 of userData0 holds the keys left: it reads 2 after this single entry, and the
		// key-less test below sets it to 0.
		Assert.Equal ("2", Play.UserData (0, 37));
		Assert.Equal (GameType.BossDungeon, GameManager.gm.gType);
		// Read after the 5 s wait, so only the leading 00:5 of the countdown is checked.
		Assert.Contains ("label_BossTreasureTime: 00:5", GameHost.Show ());
		for (int i = 0; i < 100 && GameManager.gm.gType != GameType.GamePause; i++) { // weak monsters: the fifth map's reward popup pauses the run
			// Capping the HP at 10 lets each tap kill, so the maps advance quickly; the loop stops
			// at GamePause or after 100 rounds of 0.1 s.
			if (GameManager.gm.now_MonsterObjMng.enemy_hp > 10) GameManager.gm.now_MonsterObjMng.enemy_hp = 10;
			Play.Do ("send GameManager ScreenAttack", "wait 0.1");
		}
		// Two more seconds let the reward popup appear with its kip count.
		Assert.Contains ("Label_deco_kipCnt", Play.Do ("wait 2", "show"));
		Play.Do ("click popup_BossDungeonReward(Clone)/Button-close");
		// Closing the reward popup resumes the dungeon rather than ending it.
		Assert.Equal (GameType.BossDungeon, GameManager.gm.gType);
		// With no more taps, the run goes on until the end popup with its kip count shows.
		Engine.Run (60f, 0.5f);
		Assert.Contains ("Label_end_deco_kipCnt", GameHost.Show ());
		int dia = Giv.DiamondAll ();
		// Picking the diamond box and closing the end popup pays diamonds and, after 3 s, returns
		// the game to BasicGame.
		Play.Do ("click popup_diabox_choice(Clone)", "click popup_BossDungeonEnd(Clone)/Button-close", "wait 3");
		Assert.True (Giv.DiamondAll () > dia);
		Assert.Equal (GameType.BasicGame, GameManager.gm.gType);
		Assert.DoesNotContain ("label_BossTreasureTime", GameHost.Show ()); // it leaves with the dungeon's timer
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void DayDungeonEntryCountsDownItsClearPaysMaterialsAndAQuitNothing ()
	{
		int ex = Start ("daydg");
		long items = DayItems ();
		// Opens the day dungeon tab and the info of the first dungeon, whose level label reads
		// Lv1.
		Play.Do ("click DayCurrentDungeonTap", "click DayDungeonCheckInfo_1");
		Assert.Contains ("lv_name: Lv1", GameHost.Show ());
		Play.Do ("click DayDungeonInFree 0", "click DayDungeonInStart", "wait 3");
		Assert.Equal (GameType.DayDungeon, GameManager.gm.gType);
		// The entry count reads 2 after this one free entry.
		Assert.Equal (2, Giv.DayDungeonInCount ());
		// Thirty game seconds let the run finish and the clear popup show its reward item label.
		Engine.Run (30f, 0.1f);
		Assert.Contains ("lab_day_clear_rItem", GameHost.Show ());
		Play.Do ("click popup_day_dungeon_reward(Clone)/Button-close", "wait 3");
		// Closing the clear popup pays the materials, so DayItems grows, and the game goes back to
		// BasicGame.
		Assert.True (DayItems () > items);
		Assert.Equal (GameType.BasicGame, GameManager.gm.gType);
		items = DayItems (); // a quit with no taps: the boss-lost popup's timer ends it, nothing fights meanwhile
		// This time the entry is ended through DayDungeonQuitNoti and its Button-ok four seconds
		// in.
		Play.Do ("click DayCurrentDungeonTap", "click DayDungeonCheckInfo_1", "click DayDungeonInFree 0", "click DayDungeonInStart", "wait 4",
			"click DayDungeonQuitNoti", "click Button-ok");
		Engine.Run (40f, 0.1f);
		// Equal totals show that the quit paid nothing, not even part of a clear.
		Assert.Equal (items, DayItems ());
		Assert.Equal (GameType.BasicGame, GameManager.gm.gType);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void BossDungeonWithoutAKeyIsRefused ()
	{
		Start ("bossdg0");
		Play.Db.DictionarySetData ("userData0", 37, "0"); // the day's free keys used up, none bought
		Assert.Contains (Giv.GetTxtFileData ("etc_string") [336], Play.Do ("click BossDungeonInKeyCheck", "show"));
		// Pressing ok anyway leaves both the game type and the key cell unchanged.
		Play.Do ("click popup_BossDungeonIn(Clone)/Button-ok", "wait 3");
		Assert.Equal (GameType.BasicGame, GameManager.gm.gType);
		Assert.Equal ("0", Play.UserData (0, 37));
	}

	[Fact]
	public void CityFloorIsBoughtABuildingBuiltUpgradedAndDemolished ()
	{
		int ex = Start ("city");
		// Seeds resources through PSD_Save, so the floor, building and upgrade costs below can be
		// paid.
		Giv.PSD_Save (2000, 200, 100, 0, true, true);
		int dia = Giv.DiamondAll (), potion = Giv.PotionAll ();
		// The floor-buy popup is opened, closed once and reopened; only the second opening buys,
		// so diamonds fall by exactly 50, not 100.
		Play.Do ("click CityTapOpen", "wait 1", "click CityBuyTapFloorBuy", "click buyFloorPopUp/Button-close", "click CityBuyTapFloorBuy", "click buyFloorPopUp/btn_floorBuy", "wait 1");
		Assert.Equal (dia - 50, Giv.DiamondAll ());
		// Building list entry 4 on the bought floor shows Lv1 and costs 1000 potions.
		Play.Do ("click \"city_state 2/btn_floor\"", "click btn_createList 4", "click btn_create", "wait 1");
		Assert.Contains ("label_name: Lv1, ", GameHost.Show ());
		Assert.Equal (potion - 1000, Giv.PotionAll ());
		// The progress popup's instant button finishes the building at once, so the upgrade can
		// follow without waiting.
		Play.Do ("click \"city_state 2/btn_floor\"", "click progressPopUp/btn_instantTap", "click btn_instant", "wait 2");
		Assert.Contains ("info_lvName: ", Play.Do ("click \"city_state 2/btn_floor\"", "click btn_detail", "show"));
		Play.Do ("click cInfoView/Button-close", "click btn_upgrade", "wait 1");
		Assert.Contains ("label_name: Lv2, ", GameHost.Show ());
		// The upgrade brings the spend to 3000, so it costs 2000 on top of the 1000 for the
		// building.
		Assert.Equal (potion - 3000, Giv.PotionAll ());
		Play.Do ("click \"city_state 2/btn_floor\"", "click progressPopUp/btn_instantTap", "click btn_instant", "wait 2");
		// Demolition is confirmed in its own popup; afterwards no level label, no building and no
		// popup remain.
		Play.Do ("click \"city_state 2/btn_floor\"", "click btn_destruction", "click destructionPopUp/btn_destructionOk", "wait 2");
		Assert.DoesNotContain ("label_name: Lv", GameHost.Show ());
		Assert.Null (CityAbility.getInstance ().CityBuildingExistence (5));
		Assert.Empty (GameManager.popupLIST);
		Assert.DoesNotMatch ("label_(buyFloorPrice|createPrice|progress|instantPrice|upgradeInfo|upgradePrice):", GameHost.Show ()); // closed with their popups
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void CityUpgradeIsRefusedWhenShortOfPotions ()
	{
		Start ("citypoor");
		Giv.PSD_Save (0, 0, 10, 0, true, true);
		// Builds on floor 1, which this test uses without buying a floor.
		Play.Do ("click CityTapOpen", "wait 1", "click \"city_state 1/btn_floor\"", "click btn_createList 4", "click btn_create", "wait 1");
		// Takes every potion after the building is placed, so the potion total is zero when the
		// upgrade is asked for.
		Giv.PSD_Counsume (Giv.PotionAll (), 0, 0, 0, true);
		Play.Do ("click \"city_state 1/btn_floor\"", "click progressPopUp/btn_instantTap", "click btn_instant", "wait 2", "click \"city_state 1/btn_floor\"", "click btn_upgrade", "wait 1");
		string shown = GameHost.Show ();
		Assert.Contains ("label_name: Lv1, ", shown);
		Assert.Contains (Giv.GetTxtFileData ("etc_string") [103], shown);
	}

	[Fact]
	public void CityBuildingsFreeProductionIsCollected ()
	{
		int ex = Start ("cityfree");
		Giv.PSD_Save (0, 0, 10, 0, true, true);
		Play.Do ("click FiverOnOff", "click CityTapOpen", "wait 1", "click \"city_state 1/btn_floor\"", "click btn_createList 4", "click btn_create", "wait 1",
			"click \"city_state 1/btn_floor\"", "click progressPopUp/btn_instantTap", "click btn_instant", "wait 2"); // fever off: it would close the city screen
		// A finished building starts a production countdown, shown as 00:00:5x.
		Assert.Contains ("label_time: 00:00:5", GameHost.Show ());
		// Sixty-one seconds run past that countdown, so the free item is ready to collect.
		Engine.Run (61f, 0.5f);
		Play.Do ("click \"city_state 1/btn_freeItemGet\"", "wait 1");
		// Collecting sets cell 4 of userData21 to 1.
		Assert.Equal ("1", Play.UserData (21, 4));
		Assert.Matches ("label_time: 00:(01:00|00:59)", GameHost.Show ()); // a minute again, less the second the game has ticked since
		Play.Do ("click \"city_state 1/btn_floor\"", "click btn_detail", "click cInfoView/cButton_FreeProduced_Noti");
		Assert.Equal ("OFF", PlayerPrefs.GetString ("cityProduc" + GameManager.CityMng.cInfoView.cCity)); // the detail view's push switch
		// A second press turns it back on, stored as ON under the same key built from cCity.
		Play.Do ("click cInfoView/cButton_FreeProduced_Noti");
		Assert.Equal ("ON", PlayerPrefs.GetString ("cityProduc" + GameManager.CityMng.cInfoView.cCity));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void QuestRewardIsPaidOnlyWhenCompleteAndMovesToTheNextLevel ()
	{
		int ex = Start ("quest");
		int potion = Giv.PotionAll ();
		Assert.DoesNotContain ("{0}", Play.Do ("click Main_QuestTapOpen", "wait 1", "click b_mng", "show")); // the titles
		// Before enough taps the quest level cell stays 0, and pressing b_mng pays nothing.
		Assert.Equal ("0", Play.UserData (10, 0));
		Assert.Equal (potion, Giv.PotionAll ());
		// Twelve taps, on top of Start's one, complete the first quest; the second b_mng press
		// then pays its reward and moves the cell to 1.
		for (int i = 0; i < 12; i++) Play.Do ("send GameManager ScreenAttack");
		Play.Do ("click Main_QuestTapOpen", "wait 1", "click b_mng", "wait 1");
		Assert.Equal ("1", Play.UserData (10, 0));
		// The expected amount is read from the first value of qu_complete_reward0, so a change to
		// that table needs no change to the test.
		Assert.Equal (potion + int.Parse (Giv.GetTxtFileData ("qu_complete_reward0") [0]), Giv.PotionAll ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void DailyQuestPaysOnce ()
	{
		int ex = Start ("dayquest");
		// Writes 10 into the first daily quest's q_value before the quest tab is opened.
		ToDayQuestClass.j_ToDayQuest [0].Obj ["q_value"] = "10";
		int stone = Giv.StonAll ();
		Assert.DoesNotContain ("{0}", Play.Do ("click Main_QuestTapOpen", "click QuestTap_day_quest", "wait 1", "show")); // the titles
		// The reward button is pressed twice, a second apart; the stone check below shows that
		// only one press pays.
		Play.Do ("click qd_reward_btn", "wait 1", "click qd_reward_btn", "wait 1");
		Assert.StartsWith ("click: ", Play.Do ("click DayQuestReward 0"));
		// Stones rise by 5 once in all, and the quest's q_reward reads 1.
		Assert.Equal (stone + 5, Giv.StonAll ());
		Assert.Equal ("1", ToDayQuestClass.j_ToDayQuest [0].Obj ["q_reward"].Str);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void MailRewardIsAddedAndTheMailLeavesTheList ()
	{
		int ex = Start ("mail");
		// The mail is addressed to the id in GAME_PLAYER_ID, the same variable the Social stub
		// reads for the local player.
		Assert.True (GameHost.server.SendMail (Environment.GetEnvironmentVariable ("GAME_PLAYER_ID"), "dia", "30"));
		int dia = Giv.DiamondAll ();
		Assert.Contains ("lab_senderName", Play.Do ("click MailTapOpen", "wait 1", "show"));
		// Taking the reward needs the confirm button; diamonds then rise by exactly the mail's 30.
		Play.Do ("click bm_GetReward", "click Button-ok", "wait 1");
		Assert.Equal (dia + 30, Giv.DiamondAll ());
		// Reopening the mailbox shows no sender label, so the taken mail was removed from the
		// list.
		Assert.DoesNotContain ("lab_senderName", Play.Do ("click MailTapOpen", "wait 1", "show"));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void ACostumeMailGrantsTheCostume ()
	{
		int ex = Start ("mailcost");
		Assert.True (GameHost.server.SendMail (Environment.GetEnvironmentVariable ("GAME_PLAYER_ID"), "cost_1_4", "1")); // armor 5
		// Index 4 in the mail's item shows up as 5, both in the label and in user data cell 18,5.
		Assert.Contains ("옷 코스튬 5x1", Play.Do ("click MailTapOpen", "wait 1", "show"));
		Play.Do ("click bm_GetReward", "click Button-ok", "wait 1");
		Assert.Equal ("1", Play.UserData (18, 5));
		NetworkManager.Instance.CostumeListSender (); // what the server stored
		Play.Do ("wait 1");
		// After the costume list is fetched again, ChoData finds the costume under 2 and 5.
		Assert.NotNull (CostumeData.ChoData (2, 5));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void ValidCouponPaysThroughTheMailAndAWrongOneIsRefused ()
	{
		int ex = Start ("coupon");
		string etc24 = Giv.GetTxtFileData ("etc_string") [24];
		Play.Do ("click CuponTapOpen", "type Label_input NOSUCH", "click CuponEnter 0 getObject=Label_input", "wait 1");
		Assert.Contains (etc24, GameHost.Show ());
		// A fresh serial on each run, so the server has never seen it used.
		string serial = "DG" + Guid.NewGuid ().ToString ("N").Substring (0, 8);
		// Registers the coupon with an s|70 reward; the stone check shows it pays 70 stones,
		// collected through the mail.
		GameHost.server.AddCoupon (serial, "s|70");
		int stone = Giv.StonAll ();
		Play.Do ("click CuponTapOpen", "type Label_input " + serial, "click CuponEnter 0 getObject=Label_input", "wait 1",
			"click MailTapOpen", "wait 1", "click bm_GetReward", "click Button-ok", "wait 1");
		Assert.Equal (stone + 70, Giv.StonAll ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void ReferrerIsRecordedOnce ()
	{
		int ex = Start ("referrer");
		string friend = "F" + Guid.NewGuid ().ToString ("N").Substring (0, 6);
		// Signs the friend up directly on the test server over HTTP and blocks until it answers,
		// so the id exists before it is entered.
		using (var http = new HttpClient ())
			http.PostAsync (GameHost.server.Url, new StringContent ("{\"CMDG\":\"member\",\"CMD\":\"SignUpId\",\"m_id\":\"" + friend + "\",\"mi_name\":\"" + friend + "\"}", Encoding.UTF8)).Wait ();
		string[] etc = Giv.GetTxtFileData ("etc_string");
		Play.Do ("click RecommenderPopUp", "type Label_input " + friend, "click RecommenderSender 0 getObject=Label_input", "wait 1");
		Assert.Contains (etc [196], GameHost.Show ());
		Play.Do ("click RecommenderPopUp", "type Label_input " + friend, "click RecommenderSender 0 getObject=Label_input", "wait 1");
		Assert.Contains (etc [197], GameHost.Show ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AttendanceBookShowsTheDaysCombo ()
	{
		int ex = Start ("rollbook");
		string shown = Play.Do ("click OptionRollBook", "wait 1", "show");
		// A new player on the first day reads combo 1 and level Lv1.
		Assert.Contains ("label_combo: 1", shown);
		Assert.Contains ("label_level: Lv1", shown);
		Assert.Equal (ex, Engine.ExceptionCount);
	}
}
