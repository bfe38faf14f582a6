using UnityEngine;
using Xunit;

// G1 (special): a special aura (csv_aurora) is crafted from gold, high stones and day-dungeon materials, then worn in the special slot
public class SpecialAuraTests
{
	// a player on the making screen (meter 10) with gold, high stones and the first special aura's material (day-dungeon item 0)
	static int MakingScreen (string name, int highStones)
	{
		Play.NewGame (name);
		NetworkManager.Instance.mi_meter = 10;
		Play.Db.DictionarySetData ("userData0", 5, "100000");
		Play.Db.DictionarySetData ("userData0", 26, highStones.ToString ());
		// Five of day-dungeon item 0, against the two that level 1 needs.
		Play.Db.gInfoValue.DayDungeonItemDrop (0, 5);
		Play.Do ("click Main_MakingTapOpen", "wait 1", "send MakingInfo_5 button_special", "wait 1");
		// The count after setup is the baseline for the exceptions check.
		return Engine.ExceptionCount;
	}

	/// <summary>
	/// Item 0's held count, as the string the table stores.
	/// </summary>
	static string Material0 { get { return Play.Db.gInfoValue.DayDungeonItem ["DayDungeonItem"].Obj ["Item"].Array [0].Obj ["i_cnt"].Str; } }

	[Fact]
	public void ASpecialAuraIsCraftedAndWornInTheSpecialSlot ()
	{
		int ex = MakingScreen ("spcraft", 3);
		Assert.Contains ("Making_Name: Lv1 반사의 오라", GameHost.Show ());
		Assert.Contains ("Slot_Item_Num 0: 5/2", GameHost.Show ());
		long gold = long.Parse (Play.UserData (0, 5));
		Play.Do ("click MakingSpecial_Start 1"); // Lv1: 10000 gold, 1 high stone, 2 of item 0, 100%
		// Example: from 100000, gold must be at most 91000, with 1000 of slack for gold the battle
		// earns.
		Assert.True (long.Parse (Play.UserData (0, 5)) <= gold - 10000 + 1000); // (the battle goes on meanwhile)
		Assert.Equal ("2", Play.UserData (0, 26));
		// 5 - 2 = 3 left.
		Assert.Equal ("3", Material0);
		Play.Do ("wait 2");
		Assert.Equal ("1", SpecialAurora.GetSpecialAUrora (1) ["a_level"].Str); // the server's list
		string shown = GameHost.Show ();
		Assert.Contains ("label_Title: [FF5900FF]Lv1 반사의 오라", shown);
		Assert.Contains ("Making_Name: Lv2 반사의 오라", shown); // next: level 2
		Play.Do ("click Making_ScrView_Panel 3", "wait 1", "click ms_prefab(Clone)", "click Oora_Select", "wait 1");
		Assert.Contains ("label_SelectName: Lv1 반사의 오라", GameHost.Show ());
		MakingInData aura = GameManager.gm.making_InDt;
		Assert.Equal (6, aura.OoraSelect () [1]);
		Assert.Equal ("보스가 공격할 때 피해의 10%를 되돌려 줍니다", aura.lab_special_aurora [0].text);
		Assert.Equal (ex, Engine.ExceptionCount);
	}

	[Fact]
	public void ASpecialAuraIsNotCraftedWithoutItsHighStones ()
	{
		MakingScreen ("sprefuse", 0);
		long gold = long.Parse (Play.UserData (0, 5));
		Play.Do ("click MakingSpecial_Start 1", "wait 2");
		// Nothing was spent. The battle can only add gold.
		Assert.True (long.Parse (Play.UserData (0, 5)) >= gold);
		Assert.Equal ("5", Material0);
		Assert.Null (SpecialAurora.GetSpecialAUrora (1));
		Assert.DoesNotContain ("label_Title:", GameHost.Show ());
	}
}
