/*
 * Crafting panel for the entry in idx: -1 for none, 0–4 for a basic aurora, otherwise a special
 * aurora. For a basic entry, MakingImteList compares owned materials, money and stones with the
 * text tables. It arms Making_Start with idx only when every check passes. For a special entry, it
 * shows the next level's row (capped at 10), checks up to five dungeon materials, stones of the
 * row's type and gold, then arms MakingSpecial_Start with the special index. With idx -1 it clears
 * everything. OnEnable refreshes the panel once the "userData12" key exists in the user data.
 */
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;
using ScottGarland;

public class MakingSlotMng : MonoBehaviour
{
    [SerializeField]
    private UISprite Making_Icon;
    [SerializeField]
    private UISprite[] Slot_Item;

    [SerializeField]
    private UILabel[] Slot_Item_Num;

    [SerializeField]
    private UILabel Making_Price;
    [SerializeField]
    private UILabel Making_Name;
    [SerializeField]
    private UILabel Making_Explanation;

    [SerializeField]
    private ButtonMng MakingButton;
    [SerializeField]
    private UISprite MakingBTNSpr;
    [SerializeField]
    private GameObject onEffect;

    [SerializeField]
    private UILabel Makin_Price_ston;

    [SerializeField]
    private UISprite Making_StonSpr;
    [SerializeField]
    private UISprite Making_MoneySpr;

    [SerializeField]
    private UILabel Making_ResultPercent;

    /// <summary>
    /// Chosen from outside before MakingImteList runs; -1 means nothing is selected.
    /// </summary>
    public int idx = -1;
    [SerializeField]
    private List<int> itemCnt = new List<int>();

    private void OnEnable()
    {
        // Without "userData12" in the user dictionary, the panel keeps whatever it last showed.
        if (GameDatabase.GetInstance().userDicData.ContainsKey("userData12"))
        {
            MakingImteList();
        }



    }

    /// <summary>
    /// Icons get their natural size first, then a scale. Every slot is halved except slot 1, which
    /// stays full size unless oorNum is 0 or 4. For example, idx 2 slot 1 gives 1.0 and idx 4 slot
    /// 1 gives 0.5.
    /// </summary>
    void SlotItemIconSize(int oorNum, int sprNum)
    {

        Slot_Item[sprNum].MakePixelPerfect();

        if (sprNum != 1)
        {
            Slot_Item[sprNum].transform.localScale = Vector3.one * 0.5f;
        }
        else
        {
            switch (oorNum)
            {
                case 0:
                case 4:
                    Slot_Item[sprNum].transform.localScale = Vector3.one * 0.5f;
                    break;
                default:
                    Slot_Item[sprNum].transform.localScale = Vector3.one;
                    break;
            }


        }

    }

