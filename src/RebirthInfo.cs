/*
 * One row of the rebirth list, for the rebirth at index iiddxx. SetData reads the stored level,
 * currency balances and table costs, and picks diamonds or rebirth stones as the level-up
 * currency. It then sets up the level-up button through rIb's tag, the sell button through
 * rIb_Sell, and the effect text. Held rebirths get sell and level-up controls, cap handling and a
 * formatted effect value. Unheld ones have every price blanked and both buttons disarmed. The row
 * passes itself to rIb so the evolution actions receive it and can call RefreshData.
 */
using System.Collections.Generic;
using UnityEngine;

public class RebirthInfo : cUIScrollListBase
{
    [SerializeField]
    private UISprite sprite_icon;
    [SerializeField]
    private UISprite sprite_bg;
    [SerializeField]
    private UILabel[] label_rebirth;
    /// <summary>
    /// Level-up button. SetData sets its tag, cost state and its rInfo back-reference to this row.
    /// </summary>
    public RebirthInfoButton rIb;

    /// <summary>
    /// Sell button. It gets a tag from SellBtn, or is cleared to None for unheld rebirths.
    /// </summary>
    [SerializeField]
    private RebirthInfoButton rIb_Sell;

    public int iiddxx;

    [SerializeField]
    private int mmaaxxLLvv = 10;

    [SerializeField]
    private int nnoowwLLvv;

    /// <summary>
    /// Indexed by RebirthTextColor values: Original and NotHave colour the caption, LevelUp and
    /// Sell outline the button texts.
    /// </summary>
    [SerializeField]
    private Color[] color_upcnt;

    [SerializeField]
    private UISprite[] sprite_maxbg;

    [SerializeField]
    private UISprite[] sprite_maxFeather;

    [SerializeField]
    private UILabel[] upgrade_price;

    [SerializeField]
    private UISprite[] spruite_lvUp;

    [SerializeField]
    private UILabel[] sell_price;

    [SerializeField]
    private UISprite[] sell_spr;

    [SerializeField]
    private TweenScale ts_Evolution;
    [SerializeField]
    private UISprite us_Evolution;
    [SerializeField]
    private UISprite upBtnSpr;

    public void RefreshData()
    {
        SetData(iiddxx);
    }

    /// <summary>
    /// Used when the rebirth is capped. The level-up tag becomes MaxLevel, which does nothing on
    /// click, the cost text is cleared and both feather sprites are shown. If BoolEvolution passes
    /// the caption reads "C-MAX"; otherwise the button sprite is reset and the caption comes from
    /// etc_string entry 513.
    /// </summary>
    private void ReliceMaxLevel() {
        rIb.rebirthB = RebirthButtonTag.MaxLevel;

        bool evolution = Relice.getInstance().BoolEvolution(iiddxx);

        if (evolution)
            upgrade_price[1].text = "C-MAX";
        else {
            upBtnSpr.spriteName = "rebirthbuttonspr";
            upBtnSpr.MakePixelPerfect();
            upgrade_price[1].text = GameDatabase.EtcStringLoad("etc_string", 513);
        }

        upgrade_price[0].text = string.Empty;
        sprite_maxFeather[0].alpha = 1f;
        sprite_maxFeather[1].alpha = 1f;
    }

