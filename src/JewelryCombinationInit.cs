/*
 * Runs the jewel combination panel. It fills a scrolling list from
 * NewJewelryDataBase.JewelryTenCountList and shows the jewel picked by SelectIdx, SelectLv and
 * SelectCnt: its current and next-level text, the success and failure outcome icons, and prices in
 * diamonds and in two other currencies. Each combine button is enabled only when the user's stored
 * amounts cover its price. JewelryCombination receives a combination result, fills the result
 * popup, keeps or clears the selection depending on how many of that jewel remain, and then
 * rebuilds the list. The list is rebuilt on every enable except the first.
 */
using UnityEngine;
using Boomlagoon.JSON;
using System.Collections.Generic;
using System.Linq;
using System;

public class JewelryCombinationInit : MonoBehaviour {


    /// <summary>
    /// 보석 이니셜 스크립트
    /// </summary>
    private void Awake()
    {
       
    }

    /// <summary>
    /// On the first enable this only resets nodata, clears the three name labels and sets first and
    /// inOutState. Every later enable rebuilds the list and panel through JewelryInfoInit.
    /// </summary>
    private void OnEnable()
    {
        if (first)
        {
            JewelryInfoInit();
        }
        else
        {
            nodata[0] = -1;
            nodata[1] = -1;
            nodata[2] = -1;

            jrySel_name.text = string.Empty;
            jrySucc_name.text = string.Empty;
            jryFail_name.text = string.Empty;
            first = true;
            inOutState = true;
        }
    }

    
    //합성 팝업 글씨 표시
    public void HighLabel()
    {
        // A tenCnt of 0 clears the outcome name labels and shows etc_string entry 116. A value of
        // 1 or more shows entry 115. A negative value leaves the label unchanged.
        if (tenCnt == 0)
        {
            jrySel_name.text = string.Empty;
            jrySucc_name.text = string.Empty;
            jryFail_name.text = string.Empty;
            lab_high_txt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[116];          
        }
        else if (tenCnt >= 1)
        {
            lab_high_txt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[115];
        }
    }

    /// <summary>
    /// 보석 정보 리스트
    /// </summary>
    private void JewelryInfoInit()
    {
        // The delegate captures temp_ten_list, so every row built by this Init reads the same
        // snapshot.
        JSONArray temp_ten_list = NewJewelryDataBase.JewelryTenCountList();

        int invenLv = NetworkManager.Instance.jry_invenLv;

        // The list always has invenLv * 7 rows, so invenLv 3 gives 21 slots. Rows whose index is
        // past the data length get SetData(null) and render as empty slots.
        ud_panel2.Init(invenLv * 7, delegate(UIListItem item, int index)
        {
            JewelryCombinationInfo itemData = item.Target.GetComponent<JewelryCombinationInfo>();

            if (temp_ten_list.Length > index)
            {
                itemData.SetData(temp_ten_list[index].Obj, index);
            }
            else
            {
                itemData.SetData(null, index);
            }
        });

        HighLabel();

        SelectJewelryInfo();

        // Unity's Invoke finds the method by its name string and calls it 0.05 seconds later, so
        // renaming UpdateCurrent breaks this call silently.
        Invoke("UpdateCurrent", 0.05f);
    }

    private void UpdateCurrent()
    {
        ud_panel2.UpdateCurrentPosition();
    }

    /// <summary>
    /// 보석 조합창 선택 시 보여주는
    /// </summary>
    public void SelectJewelryInfo()
    {
        // Text tables are indexed by level minus one for the current level and by SelectLv for the
        // next level, so SelectLv must be at least 1. For example, with SelectIdx 2 and SelectLv 3
        // the table is "jewelry_2", the current text is entry 2 and the next text is entry 3. The
        // icon sprites are "jewelry_2_2" and, for success, "jewelry_2_3".
        if (SelectIdx != -1)
        {
            // Every string built on the shared GameManager.sb is preceded by StringBuilderRemove;
            // keep that pairing for any new string.
            GameManager.StringBuilderRemove();
            string dataName = GameManager.sb.Append("jewelry_").Append(SelectIdx).ToString();

            string jTxt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(dataName)[SelectLv - 1];

            GameManager.StringBuilderRemove();
            string temp_nn = GameManager.sb.Append("Lv").Append(SelectLv).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jry_idx_name")[SelectIdx]).ToString();
            jry_level_name.text = temp_nn;

            GameManager.StringBuilderRemove();
            string jry_spriteName = GameManager.sb.Append(dataName).Append("_").Append(SelectLv-1).ToString();
            jrySel_icon.spriteName = jry_spriteName;
            jrySel_icon.MakePixelPerfect();

            // The userData0 value at key 44 is the amount compared with the diamond price. That
            // price comes from jDia_combiPriceStr at index SelectLv - 1.
            int dia = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));

