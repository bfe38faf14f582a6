/*
 * Shows one row of the jewel list used to socket jewels into a sword. SetData reads the jewel's
 * index, level and count from a JSON entry, shows the icon jewelry_<index>_<level-1> with an xN
 * count, and marks the row when it matches the current selection in GameManager.jryInit. A click
 * copies the row into that selection and redraws the previously selected row so it loses its mark.
 * It then records this row as the selected one and refreshes the bottom info for the current
 * sword.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class SwordJewelryInfo : cUIScrollListBase
{
    [SerializeField] private SwordJewelryInfo swordJryInfo;
    [SerializeField] UISprite Jry_Icon; //보석종류 아이콘
    [SerializeField] UILabel Jry_Cnt; //보석수량
    [SerializeField] UISprite Jry_Select_Icon; //선택표시
    [SerializeField] int jIdx;
    [SerializeField] int jLevel;
    [SerializeField] int jCount;
    [SerializeField] private int index;
    JSONObject tempObj = new JSONObject();

    public void SetDataRefresh()
    {
        SetData(tempObj, index);
    }
    /// <summary>
    /// A null entry sets all three values to -1, which OnClick treats as empty; the icon and labels
    /// keep what they showed before. For example, s_idx 4, s_level 2 and s_count 7 give the sprite
    /// jewelry_4_1 and the label x7.
    /// </summary>
    public void SetData(JSONObject jObj, int idx) //테이블 데이터 셋팅
    {
        tempObj = jObj;
        index = idx;

        if (jObj == null)
        {
            jIdx = -1;
            jLevel = -1;
            jCount = -1;
        }
        else
        {
            jIdx = int.Parse(jObj["s_idx"].Str);
            jLevel = int.Parse(jObj["s_level"].Str);
            jCount = int.Parse(jObj["s_count"].Str);

            GameManager.StringBuilderRemove();
            Jry_Icon.spriteName = GameManager.sb.Append("jewelry_").Append(jIdx).Append("_").Append(jLevel - 1).ToString();
            Jry_Icon.MakePixelPerfect();

            GameManager.StringBuilderRemove();
            Jry_Cnt.text = GameManager.sb.Append("x").Append(jCount).ToString();

            if (GameManager.jryInit.SelectIdx == jIdx && GameManager.jryInit.SelectLv == jLevel)
            {
                Jry_Select_Icon.spriteName = "making_bg7";
                // When a matching row is rebound, it registers itself again as the selected row,
                // so a later click can clear its mark.
                GameManager.Jry_Sword_Init.SwordJry_init.Select_SwordJryInfo = swordJryInfo;
            }
            else
            {
                Jry_Select_Icon.spriteName = "No";
            }
        }
    }
    void OnClick()
    {
        if (jIdx == -1)
        {
            return;
        }

        GameManager.jryInit.SelectIdx = jIdx;
        GameManager.jryInit.SelectLv = jLevel;
        GameManager.jryInit.SelectCnt = jCount;

        // The old row is redrawn before this row takes over, so only one row shows the selection
        // sprite.
        if (GameManager.Jry_Sword_Init.SwordJry_init.Select_SwordJryInfo != null)
        {
            GameManager.Jry_Sword_Init.SwordJry_init.Select_SwordJryInfo.SetDataRefresh();
        }

        GameManager.Jry_Sword_Init.SwordJry_init.Select_SwordJryInfo = swordJryInfo;

        SetDataRefresh();

        int nowSeleSwoTrue = GameManager.Jry_Sword_Init.SelectSwordNumber; //현재 선택검
        GameManager.Jry_Sword_Init.JewelrySelectSwordBottomInfo(nowSeleSwoTrue, 0); //보석목록 

    }
}
