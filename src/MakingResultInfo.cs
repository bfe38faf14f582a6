/*
 * Fills the making result popup. "old" results take the name, rating, text and icon from the mk
 * tables, while "special" results take a level row from the aurora CSV. Success and failure change
 * only the title suffix, title background and icon tint. The close button is held off for half a
 * second, and the exp effect follows the popup's enable state.
 */
using UnityEngine;


public class MakingResultInfo : MonoBehaviour{

    public UISprite sprite_Icon;
    public UISprite[] sprite_IconBg;
    [SerializeField]
    private UISprite sprite_TitleBg;
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_InfoText;

    [SerializeField]
    UnityEngine.Color[] Color_Rating;


    [SerializeField]
    private GameObject Icon_Bg_Effect;

    [SerializeField]
    private GameObject exp_Effect;

    [SerializeField]
    private ButtonMng closeBtn;

        /// <summary>
    /// 제작결과 창
    /// </summary>
    /// <param name="number"></param>
    /// <param name="aurora_type"> old / special </param>
    public void ResultData(int number, int a_level, bool result, string aurora_type)
    {
        // The icon background effect is shown only on success.
        NGUITools.SetActive(Icon_Bg_Effect, result);
        if (aurora_type == "old")
        {
            #region EN_언어설정
            int rating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_rt")[number]);
            string name = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[number];
           
            string temp_text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_el")[number].Replace(@"\n", "\n");

            string temp_text2 = string.Empty;
            // Each "^" in the text becomes a line break, as well as each literal backslash-n pair
            // handled by the Replace above.
            for (int i = 0; i < temp_text.Length; i++)
            {
                if (temp_text[i].ToString() == "^")
                {
                    temp_text2 += "\n";
                }
                else
                {
                    temp_text2 += temp_text[i];
                }
            }
            label_InfoText.text = temp_text2;

            Color icon_bg = Color_Rating[rating];
            Color sprite_bg = Color.white;

            GameManager.StringBuilderRemove();
            string sprName = GameManager.sb.Append("mkSpr_").Append(number).ToString();
            sprite_Icon.spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sprName)[0];
            sprite_Icon.MakePixelPerfect();

            GameManager.StringBuilderRemove();
            if (result)
            {
                var text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[352];
                // The name is wrapped in an NGUI color tag, [FF5900FF] … [-], and the success or
                // failure text is put after it.
                label_Title.text = GameManager.sb.Append("[FF5900FF]").Append(name).Append("[-]").Append(text).ToString();
                
                sprite_TitleBg.spriteName = "review_reward_bg";
            }
            else
            {
                var text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[353];
                label_Title.text = GameManager.sb.Append("[FF5900FF]").Append(name).Append("[-]").Append(text).ToString();

                sprite_TitleBg.spriteName = "review_reward_bg_gray";

                // Failure tints the first icon background grey; success leaves it white.
                sprite_bg = Color.gray;
            }

            sprite_IconBg[0].color = sprite_bg;
            #endregion
        }
        else if (aurora_type == "special")
        {
            CsvRowAurora.Csv_Aurora temp = CsvRowAurora.GetRowLevelAurora(number, a_level);
                        
            GameManager.StringBuilderRemove();
            string sprName = GameManager.sb.Append("special_aurora_").Append(number).ToString();
            sprite_Icon.spriteName = sprName;
            sprite_Icon.MakePixelPerfect();

            GameManager.StringBuilderRemove();
            // The title term is built as "Lv", the level, a space and the CSV name, so a_level 2
            // gives "Lv2 " followed by the name.
            string term = GameManager.sb.Append("Lv").Append(a_level).Append(" ").Append(temp.txt_name).ToString();

            string ab_text = temp.txt_ability_inStr;

            string temp_text2 = string.Empty;
            for (int i = 0; i < ab_text.Length; i++)
            {
                if (ab_text[i].ToString() == "^")
                {
                    temp_text2 += "\n";
                }
                else
                {
                    temp_text2 += ab_text[i];
                }
            }
            label_InfoText.text = temp_text2;

            GameManager.StringBuilderRemove();
            if (result)
            {
                var text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[352];
                label_Title.text = GameManager.sb.Append("[FF5900FF]").Append(term).Append("[-]").Append(text).ToString();
                
                sprite_TitleBg.spriteName = "review_reward_bg";
                sprite_IconBg[0].color = Color.white;
            }
            else
            {
                var text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[353];
                label_Title.text = GameManager.sb.Append("[FF5900FF]").Append(term).Append("[-]").Append(text).ToString();

                sprite_TitleBg.spriteName = "review_reward_bg_gray";
                sprite_IconBg[0].color = Color.gray;
            }
        }

        // The close button stays disabled for 0.5 s and is then enabled and activated through
        // Invoke by name; any other aurora_type skips the content but still gets this delay.
        closeBtn.enabled = false;
        Invoke("CloseButton", 0.5f);
    }

    void OnEnable()
    {
        // The exp effect is turned on with each opening and off in OnDisable, so it replays every
        // time the popup is shown.
        NGUITools.SetActive(exp_Effect, true);
    }

    private void CloseButton()
    {
        closeBtn.enabled = true;
        NGUITools.SetActive(closeBtn.gameObject, true);
    }

    void OnDisable()
    {
        NGUITools.SetActive(exp_Effect, false);
    }
}
