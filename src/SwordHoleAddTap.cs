/*
 * Drives the panel that opens the next slot on the selected sword, either by spending day-dungeon
 * materials plus a currency amount or by paying diamonds. SetData is the central refresh. It draws
 * the sword and its five jewel slots from the server slot record, fills six cost cells and
 * compares each cost with what the player holds. It then sets the tag and look of both buttons,
 * calling DiamondSlotOpen for the diamond one. SlotItemNumber, mkCnt111 and mkCnt222 are filled
 * there and read later by ItemInfoPop, so the popup reflects the last SetData. HoleAddFail and
 * HoleAddCompleate refresh the panel after a result and re-enable the buttons 0.6 seconds later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Boomlagoon.JSON;


public class SwordHoleAddTap : MonoBehaviour
{
	[SerializeField] private Transform SwordIconRoot;
	[SerializeField] private GameObject eff_hole_add_root;
	[SerializeField] private GameObject [] eff_hole_add_expl;


	[SerializeField] private UISprite [] sword_jry_list;
	[SerializeField] private UILabel lab_add_hole_numText;
	[SerializeField] private UILabel lab_add_hole_numTextSub;

	[SerializeField] private UISprite spr_sword_icon;
	[SerializeField] private UILabel lab_sword_idx;

	public GameObject button_root;

	public GameObject obj_selectpopupl;
	public UISprite spr_SlotItemInfo;
	public UILabel lab_name111;
	public UILabel lab_info111;
	public UILabel lab_cnt111;

	[SerializeField] private UILabel[] lab_mk_lack;

	/// <summary>
	/// Per cost cell: a day-dungeon item number when zero or more, -1 for the currency cell, and -2
	/// for an empty cell that ItemInfoPop ignores.
	/// </summary>
	public int [] SlotItemNumber = new int[6];
	[SerializeField] private UISprite [] spr_item;
	[SerializeField] private UILabel [] lab_item_cnt;
	/// <summary>
	/// Amount the player holds for each cost cell; it stays 0 when the item is not found in the
	/// bag.
	/// </summary>
	[SerializeField] private long [] mkCnt111 = new long[6];
	/// <summary>
	/// Amount required for each cost cell, paired by index with mkCnt111.
	/// </summary>
	[SerializeField] private long [] mkCnt222 = new long[6];

	[SerializeField] private UILabel lab_percent;
	[SerializeField] private JewelryButtonMng jBm;
	[SerializeField] private UISprite spr_jBm;
	[SerializeField] private JewelryButtonMng jBm_dia;
	[SerializeField] private UISprite spr_jBmBg_dia;
	[SerializeField] private UISprite spr_jBmIcon_dia;
	[SerializeField] private UILabel lab_add_hole_numText_dia;
	[SerializeField] private UILabel lab_add_hole_numTextSub_dia;
	[SerializeField] private UILabel lab_add_hole_price_dia;
	[SerializeField] private UnityEngine.GameObject obj_HoleAddFail;
	[SerializeField] private ButtonMng bm_fail;

	/// <summary>
	/// Popup positions used by ItemInfoPop, one for each cost cell index 0 to 5.
	/// </summary>
	private Vector3 [] pPos = new Vector3[]
	{
		new Vector3(-45.0f, -112, 0),
		new Vector3(0.0f, -112, 0),
		new Vector3(45.0f, -112, 0),
		new Vector3(90.0f, -112, 0),
		new Vector3(133.0f, -112, 0),
		new Vector3(180.0f, -112, 0)
	};
	/// <summary>
	/// Set on the first OnEnable, so the first activation skips SetData and only later activations
	/// refresh the panel.
	/// </summary>
	private bool first = false;

	[SerializeField] private UnityEngine.GameObject hole_max_popup;


	private void OnEnable()
	{
		if(first==true)
		{
			SetData();
			NGUITools.SetActive(button_root, true);
		}
		else
		{
			first = true;
		}
		// The item popup is hidden on every enable, including the first.
		NGUITools.SetActive(obj_selectpopupl, false);
	}
	public void HoleAddFail()
	{
		// bm_fail stays disabled until ButtonSelfTrue runs 0.6 seconds later.
		bm_fail.enabled = false;
		NGUITools.SetActive(obj_HoleAddFail, true);
		SetData();
		// Invoke finds the method by its name string, so renaming ButtonSelfTrue breaks this call
		// and the one in HoleAddCompleate without a compile error.
		Invoke("ButtonSelfTrue", 0.6f);
	}
	public void HoleAddCompleate(int s_lv, int st_idx)
	{
		int atlas_num = GameDatabase.GetInstance().SsSwordLvAtlasLv(s_lv);

		// st_idx picks which slot's effect object is shown and must be a valid index into
		// eff_hole_add_expl.
		NGUITools.SetActive(eff_hole_add_expl[st_idx], true);
		SetData();
		Invoke("ButtonSelfTrue", 0.6f);
	}
	private void ButtonSelfTrue()
	{
		bm_fail.enabled = true;
		NGUITools.SetActive(button_root, true);
	}

	public void HoleMax()
	{
		NGUITools.SetActive(hole_max_popup, true);
	}

	public void SetData()
	{
		int sword_num = GameManager.Jry_Sword_Init.SelectSwordNumber;
		// open_num is the slot that would be opened next; -1 sends the code below down the
		// all-slots-open branch.
		int open_num = NewJewelryDataBase.SwordSlotOpenNumber(sword_num);

		// Swords up to 100 use the first atlas and 101 and above the second, so together the two
		// conditions cover every number.
		if(sword_num<=100)
		{
			spr_sword_icon.atlas = GameManager.gm.atlas_sword_1_100;
		
		}
		else if(sword_num>=101)
		{
			spr_sword_icon.atlas = GameManager.gm.atlas_sword_101_130;
		}
		
		GameManager.StringBuilderRemove();
		spr_sword_icon.spriteName = GameManager.sb.Append(
			"sword_").Append(sword_num).ToString();
		spr_sword_icon.MakePixelPerfect();

		lab_sword_idx.text = (sword_num).ToString();

		// vector3_Sword is indexed by the sword number itself, not by the number minus one.
		SwordIconRoot.transform.localPosition = 
			GameManager.gm.vector3_Sword[sword_num];

		JSONObject ss_server_json0 = NewJewelryDataBase.NowSwordSlotInfo(sword_num);
		
		int ss_level = int.Parse(ss_server_json0["ss_level"].Str);

		// Slots are redrawn only when the record's ss_level equals the sword number; otherwise the
		// five sprites keep what they showed before.
		if(ss_level==sword_num)
		{
			for(int i=1;i<=5;i++)
			{
				GameManager.StringBuilderRemove();
				string ss_slot_i = GameManager.sb.Append("ss_slot").Append(i).ToString();
				int lock_slot_i = int.Parse(ss_server_json0[ss_slot_i].Str);

				// ss_slotN of -1 marks a locked slot; zero or more is a jewel index, and ss_levelN
				// 0 means open but empty. Example: ss_slot2 = 7 with ss_level2 = 3 gives sprite
				// jewelry_7_2, because the name uses level minus one.
				if(lock_slot_i==-1)
				{
					sword_jry_list[i-1].spriteName = "slot_no";
				}
				else if(lock_slot_i >= 0)
				{
					GameManager.StringBuilderRemove();
					string ss_level_i = GameManager.sb.Append("ss_level").Append(i).ToString();
					int lv_slot_i = int.Parse(ss_server_json0[ss_level_i].Str);

					if(lv_slot_i==0)
					{
						sword_jry_list[i-1].spriteName = "No";
					}
						
					else 
					{
						GameManager.StringBuilderRemove();
						sword_jry_list[i-1].spriteName = GameManager.sb.Append(
							"jewelry_").Append(lock_slot_i).Append(
							"_").Append(lv_slot_i-1).ToString();
					}

				}

				sword_jry_list[i-1].MakePixelPerfect();
			}
		}		





		int pCnt_u = 0;
		int sCnt_u = 0;
		bool popOk = true;
		bool colOk = true;
		int mkcnt=0;

		// Both tables are indexed zero-based by sword and by slot to open, and their entries pair
		// up: the item number at i needs the count at i.
		List<int> mk_dItemList = GameDatabase.GetInstance().DayItemNumber(sword_num-1, open_num-1);
		List<long> mk_dItemCntList = GameDatabase.GetInstance().DayItemCount(sword_num-1, open_num-1);
		
		// Every cell is reset first so counts and lack labels from a previous sword or slot don't
		// carry over.
		for(int i=0; i<lab_mk_lack.Length; i++)
		{
			lab_mk_lack[i].text = "0";
			mkCnt111[i] = 0;
			mkCnt222[i] = 0;
			NGUITools.SetActive(lab_mk_lack[i].gameObject, false);
		}
		
		
		// Cells below the list length hold materials. The first cell after them reads the currency
		// balance and price but is drawn empty, and any later cells are blank. With three
		// materials, cells 0 to 2 show materials, cell 3 reads the price, and cells 4 and 5 are
		// blank until cell 5 is reused below. With an empty list no price is read, so pCnt_u stays
		// 0.
		for(int i=0, slotCnt = 6; i<slotCnt; i++)
		{	
			if(i<mk_dItemList.Count)
			{
				int item_number = mk_dItemList[i];

				GameManager.StringBuilderRemove();
				spr_item[i].spriteName = GameManager.sb.Append("day_dg_item_").Append(item_number).ToString();
				spr_item[i].MakePixelPerfect();
				SlotItemNumber[i] = item_number;

				long mk_cnt = mk_dItemCntList[i];
				GameManager.StringBuilderRemove();
				lab_item_cnt[i].text = GameManager.sb.Append("x").Append(mk_cnt).ToString();

				mkCnt222[i] = mk_cnt;

				JSONObject bag_item = GameDatabase.GetInstance().gInfoValue.DayDungeonItem;
				int bag_item_cnt = bag_item["DayDungeonItem"].Obj["Item"].Array.Length;
				// Linear search of the bag; the first entry whose i_idx matches sets the held
				// count and ends the search.
				for(int a=0; a<bag_item_cnt; a++)
				{
					if(bag_item["DayDungeonItem"].Obj["Item"] != null)
					{
						int item_idx = (int)bag_item["DayDungeonItem"].Obj["Item"].Array[a].Obj["i_idx"].Number;
						if(item_idx==item_number)
						{
							long item_cnt = long.Parse(bag_item["DayDungeonItem"].Obj["Item"].Array[a].Obj["i_cnt"].Str);
							mkCnt111[i] = item_cnt;
							break;
						}
					}				
				}

				// A single material short is enough to make the material button unusable.
				if(mkCnt111[i] < mk_cnt)
				{
					popOk = false;
				}

				mkcnt = i + 1;
			}
			else if(mkcnt!=i)
			{
				spr_item[i].spriteName = "No";
				lab_item_cnt[i].text = string.Empty;

				SlotItemNumber[i] = -2;
			}
			else if(mk_dItemList.Count != 0)
			{
				// The balance comes from userData0 index 3, and the price from a per-sword table
				// entry at the slot to open.
				sCnt_u = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));

				GameManager.StringBuilderRemove();
				string holeadd_pCnt_slot = GameManager.sb.Append("holeadd_pCnt_slot").Append(sword_num).ToString();
				pCnt_u = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(holeadd_pCnt_slot)[open_num-1]);

				lab_item_cnt[i].text = string.Empty;
	

				spr_item[i].spriteName = "No";
				spr_item[i].MakePixelPerfect();

				SlotItemNumber[i] = -2;
			
				if(colOk && sCnt_u < pCnt_u)
				{
					colOk = false;
				}
			}
			else
			{
				spr_item[i].spriteName = "No";
				lab_item_cnt[i].text = string.Empty;

				SlotItemNumber[i] = -2;
			}

		}




	
		// Shows "-N" under each short cell; for example, needing 10 with 4 held shows -6. This
		// runs before cell 5 is filled below, so the currency shortfall is handled separately
		// afterwards.
		for(int i=0; i<lab_mk_lack.Length; i++)
		{
			if(mkCnt111[i] < mkCnt222[i])
			{
				long lack = mkCnt222[i] - mkCnt111[i];

				GameManager.StringBuilderRemove();
				lab_mk_lack[i].text = GameManager.sb.Append("-").Append(lack).ToString();
				NGUITools.SetActive(lab_mk_lack[i].gameObject, true);
			}
		}



		// While a slot remains, cell 5 becomes the currency cell and overwrites what the loop put
		// there; -1 marks it for ItemInfoPop.
		if(open_num != -1)
		{
			GameManager.StringBuilderRemove();
			lab_item_cnt[5].text = GameManager.sb.Append("x").Append(pCnt_u).ToString();
			spr_item[5].spriteName = "main3_04";
			spr_item[5].MakePixelPerfect();

			SlotItemNumber[5] = -1;
			mkCnt111[5] = sCnt_u;
			mkCnt222[5] = pCnt_u;

		}



		// Negative when the balance is below the price: a balance of 30 and a price of 50 give
		// -20, which is shown as is.
		long lack_cnt = sCnt_u - pCnt_u;

		if(lack_cnt < 0)
		{
			GameManager.StringBuilderRemove();
			lab_mk_lack[5].text = lack_cnt.ToString();
			NGUITools.SetActive(lab_mk_lack[5].gameObject, true);
		}
		else
		{
			NGUITools.SetActive(lab_mk_lack[5].gameObject, false);
		}

		// A material shortage takes precedence over a currency shortage when choosing the message:
		// etc_string entry 79 rather than 103.
		if((popOk == false || colOk == false))
		{
			int pos = 79;

			if(popOk==false)
			{
				pos = 79;
			}
			else if(colOk==false)
			{
				pos = 103;
			}

			jBm.jb_tag = JewelryButtonTag.JewelryAddHoleMkNo;
			spr_jBm.spriteName = "main-copy_61";

			GameManager.StringBuilderRemove();
			lab_add_hole_numText.text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[pos]).ToString();
			lab_add_hole_numText.color = Color.gray;
			lab_add_hole_numTextSub.color = Color.gray;

			lab_percent.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[pos];
		}
		
		else
		{
			jBm.jb_tag = JewelryButtonTag.JewelryAddHole;
			spr_jBm.spriteName = "main3_07";

			GameManager.StringBuilderRemove();
			if(open_num >= 0)
			{
				jBm.jb_tag = JewelryButtonTag.JewelryAddHole;
				lab_add_hole_numText.text = GameManager.sb.Append("SLOT ").Append(open_num).Append(
					GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[74]).ToString();

				// The literal backslash-n in the table text becomes a real line break, and
				// StringChangeInput then fills the template with the slot number.
				string string_txt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[80].Replace("\\n", "\n");

				string [] string_num = new string[1];
				string_num[0] = open_num.ToString();
				
				string result = GameDatabase.GetInstance().StringChangeInput(string_txt, string_num);

				lab_percent.text = result;
			}

			lab_add_hole_numText.color = Color.white;
			lab_add_hole_numTextSub.color = Color.white;
		}




		// While a slot remains, the diamond button gets its tag here whether or not it is
		// affordable, and DiamondSlotOpen only changes its look. When all slots are open, both
		// buttons switch to SlotAllOpen and show entry 75, overriding the state set above.
		if(open_num!=-1)
		{
			jBm_dia.jb_tag = JewelryButtonTag.JewelryAddHoleDia;

			DiamondSlotOpen(open_num);

		}
		else if(open_num == -1)
		{
			jBm.jb_tag = JewelryButtonTag.SlotAllOpen;

			lab_add_hole_numText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[75];
			lab_add_hole_numText.color = Color.gray;
			lab_add_hole_numTextSub.color = Color.gray;
			lab_percent.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[75];
			lab_add_hole_numText.color = Color.gray;
			spr_jBm.spriteName = "main-copy_61";

			jBm_dia.jb_tag = JewelryButtonTag.SlotAllOpen;

			lab_add_hole_numText_dia.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[75];
			lab_add_hole_numText_dia.color = Color.gray;
			spr_jBmBg_dia.spriteName = "main-copy_61";
			spr_jBmIcon_dia.spriteName = "diamond_gray";
			lab_add_hole_price_dia.color = Color.gray;
			lab_add_hole_price_dia.text = "x0";
		}
	}




	/// <summary>
	/// The price is the sword's multiplier from holeadd_dCnt_slot times the per-slot price; for
	/// example, a multiplier of 2 and a slot price of 50 give x100.
	/// </summary>
	public void DiamondSlotOpen(int add_hole_num)
	{
		
		int sword_num = GameManager.Jry_Sword_Init.SelectSwordNumber;

		int max_dia = GameDatabase.GetInstance().gInfoValue.DiamondAll();
		int pos_num = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("holeadd_dCnt_slot")[sword_num-1]);

		int price_dia = pos_num * GameDatabase.GetInstance().gInfoValue.SlotAddDiamondPrice(add_hole_num);
		GameManager.StringBuilderRemove();
		lab_add_hole_price_dia.text = GameManager.sb.Append("x").Append(price_dia).ToString();

		// During the tutorial the label already written is replaced by "Free", and the
		// affordability test below compares 0 with the diamond total.
		if(GameManager.TutorialBool)
		{
			price_dia = 0;
			lab_add_hole_price_dia.text = "Free";
		}
		
		if(price_dia <= max_dia)
		{
			GameManager.StringBuilderRemove();
			lab_add_hole_numText_dia.text = GameManager.sb.Append("SLOT ").Append(add_hole_num).Append(
					GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[139]).ToString();

			lab_add_hole_numText_dia.color = Color.white;
			spr_jBmBg_dia.spriteName = "main3_07";
			
			spr_jBmIcon_dia.spriteName = "diamond";
			lab_add_hole_price_dia.color = Color.white;
		}
		else
		{
			
			lab_add_hole_numText_dia.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[140];
			lab_add_hole_numText_dia.color = Color.gray;
			spr_jBmBg_dia.spriteName = "main-copy_61";
			
			spr_jBmIcon_dia.spriteName = "diamond_gray";
			lab_add_hole_price_dia.color = Color.gray;
		}
	}

	/// <summary>
	/// Does nothing for -2 cells; otherwise shows the popup at that cell's position, with the count
	/// line reading required/held, e.g. 10/4.
	/// </summary>
	public void ItemInfoPop(int idx)
	{
		if(SlotItemNumber[idx]!=-2)
		{
			NGUITools.SetActive(obj_selectpopupl, false);

			if(SlotItemNumber[idx] >= 0)
			{
				GameManager.StringBuilderRemove();
				spr_SlotItemInfo.spriteName = GameManager.sb.Append(
					"day_dg_item_").Append(SlotItemNumber[idx]).ToString();

				spr_SlotItemInfo.MakePixelPerfect();

				// Item names and descriptions are looked up by the item number itself.
				string item_name = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("hole_add_item")[SlotItemNumber[idx]];
				lab_name111.text = item_name;
				lab_info111.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(
					"holl_add_item_info")[SlotItemNumber[idx]].Replace("\\n", "\n");

				GameManager.StringBuilderRemove();
				lab_cnt111.text = GameManager.sb.Append(mkCnt222[idx]).Append("/").Append(mkCnt111[idx]).ToString();

				obj_selectpopupl.transform.localPosition = pPos[idx];
				NGUITools.SetActive(obj_selectpopupl, true);
			}
			else if(SlotItemNumber[idx]==-1)
			{
				spr_SlotItemInfo.spriteName = "main3_04";
				spr_SlotItemInfo.MakePixelPerfect();

				lab_name111.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[14];
				lab_info111.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(
					"etc_string")[476].Replace("\\n", "\n");

				GameManager.StringBuilderRemove();
				lab_cnt111.text = GameManager.sb.Append(mkCnt222[idx]).Append("/").Append(mkCnt111[idx]).ToString();

				obj_selectpopupl.transform.localPosition = pPos[idx];
				NGUITools.SetActive(obj_selectpopupl, true);
			}
			else if(SlotItemNumber[idx] ==-2)
			{
				NGUITools.SetActive(obj_selectpopupl, false);
			}

		}


	}

	/// <summary>
	/// Refreshes the selected sword's info panel on close, so it can pick up changes made while
	/// this panel was open.
	/// </summary>
	void OnDisable()
	{
		if(GameManager.Jry_Sword_Init.Select_JrySwordInfo != null)
		{
			GameManager.Jry_Sword_Init.Select_JrySwordInfo.RefreshSetData();
		}
	}
}
