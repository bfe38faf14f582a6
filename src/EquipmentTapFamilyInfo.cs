/*
 * Fills one scroll-list row for the family member at index idx. It reads the owned level from
 * "userData7", the sword level from "userData0", display strings from text tables and the current
 * money from GameManager, then sets the icon, labels, background, button sprites and button tag. A
 * level of 0 means the member is not owned: the row is dimmed, and the purchase state depends on
 * sword level, the previous member's level and money. Owned members show damage, a rate, and
 * either MAX at level 200, an affordable upgrade price or a shortage message. All text is built in
 * the shared GameManager.sb, so each build clears it first.
 */
using UnityEngine;
using System.Collections.Generic;
using ScottGarland;

/// <summary>
/// One row of the family list; all visuals are rewritten by SetData.
/// </summary>
public class EquipmentTapFamilyInfo : cUIScrollListBase
{
    /// <summary>
    /// Set to "list_family_&lt;idx&gt;" and tinted black while the member is not owned.
    /// </summary>
    [SerializeField]
    UISprite sprite_icon;
    /// <summary>
    /// Only element 0 is used, switched between "POP-up-copy_42" (blocked) and "POP-up-copy_45"
    /// (available or maxed).
    /// </summary>
    [SerializeField]
    UISprite[] sprite_bg;
    /// <summary>
    /// Indices used: 0 name or level with name, 1 rate, 2 price, 3 status message, 4 damage bonus.
    /// </summary>
    [SerializeField]
    UILabel[] label_equipment;
    /// <summary>
    /// Its equipB tag is InventoryFamilyLvUp only when buying or upgrading is currently allowed;
    /// otherwise it stays None.
    /// </summary>
    [SerializeField]
    private EquipmentInfoButton equipBtn;

    string dataNamedd;
    string equipNamedd;
    /// <summary>
    /// Last index given to SetData, replayed by RefreshData.
    /// </summary>
    public int idxx;
    public int text_dixx;
    [SerializeField]
    Color[] mColor;

    /// <summary>
    /// Both elements are shown only at level 200 or more.
    /// </summary>
    [SerializeField]
    UISprite[] sprite_maxLv;

    [SerializeField]
    UISprite sprite_sword;

    /// <summary>
    /// Price outline colours: [0] when affordable, [1] when blocked.
    /// </summary>
    [SerializeField]
    Color[] color_priceTxt;

    /// <summary>
    /// Rebuilds the row for the stored idxx, so SetData must have run at least once.
    /// </summary>
    public void RefreshData()
    {
        SetData(idxx);
    }

