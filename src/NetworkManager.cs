/*
 * Acts as the game's single network endpoint: each sender builds a JSONObject with a command group
 * "CMDG" and a command "CMD", passes it to NetworkBase.create together with a matching receiver,
 * and that receiver reads the integer "result" field, where 1 means success. Sign-up, sign-up
 * change, login and logout drive the member flow, and city senders create, update, delete and
 * collect from facilities. Private fields carry context from a sender to its receiver, for example
 * cityUpdataType, CitySenderState, updateCount, upFinish_cIdx, delete_cIdx and the fp_getReward
 * pair. In the Intro scene, a successful login loads member data. A city list with no facilities
 * triggers CityInsert, whose reply asks for the list again. A non-empty list continues with
 * NewJewelryListSender.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using Boomlagoon.JSON;
using UnityEngine.SocialPlatforms;
using System.Runtime.InteropServices;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using System.Reflection;

public partial class NetworkManager : MonoBehaviour
{
    #region =========================================[StaticValiable]
    public NetworkManager.SaveState SaveType;

    /// <summary>
    /// Cached component returned by Instance; the getter fills it lazily.
    /// </summary>
    private static NetworkManager _instance;

    public static string mPayLoad = string.Empty;
    public static string purId = string.Empty;
    public static string iosReceipt = string.Empty;

    public static NetworkManager Instance
    {
        get
        {
            // Unity's overloaded bool operator makes this true both for null and for a destroyed
            // component, so a stale reference left after a scene change is looked up again.
            if (!_instance)
            {
                // An existing NetworkManager in the loaded scenes is reused first. A new
                // GameObject is created only when none exists, and only that created one is marked
                // DontDestroyOnLoad here.
                _instance = FindObjectOfType(typeof(NetworkManager)) as NetworkManager;
                if (!_instance)
                {
                    GameObject obj = new GameObject("NetworkManager");
                    _instance = obj.AddComponent(typeof(NetworkManager)) as NetworkManager;
                    DontDestroyOnLoad(_instance);
                }
            }
            return _instance;
        }
    }
    public JSONObject jsn_rankReward;
    /// <summary>
    /// Set by LogOut and read by LogOutRecv to decide whether a successful sign-out in the Game
    /// scene quits the app; LogOutRecv resets it after every response.
    /// </summary>
    private bool b_lOut_Quit;
    /// <summary>
    /// Backing field for u_mIdx, filled from memberData "m_idx" on a successful Intro login.
    /// </summary>
    private int u_midx;
    /// <summary>
    /// Counts login replies with result -90. The first shows the information-agreement popup, the
    /// second loads first-user data and the third shows the sign-up popup; higher counts match no
    /// case and do nothing.
    /// </summary>
    public int signCount;
    public int InsertCount;
    /// <summary>
    /// Set when sign-up succeeds, so that the following LoginRecv calls FirstUserInfoAllSender.
    /// </summary>
    public bool FirstDay;
    /// <summary>
    /// When true, a successful Intro login also calls EventSender.
    /// </summary>
    public bool eventSender_bool;
    /// <summary>
    /// Guard against sending CityInsert twice. It is set right after the request goes out and
    /// cleared by CityListRecv in the Game scene or by CityInsertRecv in the Intro scene.
    /// </summary>
    private bool CitySenderState;
    /// <summary>
    /// Incremented once for every DungeonEnter request sent by City2DeleteDgInCountCounsum.
    /// </summary>
    private int c2DeleteRecvCnt;
    public DateTime _systemDateTime;
    private bool week_Speed20Item;
    private long weekSpeed20_LastDayTime;
    private bool mounth_VideoItem;
    private long mounthVideo_LastDayTime;
    private bool period_magicfinger;
    private long period_magicTotalSecond;
    private bool period_mindfinger;
    private long period_mindTotalSecond;
    private long SvTime;
    private int mDecoRouletteX;
    private int mDayDgInCnt;
    public long dayDungeonInTime;
    private int m_mi_jry_box;
    private int m_jry_invenLv;
    private int m_mi_cho_sword;
    private int m_mi_mat_box_c;
    private int m_mi_mat_box_b;
    private int m_mi_mat_box_a;
    private int m_mi_mat_box_s;
    private int m_mi_mat_box_ss;
    private int m_mi_dia_box;
    private long m_24HourSecond;
    private int m_mi_f_raffle1;
    private int m_mi_fmy_ticket_b;
    private int m_mi_fmy_ticket_p;
    private int m_mi_rejuvenation_check;
    private int m_mi_battle_coin;
    private int m_mi_family_pick;
    public int mi_time_gift;
    public int mi_time_gift_time;
    private bool introducerBool;
    public int mi_meter;
    private IntroRollBook iRoolBook;
    public bool dayFirstBool;
    private int q_qIdx;
    private int q_isreward;
    private int q_qLevel;
    private int dt_rel_num;
    private int dt_nowLevel;
    private int dt_sell_ston_cnt;
    private int dt_all_ston;
    private int senderTypeCnt;
    private int daydg_inIdx;
    private int daydg_inCnt;
    public bool[] quriArrFailCnt;
    private int _payState;
    public int inAppIdx;
    private int insert_cType;
    private int insert_cIdx;
    private int cho_chng_cType;
    private int cho_chng_cIdx;
    private int jFirstSenderCnt;
    private int new_j_Insert;
    private int new_jrySwordInsert;
    private Dictionary<int, int[]> newJewelry;
    private Dictionary<int, int[]> JrySiIdx_IdxLv;
    public long mJryLimitTime;
    public long m_JryRefreshTime;
    private int m_first_svNowDay;
    public string[] dg_enter_day;
    /// <summary>
    /// Holds "0000-00-00" until LoginRecv rewrites it from mi_update_date with leading zeros
    /// stripped from month and day, so a month of "03" is stored as "3".
    /// </summary>
    private string lastUpdate = "0000-00-00";
    /// <summary>
    /// Names the city operation in flight. Senders set it only while it is empty, so a pending type
    /// is not overwritten. CityListRecv dispatches on it in the Game scene and then clears it.
    /// </summary>
    private string cityUpdataType = string.Empty;
    private string c2UpdateType = "delete";
    public JSONObject temp_roll_book = new JSONObject();
    public string loadPrefRoll = "popup_IntroRoll";
    private string q_qVal = "0";
    public int mGetIdx = -1;
    private int auraSender_idx = -1;
    private string auraSender_value = string.Empty;
    private JSONArray OldJewelryData = new JSONArray();
    private JSONArray temp_old_sword_jInfo = new JSONArray();
    private int ListSenderType = -1;
    private List<int> ItemInsertKey = new List<int>();
    private List<int> ItemUpdateKey = new List<int>();
    private Dictionary<int, int> illustListtKey = new Dictionary<int, int>();
    private Dictionary<int, int> ConsumeListKey = new Dictionary<int, int>();
    /// <summary>
    /// Checks only the device's reported network state, not a round trip to the server. Outside the
    /// Intro scene it also shows the game's no-internet notice before returning false.
    /// </summary>
    public bool InternetReachability()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (SceneManager.GetActiveScene().name != "Intro")
            {
                GameManager.gm.InternetNo();
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// Holds a single "Cookie" entry. ClearSessionCookie stores null there, which
    /// SessionCookieIsSet then reports as not set.
    /// </summary>
    private System.Collections.Hashtable session_ident = new System.Collections.Hashtable();
    public void ClearSessionCookie()
    {
        session_ident["Cookie"] = null;
    }
    public void SetSessionCookie(string s)
    {
        session_ident["Cookie"] = s;
    }
    public System.Collections.Hashtable SessionCookie
    {
        get { return session_ident; }
    }
    public string GetSessionCookie()
    {
        // The "as" cast yields null when the entry is missing or is not a string.
        return session_ident["Cookie"] as string;
    }
    public bool SessionCookieIsSet
    {
        get
        {
            return (session_ident["Cookie"] != null);
        }
    }
    #endregion
    /// <summary>
    /// Returns the id of the current social platform's local user, which LoginRecv stores as the
    /// saved id when GPGS login is active.
    /// </summary>
    public string UserId()
    {
        string SignResult = string.Empty;
        SignResult = Social.localUser.id;
        return SignResult;
    }
    /// <summary>
    /// Unity's per-device identifier; LoginRecv uses it as the saved id when there is no GPGS login
    /// and no id has been stored yet.
    /// </summary>
    public string DeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
    /// <summary>
    /// ClaSaveId and ClaSetId read and write the same "userId" key in EncryptedPlayerPrefs; an
    /// empty string there means no id has been saved.
    /// </summary>
    public string ClaSaveId()
    {
        return EncryptedPlayerPrefs.GetString("userId");
    }
    public void ClaSetId(string saveId)
    {
        EncryptedPlayerPrefs.SetString("userId", saveId);
    }
    /// <summary>
    /// Coroutine that must be started with StartCoroutine; it waits the given seconds and then asks
    /// DialogManager to dismiss dialog id.
    /// </summary>
    IEnumerator dissmiss(int id, float time)
    {
        yield return new WaitForSeconds(time);
        DialogManager.Instance.DissmissDialog(id);
    }
    #region ----------------------------Google Sign
    /// <summary>
    /// 구글 로그인 회원가입 데이터 전송
    /// </summary>
    public void SignUpSender(string gid, string nick, string chuchun)
    {
        // The reply goes to SignUpRecv; the nickname and introducer code are sent as given, with
        // no local checks.
        NetworkBase req = NetworkBase.create(SignUpRecv, this);
        JSONObject o = new JSONObject();

        o.Add("CMDG", "member");
        o.Add("CMD", "SignUpId");
        o.Add("m_id", gid);
        o.Add("mi_name", nick);
        o.Add("m_introducer", chuchun);

        req.SendData(o);
    }
    void SignUpRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        // On 1, FirstDay is set and login starts with the social user id. On -82, -83 and -84, the
        // intro shows fail text 16, 17 or 18 and reopens the sign-up popup. Any other code is only
        // logged.
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            FirstDay = true;
            LoginSender(UserId());
        }
        else if (result == -82)
        {
            GameDatabase.GetInstance().IntroSignFail(16);
            Singleton<GPGSMng>.GetInstance.SignUpPopUp();
        }
        else if (result == -83)
        {
            GameDatabase.GetInstance().IntroSignFail(17);
            Singleton<GPGSMng>.GetInstance.SignUpPopUp();
        }
        else if (result == -84)
        {
            GameDatabase.GetInstance().IntroSignFail(18);
            Singleton<GPGSMng>.GetInstance.SignUpPopUp();
        }
    }
    public void LoginSignUpChange(string nick, string chuchun)
    {
        // Unlike SignUpSender, this also sends the device id and takes m_id from UserId rather
        // than from a parameter.
        NetworkBase req = NetworkBase.create(LoginSignUpChangeRecv, this);
        JSONObject o = new JSONObject();

        o.Add("CMDG", "member");
        o.Add("CMD", "SignUpChange");
        o.Add("m_id", Instance.UserId());
        o.Add("m_device_id", Instance.DeviceId());
        o.Add("mi_name", nick);
        o.Add("m_introducer", chuchun);
        req.SendData(o);
    }
    void LoginSignUpChangeRecv(JSONObject obj)
    {
        Debug.Log("LoginSignUpChangeRecv obj : " + obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // Success logs in again without setting FirstDay, so the first-user data upload is not
            // triggered from this path.
            LoginSender(UserId());
        }
        else if (result == -82)
        {
            GameDatabase.GetInstance().IntroSignFail(16);
            Singleton<GPGSMng>.GetInstance.SignUpPopUp();
        }
        else if (result == -83)
        {
            GameDatabase.GetInstance().IntroSignFail(17);
            Singleton<GPGSMng>.GetInstance.SignUpPopUp();
        }
        else if (result == -84)
        {
            GameDatabase.GetInstance().IntroSignFail(18);
            Singleton<GPGSMng>.GetInstance.SignUpPopUp();
        }
    }
    #endregion
    #region ---------------------------로그인 통신
    /// <summary>
    /// 로딩 패널 온
    /// </summary>
    public void StartActivityIndicator()
    {
        // The style must be set before StartActivityIndicator for the large spinner to be used.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }
    /// <summary>
    /// 로딩 패널 오프
    /// </summary>
    public void StopActivityIndicator()
    {
        Handheld.StopActivityIndicator();
    }
    #region ---------------------------------로그아웃

    /// <summary>
    /// 서버 로그아웃처리
    /// </summary>
    public void LogOut(bool b_lOut = false)
    {
        Debug.Log("LogOut");


        // Stored before sending because the reply arrives later in LogOutRecv, which needs to know
        // whether to quit.
        this.b_lOut_Quit = b_lOut;
        NetworkBase req = NetworkBase.create(LogOutRecv, this);
        JSONObject o = new JSONObject();
        o.Add("CMDG", "member");
        o.Add("CMD", "SignOut");
        req.SendData(o);
    }
    void LogOutRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;

        // The app quits only on a successful sign-out in the Game scene with the quit flag set; a
        // success in the Intro scene is just logged.
        if (result == 1)
        {
            Debug.Log("LogOut Success");
            if (SceneManager.GetActiveScene().name == "Intro")
            {
            }
            else if (SceneManager.GetActiveScene().name == "Game")
            {
                if (b_lOut_Quit)
                {
                    Application.Quit();
                }
            }
        }
        // Cleared for every result, so a later plain LogOut does not inherit a quit request.
        b_lOut_Quit = false;
    }
    #endregion
    /// <summary>
    /// 로그인 센더
    /// </summary>
    public void LoginSender(string gid)
    {
        // The request body comes entirely from GetMemberInfo_JSONOBJECT; the gid argument is not
        // placed in it.
        NetworkBase req = NetworkBase.create(LoginRecv, this);
        JSONObject o = GetMemberInfo_JSONOBJECT();

        req.SendData(o);
    }
    public int u_mIdx
    {
        get { return u_midx; }
        set { u_midx = value; }
    }
    /// <summary>
    /// 로그인리시버
    /// </summary>
    void LoginRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        // Success is handled only in the Intro scene; a successful reply in the Game scene falls
        // into an empty branch.
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                Debug.Log("_------------------OINTRO");
                // Without GPGS login, the stored id is kept, or the device id is saved when none
                // exists yet. With GPGS login, the social user id always replaces the stored one.
                if (!GPGServiceDataManager.CheckLogin())
                {
                    string aa = NetworkManager.Instance.ClaSaveId();
                    if (aa == string.Empty)
                    {
                        string uuid = NetworkManager.Instance.DeviceId();
                        NetworkManager.Instance.ClaSetId(uuid);
                    }
                }
                else
                {

                    NetworkManager.Instance.ClaSetId(UserId());
                }
                CsvData.GetInstance().LoadJsonEData();
                Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad(8));
                Singleton<GPGSMng>.GetInstance.user_id.text = ClaSaveId();

                LevelInfoSender();
                LoginData.getInstance().mNickname = obj["memberData"].Obj["mi_name"].Str;
                // int.Parse throws if "m_idx" is not a plain integer string.
                u_mIdx = int.Parse(obj["memberData"].Obj["m_idx"].Str);
                // Takes the first 10 characters, the date part, and so needs a value at least that
                // long. An all-zero date leaves lastUpdate unchanged.
                string dateOnly = obj["memberData"].Obj["mi_update_date"].Str.Substring(0, 10);
                if (dateOnly != "0000-00-00")
                {
                    string year = dateOnly.Split('-')[0];
                    string mon = dateOnly.Split('-')[1];
                    // Only the first character is dropped when it is '0', so "03" becomes "3"
                    // while "10" stays "10".
                    if (mon[0].ToString() == "0")
                    {
                        mon = mon[1].ToString();
                    }
                    string day = dateOnly.Split('-')[2];
                    if (day[0].ToString() == "0")
                    {
                        day = day[1].ToString();
                    }
                    lastUpdate = year + "-" + mon + "-" + day;
                }
                if (eventSender_bool)
                {
                    EventSender();
                }
                if (FirstDay)
                {
                    Debug.Log(" $$ First User Server In Data Save");

                    FirstUserInfoAllSender();
                }

                // When a "userAllData" pref exists, it is turned into bytes by AesEncrypt's
                // EncryptStringToBytes_Aes and passed to GPGServiceDataManager.
                if (EncryptedPlayerPrefs.GetString("userAllData") != string.Empty)
                {
                    byte[] tempDataValue = AesEncrypt.Instance.EncryptStringToBytes_Aes(EncryptedPlayerPrefs.GetString("userAllData"));

                    GPGServiceDataManager.LoadPlayerPrefsDataLoad(tempDataValue);
                }
                // Copies the fields "data0" through "data44" that are present in memberData into
                // the "userData0" dictionary under their index; missing keys are skipped.
                for (int i = 0; i < 45; i++)
                {
                    if (obj["memberData"].Obj["data" + i] != null)
                    {
                        string strValue = obj["memberData"].Obj["data" + i].Str;
                        GameDatabase.GetInstance().DictionarySetData("userData0", i, strValue);
                    }
                }
                GameDatabase.GetInstance().gInfoValue.InitPocketBallCount();
                GetMemberData();
                Singleton<GPGSMng>.GetInstance.GCMPush();
            }
            else if (SceneManager.GetActiveScene().name == "Game")
            {
            }
        }
        else
        {
            // -95 shows a notice whose button quits the app: text 40 with the no-button hidden in
            // Intro, popup 577 in Game. It returns so that no later code runs.
            if (result == -95)
            {
                if (SceneManager.GetActiveScene().name == "Intro")
                {
                    NGUITools.SetActive(GameDatabase.GetInstance().noButton.gameObject, false);
                    GameDatabase.GetInstance().IntroNotic(40, null, false, ButtonTag.None, ButtonTag.AppQuit);
                }
                else if (SceneManager.GetActiveScene().name == "Game")
                {
                    GameManager.gm.NotiTextPopUp(577, null, ButtonTag.AppQuit, false, false);
                    GameManager.gm.LoadingClose();
                }
                return;
            }
            // -91 signs out of Google only in the Game scene; in Intro it just returns.
            if (result == -91)
            {
                if (SceneManager.GetActiveScene().name == "Game")
                {
                    GameManager.gm.GoogleLogOut();
                    GameManager.gm.LoadingClose();
                }
                return;
            }
            // -92 pauses the account and does not return, but the -90 check that follows cannot
            // match it.
            if (result == -92)
            {
                GameDatabase.GetInstance().UserAccountPause();
            }
            if (result == -90)
            {
                signCount++;
                Debug.Log("signCount:" + signCount);
                switch (signCount)
                {
                    case 1:
                        Singleton<GPGSMng>.GetInstance.InformationAgreePopUp();
                        break;
                    case 2:
                        Singleton<GPGSMng>.GetInstance.FistUserDataLoad();
                        break;
                    case 3:
                        Singleton<GPGSMng>.GetInstance.SignUpPopUp();
                        break;
                }
            }
        }
    }
    #endregion 
    #region ------------------City

    #region ---------------------CityList
    /// <summary>
    /// 개인 도시멤버리스트 불러오기
    /// </summary>
    public void CityListSender()
    {
        if (!InternetReachability())
        {
            return;
        }
        // The reply goes to CityListRecv, which refreshes CityAbility's city data and then
        // branches on the scene.
        NetworkBase req = NetworkBase.create(CityListRecv, this);
        JSONObject o = new JSONObject();
        o.Add("CMDG", "city");
        o.Add("CMD", "CityList");
        req.SendData(o);
    }
    /// <summary>
    /// CityListRecv recv
    /// </summary>
    void CityListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // An empty list leaves the existing CityData untouched. Otherwise each entry loses
            // m_idx, c_update_date and c_insert_date before the array replaces CityData.
            JSONArray ListObj = obj["CityList"].Array;
            if (ListObj.Length == 0)
            {

            }
            else
            {
                JSONArray array = new JSONArray();
                for (int i = 0; i < ListObj.Length; i++)
                {
                    ListObj[i].Obj.Remove("m_idx");
                    ListObj[i].Obj.Remove("c_update_date");
                    ListObj[i].Obj.Remove("c_insert_date");
                    array.Add(ListObj[i]);
                }
                CityAbility.getInstance().CityData = array;
            }
            if (SceneManager.GetActiveScene().name == "Game")
            {
                // mSvTime is refreshed only in the Game scene; the city time calculations in
                // CityUpdateSender and the free-item path add to it.
                long s_time = (long)obj["system_time"].Number;
                mSvTime = s_time;   //서버시간
                // The dispatch runs only while the city view is active. Either way, cityUpdataType
                // and CitySenderState are cleared afterwards, so a reply that arrives with the
                // view closed drops the pending completion.
                if (GameManager.CityMng.gameObject.activeSelf == true)
                {
                    switch (cityUpdataType)
                    {
                        case "levelUp":
                            GameManager.CityMng.CityUpgradeCompleate(cityUpdataType);
                            upFinish_cIdx = 0;
                            break;
                        case "firstCreate":
                            GameManager.CityMng.FloorState("default");
                            GameManager.CityMng.FirstCreateCounsum();
                            upFinish_cIdx = 0;
                            break;
                        case "upFinish":
                            GameManager.CityMng.CityCreateTimeSuccess(cityUpdataType, upFinish_cIdx);
                            upFinish_cIdx = 0;
                            break;
                        case "instantUp":
                            GameManager.CityMng.CityInstanSuccess(upFinish_cIdx);
                            upFinish_cIdx = 0;
                            break;
                        // Unlike the other cases, "insert" and "delete" leave upFinish_cIdx as it
                        // is.
                        case "insert":
                            GameManager.CityMng.FloorState("default");
                            GameManager.CityMng.BuyFloorSuccess();
                            break;
                        case "delete":
                            GameManager.CityMng.CityDestructionComplete();
                            break;
                        default:
                            //도시가 변경된상황이 아니면 버튼이 활성화 되있으면 비활성화
                            GameManager.CityMng.FloorState("default");
                            GameManager.gm.LoadingClose();
                            break;
                    }
                }
                cityUpdataType = string.Empty;
                CitySenderState = false;
            }
            else if (SceneManager.GetActiveScene().name == "Intro")
            {
                Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad(8));
                // A new account with no facilities gets a first one (index 1, city 0, level 0).
                // Its reply calls CityListSender again, and a non-empty list then moves the intro
                // on to NewJewelryListSender.
                if (ListObj.Length == 0)
                {
                    CityInsert(1, 0, 0, "insert");
                }
                else
                {
                    cityUpdataType = string.Empty;
                    NewJewelryListSender();
                }
            }
        }
        else
        {
        }
    }
    #endregion
    #region ----------------------------CityInsert
    /// <summary>
    /// 도시 시설 추가 통신
    /// </summary>
    public void CityInsert(int cIdx, int cCity, int cLevel, string sendType, int cunsum_dia = 0)
    {
        //스택오버 딜레이 통신중복 방지
        if (CitySenderState)
        {
            return;
        }
        //네트워크 연결 상태 확인
        if (!InternetReachability())
        {
            return;
        }
        // A positive cunsum_dia is deducted locally through PSD_Counsume before the request is
        // sent; zero skips the charge.
        if (cunsum_dia > 0)
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, cunsum_dia, 0, true);
        }
        NetworkBase req = NetworkBase.create(CityInsertRecv, this);
        JSONObject o = new JSONObject();
        // Keeps an earlier type already in flight, because CityListRecv needs the type that
        // started the chain.
        if (cityUpdataType == string.Empty)
        {
            cityUpdataType = sendType;
        }
        o.Add("CMDG", "city");
        o.Add("CMD", "CityInsert");
        o.Add("c_idx", cIdx.ToString());
        o.Add("c_city", cCity.ToString());
        o.Add("c_level", cLevel.ToString());
        // CityInsert sends its values as strings and always sends zero build time and zero
        // production time.
        o.Add("c_build_time", "0");
        o.Add("c_time", "0");
        req.SendData(o);
        // Set after SendData; the reply path clears it, directly in Intro and through CityListRecv
        // in Game.
        CitySenderState = true;
    }
    /// <summary>
    /// /CityInsert Recv
    /// </summary>
    void CityInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // In Game, the guard stays set until CityListRecv clears it; in Intro, it is cleared
            // here before the list is requested again.
            if (SceneManager.GetActiveScene().name == "Game")
            {
                CityListSender();
                GameManager.gm.LoadingClose();
            }
            else if (SceneManager.GetActiveScene().name == "Intro")
            {
                CitySenderState = false;
                CityListSender();
            }
        }
        else
        {
            // Any non-1 result is handed to PSD_Fail; the city list is not refreshed.
            GameDatabase.GetInstance().gInfoValue.PSD_Fail();
            return;
        }
    }
    #endregion

    #region -------------------CityUpdate
    /// <summary> 도시마스터 도시레벨업 통신
    /// 
    /// </summary>
    public void CityUpdateSender(int cIdx, int cCity, int cLevel, string sendType)
    {
        if (!InternetReachability())
        {
            return;
        }
        //업데이트개수 체크
        if (sendType == "upFinish")
        {
            updateCount++;
        }
        NetworkBase req = NetworkBase.create(CityUpdateRecv, this);
        JSONObject o = new JSONObject();
        if (cityUpdataType == string.Empty)
        {
            cityUpdataType = sendType;
        }
        o.Add("CMDG", "city");
        o.Add("CMD", "CityUpdate");
        // Unlike CityInsert, these values are sent as numbers.
        o.Add("c_idx", cIdx);
        o.Add("c_city", cCity);
        o.Add("c_level", cLevel);
        JSONArray city = CityAbility.getInstance().CityData;
        long tempTime = 0;
        //건설도중인 건물의 정보를 보낼때
        switch (sendType)
        {
            // "levelUp" and "firstCreate" mark construction as running with c_build_time "-1". A
            // first build resets the production time to 0.
            case "levelUp":
            case "firstCreate":
                o.Add("c_build_time", "-1");
                //첫건설일때
                if (sendType == "firstCreate")
                {
                    o.Add("c_time", 0);
                }
                else if (sendType == "levelUp")
                {
                    // A level-up to level 2 or higher on a free-producing facility keeps the
                    // c_time of the first local entry with the same c_city. If no entry matches,
                    // no c_time is added.
                    if (cLevel > 1)
                    {
                        //생산이 가능한 시설이면.
                        if (CityAbility.getInstance().FreeProducedCity(cCity))
                        {
                            for (int i = 0; i < city.Length; i++)
                            {
                                int tempcity = int.Parse(city[i].Obj["c_city"].Str);
                                if (tempcity == cCity)
                                {
                                    tempTime = long.Parse(city[i].Obj["c_time"].Str);
                                    o.Add("c_time", tempTime);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            o.Add("c_time", 0);
                        }
                    }
                    else
                    {
                        o.Add("c_time", 0);
                    }
                }
                break;
            //현재 건설도중에 시간이 경과한 건물
            case "upFinish":
                // Remembers the slot so that CityListRecv can report which facility finished.
                upFinish_cIdx = cIdx;
                o.Add("c_build_time", 0);
                if (CityAbility.getInstance().FreeProducedCity(cCity))
                {
                    // The shared StringBuilder is emptied first, because it keeps content from
                    // earlier uses.
                    GameDatabase.sb.Remove(0,GameDatabase.sb.Length);
                    string abilityId = GameDatabase.sb.Append("city_ability_").Append(cCity - 1).ToString();
                    // The ability table is looked up by c_city-1, and its row by cLevel-1. The
                    // table value is multiplied by 60 and added to server time: with mSvTime 1000
                    // and "30", cTime is 1000 + 1800 = 2800.
                    string timeSt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityId)[cLevel - 1];
                    long cTime = mSvTime + (long.Parse(timeSt) * 60);
                    for (int i = 0; i < city.Length; i++)
                    {
                        int tempcity = int.Parse(city[i].Obj["c_city"].Str);
                        if (tempcity == cCity)
                        {
                            tempTime = long.Parse(city[i].Obj["c_time"].Str);
                            // A stored time of 0 takes cTime. Otherwise the earlier of the stored
                            // time and cTime is sent and written back into local CityData, so
                            // finishing construction never pushes the next production time later.
                            if (tempTime == 0)
                            {
                                o.Add("c_time", cTime);
                            }
                            else
                            {
                                long CloseCityTime = 0;
                                if (tempTime > cTime)
                                {
                                    CloseCityTime = cTime;
                                    o.Add("c_time", CloseCityTime);
                                    CityAbility.getInstance().CityData[i].Obj["c_time"] = CloseCityTime.ToString();
                                }
                                else
                                {
                                    o.Add("c_time", tempTime);
                                    CityAbility.getInstance().CityData[i].Obj["c_time"] = tempTime.ToString();
                                }
                            }
                            break;
                        }
                    }
                }
                else
                {
                    o.Add("c_time", 0);
                }
                break;
            // Instant completion uses the same production-time rule as "upFinish": the earlier of
            // the stored time and a freshly computed cTime.
            case "instantUp":
                upFinish_cIdx = cIdx;
                o.Add("c_build_time", 0);
                if (CityAbility.getInstance().FreeProducedCity(cCity))
                {
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string abilityId = GameDatabase.sb.Append("city_ability_").Append(cCity - 1).ToString();
                    string timeSt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityId)[cLevel - 1];
                    long cTime = mSvTime + (long.Parse(timeSt) * 60);
                    for (int i = 0; i < city.Length; i++)
                    {
                        int tempcity = int.Parse(city[i].Obj["c_city"].Str);
                        if (tempcity == cCity)
                        {
                            tempTime = long.Parse(city[i].Obj["c_time"].Str);
                            if (tempTime == 0)
                            {
                                o.Add("c_time", cTime);
                            }
                            else
                            {
                                long CloseCityTime = 0;
                                if (tempTime > cTime)
                                {
                                    CloseCityTime = cTime;
                                    o.Add("c_time", CloseCityTime);
                                    CityAbility.getInstance().CityData[i].Obj["c_time"] = CloseCityTime.ToString();
                                }
                                else
                                {
                                    o.Add("c_time", tempTime);
                                    CityAbility.getInstance().CityData[i].Obj["c_time"] = tempTime.ToString();
                                }
                            }
                            break;
                        }
                    }
                }
                else
                {
                    o.Add("c_time", 0);
                }
                break;
        }
        req.SendData(o);
    }
    /// <summary>
    /// CityUpdateRecv Recv
    /// </summary>
    void CityUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        // Replies are acted on only in the Game scene; in Intro, a success is just logged.
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            //시설도중 완료를 기다리는 시설이 밀려서 업데이트 가되지않는 상황을 한번에 처리하기위함
            if (SceneManager.GetActiveScene().name == "Game")
            {
                // Decremented for every successful reply, including types other than "upFinish".
                updateCount--;
                switch (cityUpdataType)
                {
                    case "levelUp":
                        CityListSender();
                        break;
                    case "firstCreate":
                        CityListSender();
                        break;
                    case "upFinish":
                        // With three "upFinish" requests, updateCount goes 3, 2, 1 and then 0, and
                        // only the last reply refreshes the list. It is reset to 0 in case other
                        // types pushed it below zero.
                        if (updateCount <= 0)
                        {
                            // Set again explicitly so that CityListRecv runs the upFinish
                            // completion, whatever other sender filled the type meanwhile.
                            cityUpdataType = "upFinish";
                            CityListSender();
                            updateCount = 0;
                        }
                        break;
                    case "instantUp":
                        CityListSender();
                        break;
                }
            }
        }
        else
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Fail();
            return;
        }
    }
    #endregion 

    #region -----------------------CityDelete
    /// <summary>
    /// A facility is removed by sending CityUpdate with city, level and both times set to 0; no
    /// separate delete command is used.
    /// </summary>
    public void CityDelete(int cIdx)
    {
        if (!InternetReachability())
        {
            return;
        }
        NetworkBase req = NetworkBase.create(CityDeleteRecv, this);
        JSONObject o = new JSONObject();
        o.Add("CMDG", "city");
        o.Add("CMD", "CityUpdate");
        o.Add("c_idx", cIdx);
        o.Add("c_city", 0);
        o.Add("c_level", 0);
        o.Add("c_time", 0);
        o.Add("c_build_time", 0);
        // Kept for CityDeleteRecv, which needs the slot index to find the facility type in local
        // data.
        delete_cIdx = cIdx;
        req.SendData(o);
    }

    void CityDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // Overwrites any pending type so that the following CityListRecv calls
            // CityDestructionComplete.
            cityUpdataType = "delete";
            if (SceneManager.GetActiveScene().name == "Game")
            {
                int type = 0;
                // Searches CityData before it is refreshed, so the deleted slot is still there. If
                // no slot matches, type stays 0 and no ability update runs.
                JSONArray city = CityAbility.getInstance().CityData;
                for (int i = 0; i < city.Length; i++)
                {
                    int tempcidx = int.Parse(city[i].Obj["c_idx"].Str);
                    if (tempcidx == delete_cIdx)
                    {
                        type = int.Parse(city[i].Obj["c_city"].Str);
                        break;
                    }
                }
                // Deleting city type 2 calls City2AbilityUpdate(1, "delete"), and type 3 calls
                // City3AbilityUpdate(1800); other types need no follow-up.
                switch (type)
                {
                    case 2:
                        Instance.City2AbilityUpdate(1, "delete");
                        break;
                    case 3:
                        Instance.City3AbilityUpdate(1800);
                        break;
                }
            }
            CityListSender();
        }
        else
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Fail();
            return;
        }
    }
    #endregion

    #region --------------------시설무료수령
    public void CityGetFreeItemUpdate(int cIdxNum, int cCityNum)
    {

        // The slot and facility are stored in fields because City567DataUpdateRecv reads them
        // after the reply arrives.
        NetworkBase req = NetworkBase.create(City567DataUpdateRecv, this);
        fp_getReward_cIdx = cIdxNum;
        fp_getReward_cCity = cCityNum;
        JSONObject o = new JSONObject();
        o.Add("CMDG", "city");
        o.Add("CMD", "CityUpdate");
        // For a facility that is not free-producing, or when building data reports it does not
        // exist, the request is sent with only CMDG and CMD.
        if (CityAbility.getInstance().FreeProducedCity(cCityNum))
        {
            // 시설 레벨체크
            object[] cityBuildData = CityAbility.getInstance().CityBuildingExistence(cCityNum);
            // A null result returns without sending, which leaves the fp_getReward fields set.
            if (cityBuildData == null)
            {
                return;
            }
            if ((bool)cityBuildData[0])
            {
                // Unboxing needs the exact stored types: ints at indices 2 to 4 and a long at
                // index 5, otherwise an InvalidCastException is thrown.
                int c_idx = (int)cityBuildData[2];
                int c_city = (int)cityBuildData[3];
                int c_level = (int)cityBuildData[4];
                long c_buildtime = (long)cityBuildData[5];
                // 건설중 건물이면.
                if (c_buildtime > 0)
                {
                    if (c_level <= 0)
                    {
                        return;
                    }
                }
                GameDatabase.sb.Remove(0,GameDatabase.sb.Length);
                string abilityId = GameDatabase.sb.Append("city_ability_").Append(c_city - 1).ToString();//시설어빌리티0번 부터 시작하므로 시설인덱스-1
                string timeSt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityId)[c_level - 1];
                long cTime = Instance.mSvTime + (long.Parse(timeSt) * 60);
                o.Add("c_idx", c_idx);
                o.Add("c_city", c_city);
                o.Add("c_level", c_level);
                o.Add("c_build_time", c_buildtime);
                // The next collection time is server time plus the table's minutes times 60, as in
                // CityUpdateSender.
                o.Add("c_time", cTime);
            }
        }
        req.SendData(o);
    }
    void City567DataUpdateRecv(JSONObject obj)
    {
        Instance.RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // On success, the local c_time of the collected slot is recomputed with the same
            // formula, so the view can show the new wait before the next list refresh.
            JSONArray city = CityAbility.getInstance().CityData;
            for (int i = 0; i < city.Length; i++)
            {
                int tempcidx = int.Parse(city[i].Obj["c_idx"].Str);
                if (tempcidx == fp_getReward_cIdx)
                {
                    int c_city = int.Parse(city[i].Obj["c_city"].Str);
                    int c_level = int.Parse(city[i].Obj["c_level"].Str);
                    GameDatabase.sb.Remove(0,GameDatabase.sb.Length);
                    string abilityId = GameDatabase.sb.Append("city_ability_").Append(c_city - 1).ToString();
                    string timeSt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityId)[c_level - 1];
                    long cTime = Instance.mSvTime + (long.Parse(timeSt) * 60);
                    CityAbility.getInstance().CityData[i].Obj["c_time"] = cTime.ToString();
                    break;
                }
            }
            // The reward is granted before the fields are zeroed, because FreeItemItemAdd takes
            // them as arguments.
            GameManager.CityMng.FreeItemItemAdd(fp_getReward_cIdx, fp_getReward_cCity);
            fp_getReward_cIdx = 0;
            fp_getReward_cCity = 0;
            GameManager.CityMng.CityFreeItemGetState = false;
        }
        else
        {
            // On failure, popup 186 is shown and the collect flag is still cleared, so the player
            // can try again.
            GameManager.gm.NotiTextPopUp(186, null, ButtonTag.TapCloseButton, false, false);
            GameManager.CityMng.CityFreeItemGetState = false;
        }
    }
    #endregion

    /// <summary>
    /// Slot index passed from CityDelete to CityDeleteRecv.
    /// </summary>
    int delete_cIdx = 0;
    /// <summary>
    /// Slot and facility of a pending free-item collection, set by CityGetFreeItemUpdate and zeroed
    /// after a successful reply.
    /// </summary>
    int fp_getReward_cIdx = 0;
    int fp_getReward_cCity = 0;
    int updateCount = 0;        //업데이트 시설개수 체크
    int upFinish_cIdx = 0;      //현재 완료되어야할 시설의 체크.

    #region ---------------------Boss / Science / Characteristic 의 전멸로인한 생성 시간 데이터 보냄
    public void City2DeleteDgInCountCounsum(int dIdx)
    {
        if (!InternetReachability())
        {
            return;
        }
        // Counted before the request is sent; the reply goes to City2DeleteDgInCountCounsumRecv.
        c2DeleteRecvCnt++;
        NetworkBase req = NetworkBase.create(City2DeleteDgInCountCounsumRecv, this);
        JSONObject o = new JSONObject();
        o.Add("CMDG", "dungeon");
        o.Add("CMD", "DungeonEnter");
        // Sends a dungeon-enter command for dIdx instead of a city command, and it goes out only
        // when the device reports a network.
        o.Add("dg_idx", dIdx);
        req.SendData(o);
    }
    #endregion
    #endregion
}
