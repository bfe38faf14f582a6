// B1-B3 (sword reinforcing and its aids) and C1-C5 (equipment tab), driven through the host as a player would.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests here take the exception count before their steps and compare it at the end, so an
/// exception logged inside the game fails a test even when every other assertion holds.
/// </summary>
public class ReinforceEquipTests
{
	/// <summary>
	/// The tests compute prices, chances and material needs from these value tables instead of
	/// writing the numbers in, so the expectations follow the game's data.
	/// </summary>
	static GameInfoValue Giv { get { return Play.Db.gInfoValue; } }
	/// <summary>
	/// This parses with long.Parse, so it throws if the stored value is not a whole number that
	/// fits in a long. For example, U(0, 5) reads the gold as a number.
	/// </summary>
	static long U (int slot, int index) { return long.Parse (Play.UserData (slot, index)); }
	/// <summary>
	/// This writes straight into the userData dictionary and skips the game's own logic, so a test
	/// can put a player into a state without playing up to it. For example, Set(0, 0, 129) gives
	/// sword level 129. Any value goes through ToString, so a string too large for a long is stored
	/// as it is.
	/// </summary>
	static void Set (int slot, int index, object value) { Play.Db.DictionarySetData ("userData" + slot, index, value.ToString ()); }
	/// <summary>
	/// This is pressed between reinforces to close the result popup of the previous one.
	/// </summary>
	const string ClosePop = "click tap_sword_upgrade_result(Clone)/Button-close";

	// a new player past the first-user gift, with the given sword level and gold
	static int Begin (string name, int swordLv, long gold)
	{
		Play.NewGame (name);
		Play.Do ("click FirstUserReward2");
		// The sword level and gold are set after the gift is taken, so whatever the gift put at
		// userData0 indexes 0 and 5 is replaced.
		Set (0, 0, swordLv);
		Set (0, 5, gold);
		// This count is returned after setup, so a caller's final check counts only exceptions
		// raised by its own steps, not by NewGame or the gift.
		return Engine.ExceptionCount;
	}

	/// <summary>
	/// This turns each entry of the family array into its JSON object, so tests can read fields
	/// such as f_count, f_idx, f_use and f_level by key.
	/// </summary>
	static Boomlagoon.JSON.JSONObject[] Family () { var a = FamilyClass.json_sv_data_family; return Enumerable.Range (0, a.Length).Select (i => a [i].Obj).ToArray (); }
	/// <summary>
	/// The f_count of every entry is added up, so repeat draws of a member count too. For example,
	/// entries with counts 3 and 1 give 4.
	/// </summary>
	static int FamilyCount () { return Family ().Sum (o => int.Parse (o ["f_count"].Str)); }

