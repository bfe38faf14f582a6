/*
 * Declares much of the shared UI and gameplay state of the GameManager MonoBehaviour and runs its
 * startup and resume handling. Awake makes the static gm point at the live component, sets
 * language and screen, clamps saved values and prepares sword and rebirth data. Start then
 * schedules coroutines, Invokes and finger buffs; Unity always runs Awake before Start.
 * OnApplicationPause and ReturnWindow handle leaving and returning to the app, and
 * GpgsLoginStateCheck polls the Google login. Saved values are strings in GameDatabase slots,
 * parsed on every read and written back with ToString.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
using General.Extenstions;
using MiniJSON;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SocialPlatforms;
using System;
using UnityEngine.SceneManagement;
using ScottGarland;
using ScottGarlandEx;
using ChartboostSDK;

using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using DarkTonic.MasterAudio;

public partial class GameManager : MonoBehaviour 
{
    /// <summary>
    /// Four separate consumable states, one enum per slot, each starting at OFF.
    /// </summary>
    public InAppExpendState_0 ia_expend0 = InAppExpendState_0.OFF;
    public InAppExpendState_1 ia_expend1 = InAppExpendState_1.OFF;
    public InAppExpendState_2 ia_expend2 = InAppExpendState_2.OFF;
    public InAppExpendState_3 ia_expend3 = InAppExpendState_3.OFF;

    /// <summary>
    /// The three state flags below also start at OFF.
    /// </summary>
    public KANGTA_State K_s = KANGTA_State.OFF;

    public GRIGI_State G_s = GRIGI_State.OFF;

    public ClickState C_s = ClickState.OFF;

    public List<MonsterObjectMng> now_MonsterObjList = new List<MonsterObjectMng>();

    // 업그레이드 Effect
    private GameObject[] swordupg_shakeSpr = new GameObject[2];

    // 보스 던전 티켓
    [SerializeField]
    private UILabel[] bdKey_text = new UILabel[3];

    /// <summary>
    /// Both entries start false.
    /// </summary>
    private bool[] FreeFinger1Houe = new bool[2];
    private ButtonMng[] bd_inKey_btn = new ButtonMng[2];
    [HideInInspector]
    public GameObject[] object_mFinger_btn = new GameObject[3];

    /// <summary>
    /// Starts true, unlike most flags here.
    /// </summary>
    private bool keyDownUp = true;

    // <summary> 장비 전송 카운트
    [HideInInspector]
    public float EquipSenderTime = 2;

    // <summary> 스텟 전송 카운트
    [HideInInspector]
    public float StatSenderTime = 2;

    // <summary> 포켓몬 칼 전송 카운트
    [HideInInspector]
    public float PdPSenderTime = 2;

    // 보스던전 + 결과시 리워드
    int bd_time = 60;

    /// <summary>
    /// Static, so every GameManager shares this list and its contents outlive any single instance.
    /// </summary>
    public static List<ScottGarland.BigInteger> list_skill2_coin = new List<ScottGarland.BigInteger>();

    // 칼 강화 비용 증가.
    private List<long> eqPlusDmgPrice = new List<long>();   

    // 바텀 keyControll
    private int[] bottom_skOnOff = new int[3];

    /// <summary>
    /// Reference UI size; it matches the 480x800 resolution Awake forces on small screens.
    /// </summary>
    float mUIWidth = 480, mUIHeight = 800;
    /// <summary>
    /// Read once when the instance is constructed, before Awake runs, so these keep the size from
    /// that moment even if Awake later calls Screen.SetResolution.
    /// </summary>
    float mScreenWidth = Screen.width, mScreenHeight = Screen.height;

    // sw class[new]
    public static StringBuilder sb = new StringBuilder();

    /// <summary>
    /// Awake replaces this initial value with the component on the scene object, so other code
    /// reaches the live manager through GameManager.gm.
    /// </summary>
    public static GameManager gm = new GameManager();
    public static SwordDataMng sDM = new SwordDataMng();
    public static List<int> MapMoveEndCnt = new List<int>();
    /// <summary>
    /// Static lists shared across the whole game rather than held per manager.
    /// </summary>
    public static List<GameObject> popup_Tap_LIST = new List<GameObject>();
    public static List<GameObject> popupLIST = new List<GameObject>();
    public static GameObject object_PopUpAds = null;
    public static List<FamilyMng> mFamilyMng = new List<FamilyMng>();
    public static GameObject[] object_mFinger_eff = new GameObject[2];
    public static UISprite[] object_mFinger_spr = new UISprite[2];
    /// <summary>
    /// Shared static flag; starts false.
    /// </summary>
    public static bool TutorialBool = false;
    public static List<GameObject> obj_Optimization = new List<GameObject>();
    public static GameObject InAppBuyOneDestroy = null;
    List<InPocket> create_defalt_pocket = new List<InPocket>();
    List<InPocket> create_boss_pocket = new List<InPocket>();
    public List<PocketBallThrow> pocketAttackThrow = new List<PocketBallThrow>();
    public List<UISprite> pocketAttackSpr = new List<UISprite>();

    UILabel[] video_level_reward = new UILabel[3];

    // 기본포켓 리스트
    List<GameObject> pocketdefalt_List = new List<GameObject>();
    // 보스포켓 리스트
    List<GameObject> pocketboss_List = new List<GameObject>();

    /// <summary>
    /// Stored as a long, unlike the float timers below.
    /// </summary>
    private long friendShareTime = 5;
    [HideInInspector]
    public float petattacktime = 1;
    // <summary> 펫 자동 공격 타임 </summary>
    public float attacktime = 1;
    // <summary> 펫,메인 공격 타임 </summary>
    float attacktimesave = 1;
    
    UILabel[] bd_end_reward_deco = new UILabel[2];
    UILabel[] bd_end_reward_rel = new UILabel[2];

    long[] bd_nowPointKip = new long[2];
    long[] bd_GetKipReward = new long[2];

    UILabel[] bd_reward_deco = new UILabel[2];
    UILabel[] bd_reward_rel = new UILabel[2];

    int bossCreateBackMnum = 100;       // 보스+미니보스 백몬스터 생성 갯수
    List<int> tempNowFourMonster = new List<int>();
    List<int> monRanShake = new List<int>();

    string tempBossRebTimeStr = string.Empty;
    /// <summary>
    /// Starts at 1, not 0.
    /// </summary>
    int nextTchAddCnt = 1;

    List<int> rndDrop = new List<int>();
    List<int> meter_mk_item = new List<int>();
    List<int> rndMakingItem = new List<int>();

    Vector3 v3_dropPSG = Vector3.zero;

    /// <summary>
    /// Starts at 100, like the treasure percent further down.
    /// </summary>
    float bossfail_momlineBox_min = 100;

    List<int> temp_monCnt = new List<int>();

    /// <summary>
    /// Starts 300 units to the right on x.
    /// </summary>
    Vector3 fntMonsterBackPos = new Vector3(300, 0, 0);
    // <summary> 보드판 아이템 잠금 </summary>
    Transform[] object_field_touch_drop = new Transform[3];

    UILabel[] lab_drop_rwd_p = new UILabel[3];
    UILabel[] lab_drop_rwd_s = new UILabel[3];
    UILabel[] lab_drop_rwd_g = new UILabel[3];

    // <summary> 포켓몬 패시브 바텀 배열 </summary>
    Vector3[] defaltBoxPos = { new Vector3(-75, 43, 0), new Vector3(0, 43, 0) };                 // 켜졌을때

    // <summary> 포켓몬 타입 리스트 </summary>
    List<int> list = new List<int>();
    List<int> temp = new List<int>();

    // 하단 탭 BottomCornerBox position
    Vector2[] bottomPos = { new Vector2(-120, -10), new Vector2(-40, -10), new Vector2(40, -10), new Vector2(120, -10), new Vector2(120, -10) };
    Vector2[] nextBottomGrayPos = { new Vector2(0, -10), new Vector2(40, -10), new Vector2(80, -10), new Vector2(120, -10), new Vector2(120, -10) };
    Vector2[] nextBottomBoxX = { new Vector2(340, 55), new Vector2(270, 55), new Vector2(50, 50), new Vector2(155, 55), new Vector2(70, 55) };
    int[] nextBottomSprX = { 490, 370, 240, 120, 120 };
    /// <summary>
    /// Five ascending thresholds; each bottom-tab array here and tapUnLockList also have five
    /// entries.
    /// </summary>
    public int[] unLockMeter = { 10, 50, 135, 250, 405 };
    Vector2 defBottomBox = new Vector2(70, 55);              // 겜방 default 기본배열

    GameObject[] tapUnLockList = new GameObject[5];
    GameObject[] tapUnLockMoveTapBtn = new GameObject[5];

    // <summary> 잠금 해제 팝업창 인게임 리워드 획득 양 </summary>
    [HideInInspector]
    public object[] review_mReward = new object[6];

    // <summary> 강화칸 [성공 / 실패] 효과 UI </summary>
    UILabel[] upgradeResultTxt = new UILabel[4];
    
    GameObject[] sword_upgrad_expl = new GameObject[3];
    UISprite upgradeResultBg = new UISprite();

    // <summary> 스킬 사용 계산 </summary>
    public float timeSkillOne = -1;
    public float timeSkillTwoo = -1;
    float itemAttackSpd = -1;
    float itemAttackPowerX2 = -1;

    /// <summary>
    /// Five positions, differing only in y.
    /// </summary>
    Vector3[] bInfoV3 = { new Vector3(0, -225, 0), new Vector3(0, -230, 0), new Vector3(0, -210, 0), new Vector3(0, -240, 0), new Vector3(0, -230, 0) };
    UILabel[] rbt_reward_pnt = new UILabel[5];
    UILabel[] rbt_reward_deco_nt = new UILabel[7];

    // <summary> 환생 레인보우 메달 효과 </summary>
    Dictionary<int, int> temp_rebirth = new Dictionary<int, int>();
    List<int> tempKey = new List<int>();

    // <summary> 인앱 소모품 데이터 </summary>
    public GameObject[] object_expend_mainActive = new GameObject[4];
    [SerializeField]
    private GameObject[] object_expend_resultActive = new GameObject[4];
    UILabel[] object_expend_resultCnt = new UILabel[4];
    UILabel[] object_expend_resultOnOff = new UILabel[4];

    // 퀘스트
    float mc_fTime = 0.06f;
    float seconds = 0.2f;

    /// <summary>
    /// Starts at 100.
    /// </summary>
    float bossFailFildTreasurePercent = 100;

    // << 보스 시작 체력 >>
    Dictionary<int, ScottGarland.BigInteger> DayMonsterHp = new Dictionary<int, ScottGarland.BigInteger>();

    //재화
    private List<string> MoneyStr = new List<string>();

    UISprite[] spr_jbox_result = new UISprite[5];
    UILabel[] lab_jbox_result = new UILabel[5];

    // Jewelry TapPOS
    Vector3[] JewelryTapPos = { Vector3.zero, new Vector3(500f, 0f, 0f) };
    Vector3[] JewelrySwordTapPos = { Vector3.zero, new Vector3(500f, 0f, 0f) };
    UISprite[] JewelryTap_In_BtnSpr = new UISprite[3];
    UILabel[] JewelryTap_In_BtnLab = new UILabel[3];
    /// <summary>
    /// Static, so the three entries are shared by all instances; each starts null.
    /// </summary>
    public static GameObject[] JewelryTap_In_List = new GameObject[3] { null, null, null };
    public Color[] JewelryColor = new Color[5];

    /// <summary>
    /// Same two-position layout as the jewelry tabs: origin and 500 to the right.
    /// </summary>
    Vector2[] SkillButtonPos = { Vector2.zero, new Vector2(500f, 0f) };

    /// <summary>
    /// Empties the shared builder by removing its whole length. Because sb is static and reused,
    /// each caller must run this before appending, as BossDungeonKeyGet does, or old text stays in
    /// front.
    /// </summary>
    public static void StringBuilderRemove()
    {
        sb.Remove(0, sb.Length);
    }

    /// <summary>
    /// Caps the digit string in userData0 slot 1 so it never goes above "9000000000000000000", 19
    /// digits. A 19-digit string is replaced when its first digit is 9, e.g. "9500000000000000000".
    /// A string with more digits is always replaced, while "8999999999999999999" or any shorter
    /// string is kept. The result then fits in a long.
    /// </summary>
    void MaxRelicePoint()
    {
        int p_leng = GameDatabase.GetInstance().userDicData["userData0"][1].Length;
        if (p_leng >= 19)
        {
            if (p_leng == 19)
            {
                int neg_check = int.Parse(GameDatabase.GetInstance().userDicData["userData0"][1][0].ToString());
                if (neg_check >= 9)
                {
                    GameDatabase.GetInstance().userDicData["userData0"][1] = "9000000000000000000";
                }
            }
            else if (p_leng > 19)
            {
                GameDatabase.GetInstance().userDicData["userData0"][1] = "9000000000000000000";
            }
        }
    }

    /// <summary>
    /// Clamps saved values to their allowed ranges and fixes a few dependencies. Each slot is
    /// parsed with int.Parse or long.Parse, so a non-numeric string throws and stops the rest of
    /// the checks. Awake runs this after setting MaxSwordLevel.
    /// </summary>
    void MaxValueCheck()
    {
        long hightMeter = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData14", 1));
        long totalMeter = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 25));

        // Total meters may never be below the highest meter. With total "1200" and high "1500",
        // slot 25 becomes "1500".
        if (totalMeter < hightMeter)
        {
            GameDatabase.GetInstance().DictionarySetData("userData0", 25, hightMeter.ToString());
        }

        // << Sword Level MAX SET >>
        int mxsw = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        // 260 matches the MaxSwordLevel value Awake sets just before calling this method.
        if (mxsw >= 260)
        {
            GameDatabase.GetInstance().DictionarySetData("userData0", 0, (260).ToString());
        }


        // << CharLevel >>
        int sCharLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 4));
        int aCharLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 6));

        int gCharLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 8));
        int rCharLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 9));
        int pCharLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 10));
        int bCharLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 11));

        // Slots 4 and 6 cap at a fixed 100. Slots 8 to 11 instead cap at the configured evolution
        // maximum.
        if (sCharLv >= 100) { GameDatabase.GetInstance().DictionarySetData("userData4", 4, (100).ToString()); }
        if (aCharLv >= 100) { GameDatabase.GetInstance().DictionarySetData("userData4", 6, (100).ToString()); }


        
        int evoMax = GameDatabase.GetInstance().gInfoValue.Equipment_KG_EvoMaxLevel;

        if (gCharLv >= evoMax) { GameDatabase.GetInstance().DictionarySetData("userData4", 8, (evoMax).ToString()); }
        if (rCharLv >= evoMax) { GameDatabase.GetInstance().DictionarySetData("userData4", 9, (evoMax).ToString()); }
        if (pCharLv >= evoMax) { GameDatabase.GetInstance().DictionarySetData("userData4", 10, (evoMax).ToString()); }
        if (bCharLv >= evoMax) { GameDatabase.GetInstance().DictionarySetData("userData4", 11, (evoMax).ToString()); }

        
        // << Pokemon Level >>
        for (int i = 0; i < 37; i++)
        {

            int p_LvLimit = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData7", i));
            // Each of the 37 slots in userData7 is capped at 200.
            if (p_LvLimit >= 200)
            {
                GameDatabase.GetInstance().DictionarySetData("userData7", i, (200).ToString());
            }
        }

        // Copies userData0 slot 22 into userData14 slot 2 every time, with no check.
        int pon_type = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        GameDatabase.GetInstance().DictionarySetData("userData14", 2, (pon_type).ToString());


        // << Ever Evo Level >>
        for (int i = 0; i < 9; i++)
        {
            int evrLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", i));
            int EverMaxLevel = GameDatabase.GetInstance().gInfoValue.EverMaxLv(i);

            // Uses > rather than >=, so a level equal to the maximum is left as it is.
            if (evrLv > EverMaxLevel)
            {
                GameDatabase.GetInstance().DictionarySetData("userData16", i, (EverMaxLevel).ToString());
            }
        }

        // << Super, Ancient >>
        for (int i = 4; i < 8; i++)
        {
            int descComp = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i));
            if (descComp <= 0)
            {
                GameDatabase.GetInstance().DictionarySetData("userData4", i, (1).ToString());

            }
        }
    }

    /// <summary>
    /// Only type 1 is handled, and any other type does nothing. The popup is built once and cached
    /// in bdKeyReward. Its three labels are found by child name, so the prefab must contain those
    /// names or the text lines below fail. Later calls reuse the cached popup.
    /// </summary>
    private void BossDungeonKeyGet(int type, int set_cnt)
    {
        // 열쇠 획득 팝업 추가
        switch(type)
        {
            case 1:
                if (bdKeyReward == null)
                {
                    GameObject getkeyObj = Instantiate(GameDatabase.LoadResourcesPrefab("popup_BossDungeonRewardKey"));
                    getkeyObj.transform.parent = swordUIBoxPopUpParent.transform;
                    PrefabCreatePRSDefalt(getkeyObj);
                    bdKeyReward = getkeyObj;

                    Transform[] child = getkeyObj.GetComponentsInChildren<Transform>();
                    foreach(Transform _trans in child)
                    {
                        if(_trans.name == "Label_title")
                        {
                            bdKey_text[0] = _trans.GetComponent<UILabel>();
                            continue;
                        }
                        if(_trans.name == "Label_key_cnt")
                        {
                            bdKey_text[1] = _trans.GetComponent<UILabel>();
                            continue;
                        }
                        if(_trans.name == "Label_key_bottom_text_1")
                        {
                            bdKey_text[2] = _trans.GetComponent<UILabel>();
                        }

                    }
                }

                // With set_cnt 3 the count label reads "x3". The same count is then added to
                // consumable 0 before the consumable popup refreshes and the reward popup opens.
                bdKey_text[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[221];
                StringBuilderRemove();
                bdKey_text[1].text = sb.Append("x").Append(set_cnt).ToString();
                bdKey_text[2].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[572];

                GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(0, set_cnt);
                InAppPopUp_expend0.SetData();
                POPUP_OPEN(bdKeyReward);
                break;
        }
    }

    // 획득
    public void GetKeyCompleate()
    {
        POPUP_CLOSE(bdKeyReward, 0);
    }


    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus) 
    {
        // << not Adsview state //>
        if (pauseStatus)
        {
            // User info is sent on every pause. The "GameHomeQuit" event is skipped while
            // ShowAdView is set, so leaving the app to show an ad is not logged as a quit.
            NetworkManager.Instance.UserInfoSender();
            if (!Singleton<GPGSMng>.GetInstance.uADMng.ShowAdView)
            {
                GameDatabase.GetInstance().AnalyticsCustomEvent("GameHomeQuit");
            }
        }
        else if (!pauseStatus)
        {
            // Runs before ReturnWindow, which also calls FacebookActivateApp.
            FacebookActivateApp();
            ReturnWindow();
        }
        // << 핵 체크 패턴 발동 >>
        GameDatabase.GetInstance().HackCheckBackgroundRef = false;
    }

    private void OnWindowReLogin()
    {
        NetworkManager.Instance.LoginSender(NetworkManager.Instance.UserId());
    }

    /// <summary>
    /// Clears ShowAdView first, so a later pause is again logged as a quit. With the option tab
    /// open it starts the delayed login check and refreshes week, month and 24-hour data. Otherwise
    /// it saves and sends the foreground notice only when the ad popup exists but is hidden. If
    /// object_PopUpAds is null, neither branch runs.
    /// </summary>
    public void ReturnWindow()
    {
        Singleton<GPGSMng>.GetInstance.uADMng.ShowAdView = false;
        FacebookActivateApp();

        if (optionTap.gameObject.activeSelf)
        {
            StartCoroutine(GpgsLoginStateCheck());
            NetworkManager.Instance.WeekMonth24HourGetMemberData();
        }
        else if (object_PopUpAds != null && !object_PopUpAds.activeSelf)
        {
            GPGServiceDataManager.OnlyPrefabSave(0);
            NetworkManager.Instance.OnApplicationForground();
        }
    }

    /// <summary>
    /// Without internet it stops at once and never logs out. Otherwise it checks the login three
    /// times, one second apart. WaitForSeconds uses scaled time, so the waits change with
    /// Time.timeScale. Only the last check and one fresh check decide whether the player is logged
    /// out or the save and foreground calls run.
    /// </summary>
    IEnumerator GpgsLoginStateCheck()
    {
        if (!NetworkManager.Instance.InternetReachability())
        {
            yield break;
        }

        gLogOutTrue = GPGServiceDataManager.CheckLogin();

        yield return new WaitForSeconds(1f);

        gLogOutTrue = GPGServiceDataManager.CheckLogin();

        yield return new WaitForSeconds(1f);

        gLogOutTrue = GPGServiceDataManager.CheckLogin();

        if (!GPGServiceDataManager.CheckLogin() || !gLogOutTrue)
        {
            Debug.Log("google Login # False #");
            gLogOutTrue = GPGServiceDataManager.CheckLogin();
            GoogleLogOut();
        }
        else
        {
            Debug.Log("google Login # True #");
            GPGServiceDataManager.OnlyPrefabSave(0);
            NetworkManager.Instance.OnApplicationForground();
        }
    }

    /// <summary>
    /// Forces a logout only in the "Game" scene. In any other scene it returns true without
    /// checking.
    /// </summary>
    public bool GpgsState()
    {
        // 인게임 상태면!
        if (SceneManager.GetActiveScene().name == "Game" && !GPGServiceDataManager.CheckLogin())
        {
            gm.GoogleLogOut();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sets gLogOutTrue, deletes the stored data and shows notice 205 with the app-quit button tag.
    /// It then closes the loading view.
    /// </summary>
    public void GoogleLogOut()
    {
        gLogOutTrue = true;
        Singleton<GPGSMng>.GetInstance.ClaDataDelete();
        gm.NotiTextPopUp(205, null, ButtonTag.AppQuit, false, false);
        LoadingClose();
    }

    /// <summary>
    /// PlayerPrefData Init
    /// </summary>
    void PlayerPrefDataInit()
    {
        // Writes 1 to both keys on every launch, so any stored choice in them is overwritten. The
        // second key is used as spelled.
        UnityEngine.PlayerPrefs.SetInt("option_autoskill", 1);
        UnityEngine.PlayerPrefs.SetInt("optuon_autoskill_change", 1);
    }

    /// <summary>
    /// Defaults to "KR" until Awake reads the real language; languageKr starts false until then.
    /// </summary>
    static string _language = "KR";
    static bool languageKr = false;

    void Awake()
    {
        // With vSync off, the frame rate is no longer tied to the display refresh.
        QualitySettings.vSyncCount = 0;
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
        Application.runInBackground = true;


        gm = GetComponent<GameManager>();

        _language = CsvData.GetInstance().GetLanguage();

        languageKr = (_language == "KR") ? true : false;

        // Only screens no larger than 768x1024 switch to full-screen 480x800. For 720x1280 the
        // height is over 1024, so nothing changes.
        if (Screen.width <= 768 && Screen.height <= 1024)
        {
            Screen.SetResolution(480, 800, true);
        }

        NetworkManager.Instance.LoginSender(NetworkManager.Instance.UserId());

        // <summary> 히스토리 체크 후 관련 히스토리 퀘스트 횟수값 배치 </summary>
        StoryToonData.GetInstance().MyHighMeterStorySkip(NetworkManager.Instance.MyHighMeter());

        GameDatabase.GetInstance().gInfoValue.SwordRfnSetting();             // 강화미션
        GameDatabase.GetInstance().gInfoValue.SwordStonPrcSetting();

        // Facebook is set up only when the app country is "KR".
        if(NetworkManager.Instance.AppCountry() == "KR")
            FB.Init(FacebookActivateApp, null);
        // Splits entry 453 of etc_string on commas and appends each part to MoneyStr in order.
        string[] split_temp = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[453].Split(',');
        for (int i = 0; i < split_temp.Length; i++)
        {
            MoneyStr.Add(split_temp[i]);
        }

        LocalNotification.CancelNotification(3);


        CostumeData.ChoCostumeAbility(true);

        PlayerPrefDataInit();
        // 신규 옵션 데이터 
        GameDatabase.GetInstance().gInfoValue.SetOption();

        // <summary> Sky_NewUpdate </summary>
        updateActionPause = true;

        // <summary> 리뉴얼 화면 이동 체크 </summary>
        gType = GameType.BasicGame;

        // <summary> 강화 최대 수치 </summary>
        GameDatabase.GetInstance().gInfoValue.MaxSwordLevel = 260;
        // 수치체크
        MaxValueCheck();

        // 리뉴얼 타입
        for (int i = 0; i < 40; i++)
        {
            GameDatabase.GetInstance().rDataReturn.rebrithValue.Add(0);
        }

        // 환생 보정
        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(11))
        {
            // Reduces the interval by a fraction of itself. With a value of 0.2 at index 11, 1 - 1
            // × 0.2 = 0.8.
            attacktimesave = attacktimesave -
                attacktimesave * GameDatabase.GetInstance().rDataReturn.rebrithValue[11];
        }

        InstantiateObjectCreate();


        // Read after MaxValueCheck, so the level here is at most 260. The jewelry calls use it as
        // their input.
        int pSW = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        GameDatabase.GetInstance().gInfoValue.SwordJewelryLevel();
        GameDatabase.GetInstance().gInfoValue.SwordO_JewelryProperty(pSW);
        GameDatabase.GetInstance().gInfoValue.SwordX_JewelryProperty(pSW);

        label_khc_name.text = LoginData.getInstance().mNickname;
    }

    void Start()
    {
        // <summary> 업 타임 계산 </summary>
        m_lastTime = Time.time;

        // <summary> 스킬 1의 효과 랜덤 값 생성 </summary>
        attackEffPos = new Vector3[20];
        // The integer Random.Range excludes its maximum, so x falls in -30..79 and y in -80..69
        // for each of the 20 positions.
        for (int i = 0; i < 20; i++)
        {
            attackEffPos[i] = new Vector3(UnityEngine.Random.Range(-30, 80), UnityEngine.Random.Range(-80, 70), 0);
        }
        attackMechanicEffPos = new Vector2[20];
        for (int i = 0; i < 20; i++)
        {
            // Integer range again, so both axes fall in -200..199.
            attackMechanicEffPos[i] = new Vector2(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-200, 200));
        }
        StartCoroutine(AutoPrefabSave());

        Pet_root = GameObject.Find("PocketBall");

        // <summary> 계정 퀘스트 갱신 </summary>
        GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(1);

        // <summary> TnkSdk 초기화 </summary>
        if(NetworkManager.Instance.AppCountry() == "KR")
            TnkFactoryMng.GetInstance().TnkStart();
        // 시노 셋팅 및 카페 셋팅 화면
        if (GameDatabase.GetInstance().gInfoValue.sinopState == false)
        {
            NaverCafeSdkHome();
        }

        GameActionStart();
        // Invoke delays use scaled time, so multiplying by Time.timeScale keeps them in real
        // seconds. At timeScale 2 the delay is 0.5 scaled seconds, which is 0.25 real seconds.
        Invoke("LongTimeRewardCheck", Time.timeScale * 0.25f);

        // 복귀 유저는 1회 리워드 실시
        if(NetworkManager.Instance.mi_rejuvenation_check == 0)
        {
            RejuvenationFirstReward();
        }
        // 일반 리뷰 체크
        int rv_tp = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 14));
        // Review counts above 2 mark the review as done.
        if(rv_tp > 2) reviewComplete = true;

        // 첫 날 콘텐츠
        if (NetworkManager.Instance.FirstDay)
        {
            FirstUserRewardPop();
        }

        StartCoroutine(SessionSenderData());

        // Both keys are set to 1 before TiemScaleStart runs.
        EncryptedPlayerPrefs.SetInt("TIME_SCALE_VIDEO_OF", 1);
        EncryptedPlayerPrefs.SetInt("TIME_SCALE_DIA_OF", 1);

        TiemScaleStart();
        IllustratorClass.IllustState();

        WeekMonthSetting();

        MagicFingerUseState();
        MindFingerUseState();
        AngelFingerUserState();

        StartCoroutine(MechanicFinger());

        NetworkManager.Instance.MapInfoUpdateSender();

        // 보상받기
        ToDayQuestClass.CompleteRewardNotic();

        // Same scaling as above, truncated to whole seconds. At timeScale 1.5 the first delay is
        // 450 scaled seconds, which is still 5 real minutes.
        Invoke("PlayTime_5Minute", (int)(300 * Time.timeScale));
        Invoke("PlayTime_10Minute", (int)(600 * Time.timeScale));
        Invoke("PlayTime_30Minute", (int)(1800 * Time.timeScale));
        Invoke("PlayTime_1Hour" , (int)(3600 * Time.timeScale));

        // Repeats every 0.2 real seconds, scaled the same way.
        InvokeRepeating("SwordReinfoceBgCheck", Time.timeScale * 0.2f, Time.timeScale * 0.2f);

        InGame_google_Achievement();
        GooglaLeaderBoardSend(false);
        NetworkManager.Instance.M10_RankScoreSender();

        FPO_IconButtoNRefresh();

        RankRewardPopUp();

        // Called directly here without subscribing. The -= inside ThankBoxTime is then a no-op,
        // because removing a handler that is not attached changes nothing.
        ThankBoxTime();
    }

    /// <summary>
    /// Subscribes ThankBoxTime before sending the request. ThankBoxTime unsubscribes itself, so one
    /// network callback runs it once.
    /// </summary>
    public void CallThankBox()
    {
        NetworkManager.Instance.GetUTime();
        VoidDelegate.netSendeAction += ThankBoxTime;
        NetworkManager.Instance.ThankBoxSender();
    }

    /// <summary>
    /// Builds the thank box once and caches it. Later calls only update its gift data.
    /// </summary>
    private void ThankBoxTime()
    {
        if (thankbox == null)
        {
            GameObject createthankbox = Instantiate(GameDatabase.LoadResourcesPrefab("object_ThankBox"));
            createthankbox.transform.parent = swordUiBoxPnt.parent.transform;
            PrefabCreatePRSDefalt(createthankbox);
            thankbox = createthankbox.GetComponent<ThankBox>();
        }

        thankbox.SetData(NetworkManager.Instance.mi_time_gift, NetworkManager.Instance.mi_time_gift_time);
        VoidDelegate.netSendeAction -= ThankBoxTime;
    }

    /// <summary>
    /// Runs only when rank-reward JSON is present. Each call builds a new popup and opens it before
    /// filling in the data.
    /// </summary>
    private void RankRewardPopUp()
    {
        JSONObject jsn = NetworkManager.Instance.jsn_rankReward;
        if (jsn != null)
        {
            GameObject rankRPP = Instantiate(GameDatabase.LoadResourcesPrefab("popup_rank_reward"));
            rankRPP.transform.parent = swordUiBoxPnt.transform;
            PrefabCreatePRSDefalt(rankRPP);
            POPUP_OPEN(rankRPP);
            rankRPP.GetComponent<RankingRewardPopUp>().SetData(jsn);
        }
    }

    void PlayTime_5Minute()
    {
        GameDatabase.GetInstance().AnalyticsCustomEvent("PlayTime_5Minute");
    }
    void PlayTime_10Minute()
    {
        GameDatabase.GetInstance().AnalyticsCustomEvent("PlayTime_10Minute");
    }
    void PlayTime_30Minute()
    {
        GameDatabase.GetInstance().AnalyticsCustomEvent("PlayTime_30Minute");
    }
    void PlayTime_1Hour()
    {
        GameDatabase.GetInstance().AnalyticsCustomEvent("PlayTime_1Hour");
    }
    /// <summary>
    /// Values below 100 in userData4 slot 12 show variant 4_1, and 100 or more show 4_2.
    /// MakePixelPerfect then resizes the sprite to that image.
    /// </summary>
    public void FPO_IconButtoNRefresh()
    {
        int f_check = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 12));
        if (f_check < 100)
        {
            ETC_SPRITE[5].spriteName = "icon_skill_info_4_1";
        }
        else
        {
            ETC_SPRITE[5].spriteName = "icon_skill_info_4_2";
        }
        ETC_SPRITE[5].MakePixelPerfect();
    }
    public void DayDiaBoxQuestViewRefresh()
    {
        // Refreshes the quest name of each daily box in ddb.
        for (int i = 0; i < ddb.Length; i++)
        {
            ddb[i].MainViewQuestName();
        }
    }

    /// <summary>
    /// The weekly speed item takes priority and turns the speed buff on. Otherwise the buff is
    /// turned off only when both stored counters are 0 or less. Any positive counter turns it on
    /// instead. The second condition is the exact opposite of the first, so that branch always runs
    /// when reached.
    /// </summary>
    public void WeekMonthSetting()
    {
        // 날짜 셋팅
        if (NetworkManager.Instance.m_week_Speed20Item)
        {
            DamageText("fps20low");
            tsBuff.WeekTicketGameSpeed20_ON();
        }
        else
        {
            int scaleCheck = EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO");
            int diaCheck = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA");

            if (scaleCheck <= 0 && diaCheck <= 0)
            {
                tsBuff.WeekTicketGameSpeed20_OFF();
            }
            else if (scaleCheck > 0 || diaCheck > 0)
            {
                tsBuff.BuffOnMng();
            }
        }
        // Ticket times refresh only while the ad popup exists and is visible.
        if (NetworkManager.Instance.m_week_Speed20Item || NetworkManager.Instance.m_mounth_VideoItem)
        {
            if (object_PopUpAds != null && object_PopUpAds.activeSelf)
            {
                for (int i = 0; i < aInit_cash.WeekMountTicketTime.Length; i++)
                {
                    aInit_cash.WeekMountTicketTime[i].TextAdd();
                }
            }
        }
    }

    /// <summary>
    /// Chooses the first case that applies. A stored flag of 1 starts the finger directly. A period
    /// buff sets MagicFinger and hides the effect and button before a delayed free start. A
    /// positive video count does the same without setting MagicFinger.
    /// </summary>
    public void MagicFingerUseState()
    {
        int magicFinger = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 15));
        if (magicFinger == 1)
        {
            // 활성상태
            StartMagicMindFinger("magic");
        }
        else if (NetworkManager.Instance.m_period_magicfinger) // 무제한 버프활성
        {
            GameDatabase.GetInstance().gInfoValue.MagicFinger = true;
            NGUITools.SetActive(object_mFinger_eff[0], false);
            NGUITools.SetActive(object_mFinger_btn[0], false);
            Invoke("StartMagicFingerFree", Time.timeScale * 0.1f);
        }
        else if (EncryptedPlayerPrefs.GetInt("VideoFreeMagicFinger") > 0)
        {
            NGUITools.SetActive(object_mFinger_eff[0], false);
            NGUITools.SetActive(object_mFinger_btn[0], false);
            Invoke("StartMagicFingerFree", Time.timeScale * 0.1f);
        }

        // The flag makes sure the repeating auto-start is added only once, so repeated calls do
        // not stack extra InvokeRepeating timers.
        if (!mafigFingerCorutin)
        {
            InvokeRepeating("MagicFingerAutoStart", Time.timeScale * 0.12f, Time.timeScale * 0.12f);
            mafigFingerCorutin = true;
        }
    }

    /// <summary>
    /// Same order of cases as MagicFingerUseState, using slot 16, index 1 of the finger arrays and
    /// the MindFinger flag.
    /// </summary>
    public void MindFingerUseState()
    {
        int mindFinger = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 16));
        if (mindFinger == 1)
        {
            StartMagicMindFinger("mind");
        }
        else if (NetworkManager.Instance.m_period_mindfinger)
        {
            GameDatabase.GetInstance().gInfoValue.MindFinger = true;

            NGUITools.SetActive(object_mFinger_eff[1], false);
            NGUITools.SetActive(object_mFinger_btn[1], false);
            Invoke("StartMindFingerFree", Time.timeScale * 0.1f);
        }
        else if (EncryptedPlayerPrefs.GetInt("VideoFreeMindFinger") > 0)
        {
            NGUITools.SetActive(object_mFinger_eff[1], false);
            NGUITools.SetActive(object_mFinger_btn[1], false);
            Invoke("StartMindFingerFree", Time.timeScale * 0.1f);
        }

        // Guarded by its own flag, so the mind auto-start is also registered only once.
        if (!mindFingerCorutin)
        {
            InvokeRepeating("MindFingerAutoStart", Time.timeScale * 0.12f, Time.timeScale * 0.12f);
            mindFingerCorutin = true;
        }
    }
}
