/*
 * Fills one illustration cell from the catalog tables and the player's saved data. It reads the
 * card count the illustration needs, its star rating and its name or hint, plus how many copies
 * the player owns and whether the reward was claimed. From these it sets the artwork, name, stars,
 * outline, full-set markers, bonus-damage text, ownership count and reward button.
 * IllustrationInit's panel callback calls SetData with a 1-based index: catalog tables are read at
 * idx and user dictionaries at idx - 1. Every text is built in the shared GameManager.sb, which is
 * emptied before each use.
 */
using UnityEngine;

public class IllustrationInfo : cUIScrollListBase
{
    [SerializeField]
    IllustrationInfo ill_info;

    [SerializeField]
    UISprite sprite_illust;
    [SerializeField]
    UISprite[] sprite_star;
    [SerializeField]
    UILabel label_illust_name;
    [SerializeField]
    UILabel label_illust_text;
    [SerializeField]
    UILabel label_illustCnt;
    [SerializeField]
    UILabel label_illust_starNoneTxt;
    [SerializeField]
    UILabel label_illust_plusDmg;
    [SerializeField]
    Color[] color_illust_plusDmg;
    [SerializeField]
    UISprite bg;
    [SerializeField]
    UISprite sprite_outline;
    [SerializeField]
    IllustrationButton iB;
    [SerializeField]
    UISprite[] sprite_max;

    [SerializeField]
    IllustTapGetReliceReward ill_Btn;
    [SerializeField]
    UISprite[] Spr_bMngReward;
    [SerializeField]
    UILabel[] label_bMngReward;
    [SerializeField]
    UILabel everTxt;

    /// <summary>
    /// Zero means the cell has never been filled, so OnEnable only repeats SetData once a real
    /// index is stored, which refreshes a cell that is shown again.
    /// </summary>
    public int IDX = 0;

    void OnEnable()
    {
        if(IDX > 0)
            SetData(IDX);
    }

    public void SetData(int idx)
    {
        IDX = idx;
        iB.idx = idx;
        // Card count the illustration needs; this class handles 1 and 10, and any other value
        // leaves the full-set markers unchanged and the reward unavailable.
        int iCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt")[idx]);

        // Stars start black before either branch, so a cell reused from an owned entry does not
        // keep its lit stars.
        for (int a = 0; a < sprite_star.Length; a++)
        {
            sprite_star[a].color = Color.black;
        }
        // User slots are zero-based, so idx 1 reads slot 0 of userData5 (owned copies).
        int CardCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", idx - 1));
        int rating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[idx]);


        if (CardCnt > 0)
        {
            bg.spriteName = "POP-up-copy_45";
        }
        else
        {
            bg.spriteName = "POP-up-copy_42";
        }
        bg.MakePixelPerfect();

        string zeroCnt = string.Empty;
        // Pads one digit only: idx 7 gives "07," and idx 45 gives "45,".
        if(idx < 10)
        {
            zeroCnt = "0";
        }

