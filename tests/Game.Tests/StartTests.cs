using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Returns the whole line, or null when absent. Matching "name: " keeps "label_SwordView 7"
	/// from matching "label_SwordView 70".
	/// </summary>
	static string Label (string shown, string name)
	{
		return shown.Split ('\n').FirstOrDefault (l => l.StartsWith (name + ": "));
	}

	[Fact]
	public void ANewPlayerSignsUpAndTheGameSceneStarts ()
	{
		Play.NewGame ("start");
		Assert.Equal ("Game", SceneManager.GetActiveScene ().name);
		Assert.Null (Engine.LastException);
		string shown = GameHost.Show ();
		// The trailing newline makes this match the whole nickname, not a prefix of it.
		Assert.Contains ("label_khc_name: " + System.Environment.GetEnvironmentVariable ("GAME_PLAYER_NICK") + "\n", shown); // the host typed it into the sign-up form
		Assert.Equal ("label_SwordView 0: Lv1,1강 검", Label (shown, "label_SwordView 0")); // the sword
		Assert.NotNull (Label (shown, "label_SwordView 7")); // gold
		Assert.Equal ("label_MonsterName: 슬라임 1", Label (shown, "label_MonsterName"));
		Assert.NotNull (Label (shown, "label_MonsterHp"));
	}

	[Fact]
	public void AQuitRunIsKeptAndASecondStartIsTheSamePlayer ()
	{
		Play.NewGame ("again");
		Assert.True (GameHost.server.SendMail (System.Environment.GetEnvironmentVariable ("GAME_PLAYER_ID"), "cost_1_4", "1")); // armor 5
		// 100 diamonds. After the restart 90 remain, so the speed buy cost 10.
		Play.Db.DictionarySetData ("userData0", 44, "100");
		Play.Do ("click FirstUserReward1", "send GameManager ItemAttackSpdUp", "send GameManager DiamondUseItemBuy magic1hour", "click Button-ok", "wait 2",
			"click MailTapOpen", "wait 1", "click MailGetRewardPopUp 0 etcNumber2=1", "click Button-ok", "wait 600", "quit");
		string potions = Play.UserData (0, 3);
		// Restored right after the restart, so later tests sign up on their own again.
		System.Environment.SetEnvironmentVariable ("GAME_AUTO_SIGNUP", "0"); // a second sign-up would stop on its form
		Play.Restart ();
		System.Environment.SetEnvironmentVariable ("GAME_AUTO_SIGNUP", "1");
		Assert.Equal ("Game", SceneManager.GetActiveScene ().name);
		Assert.Equal (1, Play.Db.gInfoValue.GetQuestCount (2)); // the potion spent on the speed-up: a count only the game's own save keeps
		Assert.Equal ("90", Play.UserData (0, 44));
		Assert.Equal (potions, Play.UserData (0, 3));
		Assert.True (Play.Db.gInfoValue.MagicFinger);
		// An hour-long buy with 600 seconds waited leaves about 50 minutes, shown as 00:49:5x.
		Assert.Contains ("delayTime: 00:49:5", GameHost.Show ()); // the server's clock goes on from the last run's
		Assert.NotNull (CostumeData.ChoData (2, 5));
		Assert.Equal (0, Engine.ExceptionCount);
	}

	[Fact]
	public void QuitUploadsWhatTheGameHadNotSent ()
	{
		Play.NewGame ("quitgold");
		for (int i = 0; i < 100; i++) Play.Do ("send GameManager ScreenAttack");
		Play.Do ("quit"); // at once: no autosave has run
		long gold = long.Parse (Play.UserData (0, 5));
		Play.Restart (); // the login takes the server's copy (and the battle goes on)
		// At least the quit run's gold, since the battle goes on after login.
		Assert.True (long.Parse (Play.UserData (0, 5)) >= gold);
	}

	[Fact]
	public void ATakenNicknameIsRefusedAsTaken ()
	{
		Play.NewGame ("taken");
		// Only the id changes. The nickname variable stays the one already signed up.
		System.Environment.SetEnvironmentVariable ("GAME_PLAYER_ID", "taken" + System.Guid.NewGuid ().ToString ("N").Substring (0, 8)); // a new player, the same nickname
		Play.Restart ();
		Assert.Equal ("Intro", SceneManager.GetActiveScene ().name);
		Assert.Contains ("Label_text: " + Play.Db.IntroTextLoad (17), GameHost.Show ());
	}

	[Fact]
	public void TheIdleGameRunsAMinuteWithoutAnException ()
	{
		Play.NewGame ("idle");
		string gold = Label (GameHost.Show (), "label_SwordView 7");
		Play.Do ("wait 60");
		string shown = GameHost.Show ();
		Assert.Equal (0, Engine.ExceptionCount);
		Assert.NotEqual (gold, Label (shown, "label_SwordView 7")); // the auto attack kills monsters for gold
		Assert.NotEqual ("label_MonsterName: 슬라임 1", Label (shown, "label_MonsterName"));
	}

	[Fact]
	public void TheHostNamesObjectsWithASpaceAndSendsOnlyWhatTheSceneWires ()
	{
		Play.NewGame ("host");
		Play.Db.DictionarySetData ("userData0", 0, "10"); Play.Db.DictionarySetData ("userData4", 4, "100"); Play.Db.DictionarySetData ("userData0", 29, "1"); // sword Lv10: the first skill at Lv100, its evolution chosen
		Play.Do ("click Main_EquipTapOpen", "click InvenroryItem", "click EquipmentTapSkillInfo_1/equipEvo_change");
		// Quotes keep a name with a space as one argument.
		Assert.Equal ("", Play.Do ("click \"SkillEvo_POPUP 0\"")); // the evolution popup is open
		Play.Do ("click TapCloseButton \"getObject=SkillEvo_POPUP 0\"");
		Assert.Equal ("no tag or active object SkillEvo_POPUP 0", Play.Do ("click \"SkillEvo_POPUP 0\""));
		string dia = Play.UserData (0, 44);
		// The host refuses, and the diamonds checked below stay unchanged.
		Assert.Equal ("send: FirstDiamond200 is not wired by the scene", Play.Do ("send GameManager FirstDiamond200"));
		Assert.Equal ("click: ButtonTag.InAppSuccRewardClose 0 is only on the game's own button; press that one where the game shows it", Play.Do ("click InAppSuccRewardClose 0"));
		Assert.Equal (dia, Play.UserData (0, 44));
		Play.Do ("click ADS 9", "click Button-ok getObject=popup_notice(Clone)"); // an object's GameObject field by an active object's name
		Assert.DoesNotContain (GameManager.OBJ_Notic, GameManager.popupLIST);
	}
}