    /// <summary>
    /// 재료 체크, 아이템 획득하기
    /// </summary>
    public void MakingImteList()
    {
        if (idx != -1)
        {
            itemCnt.Clear();

            // Stays true until any material slot falls short of its required count.
            bool onBtn = true;

            if (idx < 5)
            {
                Making_StonSpr.spriteName = "main-copy_39"; //상점원래랑 같은 돌멩이 입력
                Making_StonSpr.MakePixelPerfect();
                Making_MoneySpr.spriteName = "main-copy_32";

                GameManager.StringBuilderRemove();
                string mkicon = GameManager.sb.Append("mkSpr_").Append(idx).ToString();
                Making_Icon.spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(mkicon)[0];
                Making_Icon.MakePixelPerfect();
                //기본 오라 제작대 가져오기 - 재료 구하기
                string making_load = GameDatabase.GetInstance().LoadMakingDicData(idx);
                string[] making_select = GameDatabase.GetInstance().MakingStringChangeArray(making_load);
                // Field 0 is the made count, so materials start at field 1. Empty and "-1" fields
                // are dropped, which shifts later counts forward toward lower slot positions.
                for (int i = 1; i < making_select.Length; ++i)
                {
                    if (making_select[i] != string.Empty)
                    {
                        if (making_select[i] != "-1") itemCnt.Add(int.Parse(making_select[i]));
                    }
                }

                int sprText = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_rt")[idx]);
                float excText = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_percent")[idx]);
                // Base success percent for this entry plus the rebirth bonus for its rating; 12.5
                // plus 2.5 shows "15.00%" with N2 formatting.
                excText += GameDatabase.GetInstance().rDataReturn.RebirthMakingPlusPercent(sprText);
                string resultPercet = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[350];
                GameManager.StringBuilderRemove();
                Making_ResultPercent.text = GameManager.sb.Append(resultPercet).Append(excText.ToString("N2")).Append("%").ToString();

                for (int i = 0; i < Slot_Item_Num.Length; ++i)
                {
                    if (i < itemCnt.Count)
                    {
                        GameManager.StringBuilderRemove();
                        // Required count for slot i is entry i+1 of the "mk_<idx>" row. The slot
                        // sprite is likewise entry i+1 of "mkSpr_<idx>", whose entry 0 is the main
                        // icon.
                        string sString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(GameManager.sb.Append("mk_").Append(idx).ToString())[i + 1];
                        GameManager.StringBuilderRemove();
                        Slot_Item_Num[i].text = GameManager.sb.Append(itemCnt[i]).Append("/").Append(sString).ToString();

                        GameManager.StringBuilderRemove();
                        string mkspr = GameManager.sb.Append("mkSpr_").Append(idx).ToString();
                        Slot_Item[i].spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(mkspr)[i + 1];
                        SlotItemIconSize(idx, i);
                        // Owning 3 of 5 shows "3/5" in gray and disables crafting.
                        if (itemCnt[i] < int.Parse(sString))
                        {
                            if (onBtn) onBtn = false;
                            Slot_Item_Num[i].color = Color.gray;
                        }
                        else
                        {
                            Slot_Item_Num[i].color = Color.white;
                        }

                    }
                    else
                    {
                        Slot_Item_Num[i].text = string.Empty;
                        Slot_Item[i].spriteName = "No";
                    }
                }

                Making_Explanation.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_el")[idx].Replace("\\n", "\n");

                //가격 체크
                BigInteger allMoney = GameManager.GetAllMoney();
                // The price text is turned into a BigInteger so it can be compared with the
                // player's total money.
                BigInteger makingMoney = GameManager.ConvertBigIntegerMoney(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_price")[idx]);
                bool moneyBtn = false;
                bool stonBtn = false;
                bool SelectBool = false;

                Making_Price.text = GameManager.ConvertMoneyToString(makingMoney.ToString());
                if (allMoney < makingMoney)
                {
                    Making_Price.color = Color.gray;
                }
                else
                {
                    moneyBtn = true;
                    Making_Price.color = Color.white;
                }

                // Crafting also requires the first material field to be positive; it is parsed
                // directly, so an empty field there would throw.
                if (int.Parse(making_select[1]) > 0)
                {
                    SelectBool = true;
                }

                int maksMakingStonValue = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_price_ston")[idx]);
                // The owned stone count is field 4 of the "userData0" record.
                int scriptStonValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
                GameManager.StringBuilderRemove();
                Makin_Price_ston.text = GameManager.sb.Append("x").Append(maksMakingStonValue).ToString();
                if (scriptStonValue < maksMakingStonValue)
                {
                    Makin_Price_ston.color = Color.gray;
                }
                else
                {
                    stonBtn = true;
                    Makin_Price_ston.color = Color.white;
                }

                string resultName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[351];
                GameManager.StringBuilderRemove();
                Making_Name.text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[idx]).Append(" ").Append(resultName).ToString();
                // All four checks must pass; only then does the button get Making_Start with
                // etcNumber idx and the name take its rating colour.
                if (onBtn && moneyBtn && stonBtn && SelectBool)
                {
                    NGUITools.SetActive(onEffect, true);
                    MakingButton.bt = ButtonTag.Making_Start;
                    MakingButton.etcNumber = idx;
                    Making_Name.color = GameManager.making_popup.rating_color[sprText];
                    MakingBTNSpr.spriteName = "making_start_bg";
                }
                else
                {
                    NGUITools.SetActive(onEffect, false);
                    MakingButton.etcNumber = -1;
                    MakingButton.bt = ButtonTag.None;
                    Making_Name.color = Color.gray;
                    MakingBTNSpr.spriteName = "making_start_bg_gray";
                }

                // In the basic branch the button is always shown, armed or gray.
                NGUITools.SetActive(MakingButton.gameObject, true);
            }
            else
            {
                // The special index comes from the popup's making_sm.idx, not from this
                // component's idx field.
                int aIdx = CsvRowAurora.GetSpecialIdx(GameManager.making_popup.m_init.making_sm.idx);

                GameManager.StringBuilderRemove();
                Making_Icon.spriteName = GameManager.sb.Append("special_aurora_").Append(aIdx).ToString();
                Making_Icon.MakePixelPerfect();

                JSONObject data = SpecialAurora.GetSpecialAUrora(aIdx);
                // With no JSON record, level becomes 1 and curLevel stays 1, so the level-1 row is
                // shown and upgrading is allowed.
                int level = 0;
                int curLevel = 1;

                if (data != null)
                {
                    level = int.Parse(data["a_level"].Str);
                    curLevel = int.Parse(data["a_level"].Str);

                }
                // Shows the next level's row: a_level 3 shows level 4; a_level 10 stays at 10.
                level = level >= 10 ? 10 : level + 1;

                bool levelGo = curLevel >= 10 ? true : false;

                CsvRowAurora.Csv_Aurora row = CsvRowAurora.GetRowLevelAurora(aIdx, level);

                Making_Explanation.text = row.txt_ability_inStr;


                bool makingBtn = true;

                // At max level the button is hidden, the material slots are blanked and the
                // percent label reads "MAX LEVEL".
                if (levelGo)
                {
                    NGUITools.SetActive(MakingButton.gameObject, false);
                    Making_ResultPercent.text = "MAX LEVEL";


                    for (int i = 0; i < Slot_Item_Num.Length; ++i)
                    {
                        Slot_Item_Num[i].text = string.Empty;
                        Slot_Item[i].spriteName = "No";

                    }
                }
                else
                {
                    NGUITools.SetActive(MakingButton.gameObject, true);
                    string resultPercet = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[350];
                    GameManager.StringBuilderRemove();
                    Making_ResultPercent.text = GameManager.sb.Append(resultPercet).Append(row.upgrade_prc.ToString("N2")).Append("%").ToString();


                    // Only the first five slots map to mat1–mat5; any further slots are blanked.
                    for (int i = 0; i < Slot_Item_Num.Length; ++i)
                    {
                        if (i < 5)
                        {
                            //재료 아이템 아이디 - 필요한개수
                            int id = -1;
                            int rCnt = 0;

                            switch (i)
                            {
                                case 0:
                                    id = row.mat1_idx; rCnt = row.mat1_count;
                                    break;
                                case 1:
                                    id = row.mat2_idx; rCnt = row.mat2_count;
                                    break;
                                case 2:
                                    id = row.mat3_idx; rCnt = row.mat3_count;
                                    break;
                                case 3:
                                    id = row.mat4_idx; rCnt = row.mat4_count;
                                    break;
                                case 4:
                                    id = row.mat5_idx; rCnt = row.mat5_count;
                                    break;

                            }

                            // A material index of -1 means the row uses no material in that
                            // position.
                            if (id != -1)
                            {
                                GameManager.StringBuilderRemove();
                                Slot_Item[i].spriteName = GameManager.sb.Append("day_dg_item_").Append(id).ToString();
                                Slot_Item[i].MakePixelPerfect();
                                Slot_Item[i].transform.localScale = Vector3.one * 0.4f;

                                // The owned count is read from the DayDungeonItem array, using the
                                // material id directly as the array index.
                                int itmeCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[id].Obj["i_cnt"].Str);

                                if (itmeCnt >= rCnt)
                                {
                                    Slot_Item_Num[i].color = Color.white;
                                }
                                else
                                {
                                    Slot_Item_Num[i].color = Color.gray;
                                    if (makingBtn)
                                    {
                                        makingBtn = false;
                                    }
                                }

                                GameManager.StringBuilderRemove();
                                Slot_Item_Num[i].text = GameManager.sb.Append(itmeCnt).Append("/").Append(rCnt).ToString();



                            }
                            else
                            {
                                Slot_Item[i].spriteName = "No";
                                Slot_Item_Num[i].text = string.Empty;

                            }
                        }
                        else
                        {
                            Slot_Item_Num[i].text = string.Empty;
                            Slot_Item[i].spriteName = "No";

                        }
                    }
                }

                string resultName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[351];
                GameManager.StringBuilderRemove();
                Making_Name.text = GameManager.sb.Append("Lv").Append(level).Append(" ").Append(row.txt_name).Append(" ").Append(resultName).ToString();


                // A ston_type of "basic" uses the normal stone sprite and StonAll; any other value
                // uses the high stone sprite and HighStonAll.
                Making_StonSpr.spriteName = row.ston_type == "basic" ? "main-copy_39" : "high_ston"; //상점원래랑 같은 돌멩이 입력
                Making_StonSpr.MakePixelPerfect();
                Making_MoneySpr.spriteName = "main-copy_32";

                GameManager.StringBuilderRemove();
                Makin_Price_ston.text = GameManager.sb.Append("x").Append(row.upgrade_ston).ToString();
                // GetUpgradeGold converts the row's gold value; it is called again below for the
                // comparison.
                Making_Price.text = GameManager.ConvertMoneyToString(CsvRowAurora.GetUpgradeGold(row.upgrade_gold).ToString());

                long stonType = row.ston_type == "basic" ? GameDatabase.GetInstance().gInfoValue.StonAll() : GameDatabase.GetInstance().gInfoValue.HighStonAll();
                BigInteger moneyType = GameManager.GetAllMoney();

                if (stonType < row.upgrade_ston)
                {
                    Makin_Price_ston.color = Color.gray;
                    if (makingBtn)
                    {
                        makingBtn = false;
                    }
                }
                else
                {
                    Makin_Price_ston.color = Color.white;
                }

                if (moneyType < CsvRowAurora.GetUpgradeGold(row.upgrade_gold))
                {
                    Making_Price.color = Color.gray;
                    if (makingBtn)
                    {
                        makingBtn = false;
                    }
                }
                else
                {
                    Making_Price.color = Color.white;
                }

                // At max level the material checks are skipped, so makingBtn can stay true; the
                // effect then shows, but the hidden button gets no tag.
                if (makingBtn)
                {
                    NGUITools.SetActive(onEffect, true);
                    if (!levelGo)
                    {
                        MakingButton.bt = ButtonTag.MakingSpecial_Start;
                        MakingButton.etcNumber = aIdx;
                    }
                    else
                    {
                        MakingButton.bt = ButtonTag.None;
                        MakingButton.etcNumber = -1;
                    }
                    Making_Name.color = Color.white;
                    MakingBTNSpr.spriteName = "making_start_bg";
                }
                else
                {
                    NGUITools.SetActive(onEffect, false);
                    MakingButton.bt = ButtonTag.None;
                    MakingButton.etcNumber = -1;
                    Making_Name.color = Color.gray;
                    MakingBTNSpr.spriteName = "making_start_bg_gray";
                }

            }
        }
        else if (idx == -1)
        {
            NGUITools.SetActive(onEffect, false);
            MakingButton.bt = ButtonTag.None;

            Making_Price.text = string.Empty;

            Makin_Price_ston.text = string.Empty;
            Making_Name.text = string.Empty;
            MakingBTNSpr.spriteName = "making_start_bg_gray";

            Making_Icon.spriteName = "No";
            Making_ResultPercent.text = string.Empty;
            Making_Explanation.text = string.Empty;
            Making_StonSpr.spriteName = string.Empty;
            Making_MoneySpr.spriteName = string.Empty;

            for (int i = 0; i < Slot_Item_Num.Length; ++i)
            {
                Slot_Item_Num[i].text = string.Empty;
                Slot_Item[i].spriteName = "No";

            }
        }


    }
}
