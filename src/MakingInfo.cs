/*
 * Fills one row of the making list and handles its button. For a basic aura (old) it shows the
 * design icon and name, and for the first four it also shows the owned count over the first value
 * of its mk_ table. A basic row turns grey at a count of 0 or less, and its button is tagged for
 * selection. A special row shows its name and stored level, its tagged button is disabled, and
 * selection goes through button_special instead.
 */
using Boomlagoon.JSON;
using UnityEngine;

public class MakingInfo : cUIScrollListBase
{
    [SerializeField] private UISprite item_Icon;
    [SerializeField] private UILabel item_Text;
    [SerializeField] private UILabel item_Cnt;
    public UISprite[] item_bg;
    [SerializeField] private ButtonMng bm;
    [SerializeField] private string[] datassss;

    [SerializeField] private int a_index;
    [SerializeField] private bool a_sp;

    [SerializeField] private string a_aurora_type = string.Empty;

    public void SetData(int idx, string aurora_type)
    {
        a_index = idx;
        a_aurora_type = aurora_type;

        if(aurora_type == "old")
        {
            GameManager.StringBuilderRemove();
            item_Icon.spriteName = GameManager.sb.Append("design_").Append(idx).ToString();
            item_Text.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[idx];

            string x = GameDatabase.GetInstance().LoadMakingDicData(idx);
            string[] y = GameDatabase.GetInstance().MakingStringChangeArray(x);

            switch (idx)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    GameManager.StringBuilderRemove();
                    // Example: record 2 with field 1 set to 3 and a first mk_2 line of 10 shows
                    // 3/10.
                    string lV_temp = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(GameManager.sb.Append("mk_").Append(idx).ToString())[0];
                    GameManager.StringBuilderRemove();
                    item_Cnt.text = GameManager.sb.Append(y[1]).Append("/").Append(lV_temp).ToString();
                    break;
                default:
                    item_Cnt.text = string.Empty;
                    break;
            }
            datassss = new string[y.Length];
            datassss = y;

            bm.etcNumber = idx;
            bm.bt = ButtonTag.MakingInfo_Choice;

            if (int.Parse(y[1]) > 0)
            {
                item_Text.color = Color.white;
                item_Icon.color = Color.white;
                item_Cnt.color = Color.white;
            }
            else
            {
                item_Text.color = Color.gray;
                item_Icon.color = Color.gray;
                item_Cnt.color = Color.gray;
            }
        }
        else if(aurora_type == "special")
        {
            // Here idx is the row's aura number, and the special index it maps to drives the data
            // lookup and the icon.
            int sp_a_idx = CsvRowAurora.GetSpecialIdx(idx);
            JSONObject dt = SpecialAurora.GetSpecialAUrora(sp_a_idx);
            bm.bt = ButtonTag.None;
            bm.etcNumber = -1;
            // The name always comes from the level 1 row, and the level prefix appears only when
            // stored data exists.
            var row = CsvRowAurora.GetRowLevelAurora(sp_a_idx, 1);
            if(dt == null)
            {
                GameManager.StringBuilderRemove();
                item_Text.text = GameManager.sb.Append(row.txt_name).ToString();
            }
            else
            {
                GameManager.StringBuilderRemove();
                item_Text.text = GameManager.sb.Append("Lv").Append(int.Parse(dt["a_level"].Str)).Append(" ").Append(row.txt_name).ToString();
            }
            GameManager.StringBuilderRemove();
            item_Icon.spriteName = GameManager.sb.Append("special_aurora_").Append(CsvRowAurora.GetSpecialIdx(idx)).ToString();
            item_Cnt.text = string.Empty;

            item_Text.color = Color.white;
            item_Icon.color = Color.white;
            item_Cnt.color = Color.white;
        }
    }

    /// <summary>
    /// Only special rows respond. It selects this aura in the slot manager, rebuilds its item list
    /// and updates the row highlights.
    /// </summary>
    public void button_special()
    {
        if(a_aurora_type == "special")
        {
            GameManager.making_popup.m_init.making_sm.idx = a_index;
            GameManager.making_popup.m_init.making_sm.MakingImteList();

            GameManager.making_popup.m_init.MakingSelectBg();
        }
    }
}
