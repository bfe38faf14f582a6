/*
 * Fills one row of the daily quest list from two JSON sources: the static quest table
 * (_dqData["quest"], keyed by the index as a string) and the player's state object for that index
 * (_jNow). It sets the title, the icon, up to two reward icons and counts, a progress bar and a
 * now/max label. It then picks one of three looks: not yet complete, complete with q_reward 0
 * (button tagged DayQuestReward with the index), or complete otherwise. SetRefresh reuses the
 * index stored by the last SetData, so SetData must run first.
 */
using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// day quest info.
/// </summary>
public class DayQuestInfo : cUIScrollListBase
{
    [SerializeField]
    private UISprite qd_icon;
    [SerializeField]
    private UISprite[] qd_complete_icon;
    [SerializeField]
    private UILabel qd_title_name;
    [SerializeField]
    private UIProgressBar pBar;
    [SerializeField]
    private UILabel qd_now_state_value;
    [SerializeField]
    private UISprite[] qd_reward_icon;
    [SerializeField]
    private UILabel[] qd_reward_count;
    [SerializeField]
    private UILabel qd_reward_text;
    [SerializeField]
    ButtonMng qd_reward_btn;
    [SerializeField]
    UISprite qd_reward_btn_bg;
    [SerializeField]
    UISprite qd_bg;
	[SerializeField]
	UnityEngine.Animation qd_reward_eff;

    /// <summary>
    /// Index of the quest this row shows; it stays 0 until SetData runs.
    /// </summary>
    int iiddxx = 0;

    string[] today_quest_icon = new string[] { string.Empty, string.Empty, string.Empty };

    public void SetRefresh(JSONObject _dqData, JSONArray _jNow)
    {
        // Re-reads this row's own entry from the full state array, so _jNow must have more than
        // iiddxx elements.
        SetData(iiddxx, _dqData, _jNow[iiddxx].Obj);
    }

    public void SetData(int dqIdx, JSONObject _dqData, JSONObject _jNow)
    {
        iiddxx = dqIdx;
        string count_txt = GameDatabase.EtcStringLoad("etc_string", 304);
        GameManager.StringBuilderRemove();
        qd_title_name.text = GameManager.sb.Append(count_txt).Append(_dqData["quest"].Obj[dqIdx.ToString()].Obj["q_name"].Str).ToString();
        qd_icon.spriteName = _dqData["quest"].Obj[dqIdx.ToString()].Obj["q_icon"].Str;
        qd_icon.MakePixelPerfect();

        string[] rewards_typ = _dqData["quest"].Obj[dqIdx.ToString()].Obj["q_reward_type"].Str.Split(',');

        // Reward types are comma-separated. For example, "1,3" fills icons 0 and 1, while a single
        // type fills icon 0 and sets icon 1 to the sprite "No". qd_reward_icon needs at least as
        // many slots as there are listed types.
        if (rewards_typ.Length > 1)
        {
            for (int i = 0; i < rewards_typ.Length; ++i)
            {
                GameManager.StringBuilderRemove();
                qd_reward_icon[i].spriteName = GameManager.sb.Append("r_day_quest_").Append(rewards_typ[i]).ToString();
                qd_reward_icon[i].MakePixelPerfect();
            }
        }
        else
        {
            GameManager.StringBuilderRemove();
            qd_reward_icon[0].spriteName = GameManager.sb.Append("r_day_quest_").Append(rewards_typ[0]).ToString();
            qd_reward_icon[0].MakePixelPerfect();

            qd_reward_icon[1].spriteName = "No";
        }

        string[] rewards_count = _dqData["quest"].Obj[dqIdx.ToString()].Obj["q_reward_count"].Str.Split(',');

        // Counts follow the same split: each count becomes "x" plus the number, and with a single
        // count the second label is cleared.
        if (rewards_count.Length > 1)
        {
            for (int i = 0; i < rewards_count.Length; ++i)
            {
                GameManager.StringBuilderRemove();
                qd_reward_count[i].text = GameManager.sb.Append("x").Append(rewards_count[i]).ToString();
            }
        }
        else
        {
            GameManager.StringBuilderRemove();
            qd_reward_count[0].text = GameManager.sb.Append("x").Append(rewards_count[0]).ToString();

            qd_reward_count[1].text = string.Empty;
        }

        // Both values are parsed as int and then held as float, so the division below is
        // fractional; e.g. 3 of 10 gives 0.3. With a max of 0 and a non-negative now value, the
        // complete branch overwrites the bar with 1.
        float now_value  = int.Parse(_jNow["q_value"].Str);
        float max_value = int.Parse(_dqData["quest"].Obj[dqIdx.ToString()].Obj["q_complete_value"].Str);
        
        GameManager.StringBuilderRemove();
        qd_now_state_value.text = GameManager.sb.Append(now_value).Append("/").Append(max_value).ToString();
        pBar.value = now_value / max_value;

        bool isComplete = false;

        // Clamps the bar to 1 when progress passes the goal, e.g. 12/10.
        if (now_value >= max_value)
        {
            isComplete = true;
            pBar.value = 1.0f;
        }

        /* Reward get yes/no*/
        int q_reward = int.Parse(_jNow["q_reward"].Str);
        if (isComplete)
        {
            // With q_reward 0 the button is tagged DayQuestReward and carries this quest's index
            // as etcNumber; any other value shows both completion icons and clears the button.
            if (q_reward == 0)
            {
                qd_complete_icon[0].alpha = 0.0f;
                qd_complete_icon[1].alpha = 0.0f;
                qd_reward_text.text = GameDatabase.EtcStringLoad("etc_string", 293).Replace("\\n", "\n");
                qd_reward_text.color = Color.white;
                qd_reward_btn.bt = ButtonTag.DayQuestReward;
                qd_reward_btn.etcNumber = dqIdx;
                qd_reward_btn_bg.spriteName = "main3_07";
                qd_bg.spriteName = "POP-up-copy_42";
            }
            else
            {
                qd_complete_icon[0].alpha = 1.0f;
                qd_complete_icon[1].alpha = 1.0f;

                qd_reward_text.text = GameDatabase.EtcStringLoad("etc_string", 467).Replace("\\n", "\n");
                qd_reward_text.color = Color.white;
                qd_reward_btn.bt = ButtonTag.None;
                qd_reward_btn.etcNumber = -1;
                qd_reward_btn_bg.spriteName = "main-copy_61";
                qd_bg.spriteName = "POP-up-copy_45";
            }
        }
        else
        {
            // An unfinished quest shows the same text as the claimable case but in gray, with the
            // button tag set to None and etcNumber set to -1.
            qd_complete_icon[0].alpha = 0.0f;
            qd_complete_icon[1].alpha = 0.0f;
            qd_reward_text.text = GameDatabase.EtcStringLoad("etc_string", 293).Replace("\\n", "\n");
            qd_reward_text.color = Color.gray;
            qd_reward_btn.bt = ButtonTag.None;
            qd_reward_btn.etcNumber = -1;
            qd_reward_btn_bg.spriteName = "main-copy_61";
            qd_bg.spriteName = "POP-up-copy_42";
        }
    }	
}
