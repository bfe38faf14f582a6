/*
 * Drives the daily quest panel. On every enable it rebuilds the scroll list with one DayQuestInfo
 * row per entry in the player's quest state array, and keeps each row in _todayQuestInfo by index
 * so SetDataRefresh can redraw the rows in place. Each frame it also shows a countdown as hh : mm
 * : ss.
 */
using UnityEngine;
using Boomlagoon.JSON;


/// <summary>
/// day quest init.
/// </summary>
public class DayQuestInit : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel2 ui_panel2;
    [SerializeField]
    private UISprite dayQ_ButtonBg;
    [SerializeField]
    private UISprite allQ_ButtonBg;
    [SerializeField]
    private UILabel lab_reset_time;

    [SerializeField]
    private DayQuestInfo[] _todayQuestInfo = new DayQuestInfo[7];

    void Update()
    {
        int dayOfTime = GameDatabase.GetInstance().gInfoValue.DayOf24Time();

        // dayOfTime is in seconds; e.g. 3725 gives 01 : 02 : 05.
        int hour = dayOfTime / 3600;
        int minutes = (dayOfTime % 3600) / 60;
        int seconds = dayOfTime % 60;
        lab_reset_time.text = string.Format("{0:00} : {1:00} : {2:00}", hour, minutes, seconds);
    }

    void OnEnable()
    {
        InitStart();
        dayQ_ButtonBg.spriteName = "main3_07";
        allQ_ButtonBg.spriteName = "main-copy_61";
    }

    public void InitStart()
    {
        JSONObject dayQ = ToDayQuestClass.QuestData();
        JSONArray jArray_dq = ToDayQuestClass.MyDayQuestState();
        int dqNum = jArray_dq.Length;
        
        ui_panel2.Init(dqNum, delegate(UIListItem item, int index)
        {
            //생성후 바로 1회실행되서, item target에 DayQuestInfo script넣고, index을 이용해서 정보넣어줌
            DayQuestInfo dayQ_info = item.Target.GetComponent<DayQuestInfo>();
            dayQ_info.SetData(index, dayQ, jArray_dq[index].Obj);
            // The state array must not have more entries than _todayQuestInfo has slots.
            _todayQuestInfo[index] = dayQ_info;
        });
        ui_panel2.ResetPosition();
    }

    public void SetDataRefresh()
    {
        JSONObject dayQ = ToDayQuestClass.QuestData();
        JSONArray jArray_dq = ToDayQuestClass.MyDayQuestState();

        for (int i = 0; i < _todayQuestInfo.Length; ++i)
        {
            // Slots never filled by the list callback stay null and are skipped.
            if (_todayQuestInfo[i] != null)
            {
                _todayQuestInfo[i].SetRefresh(dayQ, jArray_dq);
            }
        }
    }
}
