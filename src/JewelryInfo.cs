/*
 * Draws one slot of the jewel inventory list. SetData fills the slot from a JSON entry, or blanks
 * it when given null. OnClick reports the slot's jewel to GameManager.gm.JewelrySelect and moves
 * the shared selection highlight onto this slot.
 */
using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// 보석 리스트 표시 
/// </summary>
public class JewelryInfo : cUIScrollListBase {

    public void SetData(JSONObject jObj, int idx)
    {
        tempObj = jObj;
        index = idx;

        // A null entry marks an empty slot: idx, level and count all become -1 and the icon
        // becomes "No".
        if (jObj == null)
        {
            jry_count.text = string.Empty;
            jry_icon.spriteName = "No";
            jry_select_spr.spriteName ="No";
            jry_new.text = string.Empty;
            jIdx = -1;
            jLevel = -1;
            jCount = -1;

        }
        else
        {
            // The fields arrive as strings and are parsed. The icon uses level minus one, so s_idx
            // 1 with s_level 2 gives "jewelry_1_1".
            jIdx = int.Parse(jObj["s_idx"].Str);
            jLevel = int.Parse(jObj["s_level"].Str);
            jCount = int.Parse(jObj["s_count"].Str);

            GameManager.StringBuilderRemove();
            jry_icon.spriteName = GameManager.sb.Append("jewelry_").Append(jIdx).Append("_").Append((jLevel - 1)).ToString();
            jry_icon.MakePixelPerfect();
            
            GameManager.StringBuilderRemove();
            jry_count.text = GameManager.sb.Append("x").Append(jCount).ToString();
            
                        

            // The slot matching the selection is highlighted and registered as now_sel_jry, so a
            // later click elsewhere can clear it.
            if (jIdx == GameManager.jryInit.SelectIdx && jLevel == GameManager.jryInit.SelectLv)
            {
                jry_select_spr.spriteName = "making_bg7";
                GameManager.jryInit.now_sel_jry = jry_select_spr;
            }
            else
            {
                jry_select_spr.spriteName = "No";
            }
            jry_new.text = string.Empty;
        }
    }

    void OnClick()
    {
        // tempObj is null only for empty slots, so clicks on them are ignored.
        if (tempObj == null)
            return;

        GameManager.gm.JewelrySelect(jIdx, jLevel, jCount);

        // The previously highlighted sprite is cleared before this slot takes the highlight.
        if (GameManager.jryInit.now_sel_jry != null)
        {
            GameManager.jryInit.now_sel_jry.spriteName = "No";
        }
        jry_select_spr.spriteName = "making_bg7";
        GameManager.jryInit.now_sel_jry = jry_select_spr;
    }

    #region Inspector List
    [SerializeField]
    private int jIdx;
    [SerializeField]
    private int jLevel;
    [SerializeField]
    private int jCount;              //보석 카운트

    [SerializeField]
    private UISprite jry_icon;
    [SerializeField]
    private UILabel jry_count;
    [SerializeField]
    private UISprite jry_select_spr;
    [SerializeField]
    private UILabel jry_new;

    #endregion

    #region Public List
    public int index;
    #endregion

    #region private List



    private JSONObject tempObj = new JSONObject();           //보석 JSON Obj

    # endregion
}
