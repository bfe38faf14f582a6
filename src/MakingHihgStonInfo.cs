/*
 * One row of the high-stone crafting list. It shows the recipe name and its two material costs for
 * row idx, and enables the craft button only when the player holds enough of both. Costs come from
 * the mk_ston_mate1 and mk_ston_mate2 tables. Owned amounts come from userData0 slots 36 and 4.
 */
using UnityEngine;


public class MakingHihgStonInfo : cUIScrollListBase {

    public UISprite uSpr_Icon;
    
    [SerializeField]
    UISprite ancient_icon;
    
    [SerializeField]
    UISprite mk_all_bg;
    
    [SerializeField]
    UILabel ulab_name;
    
    [SerializeField]
    UILabel uLab_ancient_cnt;
    
    [SerializeField]
    UILabel uLab_ston_cnt;
    
    [SerializeField]
    ButtonMng b_Mng;
    
    [SerializeField]
    UISprite b_Mng_bg;
    
    [SerializeField]
    UILabel b_Mng_text;
    
    [SerializeField]
    Color[] b_Mng_text_Effcolor;
    
    [SerializeField]
    Transform material_root;
    
    [SerializeField]
    Vector3[] material_root_v3;
    
    [SerializeField]
    Transform material_ancientItem;

    public Animation up_ani;

    /// <summary>
    /// idx selects the same row in every mk_ tables lookup, so it must be valid for each of them.
    /// </summary>
    public void SetData (int idx) {
        // 유저 데이타 가져오기 potion4 stonecnt 

        long userStonCnt = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
        int ancient = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 36));

        int nowMk_ston_mate1 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_ston_mate1")[idx]);
        int nowMk_ston_mate2 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_ston_mate2")[idx]);
        string g_mk_high_ston_cnt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_high_ston_cnt")[idx];
        ulab_name.text = g_mk_high_ston_cnt;
        uSpr_Icon.spriteName = "high_ston_big_size";
        uSpr_Icon.MakePixelPerfect();
        // Rows 0 to 3 show the coin cost. Rows 4 and 5 leave the coin icon and label untouched,
        // but mate1 is still checked below.
        switch (idx) {
            case 0:
            case 1:
            case 2:
            case 3:
                ancient_icon.spriteName = "ancient_coin";
                GameManager.StringBuilderRemove();
                uLab_ancient_cnt.text = GameManager.sb.Append("x").Append(nowMk_ston_mate1).ToString();
                break;
            case 4:
            case 5:
                break;
        }

        GameManager.StringBuilderRemove();
        uLab_ston_cnt.text = GameManager.sb.Append("x").Append(nowMk_ston_mate2).ToString();
        // Both costs must be covered. For example, mate1 2 with 5 coins owned, but mate2 30 with
        // 20 stones owned, disables the row.
        if (nowMk_ston_mate1 <= ancient && nowMk_ston_mate2 <= userStonCnt) {
            // An enabled row gets tag MakingHighSton and etcNumber = idx so the handler knows the
            // recipe. A disabled row gets None and -1.
            b_Mng.bt = ButtonTag.MakingHighSton;
            b_Mng_bg.spriteName = "main3_07";
            b_Mng_text.color = Color.white;
            // b_Mng_text_Effcolor needs at least two entries: [0] for enabled, [1] for disabled.
            b_Mng_text.effectColor = b_Mng_text_Effcolor[0];
            mk_all_bg.spriteName = "POP-up-copy_45";
            b_Mng.etcNumber = idx;
        } else {
            b_Mng.bt = ButtonTag.None;
            b_Mng_bg.spriteName = "main-copy_61";
            b_Mng_text.color = Color.gray;
            b_Mng_text.effectColor = b_Mng_text_Effcolor[1];
            mk_all_bg.spriteName = "POP-up-copy_42";
           b_Mng.etcNumber = -1;
        }
    }
}
