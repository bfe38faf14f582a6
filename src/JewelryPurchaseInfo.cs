/*
 * Draws one slot of the jewel purchase list from the JewelryBuyData entry named
 * "jewelryBuyList<list_idx>". The first enable only builds that key; later enables call SetData. A
 * click passes list_idx, or -1 for an empty entry, to
 * GameManager.jryPurchaseInit.NowSelectJewelryInfo.
 */
using UnityEngine;
using Boomlagoon.JSON;
using System.Collections.Generic;

/// <summary>
/// 보석 구입 정보 프리팹
/// </summary>
public class JewelryPurchaseInfo : MonoBehaviour
{
    /// <summary>
    /// 구매하기 콤보 박스 온 체크 
    /// </summary>
    private void OnEnable()
    {
        if (first)
        {
            SetData();
        }
        else
        {
            GameManager.StringBuilderRemove();
            listDataName = GameManager.sb.Append("jewelryBuyList").Append(list_idx).ToString();
            first = true;
        }
    }

    /// <summary>
    /// 보석 정보 갱신
    /// </summary>
    public void SetData()
    {
        // The slot is highlighted when its list_idx matches SelectSlot. A j_idx matching SelectIdx
        // can also switch the highlight on.
        if (GameManager.jryPurchaseInit.SelectSlot == list_idx)
        {
            spr_jry_select_icon.spriteName = "making_bg7";
        }
        else
        {
            spr_jry_select_icon.spriteName = "No";
        }

        
        JSONObject jsonData = GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[listDataName].Obj;

        int jInx = (int)jsonData["j_idx"].Number;            //보석의 이니셜 (종류)

        j_idx_ddd = jInx;
        // A j_idx of -1 marks an empty entry, which clears the level, the icon and the highlight
        // even if the slot matched SelectSlot.
        if (jInx != -1)
        {
            if (jInx == GameManager.jryPurchaseInit.SelectIdx)
            {
                spr_jry_select_icon.spriteName = "making_bg7";
            }
            
            int lv = (int)jsonData["j_lv"].Number;          //보석의 레벨
            int cnt = (int)jsonData["j_cnt"].Number;

            GameManager.StringBuilderRemove();
            // The sprite uses j_lv directly, while the label shows j_lv + 1. For example, j_idx 3
            // with j_lv 0 gives "jewelry_3_0" and "Lv1".
            string name = GameManager.sb.Append("jewelry_").Append(jInx).Append("_").Append(lv).ToString();
            spr_jry_icon.spriteName = name;

            GameManager.StringBuilderRemove();
            lab_level.text = GameManager.sb.Append("Lv").Append(lv + 1).ToString();
        }
        else
        {
            lab_level.text = string.Empty;
            spr_jry_icon.spriteName = "No";
            spr_jry_select_icon.spriteName ="No";

        }
    }

    void OnClick()
    {
        // The entry is looked up again by listDataName, so the slot reports whether it is empty at
        // the moment of the click.
        if ((int)GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[listDataName].Obj["j_idx"].Number == -1)
        {
            GameManager.jryPurchaseInit.NowSelectJewelryInfo(-1);
        }
        else
        {
            spr_jry_select_icon.spriteName = "making_bg7";
            GameManager.jryPurchaseInit.NowSelectJewelryInfo(list_idx);
        }
    }

    #region Inspector List
    /// <summary>
    /// Set in the Inspector; it names the data entry and is the value reported on click.
    /// </summary>
    [SerializeField]
    private int list_idx;

    [SerializeField]
    private int j_idx_ddd;

    [SerializeField]
    private UISprite spr_jry_icon;
    public UISprite spr_jry_select_icon;
    [SerializeField]
    private UILabel lab_level;
    #endregion
    #region Private List
    /// <summary>
    /// Stays false until the first OnEnable builds listDataName.
    /// </summary>
    private bool first = false;
    private string listDataName = string.Empty;
    #endregion
}
