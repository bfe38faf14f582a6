/*
 * Builds the display order of the quest list, feeds it to a recycled scroll panel, and shows the
 * countdown to the daily reset. OnEnableStart puts each quest into one of four groups: target
 * reached, in progress, not started, and max level. It then joins the groups into list_sort, with
 * in-progress quests ranked by descending progress. The claim-all button is armed only when some
 * quest has reached its target. Start then starts the panel so each drawn item shows the quest at
 * its sorted position. Each row is recorded in list_temp_QInfo so OnEnableStateRefresh can redraw
 * it later.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestInit : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel2 ud_panel2;

    [SerializeField]
    private UISprite dayQ_ButtonBg;
    [SerializeField]
    private UISprite allQ_ButtonBg;

    [SerializeField]
    private ButtonMng QuestAllGet;
    [SerializeField]
    private UISprite spr_QuestAllGet_bg;
    [SerializeField]
    private UILabel lab_QuestAllGet;

    /// <summary>
    /// Quest indices in display order; list position n draws the quest stored at entry n.
    /// </summary>
    public List<int> list_sort = new List<int>();

    //완료된 퀘스트 
    private List<int> list_Qst_Comp = new List<int>();

    //Progress (진행중인 퀘스트) sorting
    private Dictionary<int, float> list_Qst_Progre_sort = new Dictionary<int, float>();
    /// <summary>
    /// Keys from the progress dictionary after sorting, highest progress first.
    /// </summary>
    private List<int> list_progSort = new List<int>();

    //완료하지 못한 or 데이터 없는 퀘스트
    private List<int> list_Qst_NoComp = new List<int>();

    //최대Level에 도달한 퀘스트
    private List<int> list_Qst_MaxComp = new List<int>();

    /// <summary>
    /// Indexed by quest index, not by list position. A slot stays null until the panel has drawn
    /// that quest.
    /// </summary>
    public List<QuestInfo> list_temp_QInfo = new List<QuestInfo>();

    [SerializeField]
    private UILabel lab_reset_time;

    private void Update()
    {
        // DayOf24Time gives seconds, which are split into hours, minutes and seconds; 3725 becomes
        // "01 : 02 : 05".
        int sec = GameDatabase.GetInstance().gInfoValue.DayOf24Time();
        int hour = sec / 3600; 
        int min = (sec % 3600) / 60;
        int sec2 = sec % 60;

        lab_reset_time.text = string.Format("{0:00} : {1:00} : {2:00}",hour,min,sec2);
    }

    private void OnEnable() {
        OnEnableStart();

        dayQ_ButtonBg.spriteName = "main-copy_61";
        allQ_ButtonBg.spriteName = "main3_07";
    }

    public void OnEnableStart() {
        list_Qst_Comp.Clear();
        list_Qst_Progre_sort.Clear();
        list_progSort.Clear();
        list_Qst_NoComp.Clear();
        list_Qst_MaxComp.Clear();
        list_sort.Clear();

        int max = GameDatabase.GetInstance().gInfoValue.QuestAllCnt;
        for (int i = 0; i < max; ++i) {
            int qLv = GameDatabase.GetInstance().gInfoValue.GetQuestLevel(i);

            GameManager.sb.Remove(0, GameManager.sb.Length);
            string str_cc = GameManager.sb.Append("qu_na").Append(i).ToString();
            long qNum = GameDatabase.GetInstance().gInfoValue.GetQuestCount(i);

            int qMaxLv = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[i]);

            if (qLv < qMaxLv) {
                // Only quests below their max level have a target for the current level, so maxed
                // quests skip this level-indexed lookup.
                long qMaxNum = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(str_cc.ToString())[qLv]);

                double cCount = qNum * .1f;
                double rCount = qMaxNum * .1f;
                float prog = (float)(cCount / rCount);

                if (qNum >= qMaxNum) { //완료된 퀘스트
                    list_Qst_Comp.Add(i);
                }
                else {
                    // A zero count sends the quest to the not-started group, after every
                    // in-progress quest, even though its ratio would be zero.
                    if (qNum != 0) //진행중인 퀘스트
                        list_Qst_Progre_sort.Add(i, prog);
                    else //완료하지 못한 퀘스트
                        list_Qst_NoComp.Add(i);
                }
            }
            else //최대 Level에 도달한 퀘스트
                list_Qst_MaxComp.Add(i);
            
        }

        //획득가능한 보상이 있을경우
        if (list_Qst_Comp.Count > 0)
        {
            QuestAllGet.bt = ButtonTag.QuestAllGet;
            spr_QuestAllGet_bg.spriteName = "main3_07";
            lab_QuestAllGet.color = Color.white;
        }
        else //획득할 보상이 없을경우
        {
            QuestAllGet.bt = ButtonTag.None;
            spr_QuestAllGet_bg.spriteName = "main-copy_61";
            lab_QuestAllGet.color = Color.gray;
        }            

        for (int i = 0; i < list_Qst_Comp.Count; ++i) //완료된 퀘스트
            list_sort.Add(list_Qst_Comp[i]);
        
        //진행중인 퀘스트 %순위 Sorting
        List<KeyValuePair<int, float>> list = new List<KeyValuePair<int, float>>(list_Qst_Progre_sort);
        // Comparing pair2 with pair1 sorts in descending order, so 0.8 comes before 0.3.
        list.Sort((pair1, pair2) => pair2.Value.CompareTo(pair1.Value));

        for (int i = 0; i < list.Count; ++i) {
            list_progSort.Add(list[i].Key);
        }

        for (int i = 0; i < list_progSort.Count; ++i)//진행중인 퀘스트
            list_sort.Add(list_progSort[i]);

        for (int i = 0; i < list_Qst_NoComp.Count; ++i)//완료하지 퀘스트
            list_sort.Add(list_Qst_NoComp[i]);

        for (int i = 0; i < list_Qst_MaxComp.Count; ++i)//완료한 퀘스트
            list_sort.Add(list_Qst_MaxComp[i]);
        
        //리스트 갱신
        QuestListRefresh();

    }

    private void QuestListRefresh()
    {
        // Start is called directly to rebuild the row map and restart the panel with the new
        // order; ResetPosition then resets the panel's scroll position.
        Start();
        ud_panel2.ResetPosition();
    }

    public void OnEnableStateRefresh()
    {
        for (int i = 0; i < list_temp_QInfo.Count; ++i) {
            if (list_temp_QInfo[i] != null)
                list_temp_QInfo[i].RefreshSetData();
        }
    }

    private void Start()
    {
        // The map is refilled with one null per quest so rows can be stored by quest index in any
        // drawing order.
        list_temp_QInfo.Clear();
        int max = GameDatabase.GetInstance().gInfoValue.QuestAllCnt;
        for (int i = 0; i < max; ++i)
            list_temp_QInfo.Add(null);

        ud_panel2.Init(max, (UIListItem item, int index) =>
        {
            var script = item.Target.GetComponent<QuestInfo>();

            script.SetData(list_sort[index]);
            // Stored under the row's IDXd, which SetData has just set to the sorted quest index.
            list_temp_QInfo[script.IDXd] = script;
        });
    }
}
