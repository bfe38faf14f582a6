/*
 * Drives a sword-jewelry vacate panel. SetData draws the selected sword's icon and its five
 * jewelry slots from NewJewelryDataBase slot data, then clears any slot selection. SelectVacate
 * highlights one slot and shows its potion and stone prices, flagging any shortfall. CompleateText
 * shows the before and after jewelry for a slot and redraws the panel. GameManager's shared static
 * state supplies the selected sword and jewelry, and VacateSlotNumber is reset on each redraw.
 */
using UnityEngine;

using Boomlagoon.JSON;


public class SwordJewelryVacate : MonoBehaviour 
{
	[SerializeField] private Transform SwordIconRoot;
	[SerializeField] private UISprite spr_sword_icon;
	[SerializeField] private UILabel lab_sword_idx;
	
	public GameObject now_jry_icon_root;
	public GameObject button_vacate_wear;
	public GameObject button_root;

	[SerializeField] private UISprite spr_sel_jry_icon;
	[SerializeField] private UILabel lab_text1;
	[SerializeField] private UILabel lab_text2;
	[SerializeField] private UILabel lab_text3;
	
	[SerializeField] private JewelryButtonMng [] jBm_sel;
	public JewelryButtonMng jBm;
	[SerializeField] private UISprite jBm_bg;

	[SerializeField] private UILabel lab_price_potion;
	[SerializeField] private UILabel lab_price_ston;
	
	[SerializeField] private UISprite spr_price_potion;
	[SerializeField] private UISprite spr_price_ston;
	[SerializeField] private UISprite [] sword_jry_list;
	[SerializeField] private UISprite [] sword_jry_select;
	public GameObject slot_no_select;
	
	[SerializeField] private UILabel lack_p;
	[SerializeField] private UILabel lack_s;
	
	[SerializeField] private JewelryButtonMng [] SlotBtnList;
	/// <summary>
	/// Set by the first OnEnable, so the initial enable skips SetData and every later enable
	/// redraws the panel.
	/// </summary>
	private bool first = false;
	
	public GameObject obj_ChangeJryInfo;
	[SerializeField] private UISprite [] spr_ChangeJry;
	[SerializeField] private UILabel [] lab_ChangeJry;
	
	
	[SerializeField] private GameObject popup_lockSlot;
	public JewelryButtonMng lockSlot_BtnOk;
	
	private void Awake()
	{
		
	}

	private void OnEnable()
	{
		// On re-enable the three roots hidden by SwordJewelryVacateAction are shown again, and the
		// change panel from CompleateText is hidden.
		if(first==true)
		{
			SetData();
			NGUITools.SetActive(now_jry_icon_root, true);			
			NGUITools.SetActive(button_vacate_wear, true);
			NGUITools.SetActive(button_root, true);
			NGUITools.SetActive(obj_ChangeJryInfo, false);
			lab_text1.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[68].Replace("\\n", "\n");
		}
		else
		{
			first = true;
		}
	}
	
