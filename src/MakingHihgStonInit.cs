/*
 * Drives the high-stone crafting screen. It builds four rows, keeps references to them in mk_pref,
 * refreshes three total-count labels, and performs a craft when MakingHighStonResult is called
 * with a row index. A craft spends stones and coins stored in userData0, adds crafted stones,
 * redraws the totals and rows, sends user info and opens the result popup. Awake pads mk_pref,
 * Start does the first build and tutorial check, and OnEnable refreshes on later activations.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakingHihgStonInit : MonoBehaviour {
    [SerializeField]
    UIDraggablePanel2 ud_panel2;

    [SerializeField]
    UILabel Ancient_AllCnt;

    [SerializeField]
    UILabel Ston_AllCnt;

    [SerializeField]
    UILabel HighSton_AllCnt;

    [SerializeField]
    GameObject MakingSton_result;

    [SerializeField]
    UILabel MakingSton_resultLabel;

    public AttackSpriteEffect ase_setEffect_h1ston;

    public AttackSpriteEffect ase_setEffect_ancient;

    
    [SerializeField]
    GameObject AncientNoti;  //고대의 동전 알림

    
    [SerializeField]
    UISprite ancientIcon;

    
    [SerializeField]
    UILabel AncientCount;

    
    [SerializeField]
    UILabel AncientName;

    
    [SerializeField]
    UILabel AncientInfo;

    bool first;
    bool StartFirst;


    [SerializeField]
    List<MakingHihgStonInfo> mk_pref = new List<MakingHihgStonInfo>(); 

    /// <summary>
    /// Shows the tutorial only while slot 23 is 0. The flag is written as "1" before the popup
    /// opens, so the tutorial appears once.
    /// </summary>
    void TutoCheck() {
        int _tuto = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 23));
        if (_tuto == 0) {
            GameDatabase.GetInstance().DictionarySetData("userData0", 23, "1");
            GameObject _pop = Instantiate(GameDatabase.LoadResourcesPrefab("tutorial_first_in_making"));
            _pop.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
            GameManager.PrefabCreatePRSDefalt(_pop);
            GameManager.gm.POPUP_OPEN(_pop);
        }
    }

    /// <summary>
    /// 고대의 동전 팝업
    /// </summary>
    public void AncientNotiInfo() {

        // Hidden while filled and shown again at the end; etc_string[127] is filled with the fixed
        // amount 1000.
        NGUITools.SetActive(AncientNoti, false);
        ancientIcon.spriteName = "ancient_coin";
        ancientIcon.MakePixelPerfect();

        AncientName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[123];
        int a = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 36));
        AncientCount.text = a.ToString();
        string sCount = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[127];
        string[] k = new string[] { (1000).ToString() };
        AncientInfo.text = GameDatabase.GetInstance().StringChangeInput(sCount, k).Replace("\\n", "\n");
        NGUITools.SetActive(AncientNoti, true);
    }

    void Awake() {
        // Four null slots let the bind callback assign rows by index. ListSetData before all four
        // rows are bound would hit a null.
        for (int i = 0, max = 4; i < max; i++) {
            mk_pref.Add(null);
        }
    }

    void Start() {
        TutoCheck();
        MakingHighSton();
        StartFirst = true;
        MakingHighResultStonRef();
        AncientRef();
        BasicStonRef();
    }

    /// <summary>
    /// Unity calls OnEnable before Start on first activation. The first flag skips that pass
    /// because Start does the refresh, and StartFirst keeps ListSetData from running before the
    /// rows exist.
    /// </summary>
    void OnEnable() {
        if (!first) {
            first = true;
            return;
        }

        MakingHighResultStonRef();
        AncientRef();
        BasicStonRef();
        if (StartFirst) {
            ListSetData();
        }

    }



    /// <summary>
    /// 위의 돌 제작 리스트 목록
    /// </summary>
    public void MakingHighSton() {
        int gSetCountAll = 4;
        // Four cells; each bound row is stored in mk_pref at its index for later redraws and the
        // level-up animation.
        ud_panel2.Init(gSetCountAll, (item, index) => {
            MakingHihgStonInfo mk_p = item.Target.GetComponent<MakingHihgStonInfo>();
            mk_p.SetData(index);
            mk_pref[index] =  mk_p;
        });
    }
    /// <summary>
    /// 돌 제작 결과창 팝업 열고 수치증가 연산
    /// </summary>
    public void MakingHighStonResult(int idx) {

        // Availability is checked against StonAll, while the labels elsewhere read slot 4
        // directly.
        long userStonCnt = GameDatabase.GetInstance().gInfoValue.StonAll();
        string mk_high_ston_cnt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_high_ston_cnt")[idx];

        MakingSton_resultLabel.text = mk_high_ston_cnt;
        int userHighStonCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 26));
        int nowmk_ston_mate2 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_ston_mate2")[idx]);

        // With too few stones nothing changes and no popup opens.
        if (userStonCnt >= nowmk_ston_mate2) {
            // PSD_Counsume with type 0 deducts the row's stone cost.
            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, nowmk_ston_mate2); // 돌 제작하는 돌 차감
            mk_pref[idx].up_ani.Play("lvup_eff_list");
            switch (idx) {
                case 0:
                case 1:
                case 2:
                case 3:
                    // Integer division. A cost of 45 adds 3 high stones, and a cost of 20 adds 1.
                    int userResult = (nowmk_ston_mate2 / 15) + userHighStonCnt; // 생성된 개수
                    GameDatabase.GetInstance().DictionarySetData("userData0", 26, userResult.ToString());//생성된 돌 개수 증가

                    // 고대의 동전 차감
                    int nowmk_ston_mate1 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_ston_mate1")[idx]);
                    int userAncientCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 36));
                    // Subtracts the row's coin cost from slot 36 and writes the result back as a
                    // string.
                    int resultAncient = userAncientCnt - nowmk_ston_mate1;
                    GameDatabase.GetInstance().DictionarySetData("userData0", 36, resultAncient.ToString());

                    break;
            }

            GameManager.gm.MoneyViewRefresh("ston", false);
            BasicStonRef();
            AncientRef();
            // Rows are redrawn so each button reflects the new amounts; stats are then sent and
            // the result popup opens.
            ListSetData();
            NetworkManager.Instance.UserInfoSender();
            GameManager.gm.POPUP_OPEN(MakingSton_result);
        }
    }

    public void ListSetData() {
        for (int i = 0, max = 4; i < max; i++) {
            mk_pref[i].SetData(i);
        }
    }

    /// <summary>
    /// Shows the crafted high-stone total from slot 26 as "x"+count.
    /// </summary>
    public void MakingHighResultStonRef() {
        int result = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 26));
        GameManager.StringBuilderRemove();
        HighSton_AllCnt.text = GameManager.sb.Append("x").Append(result).ToString();
    }

    /// <summary>
    /// Shows the coin total from slot 36 in the same "x"+count form.
    /// </summary>
    public void AncientRef() {
        int result = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 36));
        GameManager.StringBuilderRemove();
        Ancient_AllCnt.text = GameManager.sb.Append("x").Append(result).ToString();
    }

    /// <summary>
    /// Shows the stone total from slot 4; it is parsed as long because it can exceed int range.
    /// </summary>
    public void BasicStonRef() {
        long result = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
        GameManager.StringBuilderRemove();
        Ston_AllCnt.text = GameManager.sb.Append("x").Append(result).ToString();
    }
}
