/*
 * One row of the quest scroll list. It draws a quest's title, progress bar, reward and claim
 * button from that quest's stored level and count. SetData takes the quest index and keeps it in
 * IDXd; OnEnable and RefreshSetData re-run it with that index so the row can redraw itself. A
 * quest at or above its max level gets a finished look with no reward. Otherwise the user's count
 * is compared with the target for the current level, and the claim button is armed only once the
 * target is reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestInfo : cUIScrollListBase
{
    /// <summary>
    /// The quest index last passed to SetData; QuestInit uses it to map rows back to quests.
    /// </summary>
    public int IDXd;
    [SerializeField]
    private int questLevel;
    private bool maxCheck;

    public UILabel q_maintitle_name;
    public UILabel q_reward_text;
    public UILabel q_reward_btnCnt;
    public UILabel q_reward_txt;
    public UISprite q_btn_bg;
    public UISprite q_icon;
    public UISprite q_reward_spr;
    public UILabel q_reward_count;

    public UISprite[] q_all_completed;

    public UISprite q_bg1;
    public ButtonMng b_mng;

    public UIProgressBar uiPBar;

    private void OnEnable()
    {
        SetData(IDXd);
    }

    public void RefreshSetData()
    {
        SetData(IDXd);
    }

    public void SetData(int idx)
    {
        IDXd = idx;
        
        GameManager.sb.Remove(0, GameManager.sb.Length);
        q_icon.spriteName = GameManager.sb.Append("Quest_").Append(idx).ToString();
        // "userData10" holds the quest's level and "userData11" its progress count, both keyed by
        // quest index.
        questLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData10", idx));
        long questUserCount = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData11", idx));

        string str_title = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[304];
        GameManager.sb.Remove(0, GameManager.sb.Length);

        string qName = GameManager.sb.Append(str_title).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("qu_na")[idx]).ToString();
        q_maintitle_name.text = qName;

        int qMaxLv = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[idx]);
        if (questLevel >= qMaxLv) { //Max Level
            maxCheck = true;
            q_all_completed[0].alpha = 1f;
            q_all_completed[1].alpha = 1f;

            // ButtonTag.None gives the button no action, so a maxed quest offers nothing to claim.
            b_mng.bt = ButtonTag.None;
            uiPBar.value = 1f;
            q_reward_text.text = "MAX";

            q_bg1.spriteName = "POP-up-copy_45";
            q_reward_spr.spriteName = "No";
            q_reward_count.text = string.Empty;
            q_reward_txt.text = string.Empty;
            q_btn_bg.spriteName = "No";
        }
        else { //Not Level
            GameManager.sb.Remove(0, GameManager.sb.Length);
            // Targets and rewards sit in per-quest tables whose names end with the index, such as
            // "qu_na5" and "qu_complete_reward5". Both are indexed by the current level.
            string str_cc = GameManager.sb.Append("qu_na").Append(idx).ToString();
            long qNum = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(str_cc.ToString())[questLevel]);

            GameManager.StringBuilderRemove();
            string reward_key = GameManager.sb.Append("qu_complete_reward").Append(idx).ToString();
            int qReward = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(reward_key)[questLevel]);

            // Except for quest 20, the reward icon alternates with level parity: even levels use
            // the "_p" sprite and odd levels the "_s" sprite.
            int qType = questLevel % 2;

            if (idx == 20)
                q_reward_spr.spriteName = "r_day_quest_d";
            else {
                if (qType == 0)
                    q_reward_spr.spriteName = "r_day_quest_p";
                else
                    q_reward_spr.spriteName = "r_day_quest_s";
            }

            GameManager.StringBuilderRemove();
            q_reward_count.text = GameManager.sb.Append("x").Append(qReward).ToString();
            q_reward_spr.MakePixelPerfect();

            GameManager.sb.Remove(0, GameManager.sb.Length);
            q_reward_text.text = GameManager.sb.Append(questUserCount).Append(" / ").Append(qNum).ToString();

            // Both values are scaled by the same 0.1 factor, so the bar shows count over target;
            // 30 of 120 gives 0.25.
            double uCount = questUserCount * .1f;
            double rCount = qNum * .1f;
            uiPBar.value = (float)(uCount / rCount);

            maxCheck = false;
            q_all_completed[0].alpha = 0f;
            q_all_completed[1].alpha = 0f;
            string str_string = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[293].Replace("\\n", "\n");

            if (questUserCount >= qNum) {
                q_btn_bg.spriteName = "main3_07";
                q_bg1.spriteName = "POP-up-copy_45";
                // The quest index goes to the button manager so the Quest_Complete action knows
                // which quest to pay out.
                b_mng.etcNumber = idx;
                b_mng.bt = ButtonTag.Quest_Complete;
                q_reward_txt.color = Color.white;
                q_reward_txt.text = str_string;
            }
            else {
                q_btn_bg.spriteName = "main-copy_61";
                q_bg1.spriteName = "POP-up-copy_42";
                b_mng.bt = ButtonTag.None;
                q_reward_txt.color = Color.gray;
                q_reward_txt.text = str_string;
            }
        }
    }
}
