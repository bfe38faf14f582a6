/*
 * Fills one row of a scrolling dungeon list from an index: index 0 shows the boss dungeon entry,
 * and a positive index shows a day dungeon using entry idx - 1 of the per-day arrays and server
 * data. SetData swaps the monster atlas, shows either the boss entry button or the day entry
 * image, and stores the index and an entry-allowed flag in fields. OnClick reads those two fields,
 * so SetData must run before the row can be clicked. For a day row a click opens that day's level
 * list or reports an error, and for the boss row it shows a notice when no keys are held.
 */
using UnityEngine;

public class DayDungeonCheckInfo : cUIScrollListBase {

	[SerializeField ]private UIAtlas atlas_monster;
	[SerializeField ]private UIAtlas atlas_day_monster;
	
	[SerializeField ]private Transform	monster_trn;
	[SerializeField ]private Vector2[] m_spr_rootScal;
	[SerializeField ]private Vector2[] m_spr_rootPos;
	[SerializeField ]private Vector3[] bg_pos; 
	[SerializeField ]private UISprite[]	spr_monster;
	[SerializeField ]private Transform	monsterCost_trn;
	[SerializeField ]private Vector2[]	m_cost_rootPos;
	[SerializeField ]private UISprite 	mons_icon_cost;
	[SerializeField ]private UISprite 	spr_monster_bg;
	[SerializeField ]private UISprite 	spr_monster_bg_bd;
	[SerializeField ]private UILabel	lab_name_txt;
	[SerializeField ]private UISprite	spr_reward_jry;
	[SerializeField ]private UISprite	spr_reward_item;
	[SerializeField ]private UISprite	spr_lock;
	[SerializeField ]private UISprite	spr_lock_bg;
	[SerializeField ]private UILabel	lab_lock_txt;
	[SerializeField ]private GameObject obj_khc;
	[SerializeField ]private UIButtonScale bs;
	[SerializeField ]private ButtonMng BossDungeonInBtn;
	[SerializeField ]private UISprite BossDungeonInBtn_bg;
	[SerializeField ]private UILabel BossDungeonKeyCnt;
	[SerializeField ]private GameObject BossDungeonKeyEff;
	[SerializeField ]private GameObject InButtonImageRoot;

	/// <summary>
	/// Local positions for the centre monster sprite: element 0 is used by a day row and element 1
	/// by the boss row.
	/// </summary>
	private Vector3[] idxPos = {
		 new Vector3(0f,0f,0f)
		,new Vector3(0f,0f,0f)
	};
	/// <summary>
	/// Index from the last SetData call: 0 is the boss row and a positive value is day dungeon idx
	/// - 1; OnClick branches on it.
	/// </summary>
	[SerializeField ]private int dayidx;

	[SerializeField ]private Vector3 BssDungeonPos = new Vector3 (-28, 65, 0);
	/// <summary>
	/// Entry flag set by SetData: for a day row, whether today's server day is in that day's enter
	/// list; for the boss row, whether the two key counts sum above zero.
	/// </summary>
	private bool inBool;



	void Update(){}


