/*
 * Fills one row of a sword list. A zero-based index is shown as sword number idx+1, with an atlas
 * chosen by range and five jewelry socket icons taken from NewJewelryDataBase.NowSwordSlotInfo.
 * The row's background reflects whether the next socket's required day-dungeon items and price are
 * affordable, or whether all five sockets are open. The row shares selection state with
 * GameManager.Jry_Sword_Init: the selected row re-registers its highlight and itself when redrawn,
 * and OnClick makes a row the selection. Swords above the user's highest number (userData0 entry
 * 0) are drawn black.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class JewelrySwordInfo : cUIScrollListBase {

	[SerializeField] UISprite sword_icon;
	[SerializeField] UISprite sword_select;
	[SerializeField] UISprite sword_select_bg;
	[SerializeField] UILabel sword_lv;

	/// <summary>
	/// Five socket icons; entry i-1 shows socket key ss_slot{i}.
	/// </summary>
	[SerializeField] UISprite[] sword_hole_icon;
	/// <summary>
	/// One-based sword number; RefreshSetData passes sword_Idx - 1 so SetData redraws the same
	/// sword.
	/// </summary>
	[SerializeField] int sword_Idx;

	/// <summary>
	/// Set to true in SetData when the sword number exceeds the user's highest sword.
	/// </summary>
	private bool click_lock = false;
    [SerializeField] UISprite jry_bg;

	public void RefreshSetData()
	{
		SetData(sword_Idx - 1);
	}

    public void SetData(int idx)
    {
        sword_Idx = idx + 1;

        // Swords 1–100 use one atlas, 101 and up the other. For example, idx 100 gives sword 101
        // and the second atlas.
        if(sword_Idx <= 100)
        {
            sword_icon.atlas = GameManager.gm.atlas_sword_1_100;
            sword_select.atlas = GameManager.gm.atlas_sword_1_100;
            sword_select_bg.atlas = GameManager.gm.atlas_sword_1_100;
        }
        else if(sword_Idx >= 101)
        {
            sword_icon.atlas = GameManager.gm.atlas_sword_101_130;
            sword_select.atlas = GameManager.gm.atlas_sword_101_130;
            sword_select_bg.atlas = GameManager.gm.atlas_sword_101_130;
        }

		GameManager.StringBuilderRemove();
		sword_icon.spriteName = GameManager.sb.Append("sword_").Append(idx + 1).ToString();
		sword_icon.MakePixelPerfect();
		sword_lv.text = (idx + 1).ToString();
        sword_select.spriteName = "No";

        // Counts sockets whose ss_slot value is not -1; only a count of 5 gives the "all open"
        // background.
        int is_Slot_open = 0;
        JSONObject total_ss = NewJewelryDataBase.NowSwordSlotInfo(sword_Idx);
        if (total_ss != null)
        {
            for (int i = 1; i <= 5; i++)
            {
                GameManager.StringBuilderRemove();
                string set_t_slot = GameManager.sb.Append("ss_slot").Append(i).ToString();
                // Socket values are stored as strings; -1 marks a closed socket.
                int get_t_sword = int.Parse(total_ss[set_t_slot].Str);

                if (get_t_sword == -1)
                {
                    sword_hole_icon[i - 1].spriteName = "slot_no";
                }
                else
                {
                    is_Slot_open += 1;

                    GameManager.StringBuilderRemove();
                    string set_level = GameManager.sb.Append("ss_level").Append(i).ToString();
                    int is_level = int.Parse(total_ss[set_level].Str);

                    // An open socket at level n shows jewelry_{kind}_{n-1}, so kind 3 at level 2
                    // gives "jewelry_3_1"; level 0 shows "No".
                    if (is_level > 0)
                    {
                        GameManager.StringBuilderRemove();
                        sword_hole_icon[i - 1].spriteName = GameManager.sb.Append("jewelry_").Append(get_t_sword).Append("_").Append(is_level - 1).ToString();
                    }
                    else
                    {
                        sword_hole_icon[i - 1].spriteName = "No";
                    }
                }

                sword_hole_icon[i - 1].MakePixelPerfect();
            }
        }
        else
        {
            for (int i = 1; i <= 5; i++)
            {
                sword_hole_icon[i - 1].spriteName = "slot_no";
                sword_hole_icon[i - 1].MakePixelPerfect();
            }
        }

        // A redrawn selected row re-registers its highlight sprite, so a later OnClick on another
        // row can reset it.
        if (GameManager.Jry_Sword_Init.SelectSwordNumber == sword_Idx)
        {
            GameManager.Jry_Sword_Init.JewelrySelectSwordBottomInfo(sword_Idx, 1);
            GameManager.Jry_Sword_Init.jrySword_select_spr = sword_select;
            GameManager.Jry_Sword_Init.jrySword_select_spr.spriteName = "making_bg7";
            GameManager.Jry_Sword_Init.Select_JrySwordInfo = GetComponent<JewelrySwordInfo>();
        }

        bool isDIItemLack = false;

        // jrySlotOpen of -1 skips both affordability checks. Otherwise, up to six required item
        // ids and counts are checked against the owned i_cnt of the matching i_idx entry in
        // DayDungeonItem.
        int jrySlotOpen = NewJewelryDataBase.SwordSlotOpenNumber(sword_Idx);
        if (jrySlotOpen != -1)
        {
            System.Collections.Generic.List<int> DIItemNumber = GameDatabase.GetInstance().DayItemNumber(idx, jrySlotOpen - 1);
            System.Collections.Generic.List<long> DIItemCount = GameDatabase.GetInstance().DayItemCount(idx, jrySlotOpen - 1);

            int DIItemCount_C = DIItemNumber.Count;

            for (int i = 0, i_cnt = 6; i < i_cnt; i++)
            {
                if (i < DIItemCount_C)
                {
                    int get_I_idx = DIItemNumber[i];
                    long get_iCnt = DIItemCount[i];

                    JSONObject d_item = GameDatabase.GetInstance().gInfoValue.DayDungeonItem;
                    int d_item_len = d_item["DayDungeonItem"].Obj["Item"].Array.Length;

                    for (int j = 0; j < d_item_len; j++)
                    {
                        if (d_item["DayDungeonItem"].Obj["Item"] != null)
                        {
                            int back_item_idx = (int)d_item["DayDungeonItem"].Obj["Item"].Array[j].Obj["i_idx"].Number;

                            if (back_item_idx == get_I_idx)
                            {
                                long get_itemCnt = long.Parse(d_item["DayDungeonItem"].Obj["Item"].Array[j].Obj["i_cnt"].Str);

                                if (get_itemCnt < get_iCnt && !isDIItemLack)
                                {
                                    isDIItemLack = true;
                                    // The inner break leaves the item scan; the check below then
                                    // leaves the outer loop.
                                    break;
                                }
                            }
                        }
                    }
                }

                if (isDIItemLack)
                    break;
            }
        }

        // The price key is holeadd_pCnt_slot{rating} at entry jrySlotOpen - 1. For example, rating
        // 2 and next socket 3 read holeadd_pCnt_slot2[2], which is compared with userData0 entry
        // 3.
        if (!isDIItemLack && jrySlotOpen != -1)
        {
            int sword_ratingNum = GameDatabase.GetInstance().SwordRating(sword_Idx);
            GameManager.StringBuilderRemove();
            string holePrice = GameManager.sb.Append("holeadd_pCnt_slot").Append(sword_ratingNum).ToString();
            long hole_price = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(holePrice)[jrySlotOpen - 1]);

            long nowDF = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));

            if (nowDF < hole_price)
            {
                isDIItemLack = true;
            }
        }

        // Priority order: not affordable → bg_1, fewer than five open sockets → bg_0, otherwise
        // bg_2.
        if(isDIItemLack)
        {
            jry_bg.spriteName = "sword_jry_bg_1";
        }
        else if(is_Slot_open != 5)
        {
            jry_bg.spriteName = "sword_jry_bg_0";
        }
        else
        {
            jry_bg.spriteName = "sword_jry_bg_2";
        }

        int get_max_sword_num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        if (sword_Idx > get_max_sword_num)
        {
			click_lock = true;
            sword_icon.color = Color.black;
        }
		else
		{
			sword_icon.color = Color.white;
		}
    }

    /// <summary>
    /// Acts only when a different sword is clicked. It resets the previous highlight, highlights
    /// this row, redraws the bottom panel and registers this row as Select_JrySwordInfo.
    /// </summary>
    private void OnClick()
    {
        if (GameManager.Jry_Sword_Init.SelectSwordNumber != sword_Idx)
        {
            GameManager.Jry_Sword_Init.SelectSwordNumber = sword_Idx;
            if (GameManager.Jry_Sword_Init.jrySword_select_spr != null)
            {
                GameManager.Jry_Sword_Init.jrySword_select_spr.spriteName = "No";
            }
            sword_select.spriteName = "making_bg7";
            GameManager.Jry_Sword_Init.jrySword_select_spr = sword_select;
            GameManager.Jry_Sword_Init.JewelrySelectSwordBottomInfo(sword_Idx, 1);

            GameManager.Jry_Sword_Init.Select_JrySwordInfo = GetComponent<JewelrySwordInfo>();
        }
    }
}
