/*
 * Controls a sword-jewelry screen. It builds a 130-row scrolling list of JewelrySwordInfo rows
 * through UIDraggablePanel2 and tracks the selected sword. It also fills a bottom panel with the
 * jewel picked in GameManager.jryInit, the selected sword's five sockets and two sets of five
 * ability totals. Rows write SelectSwordNumber, jrySword_select_spr and Select_JrySwordInfo and
 * call JewelrySelectSwordBottomInfo. The first OnEnable and the first OnDisable only set flags;
 * later ones rebuild the list or call SettingSwordDamage(0).
 */
using UnityEngine;
using Boomlagoon.JSON;
using System.Collections.Generic;

public class JewelrySwordInit : MonoBehaviour {
    
	[SerializeField] UIDraggablePanel2 ud_panel2;

    public SwordJewelryInit SwordJry_init;

    /// <summary>
    /// One-based sword number, compared with each row's sword_Idx; 0 makes OnEnable choose a
    /// default.
    /// </summary>
    public int SelectSwordNumber;
    public int VacateSlotNumber;

    public JewelrySwordInfo Select_JrySwordInfo;
    public UISprite SelectJewelry;
    public UILabel lab_jry_name;
    public UILabel lab_jry_ability;

    [SerializeField] private UISprite[] spr_sel_slotInfo;
    public UISprite jrySword_select_spr;

    public JewelryButtonMng ok_btn;
	[SerializeField] GameObject close_btn;

    private bool first = false;
	private bool first_disa = false;

    [SerializeField] JewelryButtonMng jBm_sel;
    [SerializeField] UILabel jBm_sel_txt;
    [SerializeField] UISprite jBm_sel_bg;

    [SerializeField] UILabel now_SwordIdx;
    [SerializeField] UILabel[] Now_SlotAbilityInfo;
    [SerializeField] UILabel[] All_SlotAbilityInfo;

    Dictionary<int, int[,]> sword_jry_info = new Dictionary<int, int[,]>();

    void Awake()
    {

	}