	/// <summary>
	/// A negative idx matches neither branch and leaves the row as it was. For day rows,
	/// m_spr_rootScal, m_spr_rootPos, bg_pos and m_cost_rootPos are read at idx - 1, so each needs
	/// an element per day row, and spr_monster needs at least five elements.
	/// </summary>
	public void SetData(int idx) {
		
		dayidx = idx;
		if (idx > 0) {
			for (int i = 0; i < 5; i++) {
				spr_monster[i].atlas = atlas_day_monster;
			}
			NGUITools.SetActive (BossDungeonInBtn.gameObject, false);
			NGUITools.SetActive (InButtonImageRoot, true);
			bs.enabled = true;
			bool is_in = false; 

			// dg_enter_day[idx - 1] is a comma-separated list of day numbers, and entry is open
			// when the server's current day equals any of them; for example the list "1,3" with
			// current day 3 sets is_in. A non-numeric entry makes int.Parse throw.
			int acday = NetworkManager.Instance.first_svNowDay;

			string[] dg_inDayArray = NetworkManager.Instance.dg_enter_day [idx - 1].Split (',');
			for (int i = 0; i < dg_inDayArray.Length; i++) {
				if (acday == int.Parse (dg_inDayArray [i])) {
					is_in = true;
					break;
				}
			}
			inBool = is_in;
			if (is_in) {
				NGUITools.SetActive (spr_lock.gameObject, false);
				spr_lock_bg.spriteName = "POP-up-copy_03";
				// Open and locked rows take different lines of the etc_string text table for the
				// lock label, and obj_khc is shown only for open rows.
				lab_lock_txt.text  = GameDatabase.GetInstance ().gInfoValue.GetTxtFileData ("etc_string") [125];
				NGUITools.SetActive (obj_khc, true);
			} else {
				NGUITools.SetActive (spr_lock.gameObject, true);
				spr_lock_bg.spriteName = "POP-up-copy_04";
				lab_lock_txt.text  = GameDatabase.GetInstance ().gInfoValue.GetTxtFileData ("etc_string") [124];
				NGUITools.SetActive (obj_khc, false);
			}
			
			lab_name_txt.text  = GameDatabase.GetInstance ().gInfoValue.DayDg_DateTime (idx - 1);
			
			// The last level of this day dungeon selects the reward jewelry and item shown on the
			// row.
			int level = GameDatabase.GetInstance ().gInfoValue.DayDungeonLastLevel (idx - 1);
			
			int[] jewerry_cnting  = GameDatabase.GetInstance ().gInfoValue.DayDungeonRewardJewelryCount (level);
			// Every use of the shared GameManager.sb in these files follows a StringBuilderRemove
			// call; keep that pairing when building new names.
			GameManager.StringBuilderRemove ();
			// Icon name is "jewelry_<day>_<first count element>"; for example idx 2 with a first
			// element of 3 gives "jewelry_1_3".
			string jewerry_iconting = GameManager.sb.Append ("jewelry_").Append(idx-1).Append("_").Append (jewerry_cnting [0]).ToString ();
			spr_reward_jry.spriteName  = jewerry_iconting;
			spr_reward_jry.MakePixelPerfect ();

			string[] item_cnting = GameDatabase.GetInstance ().gInfoValue.DayDungeonRewardItemCount (idx - 1, level);
			GameManager.StringBuilderRemove ();
			spr_reward_item.spriteName = GameManager.sb.Append ("day_dg_item_").Append (item_cnting [0]).ToString ();
			spr_reward_item.MakePixelPerfect ();
			
			spr_monster_bg_bd.spriteName = "No";

			GameManager.StringBuilderRemove ();
			string day_backspirte = GameManager.sb.Append ("day").Append (idx - 1).ToString ();
			spr_monster_bg.spriteName = day_backspirte;
			spr_monster_bg.MakePixelPerfect ();
			spr_monster_bg.transform.localPosition = bg_pos [idx -1];

			monster_trn.localScale = m_spr_rootScal [idx - 1];
			monster_trn.localPosition = m_spr_rootPos [idx - 1];
			
			GameManager.StringBuilderRemove ();
			string day_monster = GameManager.sb.Append ("day_monster_").Append (idx - 1).ToString ();
			// Only slot 2 shows this day's monster, placed at idxPos[0]; the other four slots get
			// the sprite name "No".
			for(int i = 0; i < 5; i++)
			{
				if(i == 2)
				{
					spr_monster[2].spriteName = day_monster;
					spr_monster[2].MakePixelPerfect();	
					spr_monster[2].transform.localPosition = idxPos[0];
				}
				else
					spr_monster[i].spriteName = "No";
			}

			GameManager.StringBuilderRemove ();
			// Cost sprite is "<day>-<level - 1>"; for example idx 3 with last level 5 gives "2-4".
			string day_monsterCost = GameManager.sb.Append (idx - 1).Append("-").Append (level - 1).ToString ();
			mons_icon_cost.spriteName = day_monsterCost;
			mons_icon_cost.MakePixelPerfect ();

			monsterCost_trn.localPosition = m_cost_rootPos [idx - 1];
			
		}
		else if (idx == 0 ) 
		{
			// Boss row: the monster slots use atlas_monster, and the monster root gets the fixed
			// BssDungeonPos at 0.7 scale instead of the per-day arrays.
			for(int i = 0; i < 5; i++)
			{
				spr_monster[i].atlas = atlas_monster;
			}


			monster_trn.localPosition = BssDungeonPos;
			monster_trn.localScale = Vector3.one * 0.7f;
			spr_monster_bg_bd.spriteName = "slot_1";
			spr_monster_bg.spriteName = "No";
			NGUITools.SetActive (BossDungeonInBtn.gameObject, true);
			NGUITools.SetActive (InButtonImageRoot, false);
			bs.enabled = false;

			lab_name_txt.text = GameDatabase.GetInstance ().gInfoValue.GetTxtFileData ("etc_string") [106];
			// Two key counts from user data: userData0 field 37 and userData21 field 0. Entry is
			// allowed when their sum is above zero, and the label shows them as "<userData21
			// count> (<userData0 count>)", for example 2 and 1 giving "2 (1)".
			int BossDungeonKeyAdCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 37));
			int BossDungeonKeyCntting = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 0));
			if(BossDungeonKeyCntting+BossDungeonKeyAdCnt > 0)
			{
				inBool = true;
				BossDungeonInBtn_bg.spriteName = "main3_07";
				// The entry button gets a working tag only when keys exist; otherwise it gets
				// ButtonTag.None with the other background and no key effect.
				BossDungeonInBtn.bt = ButtonTag.BossDungeonInKeyCheck;
				NGUITools.SetActive(BossDungeonKeyEff, true);
			}
			else
			{
				inBool = false;
				BossDungeonInBtn_bg.spriteName = "main-copy_61";
				BossDungeonInBtn.bt = ButtonTag.None;
				NGUITools.SetActive(BossDungeonKeyEff, false);
			}

			spr_reward_jry.spriteName = string.Empty;
			spr_reward_item.spriteName = string.Empty;

			GameManager.StringBuilderRemove ();
			BossDungeonKeyCnt.text = GameManager.sb.Append (BossDungeonKeyCntting).Append(" (").Append( BossDungeonKeyAdCnt).Append(")").ToString();

			for(int i = 0; i < 5; i++)
			{
				GameManager.StringBuilderRemove ();
				// All five boss slots get "monster_<i>_20", so names run from "monster_0_20" to
				// "monster_4_20"; only slot 2 is then resized and moved to idxPos[1].
				string day_monster = GameManager.sb.Append ("monster_").Append (i).Append("_20").ToString ();
				spr_monster[i].spriteName = day_monster;
			}
			spr_monster[2].MakePixelPerfect ();
			spr_monster[2].transform.localPosition = idxPos[1];
			mons_icon_cost.spriteName = "No";
			spr_reward_jry.spriteName = "decoration";
			spr_reward_jry.MakePixelPerfect ();
			spr_reward_item.spriteName = "top_buff_11";
			spr_reward_item.MakePixelPerfect ();

		}
	}

	/// <summary>
	/// The boss row with keys does nothing in this handler; without keys it shows notice 106 with
	/// ButtonTag.JewelryListTapMove.
	/// </summary>
	void OnClick() {
		if (dayidx == 0) {
			if(inBool)
			{

			}
			else
				GameManager.gm.NotiTextPopUp (106, null, ButtonTag.JewelryListTapMove);
		}
		else if(dayidx > 0){
			if (inBool) {
				// Order for an open day row: the level number is reset to -1, the dungeon choice
				// popup is closed, then the level list for day dayidx - 1 opens.
				GameManager.day_DglevelInit.DayDg_LvNumber = -1;
				GameManager.gm.POPUP_CLOSE (GameManager.tap_dg_choice);
				GameManager.gm.DayDungeonListTap (dayidx - 1);
			} else {
				// A locked day row reports error code -501.
				GameManager.gm.DayDungeonInError(-501);
			}
		}
	}
}
