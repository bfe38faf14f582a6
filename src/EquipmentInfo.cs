/*
 * Fills one row of an upgrade list from game data and sets how its upgrade button looks and acts.
 * SetData branches on idx: any value below 4 is a levelled item whose level is read from dataName,
 * 4 is the pet entry and 5 is the bonus-damage entry. Each branch builds its label text in the
 * shared GameManager.sb builder and compares the upgrade price with GameManager.GetAllMoney() and
 * with level caps. It then calls ButtonClocking to choose the enabled, disabled or max look. The
 * index and data key are kept in fields so RefreshData can rebuild the same row later.
 */
using UnityEngine;

/// <summary>
/// Renders one list row; the label_equipment and sprite_bg arrays are indexed by fixed slots, so
/// the serialized arrays must have at least 6 labels and 3 backgrounds.
/// </summary>
public class EquipmentInfo : cUIScrollListBase
{
    [SerializeField]
    private UISprite sprite_icon;
    [SerializeField]
    private UISprite[] sprite_bg;
    [SerializeField]
    private UILabel[] label_equipment;
    [SerializeField]
    private EquipmentInfoButton equipBtn;

    /// <summary>
    /// idx picks the row kind and dataName is the database key for the level of items below 4;
    /// every int.Parse here throws if the stored value is not an integer string.
    /// </summary>
    public void SetData(int idx, string dataName)
    {
        // Stored before branching so RefreshData replays the same index for every row kind,
        // including 4 and 5, which never set dataName.
        this.idxx = idx;
        // Read once here and compared with each branch's price; equal balance and price counts as
        // affordable.
        var curBal = GameManager.GetAllMoney();
        var CharLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        // Both max markers are hidden first so a MAX state from an earlier call does not remain
        // when the row is rebuilt with a lower level.
        sprite_maxLv[0].alpha = 0;
        sprite_maxLv[1].alpha = 0;
        // Heights are reset because idx 5 enlarges labels 0 and 1 and a later call with another
        // idx must start from these defaults.
        label_equipment[1].height = 12;
        label_equipment[0].height = 25;
        if (idx < 4)
        {
            label_equipment[1].color = Color.black;
            label_equipment[5].text = string.Empty;
            var EquipLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData(dataName, idx));
            long price = 0;

            // Price -1 marks the level-100 cap; later checks test for -1 to show MAX instead of
            // comparing the price with the balance.
            if (EquipLevel < 100)
            {
                price = GameDatabase.GetInstance().gInfoValue.EquipmentLevelUpPrice(idx);
            }
            else if (EquipLevel >= 100)
            {
                price = -1;
            }

            this.idxx = idx;
            this.dataName = dataName;

            // imgnum picks both the sprite suffix and the entry in the item's name table: level 9
            // gives 0, 35 gives 3, 100 gives 10 then 9.
            int imgnum = 0;
            if (EquipLevel >= 10)
            {
                imgnum = (int)System.Math.Truncate(EquipLevel * 0.1f);
            }
            // Exact multiples of ten stay on the lower image, so level 30 becomes 2 while level 31
            // becomes 3; 10 gives 0 like levels 1 to 9.
            if (EquipLevel >= 10 && EquipLevel <= 150 && EquipLevel % 10 == 0)
            {
                imgnum--;
            }

            // Converts the stored fraction to a percent: 0.25 becomes 25, and the hat case scales
            // it again by 0.1 to 2.5, shown with N2 as 2.50 plus the percent sign.
            float percent = GameDatabase.GetInstance().gInfoValue.mEquipValue[idx] * 100;

            switch (idx)
            {
                case 0:
                    equipName = "hat";
                    percent *= 0.1f;
                    // GameManager.sb is one shared builder, so it is emptied before every use and
                    // each result is taken with ToString before the next reset.
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    sprite_icon.spriteName = GameManager.sb.Append("list_hat_").Append(imgnum.ToString()).ToString();
                    string strHpPowerRatio = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[338];
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    label_equipment[1].text = GameManager.sb.Append(strHpPowerRatio).Append(percent.ToString("N2")).Append("%").ToString();
                    break;
                case 1:
                    equipName = "armor";
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    sprite_icon.spriteName = GameManager.sb.Append("list_armor_").Append(imgnum.ToString()).ToString();
                    string strDefencePowerRatio = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[339];
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    label_equipment[1].text = GameManager.sb.Append(strDefencePowerRatio).Append(percent.ToString("N2")).Append("%").ToString();
                    break;
                case 2:
                    equipName = "gloves";
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    sprite_icon.spriteName = GameManager.sb.Append("list_gloves_").Append(imgnum.ToString()).ToString();
                    string strHuntRatio = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[340];
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    label_equipment[1].text = GameManager.sb.Append(strHuntRatio).Append(percent.ToString("N2")).Append("%").ToString();
                    break;
                case 3:
                    equipName = "shoes";
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    sprite_icon.spriteName = GameManager.sb.Append("list_shoes_").Append(imgnum.ToString()).ToString();
                    string strIncomeGoldRatio = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[341];
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    label_equipment[1].text = GameManager.sb.Append(strIncomeGoldRatio).Append(percent.ToString("N2")).Append("%").ToString();
                    break;
            }


            // Resizes the sprite to the new image, so it must follow the spriteName assignment in
            // the switch.
            sprite_icon.MakePixelPerfect();

            // The price label is written only below the cap; at the cap ButtonClocking(2) clears
            // it instead.
            if (EquipLevel < 100)
            {
                string priceE = GameManager.ConvertMoneyToString(GameDatabase.GetInstance().gInfoValue.EquipmentLevelUpPrice(idx).ToString());
                label_equipment[2].text = priceE.ToString();
            }

            GameManager.sb.Remove(0, GameManager.sb.Length);
            // The name comes from the per-item table named by equipName, at position imgnum, so
            // the table needs an entry for every reachable imgnum.
            label_equipment[0].text = GameManager.sb.Append("Lv").Append(EquipLevel.ToString()).Append(", ")
                .Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(equipName)[imgnum]).ToString();

