/*
 * Sets up one consumable shop entry from its inspector-set category and row. For categories 1 to 3
 * it enables the game-coin buy button only when the saved balance covers the price read from the
 * price label. It then chooses the quantity suffix from a category and row table and sets the
 * icon, name and effect text.
 */
using UnityEngine;

public class InAppExpendBuyPrefabInfo : MonoBehaviour
{
    // 인스펙터에서 넣어주면 끝남
    [SerializeField]
    int exp_idx;            // 소모품 구매 카테고리( 소용품1, 소용품2, 소용품3, 소용품4 )

    [SerializeField]
    int exp_order;          // 각 배치 순서( 세로 배열 기준, 위는 0, 가운데는 1, 아래는 2 )

    [SerializeField]
    UISprite spr_icon;              // 소모품 아이콘
    [SerializeField]
    UILabel label_name;             // 소모품 이름
    [SerializeField]
    UILabel label_info;             // 소모품 정보(효과)

    [SerializeField]
    UILabel label_price_m;          // 가격

    [SerializeField]
    UILabel label_gCoin;
    [SerializeField]
    ButtonMng bm_gameCoinBuy;
    [SerializeField]
    UISprite spr_buyGameCoin_Icon;
    [SerializeField]
    UISprite spr_buyGameCoin_Bg;

    public void SetData()
    {
        // Category 0 skips this check, so its buy button keeps whatever state it already had.
        switch (exp_idx)    // gInfoValue.TextReader(15) 파일에서 128번째 줄임
        {
            case 1:     // 던전의 문
            case 2:     // 용자 부적
            case 3:     // 자동전투
                // The price is parsed from the label's text, so the label must hold the price
                // before SetData runs; the balance comes from userData0 slot 44, and an equal
                // balance is enough to buy.
                int myCoin = int.Parse(GameDatabase.GetInstance().returnIntCheckStr(label_gCoin.text));     // 비싼 가격
                int myCash = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44)); // 내가 보유한 캐시(가격)
                if (myCash < myCoin)
                {
                    bm_gameCoinBuy.bt = ButtonTag.None;
                    spr_buyGameCoin_Bg.spriteName = "main-copy_61";
                }
                else
                {
                    bm_gameCoinBuy.bt = ButtonTag.InAppExpendablesBuy;
                    spr_buyGameCoin_Bg.spriteName = "main3_07";
                }
                break;
        }

        string expnd_increase_val = "x1";                           // x1
        // Suffix lookup, e.g. category 1 row 1 gives "x12"; any combination not listed keeps "x1".
        switch (exp_idx)
        {
            case 0:                         // 아이콘, 이름, 수량, 증가량, 요구량
                switch (exp_order)
                {
                    case 0 :
                        expnd_increase_val = "x1";
                        break;
                    case 1:
                        expnd_increase_val = "x5";
                        break;
                    case 2:
                        expnd_increase_val = "x10";
                        break;
                }
                break;
            case 1:
                switch (exp_order)
                {
                    case 0:
                        expnd_increase_val = "x5";
                        break;
                    case 1:
                        expnd_increase_val = "x12";
                        break;
                    case 2:
                        expnd_increase_val = "x25";
                        break;
                }
                break;
            case 2:
                switch (exp_order)
                {
                    case 0:
                        expnd_increase_val = "x5";
                        break;
                    case 1:
                        expnd_increase_val = "x12";
                        break;
                    case 2:
                        expnd_increase_val = "x25";
                        break;
                }
                break;
            case 3:
                switch (exp_order)
                {
                    case 0:
                        expnd_increase_val = "x1";
                        break;
                    case 1:
                        expnd_increase_val = "x6";
                        break;
                    case 2:
                        expnd_increase_val = "x12";
                        break;
                }
                break;
        }

        GameManager.StringBuilderRemove();
        // Icon name comes from the category, e.g. 2 gives "inapp_icon_expend_2", and the name and
        // effect rows are also read at exp_idx.
        spr_icon.spriteName = GameManager.sb.Append("inapp_icon_expend_").Append(exp_idx).ToString();

        GameManager.StringBuilderRemove();
        label_name.text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[exp_idx])     // 수량
            .Append(expnd_increase_val).ToString();                 // 증가량

        label_info.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_info")[exp_idx];
    }
}
