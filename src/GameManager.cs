using UnityEngine;
using UnityEngine.Advertisements;
using ScottGarland;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// A [SerializeField] private field is filled in the Inspector and saved with the scene or
    /// prefab, yet no other script can reach it. Renaming it drops the saved reference unless
    /// FormerlySerializedAs is added.
    /// </summary>
    [SerializeField] private FPSDisplay fpsDisplay;
    //인터넷 연결 상태 확인
    public InternetChecker netCheck;
    //자동 전투/수동 전투
    public GameType gType;
    //검 2.5Hz로 움직일 때 보이는 3포지션 회전 각도
    public Vector3[] vector3_Sword;
    [SerializeField] private TweenScale swordBScale;
    //GameIab_event
    [SerializeField] private GameObject gIAB_event;
    public MakingInData making_InDt;
    public SwordReinforceState rf_state;

    [SerializeField] private Camera ui_cam;
    //플레이어의 애니메이션
    public Animation animation_Player;
    public PlayerEquipment pEquipment;
    //라벨
    public UILabel[] TEST_label;
    //스크린 어택 스프라이트
    public Transform[] trn_screenAttack;
    public AttackSpriteEffect[] ani_screenAttack;
    public UISprite[] spr_screenAttack;

    //도감일러스트가 사용중 이펙트용
    public IllustrationOpen illsu_tap;
    public IllustrationInit illust_init;
    //스킬 버튼 이미지
    public UISprite[] MskillBtn_KG_imange;
    //스킬 버튼 라벨
    [SerializeField] private UILabel[] mSkillBtn_Kg_Name;
    public UILabel[] label_SwordView;
    public UIAtlas atlas_sword_1_100;
    public UIAtlas atlas_sword_101_130;
    public UIAtlas atlas_sword_dungeon;
    public UISprite[] sprite_sword;
    public Color[] color_SwordText;
    /// <summary>
    /// The lengths of these color arrays come from the Inspector. Indexing past the assigned length
    /// throws IndexOutOfRangeException at runtime rather than at build time.
    /// </summary>
    [SerializeField] private Color[] Color_Critical;
    [SerializeField] private Color[] Dmg_ColoEffect;
    [SerializeField] private Color[] Dmg_ColorGradTop;
    [SerializeField] private Color[] Dmg_ColorGradBott;
    //체력바
    [SerializeField] private UILabel label_khc_hp;
    [SerializeField] private UILabel label_khc_name;
    public UIProgressBar uProg_khc_hp;
    public UIProgressBar uProg_bdInReward;//기루다 용 게이지포인트

    //몬스터 도감 & 베스트 기록증 & 보스 콜렉션 프로그레스바
    public UpdateProgressBar[] updateProgBar;
    //몬스터 컨트롤 프로그레스바 인덱스1:보스클리어 2:보스킬 3:신전
    public UIProgressBar[] uProgressBar;

    //몬스터 컨트롤 - 타임아웃 시간 라벨들, 보스타이머(게이지바 상단 좌측), 신전타이머(게이지바 상단 좌측), 보스컬렉션(최초보스잡기실패시에같이사용)
    public UILabel[] label_uProgTimeTxt;

    //몬스터의 체력바
    public UIProgressBar prog_MonsterHp;
    //보스의 체력바
    [SerializeField] private UIProgressBar prog_BossTreasureHp;
    //몬스터의 체력 text
    public UILabel label_MonsterHp;
    //몬스터의 이름 text
    [SerializeField] private UILabel label_MonsterName;
    //보스&신전 체력바 TimeText
    [SerializeField] private UILabel label_BossTreasureTime;
    //터치시 나타나는 이펙트의 트랜스폼 이미지 리스트
    [SerializeField] private Transform[] trn_AttackEffect;
    //터치시 나타나는 이펙트 스프라이트 & 에니메이션
    [SerializeField] private AttackSpriteEffect[] spr_AttackEffect;
    //터치시 나타나는 검 레벨 이펙트의 백그라운드
    [SerializeField] private UISprite[] AttackSwordLvEffBg;
    //공속증가
    [SerializeField] private ObjectITweener[] objITween;
    //스킬중에 하나에 Lv가 3이상일시에 오는 스킬
    [SerializeField] private GameObject topBuff_parent;
    [SerializeField] private UISprite[] topBuff;
    //스킬버튼 이펙트
    [SerializeField] private GameObject[] ItemButtonEffect;
    //잠금표시
    [SerializeField] private GameObject[] object_buttonlock;
    //보스도감 on/off용 텍스트
    [SerializeField] private UILabel[] label_bosspopText;
    [SerializeField] private UILabel[] label_skill_bottom_onoff;
    // 몬스터 모션 위치
    public Transform[] object_monMovePos;
    //고블린
    public UILabel[] label_etc;
    //주머니
    public GameObject[] object_pocketin;
    public UISprite[] sprite_pocketin;

    //맵 이미지 사용전 수동으로 만들다
    [SerializeField] private Texture2D[] mapTxtList;
    [SerializeField] private Texture2D[] mapTileTxtList;
    [SerializeField] private Texture2D[] bossMapTxtList;
    [SerializeField] private Texture2D[] bossMapTileTxtList;
    [SerializeField] private Texture2D[] map_day_dungeon;
    [SerializeField] private Texture2D[] map_tile_day_dungeon;

    /* 맵이동 -> 유저 움직임을 잠시 정지한다
        몬스터 미스 이펙트 -> true 두 스크립트를 정지 시키면 미스터치는 작동을 안함
    */
    public bool MapMove;
    public bool updateActionPause;
    public bool illustPause;

    //CalculationDamage에서 계산된 값을 뿌려주는 부분 스프라이트  
    private Transform gameParent;
    private Transform gameMosterParent;
    private Transform gameChartParent;
    private Transform gameView_parent;
    private Transform gamebox;
    public AttackDamageAction[] attacoDamageAction;
    public UILabel[] damage_tween_label;

    //이미지 맵핑용
    public static Scroll_Mapping sMapping;

    public AttackSpriteEffect[] etc_sprEffect;
    public GameObject[] ETC_GAMEOBJECT; //sys_pinsul_sword2eff,
    public Animation[] ETC_ANIMATION; //sys_pinsul_sword2eff,
    public UISprite[] ETC_SPRITE;
    //보물상자
    public GameObject[] treasure_popup1;
    //보물상자 보상처리
    public GameObject treasure_defalt_box;
    public GameObject treasure_video_box;
    public UILabel label_treasure_reward_title1;
    public UILabel[] label_treasure_reward_gold1;
    public UILabel[] label_treasure_reward_potion;
    public UILabel[] label_treasure_reward_ston;
    public UILabel label_skillOne;
    public UILabel[] label_skillOne2;
    /// <summary>
    /// This uses ScottGarland.BigInteger rather than long, so the coin amount is not capped at
    /// long.MaxValue (9,223,372,036,854,775,807). Any value stored here must stay in that type.
    /// </summary>
    private ScottGarland.BigInteger list_skill1_coin;
    public UILabel[] label_skillTwoo;
    public UILabel[] label_skillTwoo2;

    //보스도감 보상 처리
    public static TreasureAllReward treasure_AllReward;
    //라벨
    public static UILabel[] label_treasure_reward_gold2;

    //몬스터정보
    public MonsterObjectMng now_MonsterObjMng;

    //타격이펙트 좌표 중앙,좌측,우측
    private Vector3[] attackEffPos;
    private Vector2[] attackMechanicEffPos;

    //대장장이 팝업
    private UISprite spr_upgradesword;
    private Animation ani_upgrade;
    public static GameObject obj_upgradeResultPop;
    public static SwordReinforceIn srIn;
    public static TimeDelayObjectEnable tdoe_upgradeResultPop;

    /// <summary>
    /// These statics are shared by every GameManager instance and outlive scene loads. If the
    /// referenced object is destroyed with its scene, Unity's overloaded == makes the reference
    /// compare equal to null even though the field was never cleared.
    /// </summary>
    public static Notic _notic;
    public static GameObject OBJ_Notic;
    public static UILabel lab_conf_info;
    public static ButtonMng notic_no_button;
    public static ButtonMng notic_ok_button;
    public static UISprite notic_title_bg;
    public static UILabel notic_no_text;
    public static UILabel notic_ok_text;

    //검의 보석리스트
    [SerializeField]
    private UISprite[] SwordJewelryInfo;
    //보스키 획득 팝업
    [SerializeField]
    private GameObject bdKeyReward;

    public bool gLogOutTrue;
    /// <summary>
    /// This static int is shared across all instances and starts at 0. It is not saved by Unity
    /// serialization, so it resets to 0 whenever the domain reloads.
    /// </summary>
    public static int iosCoupon;

    private ThankBox thankbox;

    //데이 퀘스트 상자
    [SerializeField]
    private DayDiaBoxQuestState[] ddb;
    /// <summary>
    /// These flags begin false. The explicit initializer gives the same value a bool field would
    /// get by default.
    /// </summary>
    bool mafigFingerCorutin = false;
    bool mindFingerCorutin = false;

    //마을 보스킬 안내 텍스트 표시 용
    GameObject inst_word_map;
    bool city_Time_Notice = false;
    bool city_bTime_Notice = false;

    //보스키  체크 팝업
    private GameObject bd_inKeyCheckpopup;
    private UILabel bd_inKeyCnt;
    private UILabel bd_inBtnText;
    private UISprite bd_inkeyIcon;
    private UILabel bd_inKeyNotic;

    //스킬 아이콘 이미지
    /* 0: 데드리프트, 1: 공속5초증가, 2: 토스터 3: 콤보, 4: 힘줄백+마력, 5: 차지 */
    //GameManager에 있는 스프라이트야
    [SerializeField]
    private UISprite attackx2;
    [SerializeField]
    private UILabel attackx2_name;
    [SerializeField]
    private UISprite attackx5;
    [SerializeField]
    private UILabel attackx5_name;
    [SerializeField]
    private UILabel attack_speed_name;

    //광고 보상 창에서 지급 URL 수정을 간편화 하기 위하여
    //클라이언트 스크립트 연결
    public static ADSInit aInit;
    public static ADSInit aInit_cash;

    public static MakingShopInit mkshopInit;
    public static MaterialBoxInit material_boxInit;

    //소모품무료팝업
    public static ExpendablesShopInit expendInit;

    /* NPC의 이름,---------전직 선생 말풍선 팝업---------- */
    public static GameObject object_PopUpTalk;

    /* 캐릭터 상세정보  */
    [SerializeField]
    private GameObject object_playerDetailInfo;
    private GameObject object_Option;
    public UILabel text_optionSound;
    public UISprite uspr_optionSound_bg;
    private UILabel text_optionPush;
    private UISprite uspr_optionPush_bg;
    private UILabel text_optionAutoSkill;
    private UISprite uspr_optionAutoSkill_bg;
    private UILabel text_optionAutoSkillChange;
    private UISprite uspr_optionAutoSkillChange_bg;

    private GameObject random_treasure;
    private TreasureRandom random_treasure_sc;

    private GameObject[] center_sword_eff;
    public static aFamilyCharacterMng aFmy_chrt_mng;
    public static GameObject Pet_root;

    //피거사이드 팝업 꾸역꾸역
    public static FingerMainViewSort fingerMV;
    public UILabel label_angelfinger;

    //퀘스트 진행도 알림 꾸역꾸역
    public static GameObject popup_quest;
    public static QuestInit popup_questInit;
    public static DayQuestInit popup_day_questInit;

    //release rebirth 보상 가능 체크
    private GameObject popup_Relice_Reb_Point;
    private GameObject popup_Juven_Rwd_Point;//쥬븐환생점수 받기가능 알림
    private UILabel Label_Relice_text;
    private UILabel Label_Deco_text;
    //보석제작 팝업
    public static GameObject making_list;
    public static MakingPopUp making_popup;
    public static MakingResultInfo making_RsltInfo;

    //튜토리얼 팝업
    public static GameObject obj_Tutorial;
    private UILabel label_ReliceSellNotice;
    //유물판매
    public static GameObject obj_ReliceSell;
    ButtonMng bmng_ok;

    private GameObject CenterSwordEffect;
    private ParticleAnimator mCenterSwordColor;

    //옵션 탭
    public static OptionTap optionTap;
    public static GameObject obj_Cupon;


    /* 터치 탭 */
    [HideInInspector]
    public long gPlayTime; //게임 시작 시간   
    private Vector2 tch_ScrPos;             // 터치한 위치
    private int cntTouch;                           // 터치 실행 횟수

    //실행시간
    float m_lastTime;

    /// <summary>
    /// These public flags are still serialized despite being hidden. A true value saved into the
    /// scene reappears at load without showing in the Inspector.
    /// </summary>
    [HideInInspector]
    public bool EquipSender;
    [HideInInspector]
    public bool StatSender;
    [HideInInspector]
    public bool PdPSender;

    //보스 타이머
    private float bdTimeState;
    private bool bdTimePause;

    //보스도감의 장비 보상 금액
    private long EquipNoticeMoney;
    //보스도감의 펫 주머니 보상 금액
    private long PocketNoticeMoney;
    //도움말 텍스트 테이블
    private GameObject object_Help;

    private float ch_talkTime = 0;
    public Animation ani_chrtTalk;
    // 다이아박스용
    private GameObject pocketeCntffect;

    private Transform pocketParent;

    private Transform pocketMosRateTarget;

    private DiamondRewardPopUp video_level_diabox;
    private GameObject obj_video_level;

    /// <summary>
    /// This field is public but hidden, so Unity still serializes any reference assigned to it in
    /// the scene.
    /// </summary>
    [HideInInspector]
    public TimeScaleBuff tsBuff; //광고배치에 상관없이 광고스크립트 변수 

    //치료포션 보상
    private GameObject rewardPop_potion;
    private UILabel rewardPotion_CntTxt;
    //1획스톤 보상
    private GameObject rewardPop_ston;
    private UILabel rewardSton_CntTxt;
    //상점 금고털기 미니게임 탭에서 다이아만 사용 보상 형식
    private GameObject rewardPop_dia;
    private UILabel rewardDia_CntTxt;

    [SerializeField]
    private FriendUrlShare fu_share;

    /// <summary>
    /// Both counters are declared on one line and start at 0.
    /// </summary>
    private int petAttackAniNum, petDamageTweenNum;

    /* 보스도감 결과 */
    private GameObject bd_End_AllReward_popup;
    private GameObject bd_end_close;
    private GameObject bd_reward_popup;
    private GameObject bd_reward_close;

    //보스 모드 맵회전 bool
    public int bd_StartMapRotate;
    private int bd_killCntEnd4;
    private int bd_inMeter;

    //몬스터 방향
    private GameObject object_boss_direct;
    private UILabel label_boss_direct;

    /* 보스 공격 */
    public bool mBossUpdate = false;
    public bool mBossAttackStart = false;
    /// <summary>
    /// These float timers start at 0. Any float field without an initializer also starts at 0.
    /// </summary>
    private float bossAttackTime = 0;
    private float tempBossTime = 0;
    private int sa_Cnt = 0;
    private int uai = 0;
    private bool bossStartPsuse = false;
    private float xInt;

    private int atk_snd_num = 0;
    private int atk_snd_Crinum = 0;
    private int day_dg_tweenNum;
    [HideInInspector]public int dmg_tweenNum;
    private int attack_eff_num;

    /// <summary>
    /// These are plain long, so the base damage range is capped at long.MaxValue. A result that
    /// goes past it wraps to a negative number in an unchecked context.
    /// </summary>
    private long m_attack_minDmg;
    private long m_attack_maxDmg;
    /// <summary>
    /// The critical damage is a BigInteger while the minimum and maximum damage above it are plain
    /// long. Only the critical value can grow past long.MaxValue.
    /// </summary>
    private BigInteger m_attack_cri_Dmg;

    [SerializeField]
    private GameObject[] gObj_Making_DropItem;

    [SerializeField]
    private UISprite[] uSpr_Making_DropItem1;

    [SerializeField]
    private UILabel[] label_Making_Drop_Cnt;

    [SerializeField]
    private AttackSpriteEffect[] ase_Making_DropItem;

    [SerializeField]
    private ObjectITweener HighStonMakingItemDrop;

    /* UI스토리 팝업용 */
    private GameObject meter_story;
    [HideInInspector]
    private StoryToonMng m_storyToonMng;

    //보스레이드 회전시 포션&치료제 감소
    private float mBossFailPSdropMinus;
    private int oneLineMaxDropPs;
    private int bossFailPsDropMinus;
    [SerializeField]
    private MonsterKillDropPotionSton obj_mkill_ps;

    /* 데이던전 */
    private ButtonMng bm_DayDgItemReward;
    /* 결과 팝업 */
    //보상아이템
    private GameObject pu_day_clear_reward;
    private UISprite spr_day_clear_title_bg;
    private UILabel lab_day_clear_title_txt;
    private UISprite spr_day_clear_rJry;
    private UISprite spr_day_clear_rItem;
    private UILabel lab_day_clear_rJry;
    private UILabel lab_day_clear_rItem;

    private bool DayResult;
    private int tempDaySuccIdxLv;
    private int FieldSaveTreasureBoxRating;
    private int mDay_dg_nowType;
    private int mDay_dg_monster_num;
    private int mDay_dungeon_killCount;
    private long day_dg_DefaltKhcHp;
    /// <summary>
    /// The public current value and the private default are both long. Code elsewhere can change
    /// the current value while the default stays private to this class.
    /// </summary>
    public long day_dg_khcHp;

    //bossCollection
    public bool bossCheck;
    [SerializeField]
    BossCollectionFieldSuccess fieldBcSuccess;

    private int tempMapNum;

    //보스레이드 전투 중 몬스터 처치결과
    public static BossKillRewardBox bosskill_reward;

    [HideInInspector]
    public GameObject bk_reward_object;
    //포션획득 혹은 치료제 획득
    private UILabel bk_reward_mk_cnt;
    [HideInInspector]
    public UISprite bk_reward_mk_icon;
    public static GameObject bosskill_VidoeReward;
    private UISprite bk_vRewardResult;
    private ButtonMng bk_vRweardBtn;

    //ItemGetEffect 폭발 이펙트
    [HideInInspector]
    public GameObject Object_explosion;

    public bool nowPopup = false;
    //환생 버튼 텍스트
    private UISprite spr_RebirthButton; //환생 아이콘 스프라이트
    /// <summary>
    /// The field is both serialized and hidden. An assignment saved with the scene persists, but it
    /// can no longer be changed or checked in the Inspector.
    /// </summary>
    [SerializeField, HideInInspector]
    private UILabel txt_RebirthButton; //환생 아이콘 옆 첫 텍스트(레벨 설정)
    [SerializeField]
    private GameObject[] main_eff_sword_jry_root;
    [SerializeField]
    private ParticleAnimator[] main_eff_sword_jry_list;

    public Color[] main_eff_jry_color;

    private bool tapLockEndMeter = false;

    //UI 하단 버튼 잠금
    [SerializeField]
    private GameObject[] UnLockTap;
    [SerializeField]
    private BoxCollider[] UnLockBoxC;
    [SerializeField]
    private UISprite[] UnLockTap_iconbg;

    private TapUnLockNotice tapUnLockNoti;
    private GameObject tapUnLockMoveTap4_bList;

    private bool reviewComplete;
    private GameObject review_gps_rwd;

    public static Transform swordUiBoxPnt;
    public static Transform swordUIBoxPopUpParent;
    private Transform swordCenterUIAllPnt;
    private Transform viewBgPnt;

    //대장장이 이펙트
    [SerializeField]
    private Color[] swordResult_TxtColor;
    private ParticleAnimator upgradeResultEff;
    private GameObject sword_upgrad_expl_root;
    private UISprite upgradeResultSword;
    private TweenObject upgradeResulTweenObject;
    private TweenObject upgradeResultBgTweenObject;

    //공유
    [SerializeField]
    private GameObject result_share;

    /* 10단위 레벨 달성으로 인한 다이아 보상이 장비 탭에 있기에 인터페이스에 넣어놨다. */
    private bool mLvJump10BoolReward;
    private bool mckUse;

    //포션에 대한 정보
    private bool checkPotionInit = true;
    private UILabel lab_potionOnOff;

    //제작된 보석 1획스톤 on/off
    [SerializeField]
    private UILabel high1StonPercent;
    [SerializeField]
    private UILabel high1StonOnOff;
    [SerializeField]
    private UISprite spr_onoff_h1ston_icon;

    [SerializeField]
    private UISprite spr_setMainSton;
    [SerializeField]
    private UISprite spr_mainSton;

    //초기화 확인 후 button onoff on시 cpip 관련 사용 on
    private bool checkStoneInit = true;
    [SerializeField]
    private UILabel lab_stonOnOff;
    [SerializeField]
    private UISprite spr_StonButtonIcon;

    //스킬이펙트
    public SkillLevelAtalsChange[] skill_lac;

    /* 아이템 사용 공속 UP */
    [SerializeField]
    private ItemAttackPowerUp iAttackpowerUp;
    private float itemAttackPowerX5;

    /* 도감 일러스트가 사용될 팝업 */
    public static GameObject illustListTap;

    /* 광고보기 룰렛 */
    private ButtonMng rbt_roulette_ok;
    private UISprite rbt_roulette_ok_icon;
    private UISprite rbt_roulette_ok_bg;

    //1차 마을 city 텍스트
    private UILabel label_City1OnOff;

    //환생 확인 컨펌 팝업
    private GameObject rebConfPopUp;

    //슬롯 룰렛용 public static 인스턴스
    public static Roulette _roulette;

    public static GameObject Tap_Roulette;

    //쥬븐환생
    private UISprite Juven_Icon;
    private UILabel JuvenPotionReward;
    private UILabel JuvenInText;
    //환생
    private UISprite sprite_Rebirth;
    private UILabel label_Rebirth;
    private UILabel Label_Reb_mainTxt;

    //환생 성공 팝업
    private GameObject rebirthsuccessPopup;

    //환생 확인 타이밍
    public bool rebirthTime = false;
    //이캐릭터 초기화 확인
    public bool rankinit = false;

    /* 5분 리프레쉬 */
    private bool ref_5minute;

    /* 장비탭 전체 */
    public static GameObject equipTapObject;
    public static UIPanel uipanel_equipTap_equip;
    public static UIPanel uipanel_equipTap_skill;
    public static UIPanel uipanel_equipTap_family;
    public static UIPanel uipanel_equipTap_everlasting;
    public static UIPanel uipanel_equipTap_relic;

    public static EquipmentInit equipInit_equip;
    public static EquipmentTapSkillInit equipInit_skill;
    public static EquipmentTap_aFamilyInit equipInit_family;
    public static EverlastingStatsInit equipInit_everl;
    public static RebirthInit equipInit_relic;

    /* 3일 후 잠시 오프라인 */
    private UILabel lab_longtime_result;
    private UILabel lab_longtime_alltext;
    private GameObject object_LongTimePop;

    /* 앱 나가기 팝업 */
    private GameObject popupAppEscap;

    /* 소모품 상점 텍스트 설정 */
    private ConsumeBuyList InAppPopUp_expend0;
    private ConsumeBuyList InAppPopUp_expend1;
    private ConsumeBuyList InAppPopUp_expend2;
    private ConsumeBuyList InAppPopUp_expend3;

    /* 긴급 재충전 */
    private bool EmerBool;
    private GameObject EmergencyDiaPack;

    private GameObject MiddlePacakgeBuySuccessPopUp;
    private UISprite exp_buyIcon;
    private UILabel exp_buyName;

    /* 금고 털기 진입 팝업 */
    private GameObject popup_ExpendStart;
    private UISprite use_exp_buyIcon;
    private UILabel use_exp_buyName;
    private UILabel use_exp_buybottomTxt;

    //하단 2곳의 텍스트
    [SerializeField]
    private UILabel label_main_expend1;
    [SerializeField]
    private UILabel label_result_expend1;
    [SerializeField]
    private UILabel label_main_expend2;
    [SerializeField]
    private UILabel label_result_expend2;
    /// <summary>
    /// This label is public but hidden. The serialized reference stays in the scene data even
    /// though it is not visible to edit.
    /// </summary>
    [HideInInspector]
    public UILabel label_main_expend3;

    private GameObject object_khc_room;

    /* 코스튬 옷 변경 구조 */
    public CostumeTapInfo mCostumeTapInfo;

    //메카닉 4종 손가락 터치수 설정
    private int mk_fingerToucgNum;

    //메카닉 두세번 -> 왼쪽손->오른쪽손
    //리스트 설정해서 하기
    public  UISprite mg_finger_tchSpr;
    [SerializeField]
    private Transform mg_finger_tchEffect;

    [SerializeField]
    private UISprite[] MechanicAttackSwordLvEffBg;

    [SerializeField]
    private Transform[] mechanicTouch_trn;
    [SerializeField]
    private AttackSpriteEffect[] mechanicTouch;

    //대장장이 계산 보석 능력치
    /* Stats */
    private int GetSwordLevel; //검의 레벨

    /// <summary>
    /// The per-second gold value is a long, so it is capped at long.MaxValue, unlike the BigInteger
    /// values above.
    /// </summary>
    private long OneScondGold;
    private bool checkPotionItem;

    /* 데이던전 */
    public static GameObject tap_dg_choice;
    public static GameObject tap_dg_list;
    public static DayDungeonLevelInit day_DglevelInit;

    /* for.gpgs - 동기화를 위해 수정 후 저장하는 시점부터 카운트를 세는 변수 */
    private int gpgs_save_count;

    /* 추천인 관련 */
    private GameObject obj_Recommender;

    /* 우편 */
    private GameObject mail_tap;
    private MailInit mailInit;
    [HideInInspector]
    public MailReward mailReward;

    //보석상자 24시간 보상 팝업
    public static GameObject obj_JryBoxOpenResult;
    private GameObject jryBoxOpen_explo;
    private ButtonMng jryBoxResultCloseBtn;

    /* 보석장착,합성탭 */
    public static GameObject JryTap;
    public static JewelryInit jryInit;
    public static JewelryCombinationInit jryCombInit;
    public static JewelryPurchaseInit jryPurchaseInit;
    public static GameObject Jry_Sword_Wearing;
    public static JewelrySwordInit Jry_Sword_Init;
    public static SwordHoleAddTap Sword_HoleAdd;
    public static SwordJewelryVacate Jry_Sword_Vacate;

    /* 인벤토리 expend 팝업 */
    public static GameObject obj_Jewelry_Extend;
    JewelryButtonMng inven_expend_ok;

    GameObject inven_ButtonJewelryTap;

    //인벤토리 확장 카운트
    private UILabel lab_inven_dia_price;
    private UILabel lab_inven_bottom;
    //보석 아이콘 이펙트
    private ParticleAnimator inven_jry_effect;
    private UISprite inven_jry_icon;
    private UILabel inven_jry_cnt;
    private GameObject EFF_Inventory_expend;
    private GameObject inven_close;

    //대장장이 제렉 방지
    public static DungeonSwordMng dungeon_SwordMng;
    //마을 보스킬 체크 
    public static CityManager CityMng;

    /* 사면 4장 모이면 하나 뽑는 천하제일 팝업 */
    private GameObject popup_fur;
    private GameObject popup_fur_box;
    private GameObject popup_fur_reward;

    /* 보스 콜렉션 */
    private GameObject popup_boss_collection;
    public BossCollectionInit bClr_init;
}