            string userLvtxt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[356];
            string getEquipLvtxt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[357];
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_equipment[4].text = GameManager.sb.Append("\n").Append(userLvtxt).Append(EquipLevel).Append(getEquipLvtxt).ToString();

            label_equipment[4].color = mColor[4];
            label_equipment[4].height = 25;

            // Reaching the character level blocks an upgrade, but a capped item still shows MAX
            // rather than the blocked text.
            if (EquipLevel >= CharLevel)
            {
                // 요거는 장비강화레벨이 캐릭레벨보다 넘었을 때

                if (price == -1)
                {
                    sprite_maxLv[0].alpha = 1;
                    sprite_maxLv[1].alpha = 1;
                    label_equipment[3].text = "※ MAX ※";
                    ButtonClocking(2);
                }
                else
                {
                    // Replace turns the two-character sequence backslash-n stored in the text
                    // table into real line breaks.
                    var noEquipTxt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[360].Replace("\\n", "\n");
                    label_equipment[3].text = noEquipTxt;
                    ButtonClocking(1);
                }
            }
            else
            {
                // The price >= 0 guard keeps the -1 cap marker from passing as affordable, since
                // -1 is always below any balance of zero or more.
                if (price >= 0 && price <= curBal)
                {
                    // 강화가능
                    equipBtn.equipB = EquipButtonTag.EquipLevelUp;
                    label_equipment[3].text = string.Empty;
                    ButtonClocking(0);
                }
                else
                {
                    if (price == -1)
                    {
                        sprite_maxLv[0].alpha = 1;
                        sprite_maxLv[1].alpha = 1;
                        label_equipment[3].text = "※ MAX ※";
                        ButtonClocking(2);
                    }
                    else
                    {
                        // 강화 잔고부족 
                        var noEquipTxt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[361].Replace("\\n", "\n");
                        label_equipment[3].text = noEquipTxt;
                        ButtonClocking(1);
                    }
                }
            }
            // Runs for every item below 4, including blocked and capped ones, so the button
            // receives the -1 price when the item is at the cap.
            equipBtn.EquipmentNumber(idx, equipName, price, dataName);
        }
        else if (idx == 4)
        {
            // Both damage values are shown through ConvertMoneyToString further down, and the boss
            // value also picks a colour.
            long defaltDmg = GameDatabase.GetInstance().pDataReturn.mPetDefaltDmg;
            long bossDmg = GameDatabase.GetInstance().pDataReturn.mPetBossDmg;
            label_equipment[1].color = Color.black;
            sprite_icon.spriteName = "equipList_4";
            sprite_icon.MakePixelPerfect();
            // The pet level is read from slot 9 of userData0 and compared with pocketMaxLv below.
            var PetLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 9));
            string ownEquText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[362];
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_equipment[0].text = GameManager.sb.Append("Lv").Append(PetLevel).Append(", ").Append(ownEquText).ToString();

            string defaltEquText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[363];
            GameManager.sb.Remove(0, GameManager.sb.Length);
            string defaltforText = GameManager.sb.Append(defaltEquText).Append(GameDatabase.GetInstance().pDataReturn.mDefaltCnt).Append("/").Append(GameDatabase.GetInstance().pDataReturn.mPetDefaltLevel).Append(", ").ToString();
            float attackSpdPlus = 1;
            // With relic 0 owned, rebrithValue[0] is added to the base speed: a base of 1.5 and a
            // bonus of 0.5 show 2h/s.
            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(0))
            {
                attackSpdPlus = GameDatabase.GetInstance().pDataReturn.pocketAttackSpd
                    + GameDatabase.GetInstance().rDataReturn.rebrithValue[0];
            }
            else
            {
                attackSpdPlus = GameDatabase.GetInstance().pDataReturn.pocketAttackSpd;
            }
            string atkInterEquText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[364];
            string atkPSEquText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[365];
            GameManager.sb.Remove(0, GameManager.sb.Length);
            string additionalText = GameManager.sb.Append(defaltforText).Append(atkInterEquText).Append(GameDatabase.GetInstance().pDataReturn.mPetBossCnt)
                .Append("/").Append(GameDatabase.GetInstance().pDataReturn.mPetBossLevel).Append(atkPSEquText).Append(attackSpdPlus).Append("h/s").ToString();
            label_equipment[1].text = (additionalText.ToString());

            string defaltDmgText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[366];
            string bossDmgText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[367];
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_equipment[4].text = GameManager.sb.Append(defaltDmgText).Append(GameManager.ConvertMoneyToString(defaltDmg.ToString())).ToString();
            label_equipment[4].height = 10;
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_equipment[5].text = GameManager.sb.Append(bossDmgText).Append(GameManager.ConvertMoneyToString(bossDmg.ToString())).ToString();
            // A zero boss damage uses colour slot 3 and any other value uses slot 4, the colour
            // every branch gives label 4.
            if (GameDatabase.GetInstance().pDataReturn.mPetBossDmg == 0)
            {
                label_equipment[5].color = mColor[3];
            }
            else
            {
                label_equipment[5].color = mColor[4];
            }

            var MaxLevel = GameDatabase.GetInstance().pDataReturn.pocketMaxLv;
            var price = GameDatabase.GetInstance().gInfoValue.GetPetLevelUpPrice();

            // Below the cap the price is shown and compared with the balance; at the cap the
            // result depends on relic 2.
            if (PetLevel < MaxLevel)
            {
                label_equipment[2].text = GameManager.ConvertMoneyToString(price.ToString());

                if (price <= curBal)
                {
                    //강화가능
                    equipBtn.equipB = EquipButtonTag.PetSizeUp;
                    label_equipment[3].text = string.Empty;
                    ButtonClocking(0);
                }
                else
                {
                    //잔고부족
                    label_equipment[3].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[361].Replace("\\n", "\n");
                    ButtonClocking(1);
                }
            }
            else if (PetLevel == MaxLevel && GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(2) == false)
            {
                label_equipment[2].text = GameManager.ConvertMoneyToString(price.ToString());
                label_equipment[3].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[368].Replace("\\n", "\n");
                ButtonClocking(1);
            }
            else if (PetLevel == MaxLevel && GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(2) == true)
            {
                // With relic 2 owned, slot 2 of userData3 decides the state: below 10 the row
                // stays disabled with another message, and 10 or more shows MAX.
                int NumForRelic = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", 2));
                if (NumForRelic < 10)
                {
                    string pricePP = GameManager.ConvertMoneyToString(GameDatabase.GetInstance().gInfoValue.GetPetLevelUpPrice().ToString());
                    label_equipment[2].text = pricePP.ToString();
                    label_equipment[3].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[369].Replace("\\n", "\n");
                    ButtonClocking(1);
                }
                else
                {
                    //MAX
                    sprite_maxLv[0].alpha = 1;
                    sprite_maxLv[1].alpha = 1;
                    label_equipment[3].text = "※ MAX ※";
                    ButtonClocking(2);
                }
            }
        }
        else if (idx == 5)
        {
            // Labels 4 and 5 are cleared because only the pet branch fills them and the row may
            // have shown pet data before.
            label_equipment[1].color = Color.black;
            label_equipment[5].text = string.Empty;
            label_equipment[4].text = string.Empty;
            sprite_icon.spriteName = "equipList_5";
            sprite_icon.MakePixelPerfect();


            // The bonus-damage level is read from slot 2 of userData0 and capped at 130 below.
            var plusDmgLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 2));
            var price = GameDatabase.GetInstance().gInfoValue.GetDamagePlusLevelUpPrice();
            // This reset is consumed by the label 1 text, since the lookup in between does not
            // touch the builder.
            GameManager.sb.Remove(0, GameManager.sb.Length);
            // The taller label fits the line breaks that Replace restores and the newline appended
            // at its end.
            label_equipment[1].height = 50;
            string addDmgEquText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[370].Replace("\\n", "\n");
            label_equipment[1].text = GameManager.sb.Append(addDmgEquText).Append(GameManager.ConvertMoneyToString(GameDatabase.GetInstance().gInfoValue.mDamagePoint.ToString()))
                .Append("\n").ToString();

            // Below 130 the price and level are shown; at 130 or more the same level text is shown
            // with MAX and no price.
            if (plusDmgLv < 130)
            {
                label_equipment[2].text = GameManager.ConvertMoneyToString(price.ToString());
                GameManager.sb.Remove(0, GameManager.sb.Length);
                label_equipment[0].height = 76;
                string adddDmgName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[371].Replace("\\n", "\n");
                label_equipment[0].text = GameManager.sb.Append("\nLv")
                    .Append(plusDmgLv).Append(", ").Append(adddDmgName).ToString();

                // Affordability is checked before the level limit, so a row that is both
                // unaffordable and at the character level shows the balance message.
                if (price <= curBal)
                {
                    if (plusDmgLv >= CharLevel)
                    {
                        //레벨이 캐릭레벨 만큼 도달 했을 때
                        label_equipment[3].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[360].Replace("\\n", "\n");
                        ButtonClocking(1);
                    }
                    else
                    {
                        equipBtn.equipB = EquipButtonTag.PlusDamageUp;
                        label_equipment[3].text = string.Empty;
                        ButtonClocking(0);
                    }
                }
                else
                {
                    //잔고부족
                    label_equipment[3].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[361].Replace("\\n", "\n");
                    ButtonClocking(1);
                }
            }
            else
            {
                sprite_maxLv[0].alpha = 1;
                sprite_maxLv[1].alpha = 1;
                GameManager.sb.Remove(0, GameManager.sb.Length);
                label_equipment[0].height = 76;
                string adddDmgName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[371].Replace("\\n", "\n");
                label_equipment[0].text = GameManager.sb.Append("\nLv")
                    .Append(plusDmgLv).Append(", ").Append(adddDmgName).ToString();
                label_equipment[3].text = "※ MAX ※";
                ButtonClocking(2);
                //MAX
            }
        }
    }

    /// <summary>
    /// Rebuilds the row from the stored idxx and dataName, so it gives a meaningful result only
    /// after SetData has run once.
    /// </summary>
    public void RefreshData()
    {
        SetData(idxx, dataName);
    }

    /// <summary>
    /// Num 0 makes the upgrade button active, 1 makes it inactive and 2 marks the item as capped;
    /// values outside these change nothing.
    /// </summary>
    private void ButtonClocking(int Num)
    {
        switch (Num)
        {
            // The case 0 styling does not touch equipB, so callers set the button tag before
            // calling it.
            case 0:
                label_equipment[2].color = Color.white;
                label_equipment[2].effectColor = color_priceTxt[0];
                equipBtn.BtnSpr.spriteName = "main3_07";
                equipBtn.BtnSpr_img.spriteName = "main-copy_14";
                sprite_bg[0].spriteName = "POP-up-copy_45";
                sprite_bg[1].spriteName = "POP-up-copy_34";
                sprite_bg[2].spriteName = "POP-up-copy_34";
                label_equipment[3].color = mColor[2];
                label_equipment[3].effectStyle = UILabel.Effect.None;
                break;
            // Case 1 leaves label 2's colour and the button image as the last call left them and
            // changes only the effect colour and backgrounds.
            case 1:
                // Clearing equipB makes the button do nothing for this row even though it remains
                // visible.
                label_equipment[2].effectColor = color_priceTxt[1];
                equipBtn.equipB = EquipButtonTag.None;
                equipBtn.BtnSpr.spriteName = "main-copy_61";
                sprite_bg[0].spriteName = "POP-up-copy_42";
                sprite_bg[1].spriteName = "POP-up-copy_34";
                sprite_bg[2].spriteName = "POP-up-copy_34";
                label_equipment[3].color = mColor[1];
                label_equipment[3].effectStyle = UILabel.Effect.Outline8;
                break;
            // Case 2 clears the price text and sets both button sprites to "No".
            case 2:
                equipBtn.equipB = EquipButtonTag.None;
                label_equipment[2].text = string.Empty;
                equipBtn.BtnSpr.spriteName = "No";
                equipBtn.BtnSpr_img.spriteName = "No";
                sprite_bg[0].spriteName = "POP-up-copy_45";
                sprite_bg[1].spriteName = "POP-up-copy_34";
                sprite_bg[2].spriteName = "POP-up-copy_34";
                label_equipment[3].color = mColor[0];
                label_equipment[3].effectStyle = UILabel.Effect.None;
                break;

        }
    }
    /// <summary>
    /// Kept only for RefreshData; set only by items below 4, so the other rows keep whatever value
    /// was stored earlier.
    /// </summary>
    string dataName;
    /// <summary>
    /// Set in the item switch and used both as the name table key and as the name passed to
    /// equipBtn.
    /// </summary>
    string equipName;
    /// <summary>
    /// Public so other code can read which row this is; RefreshData passes it back into SetData.
    /// </summary>
    public int idxx;

    /// <summary>
    /// Colour slots 0 to 2 style the message label in ButtonClocking, and slots 3 and 4 colour the
    /// damage labels, so five entries are needed.
    /// </summary>
    [SerializeField]
    private Color[] mColor;

    /// <summary>
    /// Two markers shown together, with alpha set to 1, whenever a row reaches its cap.
    /// </summary>
    [SerializeField]
    private UISprite[] sprite_maxLv;
    /// <summary>
    /// Entry 0 is the price outline for an active button and entry 1 for an inactive one.
    /// </summary>
    [SerializeField]
    Color[] color_priceTxt;
}