    public void SetData(int idx)
    {
        idxx = idx;

        // Requirement messages are pieced as s0, then a name or s1, then a level number, then s2;
        // only s0 has literal "\n" turned into line breaks.
        string s0 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[379].Replace("\\n","\n");
        string s2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[380];
        string s1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[381];
 
        // int.Parse throws if the stored level is not a plain integer.
        int nLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData7", idx));

        // The family_name table is offset by one: member idx is at row idx+1, so row idx holds the
        // previous member's name.
        string familyName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("family_name")[idx + 1].ToString();

        // Stays "null" for idx 0, where no previous-member message is built.
        string preName = "null";
        if (idx > 0)
            preName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("family_name")[idx].ToString();

        GameManager.sb.Remove(0, GameManager.sb.Length);
        sprite_icon.spriteName = GameManager.sb.Append("list_family_").Append(idx).ToString();
        sprite_icon.MakePixelPerfect();

        // SetData can run again on the same row through RefreshData, so state set earlier is reset
        // here.
        sprite_maxLv[0].alpha = 0;
        sprite_maxLv[1].alpha = 0;

        label_equipment[4].text = string.Empty;


        //가족 공격력 퍼센트
        float moneyP = GameDatabase.GetInstance().gInfoValue.mFamilySrdDmgPerc[idx] * 100;

        //가족 공격력
        long moneyA = GameDatabase.GetInstance().gInfoValue.mFamilyDmg[idx];
        // Damage plus a bonus fraction, truncated to long; e.g. base 1000 with Jewelry3_Ability()
        // 0.25 gives 1000 + 250 = 1250.
        long money = (long)(moneyA * GameDatabase.GetInstance().gInfoValue.Jewelry3_Ability()) + moneyA;

        int swordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        // One member slot per 10 sword levels; e.g. sword level 37 gives 3, enough for idx 0 to 2.
        int maxFamMemberLv = (int)System.Math.Truncate(swordLv * 0.1f);
        

        //가족 구매버튼
        equipBtn.equipB = EquipButtonTag.None;


        // Total money as BigInteger, compared against every price below.
        BigInteger moneyI = GameManager.GetAllMoney();

        // Level 0 means the member has not been bought yet.
        if (nLevel == 0)
        {
            // The first purchase is priced 0, so the money test below passes whenever money is not
            // negative.
            long nowLevel = 0;

            
            equipBtn.EquipmentNumber(idx, "null", nowLevel, "null");
            
            

            // The locked look is applied first; the branches below override only what differs.
            label_equipment[1].text = "[838383FF]? ? ? ? ? ? ? ?[-]";
            label_equipment[4].text = "[838383FF]? ? ? ? ? ? ? ?[-]";
            
            sprite_icon.color = Color.black;
            label_equipment[0].text = familyName;
            equipBtn.BtnSpr.spriteName = "main-copy_61";
            equipBtn.BtnSpr_img.spriteName = "main-copy_14";
            sprite_bg[0].spriteName = "POP-up-copy_42";
            label_equipment[3].color = Color.red;
            label_equipment[3].effectStyle = UILabel.Effect.Outline8;

            // The first member needs only sword level 10 (maxFamMemberLv of 1) and no previous
            // member.
            if (idx == 0)
            {
                if(maxFamMemberLv >= 1)
                {
                    if (moneyI >= (BigInteger) nowLevel)
                    {
                        equipBtn.equipB = EquipButtonTag.InventoryFamilyLvUp;
                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        label_equipment[2].text = GameManager.sb.Append(GameManager.ConvertMoneyToString(nowLevel.ToString())).ToString();
                        label_equipment[2].color = Color.white;
                        label_equipment[2].effectColor = color_priceTxt[0];
                        label_equipment[3].text = string.Empty;
                        equipBtn.BtnSpr.spriteName = "main3_07";
                        equipBtn.BtnSpr_img.spriteName = "main-copy_14";
                        sprite_bg[0].spriteName = "POP-up-copy_45";
                        
                        label_equipment[4].text = "[838383FF]? ? ? ? ? ? ? ?[-]";
                    }
                    else
                    {
                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        label_equipment[2].text = GameManager.sb.Append(GameManager.ConvertMoneyToString(nowLevel.ToString())).ToString();
                        label_equipment[2].effectColor = color_priceTxt[1];
                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        label_equipment[3].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[361].Replace("\\n", "\n");
                        equipBtn.BtnSpr.spriteName = "main-copy_61";
                    }
                }
                else
                {
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    label_equipment[2].text = GameManager.sb.Append("??,???").ToString();
                    label_equipment[2].effectColor = color_priceTxt[1];

                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    // Message for idx 0 with the fixed required level "10".
                    var msg = GameManager.sb.Append(s0).Append(s1).Append("10").Append(s2).ToString();
                    label_equipment[3].text = msg;
                    equipBtn.BtnSpr.spriteName = "main-copy_61";
                }
                
                

            }
            else if(idx >= 1)
            {
                // Member idx needs sword level (idx+1)*10; e.g. idx 2 needs 30.
                if(maxFamMemberLv >= (idx + 1))
                {
                    // The previous member must reach level 20; this is tested before money, so its
                    // message takes priority.
                    if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData7", idx - 1)) < 20)
                    {
                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        label_equipment[2].text = GameManager.sb.Append("??,???").ToString();
                        label_equipment[2].effectColor = color_priceTxt[1];

                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        var msg = GameManager.sb.Append(s0).Append(preName).Append("\n20").Append(s2).ToString();
                        label_equipment[3].text = msg;
                    }
                    else if (moneyI < (BigInteger) nowLevel)
                    {
                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        label_equipment[2].text = GameManager.sb.Append(GameManager.ConvertMoneyToString(nowLevel.ToString())).ToString();
                        label_equipment[2].effectColor = color_priceTxt[1];
                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        label_equipment[3].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[361].Replace("\\n", "\n");
                    }
                    else
                    {
                        // Only this branch turns the icon white for an unowned member; the idx 0
                        // buy branch leaves it black.
                        sprite_icon.color = Color.white;

                        equipBtn.equipB = EquipButtonTag.InventoryFamilyLvUp;
                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        label_equipment[2].text = GameManager.sb.Append(GameManager.ConvertMoneyToString(nowLevel.ToString())).ToString();
                        label_equipment[2].color = Color.white;
                        label_equipment[2].effectColor = color_priceTxt[0];
                        label_equipment[3].text = string.Empty;
                        equipBtn.BtnSpr.spriteName = "main3_07";
                        equipBtn.BtnSpr_img.spriteName = "main-copy_14";
                        sprite_bg[0].spriteName = "POP-up-copy_45";
                        label_equipment[4].text = "[838383FF]? ? ? ? ? ? ? ?[-]";
                    }
                }
                else
                {
                    // With too low a sword level, the previous-member message still wins if that
                    // member is below 20.
                    if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData7", idx - 1)) < 20)
                    {
                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        label_equipment[2].text = GameManager.sb.Append("??,???").ToString();
                        label_equipment[2].effectColor = color_priceTxt[1];

                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        var msg = GameManager.sb.Append(s0).Append(preName).Append("\n20").Append(s2).ToString();
                        label_equipment[3].text = msg;
                    }
                    else
                    {
                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        label_equipment[2].text = GameManager.sb.Append("??,???").ToString();
                        label_equipment[2].effectColor = color_priceTxt[1];

                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        // Shows the sword level needed for this slot; e.g. idx 3 gives 40.
                        var msg = GameManager.sb.Append(s0).Append(s1).Append((idx + 1) * 10).Append(s2).ToString();
                        label_equipment[3].text = msg;
                    }
                }
                
            }

        }
        else
        {
            // Price of the next level, taken from FamilyClass.mUpPrice for the current level.
            BigInteger nowLevel = FamilyClass.mUpPrice(nLevel);

            equipBtn.EquipmentNumber(idx, "null", 0, "null");



            sprite_icon.color = Color.white;
            GameManager.sb.Remove(0, GameManager.sb.Length);
            // Produces "LV<level>, <name>" using the same offset name row as familyName.
            label_equipment[0].text = GameManager.sb.Append("LV").Append(nLevel).Append(", ").Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("family_name")[idx + 1]).ToString();
            GameManager.sb.Remove(0, GameManager.sb.Length);

            GameManager.sb.Remove(0, GameManager.sb.Length);
            // Damage including the jewelry bonus, wrapped in a colour tag.
            label_equipment[4].text = GameManager.sb.Append("[E84400]+").Append(GameManager.ConvertMoneyToString(money.ToString())).Append("[-]").ToString();

            // The base interval drops 0.1 per index, then 0.01 per level, with the level counted
            // up to 100, so at most 1.0 is removed.
            float addTime = 2.8f - (idx * 0.1f);
            int buyCnt = nLevel;
            if (buyCnt > 100)
                buyCnt = 100;

            float calcTimer = addTime - ((float)buyCnt * 0.01f);
            // Relic 0 shortens the interval by 20 percent.
            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(0))
                calcTimer -= calcTimer * 0.2f;

