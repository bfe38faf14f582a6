/*
 * One row of the making shop. For "design" rows it shows icon design_<idx>, the decoration price
 * and the item name with the amount received. The buy button is enabled when userData0 slot 3 is
 * at least the price; any other type value changes nothing.
 */
using UnityEngine;

public class MakingShopInfo : cUIScrollListBase {
    [SerializeField]
    UISprite spr_icon;

    [SerializeField]
    UISprite spr_bg;

    [SerializeField]
    ButtonMng bm;

    [SerializeField]
    UISprite bm_bg;

    [SerializeField]
    UISprite bm_icon;

    [SerializeField]
    UILabel lab_name;

    [SerializeField]
    UILabel lab_buy_decoCnt;

    public Animation ani_buy;

    public void SetData(int idx, string type) {
        if (type == "design") {
            // 유저 데이터 장식품
            int decoCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));

            spr_icon.spriteName = "design_" + idx;
            spr_icon.MakePixelPerfect();

            //구매에 필요한 데코 개수
            string mk_design_buycnt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_design_buycnt")[idx];
            GameManager.StringBuilderRemove();
            lab_buy_decoCnt.text = GameManager.sb.Append("x").Append(mk_design_buycnt).ToString();

            string mk_na = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[idx];
       
            string mk_design_getcnt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_design_getcnt")[idx];
            string etc_string = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[334];
            GameManager.StringBuilderRemove();
            // Name is mk_na + etc_string[334] + " x" + the received count.
            lab_name.text = GameManager.sb.Append(mk_na).Append(etc_string).Append(" x").Append(mk_design_getcnt).ToString();

            // The price must parse as an int. With a price of 10 and 12 owned, the row is enabled.
            if (int.Parse(mk_design_buycnt) <= decoCount) {
                bm.bt = ButtonTag.BuyMakingDesign;
                // etcNumber carries the row and etcNumber2 the price for the purchase handler. The
                // disabled branch sets both to -1.
                bm.etcNumber = idx;
                bm.etcNumber2 = int.Parse(mk_design_buycnt);
                bm_bg.spriteName = "main3_07";
                lab_buy_decoCnt.color = Color.white;
                bm_icon.color = Color.white;
            } else {
                bm.bt = ButtonTag.None;
                bm.etcNumber = -1;
                bm.etcNumber2 = -1;
                bm_bg.spriteName = "main-copy_61";
                lab_buy_decoCnt.color = Color.gray;
                bm_icon.color = Color.gray;
            }
        } else if (type == "item") {
        }
    }
}
