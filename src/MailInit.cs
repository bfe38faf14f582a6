/*
 * Builds the mail list panel from MailBoxList and binds each panel cell to MailInfo.SetData with
 * its index and parsed r_idx. When there is no mail, it shows an empty-state object and plays a
 * character animation. A panel position refresh and the closing of the loading screen run on short
 * delays after Init. MailTitle maps a server mail title to a display title for non-KR languages.
 */
using UnityEngine;

public class MailInit : MonoBehaviour {
    [SerializeField]
    UIDraggablePanel2 ud_panel2;

    [SerializeField]
    GameObject obj_nomail;

    [SerializeField]
    Animation ani_char;

    int mailCount;

    public void Init() {
        int _aCount = MailBoxList.getInstance().GetMailBoxList().Count;

        if (_aCount == 0) {
            NGUITools.SetActive(obj_nomail, true);
            ani_char.Play("bossfailed");
        } else {
            NGUITools.SetActive(obj_nomail, false);
        }

        mailCount = _aCount;
        // Called per visible cell. Each record's r_idx must parse as an int, or binding that cell
        // throws.
        ud_panel2.Init(_aCount, (item, index) => {
            int r_idx = int.Parse(MailBoxList.getInstance().GetMailBoxList()[index]["r_idx"].Str);
            MailInfo mit = item.Target.GetComponent<MailInfo>();
            mit.SetData(index, r_idx);
        });

        // Invoke resolves methods by name, so renaming ResetPosi or Loading breaks these calls
        // silently. The position update at 0.1s runs before the loading screen closes at 0.2s.
        Invoke("ResetPosi", 0.1f);
        Invoke("Loading", 0.2f);
    }

    void ResetPosi() {
        ud_panel2.UpdateCurrentPosition();
    }

    void Loading() {
        GameManager.gm.LoadingClose();
    }

    /// <summary>
    /// Returns the title unchanged for KR. Otherwise it returns a localized replacement, or an
    /// empty string when nothing matches.
    /// </summary>
    public string MailTitle(string r_title) {
        if (CsvData.GetInstance().GetLanguage() == "KR") {
            return r_title;
        } else {
            // The title is encoded with GameDatabase.EncodeString and compared against fixed
            // encoded keys; each key selects a text table entry.
            string title = GameDatabase.EncodeString(r_title);
            CsvData.ed ed = CsvData.GetInstance().GetEdata();
            switch (title) {
                case "7KCR7IaN67O07IOBIQ==":
                    return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[0];
                case "65Wh7YGQ7IOB7J6QIOuztOyDgeyeheuLiOuLpC4=":
                    return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[579];
                case "7Jew7IaN7Lac7ISd67O07IOB":
                    return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[193];
                case "7LaU7LKc7J2467O07IOB":
                    return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[195];
                case "656t7YK567O07IOB":
                    return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[341];
                case "7LKr6rKw7KCcIOuztOyDgeyeheuLiOuLpCE=":
                    return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[218];
                default:
                    // 추천인보상 한글
                    if (r_title.Length >= 5 && r_title.Substring(0, 5) == "추천인보상") {
                        return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[195];
                    }
                    //7일의 축복
                    if (r_title.Length >= 6 && r_title.Substring(0, 6) == "7일의 축복") {
                        // Replace swaps only the prefix, so any text after it stays in the
                        // returned title.
                        return r_title.Replace("7일의 축복", GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[208]);
                    }
                    //30일의 축복
                    if (r_title.Length >= 7 && r_title.Substring(0, 7) == "30일의 축복") {
                        return r_title.Replace("30일의 축복", GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[211]);
                    }
                    // If returnIntCheckStr yields "7", the loop matches at i = 7 and returns
                    // etc_string[194] with "7" inserted. Values outside 0..31 fall through to the
                    // empty result.
                    string day = GameDatabase.GetInstance().returnIntCheckStr(r_title);
                    if (day != string.Empty) {
                        for (int i = 0; i <= 31; i++) {
                            if (day == i.ToString()) {
                                string str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[194];
                                string[] k = new string[] { day };
                                return GameDatabase.GetInstance().StringChangeInput(str, k);
                            }
                        }
                    }
                    break;
            }
        }
        // Reached only by non-KR titles that matched nothing above.
        return string.Empty;
    }
}
