/*
 * One cell in the jewelry combination list. SetData stores the JSON entry, parses index, level and
 * count, and draws the icon and the count. If the entry matches the selection held by
 * GameManager.jryCombInit, the cell registers itself and its highlight there. A null entry blanks
 * the cell and sets -1, which OnClick ignores. ThisSetData re-applies the stored entry.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class JewelryCombinationInfo : cUIScrollListBase
{
    /// <summary>
    /// 해당 보석을 바로 세팅
    /// </summary>
    [SerializeField]
    JewelryCombinationInfo cri;

    [SerializeField]
    UISprite jry_icon;
    [SerializeField]
    UISprite jry_select_spr;
    [SerializeField]
    UILabel jty_cnt;

    [SerializeField]
    int jIdx = 0;
    [SerializeField]
    int jLevel = 0;
    [SerializeField]
    int jCount = 0;

    public int index = 0;

    /// <summary>
    /// Last entry passed to SetData, kept so ThisSetData can redraw it.
    /// </summary>
    JSONObject tempObj = new JSONObject();

    public void ThisSetData()
    {
        SetData(tempObj, index);
    }
    public void SetData( JSONObject jObj, int idx )
    {
        tempObj = jObj;
        index = idx;

        if (jObj == null)
        {
            jIdx = -1;
            jLevel = -1;
            jCount = -1;    // 커먼
            jty_cnt.text = string.Empty;
            jry_icon.spriteName = "No";
            jry_select_spr.spriteName = "No";
        }
        else
        {
            jIdx = int.Parse(jObj["s_idx"].Str);
            jLevel = int.Parse(jObj["s_level"].Str);
            jCount = int.Parse(jObj["s_count"].Str);

            if (jIdx == GameManager.jryCombInit.SelectIdx && jLevel == GameManager.jryCombInit.SelectLv)
            {
                GameManager.jryCombInit.Combi_Jry_InfoPref = cri;
            }

            GameManager.StringBuilderRemove();
            // Icon name uses level minus one: index 3 at level 2 gives "jewelry_3_1".
            jry_icon.spriteName = GameManager.sb.Append("jewelry_").Append(jIdx).Append("_").Append(jLevel - 1).ToString();
            jry_icon.MakePixelPerfect();
            GameManager.StringBuilderRemove();
            jty_cnt.text = GameManager.sb.Append("x").Append(jCount).ToString();

            
            if(jIdx == GameManager.jryCombInit.SelectIdx && jLevel == GameManager.jryCombInit.SelectLv)
            {
                jry_select_spr.spriteName = "making_bg7";
                GameManager.jryCombInit.now_sel_jry = jry_select_spr;
            }
            else
            {
                jry_select_spr.spriteName = "No";
            }
        }
    }

    /// <summary>
    /// Registers this cell, sends its values to JewelryCombSelect, clears the previous highlight
    /// kept in now_sel_jry, then highlights and stores its own, so only one highlight is on at a
    /// time.
    /// </summary>
    void OnClick()                  // idx, lv, r, count
    {
        if (jIdx == -1) return;
        
        GameManager.jryCombInit.Combi_Jry_InfoPref = cri;
        // 보석 정보 클릭했을 때 보여줄 것 함수
        GameManager.gm.JewelryCombSelect(jIdx, jLevel, jCount);

        if(GameManager.jryCombInit.now_sel_jry != null)
        {
            GameManager.jryCombInit.now_sel_jry.spriteName = "No";
        }
        jry_select_spr.spriteName = "making_bg7";
        GameManager.jryCombInit.now_sel_jry = jry_select_spr;

    }

}
