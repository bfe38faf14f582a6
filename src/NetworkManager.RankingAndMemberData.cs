/*
 * Exchanges JSON requests and replies with the game server for member data, dungeon entry counts,
 * ranking scores and timed item periods. Each sender builds a JSONObject with "CMDG"/"CMD" keys
 * and passes it to NetworkBase with a receive callback, and each receiver treats a "result" of 1
 * as success. GetMemberDataRecv parses the server's memberData into many properties, works out the
 * seconds until the next midnight and schedules a recheck that runs again on day change. Ranking
 * submits the score with RankEnd only when it beats MyRankMeter, then sends RankStart, then
 * fetches RankList. Server seconds are turned into dates by adding them to a fixed base of
 * 1970-01-01 09:00:00.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using Boomlagoon.JSON;
using System.Reflection;

public partial class NetworkManager : MonoBehaviour {

    /// <summary>
    /// Counts down c2DeleteRecvCnt on each successful reply. When the counter falls to zero or
    /// below, it refreshes member data. A non-success reply does not decrement the counter, so the
    /// refresh is not triggered from that reply; instead the loading overlay is closed.
    /// </summary>
    private void City2DeleteDgInCountCounsumRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            // The refresh below runs on the reply that takes the counter to zero or lower, not on
            // every reply.
            c2DeleteRecvCnt--;
            if (c2DeleteRecvCnt <= 0)
            {
                NetworkManager.Instance.GetMemberData();
                // Sets in_cnt locally right after the refresh request. GetMemberDataRecv later
                // overwrites it with the server's mi_heart_num.
                GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent["in_cnt"] = 1;
            }
        }
        else
        {
            // Neither -502 nor -501 has its own action, so both end the same way as any other
            // failure: the loading overlay is closed.
            switch (_result)
            {
                case -502:
                case -501:
                    break;
            }
            GameManager.gm.LoadingClose();
        }
    }

    /// <summary>
    /// Returns without sending when InternetReachability fails. upType is stored so
    /// City2AbilityUpdateRecv can choose the follow-up step.
    /// </summary>
    public void City2AbilityUpdate(int dg_heart_maxUp, string upType = "")
    {
        if (!InternetReachability())
            return;
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(City2AbilityUpdateRecv), this);
        JSONObject _sender = new JSONObject();
        _sender.Add("CMDG", "member");
        _sender.Add("CMD", "ProfileChange");
        // Never sends a slot value below 2. For example, jry_invenLv 0 or 1 sends "2" and 5 sends
        // "5", matching the clamp in GetMemberDataRecv.
        _sender.Add("mi_sword_item_slot", jry_invenLv < 2 ? "2" : jry_invenLv.ToString());
        _sender.Add("mi_heart_max", dg_heart_maxUp);
        // Stored before SendData so it is in place when the reply arrives. A second call before
        // that reply overwrites it.
        c2UpdateType = upType;
        _nb.SendData(_sender);
    }

    private void City2AbilityUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);

        if (_result == 1)
        {
            // "" refreshes member data and "delete" trims the entry count. Any other upType does
            // nothing on success.
            if (c2UpdateType == string.Empty)
            {
                GetMemberData();
            }
            else if (c2UpdateType == "delete")
            {
                // Finds the dungeon level for today. For levels 1 to 6, dg_enter_day[i-1] is a
                // comma-separated list of weekday numbers, and the first list containing
                // first_svNowDay gives the level. Example: today 3, list 0 is "1,2" and list 1 is
                // "3,4", so dgLevelInt is 2. If no list matches, it stays 1. int.Parse throws on
                // an empty or non-numeric entry.
                int dgLevelInt = 1;
                int jobMax = 6;
                bool _b = false;
                int _now_daynum = NetworkManager.Instance.first_svNowDay;
                for (int i = 1; i <= jobMax; i++)
                {
                    string[] _daynum_list = NetworkManager.Instance.dg_enter_day[i - 1].Split(',');
                    for (int k = 0; k < _daynum_list.Length; k++)
                    {
                        if (_now_daynum == int.Parse(_daynum_list[k]))
                        {
                            dgLevelInt = i;
                            _b = true;
                            break;
                        }
                    }
                    // Stops the outer loop once a level has matched, so later levels cannot
                    // override it.
                    if (_b)
                        break;
                }
                // Issues in_count - 1 calls, so 4 gives 3 calls. City2DeleteDgInCountCounsumRecv
                // then sets in_cnt to 1 once c2DeleteRecvCnt reaches zero.
                int in_count = (int)GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent["in_cnt"].Number;
                if (in_count > 1)
                {
                    for (int i = 0; i < in_count - 1; ++i)
                    {
                        City2DeleteDgInCountCounsum(dgLevelInt);
                    }
                }
                else
                {
                    // With in_cnt 0 or 1 there is nothing to remove, so it only refreshes.
                    NetworkManager.Instance.GetMemberData();
                }
            }
        }
        else
        {   //Fail
        }
    }

    /// <summary>
    /// Returns without sending when offline. On success it refreshes member data, where
    /// mi_heart_gap feeds the dayDungeonInTime countdown.
    /// </summary>
    public void City3AbilityUpdate(int dg_time)
    {
        if (!InternetReachability())
            return;
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(City3AbilityUpdateRecv), this);
        JSONObject _sender = new JSONObject();
        _sender.Add("CMDG", "member");
        _sender.Add("CMD", "ProfileChange");
        _sender.Add("mi_sword_item_slot", jry_invenLv < 2 ? "2" : jry_invenLv.ToString());
        _sender.Add("mi_heart_gap", dg_time);
        _nb.SendData(_sender);
    }

    private void City3AbilityUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);

        if (_result == 1)
        {
            GetMemberData();
        }
        else
        {   //Fail
        }
    }

    /// <summary>
    /// Maps the device language to a code: Korean gives "KR", Chinese gives "CN", and every other
    /// language gives "EN". The rank requests in this file send a fixed "KR" instead of this value.
    /// </summary>
    public string AppCountry()
    {
        SystemLanguage _lang = Application.systemLanguage;
        switch (_lang)
        {
            case SystemLanguage.Korean: return "KR";
            case SystemLanguage.Chinese: return "CN";
            default: return "EN";
        }
    }

    /// <summary>
    /// Unlike the City2 and City3 senders, this does not check InternetReachability before sending.
    /// </summary>
    public void RankListSender()
    {
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(RankListRecv), this);
        JSONObject _sender = new JSONObject();
        _sender.Add("CMDG", "rank");
        _sender.Add("CMD", "RankList");
        _sender.Add("CO", "KR");
        Debug.Log("_sender:" + _sender);
        _nb.SendData(_sender);
    }

    /// <summary>
    /// Uses the rank list reply to refresh the player's own rank score and then route by scene.
    /// </summary>
    private void RankListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            // When RecieveInfo is absent, jsn_rankReward keeps whatever it held before.
            if (obj.ContainsKey("RecieveInfo"))
            {
                this.jsn_rankReward = obj["RecieveInfo"].Obj;
                Debug.Log("jsn_rankReward:" + this.jsn_rankReward);
            }
            // Scans the list for the player's m_idx and copies that entry's r_score into
            // MyRankMeter. Both values arrive as strings. If the player is not listed, MyRankMeter
            // keeps its old value.
            int UidxNum = NetworkManager.Instance.u_mIdx;
            for (int i = 0; i < obj["RankList"].Array.Length; i++)
            {
                int _midx = int.Parse(obj["RankList"].Array[i].Obj["m_idx"].Str);
                if (_midx == UidxNum)
                {
                    RankTotalClass.MyRankMeter = int.Parse(obj["RankList"].Array[i].Obj["r_score"].Str);
                }
            }
            // In Game it opens the rank tab and fills it. In Intro it continues the loading chain.
            // In any other scene the list is not used.
            if (SceneManager.GetActiveScene().name == "Game")
            {
                GameManager.gm.RankTapOpen();
                RankTotalClass.GetRankListResult(obj["RankList"].Array);
            }
            else if (SceneManager.GetActiveScene().name == "Intro")
            {
                LoadDataComplete();
            }
        }
        else
        {   //Fail
        }
    }

    /// <summary>
    /// Sends user info first, then either loads the next scene or, when dayFirstBool is set,
    /// enables the roll book's close button.
    /// </summary>
    private void LoadDataComplete()
    {
        UserInfoSender();

        if (!dayFirstBool)
        {
            Singleton<GPGSMng>.GetInstance.SceneLoad();
        }
        else
        {
            iRoolBook.CloseButtonOn();
        }
    }

    /// <summary>
    /// Submits only a higher, positive score. Example: stored 1200 and current 1500 sends "1500";
    /// 1500 against 1500 goes straight to the list. The chain on success is RankEnd, then
    /// RankTop100StartSender, then RankListSender after 0.5 s.
    /// </summary>
    public void RankTop100EndSender()
    {
        int _meter = RankTotalClass.MyRankMeter;
        int _utmeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
        if ((_meter < _utmeter) && _utmeter > 0)
        {
            // The overlay is opened only on the submit path. RankTop100EndRecv closes it on its
            // non-success branches.
            GameManager.gm.LoadingOpen("null");
            NetworkBase _nb = NetworkBase.create(new TReceiveJson(RankTop100EndRecv), this);
            JSONObject _sender = new JSONObject();
            _sender.Add("CMDG", "rank");
            _sender.Add("CMD", "RankEnd");
            _sender.Add("CO", "KR");
            _sender.Add("r_score", _utmeter.ToString());
            _nb.SendData(_sender);
        }
        else
        {
            RankListSender();
        }
    }

    private void RankTop100EndRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        // Success continues to RankStart. Every other result still refreshes the list, and -200
        // also shows notice 545.
        if (_result == 1)
        {
            RankTop100StartSender();
        }
        else if (_result == -200)
        {
            RankListSender();
            GameManager.gm.NotiTextPopUp(545, null, ButtonTag.PopUpCloseNoAction, false, false);
            GameManager.gm.LoadingClose();
        }
        else
        {
            RankListSender();
            GameManager.gm.LoadingClose();
        }
    }

    public void RankTop100StartSender()
    {
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(RankTop100StartRecv), this);
        JSONObject _sender = new JSONObject();
        _sender.Add("CMDG", "rank");
        _sender.Add("CMD", "RankStart");
        _sender.Add("CO", "KR");
        _nb.SendData(_sender);
    }

    private void RankTop100StartRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            // Invoke looks the method up by its string name, so renaming RankListSender stops this
            // call.
            Invoke("RankListSender", 0.5f);
        }
        else //Fail
        { }
    }

    /// <summary>
    /// Sends the same RankStart request as RankTop100StartSender. On success it runs
    /// RecoveryDataSend and restarts the 600-second score timer instead of fetching the list.
    /// </summary>
    public void RankTop100StartSender_Reb()
    {
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(RankTop100StartSender_RebRecv), this);
        JSONObject _sender = new JSONObject();
        _sender.Add("CMDG", "rank");
        _sender.Add("CMD", "RankStart");
        _sender.Add("CO", "KR");
        _nb.SendData(_sender);
    }

    private void RankTop100StartSender_RebRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            RecoveryDataSend();
            // Cancelling first keeps at most one pending M10_RankScoreSender.
            CancelInvoke("M10_RankScoreSender");
            Invoke("M10_RankScoreSender", 600f);
        }
        else //Fail
        { }
    }

    /// <summary>
    /// Submits only when the current meter beats MyRankMeter. Unlike RankTop100EndSender, it has no
    /// positive-score check and opens no loading overlay. Success continues to RankTop100_Rebirth2.
    /// </summary>
    public void RankTop100_Rebirth1()
    {
        int _meter = RankTotalClass.MyRankMeter;
        int _utmeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
        if ((_meter < _utmeter))
        {
            NetworkBase _nb = NetworkBase.create(new TReceiveJson(RankTop100_Rebirth1_Recv), this);
            JSONObject _sender = new JSONObject();
            _sender.Add("CMDG", "rank");
            _sender.Add("CMD", "RankEnd");
            _sender.Add("CO", "KR");
            _sender.Add("r_score", _utmeter.ToString());
            _nb.SendData(_sender);
        }
    }

    private void RankTop100_Rebirth1_Recv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            RankTop100_Rebirth2();
        }
        else //Fail
        { }
    }

    private void RankTop100_Rebirth2()
    {
        // The null callback means the RankStart reply is not handled.
        NetworkBase _nb = NetworkBase.create(null, this);
        JSONObject _sender = new JSONObject();
        _sender.Add("CMDG", "rank");
        _sender.Add("CMD", "RankStart");
        _sender.Add("CO", "KR");
        _nb.SendData(_sender);
    }

    /// <summary>
    /// Periodic score upload. A higher meter is sent with RankEnd and, on success, RankStart;
    /// otherwise it reschedules immediately. The cycle repeats every 600 s through M10_RankStart,
    /// but a non-success RankEnd reply ends it because nothing reschedules.
    /// </summary>
    public void M10_RankScoreSender()
    {
        int _meter = RankTotalClass.MyRankMeter;
        int _utmeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
        if ((_meter < _utmeter))
        {
            NetworkBase _nb = NetworkBase.create(new TReceiveJson(M10_RankTop100EndRecv), this);
            JSONObject _sender = new JSONObject();
            _sender.Add("CMDG", "rank");
            _sender.Add("CMD", "RankEnd");
            _sender.Add("CO", "KR");
            int iget = (int)GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
            _sender.Add("r_score", iget.ToString());
            _nb.SendData(_sender);
        }
        else
        {
            M10_RankStart();
        }
    }

    private void M10_RankTop100EndRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            // M10_RankStart is the reply callback and ignores the result, so the timer restarts
            // whatever RankStart returns.
            NetworkBase _nb = NetworkBase.create(new TReceiveJson(M10_RankStart), this);
            JSONObject _sender = new JSONObject();
            _sender.Add("CMDG", "rank");
            _sender.Add("CMD", "RankStart");
            _sender.Add("CO", "KR");
            _nb.SendData(_sender);
        }
        else //Fail
        { }
    }

    /// <summary>
    /// The optional parameter lets this serve both as a reply callback and as a direct call.
    /// </summary>
    private void M10_RankStart(JSONObject obj = null)
    {
        CancelInvoke("M10_RankScoreSender");
        Invoke("M10_RankScoreSender", 600f);
    }

    /// <summary>
    /// Returns whole days from the server time utime, taken as seconds after the base, to the given
    /// date. TimeSpan.Days truncates toward zero, so 1.9 days gives 1 and -0.5 days gives 0.
    /// </summary>
    public int D_Day(int _y, int _m, int _d, long utime)
    {
        DateTime _d1 = new DateTime(_y, _m, _d);
        DateTime _d2 = DateTime.Parse("1970-01-01 09:00:00");
        DateTime _d3 = _d2.AddSeconds(double.Parse(utime.ToString()));
        return (_d1 - _d3).Days;
    }

    /// <summary>
    /// Seconds until the next midnight as last computed from a server time. This value sets the
    /// recheck delay.
    /// </summary>
    public long Hour24Second
    {
        get { return m_24HourSecond; }
        set { m_24HourSecond = value; }
    }

    public long Day24HourTime()
    {
        return Hour24Second;
    }

    /// <summary>
    /// Schedules the day-change check with a delay of at least 10 s. Invoke runs on scaled time, so
    /// multiplying by Time.timeScale keeps the real wait near _time. Example: 3600 at timeScale 2
    /// passes 7200.
    /// </summary>
    public void WeekMonth24HourGetMemberData()
    {
        long _time = Day24HourTime();
        if (_time < 10)
            _time = 10;
        long _time_ = (int)(_time * Time.timeScale);
        // Cancelling first keeps a single pending check, since GetMemberDataRecv and the receiver
        // below both reschedule.
        CancelInvoke("HourCheckGetMemberData");
        Invoke("HourCheckGetMemberData", _time_);
    }

    private void HourCheckGetMemberData()
    {
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(HourCheckGetMemberDataRecv), this);
        JSONObject _sender = GetMemberInfo_JSONOBJECT();
        _nb.SendData(_sender);
    }

    /// <summary>
    /// On success it recomputes the seconds to midnight, then compares the server weekday with
    /// first_svNowDay. On a new day it refreshes quests, stores the weekday and requests data;
    /// otherwise, and on failure, it only reschedules the check.
    /// </summary>
    private void HourCheckGetMemberDataRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            string _systemDate = obj["system_time"].Number.ToString();
            DateTime _dtm1 = DateTime.Parse("1970-01-01 09:00:00");
            DateTime _dtm2 = _dtm1.AddSeconds(double.Parse(_systemDate));
            int weekday = (int)_dtm2.DayOfWeek;

            // Takes midnight of the server date plus one day, minus the server time. Example:
            // 23:00:00 gives 3600 s.
            DateTime _dt1 = new DateTime(_dtm2.Year, _dtm2.Month, _dtm2.Day);
            _dt1 = _dt1.AddDays(1.0d);
            TimeSpan _ts1 = _dt1 - _dtm2;
            Hour24Second = (long)_ts1.TotalSeconds;

            if (first_svNowDay != weekday)
            {
                //퀘스트
                ToDayQuestClass.SetQuestData(null, "refresh");
                first_svNowDay = weekday;
                // GetMemberData reschedules the check itself when its reply arrives.
                if (m_week_Speed20Item || m_mounth_VideoItem)
                    WeekGet24HourSender();
                else
                    GetMemberData();
            }
            else
            {
                WeekMonth24HourGetMemberData();
            }
        }
        else
        {   //Fail
            WeekMonth24HourGetMemberData();
        }
    }

    /// <summary>
    /// Set by WeekMonthKicketResult. The LastDayTime values are seconds remaining, or -1 when the
    /// item is inactive.
    /// </summary>
    public bool m_week_Speed20Item { get { return week_Speed20Item; } set { week_Speed20Item = value; } }
    public long m_weekSpeed20_LastDayTime { get { return weekSpeed20_LastDayTime; } set { weekSpeed20_LastDayTime = value; } }
    public bool m_mounth_VideoItem { get { return mounth_VideoItem; } set { mounth_VideoItem = value; } }
    public long m_mounthVideo_LastDayTime { get { return mounthVideo_LastDayTime; } set { mounthVideo_LastDayTime = value; } }

    /// <summary>
    /// For the week and month items, turns the server end date into seconds after the base and
    /// subtracts utime. A positive remainder marks the item active and stores that remainder. It
    /// writes the adjusted date strings back into obj, so UserDataSetDic later receives the changed
    /// values.
    /// </summary>
    private void WeekMonthKicketResult(JSONObject obj, long utime)
    {
        // Adding 180 trims three minutes from each remainder. Example: an end 1000 s away stores
        // 820.
        utime = utime + 180;

        // The zero date cannot be parsed, so it is replaced with a fixed parseable date before
        // DateTime.Parse runs.
        if (obj["memberData"].Obj["mi_week_receive_to"].Str == "0000-00-00" || obj["memberData"].Obj["mi_week_receive_to"].Str == "0000-00-00 00:00:00")
        {
            obj["memberData"].Obj["mi_week_receive_to"].Str = "2017-10-10 01:00:00";
        }
        else
        {
            // A midnight end time is moved to 23:50:00, so the item lasts to ten minutes before
            // the end of that day.
            obj["memberData"].Obj["mi_week_receive_to"].Str = obj["memberData"].Obj["mi_week_receive_to"].Str.Replace("00:00:00", "23:50:00");
        }
        DateTime _dt1 = DateTime.Parse(obj["memberData"].Obj["mi_week_receive_to"].Str);
        TimeSpan _ts1 = (_dt1 - DateTime.Parse("1970-01-01 09:00:00"));
        long _ltnow1 = (long)_ts1.TotalSeconds - utime;
        if (_ltnow1 <= 0)
        {
            m_week_Speed20Item = false;
            m_weekSpeed20_LastDayTime = -1;
        }
        else
        {
            m_week_Speed20Item = true;
            m_weekSpeed20_LastDayTime = _ltnow1;
        }

        if (obj["memberData"].Obj["mi_week_receive_m_to"].Str == "0000-00-00" || obj["memberData"].Obj["mi_week_receive_m_to"].Str == "0000-00-00 00:00:00")
        {
            obj["memberData"].Obj["mi_week_receive_m_to"].Str = "2017-10-10 01:00:00";
        }
        else
        {
            obj["memberData"].Obj["mi_week_receive_m_to"].Str = obj["memberData"].Obj["mi_week_receive_m_to"].Str.Replace("00:00:00", "23:50:00");
        }
        DateTime _dt2 = DateTime.Parse(obj["memberData"].Obj["mi_week_receive_m_to"].Str);
        TimeSpan _ts2 = (_dt2 - DateTime.Parse("1970-01-01 09:00:00"));
        long _ltnow2 = (long)_ts2.TotalSeconds - utime;
        if (_ltnow2 <= 0)
        {
            m_mounth_VideoItem = false;
            m_mounthVideo_LastDayTime = -1;
        }
        else
        {
            m_mounth_VideoItem = true;
            m_mounthVideo_LastDayTime = _ltnow2;
        }
        // If either item is active, WeekGetSender runs. Otherwise, only in the Game scene, the
        // week and month UI is refreshed.
        if (m_week_Speed20Item || m_mounth_VideoItem)
            WeekGetSender();
        else if (SceneManager.GetActiveScene().name == "Game")
            GameManager.gm.WeekMonthSetting();
    }

    /// <summary>
    /// Buys a timed finger item with the given type and hours. Success refreshes member data and
    /// closes the loading overlay.
    /// </summary>
    public void FingerPeriodBuySender(string fType, int fHour)
    {
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(FingerPeriodListRecv), this);
        JSONObject _sender = new JSONObject();
        _sender.Add("CMDG", "member");
        _sender.Add("CMD", "FingerPay");
        _sender.Add("type", fType);
        _sender.Add("hour", fHour);
        _nb.SendData(_sender);
    }

    private void FingerPeriodListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            GetMemberData();
            GameManager.gm.LoadingClose();
        }
        else
        { }
    }

    /// <summary>
    /// Set by FingerPeriod. The second counts are negative when the period has ended.
    /// </summary>
    public bool m_period_magicfinger { get { return period_magicfinger; } set { period_magicfinger = value; } }
    public long m_period_magicTotalSecond { get { return period_magicTotalSecond; } set { period_magicTotalSecond = value; } }
    public bool m_period_mindfinger { get { return period_mindfinger; } set { period_mindfinger = value; } }
    public long m_period_mindTotalSecond { get { return period_mindTotalSecond; } set { period_mindTotalSecond = value; } }

    /// <summary>
    /// DateTime.TryParse leaves DateTime.MinValue when parsing fails, for example on "0000-00-00".
    /// The difference then becomes hugely negative and the flag false. Both items are measured from
    /// the same server time.
    /// </summary>
    public void FingerPeriod(JSONObject obj, long utime)
    {
        DateTime _dt1 = DateTime.Parse("1970-01-01 09:00:00");
        DateTime _tmMagicFinger = _dt1.AddSeconds(double.Parse(utime.ToString()));
        DateTime _magicTo, _mindTo; // 서버의 기간 핑거 종료 시각 (없으면 0000-00-00)
        DateTime.TryParse(obj["memberData"].Obj["mi_magic_finger_to"].Str, out _magicTo);
        DateTime.TryParse(obj["memberData"].Obj["mi_mind_finger_to"].Str, out _mindTo);
        m_period_magicTotalSecond = (long)(_magicTo - _tmMagicFinger).TotalSeconds;
        m_period_magicfinger = m_period_magicTotalSecond > 0;
        m_period_mindTotalSecond = (long)(_mindTo - _tmMagicFinger).TotalSeconds;
        m_period_mindfinger = m_period_mindTotalSecond > 0;

        // In Game it refreshes both finger states, and if the ads popup is open it completes the
        // purchase UI. Intro needs no UI update.
        if (SceneManager.GetActiveScene().name == "Intro")
        {

        }
        else if (SceneManager.GetActiveScene().name == "Game")
        {
            GameManager.gm.MagicFingerUseState();
            GameManager.gm.MindFingerUseState();
            if (GameManager.object_PopUpAds != null && GameManager.object_PopUpAds.activeSelf)
            {
                GameManager.gm.FingerDiaBuySuccess();
                GameManager.gm.LoadingClose();
            }
        }
    }

    /// <summary>
    /// Returns the larger of the saved "myHighMeter", which is 0 when not yet saved, and mi_meter.
    /// </summary>
    public int MyHighMeter()
    {
        int _hMeter = PlayerPrefs.GetInt("myHighMeter");
        int _meter = mi_meter;
        if (_hMeter > _meter)
        {
            return _hMeter;
        }
        else
        {
            return _meter;
        }
    }

    /// <summary>
    /// Raw server seconds from the last member-data or time reply. It is not advanced locally.
    /// </summary>
    public long mSvTime
    {
        get { return SvTime; }
        set { SvTime = value; }
    }

    public int DecoRouletteX
    {
        get { return mDecoRouletteX; }
        set { mDecoRouletteX = value; }
    }

    public int DayDgInCnt
    {
        get { return mDayDgInCnt; }
        set { mDayDgInCnt = value; }
    }

    public int mi_jry_box { get { return m_mi_jry_box; } set { m_mi_jry_box = value; } }
    public int jry_invenLv { get { return m_jry_invenLv; } set { m_jry_invenLv = value; } }
    public int mi_cho_sword { get { return m_mi_cho_sword; } set { m_mi_cho_sword = value; } }
    public int mi_mat_box_c { get { return m_mi_mat_box_c; } set { m_mi_mat_box_c = value; } }
    public int mi_mat_box_b { get { return m_mi_mat_box_b; } set { m_mi_mat_box_b = value; } }
    public int mi_mat_box_a { get { return m_mi_mat_box_a; } set { m_mi_mat_box_a = value; } }
    public int mi_mat_box_s { get { return m_mi_mat_box_s; } set { m_mi_mat_box_s = value; } }
    public int mi_mat_box_ss { get { return m_mi_mat_box_ss; } set { m_mi_mat_box_ss = value; } }


    public int mi_dia_box { get { return m_mi_dia_box; } set { m_mi_dia_box = value; } }
    public int mi_f_raffle1 { get { return m_mi_f_raffle1; } set { m_mi_f_raffle1 = value; } }
    public int mi_fmy_ticket_b { get { return m_mi_fmy_ticket_b; } set { m_mi_fmy_ticket_b = value; } }
    public int mi_fmy_ticket_p { get { return m_mi_fmy_ticket_p; } set { m_mi_fmy_ticket_p = value; } }

    public int mi_rejuvenation_check { get { return m_mi_rejuvenation_check; } set { m_mi_rejuvenation_check = value; } }
    public int mi_battle_coin { get { return m_mi_battle_coin; } set { m_mi_battle_coin = value; } }

    /// <summary>
    /// HourCheckGetMemberData and GetUTime send this same GetMemberInfo_JSONOBJECT payload with
    /// different receivers.
    /// </summary>
    public void GetMemberData()
    {
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(GetMemberDataRecv), this);
        JSONObject _sender = GetMemberInfo_JSONOBJECT();
        _nb.SendData(_sender);
    }

    /// <summary>
    /// Each field is read with int.Parse or long.Parse on a string. A missing key or non-numeric
    /// value throws and skips every step after it.
    /// </summary>
    private void GetMemberDataRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            string _systemDate = obj["system_time"].Number.ToString();
            mSvTime = long.Parse(_systemDate);
            // Keeps the higher of server and local best. Example: server 800 with local 1000 keeps
            // 1000; server 1200 saves 1200 locally.
            mi_meter = int.Parse(obj["memberData"].Obj["mi_meter"].Str);
            int _hMeter = PlayerPrefs.GetInt("myHighMeter");
            if (mi_meter < _hMeter)
            {
                mi_meter = _hMeter;
            }
            else
            {
                PlayerPrefs.SetInt("myHighMeter", mi_meter);
            }
            StoryToonData.GetInstance().MyHighMeterStorySkip(mi_meter);
            DateTime _dt1 = DateTime.Parse("1970-01-01 09:00:00");
            DateTime _dt2 = _dt1.AddSeconds(double.Parse(_systemDate));
            // first_svNowDay is set here only in Intro. In Game only HourCheckGetMemberDataRecv
            // changes it.
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                first_svNowDay = (int)_dt2.DayOfWeek;
                StartCoroutine(Singleton<GPGSMng>.GetInstance.Func());
            }

            _systemDateTime = _dt2;
            DateTime _dt1_ = new DateTime(_dt2.Year, _dt2.Month, _dt2.Day);
            _dt1_ = _dt1_.AddDays(1.0d);
            TimeSpan _ts1 = _dt1_ - _dt2;
            Hour24Second = (long)_ts1.TotalSeconds;
            // Every successful refresh restarts the midnight check.
            WeekMonth24HourGetMemberData();
            DecoRouletteX = int.Parse(obj["memberData"].Obj["mi_roulette"].Str);
            mi_f_raffle1 = int.Parse(obj["memberData"].Obj["mi_f_raffle1"].Str);
            int _dungeonEnterCnt = int.Parse(obj["memberData"].Obj["mi_heart_num"].Str);
            int _dungeonMaxCnt = int.Parse(obj["memberData"].Obj["mi_heart_max"].Str);
            GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent["in_cnt"] = _dungeonEnterCnt;
            GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent["in_max_cnt"] = _dungeonMaxCnt;
            DayDgInCnt = _dungeonEnterCnt;
            long _mi_heart_gap = long.Parse(obj["memberData"].Obj["mi_heart_gap"].Str);
            long _system_time = long.Parse(_systemDate);
            long _mi_heart_time = long.Parse(obj["memberData"].Obj["mi_heart_time"].Str);
            mi_cho_sword = int.Parse(obj["memberData"].Obj["mi_cho_sword"].Str);
            int _mi_sword_item_slot = int.Parse(obj["memberData"].Obj["mi_sword_item_slot"].Str);
            // Clamped to at least 2, the same floor the City2 and City3 senders apply.
            jry_invenLv = _mi_sword_item_slot < 2 ? 2 : _mi_sword_item_slot;
            mi_jry_box = int.Parse(obj["memberData"].Obj["mi_box_num"].Str);
            mi_dia_box = int.Parse(obj["memberData"].Obj["mi_dia_box"].Str);
            mi_mat_box_c = int.Parse(obj["memberData"].Obj["mi_mat_box_c"].Str);
            mi_mat_box_b = int.Parse(obj["memberData"].Obj["mi_mat_box_b"].Str);
            mi_mat_box_a = int.Parse(obj["memberData"].Obj["mi_mat_box_a"].Str);
            mi_mat_box_s = int.Parse(obj["memberData"].Obj["mi_mat_box_s"].Str);
            mi_mat_box_ss = int.Parse(obj["memberData"].Obj["mi_mat_box_ss"].Str);
            mi_fmy_ticket_b = int.Parse(obj["memberData"].Obj["mi_fmy_ticket_b"].Str);
            mi_fmy_ticket_p = int.Parse(obj["memberData"].Obj["mi_fmy_ticket_p"].Str);
            mi_rejuvenation_check = int.Parse(obj["memberData"].Obj["mi_rejuvenation_check"].Str);
            mi_battle_coin = int.Parse(obj["memberData"].Obj["mi_battle_coin"].Str);
            // Adds 60 * 180 = 10800 seconds to the server value, the same offset FamilyPickRecv
            // uses on success.
            mi_family_pick = int.Parse(obj["memberData"].Obj["mi_pick_family"].Str) + (60 * 180);

            GameDatabase.GetInstance().gInfoValue.mi_sword_limit = int.Parse(obj["memberData"].Obj["mi_sword_limit"].Str);

            // A zero gift time triggers ThankBoxSender instead of parsing; otherwise the gift time
            // becomes seconds after the base.
            bool _giftNULL = obj["memberData"].Obj["mi_time_gift_time"].Str == "0000-00-00 00:00:00" ? true : false;
            if (_giftNULL)
            {
                ThankBoxSender();
            }
            else
            {
                mi_time_gift = int.Parse(obj["memberData"].Obj["mi_time_gift"].Str);
                DateTime _ltgift = DateTime.Parse(obj["memberData"].Obj["mi_time_gift_time"].Str);
                TimeSpan _tsgift = (_ltgift - DateTime.Parse("1970-01-01 09:00:00"));
                mi_time_gift_time = (int)_tsgift.TotalSeconds;
            }
            // Seconds until the next dungeon entry. Example: gap 3600 with the last entry 1000 s
            // ago gives 2600. When entries are full, -100 marks that no countdown applies.
            if (_dungeonEnterCnt < _dungeonMaxCnt)
            {
                long _dgTimeNow = _system_time - _mi_heart_time;
                dayDungeonInTime = _mi_heart_gap - _dgTimeNow;
            }
            else
            {
                dayDungeonInTime = -100;
            }
            // Runs before UserDataSetDic, so obj already carries the adjusted week and month
            // dates.
            WeekMonthKicketResult(obj, long.Parse(_systemDate));
            FingerPeriod(obj, long.Parse(_systemDate));

            // Intro continues its loading chain with UserDataSetDic and RollBookListSender, while
            // Game refreshes its visible panels.
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                //Intro Loading DataText
                Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad(8));
                UserDataSetDic(obj);
                RollBookListSender();
            }
            else if (SceneManager.GetActiveScene().name == "Game")
            {
                if (GameManager.tap_dg_list != null && GameManager.tap_dg_list.activeSelf)
                {
                    GameManager.day_DglevelInit.TapLabel();
                }
                //돌발이벤트
                GameManager.gm.CityNotice();

                //장비상자 Day.
                GameManager.gm.DayDiaBoxQuestViewRefresh();
            }
        }
        else
        {   //Fail
        }
    }

    /// <summary>
    /// Only updates mSvTime. Unlike the other receivers, its receiver does not call RecvLog.
    /// </summary>
    public void GetUTime()
    {
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(GetUTimeRecv), this);
        JSONObject _sender = GetMemberInfo_JSONOBJECT();
        _nb.SendData(_sender);
    }

    private void GetUTimeRecv(JSONObject obj)
    {
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            string _systemDate = obj["system_time"].Number.ToString();
            mSvTime = long.Parse(_systemDate);
        }
        else
        {   //Fail
        }
    }

    public int mi_family_pick { get { return m_mi_family_pick; } set { m_mi_family_pick = value; } }

    public void GetFamilyPick()
    {
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(FamilyPickRecv), this);
        JSONObject _sender = new JSONObject();
        _sender.Add("CMDG", "member");
        _sender.Add("CMD", "FamilyPick");
        _nb.SendData(_sender);
    }

    /// <summary>
    /// Success sets the next pick to mSvTime plus 3 hours; failure uses the reply's pick_time
    /// seconds. mSvTime is the last stored server time, not a fresh clock reading.
    /// </summary>
    private void FamilyPickRecv(JSONObject obj)
    {
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            mi_family_pick = (int)(mSvTime + (60 * 180));
        }
        else
        {
            mi_family_pick = (int)(mSvTime + (int)obj["pick_time"].Number);
        }
    }

    /// <summary>
    /// Registers the weekly item and refreshes member data on success, which in turn recomputes the
    /// week and month periods.
    /// </summary>
    public void WeekReceiveSender()
    {
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(WeekReceiveCheckRecv), this);
        JSONObject _sender = new JSONObject();
        _sender.Add("CMDG", "member");
        _sender.Add("CMD", "WeekReceiveReg");
        _nb.SendData(_sender);
    }

    private void WeekReceiveCheckRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int _result = (int)(obj["result"].Number);
        if (_result == 1)
        {
            GetMemberData();
        }
        else
        { }
    }

    /// <summary>
    /// Sends MonthReceiveReg, with MountReceiveCheckRecv as the reply handler.
    /// </summary>
    public void MountReceiveSender()
    {
        NetworkBase _nb = NetworkBase.create(new TReceiveJson(MountReceiveCheckRecv), this);
        JSONObject _sender = new JSONObject();
        _sender.Add("CMDG", "member");
        _sender.Add("CMD", "MonthReceiveReg");
        _nb.SendData(_sender);
    }
}
