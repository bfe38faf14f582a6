// A. Field battle: tap, auto attack and pets, skills, kill and next monster, boss, reward box, field treasure, fever.
using System;
using System.Linq;
using ScottGarland;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static GameManager Gm { get { return GameManager.gm; } }
	/// <summary>
	/// This is read anew on each use, because now_MonsterObjMng is replaced on each kill.
	/// </summary>
	static BigInteger Hp { get { return Gm.now_MonsterObjMng.enemy_hp; } }

	// a new player on the field, the first-day gift taken
	static int Start (string name)
	{
		Play.NewGame (name);
		// Seeded after NewGame, so the random rolls that follow (drops, boxes, fever) repeat from
		// run to run.
		UnityEngine.Random.InitState (7);
		Play.Do ("click FirstUserReward1", "wait 1");
		// The count before play. Most tests end by checking it is unchanged, that is, no engine
		// exception was raised while they played.
		return Engine.ExceptionCount;
	}

	/// <summary>
	/// A popup counts as open only while it is in popupLIST.
	/// </summary>
	static bool Open (GameObject popup) { return GameManager.popupLIST.Contains (popup); }

	// what the player taps to get back to the field: a card's close, the reward box's plain reward, each other popup's own button (the boss popups and the treasure's close on their own timer)
	static void CloseAll (bool boss = true)
	{
		Play.Do ("click popup_illustration_GetTap(Clone)"); // the card's own button
		// This is skipped when boss is false, so a test can still find the reward box open.
		if (boss && Open (GameManager.bosskill_reward.gameObject)) Play.Do ("click Reward_Defalt");
		// ToArray is needed because each click closes a popup and changes popupLIST while it is
		// walked.
		foreach (GameObject p in GameManager.popupLIST.ToArray ())
			if (p == GameManager.obj_upgradeResultPop) Play.Do ("click tap_sword_upgrade_result(Clone)/Button-close");
			else if (p == GameManager.OBJ_Notic) Play.Do ("click Button-ok");
			else if (p != Gm.ETC_GAMEOBJECT [4] && p != Gm.ETC_GAMEOBJECT [5] && p != Gm.treasure_popup1 [0] && p.name.EndsWith ("(Clone)")) Play.Do ("click TapCloseButton getObject=" + p.name);
	}

	// plays on (closing what pops up) until cond holds, at most the given game seconds
	static bool PlayUntil (Func<bool> cond, int seconds, bool boss = true)
	{
		// cond is checked before each second, so a cond that already holds costs no time. The
		// result is false if the seconds run out.
		for (int i = 0; i < seconds && !cond (); i++) {
			Play.Do ("wait 1");
			// Nothing is closed once cond holds, so the popup the test waits for stays open.
			if (!cond ()) CloseAll (boss);
		}
		return cond ();
	}

	[Fact]
	public void ATapLowersTheMonstersHpAndAddsGold ()
	{
		int ex = Start ("tap");
		BigInteger hp = Hp, gold = new BigInteger (Play.UserData (0, 5));
		long taps = long.Parse (Play.UserData (11, 0));
		Assert.DoesNotContain ("lab_dropCnt", GameHost.Show ()); // no drop before the first kill
		Play.Do ("send GameManager ScreenAttack");
		Assert.True (Hp < hp);
		Assert.True (new BigInteger (Play.UserData (0, 5)) > gold);
		Assert.Equal (taps + 1, long.Parse (Play.UserData (11, 0)));
		Assert.Contains ("label_MonsterHp: ", GameHost.Show ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AutoAttackKillsWithoutTapsAndACapturedPetAttacks ()
	{
		int ex = Start ("auto");
		BigInteger gold = new BigInteger (Play.UserData (0, 5));
		Assert.True (PlayUntil (() => int.Parse (Play.UserData (0, 7)) > 0, 30)); // a killed monster goes into the pocket
		Assert.True (new BigInteger (Play.UserData (0, 5)) > gold);
		Assert.True (PlayUntil (() => Hp > 0, 10));
		Gm.now_MonsterObjMng.enemy_hp = new BigInteger ("100000000000"); // a monster too strong for this sword
		CloseAll ();
		int hits = 0;
		// 60 steps of 0.05 s make 3 game seconds, enough for two pet throws at once a second.
		for (int i = 0; i < 60; i++) {
			BigInteger hp = Hp;
			Play.Do ("wait 0.05");
			// A fall of at least the pet's base damage within one step counts as a pet hit.
			if (hp - Hp >= Play.Db.pDataReturn.mPetDefaltDmg) hits++;
		}
		Assert.True (hits >= 2); // the pet is thrown at the monster once a second
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AMaterialDropsInBattle ()
	{
		int ex = Start ("mdrop");
		// Any of the 20 material slots in row 13 that is not zero means a drop.
		Assert.True (PlayUntil (() => Enumerable.Range (0, 20).Any (i => Play.UserData (13, i) != "0"), 30));
		Assert.Contains ("label_Making_Drop_Cnt 0: x", GameHost.Show ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AKillBringsTheNextMonsterAndCountsIt ()
	{
		int ex = Start ("kill");
		MonsterObjectMng first = Gm.now_MonsterObjMng;
		int kills = int.Parse (Play.UserData (0, 20));
		// This compares objects: a new MonsterObjectMng means the next monster has come.
		Assert.True (PlayUntil (() => Gm.now_MonsterObjMng != first, 10));
		Assert.True (int.Parse (Play.UserData (0, 20)) > kills);
		Assert.Equal (Gm.now_MonsterObjMng.enemy_num.ToString (), Play.UserData (1, 2));
		Assert.True (Hp > 0);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void TheBossIsBeatenInTimeAndTheRewardBoxPays ()
	{
		int ex = Start ("boss");
		// enemy_num 20 is the boss, and mBossAttackStart is set once its fight has begun.
		Assert.True (PlayUntil (() => Gm.now_MonsterObjMng.enemy_num == 20 && Gm.mBossAttackStart, 200));
		Assert.True (PlayUntil (() => Open (Gm.ETC_GAMEOBJECT [4]), 15, false));
		int mapLv = int.Parse (Play.UserData (0, 13));
		// 200 steps of 0.05 s give the win popup at most 10 s to close.
		for (int i = 0; i < 200 && Open (Gm.ETC_GAMEOBJECT [4]); i++) Play.Do ("wait 0.05");
		Assert.False (Open (Gm.ETC_GAMEOBJECT [4])); // it closes on its own timer
		UnityEngine.Random.InitState (1); // the box's roll (0.1 s later) falls below its video chance (b_vbox 50 % from the server)
		Assert.Equal (mapLv + 1, int.Parse (Play.UserData (0, 13)));
		Assert.True (Open (GameManager.bosskill_reward.gameObject));
		Play.Do ("wait 1");
		GameObject video = Engine.AllObjects ().FirstOrDefault (g => g.name == "Reward_Video" && g.activeInHierarchy);
		Assert.NotNull (video); // a video box is offered
		// bk_tag's value plus one is the multiplier: value 1 gives x2, and value 4 gives x5.
		int x = (int)video.GetComponent<BossKillRewardButton> ().bk_tag + 1; // x2..x5
		Assert.InRange (x, 2, 5);
		Play.Do ("click Reward_Video", "wait 1");
		Assert.True (Open (GameManager.bosskill_VidoeReward));
		BigInteger gold = new BigInteger (Play.UserData (0, 5));
		int potions = int.Parse (Play.UserData (0, 3));
		Play.Do ("click Object_Button"); // the box's own button pays x and closes it
		Assert.Equal (potions + x * 1, int.Parse (Play.UserData (0, 3))); // boss_kill_reward_potion[0] times x
		Assert.True (new BigInteger (Play.UserData (0, 5)) > gold);
		Assert.False (Open (GameManager.bosskill_reward.gameObject) || Open (GameManager.bosskill_VidoeReward));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void TheBossTimerRunsOutTheFightIsLostAndTheBossCanBeChallengedAgain ()
	{
		int ex = Start ("bossfail");
		Assert.True (PlayUntil (() => Gm.now_MonsterObjMng.enemy_num == 20, 200));
		Gm.now_MonsterObjMng.enemy_hp = new BigInteger ("100000000000"); // a boss too strong for this sword
		Assert.True (PlayUntil (() => Open (Gm.ETC_GAMEOBJECT [5]), 40, false)); // the failure popup
		int mapLv = int.Parse (Play.UserData (0, 13));
		Assert.True (PlayUntil (() => !Open (Gm.ETC_GAMEOBJECT [5]), 10, false)); // it closes on its own timer
		Assert.Equal (mapLv, int.Parse (Play.UserData (0, 13)));
		Assert.False (Gm.mBossAttackStart || Gm.mBossUpdate);
		Assert.NotEqual (20, Gm.now_MonsterObjMng.enemy_num); // back to the map's first monsters
		int potions = int.Parse (Play.UserData (0, 3));
		// The challenge is retried every 0.2 s, at most 20 times (4 s), until the 3 potions are
		// taken.
		for (int i = 0; i < 20 && int.Parse (Play.UserData (0, 3)) == potions; i++) // straight back to the boss for 3 potions
			Play.Do ("wait 0.2", "click bossDirectChallenge"); // (refused while the field's monster is nearly dead)
		Assert.Equal (potions - 3, int.Parse (Play.UserData (0, 3)));
		Assert.True (PlayUntil (() => Gm.now_MonsterObjMng.enemy_num == 20, 10));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AFieldTreasureBoxIsHitAndPays ()
	{
		int ex = Start ("treasure");
		Func<GameObject> box = () => Engine.AllObjects ().First (g => g.name == "object_RandomTreasureField(Clone)");
		// First throws if no such object exists; an object that exists but is inactive just gives
		// false.
		Assert.True (PlayUntil (() => box ().activeSelf, 620));
		int potions = int.Parse (Play.UserData (0, 3)), stones = int.Parse (Play.UserData (0, 4));
		Play.Do ("send object_RandomTreasureField(Clone) TreasureHit");
		Assert.True (Open (Gm.treasure_popup1 [0])); // a rated box: the free box or a video box
		// boxes(on) counts the shown box buttons whose ButtonMng is enabled (true) or disabled
		// (false).
		Func<bool, int> boxes = on => Engine.AllObjects ().Count (g => g.name.StartsWith ("Button-box-") && g.activeInHierarchy && g.GetComponent<ButtonMng> ().enabled == on);
		Assert.Equal (0, boxes (true)); // its boxes wake after a second
		Assert.InRange (Engine.AllObjects ().Count (g => g.name.StartsWith ("Label_treasure_m_") && g.activeInHierarchy), 1, 2); // only the shown boxes' labels
		Play.Do ("wait 1");
		Assert.Equal (0, boxes (false));
		// 5 s after the hit the popup is still open. The automatic pick comes at 6 s (1 s + 5 s),
		// so 6.5 s have passed at the next check.
		Play.Do ("wait 4");
		Assert.True (Open (Gm.treasure_popup1 [0]));
		Play.Do ("wait 1.5"); // left alone, it picks the free box 5 s after its buttons light (1 s)
		Assert.False (Open (Gm.treasure_popup1 [0]));
		Assert.False (box ().activeSelf);
		Assert.True (int.Parse (Play.UserData (0, 3)) > potions);
		Assert.True (int.Parse (Play.UserData (0, 4)) > stones);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void TheReviewPopupAt80mPaysAndClosesOnItsTimer ()
	{
		int ex = Start ("review");
		Play.Db.DictionarySetData ("userData1", 1, "4"); // the fifth map: 80 m four kills on
		Func<bool> review = () => GameManager.popupLIST.Any (p => p.name == "popup_review_gps_reward(Clone)");
		Assert.True (PlayUntil (review, 120));
		int potions = int.Parse (Play.UserData (0, 3));
		Play.Do ("wait 6.5"); // its buttons light after 1 s, then 5 s
		Assert.False (review ());
		Assert.Equal (potions + 300, int.Parse (Play.UserData (0, 3)));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AFeverMonsterKillMakesReinforcingFreeUntilClosed ()
	{
		int ex = Start ("fever");
		Assert.True (PlayUntil (() => Play.Db.NowFiver, 400));
		int kills = int.Parse (Play.UserData (0, 20));
		Play.Do ("wait 3");
		Assert.True (int.Parse (Play.UserData (0, 20)) > kills && Play.Db.NowFiver); // the next kills don't end the fever
		int lv = int.Parse (Play.UserData (0, 0)), potions = int.Parse (Play.UserData (0, 3));
		// In fever the sword level changes while the potions stay the same; the next assert checks
		// this.
		Play.Do ("click Reinforce_InReinforce", "wait 3");
		Assert.NotEqual (lv, int.Parse (Play.UserData (0, 0)));
		Assert.Equal (potions, int.Parse (Play.UserData (0, 3)));
		Play.Do ("click tap_sword_upgrade_result(Clone)/Button-close", "click Button-ok"); // the result's close in fever asks (notice 470) to end it
		Assert.False (Play.Db.NowFiver);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void TheFeverOptionOffKeepsFeverMonstersAway ()
	{
		Start ("feveroff");
		Play.Do ("click FiverOnOff");
		for (int i = 0; i < 200; i++) Assert.False (Play.Db.FiverMonsterRandom ());
		Play.Do ("click FiverOnOff");
		bool any = false;
		// Random was seeded in Start, so these 400 rolls are the same in every run.
		for (int i = 0; i < 400; i++) any |= Play.Db.FiverMonsterRandom ();
		Assert.True (any);
	}

	[Fact]
	public void SkillOneNeedsSwordLevel10HitsForItsShownDamageAndComesBackAfterItsCooldown ()
	{
		int ex = Start ("skill");
		Play.Do ("click OptionAutoSkill"); // the player uses the skill himself
		Play.Do ("send GameManager SkillOneClick");
		Assert.Equal (KANGTA_State.OFF, Gm.K_s); // sword lv 1: refused
		Play.Db.DictionarySetData ("userData0", 0, "10"); // a player whose sword reached lv 10
		// This refresh makes the game read the level just written into userData0.
		Gm.ViewInfoRefresh ();
		Assert.True (PlayUntil (() => Hp > 0, 10));
		Gm.now_MonsterObjMng.enemy_hp = new BigInteger ("100000000000"); // a monster too strong for this sword
		Assert.True (PlayUntil (() => !Gm.MapMove, 5));
		for (int use = 0; use < 2; use++) {
			if (use == 1) Assert.True (PlayUntil (() => Gm.timeSkillOne <= 0f, 70)); // its cooldown over, it can be used again
			Play.Do ("send GameManager SkillOneClick");
			Assert.Equal (KANGTA_State.ON, Gm.K_s);
			BigInteger hit = 0;
			// 30 steps of 0.05 s make 1.5 s. The largest fall within one step is taken as the
			// skill's hit.
			for (int i = 0; i < 30; i++) {
				BigInteger hp = Hp;
				Play.Do ("wait 0.05");
				if (hp - Hp > hit) hit = hp - Hp;
			}
			// The hit is formatted by ConvertMoneyToString so that it can be compared with the
			// label's text.
			Assert.Equal (Gm.label_skillOne.text, GameManager.ConvertMoneyToString (hit.ToString ())); // the HP falls by the skill's shown damage
			Assert.Equal (KANGTA_State.OFF, Gm.K_s); // the skill is over
		}
		Assert.Equal (ex, Engine.ExceptionCount);
	}
}