	[Fact]
	public void ReinforceTakesThePriceAndRaisesTheSword ()
	{
		int ex = Begin ("rf1", 70, 1000000);
		// The price and the gold are read before the press, so the amount spent can be measured
		// afterwards.
		long price = Giv.SwordReinforcePrice (70), gold = U (0, 5);
		Random.InitState (1); // first roll 24.9 < the 52% chance at level 70: a success
		Play.Do ("click Main_Reinforce");
		Assert.Equal (71, U (0, 0));
		Assert.InRange (gold - U (0, 5), price - 1000, price); // less what the auto attack earned meanwhile
		Assert.Contains ("lab_swordLv: Lv71", GameHost.Show ());
		// The second reinforce uses the reinforce window's own button. Reseeding gives the same
		// first roll again, and reaching 72 shows that this roll also succeeds at level 71.
		Play.Do ("wait 0.5");
		Random.InitState (1);
		Play.Do ("click Reinforce_InReinforce");
		Assert.Equal (72, U (0, 0));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void ReinforceIsRefusedWithoutGoldWarnsFrom80AndAFailureDropsALevelUnlessAPotionProtects ()
	{
		// With only 10 gold, the press must change nothing: the level stays at 5 and no result
		// popup opens.
		int ex = Begin ("rf2", 5, 10);
		Play.Do ("click Main_Reinforce");
		Assert.Equal (5, U (0, 0));
		Assert.False (GameManager.obj_upgradeResultPop.activeSelf);
		// from level 80 without potions: warning 4, nothing spent until the player goes on
		Set (0, 0, 129);
		Set (0, 5, 1000000000000);
		Play.Do ("click Main_Reinforce");
		Assert.Contains ("notic_text: text 4", GameHost.Show ());
		// The check is >= rather than ==, because the auto attack may add gold while the warning
		// is open.
		Assert.True (U (0, 5) >= 1000000000000);
		Random.InitState (1); // first roll 24.9 >= the 11% chance at level 129: a failure
		// The go-on button inside the warning notice is what spends the gold and makes the roll. A
		// failure at 129 gives 128.
		Play.Do ("click MainReinforceWaringGoGo getObject=popup_notice(Clone)");
		Assert.Equal (128, U (0, 0));
		// with a potion, a failure keeps the level and uses the potions
		Play.Do (ClosePop);
		Set (0, 0, 129);
		Set (0, 3, 100);
		// This switches potion use on; the aids test reads that switch as userData0 index 11
		// becoming "1".
		Play.Do ("click Reinforce_InPotion");
		// This is the number of potions one reinforce uses, read after the switch.
		int potions = Giv.SwordReinforcePotionSton () [0];
		// The same seed gives the same failing roll, so only the potion explains why the level is
		// kept.
		Random.InitState (1);
		Play.Do ("click Main_Reinforce");
		Assert.Equal (129, U (0, 0));
		Assert.Equal (100 - potions, U (0, 3));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void TheMainScreenShowsTheNewSwordLevelAndPriceAfterAReinforce ()
	{
		int ex = Begin ("rf5", 1, 1000000);
		Play.Do ("click Main_Reinforce"); // level 1: a sure success
		string show = GameHost.Show ();
		// The label shows level 2 and the price for level 2, which proves the main screen was
		// refreshed after the reinforce.
		Assert.Contains ("label_SwordView 0: Lv2,", show);
		// The trailing newline anchors the price, so a longer number that starts with the same
		// digits cannot match.
		Assert.Contains ("label_SwordView 4: " + Giv.SwordReinforcePrice (2) + "\n", show);
		// past Lv130 (the last rating): each reinforce still ends, the next one goes on
		Set (0, 0, 131); Set (0, 5, 1000000000000); Set (0, 3, 1000);
		// The steps are: close the earlier result, switch potions on, reinforce, close, wait,
		// reinforce again.
		Play.Do (ClosePop, "click Reinforce_InPotion", "click Main_Reinforce", ClosePop, "wait 0.5", "click Main_Reinforce");
		// Two reinforces use the potion count twice. For example, a count of 5 leaves 1000 - 10 =
		// 990. This shows the second reinforce was not blocked.
		Assert.Equal (1000 - 2 * Giv.SwordReinforcePotionSton () [0], U (0, 3));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void PotionStoneAndHighStoneAidsRaiseTheChanceAndAreUsedUp ()
	{
		int ex = Begin ("rf3", 86, 1000000000000);
		// Index 3 gets 100 potions, index 4 gets 100 stones and index 26 gets 100 high stones;
		// userData21 index 1 is set to 3.
		Set (0, 3, 100); Set (0, 4, 100); Set (0, 26, 100); Set (21, 1, 3);
		// The base chance is read before any aid is switched on.
		float basePercent = Giv.SwordReinforcePercent ();
		Play.Do ("click Reinforce_InPotion", "click Reinforce_InDia");
		Assert.Equal ("1", Play.UserData (0, 11));
		Assert.Equal ("1", Play.UserData (0, 6));
		// The percent must rise by exactly the stone bonus, so the potion adds no percent by this
		// check.
		Assert.Equal (basePercent + Giv.SwordReinforceStonPercentUp ("ston"), Giv.SwordReinforcePercent ());
		Assert.Contains ("Sprite_potion_onOff_label: ON,", GameHost.Show ());
		// As the assertions below read them, use[0] is potions, use[1] is stones and use[2] is
		// high stones.
		int[] use = Giv.SwordReinforcePotionSton ();
		Play.Do ("click Main_Reinforce", ClosePop);
		Assert.Equal (100 - use [0], U (0, 3));
		Assert.Equal (100 - use [1], U (0, 4));
		Play.Do ("click Reinforce_InHigh1Ston");
		Assert.Equal ("2", Play.UserData (0, 6));
		// The amounts are read again after switching to the high stone, since the use may differ.
		use = Giv.SwordReinforcePotionSton ();
		long high = U (0, 26);
		Play.Do ("click Main_Reinforce", ClosePop);
		Assert.Equal (high - use [2], U (0, 26));
		Play.Do ("click CounsumeItemOnOff 1");
		Assert.Contains ("label_etc 10: ON", GameHost.Show ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AVideoGivesFivePotionsOrFiveStones ()
	{
		int ex = Begin ("rf4", 1, 0);
		// The wait lets the video reward arrive before the potion count is read.
		Play.Do ("click ADS_InReinforce 0", "wait 1");
		Assert.Equal (5, U (0, 3));
		Assert.Contains ("Label_result0: x5", GameHost.Show ());
		Assert.DoesNotContain ("Label_result0: x5", Play.Do ("click popup_ads_Reward_potion(Clone)", "show")); // its own button closes it
		// Index 1 pays into stones at userData0 index 4 instead of potions.
		Play.Do ("click ADS_InReinforce 1", "wait 1");
		Assert.Equal (5, U (0, 4));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void EquipmentPetAndClickDamageLevelUpForGoldAndNotWithout ()
	{
		int ex = Begin ("eq1", 120, 100000000000);
		Set (4, 0, 98);
		Play.Do ("click Main_EquipTapOpen", "click InvenroryEquip");
		// The price is read for part 0, whose level sits at userData4 index 0; the assertions show
		// that the EquipmentInfo_2 row raises it.
		long price = Giv.EquipmentLevelUpPrice (0), gold = U (0, 5);
		Play.Do ("click EquipmentInfo_2/equipBtn");
		Assert.Equal (99, U (4, 0));
		Assert.InRange (gold - U (0, 5), price - 1000, price);
		Assert.Contains ("label_equipment 0: Lv99, ", GameHost.Show ());
		// One press each on rows 0 and 1 raises the pet level at index 9 from 1 to 2 and the click
		// damage at index 2 from 0 to 1.
		Play.Do ("click EquipmentInfo_0/equipBtn", "click EquipmentInfo_1/equipBtn");
		Assert.Equal (2, U (0, 9));
		Assert.Equal (1, U (0, 2));
		Set (0, 5, 10); // the row still offers the level-up: the price is checked again
		Play.Do ("click EquipmentInfo_3/equipBtn");
		// The part at userData4 index 1 stays at 0 and the gold is not taken.
		Assert.Equal (0, U (4, 1));
		Assert.True (U (0, 5) >= 10);
		Set (0, 5, 100000000000); // the refused press leaves the button working
		Play.Do ("click EquipmentInfo_3/equipBtn");
		Assert.Equal (1, U (4, 1));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void StatBooksTakeStonesAndSkillEvolutionTakesDiamondsThenStones ()
	{
		int ex = Begin ("eq2", 50, 0);
		// Index 4 gets 10000 stones and index 44 gets 1000 diamonds.
		Set (0, 4, 10000); Set (0, 44, 1000);
		// The stat book on skill row 1 goes from level 1 to 2, and the stones drop by entry 1 of
		// equipSkill_price.
		Play.Do ("click Main_EquipTapOpen", "click InvenroryItem", "click EquipmentTapSkillInfo_1/equipBtn");
		Assert.Equal (2, U (4, 4));
		Assert.Equal (10000 - int.Parse (Giv.GetTxtFileData ("equipSkill_price") [1]), U (0, 4));
		// The object path is quoted because it contains a space.
		Play.Do ("click \"evo_kangTa 0/evo_btn\"");
		Assert.Equal (1, U (4, 8));
		// The diamond price of the first evolution is stored encoded, and the game's own decoder
		// reads it here, so the check follows whatever the table holds.
		Assert.Equal (1000 - int.Parse (GameDatabase.DecodeShakeString ("wATM")), U (0, 44));
		long stones = U (0, 4);
		// The second evolution of the same skill is paid in stones, so only a drop in stones is
		// checked.
		Play.Do ("click \"evo_kangTa 0/evo_btn\"");
		Assert.Equal (2, U (4, 8));
		Assert.True (U (0, 4) < stones);
		Set (0, 44, 0); // the first evolution of the other skill needs diamonds
		Play.Do ("click \"evo_grigi 0/evo_btn\"");
		Assert.Equal (0, U (4, 10));
		// With no diamonds the other skill's evolution stays at 0, and notice 140 is shown.
		Assert.Contains ("notic_text: text 140", GameHost.Show ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void ASkillAtLevel100ChoosesItsEvolutionOnItsPopup ()
	{
		int ex = Begin ("eq8", 90, 0); // the second skill comes at sword Lv55
		// Both skill levels, at userData4 indexes 4 and 6, are set to 100, the level at which a
		// skill chooses its evolution.
		Set (0, 4, 1000000); Set (4, 4, 100); Set (4, 6, 100);
		Play.Do ("click OptionAutoSkillChange"); // off: the evolutions no longer follow the monster (boss 1, others 2)
		// The evolve button on skill row 1 opens evolution popup 0.
		Play.Do ("click Main_EquipTapOpen", "click InvenroryItem", "click EquipmentTapSkillInfo_1/equipEvo_Up");
		Assert.True (GameManager.equipInit_skill.SkillEvo_POPUP [0].activeSelf);
		// Choosing evo2 writes "2" at userData0 index 29 and closes the popup.
		Play.Do ("click \"SkillEvo_POPUP 0/Button-evo2\"");
		Assert.Equal ("2", Play.UserData (0, 29));
		Assert.False (GameManager.equipInit_skill.SkillEvo_POPUP [0].activeSelf);
		// Skill row 2 opens popup 2, and choosing evo1 writes "1" at index 30.
		Play.Do ("click EquipmentTapSkillInfo_2/equipEvo_Up", "click \"SkillEvo_POPUP 2/Button-evo1\"");
		Assert.Equal ("1", Play.UserData (0, 30));
		Assert.False (GameManager.equipInit_skill.SkillEvo_POPUP [2].activeSelf);
		string shown = GameHost.Show (); // the rows now name their evolution books (tap_text 172, 175)
		Assert.Contains ("label_equipment 0: LV100, text 172", shown);
		Assert.Contains ("label_equipment 0: LV100, text 175", shown);
		Assert.Equal (ex, Engine.ExceptionCount); // the skill tables reach level plus evolution
	}

	[Fact]
	public void AllUpPaysTheEquipmentOnceAndThePetOnlyFromWhatIsLeft ()
	{
		int ex = Begin ("eq6", 3, 0);
		// For example, if swordUpPrice entries 1 to 3 were 10, 20 and 30, four parts would cost 4
		// * 60 = 240.
		long equip = 4 * Enumerable.Range (1, 3).Sum (lv => long.Parse (Giv.GetTxtFileData ("swordUpPrice") [lv])); // each part from 0 to the sword's 3
		Set (0, 5, equip + 100); // 100 left: less than the pet's or the click damage's next level
		string pet = Play.UserData (0, 9);
		// The short wait lets the all-up finish.
		Play.Do ("click Main_EquipTapOpen", "click InvenroryEquip", "click EquipmentAllUp", "wait 0.1");
		// The last part reaching level 3 shows that every equipment part was paid.
		Assert.Equal (3, U (4, 3));
		// The pet level is unchanged, because the 100 gold left does not cover its next level.
		Assert.Equal (pet, Play.UserData (0, 9));
		Assert.InRange (U (0, 5), 100, 1100); // plus what the auto attack earned meanwhile
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AStatBookRaisedOnTheFirstSkillTabVisitReachesTheServer ()
	{
		int ex = Begin ("eq7", 50, 0);
		Set (0, 4, 10000);
		// The popup is closed and the game waits after the stat book is raised; these are the
		// steps expected to send the change to the server.
		Play.Do ("click Main_EquipTapOpen", "click InvenroryItem", "click EquipmentTapSkillInfo_1/equipBtn", "click equipClose_popup", "wait 1");
		Assert.Equal (2, U (4, 4));
		Assert.Equal (ex, Engine.ExceptionCount);
		// the same player on a new device: the levels come from the server (its players' file, which the host keeps beside the saved game, goes along)
		string device = System.IO.Directory.CreateTempSubdirectory ("swordgame-tests-eq7").FullName;
		// Only the players' file is copied, not the saved game.
		System.IO.File.Copy (System.IO.Path.Combine (Application.persistentDataPath, "server-players.json"), System.IO.Path.Combine (device, "server-players.json"));
		// GAME_DATA_PATH points the restarted host at the new folder.
		System.Environment.SetEnvironmentVariable ("GAME_DATA_PATH", device);
		Play.Restart ();
		// With no local save in that folder, level 2 can only have come from the server file.
		Assert.Equal (2, U (4, 4));
	}

	[Fact]
	public void EverlastingStatsRiseForDecoOrPotionsAndNotWithout ()
	{
		int ex = Begin ("eq3", 50, 0);
		// With no deco and no potions, the first press leaves row 0 at level 0.
		Play.Do ("click Main_EquipTapOpen", "click InventoryEverlasting", "click btn_up 0");
		Assert.Equal (0, U (16, 0));
		Set (0, 28, 5000); Set (0, 3, 100);
		// The tabs are switched away and back before pressing. Row 0 is paid in deco at index 28
		// and row 5 in potions at index 3.
		Play.Do ("click InvenroryItem", "click InventoryEverlasting", "click btn_up 0", "click btn_up 5");
		Assert.Equal (1, U (16, 0));
		// The deco drops by entry 0 of everlasting_up_point, and the potions below drop by entry 0
		// of everlasting_up_point5.
		Assert.Equal (5000 - long.Parse (Giv.GetTxtFileData ("everlasting_up_point") [0]), U (0, 28));
		Assert.Equal (1, U (16, 5));
		Assert.Equal (100 - long.Parse (Giv.GetTxtFileData ("everlasting_up_point5") [0]), U (0, 3));
		Assert.Contains ("label_level 0: Lv1/", GameHost.Show ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void TheDungeonSwordRisesWithDayDungeonMaterialsAndDeco ()
	{
		int ex = Begin ("eq4", 50, 0);
		Set (0, 28, 5000);
		// With no materials the dungeon sword stays at level 1.
		Play.Do ("click Main_EquipTapOpen", "click InventoryEverlasting", "click btn_up 7", "click DgSwordLevelUpNoti");
		Assert.Contains ("notic_text: text 142", GameHost.Show ()); // no materials yet
		Assert.Equal (1, U (16, 7));
		// This closes the notice.
		Play.Do ("click DgSwordMateNo getObject=popup_notice(Clone)");
		var need = Giv.DgSwordUpMaterial [0];
		foreach (int i in need.Keys.Where (k => k < 25)) Giv.DayDungeonItemDrop (i, 100);
		Play.Do ("click InventoryEverlasting", "click btn_up 7", "click DgSwordLevelUpNoti");
		Assert.Equal (2, U (16, 7));
		Assert.Equal (5000 - need [100], U (0, 28));
		Assert.Contains ("label_swordLevel: LEVEL 2", GameHost.Show ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void FamilyDrawsForFreeStonesAndDiamondsThenAMemberLevelsUpAndIsPlaced ()
	{
		int ex = Begin ("eq5", 50, 100000000000);
		Set (0, 4, 10000); Set (0, 44, 1000);
		// One free draw brings the total member count to 4.
		Play.Do ("click Main_EquipTapOpen", "click InvenroryFamily", "click FamilyRaffle_Free", "wait 1");
		Assert.Equal (4, FamilyCount ());
		// Seed 1 makes the level 50 reinforce succeed, showing that the closed draw result no
		// longer blocks the screen.
		Random.InitState (1);
		Play.Do ("click raffle_close", "click Main_Reinforce"); // the result closes with its own button; the sword reinforces again
		Assert.Equal (51, U (0, 0));
		Play.Do (ClosePop);
		// The stone draw's price is entry 1 of Raffle1_prc.
		int stonePrice = FamilyClass.Raffle1_prc () [1];
		// The notice opens first, and FamilyRaffle1 inside it confirms the draw. Each paid draw
		// adds 4 members.
		Play.Do ("click FamilyRaffle_ps_Noti", "click FamilyRaffle1 getObject=popup_notice(Clone)", "wait 1");
		Assert.Equal (8, FamilyCount ());
		Assert.Equal (10000 - stonePrice, U (0, 4));
		// The diamond draw goes the same way: 4 more members and Raffle2_prc diamonds spent.
		Play.Do ("click FamilyRaffle_dia_Noti", "click FamilyRaffle2 getObject=popup_notice(Clone)", "wait 1");
		Assert.Equal (12, FamilyCount ());
		Assert.Equal (1000 - FamilyClass.Raffle2_prc (), U (0, 44));
		long gold = U (0, 5);
		// Row 0's gold button raises its member to level 2 and takes gold.
		Play.Do ("click EquipmentTap_aFamilyInfo_0/b_moneyUpBtn");
		Assert.Contains (GameHost.Show ().Split ('\n'), l => l.StartsWith ("label_f_lv_name: Lv2,"));
		Assert.True (U (0, 5) < gold);
		// Every member is put at level 99 straight in the data, so two presses can cross level
		// 100.
		foreach (var o in Family ()) o ["f_level"] = "99";
		// This gold does not fit in a long, so U(0, 5) would throw from here on; the test reads no
		// gold after this point.
		Set (0, 5, "1000000000000000000000000");
		Play.Do ("click EquipmentTap_aFamilyInfo_0/b_moneyUpBtn", "click EquipmentTap_aFamilyInfo_0/b_moneyUpBtn"); // level 100 stops a held press, not the next one
		// Lv101 proves the second press went through.
		Assert.Contains (GameHost.Show ().Split ('\n'), l => l.StartsWith ("label_f_lv_name: Lv101,"));
		Play.Do ("click EquipmentTap_aFamilyInfo_0/b_FieldSetGet", "wait 1"); // the row's place button
		// Exactly one member is marked in use after the row's place button.
		Assert.Single (Family (), o => o ["f_use"].Str == "1");
		Assert.StartsWith ("no tag or active object", Play.Do ("click b_f_field_setting")); // the detail starts closed
		Play.Do ("click EquipmentTap_aFamilyInfo_0/b_Detail", "click b_f_field_setting", "wait 1"); // the row's detail, its own button takes the member back
		Assert.DoesNotContain (Family (), o => o ["f_use"].Str == "1");
		Play.Do ("click detail_close");
		// The detail popup has left the popup list.
		Assert.DoesNotContain ("familyDetail", GameManager.popupLIST.Select (p => p.name));
		Set (0, 44, 0); // no diamonds: refused
		Play.Do ("click FamilyRaffle2", "wait 1");
		// The refused diamond draw leaves the count at 12.
		Assert.Equal (12, FamilyCount ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AFamilyDrawClosesItsNoticeAndChargesOnceAndMemberZeroPlacedAloneCounts ()
	{
		int ex = Begin ("eq8", 90, 0); // the second skill comes at sword Lv55
		Set (0, 4, 10000);
		Play.Do ("click Main_EquipTapOpen", "click InvenroryFamily");
		// The stone price is read once, and every draw is counted.
		int price = FamilyClass.Raffle1_prc () [1], draws = 0;
		// The loop draws until a member with f_idx 0 exists, at most 20 times. If none comes,
		// FindIndex gives -1, no button matches, and First throws there.
		while (draws < 20 && !Family ().Any (o => o ["f_idx"].Str == "0")) {
			Play.Do ("click FamilyRaffle_ps_Noti", "click FamilyRaffle1 getObject=popup_notice(Clone)", "wait 1");
			draws++;
			// After each draw no notice remains open.
			Assert.DoesNotContain ("notic_text:", GameHost.Show ());
		}
		// Each draw is charged once. For example, 3 draws at a price of 100 leave 9700.
		Assert.Equal (10000 - draws * price, U (0, 4));
		int zero = System.Array.FindIndex (Family (), o => o ["f_idx"].Str == "0");
		// The active place button whose etcNumber equals member 0's array index is found, and its
		// parent row is used. The row's name is not known from the member index.
		GameObject row = Engine.AllObjects ().First (g => g.name == "b_FieldSetGet" && g.activeInHierarchy && g.GetComponent<ButtonMng> ().etcNumber == zero).transform.parent.gameObject;
		Play.Do ("click " + row.name + "/b_FieldSetGet", "wait 1"); // member 0's row
		// Placing member 0 alone gives a nonzero total damage.
		Assert.Contains (GameHost.Show ().Split ('\n'), l => l.StartsWith ("label_allDamage: ") && l != "label_allDamage: 0");
		Assert.Equal (ex, Engine.ExceptionCount);
	}
}
