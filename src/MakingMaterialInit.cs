/*
 * Builds and drives the material list of the making screen. ListDataSet gathers owned boxes,
 * tickets, paid consumables, items, designs and day-dungeon rewards into list_data as {number,
 * count, type} rows, and InitMakingMaterial hands that list to a scrolling panel that binds one
 * MakingMaterialInfo cell per row. Bound cells are kept in mmI by row index so MMI_ListRef can
 * refresh their counts in place. The current pick is held in now_mMaterialNum or now_mMaterialStr;
 * MakingListStart drops a string pick whose stock has run out and clears the detail area when
 * nothing is picked. The Info and MakingPossible methods fill that detail area for the chosen
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakingMaterialInit : MonoBehaviour
{
    /// <summary>
    /// Filled by GetComponent on the first OnEnable and handed to every bound cell as its mm_init,
    /// so each cell can call back into this list.
    /// </summary>
    [SerializeField]
    MakingMaterialInit this_mmInit;

    /// <summary>
    /// Receives the row count and a per-cell bind callback in InitMakingMaterial, and is reset to
    /// its start position only on a re-enable.
    /// </summary>
    [SerializeField]
    UIDraggablePanel2 ud_panel2;    // 스크롤 제어

    [SerializeField]
    private GameObject mm_prefab;

    /// <summary>
    /// Making Material Info
    /// </summary>
    [SerializeField]
    Dictionary<int, MakingMaterialInfo> making_mtal_info = new Dictionary<int, MakingMaterialInfo>();
    /// <summary>
    /// 현재 선택된 재료 번호  item, design
    /// 
    /// DayDungeon item
    /// </summary>
    public int now_mMaterialNum;
    /// <summary>
    /// 현재 선택된 재료 번호 fmy_ticket_b
    /// </summary>
    public string now_mMaterialStr = string.Empty;

    /// <summary>
    /// Null-checked before use in MakingListStart, unlike the other detail widgets, which are
    /// written without a check.
    /// </summary>
    public UISprite sprite_NowIconLine;

    public UISprite sprite_SelectIcon;
    public UILabel label_SelectName;
    public UILabel label_text1;
    public UILabel label_text2;

    /// <summary>
    /// Row of "possible level" icons; every detail method either fills them or sets each one to the
    /// "No" sprite.
    /// </summary>
    [SerializeField]
    private UISprite[] MakingPossibleIcon;

    /// <summary>
    /// Set on every enable after the first and cleared at the end of InitMakingMaterial, so the
    /// scroll position is reset once per reopening.
    /// </summary>
    private bool _onEn;
    /// <summary>
    /// False only until the first OnEnable has run; that first pass caches the self reference
    /// instead of clearing the selection.
    /// </summary>
    private bool first;

    public GameObject InAppExpendItemBtnParent;
    [SerializeField]
    private ButtonMng expendUse;
    [SerializeField]
    private UILabel expendUse_btnText;
    [SerializeField]
    private UISprite expendUse_btnSpr;

    /// <summary>
    /// Rows keyed 0, 1, 2 … with no gaps, because every Add uses the running counter; callers index
    /// it directly with values below Count.
    /// </summary>
    private Dictionary<int, object[]> list_data = new Dictionary<int, object[]>();
    /// <summary>
    /// Bound cells by row index; entries are overwritten rather than removed when the panel rebinds
    /// a cell.
    /// </summary>
    private Dictionary<int, MakingMaterialInfo> mmI = new Dictionary<int, MakingMaterialInfo>();
    private List<int> possibleInt = new List<int>();

    /// <summary>
    /// Blanks both text labels before the first OnEnable so no leftover prefab text shows.
    /// </summary>
    private void Awake()
    {
        label_text1.text = string.Empty;
        label_text2.text = string.Empty;
    }

    private void OnEnable()
    {
        // On a reopening the previous selection is cleared and the scroll reset is requested; on
        // the first enable the self reference is cached instead.
        if (first)
        {
            _onEn = true;
            now_mMaterialNum = 0;
            now_mMaterialStr = string.Empty;
        }
        else
        {
            first = true;
            this_mmInit = GetComponent<MakingMaterialInit>();
        }
        // Runs on every enable, so the list is rebuilt from current stock each time the screen is
        // shown.
        MakingListStart();
    }

    #region Script Call

    /// <summary>
    /// Rating 0 and 1 pick the two ticket texts; any other rating leaves the name and first text
    /// unchanged but still clears the second text and icons and hides the use button.
    /// </summary>
    public void FamilyTicketInfo(int tk_rating)
    {
        switch (tk_rating)
        {
            case 0:
                label_SelectName.text = GameDatabase.EtcStringLoad("etc_string", 509); // 판매 전설 패밀리 티켓
                // The stored text holds a literal backslash followed by n; Replace turns each such
                // pair into a real line break.
                label_text1.text = GameDatabase.EtcStringLoad("etc_string", 511).Replace(@"\n", "\n"); // 자연 개행으로
                break;
            case 1:
                label_SelectName.text = GameDatabase.EtcStringLoad("etc_string", 510); // 판매 신화 패밀리 티켓
                label_text1.text = GameDatabase.EtcStringLoad("etc_string", 512).Replace(@"\n", "\n"); // 자연 개행으로
                break;
        }
        label_text2.text = string.Empty;

        for (int i = 0; i < MakingPossibleIcon.Length; i++) {
            MakingPossibleIcon [i].spriteName = "No";
        }

        NGUITools.SetActive(InAppExpendItemBtnParent, false);
    }

    /// <summary>
    /// Tags the use button with the box-open action and the rating, so the button knows which box
    /// to open; ratings 0–4 map to C, B, A, S, SS and any other value keeps the default "C".
    /// Example: box_rating 3 puts "S" into both the name and the open-message templates.
    /// </summary>
    public void MaterialBoxInfo(int box_rating)
    {
        expendUse.bt = ButtonTag.MakingTap_MatBoxOpen;
        expendUse.etcNumber = box_rating;
        string rating_txt = "C";
        switch (box_rating)
        {
            case 0:
                rating_txt = "C";
                break;
            case 1:
                rating_txt = "B";
                break;
            case 2:
                rating_txt = "A";
                break;
            case 3:
                rating_txt = "S";
                break;
            case 4:
                rating_txt = "SS";
                break;
        }
        string[] temp_string = { rating_txt.ToString() };
        label_SelectName.text = GameDatabase.GetInstance().StringChangeInput((GameDatabase.EtcStringLoad("etc_string", 461)), temp_string); // ~재료박스
        label_text1.text = GameDatabase.GetInstance().StringChangeInput((GameDatabase.EtcStringLoad("etc_string", 462)), temp_string); // ~재료 박스를 개봉합니다
        label_text2.text = string.Empty;
        for (int i = 0; i < MakingPossibleIcon.Length; i++)
        {
            MakingPossibleIcon[i].spriteName = "No";
        }

        expendUse_btnText.text = GameDatabase.EtcStringLoad("etc_string", 460);  // 사용
        expendUse_btnSpr.spriteName = "main3_07";     // 초록

        NGUITools.SetActive(InAppExpendItemBtnParent, true);
    }

    /// <summary>
    /// Same layout as MaterialBoxInfo, but with the diamond-box action and fixed texts, and no
    /// rating passed to the button.
    /// </summary>
    public void DiaBoxInfo()
    {
        expendUse.bt = ButtonTag.MakingTap_DiaBoxOpen;
        label_SelectName.text = GameDatabase.EtcStringLoad("etc_string", 463); // 판매 마석 상자
        label_text1.text = GameDatabase.EtcStringLoad("etc_string", 464); // 판매 마석을 개봉합니다.
        label_text2.text = string.Empty;
        for (int i = 0; i < MakingPossibleIcon.Length; i++)
        {
            MakingPossibleIcon[i].spriteName = "No";
        }

        expendUse_btnText.text = GameDatabase.EtcStringLoad("etc_string", 460);  // 사용
        expendUse_btnSpr.spriteName = "main3_07";     // 초록

        NGUITools.SetActive(InAppExpendItemBtnParent, true);
    }

    /// <summary>
    /// Same layout again, with the jewelry-open action on the use button.
    /// </summary>
    public void JewelryBoxInfo()
    {

        expendUse.bt = ButtonTag.JewelryOpen;
        label_SelectName.text = GameDatabase.EtcStringLoad("etc_string", 458); // 판매 세공용 보석상자
        label_text1.text = GameDatabase.EtcStringLoad("etc_string", 459); // 판매 세공 용 보석을 개봉합니다.
        label_text2.text = string.Empty;
        for (int i = 0; i < MakingPossibleIcon.Length; i++)
        {
            MakingPossibleIcon[i].spriteName = "No";
        }

        expendUse_btnText.text = GameDatabase.EtcStringLoad("etc_string", 460);  // 사용
        expendUse_btnSpr.spriteName = "main3_07";     // 초록

        NGUITools.SetActive(InAppExpendItemBtnParent, true);
    }

    /// <summary>
    /// Shows a paid consumable; number indexes the "shop_expend_name" and "shop_expend_info" tables
    /// and is also stored on the button.
    /// </summary>
    public void InAppExpendInfo(int number)
    {
        for (int i = 0; i < MakingPossibleIcon.Length; i++)
        {
            MakingPossibleIcon[i].spriteName = "No";
        }

        label_SelectName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[number];

        string plus_text = string.Empty;

        // The shared StringBuilder must be emptied here because text1 is built on it below, and
        // the number-3 branch may already append a line break to it.
        GameManager.StringBuilderRemove();

        // For number 3 the extra notice is appended after the info only while both the stored flag
        // and the game-manager flag are 0; otherwise a blank line is put in front of the info
        // instead.
        if (number == 3)
        {
            if(EncryptedPlayerPrefs.GetInt("userData21_expend3") == 0 && (int)GameManager.gm.ia_expend3 == 0)
            {
                plus_text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[218].Replace(@"\n", "\n");
            }
            else
            {
                GameManager.sb.Append("\n");
            }
        }

        string txt = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_info")[number]).Append(plus_text).ToString().Replace(@"\n", "\n");
        label_text1.text = txt;

        label_text2.text = string.Empty;

        expendUse.etcNumber = number;
        // Number 0 always shows a grey button with no action; 1 and 2 read their game-manager
        // flag, and 3 reads two stored values.
        if (number == 0)
        {
            expendUse.bt = ButtonTag.None;
            expendUse_btnText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[206]; // "사용 중"
            expendUse_btnSpr.spriteName = "main-copy_61";     // 회색
        }
        else
        {
            switch (number)
            {
                case 1:	// 운석 사용 회복
                    // A flag of 0 shows a green "ON" button tagged to pause; any other value shows
                    // a grey "OFF" button tagged to use.
                    if ((int)GameManager.gm.ia_expend1 == 0)
                    {
                        expendUse.bt = ButtonTag.InAppExpendUsePause;
                        expendUse_btnText.text = "ON";
                        expendUse_btnSpr.spriteName = "main3_07";     // 초록
                    }
                    else
                    {
                        expendUse.bt = ButtonTag.InAppExpendUse;
                        expendUse_btnText.text = "OFF";
                        expendUse_btnSpr.spriteName = "main-copy_61";     // 회색
                    }
                    break;
                case 2:	// 귀환석 사용
                    if ((int)GameManager.gm.ia_expend2 == 0)
                    {
                        expendUse.bt = ButtonTag.InAppExpendUsePause;
                        expendUse_btnText.text = "ON";
                        expendUse_btnSpr.spriteName = "main3_07";     // 초록
                    }
                    else
                    {
                        expendUse.bt = ButtonTag.InAppExpendUse;
                        expendUse_btnText.text = "OFF";
                        expendUse_btnSpr.spriteName = "main-copy_61";     // 회색
                    }
                    break;
                case 3:	// 선물 보따리 사용
                    int ex3_time = EncryptedPlayerPrefs.GetInt("userData21_expend_value3_t");
                    int gift_time = EncryptedPlayerPrefs.GetInt("userData21_expend3");
                    // Shows "ON" only when the stored gift flag is exactly 1 and the stored time
                    // is above 0; every other combination shows "OFF".
                    if (gift_time == 1 && ex3_time > 0)
                    {
                        expendUse.bt = ButtonTag.InAppExpendUsePause;
                        expendUse_btnText.text = "ON";
                        expendUse_btnSpr.spriteName = "main3_07";     // 초록
                    }
                    else
                    {
                        expendUse.bt = ButtonTag.InAppExpendUse;
                        expendUse_btnText.text = "OFF";
                        expendUse_btnSpr.spriteName = "main-copy_61";     // 회색
                    }
                    break;
            }
        }

        NGUITools.SetActive(InAppExpendItemBtnParent, true);
    }
    #endregion

    /// <summary>
    /// 제작 재료 초기화.
    /// 초기 위치 값
    /// </summary>
    public void MakingListStart()
    {
        // A string selection is dropped when its stock on NetworkManager is zero or below, so a
        // used-up box or ticket does not stay selected after the list is rebuilt.
        switch (now_mMaterialStr)
        {
            case "fmytk_b":
                if (NetworkManager.Instance.mi_fmy_ticket_b <= 0) {
                    now_mMaterialStr = string.Empty;
                }
                break;
            case "fmytk_p":
                if (NetworkManager.Instance.mi_fmy_ticket_p <= 0) {
                    now_mMaterialStr = string.Empty;
                }
                break;
            case "mat_box_c":
                if (NetworkManager.Instance.mi_mat_box_c <= 0) {
                    now_mMaterialStr = string.Empty;
                }
                break;
            case "mat_box_b":
                if (NetworkManager.Instance.mi_mat_box_b <= 0) {
                    now_mMaterialStr = string.Empty;
                }
                break;
            case "mat_box_a":
                if (NetworkManager.Instance.mi_mat_box_a <= 0) {
                    now_mMaterialStr = string.Empty;
                }
                break;
            case "mat_box_s":
                if (NetworkManager.Instance.mi_mat_box_s <= 0) {
                    now_mMaterialStr = string.Empty;
                }
                break;
            case "mat_box_ss":
                if (NetworkManager.Instance.mi_mat_box_ss <= 0) {
                    now_mMaterialStr = string.Empty;
                }
                break;
            case "dia_box":
                if (NetworkManager.Instance.mi_dia_box <= 0) {
                    now_mMaterialStr = string.Empty;
                }
                break;
            case "jry_box":
                if (NetworkManager.Instance.mi_jry_box <= 0) {
                    now_mMaterialStr = string.Empty;
                }
                break;
        }

        // Only when neither a numeric nor a string selection remains is the detail area blanked
        // and the use button hidden.
        if (now_mMaterialNum == 0 && now_mMaterialStr == string.Empty) {
            // 아이템 제작 재료 선택
            label_SelectName.text = string.Empty;
            sprite_SelectIcon.spriteName = "No";
            for (int i = 0; i < MakingPossibleIcon.Length; i++)
            {
                MakingPossibleIcon[i].spriteName = "No";
            }
            label_text1.text = string.Empty;
            label_text2.text = string.Empty;

            if (sprite_NowIconLine != null)
                sprite_NowIconLine.spriteName = "No";

            NGUITools.SetActive(InAppExpendItemBtnParent, false);
        }

        // Clears the button state on the entries of making_mtal_info, reading them by keys 0 up to
        // its Count.
        for(int i = 0; i < making_mtal_info.Count; i++)
        {
            making_mtal_info [i].btn = BTN.NONE;
        }

        // The list is rebuilt last, after the selection has been checked against current stock.
        InitMakingMaterial();
    }

    /// <summary>
    /// Rebuilds list_data from scratch in a fixed order: jewelry box, family tickets, material
    /// boxes C to SS, diamond box, the four paid-consumable kinds, items 0–25, designs 0–3,
    /// day-dungeon rewards, then filler rows.
    /// </summary>
    private void ListDataSet()
    {
        list_data.Clear();

        // Running key; it is advanced only when a row is added, which keeps keys contiguous.
        var cnt = 0;

        int jry_box_cnt = NetworkManager.Instance.mi_jry_box; // jewelry_box 세공용 보석상자
        if (jry_box_cnt > 0)
        {
            object[] temp_obj = { 0, jry_box_cnt, "jry_box" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        int family_ticket_num = NetworkManager.Instance.mi_fmy_ticket_b;
        if (family_ticket_num > 0)
        {
            object[] temp_obj = { 0, family_ticket_num, "fmy_ticket_b" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        int family_ticket2_num = NetworkManager.Instance.mi_fmy_ticket_p;
        if (family_ticket2_num > 0)
        {
            object[] temp_obj = { 0, family_ticket2_num, "fmy_ticket_p" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        int mat_box_num_c = NetworkManager.Instance.mi_mat_box_c;
        if (mat_box_num_c > 0)
        {
            object[] temp_obj = { 0, mat_box_num_c, "mat_box_c" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        int mat_box_num_b = NetworkManager.Instance.mi_mat_box_b;
        if (mat_box_num_b > 0)
        {
            object[] temp_obj = { 0, mat_box_num_b, "mat_box_b" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        int mat_box_num_a = NetworkManager.Instance.mi_mat_box_a;
        if (mat_box_num_a > 0)
        {
            object[] temp_obj = { 0, mat_box_num_a, "mat_box_a" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        int mat_box_num_s = NetworkManager.Instance.mi_mat_box_s;
        if (mat_box_num_s > 0)
        {
            object[] temp_obj = { 0, mat_box_num_s, "mat_box_s" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        int mat_box_num_ss = NetworkManager.Instance.mi_mat_box_ss;
        if (mat_box_num_ss > 0)
        {
            object[] temp_obj = { 0, mat_box_num_ss, "mat_box_ss" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        // 마석
        int dia_box = NetworkManager.Instance.mi_dia_box;
        if (dia_box > 0)
        {
            object[] temp_obj = { 0, dia_box , "dia_box" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }
 
        // 유료상품 - 종류별 개수
        int expend_cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 0)) + int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 37));
        if (expend_cnt > 0)
        {
            object[] temp_obj = { 0, expend_cnt, "expend" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        // Consumables 1–3 add the stored count to the free count from CityAbility for slots 5, 6
        // and 7.
        int expend_a_cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 1)) + CityAbility.getInstance().FreeProgucedCount(5);
        if (expend_a_cnt > 0)
        {
            object[] temp_obj = { 1, expend_a_cnt, "expend" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        int expend_b_cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 2)) + CityAbility.getInstance().FreeProgucedCount(6);
        if (expend_b_cnt > 0)
        {
            object[] temp_obj = { 2, expend_b_cnt, "expend" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }

        int expend_c_cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", 3)) + CityAbility.getInstance().FreeProgucedCount(7);
        if (expend_c_cnt > 0)
        {
            object[] temp_obj = { 3, expend_c_cnt, "expend" };
            list_data.Add(cnt, temp_obj);
            cnt++;
        }
        for (int i = 0; i < 26; i++)
        {
            var item_cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", i));
            // Items are kept for any count other than zero, so a negative stored count also gets a
            // row.
            if (item_cnt != 0)
            {
                object[] temp_obj = { i, item_cnt, "item" };
                list_data.Add(cnt, temp_obj);
                cnt++;
            }
        }
        for (int i = 0; i < 5; i++)
        {
            // Design index 4 is skipped, so only designs 0–3 are checked; the second field of the
            // parsed design string is its count.
            if (i != 4)
            {
                string finfo = GameDatabase.GetInstance().LoadMakingDicData(i);
                string[] design_info = GameDatabase.GetInstance().MakingStringChangeArray(finfo);
                if (int.Parse(design_info[1]) > 0)
                {
                    object[] temp_obj = { i, int.Parse(design_info[1]), "design" };
                    list_data.Add(cnt, temp_obj);
                    cnt++;
                }
            }
        }

        //데일리 던전 보상양 추가
        for (var i = 0; i < GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array.Length; i++)
        {
            int idx = (int)GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[i].Obj["i_idx"].Number;
            int sum = int.Parse(GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[i].Obj["i_cnt"].Str);
            if (sum > 0)
            {
                // The row number is the reward's position in the day-dungeon array, and the count
                // is the parsed i_cnt string.
                object[] temp_obj = { i, sum, "dayDg_Item" };
                list_data.Add(cnt, temp_obj);
                cnt++;
            }
        }

        // Pads the list with "null" rows of count 0 so the grid is filled in rows of 7. Example:
        // 10 real rows give 10 % 7 = 3, so 4 filler rows are added, for 14 in total.
        int over_cnt = 7 - (list_data.Count % 7);
        if (over_cnt != 0)
        {
            for (int i = 0; i < over_cnt; i++)
            {
                object[] temp_obj = { i, 0, "null" };
                list_data.Add(cnt, temp_obj);
                cnt++;
            }
        }
    }

    /// <summary>
    /// Insert-or-overwrite, so rebinding the same index does not raise the duplicate-key exception
    /// that Dictionary.Add would throw.
    /// </summary>
    void MMI_Add(int _key, MakingMaterialInfo mmm)
    {
        if(mmI.ContainsKey(_key))
            mmI[_key] = mmm;
        else
            mmI.Add(_key, mmm);
    }

    /// <summary>
    /// 강화/개량 제작시 제작재료 갯수?을 변경해주기 위해 현재 작제쟈제룔 UI에 있는 칸들을 순회하여 강화제작재료를 찾아 갯수를 변경해준다.
    /// </summary>
    public void MMI_ListRef(string type)
    {
        // Works only while the making list is active. It rebuilds list_data, then updates a bound
        // cell only when both the new row and the cell's current type are item or design; other
        // cells keep their data.
        if (GameManager.making_list.activeSelf)
        {
            ListDataSet();

            for (int i = 0; i < list_data.Count; i++)
            {
                var temp = list_data[i];
                // 0 item num
                // 1 item cnt
                // 2 type 
                if (((string)temp[2] == "item" || (string)temp[2] == "design") && mmI.ContainsKey(i) )
                {
                    string type2 =  mmI[i].m_Type ;
                    if (type2 == "item" || type2 == "design")
                    {
                        mmI[i].SetData(temp, i);
                    }
                }
            }
        }

    }

    /// <summary>
    /// 작제재료 초기화
    /// </summary>
    private void InitMakingMaterial()
    {
        // The row count passed to the panel comes from this rebuild, so the two stay in step.
        ListDataSet();

        // The callback runs for each cell the panel binds, with that cell's row index; it records
        // the cell in mmI, gives it this component as its owner, and loads that row's data.
        ud_panel2.Init(list_data.Count, (item, index) => {
            var mmInfo = item.Target.GetComponent<MakingMaterialInfo>();
            MMI_Add(index, mmInfo);
            mmInfo.mm_init = this_mmInit;
            mmInfo.SetData(list_data[index], index);
        });

        // The selection is read through the popup's mm_init reference; when it is empty, the
        // detail area is cleared through the "empty" case.
        if (GameManager.making_popup.mm_init.now_mMaterialNum == 0 && GameManager.making_popup.mm_init.now_mMaterialStr == string.Empty)
        {
            MakingPossible(0, "empty");
        }
        
        // The scroll position is reset only on a reopening; the flag is then cleared so later
        // rebuilds keep the user's scroll position.
        if (_onEn)
        {
            ud_panel2.ResetPosition();
        }
        _onEn = false;
    }

        #region Making Possible
    /// <summary>
    /// +버튼 누르면 제작가능한 leve;표시.
    /// </summary>
    /// <param name="selNum"></param>
    /// <param name="type"></param>
    public void MakingPossible(int selNum, string type)
    {
        NGUITools.SetActive(InAppExpendItemBtnParent, false);

        switch (type)
        {
            case "empty":
                for (int i = 0; i < MakingPossibleIcon.Length; i++)
                {
                    MakingPossibleIcon[i].spriteName = "No";
                }
                sprite_SelectIcon.spriteName = "No";
                label_SelectName.text = string.Empty;
                label_text1.text = string.Empty;
                label_text2.text = string.Empty;
                break;
            case "item":
                possibleInt.Clear();
                // The list from GameDatabase fills icons in order, and any icon past its end gets
                // "No". Example: with 4 icons and a list of {2, 5}, icons 0 and 1 take the first
                // entry of the "mkSpr_2" and "mkSpr_5" tables, and icons 2 and 3 are blank.
                possibleInt = GameDatabase.GetInstance().MakingPossible(selNum, "item");
                for (int i = 0; i < MakingPossibleIcon.Length; i++)
                {
                    if (i < possibleInt.Count)
                    {
                        var num = possibleInt[i];
                        GameManager.StringBuilderRemove();
                        string spr = GameManager.sb.Append("mkSpr_").Append(num).ToString();
                        MakingPossibleIcon[i].spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(spr)[0];
                    }
                    else
                    {
                        MakingPossibleIcon[i].spriteName = "No";
                    }
                }

                // 보스잡는 재료인가
                var bossAraayData = ItemDrop.getInstance().ItemTypeBoss(selNum);
                // With no boss data, the drop text is shown as is; otherwise element 1 of the boss
                // data gives a drop level, which is inserted into the same text.
                if(bossAraayData == null)
                {
                    label_text1.text = GameManager.gm.making_InDt.MakingItemDropType(selNum, "item").Replace(@"\n", "\n");
                }
                else
                {
                    string plus_txt = GameManager.gm.making_InDt.MakingItemDropType(selNum, "item").Replace(@"\n", "\n");
                    int dropLevel = ItemDrop.getInstance().BossKillItemDropLevel((int)bossAraayData[1], selNum);
                    string[] temp_string = { dropLevel.ToString() };
                    label_text1.text = GameDatabase.GetInstance().StringChangeInput(plus_txt, temp_string);
                }

                label_text2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[108];
                break;
            case "design":
                // Designs show one icon only, from the mkSpr table for selNum − 1; for example,
                // selNum 3 reads "mkSpr_2".
                for (int i = 0; i < MakingPossibleIcon.Length; i++)
                {
                    if (i == 0)
                    {
                        GameManager.StringBuilderRemove();
                        string spr = GameManager.sb.Append("mkSpr_").Append((selNum - 1)).ToString();
                        MakingPossibleIcon[i].spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(spr)[0];
                    }
                    else
                    {
                        MakingPossibleIcon[i].spriteName = "No";
                    }
                }
                label_text1.text = GameManager.gm.making_InDt.MakingItemDropType(selNum, "design").Replace(@"\n", "\n");
                label_text2.text = string.Empty;
                break;
            case "dayDg_Item":
                GameManager.StringBuilderRemove();
                // The day-dungeon text is taken by selNum from the "holl_add_item_info" table, and
                // all level icons are blanked.
                label_text1.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("holl_add_item_info")[selNum].Replace(@"\n", "\n");
                label_text2.text = string.Empty;
                for (int ai = 0; ai < MakingPossibleIcon.Length; ai++)
                {
                    MakingPossibleIcon[ai].spriteName = "No";
                }
                break;
        }
    }
    #endregion
}
