/*
 * One cell of the making-selection grid. SetData fills the cell either from a basic making record
 * ("old") or from a special aurora record. It then highlights the slot background if the cell's
 * 1-based number appears in OoraSelect. NoData blanks the cell. OnClick reads btn and copies the
 * cell's details into the shared MakingSelectInit panel, moves the single highlight outline to
 * this cell, stores now_mSelectNum and refreshes the release/select buttons. ms_init must be
 * assigned before the first click; MakingSelectInit.Start does this.
 */
using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// Click mode set by SetData/NoData: NONE ignores clicks, Select shows a basic entry, SpecialSelect
/// shows a special aurora.
/// </summary>
public enum MakingSelInfoBTN
{
    NONE,
    Select,
    SpecialSelect
};

public class MakingSelectInfo : MonoBehaviour
{

    public MakingSelectInit ms_init;

    [SerializeField]
    private MakingSelInfoBTN btn;
    [SerializeField]
    private UISprite sprite_Icon;
    [SerializeField]
    private UISprite sprite_IconLine;
    [SerializeField]
    private UISprite sprite_slot_bg;
    [SerializeField]
    private UISprite sprite_slot_bg2;

    [SerializeField]
    private UILabel label_Cnt;

    /// <summary>
    /// 1-based entry number; 0 stays free to mean "nothing selected" in now_mSelectNum and in
    /// OoraSelect comparisons.
    /// </summary>
    [SerializeField]
    private int IDXd;

