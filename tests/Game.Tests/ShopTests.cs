// Shop, in-app purchases, consumables, finger buffs, diamond packs, speed buff and video ads (jobs L1-L5, M1)
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Writes only slot 0.
	/// </summary>
	static void Set (int index, int value) { Play.Db.DictionarySetData ("userData0", index, value.ToString ()); }
	static int Get (int slot, int index) { return int.Parse (Play.UserData (slot, index)); }

	[Fact]
	public void RealMoneyPurchaseIsRefusedUnpaidAndGrantsItsGoodsOncePaid ()
	{
		Play.NewGame ("shopL1");
		int ex = Engine.ExceptionCount;
		Play.Do ("click InAppExpendablesBuy 10 etcString=com.mobs.sword_diamond110", "wait 2");
		// Unpaid billing: the refusal notice, and no diamonds.
		Assert.Contains ("notic_text: 구매 불가능..", GameHost.Show ());
		Assert.Equal (0, Get (0, 44));
		// Pays only the next purchase.
		Prime31.GoogleIAB.PayNextPurchase ();
		Play.Do ("click Button-ok", "click InAppExpendablesBuy 10 etcString=com.mobs.sword_diamond110", "wait 2");
		Assert.Equal (110, Get (0, 44));
		Assert.Contains ("label_SwordView 16: x110", GameHost.Show ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void AForgedOrReplayedReceiptGrantsNothing ()
	{
		Play.NewGame ("shopForge");
		Prime31.GoogleIAB.PayNextPurchase ();
		Play.Do ("click InAppExpendablesBuy 10 etcString=com.mobs.sword_diamond110", "wait 2");
		Assert.Equal (110, Get (0, 44));
		// The paid purchase's token and signature are kept so they can be sent again.
		string token = Prime31.GoogleIABEventListener.purToken, sign = Prime31.GoogleIABEventListener.purSnt;
		// the billing answers unpaid, then a receipt is forged, or the paid one sent again
		Play.Do ("click InAppExpendablesBuy 10 etcString=com.mobs.sword_diamond110", "wait 2");
		Prime31.GoogleIABEventListener.purchaseSucceeded ("forged", sign);
		Play.Do ("wait 2");
		Prime31.GoogleIABEventListener.purchaseSucceeded (token, sign);
		Play.Do ("wait 2");
		// Still only the first 110.
		Assert.Equal (110, Get (0, 44));
	}

	[Fact]
	public void MadeUpTagsAndFieldsOverTheGamesOwnAreRefusedAndGiveNothing ()
	{
		Play.NewGame ("shopMadeUp");
		string row = "click \"popup_inapp_buy_consume_1(Clone)/m_InAppExpendBuyPrefabInfo 0/bm_gameCoinBuy\"";
		string[] made = { "click InAppExpendablesBuy 03 etcNumber2=0 etcString=com.mobs.sword_diamond2200", "click InAppExpendablesBuy etcNumber=3 etcNumber2=0 etcString=com.mobs.sword_middlepackage",
			"click FreeMagicFinger", "click FreeMindFinger", "click MagicFingerDiaBuy etcString=magic1hour", "click MindFingerDiaBuy etcString=mind1day", "click MakingHighSton 1",
			"click ChoAbilityLvUpRandomRe", "click ChoAbilityNewStart", "click FamilyFieldSetGet", "click FamilyDetail", "click SkillEvolutionUp", "click SkillKangTaEvoLevelUp 8" };
		// Each made-up click is refused with a "click: " answer.
		foreach (string c in made) Assert.StartsWith ("click: ", Play.Do (c));
		Assert.StartsWith ("click: ButtonTag.TreasureKillReward0 0 is only", Play.Do ("click None bt=TreasureKillReward0"));
		Assert.StartsWith ("click: BK_Tag.X5 is only", Play.Do ("click BK_Tag.X5"));
		Play.Do ("click InAppExpendTapOpen 1", row + " etcNumber=3"); // the row is off (no diamonds): the fill holds for that press only
		Set (44, 40); // the bombs' price: the row's button is on
		Object.FindObjectOfType<ConsumeBuyList> ().SetData (); // as a buy refreshes it
		// Once the row is on, made-up fields on its button are still refused.
		Assert.StartsWith ("click: ", Play.Do (row + " etcNumber=3 etcNumber2=0 etcString=com.mobs.sword_diamond2200"));
		Assert.StartsWith ("click: ", Play.Do (row + " etcNumber=3")); // its 0 made a diamond buy at the row's currency number
		Assert.StartsWith ("click: ", Play.Do (row, "click Button-ok etcNumber2=0"));
		Play.Do ("click Button-no", "wait 1", "click InAppExpendablesBuy 10 etcString=com.mobs.sword_diamond110", "wait 2"); // unpaid
		Assert.StartsWith ("click: ", Play.Do ("click Button-ok bt=InAppExpendablesBuy etcNumber=3 etcNumber2=0 etcString=com.mobs.sword_middlepackage"));
		Play.Do ("wait 2");
		// Only the 40 diamonds set above remain; nothing was granted.
		Assert.Equal (new[] { 40, 0, 0, 0, 0 }, new[] { Get (0, 44), Get (0, 3), Get (21, 1), Get (0, 26), Get (0, 36) }); // diamonds, potions, bombs, high stones, coins
		Assert.False (Play.Db.gInfoValue.MagicFinger || Play.Db.gInfoValue.MindFinger);
	}

	[Fact]
	public void ConsumablesAreBoughtWithDiamondsOrStonesAndUsed ()
	{
		Play.NewGame ("shopL2");
		int ex = Engine.ExceptionCount;
		Play.Do ("click InAppExpendTapOpen 2", "click \"popup_inapp_buy_consume_2(Clone)/m_InAppExpendBuyPrefabInfo 0/bm_gameCoinBuy\"", "wait 1");
		// No notice opened, because the button did not react.
		Assert.DoesNotContain (GameManager.OBJ_Notic, GameManager.popupLIST); // too few diamonds for its price: the row's button is off
		Set (44, 100);
		Play.Do ("click InAppExpendTapOpen 1", "click \"popup_inapp_buy_consume_1(Clone)/m_InAppExpendBuyPrefabInfo 0/bm_gameCoinBuy\"", "click Button-ok", "wait 1");
		// 100 − 40 = 60 for 5 bombs.
		Assert.Equal (60, Get (0, 44));
		Assert.Equal (5, Get (21, 1));
		Assert.Contains ("Label_name: 폭탄 x5", GameHost.Show ());
		Set (4, 100);
		Play.Do ("click InAppExpendTapOpen 0", "click \"popup_inapp_buy_consume_0(Clone)/m_InAppExpendBuyPrefabInfo 0/bm_gameCoinBuy\"", "click Button-ok", "wait 1");
		Assert.Equal (80, Get (0, 4)); // a boss key for stones
		Play.Do ("click InAppExpendTapOpen 3", "click \"popup_inapp_buy_consume_3(Clone)/m_InAppExpendBuyPrefabInfo 0/bm_gameCoinBuy\"", "click Button-ok", "wait 1");
		// 60 − 20 = 40.
		Assert.Equal (40, Get (0, 44));
		Assert.Equal (1, Get (21, 3));
		Play.Do ("click InAppExpendUse 3", "wait 3");
		Assert.Equal (0, Get (21, 3));
		Assert.Equal (InAppExpendState_3.ON, GameManager.gm.ia_expend3);
		// 3600 s, with up to 10 s already gone.
		Assert.InRange (EncryptedPlayerPrefs.GetInt ("userData21_expend_value3_t"), 3590, 3600); // an hour, running unless the game is paused
		Assert.Contains ("Label_expend3_time: ", GameHost.Show ());
		Assert.DoesNotContain ("Label_expend3_time: 00:00", GameHost.Show ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void FingerBuffsAreBoughtWithPotionsOrDiamondsAndFreeOnce ()
	{
		Play.NewGame ("shopL3");
		int ex = Engine.ExceptionCount;
		// 4998 potions, short of the price.
		Set (3, 4998);
		Play.Do ("send GameManager PotionItemBuy com.mobs.sword_magicfinger1", "wait 1");
		Assert.Contains ("notic_text: text 103", GameHost.Show ()); // not enough potions
		Play.Do ("click Button-ok", "wait 1");
		Assert.Equal (4998, Get (0, 3));
		Assert.False (Play.Db.gInfoValue.MagicFinger);
		Set (3, 20000);
		Play.Do ("send GameManager PotionItemBuy com.mobs.sword_magicfinger1", "wait 1", "click Button-ok", "wait 1");
		// 20000 − 4999 = 15001.
		Assert.Equal (15001, Get (0, 3));
		Assert.Equal (1, Get (0, 15));
		Assert.True (Play.Db.gInfoValue.MagicFinger);
		Play.Do ("click Main_AdsTapOpen", "click InAppTapCash", "click \"ScrollView-Panel_InApp/aInfo 1/bmng_Finget\"", "wait 1"); // the mind finger row's free finger
		Assert.True (Play.Db.gInfoValue.MindFinger);
		// 47 or 48 hours left of the two days.
		Assert.Matches ("text_Finger 0: 4[78] : ", GameHost.Show ()); // the row counts down the two days to the next free one
		Play.Do ("send GameManager DiamondUseItemBuy mind1day", "click Button-ok");
		Assert.Contains ("notic_text: text 73", GameHost.Show ()); // not enough diamonds
		Set (44, 100);
		Play.Do ("send GameManager DiamondUseItemBuy mind1day", "click Button-ok", "wait 2");
		// 100 − 50 = 50.
		Assert.Equal (50, Get (0, 44));
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void APeriodFingerBoughtWithDiamondsRunsForItsTimeThenEnds ()
	{
		Play.NewGame ("shopL3period");
		int ex = Engine.ExceptionCount;
		Set (44, 100);
		Play.Do ("send GameManager DiamondUseItemBuy magic1hour", "click Button-ok", "wait 2"); // the finger shop's 1 h row, its notice's OK
		// 100 − 10 = 90.
		Assert.Equal (90, Get (0, 44));
		Assert.True (Play.Db.gInfoValue.MagicFinger);
		Assert.Contains ("delayTime: 00:59:5", GameHost.Show ()); // the finger button counts its hour down
		Play.Do ("send GameManager DiamondUseItemBuy magic1hour");
		Assert.Contains ("notic_text: text 472", GameHost.Show ()); // one period finger at a time
		Play.Do ("click Button-ok");
		Assert.StartsWith ("no tag or active object", Play.Do ("click Main_AdsTapOpen", "click InAppTapCash", "click \"ScrollView-Panel_InApp/aInfo 0/bmng_Finget\"")); // the shop row offers no free one meanwhile
		// 3590 s more leaves it running.
		Engine.Run (3590f, 1f); // a frame a second: the button's clock keeps to its seconds
		Assert.True (Play.Db.gInfoValue.MagicFinger);
		// 15 s more passes the hour.
		Engine.Run (15f, 1f); // an hour and a few seconds
		Assert.False (Play.Db.gInfoValue.MagicFinger);
		Assert.DoesNotContain ("delayTime", GameHost.Show ());
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void HundredDiamondsBuyARebirthRatedPack ()
	{
		Play.NewGame ("shopL4");
		int ex = Engine.ExceptionCount;
		Play.Do ("click DiaUsePshs_buy_noti 1 etcNumber2=1 etcString=potions etcString2=rebirth_rt_buy_potion");
		Assert.Contains ("notic_text: text 73", GameHost.Show ());
		Set (44, 250);
		Play.Do ("click DiaUsePshs_buy_noti 1 etcNumber2=1 etcString=potions etcString2=rebirth_rt_buy_potion");
		Assert.Contains ("notic_text: text 481 100 potions 1", GameHost.Show ());
		Play.Do ("click Button-ok", "wait 1");
		Assert.Equal (150, Get (0, 44));
		Assert.Equal (InAppData.GetInstance ().RebirthRatingPotionCount (1), Get (0, 3));
		// Guards against the table count being 0.
		Assert.True (Get (0, 3) > 0);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void DiamondSpeedBuffRunsItsTimerAndBlocksTheVideoOne ()
	{
		Play.NewGame ("shopL5");
		int ex = Engine.ExceptionCount;
		// 9 diamonds, below the 10 price.
		Set (44, 9);
		Play.Do ("click Main_AdsTapOpen", "click \"ScrollView-Panel_Video/aInfo 6/bm\"");
		Assert.Contains ("notic_text: text 73", GameHost.Show ());
		Set (44, 30);
		Play.Do ("click \"ScrollView-Panel_Video/aInfo 6/bm\"", "click Button-ok", "wait 3");
		// 30 − 10 = 20.
		Assert.Equal (20, Get (0, 44));
		Assert.Equal (1.2f, Time.timeScale);
		Assert.Matches ("lab_dia: 00:14:5[78]\n", GameHost.Show ()); // the 1 s tick runs on its own phase: one falling on the wait's last step may come just after it
		Play.Do ("click \"ScrollView-Panel_Video/aInfo 5/bm\"", "wait 1");
		Assert.Contains ("notic_text: text 222", GameHost.Show ());
		// The video buff did not start while the diamond one runs.
		Assert.Equal (0, EncryptedPlayerPrefs.GetInt ("TIME_SCALE_VIDEO"));
		Play.Do ("click TimeScaleBuff_Dia");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void VideoAdsPayTheirRewards ()
	{
		Play.NewGame ("shopM1");
		int ex = Engine.ExceptionCount;
		Play.Do ("click Main_AdsTapOpen", "click \"ScrollView-Panel_Video/aInfo 5/bm\"", "wait 2");
		// The video buff runs at 1.1, below the diamond one's 1.2.
		Assert.Equal (1.1f, Time.timeScale);
		Assert.Contains ("lab_video: 00:14:5", GameHost.Show ());
		Play.Do ("click \"ScrollView-Panel_Video/aInfo 4/bm\"", "wait 2");
		Assert.True (Play.Db.gInfoValue.AngelFinger);
		Assert.True (EncryptedPlayerPrefs.GetInt ("buff_angel_time") > 0);
		Assert.Equal (ex, Engine.ExceptionCount);
	}
}