        if (CardCnt > 0)                                // 카드를 얻었다면
        {
            // The artwork sprite can differ from idx: if idx equals f200_dKey[a] + 1, the sprite
            // is f100_dKey[a] + 1 at the same position; failing that, fEver5_dKey is checked the
            // same way; otherwise idx itself is used.
            int real_illust_idx = idx;
            int[] mdKey = new int[IllustratorClass.f100_dKey.Length];
            mdKey = IllustratorClass.f100_dKey;
            int[] rdKey = new int[IllustratorClass.f200_dKey.Length];
            rdKey = IllustratorClass.f200_dKey;

            bool get_200 = false;
            for (int a = 0; a < rdKey.Length; a++)
            {
                int temp_idx200 = rdKey[a] + 1;
                if(temp_idx200 == idx)
                {
                    real_illust_idx = mdKey[a] + 1;
                    get_200 = true;
                    break;
                }
            }
            // The fEver5_dKey list is searched only when no f200_dKey entry matched.
            if(get_200 == false)
            {
                int[] edKey = new int[IllustratorClass.fEver5_dKey.Length];
                edKey = IllustratorClass.fEver5_dKey;

                for(int a = 0; a<edKey.Length; a++)
                {
                    int temp_idx_ever = edKey[a] + 1;
                    if (temp_idx_ever == idx)
                    {
                        real_illust_idx = mdKey[a] + 1;
                        break;
                    }
                }
            }

            sprite_illust.spriteName = real_illust_idx.ToString();
            sprite_illust.MakePixelPerfect();
            GameManager.StringBuilderRemove();
            label_illust_name.text = GameManager.sb
                .Append(zeroCnt).Append(idx)
                .Append(",")
                .Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_name")[idx])
                .ToString();

            label_illust_starNoneTxt.text = string.Empty;
            
            GameManager.StringBuilderRemove();
            // Outline sprite follows the rating, e.g. rating 3 gives "illust_outline3".
            sprite_outline.spriteName = GameManager.sb
                .Append("illust_outline")
                .Append(rating)
                .ToString();

            // Height is 92 for every rating and the width grows with it; a rating outside 1 to 5
            // keeps the sprite's previous size.
            switch (rating)
            {
                case 1:
                case 2:
                    sprite_outline.SetDimensions(71, 92);
                    break;
                case 3:
                    sprite_outline.SetDimensions(83, 92);
                    break;
                case 4:
                    sprite_outline.SetDimensions(85, 92);
                    break;  
                case 5:
                    sprite_outline.SetDimensions(87, 92);
                    break;
            }

            // The first rating stars are lit: rating 3 on five stars gives three white and two
            // black.
            for (int a = 0; a < sprite_star.Length; a++)
            {
                sprite_star[a].spriteName = "star";
                if (a < rating)
                {
                    sprite_star[a].color = Color.white;
                }
                else
                {
                    sprite_star[a].color = Color.black;
                }
                sprite_star[a].MakePixelPerfect();
            }

            // A one-card illustration shows the full-set markers only when exactly one copy is
            // owned, and a ten-card illustration shows them at ten or more.
            if(iCnt == 1)                                           // 1장 카드니?
            {
                if(CardCnt == 1)
                {
                    sprite_max[0].alpha = 1;
                    sprite_max[1].alpha = 1;
                }
                else
                {
                    sprite_max[0].alpha = 0;
                    sprite_max[1].alpha = 0;
                }
            }
            else if (iCnt == 10)                                    // 10장 카드 일러스트니?
            {
                if (CardCnt >= 10)
                {
                    sprite_max[0].alpha = 1;
                    sprite_max[1].alpha = 1;
                }
                else
                {
                    sprite_max[0].alpha = 0;
                    sprite_max[1].alpha = 0;
                }
            }

            string plustStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[309];
            string plustStr2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[310];
            GameManager.StringBuilderRemove();
            // Bonus is copies times rating, e.g. 4 copies at rating 3 shows 12 between texts 309
            // and 310. This is the same product that IllustrationInit.StarAllCount adds up.
            label_illust_plusDmg.text = GameManager.sb
                .Append(plustStr).Append((CardCnt * rating))
                .Append(plustStr2)
                .ToString();
            label_illust_plusDmg.color = color_illust_plusDmg[0];
        }
        else                                                       // 카드가 없다면 (안보이게)
        {
            // An unowned entry hides the markers, shows the placeholder art and puts the hint
            // where the name goes.
            sprite_max[0].alpha = 0;
            sprite_max[1].alpha = 0;
            sprite_illust.spriteName = "illustNone";
            string strRelice = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_hint")[idx];
            GameManager.StringBuilderRemove();
            label_illust_name.text = GameManager.sb
                .Append(zeroCnt).Append(idx)
                .Append(",")
                .Append(strRelice)
                .ToString();
            label_illust_starNoneTxt.text = "?   ?   ?   ?   ?";
            sprite_outline.spriteName = "No";
            for (int a = 0; a < sprite_star.Length; a++)
            {
                sprite_star[a].spriteName = "No";
            }

            label_illust_plusDmg.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[311];
            label_illust_plusDmg.color = color_illust_plusDmg[1];
        }
        string mngstcStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[312];                     // 보유:
        GameManager.StringBuilderRemove();
        // Shows the text from row 312, then owned and required counts, e.g. "3/10)".
        label_illustCnt.text = GameManager.sb
            .Append(mngstcStr).Append(CardCnt)
            .Append("/").Append(iCnt)
            .Append(")").ToString();