    /// <summary>
    /// 데이터 입력
    /// </summary>
    public void SetData(int idx, string aurora_type)
    {
        // For example, list value 2 becomes IDXd 3; click handlers subtract 1 again to index the
        // text tables.
        IDXd = idx + 1;
        if (aurora_type == "old")
        {
            string making_load = GameDatabase.GetInstance().LoadMakingDicData(idx);
            string[] making_select = GameDatabase.GetInstance().MakingStringChangeArray(making_load);

            // Field 0 of the parsed making record is the owned count; with zero the cell shows no
            // icon and its clicks do nothing.
            int mkCnt = int.Parse(making_select[0]);
            if (mkCnt != 0)
            {
                btn = MakingSelInfoBTN.Select;
                // GameManager.sb is a shared builder, so it is cleared before every string; idx 2
                // yields the sprite name "ms_2_0".
                GameManager.StringBuilderRemove();
                sprite_Icon.spriteName = GameManager.sb.Append("ms_").Append(idx).Append("_0").ToString();
                sprite_Icon.MakePixelPerfect();
                GameManager.StringBuilderRemove();
                label_Cnt.text = GameManager.sb.Append("x").Append(mkCnt).ToString();
            }
            else
            {
                btn = MakingSelInfoBTN.NONE;
                sprite_Icon.spriteName = "No";
                label_Cnt.text = string.Empty;
            }
            // The highlight outline is kept only on the cell whose number equals the current
            // selection, so a list refresh does not drop the visible selection.
            if (IDXd != GameManager.making_popup.ms_init.now_mSelectNum)
            {
                sprite_IconLine.spriteName = "No";
            }
        }
        else if (aurora_type == "special")
        {   
            // idx here is the list value a_idx+4 built by MakingListStart; GetSpecialIdx turns it
            // into the index used for the JSON record and the icon name.
            int aIdx = CsvRowAurora.GetSpecialIdx(idx);
            JSONObject data = SpecialAurora.GetSpecialAUrora(aIdx);
            GameManager.StringBuilderRemove();
            sprite_Icon.spriteName = GameManager.sb.Append("special_aurora_").Append(aIdx).ToString();
            GameManager.StringBuilderRemove();
            label_Cnt.text = GameManager.sb.Append("Lv").Append(data["a_level"].Str).ToString();

            btn = MakingSelInfoBTN.SpecialSelect;
        }

        //ooraSlot bg 변경작업
        for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; ++i)
        {
            // Slot i that holds this entry gets the background "oora_bg_property"+i at 60x62 and
            // the loop stops. Each non-matching pass resets to the default 50x52 look. If
            // MaxOoraSelect is 0, the loop does not run and the previous backgrounds stay.
            if (GameManager.gm.making_InDt.OoraSelect()[i] == IDXd)
            {
                GameManager.StringBuilderRemove();

                sprite_slot_bg.spriteName = GameManager.sb.Append("oora_bg_property").Append(i).ToString();
                sprite_slot_bg.SetDimensions(60, 62);

                sprite_slot_bg2.spriteName = "oora_bg_high";
                break;
            }
            sprite_slot_bg.spriteName = "making_bg8";
            sprite_slot_bg.SetDimensions(50, 52);

            sprite_slot_bg2.spriteName = "No";
        }
    }

    /// <summary>
    /// Empty cell: all visuals are cleared and btn becomes NONE, so OnClick does nothing.
    /// </summary>
    public void NoData()
    {
        sprite_Icon.spriteName = "No";
        sprite_IconLine.spriteName = "No";
        label_Cnt.text = string.Empty;
        
        sprite_slot_bg.spriteName = "making_bg8";
        sprite_slot_bg.SetDimensions(50, 52);

        sprite_slot_bg2.spriteName = "No";

        btn = MakingSelInfoBTN.NONE;
    }
    #region button
    void OnClick()
    {
        switch (btn)
        {
            case MakingSelInfoBTN.NONE:
                break;
            case MakingSelInfoBTN.Select:
                // sprite_NowIconLine is shared through ms_init by all cells, so clearing it first
                // leaves only one outline on screen.
                if (ms_init.sprite_NowIconLine != null)
                {
                    ms_init.sprite_NowIconLine.spriteName = "No";
                }
                ms_init.now_mSelectNum = IDXd;

                GameManager.StringBuilderRemove();
                // "mkSpr_<n>" entry 0 is the large icon, with n the 0-based entry index.
                string spr_text = GameManager.sb.Append("mkSpr_").Append(IDXd - 1).ToString();
                ms_init.sprite_SelectIcon.spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(spr_text)[0];
                ms_init.sprite_SelectIcon.MakePixelPerfect();

                GameManager.StringBuilderRemove();
                ms_init.label_SelectName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[IDXd - 1];
                // The rating picks both the name colour and the outline sprite; rating 1 gives
                // "illust_outline3".
                int rating_index = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_rt")[IDXd - 1]);
                ms_init.label_SelectName.color = GameManager.making_popup.rating_color[rating_index];
                ms_init.label_SelectInfo.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_el")[IDXd - 1].Replace("\\n", "\n");

                sprite_IconLine.spriteName = "making_bg7";
                ms_init.sprite_NowIconLine = sprite_IconLine;

                GameManager.StringBuilderRemove();
                ms_init.sprite_oora_boxline.spriteName = GameManager.sb.Append("illust_outline").Append(rating_index + 2).ToString();
                // Outline width by rating: 0 gives 206, 3 gives 224, and 1, 2 or any other value
                // keep 220; the height is always 59.
                int x = 220;
                switch (rating_index)
                {
                    case 0:
                        x = 206;
                        break;
                    case 1:
                        x = 220;
                        break;
                    case 2:
                        x = 220;
                        break;
                    case 3:
                        x = 224;
                        break;
                }
                ms_init.sprite_oora_boxline.SetDimensions(x, 59);

                // Refreshes release/select so they match whether this entry already sits in an
                // OoraSelect slot.
                GameManager.making_popup.ms_init.ReleaseOrSelectButton(IDXd);
                break;
            case MakingSelInfoBTN.SpecialSelect:

                if (ms_init.sprite_NowIconLine != null)
                {
                    ms_init.sprite_NowIconLine.spriteName = "No";
                }

                ms_init.now_mSelectNum = IDXd;       

                // IDXd-1 recovers the list value SetData received, so the same special index is
                // looked up again.
                int aIdx = CsvRowAurora.GetSpecialIdx(IDXd - 1); 
                JSONObject data = SpecialAurora.GetSpecialAUrora(aIdx);
                int level = int.Parse(data["a_level"].Str);
                // The ability text and name come from the CSV row for the aurora's current level.
                CsvRowAurora.Csv_Aurora row = CsvRowAurora.GetRowLevelAurora(aIdx, level);
                GameManager.StringBuilderRemove();
                string spcName = GameManager.sb.Append("Lv").Append(level).Append(" ").Append(row.txt_name).ToString();

                ms_init.label_SelectName.text = spcName;
                ms_init.label_SelectName.color = Color.red;
                ms_init.label_SelectInfo.text = row.txt_ability_inStr;
                GameManager.StringBuilderRemove();
                ms_init.sprite_SelectIcon.spriteName = GameManager.sb.Append("special_aurora_").Append(aIdx).ToString();    
                ms_init.sprite_SelectIcon.MakePixelPerfect();
                sprite_IconLine.spriteName = "making_bg7";
                ms_init.sprite_NowIconLine = sprite_IconLine;
                
                // Special entries use a fixed outline and width and a red name instead of the
                // rating-based ones.
                ms_init.sprite_oora_boxline.spriteName = "illust_outline7";
                ms_init.sprite_oora_boxline.SetDimensions(224, 59);

                GameManager.making_popup.ms_init.ReleaseOrSelectButton(IDXd);
                break;
           
        }
    }
    #endregion


}
