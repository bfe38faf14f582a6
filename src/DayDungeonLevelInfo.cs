/*
 * Fills one row of the level list for a single day dungeon. The row's level is the page stage
 * times ten plus the row index, and the row shows resistance text, the unlock mission, monster
 * art, rewards, and an entry button that works only when the level is unlocked. SetData stores its
 * arguments so RefreshSetData can redraw the row after the page's stage changes. The stage is read
 * from GameManager.day_DglevelInit, so that object must be assigned before rows are filled.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class DayDungeonLevelInfo : cUIScrollListBase {
	
	[SerializeField ]private UISprite bg0;
	[SerializeField ]private UISprite bg1;
	[SerializeField ]private UISprite bg2;
	[SerializeField ]private Vector2[] m_spr_rootScal;
	[SerializeField ]private Vector2[] m_spr_rootPos;
	[SerializeField ]private Transform monster_trn;
	[SerializeField ]private UISprite mons_icon;
	[SerializeField ]private Transform monsterCost_trn;
	[SerializeField ]private Vector2[]	m_cost_rootPos;
	[SerializeField ]private UISprite mons_icon_cost;
	[SerializeField ]private UILabel lv_name;
	[SerializeField ]private UISprite reward_jry_icon;
	[SerializeField ]private UILabel reward_jry_cnt;
	[SerializeField ]private UISprite reward_item_icon;
	[SerializeField ]private UILabel reward_item_cnt;
	[SerializeField ]private UILabel ability;
	[SerializeField ]private UILabel mission;
	[SerializeField ]private ButtonMng button;
	[SerializeField ]private UISprite button_bg;
	[SerializeField ]private UISprite button_icon;
	[SerializeField ]private UILabel clear_time;
	
	/// <summary>
	/// Arguments of the last SetData call, reused by RefreshSetData; lvddddd is the row index, not
	/// the absolute level.
	/// </summary>
	[SerializeField ]private int idxddddd;
	[SerializeField ]private int lvddddd;
	/// <summary>
	/// clear_level of this day dungeon, stored only when the row's level is 1 or higher.
	/// </summary>
	[SerializeField ]private int clear_level;
	public void RefreshSetData() {
		SetData (idxddddd, lvddddd);
	}
	
	public void SetData(int idx, int idx_lv) {
		
		idxddddd = idx;
		lvddddd = idx_lv;

		// The row index becomes an absolute level; for example stage 2 and row 3 give level 23.
		idx_lv = GameManager.day_DglevelInit.DayDg_Stage * 10 + idx_lv;

		
		GameManager.StringBuilderRemove ();
		string day = GameManager.sb.Append ("day").Append (idx).ToString ();
		JSONObject dayEle = GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent [day].Obj;
		int dayEleClearLevel = (int)dayEle ["clear_level"].Number;
		
		int Sword_AllJryLevel = GameDatabase.GetInstance().gInfoValue.Sword_AllJryLevel;
		
		int nextLock = 0;
		string mission_txte = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[99];
		bool check_bool = false;
		
		JSONObject textData = GameDatabase.GetInstance().gInfoValue.DayCurrendDataText [0].Obj;
		
		GameManager.StringBuilderRemove ();
		// Resistance text comes from key "day_data<idx>" of the first text entry and is followed
		// directly by the level number.
		string keyName = GameManager.sb.Append ("day_data").Append (idx).ToString ();
		
		string abilitie = textData [keyName].Obj ["resist"].Str;
		
		GameManager.StringBuilderRemove ();
		ability.text = GameManager.sb.Append (abilitie).Append (idx_lv).ToString ();
		
		// A level of 1 or higher unlocks only when the day's clear_level is at least the level and
		// Sword_AllJryLevel is at least the threshold read from "sword_jry_dg_lock" at that level.
		// Each condition gets its own color tag, so the mission text shows which one is unmet.
		if (idx_lv >= 1) {
			GameManager.StringBuilderRemove ();
			
			clear_level = (int)dayEle ["clear_level"].Number;
			int nextLocke = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sword_jry_dg_lock")[idx_lv]);
			
			
			string cs = "[FF0000FF]";
			string cs2 = "[FF0000FF]";
			if(clear_level >= idx_lv && Sword_AllJryLevel >= nextLocke)
			{
				check_bool = true;
				cs = "[00FDCAFF]";
				cs2 = "[00FDCAFF]";
			}
			else
			{
				check_bool = false;
				if(clear_level >= idx_lv)
					cs = "[00FDCAFF]";
				else
					cs = "[FF0000FF]";
				
				if(Sword_AllJryLevel >= nextLocke)
					cs2 = "[00FDCAFF]";
				else
					cs2 = "[FF0000FF]";
			}
			
			// Fills the etc_string template 99 with four values in this order: the clear color,
			// the level, the jewelry color and the threshold.
			string[] mission_text = {cs, idx_lv.ToString(), cs2, nextLocke.ToString()};
			
			
			GameManager.StringBuilderRemove ();
			string missionText_dating = GameDatabase.GetInstance().StringChangeInput(mission_txte, mission_text);
			mission.text = missionText_dating;
		}
		else if(idx_lv == 0){
			check_bool = true;
			nextLock = Sword_AllJryLevel;
			mission.text = string.Empty;
		}
		
		// An unlocked row gets the DayDungeonInFree tag with its absolute level as etcNumber; a
		// locked row gets ButtonTag.None and etcNumber -1.
		if(idx_lv == 0 || check_bool)
		{
			bg0.spriteName = "POP-up-copy_45";
			button_icon.spriteName = "button_kch";
			button_bg.spriteName = "main3_07";
			button.bt = ButtonTag.DayDungeonInFree;
			button.etcNumber = idx_lv;
		}
		else if(!check_bool)
		{
			bg0.spriteName = "POP-up-copy_34";
			button_icon.spriteName = "button_kch_gray";
			button_bg.spriteName = "main-copy_61";
			button.bt = ButtonTag.None;
			button.etcNumber = -1;
		}
		
		GameManager.StringBuilderRemove ();
		string dayMons	= GameManager.sb.Append ("day_monster_").Append (idx).ToString ();
		mons_icon.spriteName = dayMons;
		mons_icon.MakePixelPerfect ();
		// Here the per-day arrays are read at idx itself, because idx is already the day index.
		monster_trn.localScale = m_spr_rootScal [idx];
		monster_trn.localPosition = m_spr_rootPos [idx];
		// Cost sprite uses the level's last digit; for example level 23 on day 1 gives "1-3".
		int cltr = idx_lv % 10;
		GameManager.StringBuilderRemove ();
		string dayMonsCost = GameManager.sb.Append (idx).Append ("-").Append (cltr).ToString ();
		mons_icon_cost.spriteName = dayMonsCost;
		mons_icon_cost.MakePixelPerfect ();
		
		monsterCost_trn.localPosition = m_cost_rootPos [idx];
		
		string daynameText = GameDatabase.GetInstance().gInfoValue.DayDg_DataText(idx, "name");
		
		GameManager.StringBuilderRemove ();
		// The displayed level is one above the absolute level, so level 0 shows "Lv1, <name>".
		lv_name.text = GameManager.sb.Append ("Lv").Append (idx_lv + 1).Append (", ").Append (daynameText).ToString ();

		
		// jewelry[0] picks the icon suffix and jewelry[1] the count shown as "x<count>".
		int[] jewelry = GameDatabase.GetInstance().gInfoValue.DayDungeonRewardJewelryCount(idx_lv);
		GameManager.StringBuilderRemove ();
		string jryicon = GameManager.sb.Append ("jewelry_").Append (idx).Append("_").Append (jewelry[0]).ToString ();
		reward_jry_icon.spriteName = jryicon;
		int cnt = jewelry[1];
		GameManager.StringBuilderRemove ();
		reward_jry_cnt.text = GameManager.sb.Append("x").Append(cnt).ToString();

		// item[0] picks the icon suffix and item[1] is shown as the count text.
		string[] item = GameDatabase.GetInstance().gInfoValue.DayDungeonRewardItemCount(idx, idx_lv);
		GameManager.StringBuilderRemove ();
		reward_item_icon.spriteName = GameManager.sb.Append ("day_dg_item_").Append (item[0]).ToString ();
		GameManager.StringBuilderRemove ();
		reward_item_cnt.text = GameManager.sb.Append("x").Append(item[1]).ToString();
	}
}
