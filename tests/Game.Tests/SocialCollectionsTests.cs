// Jobs N1-N3, O1-O2, P1-P2 (Google Play, ranking, sharing; options, help, story; sign-up, save, log-out) and Q1-Q3, R1-R3 (collections, timers).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives social, option, collection and timer features through the host. Several change
/// PlayerPrefs or environment variables and restart, and they read what the host recorded in
/// Social.Reported, GLink.Calls and Application.LastOpenedURL.
/// </summary>
public class SocialCollectionsTests
{
	/// <summary>
	/// This is a shorthand for Engine.ExceptionCount; most tests compare it at the start and at the
	/// end.
	/// </summary>
	static int Errors { get { return Engine.ExceptionCount; } }

	// a tap on a button inside a list row or popup (names repeat from row to row)
	static void Tap (string parent, string child)
	{
		// The first active object with the parent's name is taken. First throws if none is active.
		GameObject p = Engine.AllObjects ().First (g => g.name == parent && g.activeInHierarchy);
		// The search includes the parent itself, and SendMessage calls OnClick on every script of
		// the first match.
		p.GetComponentsInChildren<Transform> ().First (t => t.name == child).SendMessage ("OnClick");
		// One second of play lets what the click started finish.
		Engine.Run (1f);
	}

	[Fact]
	public void IllustrationBookListsOwnedCardAndPaysItsRewardOnce ()
	{
		Play.NewGame ("illust");
		int e = Errors;
		Play.Do ("click FirstUserReward1", "send GameManager ItemAttackSpdUp", "wait 1"); // the first speed-up (its button, a potion from the first-day gift) gives card 2
		// userData5 index 1 at "1" marks card 2 as owned.
		Assert.Equal ("1", Play.UserData (5, 1));
		Play.Do ("click OptionTapCard", "wait 1");
		Assert.Contains ("label_illustCnt: 보유:1/1)", GameHost.Show ());
		// The relic count at userData0 index 1 is the baseline for the reward.
		long relic = long.Parse (Play.UserData (0, 1));
		Tap ("IllustrationInfo_0", "ill_Btn"); // the first row's reward button
		// The first tap pays 20 and marks the card at userData15 index 1.
		Assert.Equal (relic + 20, long.Parse (Play.UserData (0, 1)));
		Assert.Equal ("1", Play.UserData (15, 1));
		// A second tap must pay nothing more.
		Tap ("IllustrationInfo_0", "ill_Btn");
		Assert.Equal (relic + 20, long.Parse (Play.UserData (0, 1)));
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void OptionsChangeTheirKeptSettings ()
	{
		Play.NewGame ("options");
		int e = Errors;
		Play.Do ("click Main_OptionTapOpen", "wait 1");
		// The values are taken before toggling, since the checks only ask that they changed.
		int sound = PlayerPrefs.GetInt ("option_sound"), skill = GameDatabase.GetInstance ().gInfoValue.Option_AutoSkill;
		Play.Do ("click OptionTapSound", "click OptionAutoSkill", "click OptionDamageText", "click BurnIn", "click FiverOnOff", "wait 1");
		Assert.NotEqual (sound, PlayerPrefs.GetInt ("option_sound"));
		Assert.NotEqual (skill, GameDatabase.GetInstance ().gInfoValue.Option_AutoSkill);
		Assert.Equal (1, EncryptedPlayerPrefs.GetInt ("DamateTxt_Auto_On_Off"));
		Assert.Contains ("lab_burnIn: OFF", GameHost.Show ());
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void GooglePlayLeaderboardsAndAchievementsReportThroughSocial ()
	{
		Play.NewGame ("gpgs");
		int e = Errors;
		Play.Do ("click GPGPAch", "click GPGSRank", "wait 2");
		Assert.Contains ("ShowAchievementsUI", Social.Reported);
		Assert.Contains ("ShowLeaderboardUI", Social.Reported);
		// At least one reported entry is a score.
		Assert.Contains (Social.Reported, r => r.StartsWith ("score "));
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void OfflineGoldIsOfferedAfterAnAbsenceAndPaid ()
	{
		Play.NewGame ("offline");
		Play.Do ("click LogOut", "wait 3"); // quits: the game keeps the time it left
		Assert.True (Engine.QuitRequested);
		// The leave time is kept as a string.
		long left = long.Parse (EncryptedPlayerPrefs.GetString ("LongTimeReward"));
		EncryptedPlayerPrefs.SetString ("LongTimeReward", (left - 3 * 3600).ToString ()); // back three hours later: the same span on the device's clock
		Play.Restart ();
		// The count is taken after the restart, so only the reward steps count.
		int e = Errors;
		Assert.Contains ("Label_long_time_reward1", GameHost.Show ());
		string gold = Play.UserData (0, 5);
		Play.Do ("click popup_longtimereward(Clone)", "wait 1"); // the popup's own button
		Assert.NotEqual (gold, Play.UserData (0, 5));
		// The stored leave time is cleared once the gold is paid.
		Assert.Equal ("", EncryptedPlayerPrefs.GetString ("LongTimeReward"));
		Assert.Equal (e, Errors);
	}

	// the time gift box's countdown in seconds
	static int Left ()
	{
		// If the label does not match, for example while it shows GET, the groups are empty and
		// int.Parse throws.
		var m = System.Text.RegularExpressions.Regex.Match (GameHost.Show (), @"lab_time: (\d+):(\d+):(\d+)");
		// For example, "0:59:50" gives 0 * 3600 + 59 * 60 + 50 = 3590.
		return int.Parse (m.Groups [1].Value) * 3600 + int.Parse (m.Groups [2].Value) * 60 + int.Parse (m.Groups [3].Value);
	}

	[Fact]
	public void TimeGiftBoxPaysWhenItsTimeHasComeAndNotBefore ()
	{
		Play.NewGame ("thankbox");
		int e = Errors;
		string box = "object_ThankBox(Clone)";
		int due = NetworkManager.Instance.mi_time_gift_time;
		Play.Do ("click " + box, "wait 2"); // before its time: the server keeps it
		// The due time is unchanged, showing the early click was refused.
		Assert.Equal (due, NetworkManager.Instance.mi_time_gift_time);
		int left = Left ();
		// Ten minutes pass in 0.1 second steps.
		Engine.Run (600f, 0.1f);
		// The window allows one second either side for the label's tick.
		Assert.InRange (Left (), left - 601, left - 599); // it counts down with the server's clock
		// The game runs two seconds past zero, so the box reaches GET.
		Engine.Run (Left () + 2, 1f);
		Assert.Contains ("lab_time: GET", GameHost.Show ());
		Play.Do ("click " + box, "wait 2");
		Assert.InRange (Left (), 3590, 3600); // the next in about an hour
		Play.Do ("click MailTapOpen", "wait 2");
		Assert.True (NetworkManager.Instance.mi_time_gift_time > due); // the next gift is set
		Assert.Contains ("time gift", GameHost.Show ());
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void CafeRewardIsPaidOnlyTheFirstTime ()
	{
		Play.NewGame ("cafe");
		int e = Errors;
		// The SDK call count is taken so that only this test's calls are compared.
		int potions = int.Parse (Play.UserData (0, 3)), calls = GLink.Calls.Count;
		Play.Do ("click CafePotion", "wait 1");
		Assert.Contains ("x200", GameHost.Show ());
		// userData0 index 24 marks the cafe reward as taken.
		Assert.Equal ("1", Play.UserData (0, 24));
		Assert.Equal (potions + 200, int.Parse (Play.UserData (0, 3)));
		Play.Do ("click CafePotion", "wait 1");
		Assert.Equal (potions + 200, int.Parse (Play.UserData (0, 3)));
		Assert.Equal (new[] { "executeProfile", "executeHome" }, GLink.Calls.Skip (calls)); // the cafe opens through its SDK (the device's API level), not its URL
		Assert.Null (Application.LastOpenedURL);
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void TodayShareOpensTheDiamondBoxOnceADay ()
	{
		Play.NewGame ("share");
		int e = Errors;
		int dia = int.Parse (Play.UserData (0, 44));
		string box = "popup_diabox_choice(Clone)";
		Play.Do ("click ToDayRewardShare", "wait 2", "click " + box, "wait 1", "click " + box, "wait 1"); // open the box, then close it
		// The share opens the store link.
		Assert.Equal (GPGSMng.storeUrl, Application.LastOpenedURL);
		Assert.True (int.Parse (Play.UserData (0, 44)) > dia);
		dia = int.Parse (Play.UserData (0, 44));
		Play.Do ("click ToDayRewardShare", "wait 2");
		// On the second share the box does not appear, and no diamonds are added.
		Assert.Equal ("no tag or active object " + box, Play.Do ("click " + box));
		Assert.Equal (dia, int.Parse (Play.UserData (0, 44)));
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void HelpTalkListAndTutorialOpen ()
	{
		Play.NewGame ("talk");
		int e = Errors;
		Play.Do ("click OptionTaphelp", "wait 1");
		Assert.True (Engine.AllObjects ().Any (g => g.name == "popup_help(Clone)" && g.activeInHierarchy));
		Play.Do ("click HelpTapClose", "click OptionTapTalk", "wait 1");
		Assert.Contains ("label_talk: 1.힘내자!", GameHost.Show ());
		Play.Do ("click OptionTutorial", "wait 1");
		// The tutorial popup must also carry its Tutorial script.
		Assert.True (Engine.AllObjects ().Any (g => g.name == "popup_tutorial(Clone)" && g.activeInHierarchy && g.GetComponent<Tutorial> () != null));
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void WeekBlessingBoughtAndPaidSpeedsTheGameUp ()
	{
		Play.NewGame ("week");
		int e = Errors;
		Play.Do ("click InAppExpendablesBuy 10 etcString=com.mobs.sword_weekblessing", "wait 2", "click Button-ok");
		Assert.False (NetworkManager.Instance.m_week_Speed20Item); // unpaid
		Prime31.GoogleIAB.PayNextPurchase ();
		Play.Do ("click InAppExpendablesBuy 10 etcString=com.mobs.sword_weekblessing", "wait 3");
		Assert.True (NetworkManager.Instance.m_week_Speed20Item);
		Assert.Equal (1.2f, Time.timeScale);
		// 6 * 86400 is 518400 seconds, so the blessing ends more than six days on.
		Assert.True (NetworkManager.Instance.m_weekSpeed20_LastDayTime > 6 * 86400);
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void ABossKillWinsACollectionPiece ()
	{
		Play.NewGame ("bosspiece");
		Play.Do ("click FirstUserReward1", "wait 1");
		int e = Errors;
		GameManager gm = GameManager.gm;
		for (int i = 0; i < 300 && MonsterClass.jry_mnsBosClc.Length == 0; i++) { // plays on, closing what pops up
			Play.Do ("wait 1", "click popup_illustration_GetTap(Clone)");
			// The loop walks a copy, so POPUP_CLOSE can change popupLIST without disturbing it.
			foreach (GameObject p in GameManager.popupLIST.ToArray ()) if (p != gm.ETC_GAMEOBJECT [4]) gm.POPUP_CLOSE (p); // the boss-won popup closes on its own timer
		}
		Assert.Equal ("1", MonsterClass.jry_mnsBosClc [0].Obj ["map_num0"].Str); // the first map's first boss
		Play.Do ("click BossCollectionOpen", "wait 1");
		Assert.Contains ("nowHaveStars: text 473 1 ", GameHost.Show ());
		// One active row is shown for each boss in the collection.
		Assert.Equal (MonsterClass.BossCollectionCount (), Engine.AllObjects ().Count (g => g.name.StartsWith ("BossCollectionInfo_") && g.activeInHierarchy));
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void ATooShortNicknameIsRefusedWithANoticeThatClosesAndAGoodOneSignsUp ()
	{
		Play.NewGame ("nick");
		Environment.SetEnvironmentVariable ("GAME_PLAYER_ID", "nick" + Guid.NewGuid ().ToString ("N").Substring (0, 8)); // a new player on this device
		// A one-letter nickname is too short.
		Environment.SetEnvironmentVariable ("GAME_PLAYER_NICK", "A");
		Play.Restart ();
		// The refused sign-up keeps the player on the Intro scene.
		Assert.Equal ("Intro", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		Assert.Contains (GameDatabase.GetInstance ().IntroTextLoad (20), GameHost.Show ());
		Assert.Contains ("2~8", GameDatabase.GetInstance ().IntroTextLoad (20)); // one text for too short and too long
		Play.Do ("click Button_ok"); // the notice closes, the form takes a good nickname
		Assert.DoesNotContain (GameDatabase.GetInstance ().IntroTextLoad (20), GameHost.Show ());
		// "Nick" plus 4 hex characters is 8 characters, the top of the 2 to 8 range.
		Play.Do ("type label_signUserNick Nick" + Guid.NewGuid ().ToString ("N").Substring (0, 4), "click btn_signUp", "wait 3");
		Assert.Contains ("label_combo: 1", GameHost.Show ()); // signed up: the day's attendance book
	}

	[Fact]
	public void ManualSaveAutosaveAndLogOutQuits ()
	{
		Play.NewGame ("save");
		int e = Errors;
		// The save is blanked first, so finding userData0 proves a new write.
		EncryptedPlayerPrefs.SetString ("userAllData", "");
		Play.Do ("click OptionTapSave", "wait 3");
		Assert.Contains ("\"userData0\"", EncryptedPlayerPrefs.GetString ("userAllData"));
		EncryptedPlayerPrefs.SetString ("userAllData", "");
		Engine.Run (61f, 1f); // the minute's autosave
		Assert.Contains ("\"userData0\"", EncryptedPlayerPrefs.GetString ("userAllData"));
		Play.Do ("click LogOut", "wait 3");
		Assert.True (Engine.QuitRequested);
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void RankingListsThePlayerByMeters ()
	{
		Play.NewGame ("rank");
		int e = Errors;
		// The command list is: switch the fever option, attack 60 times, wait, open the ranking,
		// wait.
		Play.Do (new[] { "click FiverOnOff" }.Concat (Enumerable.Repeat ("send GameManager ScreenAttack", 60)).Concat (new[] { "wait 2", "click TotalRankOpen", "wait 3" }).ToArray ());
		string shown = GameHost.Show ();
		// The player's rank must begin with a digit from 1 to 9.
		Assert.Matches ("label_my_rank: [1-9]", shown);
		Assert.Contains ("label_my_meter: " + RankTotalClass.MyRankMeter + "m", shown);
		Assert.True (RankTotalClass.MyRankMeter > 0);
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void PlayerSheetShowsTheComputedDamageDpsAndCostumeAbilities ()
	{
		Play.NewGame ("sheet");
		int e = Errors;
		// The damage per second label is not shown before the sheet opens.
		Assert.DoesNotContain ("dpsLabel_0", GameHost.Show ());
		string shown = Play.Do ("click Main_PlayerDetaiLTapOpen", "wait 1", "show"); // one sub-sheet a tab: the player's own first
		Assert.Contains ("label_playerAll_info 0:", shown);
		Assert.DoesNotContain ("dpsLabel_0", shown);
		// The tab argument is quoted because it holds a space.
		shown = Play.Do ("send object_playerDetailInfo TapSelfTrue \"dTap 2\"", "show");
		Assert.Contains ("dpsLabel_0: " + AttackDps.Dps0_AllAttackDamage (), shown);
		Assert.DoesNotContain ("label_playerAll_info 0:", shown);
		Assert.Contains ("damage_view1:", Play.Do ("send object_playerDetailInfo TapSelfTrue \"dTap 1\"", "show"));
		shown = Play.Do ("send object_playerDetailInfo TapSelfTrue \"dTap 3\"", "show");
		Assert.Contains ("cost_ReinAbilityHp:", shown);
		Assert.Matches ("cost_ReinAbilityDg: .*0%", shown);
		// Switching to tab 3 hides tab 1's damage view.
		Assert.DoesNotContain ("damage_view1:", shown);
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void DamageTextTurnsOffAndOnAgain ()
	{
		Play.NewGame ("damagetext");
		int e = Errors;
		Play.Do ("click Main_OptionTapOpen", "click OptionDamageText", "click OptionDamageText", "send GameManager ScreenAttack", "wait 0.1"); // auto, then off
		Assert.Contains ("lab_damageText: OFF", GameHost.Show ());
		// With the text off, an attack makes no damage label.
		Assert.DoesNotContain ("damage_tween_label", GameHost.Show ());
		Play.Do ("click OptionDamageText", "send GameManager ScreenAttack", "wait 0.1");
		// Switched on again, an attack shows a damage label.
		Assert.Contains ("damage_tween_label 0: ", GameHost.Show ());
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void FriendShareRewardsTheFirstShareAndTheSecondTapSharesTheLinkAgain ()
	{
		Play.NewGame ("friendshare");
		int e = Errors;
		int potions = int.Parse (Play.UserData (0, 3));
		Play.Do ("click FriendPotion");
		System.Threading.Thread.Sleep (5100); // back from the share app: the game counts the device's clock
		Play.Do ("wait 1");
		Assert.Equal (potions + 200, int.Parse (Play.UserData (0, 3)));
		// The recorded URL is cleared, so a match below comes from the second tap.
		Application.OpenURL (null);
		Play.Do ("click FriendPotion", "wait 1");
		Assert.Equal (GPGSMng.storeUrl, Application.LastOpenedURL);
		// The second share pays nothing.
		Assert.Equal (potions + 200, int.Parse (Play.UserData (0, 3)));
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void ACardAtItsCapDoesNotPopUpAgainAfterARebirth ()
	{
		Play.NewGame ("illustcap");
		int e = Errors;
		// The card reference is taken before the first card appears.
		GameObject card = GameManager.gm.illsu_tap.gameObject;
		Play.Do ("click FirstUserReward1", "send GameManager ItemAttackSpdUp", "wait 1"); // the first speed-up gives card 2 (one at most)
		Assert.True (card.activeInHierarchy);
		Play.Db.DictionarySetData ("userData0", 0, "20"); // rebirth needs sword Lv 30 - 10
		// These steps close the card and confirm both the recovery and the rebirth notices.
		Play.Do ("click popup_illustration_GetTap(Clone)", "click RecoveryConfirmPopUp", "wait 1", "click JuvenComnfirmNoti");
		for (int t = 0; t < 3 && Play.UserData (0, 22) == "0"; t++) { // refused while the field moves to the next map
			// Each try waits up to 10 seconds, 100 steps of 0.1, for the map move and the pause to
			// end.
			for (int w = 0; w < 100 && (GameManager.gm.MapMove || GameManager.gm.updateActionPause); w++) Play.Do ("wait 0.1");
			Play.Do ("click JuvenComnfirm", "wait 3");
		}
		Play.Do ("click popup_illustration_GetTap(Clone)", "send GameManager ItemAttackSpdUp", "wait 1"); // the rebirth's own card, then card 2 again
		// userData0 index 22 at "1" shows the rebirth went through.
		Assert.Equal ("1", Play.UserData (0, 22));
		// Card 2, already at its cap, does not pop up again.
		Assert.False (card.activeInHierarchy);
		Assert.Equal ("1", Play.UserData (5, 1));
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void TabUnlockNoticeShowsTheTabItNames ()
	{
		Play.NewGame ("unlocktab");
		int e = Errors;
		Play.Do ("click FirstUserReward1", "wait 1");
		for (int i = 0; i < 60 && NetworkManager.Instance.mi_meter < 10; i++) // the first unlock is at 10 m
			Play.Do ("send GameManager ScreenAttack", "send GameManager ScreenAttack", "send GameManager ScreenAttack", "wait 0.5");
		Play.Do ("wait 1");
		Assert.Equal ("", Play.Do ("click tap0")); // shown, and only that one
		Assert.Equal ("no tag or active object tap1", Play.Do ("click tap1"));
		Assert.Equal ("no tag or active object tap0", Play.Do ("click popup_unlock_info(Clone)/Button-close", "click tap0")); // closed with its own button
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void TheTutorialTurnsItsPagesToTheEndAndCloses ()
	{
		Play.NewGame ("tutorial");
		int e = Errors;
		Play.Do ("click Main_OptionTapOpen", "wait 1", "click popup_option(Clone)/Button-tutorial", "wait 1");
		Assert.DoesNotContain (GameManager.popupLIST, p => p.name == "popup_option(Clone)"); // the options close as the tutorial opens
		// Four presses turn the tutorial from page 1 to page 5.
		for (int page = 1; page < 5; page++)
			Assert.Equal ("", Play.Do ("send popup_tutorial(Clone) NExt"));
		Assert.Equal ("", Play.Do ("send popup_tutorial(Clone) NExt", "wait 1")); // the last page's button closes it
		// The popup no longer exists after it closes.
		Assert.Equal ("no object popup_tutorial(Clone)", Play.Do ("send popup_tutorial(Clone) NExt"));
		Assert.Equal (e, Errors);
	}

	[Fact]
	public void AStoryPlaysToItsLastPageAndCloses ()
	{
		Play.NewGame ("story");
		PlayerPrefs.SetInt ("myHighMeter", 1000); // a player who has been to 1000 m has seen its stories
		Play.Restart ();
		int e = Errors;
		// Story 200 is chosen from the meter story list.
		Play.Do ("click MeterStoryOpen", "wait 1", "click StotyChoiceView 200", "wait 1");
		// Six taps reach page 6, and the seventh closes the story.
		for (int page = 1; page < 7; page++)
			Play.Do ("click popup_story_toon(Clone)");
		Assert.Contains ("label_story: 이야기 1-6", GameHost.Show ());
		Assert.Equal ("", Play.Do ("click popup_story_toon(Clone)"));
		Assert.Equal ("no tag or active object popup_story_toon(Clone)", Play.Do ("click popup_story_toon(Clone)"));
		Assert.Equal (e, Errors);
	}
}