    public void SetData(int idx) {
        //부활관련 정보
        iiddxx = idx;
        // The back-reference is set on every call so the button's evolution handlers receive this
        // row.
        rIb.rInfo = this;

        GameManager.sb.Remove(0, GameManager.sb.Length);
        sprite_icon.spriteName = GameManager.sb.Append("top_buff_").Append(idx).ToString();
        sprite_icon.MakePixelPerfect();

        // The name table is offset by one from the rebirth index, so index 0 reads entry 1.
        string rTitle = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_name")[idx + 1];

        int rLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", idx));

        // Slot 1 of "userData0" is the balance checked against stone level-up costs. Slot 4 is the
        // balance SellBtn checks against the sell price.
        long userStone = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",1));
        bool equipCheck = false;
        int stoneCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));//stone

        long up_ston_cnt = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_up_point")[rLv]);
        // mRelicsProssAllCount selects the extra count-based sell price in
        // "rebirth_cnt_sell_ston".
        int stone_cnt = GameDatabase.GetInstance().rDataReturn.mRelicsProssAllCount;
        
        bool evolutionChk = Relice.getInstance().BoolEvolution(idx);

        int maxLvCheck = 10;

        ////상위 부활 : 부활보유시 이펙트, 현재 Lv 10단위시 이펙트
        if (rLv >= 11) {
            // At level 11 and above the evolution effect is shown only when BoolEvolution passes;
            // without it, the effect is left as it was. Below 11 the effect is hidden and its
            // tween stopped.
            if (evolutionChk) {
                if (!ts_Evolution.enabled)
                    ts_Evolution.enabled = true;

                us_Evolution.alpha = 1f;
                us_Evolution.spriteName = Relice.getInstance().EvolutionEffectBgName(rLv);
            }
        }
        else { //현재 Lv10단위시 이펙트
            if (ts_Evolution.enabled)
                ts_Evolution.enabled = false;

            us_Evolution.alpha = 0f;
        }


        //레벨업때 쓰이는 정보
        bool mUpcount = false;

        // ReliceLevelUpType picks the currency for the current level. The cost is then read again
        // from "val_relice_upDia" or "rebirth_up_point" at index rLv, replacing the earlier value.
        if (Relice.getInstance().ReliceLevelUpType(rLv)) {//다이아로 레벨업 하는 부활
            mUpcount = true;
            up_ston_cnt = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("val_relice_upDia")[rLv]);
            upBtnSpr.spriteName = "diamond";
            upBtnSpr.MakePixelPerfect();
        }
        else { //일반 부활석으로 레벨업 하는 부활
            mUpcount = false;
            up_ston_cnt = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_up_point")[rLv]);
            upBtnSpr.spriteName = "rebirthbuttonspr";
            upBtnSpr.MakePixelPerfect();
        }
        
        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(idx)) { //보유 스킬
            equipCheck = true;

            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_rebirth[0].text = GameManager.sb.Append("Lv").Append(rLv).Append(", ").Append(rTitle).ToString();
            // The sell price is the level-based price at rLv - 1 plus the count-based price, so 3
            // and 2 show "x5"; level 1 reads the first entry.
            int s_sell_cnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_sell_ston")[rLv - 1]);
            int s_cnt_sell = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_cnt_sell_ston")[stone_cnt]);

            GameManager.sb.Remove(0, GameManager.sb.Length);
            sell_price[0].text = GameManager.sb.Append("x").Append(s_sell_cnt + s_cnt_sell).ToString();

            // SellBtn rewrites sell_price[0] with the same total and decides whether selling is
            // allowed against stoneCnt.
            SellBtn(stoneCnt, s_sell_cnt + s_cnt_sell, rLv, iiddxx);

            // The level-up cost sprite is made visible for every held rebirth; UpButton then sets
            // its colour.
            spruite_lvUp[1].alpha = 1f;
            if (!mUpcount) {
                // Stone levels are armed when the stone balance covers the cost; diamond levels
                // are armed when DiamondAll covers it.
                if (userStone >= up_ston_cnt) {
                    userStone = up_ston_cnt;
                    UpButton(true);
                }
                else
                    UpButton(false);
            }
            else {//다이아로 레벨업 하는 부활
                int dAll_Check = GameDatabase.GetInstance().gInfoValue.DiamondAll();

                if (up_ston_cnt <= dAll_Check)
                    UpButton(true);
                else
                    UpButton(false);
            }


            // The dimmed background is used only when the stone balance is below the level-up cost
            // and stoneCnt is below the sell price.
            if (userStone < up_ston_cnt && stoneCnt < s_sell_cnt + s_cnt_sell)
                sprite_bg.spriteName = "POP-up-copy_42";
            else
                sprite_bg.spriteName = "POP-up-copy_45";

            // Below level 10 the row shows the normal level-up caption and cost. From 10 upward
            // one of the cap branches below applies.
            if (rLv < maxLvCheck) {
                upBtnSpr.spriteName = "rebirthbuttonspr";
                upBtnSpr.MakePixelPerfect();
                upgrade_price[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[323];
                upgrade_price[0].text = up_ston_cnt.ToString();
                sprite_maxbg[0].spriteName = "POP-up-copy_34";
                sprite_maxbg[1].spriteName = "POP-up-copy_34";
                sprite_maxFeather[0].alpha = 0f;
                sprite_maxFeather[1].alpha = 0f;
            }
            else { //최대 LEVEL일때 
                // Levels from 11 up to RelicsMaxLevel - 1 still show a cost, but the tag becomes
                // EvolutionLevelUpNoti, replacing whatever UpButton set. At RelicsMaxLevel or
                // above the row is capped. That leaves level 10: with BoolEvolution it offers
                // evolution, otherwise it is capped.
                if (rLv >= 11 && rLv < GameDatabase.GetInstance().gInfoValue.RelicsMaxLevel) //C-max 돌파전
                {
                    upgrade_price[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[322];
                    upgrade_price[0].text = up_ston_cnt.ToString();
                    rIb.rebirthB = RebirthButtonTag.EvolutionLevelUpNoti;
                    sprite_maxFeather[0].alpha = 0f;
                    sprite_maxFeather[1].alpha = 0f;
                }
                else if (rLv >= 11 && rLv >= GameDatabase.GetInstance().gInfoValue.RelicsMaxLevel) //C-max
                    ReliceMaxLevel();
                else if (evolutionChk) //C 돌파하기전
                {
                    rIb.rebirthB = RebirthButtonTag.EvolutionLevelUpNoti;
                    upgrade_price[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[324];
                    upgrade_price[0].text = up_ston_cnt.ToString();
                    sprite_maxFeather[0].alpha = 0f;
                    sprite_maxFeather[1].alpha = 0f;
                }
                else //C 돌파 랭크까지 최대레벨일때
                    ReliceMaxLevel();

            }
        }
        else { //미보유 스킬
            // Both buttons get None, so neither does anything on click.
            rIb_Sell.rebirthB = RebirthButtonTag.None;
            rIb.rebirthB = RebirthButtonTag.None;

            label_rebirth[0].text = rTitle;
            sprite_maxbg[0].spriteName = "POP-up-copy_34";
            sprite_maxbg[1].spriteName = "POP-up-copy_34";
            sprite_bg.spriteName = "POP-up-copy_42";
            sprite_maxFeather[0].alpha = 0f;
            sprite_maxFeather[1].alpha = 0f;
            // The "No" sprite and zero alpha hide both button graphics.
            spruite_lvUp[0].spriteName = "No";
            spruite_lvUp[1].alpha = 0f;
            sell_spr[0].spriteName = "No";
            sell_spr[1].alpha = 0f;
            upgrade_price[0].text = string.Empty;
            upgrade_price[1].text = string.Empty;
            sell_price[0].text = string.Empty;
            sell_price[1].text = string.Empty;
        }

        // Copies level, index and cost into the level-up button for its click handler. A level of
        // zero leaves the button's earlier values in place.
        if (rLv != 0)
            rIb.RebirthState(rLv, idx, up_ston_cnt);

        //부활 효과 문구
        int rs = idx;
        // This rebirth's rebrithValue entry supplies the numbers placed into the effect text.
        float etem = GameDatabase.GetInstance().rDataReturn.rebrithValue[rs];

        if (equipCheck) {
            sprite_icon.color = Color.white;
            label_rebirth[3].color = color_upcnt[(int)RebirthTextColor.Original];

            string[] StrArray = null;
            if (idx == (int)Relice.ReliceTag.PocketMonster_1) //포켓몬 '몬스터볼 ' 부활 텍스트용
                StrArray = new string[2];
            else
                StrArray = new string[1];

            GameManager.StringBuilderRemove();
            // Most rebirths show their value as a percentage with two decimals, so 0.125 becomes
            // "12.50". The listed cases instead show it raw, rounded, or shifted.
            switch (idx) { //부활마다 들어가는 값 설정
                case (int)Relice.ReliceTag.PocketMonster_1:
                    // The first value is rebrithValue times 100, truncated. The second is the
                    // relic level times 10, so level 3 gives "30".
                    int pt_dopted_check = (int)(GameDatabase.GetInstance().rDataReturn.rebrithValue[(int)Relice.ReliceTag.PocketMonster_1] * 100f);
                    int drone_agro_per = GameDatabase.GetInstance().rDataReturn.mRelicsLevel[(int)Relice.ReliceTag.PocketMonster_1] * 10;
                    StrArray[0] = pt_dopted_check.ToString();
                    StrArray[1] = drone_agro_per.ToString();
                    break;
                case (int)Relice.ReliceTag.PocketMonster_3:
                    StrArray[0] = etem.ToString();
                    break;
                case (int)Relice.ReliceTag.PocketMonster_4:
                    // Rounded to the nearest integer, so 0.255 times 100 gives "26" rather than a
                    // truncated 25.
                    int skill_point = Mathf.RoundToInt(GameDatabase.GetInstance().rDataReturn.rebrithValue[(int)Relice.ReliceTag.PocketMonster_4] * 100f);
                    StrArray[0] = skill_point.ToString();
                    break;
                case (int)Relice.ReliceTag.PocketMonster_8:
                    // Scaled by 10 and reduced by 10, so 1.25 gives "2.50".
                    float f_point_5 = etem * 10f - 10f;
                    string f_point_str = f_point_5.ToString("N2");
                    StrArray[0] = f_point_str.ToString();
                    break;
                case (int)Relice.ReliceTag.PocketMonster_17:
                case (int)Relice.ReliceTag.PocketMonster_18:
                case (int)Relice.ReliceTag.PocketMonster_19:
                case (int)Relice.ReliceTag.PocketMonster_20:
                case (int)Relice.ReliceTag.Angel_7:
                case (int)Relice.ReliceTag.Angel_8:
                    StrArray[0] = etem.ToString("N2");
                    break;
                default:
                    StrArray[0] = (etem * 100f).ToString("N2");
                    break;
            }

            string point_str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_info")[idx + 1].Replace("\\n", "\n");
            // StringChangeInput fills the effect template with StrArray. The template table is
            // offset by one, like the name table.
            string str_point2 = GameDatabase.GetInstance().StringChangeInput(point_str, StrArray);
            label_rebirth[1].text = str_point2;
                       
            string str_title = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[326].Replace("\\n", "\n");
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_rebirth[3].text = GameManager.sb.Append(str_title).ToString();
        }
        else {
            sprite_icon.color = Color.black;
            label_rebirth[3].color = color_upcnt[(int)RebirthTextColor.NotHave];
            // An unheld rebirth shows its relic description instead of the filled effect text.
            label_rebirth[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("relics_info")[idx + 1].Replace("\\n", "\n");

            string str_title = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[326].Replace("\\n", "\n");
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_rebirth[3].text = GameManager.sb.Append(str_title).ToString();
        }
    }

    /// <summary>
    /// Sets the sell price and caption, then arms selling only when ston_all_cnt covers the price;
    /// 5 against a price of 5 arms it. Arming stores the level and index on rIb_Sell for the click.
    /// Disarming sets them to -1 and greys the labels.
    /// </summary>
    private void SellBtn(int ston_all_cnt, int sell_ston_cnt, int rbt_lv, int idx) {
        sell_spr[1].alpha = 1f;
        GameManager.sb.Remove(0, GameManager.sb.Length);
        sell_price[0].text = GameManager.sb.Append("x").Append(sell_ston_cnt).ToString();
        sell_price[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[327];

        if (ston_all_cnt >= sell_ston_cnt) {
            rIb_Sell.rebirthB = RebirthButtonTag.RebirthSell;
            rIb_Sell.nowLevel = rbt_lv;
            rIb_Sell.idxxx = idx;
            sell_price[0].color = Color.white;
            sell_price[1].color = Color.white;
            sell_price[0].effectColor = color_upcnt[(int)RebirthTextColor.Sell];
            sell_price[1].effectColor = color_upcnt[(int)RebirthTextColor.Sell];
            sell_spr[0].spriteName = "main-copy_60";
            sell_spr[1].color = Color.white;
            sell_price[0].color = Color.white;
            sell_price[1].color = Color.white;
        }
        else {
            rIb_Sell.rebirthB = RebirthButtonTag.None;
            rIb_Sell.nowLevel = -1;
            rIb_Sell.idxxx = -1;
            sell_price[0].color = Color.gray;
            sell_price[1].color = Color.grey;
            sell_price[0].effectColor = Color.black;
            sell_price[1].effectColor = Color.black;
            sell_spr[0].spriteName = "main-copy_61";
            sell_spr[1].color = Color.gray;
            sell_price[0].color = Color.gray;
            sell_price[1].color = Color.gray;
        }
    }

    /// <summary>
    /// Switches the level-up button between armed and off. Armed means tag RebirthLevelUp, white
    /// text and the LevelUp outline. Off means tag None, grey text and a black outline. Later cap
    /// handling in SetData may replace the tag set here.
    /// </summary>
    private void UpButton(bool boo) {
        if (boo)
        {
            rIb.rebirthB = RebirthButtonTag.RebirthLevelUp;
            spruite_lvUp[0].spriteName = "main3_07";
            spruite_lvUp[1].color = Color.white;
            upgrade_price[0].color = Color.white;
            upgrade_price[1].color = Color.white;
            upgrade_price[0].effectColor = color_upcnt[(int)RebirthTextColor.LevelUp];
            upgrade_price[1].effectColor = color_upcnt[(int)RebirthTextColor.LevelUp];
        }
        else
        {
            rIb.rebirthB = RebirthButtonTag.None;
            spruite_lvUp[0].spriteName = "main-copy_61";
            spruite_lvUp[1].color = Color.gray;
            upgrade_price[0].color = Color.gray;
            upgrade_price[1].color = Color.gray;
            upgrade_price[0].effectColor = Color.black;
            upgrade_price[1].effectColor = Color.black;
        }
    }
}
