/*
 * Sends quest, daily quest, boss collection, mailbox, relic and aurora requests to the game server
 * and merges the replies into GameDatabase's per-user dictionaries. Each sender builds a
 * JSONObject with CMDG and CMD keys, and sometimes CMDGSUB, then hands it to a NetworkBase created
 * with the matching receive callback. Every receive handler reads the numeric result field and
 * acts mainly on 1. In the Intro scene the handlers chain startup loading: the relic list reply
 * requests quests, the quest reply requests daily quests, that reply requests the boss collection
 * list, and that reply requests the illustrator list. Several handlers read fields that their
 * sender wrote, such as the q_ fields, the dt_ fields, mGetIdx and the aura sender fields, so a
 * reply is read with whatever values the latest matching send left there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine.SceneManagement;

public partial class NetworkManager : MonoBehaviour
{
    //===========================================================================================================

    void LevelInfoRecv(JSONObject obj)
    {
        // Logs the handler name, taken by reflection, together with the raw reply.
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        // The result code arrives as a JSON number and is truncated to int; only 1 leads to any
        // action here.
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // The whole reply object, not a sub-array, is handed to the database to parse.
            GameDatabase.GetInstance().VideoBoxPercent(obj);
        }
        else
        {

        }
    }


    //======================================================================================================
    //quest

    // 퀘스트 insert

    public void QuestInsertSender(int qIdx, string qVal, int isreward, int qLevel)
    {
        // The callback is a closure: the arguments are copied into the shared q_ fields only when
        // the reply arrives, just before QuestInsertRecv reads them, so a retry update uses the
        // values of the request whose reply is being handled.
        NetworkBase QuestlustSender = NetworkBase.create(new TReceiveJson(o =>
        {
            q_qIdx = qIdx;
            q_qVal = qVal;
            q_isreward = isreward;
            q_qLevel = qLevel;
            QuestInsertRecv(o);
        }), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "quest");
        form.Add("CMD", "QuestInsert");
        // All four values are sent as strings here, while QuestUpdateSender adds the ints
        // directly.
        form.Add("q_idx", qIdx.ToString());
        form.Add("q_value", qVal.ToString());
        form.Add("q_reward", isreward.ToString());
        form.Add("q_level", qLevel.ToString());
        // InsertCount is raised on send, and replies report back through RecvCnt with the
        // handler's name.
        InsertCount++;

        QuestlustSender.SendData(form);
    }


    /// <summary>
    /// Result 1 means the insert went through; result 0 falls back to an update with the same
    /// values, after which the q_ fields return to their zero defaults; any other code only reports
    /// the reply through RecvCnt.
    /// </summary>
    public void QuestInsertRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else if (rCode == 0)
        {
            // Uses the values the closure in QuestInsertSender stored just before this call; they
            // are cleared only after the update request has been built and sent.
            QuestUpdateSender(q_qIdx, q_qVal, q_isreward, q_qLevel);
            q_qIdx = 0;
            q_qVal = "0";
            q_isreward = 0;
            q_qLevel = 0;
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
    }

    //===========================================================================================================
    // 퀘스트 업데이트

    public void QuestUpdateSender(int qIdx, string qVal, int isReward, int qLevel)
    {
        // Unlike the insert path, q_idx, q_reward and q_level are added as numbers rather than
        // strings.
        NetworkBase QuestlustSender = NetworkBase.create(QuestUpdateRecv, this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "quest");
        form.Add("CMD", "QuestUpdate");
        form.Add("q_idx", qIdx);
        form.Add("q_value", qVal);
        form.Add("q_reward", isReward);
        form.Add("q_level", qLevel);
        InsertCount++;
        QuestlustSender.SendData(form);
    }

    public void QuestUpdateRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // Failure codes are ignored without calling RecvCnt.
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }

    //===========================================================================================================
    // 퀘스트 요청

    public void QuestListSender()
    {
        NetworkBase QuestlustSender = NetworkBase.create(QuestListRecv, this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "quest");
        form.Add("CMD", "QuestList");
        InsertCount++;
        QuestlustSender.SendData(form);
    }


    // 퀘스트 요청 - 답변

    public void QuestListRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // Each entry carries q_idx, q_level and q_value as strings; q_idx also indexes the
            // quest_MaxLv column of the text data, so it must lie within that column.
            JSONArray questInfo = obj["QuestList"].Array;
            for (int i = 0; i < questInfo.Length; i++)
            {
                int qIdx = int.Parse(questInfo[i].Obj["q_idx"].Str);
                string qLevel = questInfo[i].Obj["q_level"].Str;
                string qVal = questInfo[i].Obj["q_value"].Str;
                int qMaxLv = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[qIdx]);
                // A quest at or past its max level is clamped to the max and its progress value
                // reset to 0. For example, server level 12 with max 10 becomes level 10 with value
                // 0.
                if (int.Parse(qLevel) >= qMaxLv)
                {
                    qLevel = qMaxLv.ToString();
                    qVal = "0";
                }
                // userData10 holds quest levels and userData11 holds quest progress, both keyed by
                // quest index.
                int lvCompare = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData10", qIdx));
                int cntCompare = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData11", qIdx));

                // The merge keeps the larger of local and server values. With local level 8 and a
                // clamped server level of 10 the entry becomes 10, while a local count of 3 stays
                // because the server value 0 is smaller.
                if (lvCompare < int.Parse(qLevel))
                {
                    GameDatabase.GetInstance().DictionarySetData("userData10", qIdx, qLevel);
                }

                if (cntCompare < int.Parse(qVal))
                {
                    GameDatabase.GetInstance().DictionarySetData("userData11", qIdx, qVal);
                }
            }
            // Only in the Intro scene does this reply continue the startup chain to the daily
            // quests.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                ToDayQuestListSender();
            }
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }

    //본일 퀘스트 리스트

    public void ToDayQuestListSender()
    {
        // CMDGSUB set to today selects the daily quest set while reusing the QuestList command.
        NetworkBase QuestlustSender = NetworkBase.create(new TReceiveJson(ToDayQuestListRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "quest");
        form.Add("CMDGSUB", "today");
        form.Add("CMD", "QuestList");
        InsertCount++;
        QuestlustSender.SendData(form);
    }

    //본일 퀘스트 리스트 - 답변
    private void ToDayQuestListRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // In Intro the daily list is handed to ToDayQuestClass in set mode, then the boss
            // collection request continues the chain; in the Game scene nothing happens and
            // RecvCnt is not called.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                JSONArray questInfo = obj["QuestList"].Array;
                ToDayQuestClass.SetQuestData(questInfo, "set");
                BossCollectionListSender();
                RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game")
            {
            }
        }
        else
        {

        }
    }

    public void ToDayQuestInsert(int qIdx, int qValue, int qReward, int qLevel)
    {
        // The reply goes to ToDayQuestListRecv, so in Intro a successful insert reply is treated
        // as a daily list: its QuestList array is passed to ToDayQuestClass and another boss
        // collection request is sent. This sender does not raise InsertCount.
        NetworkBase QuestlustSender = NetworkBase.create(new TReceiveJson(ToDayQuestListRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "quest");
        form.Add("CMDGSUB", "today");
        form.Add("CMD", "QuestInsert");
        form.Add("q_idx", qIdx.ToString());
        form.Add("q_value", qValue.ToString());
        form.Add("q_reward", qReward.ToString());
        form.Add("q_level", qLevel.ToString());
        QuestlustSender.SendData(form);
    }

    private void ToDayQuestInsertRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
        }
    }


    /// <summary>
    /// Sends daily quest progress without raising InsertCount; on success in the Game scene
    /// ToDayQuestClass.CompleteRewardNotic runs.
    /// </summary>
    public void ToDayQuestUpdate(int qIdx, int qValue, int qReward, int qLevel)
    {
        NetworkBase QuestlustSender = NetworkBase.create(new TReceiveJson(ToDayQuestUpdateRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "quest");
        form.Add("CMDGSUB", "today");
        form.Add("CMD", "QuestUpdate");
        form.Add("q_idx", qIdx.ToString());
        form.Add("q_value", qValue.ToString());
        form.Add("q_reward", qReward.ToString());
        form.Add("q_level", qLevel.ToString());
        QuestlustSender.SendData(form);
    }


    private void ToDayQuestUpdateRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game")
            {
                ToDayQuestClass.CompleteRewardNotic();
            }
        }
    }


    //서버 종료시에 다시 삽입 시키기

    public void ToDayQuestAllUpdate()
    {
        // Walks seven daily slots and uses i both as the array position and as q_idx. Slots whose
        // q_reward is 0 are resent with their current q_value, with reward and level forced to 0,
        // while rewarded slots are skipped. MyDayQuestState must return at least seven entries.
        for (int i = 0; i < 7; i++)
        {
            int nRec = int.Parse(ToDayQuestClass.MyDayQuestState()[i].Obj["q_reward"].Str);
            if (nRec == 0)
            {
                int qnCount = int.Parse(ToDayQuestClass.MyDayQuestState()[i].Obj["q_value"].Str);
                ToDayQuestUpdate(i, qnCount, 0, 0);
            }

        }
    }


    //=============================================================================================
    //------------------ 보스관련(도감)

    //도감 수집상황 리스트 보냄
    void BossCollectionListSender()
    {
        // Requests the boss map list; in Intro this step is reached from the daily quest reply.
        NetworkBase LevelUpLoadSender = NetworkBase.create(new TReceiveJson(BossCollectionListRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "boss");
        form.Add("CMD", "MapList");
        InsertCount++;
        LevelUpLoadSender.SendData(form);

    }

    // 도감 수집상황 리스트 받음
    private void BossCollectionListRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // The BossMapList array is stored as is on MonsterClass, then the illustrator list
            // request continues the chain.
            MonsterClass.jry_mnsBosClc = obj["BossMapList"].Array;
            IllustratorListSender();
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
    }

    //보스 수집 insert
    public void BossCollectionInsert(JSONObject addJSon)
    {
        // Copies map_idx and map_num0 through map_num4 from the caller's object as strings, so
        // every one of these keys must be present in addJSon. There is no InsertCount increment,
        // and the reply handler only logs.
        NetworkBase BosclcUpdateSender = NetworkBase.create(new TReceiveJson(BossCollectionInsertRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "boss");
        form.Add("CMD", "MapInsert");
        form.Add("map_idx", addJSon["map_idx"].Str);
        form.Add("map_num0", addJSon["map_num0"].Str);
        form.Add("map_num1", addJSon["map_num1"].Str);
        form.Add("map_num2", addJSon["map_num2"].Str);
        form.Add("map_num3", addJSon["map_num3"].Str);
        form.Add("map_num4", addJSon["map_num4"].Str);
        BosclcUpdateSender.SendData(form);
    }

    //보스 수집 insert
    private void BossCollectionInsertRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
        }
    }

    //보스 수집 update
    public void BossCollectionUpdate(JSONObject addJSon)
    {
        // Sends the same six fields as BossCollectionInsert under the MapUpdate command.
        NetworkBase BosclcUpdateSender = NetworkBase.create(new TReceiveJson(BossCollectionUpdateRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "boss");
        form.Add("CMD", "MapUpdate");
        form.Add("map_idx", addJSon["map_idx"].Str);
        form.Add("map_num0", addJSon["map_num0"].Str);
        form.Add("map_num1", addJSon["map_num1"].Str);
        form.Add("map_num2", addJSon["map_num2"].Str);
        form.Add("map_num3", addJSon["map_num3"].Str);
        form.Add("map_num4", addJSon["map_num4"].Str);
        BosclcUpdateSender.SendData(form);
    }

    //보스 수집 update
    private void BossCollectionUpdateRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
        }
    }
    //==================================================================================================
    // 우편함

    // Mailbox 요청
    public void MailBoxListSender()
    {
        // Mailbox requests do not touch InsertCount or RecvCnt.
        NetworkBase MailBoxSender = NetworkBase.create(MailBoxListRecv, this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "receive");
        form.Add("CMD", "ReceiveList");
        MailBoxSender.SendData(form);
    }

    // Mailbox 리스트 받기
    public void MailBoxListRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // The whole reply is given to MailBoxList to rebuild its entries.
            MailBoxList.getInstance().SetMailBoxList(obj);
        }
        else
        { }
    }

    // Mailbox 받기
    public void GetMailBoxSender(int mIdx)
    {
        NetworkBase MailBoxSender = NetworkBase.create(GetMailBoxRecv, this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "receive");
        form.Add("CMD", "ReceiveGet");
        form.Add("r_idx", mIdx);
        // Remembered for the reply, since the handler needs to know which mail entry to remove
        // locally.
        mGetIdx = mIdx;
        MailBoxSender.SendData(form);
    }

    // Mailbox 리스트 받기

    public void GetMailBoxRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if(rCode == 1) {
            // mGetIdx is not reset after use, so it keeps the last claimed index until the next
            // GetMailBoxSender call.
            if(mGetIdx >= 0) {
                MailBoxList.getInstance().SetMailBoxDelete(mGetIdx);
            }
        }
        else
        { }
    }

    //========================================================================================================

    public void RelicInsertSender(int rIdx, int rlevel)
    {
        NetworkBase RelicInsSender = NetworkBase.create(new TReceiveJson(RelicInsertRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "relic");
        form.Add("CMD", "RelicInsert");
        form.Add("r_idx", rIdx.ToString());
        form.Add("r_level", rlevel.ToString());
        InsertCount++;
        RelicInsSender.SendData(form);
    }

    private void RelicInsertRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // In Game a successful insert refetches the relic list; RecvCnt is called whether the
            // insert succeeded or not.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game")
            {
                RelicListSender();
            }
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
    }

    //======================================================================================================
    // 조각 업데이트

    public void RelicUpdateSender(int rIdx, int rlevel)
    {
        NetworkBase RelicUpdSender = NetworkBase.create(new TReceiveJson(RelicUpdateRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "relic");
        form.Add("CMD", "RelicUpdate");
        form.Add("r_idx", rIdx.ToString());
        form.Add("r_level", rlevel.ToString());
        InsertCount++;
        RelicUpdSender.SendData(form);
    }

    private void RelicUpdateRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // Only a successful reply reaches RecvCnt.
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }
    }


    //================================================================================================
    //조각 판매

    public void RelicDeleteSender(int rel_number, int nowLevel, int sell_ston_cnt, int all_ston)
    {
        // The sale arguments are kept in dt_ fields because the refund is computed from them when
        // the reply arrives; -1 in dt_rel_num means no sale is pending.
        dt_rel_num = rel_number;
        dt_nowLevel = nowLevel;
        dt_sell_ston_cnt = sell_ston_cnt;
        dt_all_ston = all_ston;
        NetworkBase RelicDltSender = NetworkBase.create(new TReceiveJson(RelicDeleteRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "relic");
        // Selling is sent as a RelicUpdate that sets the relic's level to 0, not as a separate
        // delete command.
        form.Add("CMD", "RelicUpdate");
        form.Add("r_idx", rel_number.ToString());
        form.Add("r_level", "0");
        RelicDltSender.SendData(form);
    }

    private void RelicDeleteRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // Skips the refund when the reply arrives with no stored sale data.
            if (dt_rel_num != -1)
            {
                long numusStone = 0;
                // The refund for the relic's level is added to userData0 entry 1, with both values
                // parsed as long.
                numusStone = GameDatabase.GetInstance().rDataReturn.RebirthRefound(dt_nowLevel);
                long haveLong = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
                GameDatabase.GetInstance().DictionarySetData("userData0", 1, (numusStone + haveLong).ToString());
                // userData0 entry 4 becomes the stone total minus the sold count; for example, 50
                // held and 20 sold leaves 30.
                int ds_result = dt_all_ston - dt_sell_ston_cnt;
                GameDatabase.GetInstance().DictionarySetData("userData0", 4, ds_result.ToString());
                // The local relic level is reset to match the 0 sent to the server, then relic
                // data and views are rebuilt, user info is resent and the loading overlay closes.
                GameDatabase.GetInstance().DictionarySetData("userData3", dt_rel_num, "0");
                GameDatabase.GetInstance().rDataReturn.RelicsIn();
                GameManager.gm.ViewInfoRefresh();
                GameManager.equipInit_relic.RebirthPopOnRefresh();
                Instance.UserInfoSender();
                GameManager.gm.LoadingClose();
            }
            // The sentinels are restored on every successful reply; a failed reply leaves the
            // previous dt_ values in place.
            dt_rel_num = -1;
            dt_nowLevel = -1;
            dt_sell_ston_cnt = -1;
            dt_all_ston = -1;
        }
        else
        {

        }
    }

    //======================================================================================================
    // 조각 리스트

    public void RelicListSender()
    {
        NetworkBase AchiemListLSender = NetworkBase.create(RelicListRecv, this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "relic");
        form.Add("CMD", "RelicList");
        InsertCount++;
        AchiemListLSender.SendData(form);
    }

    private void RelicListRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // Levels are merged into userData3 keeping the larger value: local 2 with server 5
            // gives 5, and local 5 with server 2 stays 5.
            JSONArray relicInfo = obj["RelicList"].Array;
            for (int i = 0; i < relicInfo.Length; i++)
            {
                int rIdx = int.Parse(relicInfo[i].Obj["r_idx"].Str);
                string rLevel = relicInfo[i].Obj["r_level"].Str;
                int compare = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", rIdx));
                if (compare < int.Parse(rLevel))
                {
                    GameDatabase.GetInstance().DictionarySetData("userData3", rIdx, rLevel);
                }
            }
            // GameManager.gm may be null outside the Game scene, so the loading overlay is closed
            // only when it exists.
            if (GameManager.gm != null)
            {
                GameManager.gm.LoadingClose();
            }
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                // In Intro the relic reply starts the quest list step of the startup chain.
                QuestListSender();
            }
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }

    }
    //======================================================================================================
    //=======================================================================================================
    //오라

    // 리스트 받아오기

    public void AuroraListSender()
    {
        NetworkBase AuroraLSender = NetworkBase.create(AuroraListRecv, this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "aurora");
        form.Add("CMD", "AuroraList");
        InsertCount++;
        AuroraLSender.SendData(form);
    }

    // 리스트 받기 처리

    private void AuroraListRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            JSONArray auraInfo = obj["AuroraList"].Array;
            for (int i = 0; i < auraInfo.Length; i++)
            {
                // Both a_value and the stored userData12 string are comma-separated lists; fields
                // 0 and 1 are compared as ints and only ever raised.
                int aIdx = int.Parse(auraInfo[i].Obj["a_idx"].Str);
                string aValue = auraInfo[i].Obj["a_value"].Str;
                string compareStr = GameDatabase.GetInstance().DictionaryGetData("userData12", aIdx);
                int compareInt_First = int.Parse(compareStr.Split(',')[0]);
                int compareInt_Recv = int.Parse(aValue.Split(',')[0]);
                // Example: stored 2,4,1, and received 5,3 raises field 0 to 5, so the string
                // becomes 5,4,1, after the rebuild.
                if (compareInt_First < compareInt_Recv)
                {
                    string[] svArr = compareStr.Split(',');
                    svArr[0] = compareInt_Recv.ToString();
                    string tempVa = string.Empty;
                    // The loop stops one short of the array length and appends a comma after each
                    // element. A stored string that ends with a comma therefore keeps its shape:
                    // 5,4,1, splits into four parts, the last one empty, and is rebuilt as three
                    // values each followed by a comma. GameDatabase.sb is a shared builder and is
                    // cleared before each append.
                    for (int svArrCnt = 0; svArrCnt < svArr.Length - 1; svArrCnt++)
                    {
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        tempVa += GameDatabase.sb.Append(svArr[svArrCnt].ToString()).Append(",").ToString();
                    }
                    compareStr = string.Empty;
                    compareStr = tempVa;
                }

                // Field 1 is read from the possibly updated string. Continuing the example with
                // received field 1 of 3, nothing changes; with 6 instead, field 1 becomes 6 and,
                // for any index other than 0, field 2 is copied from field 0, giving 5,6,5,.
                int compareInt_First1 = int.Parse(compareStr.Split(',')[1]);
                int compareInt_Recv1 = int.Parse(aValue.Split(',')[1]);
                // aidx==0일때 값 만약에 1일때랑 처음으로 시작했을때 다를수 있음 
                if (compareInt_First1 < compareInt_Recv1)
                {
                    string[] svArr = compareStr.Split(',');
                    svArr[1] = compareInt_Recv1.ToString();
                    if (aIdx != 0)
                    {
                        svArr[2] = svArr[0].ToString();
                    }
                    string tempVa = string.Empty;
                    for (int svArrCnt = 0; svArrCnt < svArr.Length - 1; svArrCnt++)
                    {
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        tempVa += GameDatabase.sb.Append(svArr[svArrCnt].ToString()).Append(",").ToString();
                    }
                    compareStr = string.Empty;
                    compareStr = tempVa;
                }

                // The merged string is written back even when nothing changed, and the first-save
                // flag for this index is set to 0.
                GameDatabase.GetInstance().DictionarySetData("userData12", aIdx, compareStr);
                UnityEngine.PlayerPrefs.SetInt("AuraDataFirstSave" + aIdx, 0); // 가이드 & 첫 획득시에만 
            }
            // Indexes 0 through 4 are checked against the server list by comparing a_idx as
            // strings; each index missing from the reply is inserted from its locally stored value
            // in its own request.
            for (int i = 0; i < 5; i++)
            {
                bool exis = false;
                for (int j = 0; j < auraInfo.Length; j++)
                {
                    if (auraInfo[j].Obj["a_idx"].Str == i.ToString())
                    {
                        exis = true;
                        break;
                    }
                }
                if (!exis)
                {
                    string ausendStr = GameDatabase.GetInstance().DictionaryGetData("userData12", i);
                    AuroraInsertSender(i, ausendStr);
                }
            }
            // In Intro the special aura list is requested next.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro")
            {
                AuroraSpecialListSender();
            }
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }

    }

    // 오라 넣기
    public void AuroraInsertSender(int aIdx, string avalue, int sTypeCnt = 0)
    {
        // In Game a loading overlay opens here; the reply handlers close it for sender types 0 and
        // 2.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game")
        {
            GameManager.gm.LoadingOpen("null");
        }
        NetworkBase AuroraInSender = NetworkBase.create(new TReceiveJson(AuroraInsertRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "aurora");
        form.Add("CMD", "AuroraInsert");
        form.Add("a_idx", aIdx);
        form.Add("a_value", avalue);
        // The flag is set to 1 before the request goes out, whatever the result turns out to be.
        UnityEngine.PlayerPrefs.SetInt("AuraDataFirstSave" + aIdx, 1); // 가이드 & 첫 획득시에만 
        // Stored for the reply: senderTypeCnt picks the Game-scene follow-up, and the index and
        // value are resent as an update if the insert fails. A later call before that reply
        // replaces them.
        auraSender_idx = aIdx;
        auraSender_value = avalue;
        senderTypeCnt = sTypeCnt;
        InsertCount++;
        AuroraInSender.SendData(form);
    }

    // 오라 넣기 처리
    private void AuroraInsertRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game")
            {
                // Types 0 and 2 refresh the making list and close the overlay; type 1 refreshes it
                // and calls MakingSuccessIn2 instead; any other value only reaches RecvCnt.
                if (senderTypeCnt == 0)
                {
                    GameManager.making_popup.m_init.making_sm.MakingImteList();
                    GameManager.gm.LoadingClose();
                }
                else if (senderTypeCnt == 1)
                {
                    GameManager.making_popup.m_init.making_sm.MakingImteList();
                    GameManager.gm.making_InDt.MakingSuccessIn2();
                }
                else if (senderTypeCnt == 2)
                {
                    GameManager.making_popup.m_init.making_sm.MakingImteList();
                    GameManager.gm.LoadingClose();
                }
            }
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Any result other than 1 is retried as AuroraUpdate with the stored index and value;
            // senderTypeCnt stays set, so the update reply runs the same kind of follow-up.
            AuroraUpdateSender(auraSender_idx, auraSender_value);
        }
    }

    //오라 업데이트
    public void AuroraUpdateSender(int aidx, string avalue)
    {
        NetworkBase AuroraUpSender = NetworkBase.create(new TReceiveJson(AuroraUpdateRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "aurora");
        form.Add("CMD", "AuroraUpdate");
        form.Add("a_idx", aidx);
        form.Add("a_value", avalue);
        InsertCount++;
        AuroraUpSender.SendData(form);
    }

    private void AuroraUpdateRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game")
            {
                // Types 0 and 2 clear the stored index and value after success, while type 1 keeps
                // them; type 2 also restarts the making list and calls MakingPastComplete before
                // closing the overlay.
                if (senderTypeCnt == 0)
                {
                    auraSender_idx = -1;
                    auraSender_value = string.Empty;
                    GameManager.gm.LoadingClose();
                }
                else if (senderTypeCnt == 1)
                {
                    GameManager.making_popup.m_init.making_sm.MakingImteList();
                    GameManager.gm.making_InDt.MakingSuccessIn2();
                }
                else if (senderTypeCnt == 2)
                {
                    auraSender_idx = -1;
                    auraSender_value = string.Empty;
                    GameManager.making_popup.m_init.MakingListStart();
                    GameManager.making_popup.m_init.making_sm.MakingImteList();
                    GameManager.gm.making_InDt.MakingPastComplete();
                    GameManager.gm.LoadingClose();
                }
            }
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
    }

    //특수 오라 획득
    public void AuroraSpecialInsert(int a_sp_idx, int a_sp_lv)
    {
        // Special auras send a level rather than a comma-separated value, and a successful insert
        // or update rereads the whole special aura list.
        NetworkBase AuroraSpInsSender = NetworkBase.create(new TReceiveJson(AuroraSpecialInsertRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "aurora");
        form.Add("CMD", "AuroraSpInsert");
        form.Add("a_idx", a_sp_idx);
        form.Add("a_level", a_sp_lv);
        InsertCount++;
        AuroraSpInsSender.SendData(form);
    }

    private void AuroraSpecialInsertRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            AuroraSpecialListSender();
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }

    }

    //특수 오라 업데이트

    public void AuroraSpecialUpdate(int a_sp_idx, int a_sp_lv)
    {
        // Sends the same payload shape as AuroraSpecialInsert under the AuroraSpUpdate command.
        NetworkBase AuroraSpUpsSender = NetworkBase.create(new TReceiveJson(AuroraSpecialUpdateRecv), this);
        JSONObject form = new JSONObject();
        form.Add("CMDG", "aurora");
        form.Add("CMD", "AuroraSpUpdate");
        form.Add("a_idx", a_sp_idx);
        form.Add("a_level", a_sp_lv);
        InsertCount++;
        AuroraSpUpsSender.SendData(form);
    }

    private void AuroraSpecialUpdateRecv(JSONObject obj)
    {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
        int rCode = (int)obj["result"].Number;
        if (rCode == 1)
        {
            // Failed replies are not passed to RecvCnt.
            AuroraSpecialListSender();
            RecvCnt(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        else
        {

        }

    }
}
