/*
 * Runs the jewel inventory panel. Every enable after the first runs the tutorial check, rebuilds a
 * list of invenLv * 7 slots from NewJewelryDataBase.JewelryInitList, and shows the selected
 * jewel's details. It also shows the lock object only for the next inventory level, with its
 * price. SelectIdx and SelectLv choose the jewel to detail. The select button is enabled only when
 * the database holds more than zero of that jewel.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// 보석 정보 스크립트 
/// </summary>
public class JewelryInit : MonoBehaviour {


    /// <summary>
    /// 보석 이니셜 스크립트
    /// </summary>
    private void Awake()
    {
        nodata[0] = -1;
        nodata[1] = -1;
        nodata[2] = -1;
    }

    /// <summary>
    /// 보석 정보 리스트에 보석 정보를 입혀준다
    /// </summary>
    private void JewelryListInit()
    {
        // TutoCheck runs before the list is fetched, so any jewels it adds already appear in this
        // rebuild.
        TutoCheck();

        JSONArray jTemp_okList = NewJewelryDataBase.JewelryInitList();

        int invenLv = NetworkManager.Instance.jry_invenLv;

        ud_panel2.Init(invenLv*7, delegate(UIListItem item, int index)
        {
            JewelryInfo itemData = item.Target.GetComponent<JewelryInfo>();

            if (jTemp_okList.Length > index)
            {
                itemData.SetData(jTemp_okList[index].Obj, index);
            }
            else
            {
                itemData.SetData(null, index);
            }
        });

        SelectJewelryInfo();

        InventoryLockCheck();
        // Invoke finds UpdateCurrent by name and calls it after 0.05 seconds.
        Invoke("UpdateCurrent", 0.05f);
    }

    private void UpdateCurrent()
    {
        ud_panel2.UpdateCurrentPosition();
    }

    /// <summary>
    /// 인벤토리 체크하여 해금 해준다
    /// </summary>
    private void InventoryLockCheck()
    {
        int inventoryLv = NetworkManager.Instance.jry_invenLv;
        
        // Only the entry whose index equals the inventory level is activated. With invenLv 2,
        // InventoryLockList[2] shows its price and every other entry is hidden. If the level is at
        // or past the array length, all entries are hidden. The price is entry invenLv of
        // inven_expend, passed through GameDatabase.DecodeString before parsing.
        for (int i = 0; i < InventoryLockList.Length; i++)
        {
            if (i == inventoryLv)
            {
                NGUITools.SetActive(InventoryLockList[i], true);
                int dia = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
                int init_price= int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("inven_expend")[inventoryLv]));
                GameManager.StringBuilderRemove();
                InventoryLockExpendPrice[i].text = GameManager.sb.Append("x").Append(init_price).ToString();
            }
            else
            {
                NGUITools.SetActive(InventoryLockList[i], false);
            }
            
        }
    }

    private void OnEnable()
    {
        
        //제조기 최초 진입시는 새로고침을 하지 않는다
        if (first)
        {
            JewelryListRefresh();   
        }
        else
        {
            // The first enable only sets first and inOutState, so the list is built on later
            // enables.
            first = true;
            inOutState = true;
        }
    }

    /// <summary>
    /// 보석 리스트 새로고침
    /// </summary>
    public void JewelryListRefresh()
    {
        JewelryListInit();
    }


    /// <summary>
    /// 보석 세팅판에서 선택된 보석의 정보를 보여준다
    /// </summary>
  
    public void SelectJewelryInfo()
    {
        
        int jryCount = NewJewelryDataBase.GetCount(SelectIdx, SelectLv);  //선택된 보석의 갯수

        // A count of zero blanks the detail labels and icon, gives the button the None tag and the
        // gray background, and greys its label.
        if (jryCount > 0)
        {
            string txt_nn = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jry_idx_name")[SelectIdx];
            GameManager.StringBuilderRemove();
            string temp_nn = GameManager.sb.Append("Lv").Append(SelectLv).Append(txt_nn).ToString();
            jry_level_name.text = temp_nn;

            GameManager.StringBuilderRemove();
            string jname = GameManager.sb.Append("jewelry_ability_").Append(SelectIdx).ToString();
            
            // The ability value comes from "jewelry_ability_<idx>" at index level - 1. It is
            // inserted with the "Lv<level><name>" title into entry idx of
            // jewelry_ability_info_text.
            int ability = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(jname)[SelectLv - 1]);

            string temp_str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jewelry_ability_info_text")[SelectIdx].Replace("\\n", "\n");

            string[] temp_d = new string[2];
            temp_d[0] = temp_nn;
            temp_d[1] = ability.ToString();
            string data = GameDatabase.GetInstance().StringChangeInput(temp_str, temp_d);
            jry_txt.text = data;

            GameManager.StringBuilderRemove();
            string jry_spriteName = GameManager.sb.Append("jewelry_").Append(SelectIdx).Append("_").Append((SelectLv - 1)).ToString();
            jry_icon.spriteName = jry_spriteName;
            jry_icon.MakePixelPerfect();

            jBm.jb_tag = JewelryButtonTag.JewelrySelect;
            spr_jBm.spriteName = "main3_07";
            lab_jBm.color = new Color(1,1,1);
        }
        else
        {
            jBm.jb_tag = JewelryButtonTag.None;
            spr_jBm.spriteName = "main-copy_61";
            lab_jBm.color = new Color(0.5f, 0.5f, 0.5f);
            jry_level_name.text = string.Empty;
            jry_txt.text = string.Empty;
            jry_icon.spriteName = "No";
        }
    }

    private void TutoCheck()
    {

        JSONObject ss_slot = NewJewelryDataBase.NowSwordSlotInfo(1);
        int ss_slot1 = int.Parse(ss_slot["ss_slot1"].Str);
        
        //보석 인벤에 보석이 없으면서 활성화된 슬롯의 보석이 기본 상태일때 (보석이 1개도 없는 경우 튜토리얼 실행)
        if (ss_slot1 == -1 )
        {
            // Adds one jewel at level 0 for each of indices 0 to 4, then opens the tutorial prefab
            // under swordUIBoxPopUpParent.
            for (int i = 0; i < 5; i++)
            {
                NewJewelryDataBase.JewelryAdd(i, 0,1);
            }

            tuto_inst = true;
            GameObject objPref = (GameObject)GameObject.Instantiate(GameDatabase.LoadResourcesPrefab("tutorial_first_in_jewelry"));
            objPref.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
            GameManager.PrefabCreatePRSDefalt(objPref);
            GameManager.gm.POPUP_OPEN(objPref);
        }
    }

    #region Inspector List

    [SerializeField]
    private UIDraggablePanel2 ud_panel2;                    //보석 리스트

    [SerializeField]
    private UILabel jry_level_name;                         //선택창 보석 이름

    [SerializeField]
    private UILabel jry_txt;                                //선택창 보석 텍스트

    [SerializeField]
    private UISprite jry_icon;                              //선택창 보석 아이콘

    public JewelryButtonMng jBm;
    public UISprite spr_jBm;
    public UILabel lab_jBm;
    public UISprite now_sel_jry;                            //선택된 보석 
    [SerializeField]
    private GameObject[] InventoryLockList;
    [SerializeField]
    private UILabel[] InventoryLockExpendPrice;
    public GameObject Eff_InvenExpend_root;
    public GameObject Eff_InvenExpend;
    #endregion
    #region Public List

    /// <summary>
    /// Set true on the first enable.
    /// </summary>
    public bool inOutState = false;
    public int SelectIdx = 0;
    public int SelectLv=0;
    public int SelectCnt=0;
    #endregion

    #region Private List

    /// <summary>
    /// Stays false until the first OnEnable.
    /// </summary>
    private bool first = false;
    private Dictionary<int,int[]> jryObjInfo = new Dictionary<int,int[]>();
    private int[] nodata = new int[3];

    private bool tuto_inst = false;
    #endregion
}