	/// <summary>
	/// Builds a row order, num, that puts the index for the user's highest sword first and then
	/// every other index. Each list item index is mapped through num before SetData. For example,
	/// with get_No 5, num starts 5,0,1,2,3,4,6, so row 0 shows sword 6 and row 6 shows sword 7.
	/// </summary>
	private void AAStart(){
		
        List<int> num = new List<int>();

		// Made zero-based, matching the index SetData expects.
		int get_maxSword = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0)) - 1;
		int get_No = GameDatabase.GetInstance().SsSwordLvAtlasLv(get_maxSword);

        for(int i = 0; i < 130; i++)
        {
			// get_No is added first only when it lies in 0–129.
			if (i == get_No)
            {
				num.Add(i);
				break;
			}
		}

		for (int i = 0; i < 260; i++) {

			if (i != get_No) {
				num.Add (i);
			}
		}

		ud_panel2.Init(130, delegate(UIListItem item, int index) {
			
			JewelrySwordInfo set_jvBi = item.Target.GetComponent<JewelrySwordInfo>();
            set_jvBi.SetData(num[index]);
		});

        // UpdateCurrent runs 0.05 s later through Invoke; the call goes by method name as a
        // string, so renaming UpdateCurrent breaks it.
        Invoke("UpdateCurrent", 0.05f);
    }

    private void UpdateCurrent()
    {
		ud_panel2.UpdateCurrentPosition();
    }

    public void SwordJewelryListRefresh()
    {
        AAStart();
    }

    void OnEnable()
    {
        if (first)
        {
            // With no sword chosen yet, the atlas-level index of the user's highest sword becomes
            // the selection before the list is rebuilt.
            if(SelectSwordNumber == 0)
            {
                int get_maxSword = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
                int get_No = GameDatabase.GetInstance().SsSwordLvAtlasLv(get_maxSword);

                SelectSwordNumber = get_No;
                JewelrySelectSwordBottomInfo(get_No, 0);
            }

            SwordJewelryListRefresh();
        }
        else
        {
            first = true;
        }
    }

	void OnDisable()
	{
		// The first disable only sets the flag; later disables call SettingSwordDamage(0).
		if(first_disa )
		{
			GameDatabase.GetInstance().gInfoValue.SettingSwordDamage(0);
		}
		else
		{
			first_disa = true;
		}
	}

    /// <summary>
    /// Select_JrySwordInfo must already be registered by a row's SetData or OnClick.
    /// </summary>
    public void NowJewelrySwordInfoSetData(int idx)
    {
        int get_No = GameDatabase.GetInstance().SsSwordLvAtlasLv(idx);
        Select_JrySwordInfo.SetData(get_No);
    }

    public void JewelrySelectSwordBottomInfo(int sword_lv, int type)
    {
        // These calls refill jryO_property and jryX_property for this sword, which the ability
        // loops below read, so they must come first.
        GameDatabase.GetInstance().gInfoValue.SwordO_JewelryProperty(sword_lv);
        GameDatabase.GetInstance().gInfoValue.SwordX_JewelryProperty(sword_lv);

        int get_user_sword = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        // The confirm button is hidden for swords above the user's highest sword number.
        if(sword_lv > get_user_sword)
        {
            NGUITools.SetActive(ok_btn.gameObject, false);
        }
        else if(!ok_btn.gameObject.activeSelf)
        {
            NGUITools.SetActive(ok_btn.gameObject, true);
        }

		{
			int get_j_idx = GameManager.jryInit.SelectIdx;
			int get_j_lv = GameManager.jryInit.SelectLv;
            // The owned count of the picked jewel is written back into jryInit.SelectCnt. A count
            // above zero shows the jewel and enables the wearing button; zero or less shows
            // etc_string[66] and sets the tag to None.
            int count = NewJewelryDataBase.GetCount(get_j_idx, get_j_lv);
            GameManager.jryInit.SelectCnt = count;

            if(count > 0)
            {
                GameManager.StringBuilderRemove();
                string jJamlLv = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[122];
                int getIdx = GameManager.jryInit.SelectIdx;

                GameManager.StringBuilderRemove();
                // Here the level is shown as stored and the icon and ability use SelectLv - 1. For
                // example, SelectLv 3 gives "Lv3…" and icon jewelry_{idx}_2.
                string jJamlName = GameManager.sb.Append("Lv").Append(GameManager.jryInit.SelectLv).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jry_idx_name")[getIdx]).ToString();
                GameManager.StringBuilderRemove();
                lab_jry_name.text = GameManager.sb.Append(jJamlLv).Append(" : ").Append(jJamlName).Append("(").Append(count).Append(")").ToString();

                string jAmityString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[121];
                string jrySwo_String = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sw_jry_ability")[GameManager.jryInit.SelectIdx];

                int ability = GameDatabase.GetInstance().gInfoValue.JewelryLevelAbilityPercent(GameManager.jryInit.SelectIdx, GameManager.jryInit.SelectLv - 1);

                GameManager.StringBuilderRemove();
                string p_str = GameManager.sb.Append(jAmityString).Append(" : ").Append(jrySwo_String).Append(ability).ToString();
                lab_jry_ability.text = p_str;

                GameManager.StringBuilderRemove();
                SelectJewelry.spriteName = GameManager.sb.Append("jewelry_").Append(get_j_idx).Append("_").Append(get_j_lv - 1).ToString();

                SelectJewelry.MakePixelPerfect();

                NGUITools.SetActive(SelectJewelry.gameObject, true);

                jBm_sel_bg.spriteName = "main3_07";
                jBm_sel_txt.color = Color.white;
                jBm_sel.jb_tag = JewelryButtonTag.SwordJewelryWearing;
            }
            else
            {
                lab_jry_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[66];
                lab_jry_ability.text = string.Empty;
                SelectJewelry.spriteName = "No";
                NGUITools.SetActive(SelectJewelry.gameObject, false);

                jBm_sel_bg.spriteName = "main-copy_61";
                jBm_sel_txt.color = Color.gray;
                jBm_sel.jb_tag = JewelryButtonTag.None;
            }
		}

		// Draws the five sockets with the same rules as the list rows.
		JSONObject temp = NewJewelryDataBase.NowSwordSlotInfo(sword_lv);
		if(temp != null)
		{
			for(int i = 1; i <= 5; i++)
			{
				GameManager.StringBuilderRemove();
				string set_t_slot = GameManager.sb.Append("ss_slot").Append(i).ToString();
				int get_t_sword = int.Parse(temp[set_t_slot].Str);

                if(get_t_sword == -1)
                {
                    spr_sel_slotInfo[i - 1].spriteName = "slot_no";
                }
                else
                {
                    GameManager.StringBuilderRemove();
                    string set_level = GameManager.sb.Append("ss_level").Append(i).ToString();
                    int is_level = int.Parse(temp[set_level].Str);

                    if(is_level > 0)
                    {
                        GameManager.StringBuilderRemove();
                        spr_sel_slotInfo[i - 1].spriteName = GameManager.sb.Append("jewelry_").Append(get_t_sword).Append("_").Append(is_level - 1).ToString();
                    }
                    else
                    {
                        spr_sel_slotInfo[i - 1].spriteName = "No";
                    }
                }

                spr_sel_slotInfo[i - 1].MakePixelPerfect();
            }
		}
		else
		{
			for(int i = 1; i <= 5; i++)
			{
                spr_sel_slotInfo[i - 1].spriteName = "slot_no";
                spr_sel_slotInfo[i - 1].MakePixelPerfect();
            }
		}

        // Shows jryO_property truncated to an integer, so 12.7 shows "12"; zero or negative shows
        // "0".
        for(int i = 0; i < 5; i++)
        {
            string p_Str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sw_jry_ability")[i];
            if (GameDatabase.GetInstance().gInfoValue.jryO_property[i] > 0)
            {
                int p_value = (int)GameDatabase.GetInstance().gInfoValue.jryO_property[i];

                GameManager.StringBuilderRemove();
                string total_str = GameManager.sb.Append(p_Str).Append(" ").Append(p_value).ToString();
                Now_SlotAbilityInfo[i].text = total_str;
            }
            else
            {
                GameManager.StringBuilderRemove();
                Now_SlotAbilityInfo[i].text = GameManager.sb.Append(p_Str).Append(" ").Append("0").ToString();
            }
        }

        // When jryX_property is positive, shows O+X with four decimals, so 1.5 + 0.25 shows
        // "1.7500". Otherwise it shows "0", even if the O value is positive.
        for (int i = 0; i < 5; i++)
        {
            string p_Str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sw_jry_ability")[i];

            if (GameDatabase.GetInstance().gInfoValue.jryX_property[i] > 0)
            {
                float p_Oth_value = GameDatabase.GetInstance().gInfoValue.jryO_property[i];
                float p_value = GameDatabase.GetInstance().gInfoValue.jryX_property[i];
                string after_calc = string.Format("{0:f4}", p_Oth_value + p_value);

                GameManager.StringBuilderRemove();
                string total_str = GameManager.sb.Append(p_Str).Append(" ").Append(after_calc).ToString();
                All_SlotAbilityInfo[i].text = total_str;
            }
            else
            {
                GameManager.StringBuilderRemove();
                All_SlotAbilityInfo[i].text = GameManager.sb.Append(p_Str).Append(" ").Append("0").ToString();
            }
        }

        // For example, sword_lv 7 gives "Lv7 Slot".
        now_SwordIdx.text = "Lv" + (sword_lv + " Slot");
	}
}