            // The shown value is the inverse of the interval; e.g. idx 2, level 50: 2.6 - 0.5 =
            // 2.1, with the relic 1.68, giving 1/1.68, shown as "0.595".
            calcTimer = 1 / calcTimer;
            string overview = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[382];
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_equipment[1].text = GameManager.sb.Append(overview).Append(calcTimer.ToString("N3")).Append("h/s[-]").ToString();
            

            #region 가족 MaxLv 제거
            // At level 200 or more, no price is shown, the button sprites become "No", and equipB
            // stays None.
            if (nLevel >= 200)
            {
                label_equipment[2].text = string.Empty;
                label_equipment[3].text = "※ MAX ※";
                label_equipment[3].color = Color.black;
                label_equipment[3].effectStyle = UILabel.Effect.None;
                equipBtn.BtnSpr.spriteName = "No";
                equipBtn.BtnSpr_img.spriteName = "No";
                sprite_maxLv[0].alpha = 1;
                sprite_maxLv[1].alpha = 1;
                sprite_bg[0].spriteName = "POP-up-copy_45";
            }
            else if (moneyI >= (BigInteger) nowLevel)
            {
                equipBtn.equipB = EquipButtonTag.InventoryFamilyLvUp;
                GameManager.sb.Remove(0, GameManager.sb.Length);
                label_equipment[2].text = GameManager.sb.Append(GameManager.ConvertMoneyToString(nowLevel.ToString())).ToString();
                label_equipment[2].color = Color.white;
                label_equipment[2].effectColor = color_priceTxt[0];
                label_equipment[3].text = string.Empty;
                equipBtn.BtnSpr.spriteName = "main3_07";
                equipBtn.BtnSpr_img.spriteName = "main-copy_14";
                sprite_bg[0].spriteName = "POP-up-copy_45";
            }
            else
            {
                GameManager.sb.Remove(0, GameManager.sb.Length);
                label_equipment[2].text = GameManager.sb.Append(GameManager.ConvertMoneyToString(nowLevel.ToString())).ToString();
                label_equipment[2].effectColor = color_priceTxt[1];
                label_equipment[3].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[361].Replace("\\n", "\n");
                label_equipment[3].color = Color.red;
                label_equipment[3].effectStyle = UILabel.Effect.Outline8;

                equipBtn.BtnSpr.spriteName = "main-copy_61";
                equipBtn.BtnSpr_img.spriteName = "main-copy_14";
                sprite_bg[0].spriteName = "POP-up-copy_42";
            }
            #endregion

        }

    }
}
