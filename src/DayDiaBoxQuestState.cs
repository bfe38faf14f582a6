/*
 * Shows one daily quest's name on a label and redraws it every few seconds. The label turns red
 * once the player's q_value reaches the quest's q_complete_value, and the name is wrapped in [s]
 * ... [/s] when q_reward equals 1.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class DayDiaBoxQuestState : MonoBehaviour
{
    [SerializeField]
    private int dqIdx = 0;
    [SerializeField]
    private UILabel dq_name;

	// Use this for initialization
	void Start () {
        DayQuesyViewState();
        // The interval is worked out once here as 5 × Time.timeScale, e.g. 10 at timeScale 2, so
        // later timeScale changes do not alter it. The method is found by its name string, so
        // renaming it breaks this call.
        InvokeRepeating("DayQuesyViewState", 5.0f * Time.timeScale, 5.0f * Time.timeScale);
	}
    
    public void MainViewQuestName()
    {
        int iReward = int.Parse(ToDayQuestClass.MyDayQuestState()[dqIdx].Obj["q_reward"].Str);

        if (iReward == 1)
        {
            GameManager.StringBuilderRemove();
            dq_name.text = GameManager.sb.Append("[s] ").Append(ToDayQuestClass.QuestData()["quest"].Obj[dqIdx.ToString()].Obj["q_name"].Str).Append(" [/s]").ToString();
        }
        else
        {
            dq_name.text = ToDayQuestClass.QuestData()["quest"].Obj[dqIdx.ToString()].Obj["q_name"].Str;
        }
    }

    void DayQuesyViewState()
    {
        int iValue = int.Parse(ToDayQuestClass.MyDayQuestState()[dqIdx].Obj["q_value"].Str);
        int iCompleteValue = int.Parse(ToDayQuestClass.QuestData()["quest"].Obj[dqIdx.ToString()].Obj["q_complete_value"].Str);

        if (iValue >= iCompleteValue)
        {
            dq_name.color = Color.red;
        }
        else
        {
            dq_name.color = Color.white;
        }

        MainViewQuestName();
    }
}