        // The button gets this cell's reference so it can reach it when the reward is handled.
        ill_Btn.ill_Info = ill_info;                            // 리셀 보상 뿌려주려면 넣어줘야 함
        // Zero in userData15 means the reward for this slot has not been claimed.
        int relice_get = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData15", idx - 1));    // 리셀 받았니?



        // Reward table is indexed by rating - 1, so rating 1 reads entry 0; this runs for unowned
        // entries too.
        int rewardPoint_iat = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illustReliceReward")[rating - 1]);


        // 200장과 500장 모두 리셀이 가능한지
        bool r_Reward = false;        // 리셀 받을 수 있는지
        bool e_Reward = false;        // Everynyan 이라면

        // One-card case: owned and unclaimed offers the reward, and unowned and unclaimed offers
        // nothing. Any other combination, such as owned and claimed, sets both flags, which sends
        // it to the no-reward branch below and then restores the Everynyan sprite and text.
        if (iCnt == 1)                  // 200장 카드라면
        {
            Spr_bMngReward[2].spriteName = "asd";
            everTxt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[435];//"Everynyan 보상"

            if (CardCnt >= 1 && relice_get == 0)     // 200장 카드 보유
            {
                label_bMngReward[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[293];   // 획득
                r_Reward = true;
            }
            else if (CardCnt < 1 && relice_get == 0)     // 200장 카드 보유 X
            {
                r_Reward = false;
            }
            else
            {
                r_Reward = true;
                e_Reward = true;
            }
        }
        else if (iCnt == 10)            // 500장 카드라면
        {
            Spr_bMngReward[2].spriteName = "No";
            everTxt.text = string.Empty;
            if (CardCnt >= 10 && relice_get == 0)     // 500장 카드 보유
            {
                label_bMngReward[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[308];    // 교환
                r_Reward = true;
            }
            else
            {
                r_Reward = false;
            }
        }


        // Reward state narrows the name label to 807 to leave room for the button and gives the
        // button the index and the point amount.
        if (r_Reward == true && e_Reward == false)       // 리셀 보상 받을 수 있고 에버리니얀이 아닐 때
        {
            label_illust_name.width = 807;
            ill_Btn.bt = ILLUST_REWARD_BTN.Reward;
            ill_Btn.ill_number = idx;
            Spr_bMngReward[0].spriteName = "main3_07";
            Spr_bMngReward[1].spriteName = "relice_prefab_text0";   // 보상
            ill_Btn.ill_rwd_point = rewardPoint_iat;
            GameManager.StringBuilderRemove();
            label_bMngReward[0].text = GameManager.sb.Append("x").Append(rewardPoint_iat).ToString();
        }
        else        // 보상 받을 수 없다면
        {
            label_illust_name.width = 1000;
            ill_Btn.bt = ILLUST_REWARD_BTN.None;
            ill_Btn.ill_number = 0;
            ill_Btn.ill_rwd_point = 0;
            Spr_bMngReward[0].spriteName = "No";
            Spr_bMngReward[1].spriteName = "No";
            
            Spr_bMngReward[2].spriteName = "No";
            everTxt.text = string.Empty;

            label_bMngReward[0].text = string.Empty;
            label_bMngReward[1].text = string.Empty;
        }

        // Only the claimed one-card path sets e_Reward; this puts back what the branch above
        // cleared.
        if(e_Reward == true)        // 에버리니얀 이라면
        {
            Spr_bMngReward[2].spriteName = "asd";
            everTxt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[435];//"Everynyan 보상"
        }
    }
}