	public void SetData()
	{
		int sword_grade = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));

		GameManager.Jry_Sword_Init.VacateSlotNumber = -1;
		
		int sword_num = GameManager.Jry_Sword_Init.SelectSwordNumber;

		// The two branches split at 100/101: sword 100 uses the first atlas and sword 101 the
		// second.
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

		SwordIconRoot.transform.localPosition = 
			GameManager.gm.vector3_Sword[sword_num];


		lab_text2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[69].Replace("\\n", "\n");
		lab_text3.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[67].Replace("\\n", "\n");

		// These placeholders stay until a slot is chosen, because the SelectVacate(-1, -1, -1)
		// call at the end matches no slot and leaves the prices untouched.
		lab_price_potion.text = "x???";
		lab_price_ston.text = "x???";
		
		
		lack_p.alpha = 0;
		lack_s.alpha = 0;

		jBm.jb_tag = JewelryButtonTag.SwordJewelryVacate;
		jBm_bg.spriteName = "main3_07";


		JSONObject ss_server_json0 = NewJewelryDataBase.NowSwordSlotInfo(sword_num);
			
		int ss_level = int.Parse(ss_server_json0["ss_level"].Str);

		// Slots are redrawn only when the stored ss_level equals the selected sword number;
		// otherwise the slot sprites and button tags keep their earlier values.
		if(ss_level==sword_num)
		{
			for(int i=1;i<=5;i++)
			{
				GameManager.StringBuilderRemove();
				string ss_slot_i = GameManager.sb.Append("ss_slot").Append(i).ToString();
				int lock_slot_i = int.Parse(ss_server_json0[ss_slot_i].Str);

				// A slot value of -1 marks a missing slot, and zero or more is a jewelry index.
				// Any other negative value takes neither branch, so only MakePixelPerfect runs for
				// it.
				if(lock_slot_i==-1)
				{
					sword_jry_list[i-1].spriteName = "slot_no";
					SlotBtnList[i-1].jb_tag = JewelryButtonTag.JewelryVacateNoSlot;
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
						// Levels are stored from 1, and sprite names from 0, so index 3 at level 2
						// gives "jewelry_3_1".
						sword_jry_list[i-1].spriteName = GameManager.sb.Append(
							"jewelry_").Append(lock_slot_i).Append(
							"_").Append(lv_slot_i-1).ToString();
					}
					
					SlotBtnList[i-1].jb_tag = JewelryButtonTag.SwordJewelryVacateSelectSlot;
				}
				sword_jry_list[i-1].MakePixelPerfect();
			}
		}

		int jryIdx = GameManager.jryInit.SelectIdx;
		int jryLv = GameManager.jryInit.SelectLv;

		GameManager.StringBuilderRemove();
		spr_sel_jry_icon.spriteName = GameManager.sb.Append("jewelry_").Append(jryIdx).Append("_").Append(jryLv - 1).ToString();
		spr_sel_jry_icon.MakePixelPerfect();

		SelectVacate(-1, -1, -1);
	}


	public void CompleateText(int jry_idx0, int jry_lv0, int slot, int jry_idx1, int jry_lv1)
	{
		// The incoming slot is zero-based and the labels are one-based, so slot 0 is shown as
		// "SLOT 1".
		slot++;

		lab_text1.text = string.Empty;

		GameManager.StringBuilderRemove();
		spr_ChangeJry[0].spriteName = GameManager.sb.Append(
			"jewelry_").Append(jry_idx0).Append("_").Append(jry_lv0).ToString();
		GameManager.StringBuilderRemove();
		lab_ChangeJry[0].text = GameManager.sb.Append(
			"SLOT ").Append(slot).ToString();

		GameManager.StringBuilderRemove();
		spr_ChangeJry[1].spriteName = GameManager.sb.Append(
			"jewelry_").Append(jry_idx1).Append("_").Append(jry_lv1).ToString();
		GameManager.StringBuilderRemove();
		lab_ChangeJry[1].text = GameManager.sb.Append(
			"SLOT ").Append(slot).ToString();

		// SetData redraws the slots with the new contents and clears the selection before the
		// change panel and buttons are shown.
		SetData();
		
		NGUITools.SetActive(obj_ChangeJryInfo, true);
		NGUITools.SetActive(button_root, true);
	}

	/// <summary>
	/// slt_idx is one-based (1 to 5), and -1 clears the highlight. The jewelry arguments are not
	/// read here.
	/// </summary>
	public void SelectVacate(int slt_idx, int s_jryIdx, int s_jryLv)
	{

		for(int i=1; i<=5; i++)
		{
			if(slt_idx==i)
			{
				sword_jry_select[i-1].spriteName = "making_bg7";
			}
			else
			{
				sword_jry_select[i-1].spriteName = "No";
			}
		}

		for(int i=1; i<=5; i++)
		{
			if(slt_idx==i)
			{
				int sword_num = GameManager.Jry_Sword_Init.SelectSwordNumber;
				// Index 0 of the returned array is the potion price and index 1 is the stone
				// price, matching the two labels below.
				int [] price = GameDatabase.GetInstance().gInfoValue.SlotJryChange(sword_num, slt_idx);

				
				int p = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
				int s = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				
				if(price[0] > p)
				{
					// The shortfall is shown as a negative number: holding 50 against a price of
					// 80 gives "-30".
					lack_p.text = (p - price[0]).ToString();
					lack_p.alpha = 1;
				}
				else
				{
					lack_p.alpha = 0;
				}
				
				if(price[1] > s)
				{
					lack_s.text = (s - price[1]).ToString();
					lack_s.alpha = 1;
				}
				else
				{
					lack_s.alpha = 0;
				}
				
				GameManager.StringBuilderRemove();
				lab_price_potion.text = GameManager.sb.Append("x").Append(price[0]).ToString();
				
				GameManager.StringBuilderRemove();
				lab_price_ston.text = GameManager.sb.Append("x").Append(price[1]).ToString();
				
				// At most one slot can match slt_idx, so the loop stops after the prices for it
				// are drawn.
				break;
				
			}
			
			
		}
		
	}

	public void SwordJewelryVacateAction()
	{
		// These are the same three roots that OnEnable and CompleateText turn back on.
		NGUITools.SetActive(now_jry_icon_root, false);
		NGUITools.SetActive(button_vacate_wear, false);
		NGUITools.SetActive(button_root, false);
	}

	public void LockSlotButtonPopUpOpen()
	{
		GameManager.gm.POPUP_OPEN(popup_lockSlot);
	}

	public void LockSlotButtonPopUpClose()
	{
		GameManager.gm.POPUP_CLOSE(popup_lockSlot, 0);
	}


	void OnDisable()
	{
		// Lets the sword info view redraw on close, so it reflects any slot change made here.
		if(GameManager.Jry_Sword_Init.Select_JrySwordInfo != null)
		{
			GameManager.Jry_Sword_Init.Select_JrySwordInfo.RefreshSetData();
		}
	}
}