            int jDia = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jDia_combiPriceStr")[SelectLv-1]);

            GameManager.StringBuilderRemove();
            lab_jBmCount_dia.text = GameManager.sb.Append("x").Append(jDia).ToString();

            // Equal amounts count as affordable. Tag JewelryComniNotic makes the button act, while
            // None leaves it inert.
            if (jDia <= dia)
            {
                spr_jBm_bg_dia.spriteName = "main3_07";
                jBm_CombinationStart.jb_tag = JewelryButtonTag.JewelryComniNotic;
            }
            else
            {
                spr_jBm_bg_dia.spriteName = "main-copy_61";
                jBm_CombinationStart.jb_tag = JewelryButtonTag.None;
            }

            spr_jBm_dia.spriteName = "diamond";
            spr_jBm_p.spriteName = "mail_reward_p";
            spr_jBm_s.spriteName = "mail_reward_s";

            // The userData0 values at keys 3 and 4 are checked against the P and S prices, and
            // both must be covered for the second button to be enabled.
            int jP = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
            int jS = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));

            int jP_price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jP_combiPriceStr")[SelectLv-1]);
            int jS_price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jS_combiPriceStr")[SelectLv - 1]);

            GameManager.StringBuilderRemove();
            lab_jBmCount_p.text = GameManager.sb.Append("x").Append(jP_price).ToString();
            GameManager.StringBuilderRemove();
            lab_jBmCount_s.text = GameManager.sb.Append("x").Append(jS_price).ToString();

            if (jP_price <= jP && jS_price <= jS)
            {
                spr_jBm_bg_ps.spriteName = "main-copy_60";
                jBm_CombinationStart_ps.jb_tag = JewelryButtonTag.JewelryComniNotic;
            }
            else
            {
                spr_jBm_bg_ps.spriteName = "main-copy_61";
                jBm_CombinationStart_ps.jb_tag = JewelryButtonTag.None;
            }

            GameManager.StringBuilderRemove();
            jrySel_count.text = GameManager.sb.Append("x").Append(SelectCnt).ToString();

            GameManager.StringBuilderRemove();
            // The failure count shows SelectCnt minus 10, so a SelectCnt of 14 displays "x4".
            jryFail_count.text = GameManager.sb.Append("x").Append(SelectCnt - 10).ToString();

            jrySucc_count.text = "+1";

            NGUITools.SetActive(obj_combi_root, true);

            GameManager.StringBuilderRemove();
            string new_SPR = GameManager.sb.Append(dataName).Append("_").Append(SelectLv).ToString();
            jrySucc_icon.spriteName = new_SPR;

            GameManager.StringBuilderRemove();
            string fail_SPR = GameManager.sb.Append(dataName).Append("_").Append(SelectLv - 1).ToString();
            jryFail_icon.spriteName = fail_SPR;

            string newTxt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(dataName)[SelectLv];

            jrySucc_name.text = newTxt;
            jryFail_name.text = jTxt;
            jrySel_name.text = jTxt;


            GameManager.StringBuilderRemove();
            string jry_idx = GameManager.sb.Append("jewelry_").Append(SelectIdx).ToString();
            string jry_next_ability = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(jry_idx)[SelectLv];

            // The literal "\n" sequences in etc_string entry 81 become real line breaks.
            // StringChangeInput then fills the template with the current text and the next-level
            // text.
            string temp_str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[81].Replace("\\n", "\n");

            string[] temp_d = new string[2];
            temp_d[0] = jTxt;
            temp_d[1] = jry_next_ability;

            string data = GameDatabase.GetInstance().StringChangeInput(temp_str, temp_d);

            jry_txt.text = data;
        }
        else if (SelectIdx == -1 || SelectLv == -1)
        { 
            NoSelect();
        }
    }

    /// <summary>
    /// Runs when SelectIdx is -1. It hides the combination area, sets both buttons to None with the
    /// disabled background, blanks the icons and labels, and shows "??" for all three prices.
    /// </summary>
    private void NoSelect()
    {

        NGUITools.SetActive(obj_combi_root, false);
        jBm_CombinationStart.jb_tag = JewelryButtonTag.None;

        spr_jBm_bg_dia.spriteName = "main-copy_61";
        jry_level_name.text = string.Empty;
        jry_txt.text = string.Empty;
        jrySel_icon.spriteName = "No";
        jrySel_count.text = string.Empty;
        jrySucc_icon.spriteName = "No";
        jrySucc_count.text = string.Empty;
        jryFail_icon.spriteName = "No";
        jryFail_count.text = string.Empty;
        lab_jBmCount_dia.text = "??";

        jrySel_name.text = string.Empty;
        jrySucc_name.text = string.Empty;
        jryFail_name.text = string.Empty;


        spr_jBm_dia.spriteName = "diamond";

        jBm_CombinationStart_ps.jb_tag = JewelryButtonTag.None;
        spr_jBm_bg_ps.spriteName = "main-copy_61";

        spr_jBm_p.spriteName = "mail_reward_p";

        lab_jBmCount_p.text = "??";

        spr_jBm_s.spriteName = "mail_reward_s";

        lab_jBmCount_s.text = "??";
    }

    /// <summary>
    /// 보석 합성 결과
    /// </summary>
    /// <param name="_bResult">합성 성공/실패</param>
    /// <param name="s_idx">보석 idx</param>
    /// <param name="s_level">보석 Level</param>
    /// <param name="mcount">감소된 보석 카운트</param>
    /// <param name="pcount">추가된 보석 카운트</param>
    public void JewelryCombination(bool _bResult, int s_idx, int s_level, int mcount, int pcount)
    {
        // eff_expl is shown for both outcomes. Success adds eff_bg, the next-level sprite
        // "jewelry_<idx>_<level>" and "+pcount". Failure uses "gray_jewelry_<level-1>", "-mcount",
        // and etc_string entry 88 filled with mcount.
        NGUITools.SetActive(eff_expl, true);
        if (_bResult)
        {
            NGUITools.SetActive(eff_bg, true);
            spr_jry_titlebg.spriteName ="POP-up-copy_03";
            lab_jry_combi_title.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[87];
            lab_jry_combi_title.color = new Color(1f, 1f, 1f);
            GameManager.StringBuilderRemove();
            spr_jry_result.spriteName = GameManager.sb.Append("jewelry_").Append(s_idx).Append("_").Append(s_level).ToString();
            lab_jry_combi_text1.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[89].Replace("\\n", "\n");
            GameManager.StringBuilderRemove();
            lab_jry_combi_text2.text = GameManager.sb.Append("+").Append(pcount).ToString();
        }
        else
        {
            NGUITools.SetActive(eff_bg, false);
            spr_jry_titlebg.spriteName = "POP-up-copy_04";
            lab_jry_combi_title.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[86];
            lab_jry_combi_title.color = new Color(0.5f,0.5f,0.5f);

            string temp_str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[88].Replace("\\n", "\n");

            string[] temp_data = new string[1];
            temp_data[0] = mcount.ToString();
            string data = GameDatabase.GetInstance().StringChangeInput(temp_str, temp_data);

            lab_jry_combi_text1.text = data;

            GameManager.StringBuilderRemove();
            spr_jry_result.spriteName = GameManager.sb.Append("gray_jewelry_").Append((s_level - 1)).ToString();

            GameManager.StringBuilderRemove();
            lab_jry_combi_text2.text = GameManager.sb.Append("-").Append(mcount).ToString();
        }
        
        // The close button stays hidden while the popup opens and the list is rebuilt, and comes
        // back at the end of this method.
        NGUITools.SetActive(obj_CloseButton, false);
        
        // The remaining count is read from the database after the result, not from SelectCnt.
        // Below 10, the selection is cleared to -1 so the rebuild goes to NoSelect. Otherwise
        // SelectCnt drops by mcount, so 25 with mcount 10 becomes 15.
        int jryCount= NewJewelryDataBase.GetCount(s_idx, s_level);

        if (jryCount < 10)
        {
            SelectIdx = -1;
            SelectLv = -1;
            SelectCnt = -1;
        }
        else
        {
            SelectCnt = SelectCnt - mcount;
        }

        GameManager.gm.POPUP_OPEN(JryCombi_Result);

        // Rebuilding here refreshes both the list and the panel against the updated selection.
        JewelryInfoInit();

        NGUITools.SetActive(obj_CloseButton, true);
    }


    #region Inspector List
    /// <summary>
    /// The draggable list, sized to invenLv * 7 rows by JewelryInfoInit.
    /// </summary>
    [SerializeField]
    private UIDraggablePanel2 ud_panel2;                                //조합 리스트

    /// <summary>
    /// The diamond combine button; its jb_tag switches between JewelryComniNotic and None.
    /// </summary>
    public JewelryButtonMng jBm_CombinationStart;
    public UISprite spr_jBm_bg_dia;

    [SerializeField]
    private UISprite spr_jBm_dia;                                       //조합버튼 다이아 
    
    [SerializeField]
    private UILabel lab_jBmCount_dia;                                   //조합버튼 다이아 갯수

    /// <summary>
    /// The combine button paid with the P and S currencies; it is enabled only when both prices are
    /// covered.
    /// </summary>
    public JewelryButtonMng jBm_CombinationStart_ps;                          
    public UISprite spr_jBm_bg_ps;
    public UILabel lab_jBm_bg_ps;

    [SerializeField]
    private UISprite spr_jBm_p;                                       //조합버튼 P

    [SerializeField]
    private UILabel lab_jBmCount_p;                                   //조합버튼 P 조합개수

    [SerializeField]
    private UISprite spr_jBm_s;                                       //조합버튼 S

    [SerializeField]
    private UILabel lab_jBmCount_s;                                   //조합버튼 S 조합개수

    public UISprite now_sel_jry;                                      //선택된 보석 

    [SerializeField]
    private UILabel jry_level_name;                                     
    [SerializeField]
    private UILabel jry_txt;
    [SerializeField]
    private GameObject obj_combi_root;

    [SerializeField]
    private UISprite jrySel_icon;
    [SerializeField]
    private UILabel jrySel_count;
    [SerializeField]
    private UILabel jrySel_name;

    [SerializeField]
    private UISprite jrySucc_icon;
    [SerializeField]
    private UILabel jrySucc_count;
    [SerializeField]
    private UILabel jrySucc_name;

    [SerializeField]
    private UISprite jryFail_icon;
    [SerializeField]
    private UILabel jryFail_count;
    [SerializeField]
    private UILabel jryFail_name;

    [SerializeField]
    private GameObject JryCombi_Result;

    [SerializeField]
    private GameObject eff_combi_jry_root;

    [SerializeField]
    private GameObject eff_expl;

    [SerializeField]
    private GameObject eff_bg;

    [SerializeField]
    private GameObject obj_CloseButton;

    [SerializeField]
    private UILabel lab_jry_combi_title;

    [SerializeField]
    private UILabel lab_jry_combi_text1;

    [SerializeField]
    private UILabel lab_jry_combi_text2;

    [SerializeField]
    private UISprite spr_jry_result;

    [SerializeField]
    private UISprite spr_jry_titlebg;

    [SerializeField]
    private UISprite spr_high_bg;

    [SerializeField]
    private UILabel lab_high_txt;

    public JewelryCombinationInfo Combi_Jry_InfoPref;

    #endregion

    #region Public List
    /// <summary>
    /// SelectIdx, SelectLv and SelectCnt are -1 after a combination leaves fewer than 10 of the
    /// jewel. A SelectIdx of -1 sends SelectJewelryInfo to NoSelect.
    /// </summary>
    public int SelectIdx = 0;
    public int SelectLv = 0;
    public int SelectCnt = 0;

    public int CombiCount = 0;
    #endregion

    #region Private List

    private Dictionary<int, int[]> jryObjInfo = new Dictionary<int, int[]>();
    /// <summary>
    /// Reset to -1 in each slot on the first enable.
    /// </summary>
    private int[] nodata = new int[3];

    public bool inOutState = false;
    /// <summary>
    /// Stays false until the first OnEnable; after that, every enable rebuilds the list.
    /// </summary>
    private bool first = false;

    /// <summary>
    /// Selects which etc_string line HighLabel shows.
    /// </summary>
    private int tenCnt = 0;
    #endregion
}
