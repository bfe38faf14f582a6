/*
 * Fills one row of the mail list from the server's JSON mail record at a given index in
 * MailBoxList. It sets the sender line, the received date and a reward summary, built from two
 * parallel comma-separated fields: reward types and counts. Each reward type is turned into a
 * localized name from GameDatabase text tables; compound types split on '_' pick a table and an
 * entry from their numeric parts. The shared GameManager.sb builder is cleared with
 * StringBuilderRemove before each use, so every append chain starts empty. The mail's list index
 * and its server r_idx are stored on the reward button.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class MailInfo : cUIScrollListBase {

    
    [SerializeField]
    UILabel lab_senderName;

    
    [SerializeField]
    UILabel lab_contents;

    
    [SerializeField]
    UILabel lab_date;

    
    [SerializeField]
    ButtonMng bm_GetReward;

    
    [SerializeField]
    Animation ani;


    [SerializeField]
    UISprite head;
    [SerializeField]
    string jData;

    /// <summary>
    /// 우편 내용은 csv사용 하지 않고 서버에서 들어오는 데이터를 번역해서 보여줌
    /// </summary>
    /// <param name="idx"></param>
    public void SetData(int idx, int r_idx) {
        // idx must be a valid position in MailBoxList, or the indexer fails before any label
        // changes.
        JSONObject jData = MailBoxList.getInstance().GetMailBoxList()[idx];
        this.jData = jData.ToString();

        JSONObject json_data = MailBoxList.getInstance().GetMailBoxList()[idx];
       
        // Only the KR language shows the record's r_name after the etc_string[11] prefix; other
        // languages show a fixed sender name and ignore r_name. The header sprite switches along
        // with it.
        if (CsvData.GetInstance().GetLanguage() == "KR") {
            head.spriteName = "mobs_mail_head";
            GameManager.StringBuilderRemove();
            lab_senderName.text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[11]).Append(json_data["r_name"].Str).ToString();
        } else {
            head.spriteName = "mobs_mail_head_en";
            GameManager.StringBuilderRemove();
            lab_senderName.text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[11]).Append("Sample Studio").ToString();
        }

        GameManager.StringBuilderRemove();
        // The date is shown exactly as the server sends r_insert_date, after the etc_string[13]
        // prefix.
        lab_date.text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[13]).Append(json_data["r_insert_date"].Str).ToString();

        // r_type and r_num are parallel lists, so gNum needs at least as many entries as gType.
        // For example, r_type "b,dia" with r_num "100,5" yields tap_text[342]+"x100 " followed by
        // etc_string[62]+"x5 ".
        string[] gType = json_data["r_type"].Str.Split(',');
        string[] gNum = json_data["r_num"].Str.Split(',');
        // Accumulates every reward entry; each one ends with a space, including the last.
        string mailCon = string.Empty;
        for (int i = 0; i < gType.Length; i++) {
            // Clears the builder once per reward, so the cases below that don't clear it
            // themselves still start from an empty builder.
            GameManager.StringBuilderRemove();
            switch (gType[i]) {
                case "b":
                    string g_blood = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[342];
                    mailCon += GameManager.sb.Append(g_blood).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                case "p":
                    string g_point = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[14];
                    mailCon += GameManager.sb.Append(g_point).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                case "s":
                    string g_stone = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[15];
                    mailCon += GameManager.sb.Append(g_stone).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                case "bdkey":
                    string g_bdkey = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[44];
                    mailCon += GameManager.sb.Append(g_bdkey).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                case "bomb10":
                    string g_bomb10 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[45];
                    mailCon += GameManager.sb.Append(g_bomb10).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                case "fruit":
                    string g_fruit = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[46];
                    mailCon += GameManager.sb.Append(g_fruit).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                case "mechanic":
                    string g_mechanic = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[47];
                    mailCon += GameManager.sb.Append(g_mechanic).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                case "dia":
                    string g_diaName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[62];
                    mailCon += GameManager.sb.Append(g_diaName).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                case "jrybox":
                    string g_jrybox = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[508];
                    mailCon += GameManager.sb.Append(g_jrybox).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                case "fmytk_b":
                    string g_fyb = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[509];
                    mailCon += GameManager.sb.Append(g_fyb).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                case "fmytk_p":
                    string g_fyp = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[510];
                    mailCon += GameManager.sb.Append(g_fyp).Append("x").Append(gNum[i]).Append(" ").ToString();
                    break;
                default // '_'로 나뉘는 타입 (cost, jry, mbox, dbox)
                :
                    string[] dType = (gType[i] as string).Split('_');
                    // A prefix not listed here adds nothing to mailCon.
                    switch (dType[0]) {
                        case "cost":
                            string[] files = new string[] { "costume_head_name", "costume_amor_name", "costume_gloves_name", "costume_shoes_name" };
                            int costNum = int.Parse(dType[1]);
                            int stampnum = int.Parse(dType[2]);
                            string gItemName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(files[costNum])[stampnum];
                            GameManager.StringBuilderRemove();
                            mailCon += GameManager.sb.Append(gItemName).Append("x").Append(gNum[i]).Append(" ").ToString();
                            break;
                        case "jry":
                            int jryNum = int.Parse(dType[1]);
                            int stampnum2 = int.Parse(dType[2]);

                            GameManager.StringBuilderRemove();
                            // "jry_3_4" builds the table name "jewelry_3" and reads its entry 4.
                            // The builder is cleared again afterwards because the table name used
                            // it.
                            string finJry = GameManager.sb.Append("jewelry_").Append(jryNum).ToString();
                            string jryName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(finJry)[stampnum2];
                            GameManager.StringBuilderRemove();
                            mailCon += GameManager.sb.Append(jryName).Append("x").Append(gNum[i]).Append(" ").ToString();
                            break;
                        case "mbox":
                            string upGradeName = string.Empty;
                            int upGradeType = int.Parse(dType[1]);
                            string upGradNameTest = "C";
                            // Grades 0 to 4 map to C, B, A, S and SS. Any other value leaves
                            // upGradeName empty, so the template is filled with an empty grade.
                            switch (upGradeType) {
                                case 0:
                                    upGradeName = "C";
                                    break;
                                case 1:
                                    upGradeName = "B";
                                    break;
                                case 2:
                                    upGradeName = "A";
                                    break;
                                case 3:
                                    upGradeName = "S";
                                    break;
                                case 4:
                                    upGradeName = "SS";
                                    break;
                            }
                            string[] mboxNameInput = new string[] { upGradeName };
                            // Fills etc_string entry 461 with the grade letter through
                            // StringChangeInput. The append below relies on the clear at the top
                            // of the loop, since this case does not clear again.
                            string mBoxName = GameDatabase.GetInstance().StringChangeInput(GameDatabase.EtcStringLoad("etc_string", 461), mboxNameInput);
                            mailCon += GameManager.sb.Append(mBoxName).Append("x").Append(gNum[i]).Append(" ").ToString();
                            break;
                        case "dbox":
                            // The name is fixed; the parts after "dbox" are not read.
                            string weaponBox = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[463];
                            mailCon += GameManager.sb.Append(weaponBox).Append("x").Append(gNum[i]).Append(" ").ToString();
                            break;
                    }
                    break;
            }
        }
        GameManager.StringBuilderRemove();
        string g_item = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[12];
        // Final text is the etc_string[12] prefix followed directly by the accumulated reward
        // list.
        lab_contents.text = GameManager.sb.Append(g_item).Append(mailCon).ToString();
        // etcNumber is the position in MailBoxList and etcNumber2 is the server's r_idx, so the
        // button's handler can find both.
        bm_GetReward.etcNumber = idx;
        bm_GetReward.etcNumber2 = r_idx;


        // Requires an animation state named "P_run" on ani; it plays at double speed.
        ani["P_run"].speed = 2;
    }


}
