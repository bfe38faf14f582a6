/*
 * Owns the grid of selection cells and the detail panel the cells fill. Awake creates one
 * ms_prefab instance for each child of slot_bg_pnt and blanks the panel. Start registers the
 * instances, hands each its ms_init, lays them out seven per row and then fills them through
 * MakingListStart. Init then lets later OnEnable calls rebuild the list. now_mSelectNum (1-based,
 * 0 for none) is written by the cells and read back here and by the slot-change popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class MakingSelectInit : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel2 ud_panel2;
   
    public MakingSlotMaxChange MSM_Change;

    public int now_mSelectNum;

    [SerializeField]
    private Transform slot_bg_pnt;
    [SerializeField]
    private GameObject ms_prefab;

    private bool Init;

    [SerializeField]
    private Dictionary<int, MakingSelectInfo> making_sel_info = new Dictionary<int, MakingSelectInfo>();

    /// <summary>
    /// Grid coordinates 60 units apart: seven columns and seven rows, room for 49 cells.
    /// </summary>
    private float[] xx = new float[7] { -180, -120, -60, 0, 60, 120, 180 };
    private float[] yy = new float[7] { 80, 20, -40, -100, -160, -220, -280 };

    [SerializeField]
    private List<GameObject> ms_obj = new List<GameObject>();

    public UISprite sprite_NowIconLine;

    public UISprite sprite_SelectIcon;
    public UILabel label_SelectName;
    public UILabel label_SelectInfo;

    [SerializeField]
    private ButtonMng btn_Release;
    [SerializeField]
    private UISprite[] spr_Release;
    [SerializeField]
    private ButtonMng btn_Select;
    [SerializeField]
    private UISprite[] spr_Select;

    public UISprite sprite_oora_boxline;

    public GameObject oora_SlotChangePopUp;

    [SerializeField]
    private UILabel text_release;
    [SerializeField]
    private UILabel text_select;

    /// <summary>
    /// Values to show in order: 0–4 for basic records with a nonzero count, a_idx+4 for special
    /// auroras.
    /// </summary>
    private List<int> mking_sel_Cnt = new List<int>();

    /// <summary>
    /// 입력값에 따라서 버튼 다르게 지정해주던고 
    /// str_release는 0이되는 순간 셀렉하는 버튼이 활성화되지 않도록 하기 위해넣음
    /// </summary>
    /// <param name="IDXd"></param>
    /// <param name="str_release"></param>
    public void ReleaseOrSelectButton(int IDXd, string str_release = "null")
    {
        // After the loop, releaseOn is true only if IDXd is among the first MaxOoraSelect entries.
        // SelectOn is true only if it is absent and at least one entry was checked. With
        // OoraSelect {3,0}, IDXd 3 enables release and IDXd 5 enables select.
        int[] num = GameManager.gm.making_InDt.OoraSelect();
        bool releaseOn = false;
        bool SelectOn = false;
        for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; ++i)
        {
            if (num[i] == IDXd)
            {
                releaseOn = true;
                SelectOn = false;
                break;
            }
            else
            {
                releaseOn = false;
                SelectOn = true;
            }
        }

        // IDXd 0 never enables release, even when an empty slot holds 0; because SelectOn is then
        // false, both buttons turn gray.
        if (releaseOn && IDXd != 0)
        {
            btn_Release.bt = ButtonTag.Oora_Release;
            for (int i = 0; i < spr_Release.Length; ++i)
            {
                spr_Release[i].color = Color.white;
            }
            text_release.color = Color.white;
        }
        else
        {
            btn_Release.bt = ButtonTag.None;
            for (int i = 0; i < spr_Release.Length; ++i)
            {
                spr_Release[i].color = Color.gray;
            }
            text_release.color = Color.gray;
        }

        // Only the literal "release" blocks the select button; the default "null" does not.
        if (SelectOn && str_release != "release")
        {
            btn_Select.bt = ButtonTag.Oora_Select;
            for (int i = 0; i < spr_Select.Length; ++i)
            {
                spr_Select[i].color = Color.white;
            }
            text_select.color = Color.white;
        }
        else
        {
            btn_Select.bt = ButtonTag.None;
            for (int i = 0; i < spr_Select.Length; ++i)
            {
                spr_Select[i].color = Color.gray;
            }
            text_select.color = Color.gray;
        }
    }

    private void Awake()
    {
        now_mSelectNum = 0;

        label_SelectName.text = string.Empty;
        label_SelectInfo.text = string.Empty;
        sprite_SelectIcon.spriteName = "No";
        sprite_oora_boxline.spriteName = "No";

        // GetComponentsInChildren includes slot_bg_pnt itself and, by default, skips inactive
        // children; subtracting 1 leaves the number of active child slots.
        int slotCnt = slot_bg_pnt.GetComponentsInChildren<Transform>().Length - 1;
        for (int i = 0; i < slotCnt; ++i)
        {
            GameObject MSObj = Instantiate(ms_prefab);
            // The instance is parented first, then its local position and scale are reset, so it
            // starts at the parent's origin; Start places it later.
            MSObj.transform.parent = gameObject.transform;
            MSObj.transform.localPosition = Vector3.zero;
            MSObj.transform.localScale = Vector3.one;
            ms_obj.Add(MSObj);
        }
    }

    private void OnEnable()
    {
        // The first OnEnable comes before Start, when making_sel_info is still empty; Init skips
        // that call and Start does the first fill.
        if (Init)
        {
            MakingListStart();
        }
    }

    private void Start()
    {
        int cnt = 0;
        int x = 0;
        int y = 0;
        for (int i = 0; i < ms_obj.Count; ++i)
        {
            making_sel_info.Add(i, ms_obj[i].GetComponent<MakingSelectInfo>());
            making_sel_info[i].ms_init = this;

            // Column advances per cell and wraps after 7; for example, i=8 lands at x index 1, y
            // index 1, position (-120, 20).
            ms_obj[i].transform.localPosition = new Vector3(xx[x], yy[y], 0);
            ++x;
            ++cnt;
            if (x == 7)
            {
                x = 0;
                ++y;
            }
        }
        
        MakingListStart();

        Init = true;
    }

    public void MakingListStart()
    {
      
        //오라가 있는 건 리스트에 추가해 넣어준다.
        mking_sel_Cnt.Clear();

        // Only the five basic records are checked here; special auroras are added below without
        // any count check.
        for (int i = 0; i < 5; ++i)
        {
            //마킹 데이터를 스트링으로 가져오기
            string making_load = GameDatabase.GetInstance().LoadMakingDicData(i);
            string[] making_select = GameDatabase.GetInstance().MakingStringChangeArray(making_load);
            //개수가 1이상이면 리스트에추가
            int mkCnt = int.Parse(making_select[0]);
            if (mkCnt != 0)
            {
                mking_sel_Cnt.Add(i);
            }
        }

        for (int i = 0; i < SpecialAurora.json_special_aurora.Length; ++i)
        {
            int auroIdx = int.Parse(SpecialAurora.json_special_aurora[i].Obj["a_idx"].Str);
            // Adding 4 keeps special values apart from basic ones, since SetData treats values
            // below 5 as "old"; a_idx 1 becomes 5.
            mking_sel_Cnt.Add(auroIdx + 4);
           
        }

        //리스트에있는 데이터 정렬해보기
        int nowCount = 0;
        int cnt = slot_bg_pnt.GetComponentsInChildren<Transform>().Length - 1;
        // Cells take list values in order, and cells past the list's end are blanked; list values
        // beyond the number of cells are not shown.
        for (int i = 0; i < cnt; ++i)
        {
            //리스트에 있으면 데이터셋을 함
            if (i < mking_sel_Cnt.Count)
            {
                making_sel_info[i].SetData(mking_sel_Cnt[i], mking_sel_Cnt[i] < 5 ? "old" : "special");
                nowCount += 1;
            }
            else
            {
                making_sel_info[i].NoData();
            }

        }

        // An existing selection survives a refresh; only with no selection is the detail panel
        // cleared.
        if (now_mSelectNum == 0)
        {
            now_mSelectNum = 0;
        label_SelectName.text = string.Empty;
        label_SelectInfo.text = string.Empty;
        sprite_SelectIcon.spriteName = "No";
        sprite_oora_boxline.spriteName = "No";
        }

        // With no selection, both buttons lose their tags and their sprites turn gray.
        if (now_mSelectNum == 0)
        {
            btn_Release.bt = ButtonTag.None;
            btn_Select.bt = ButtonTag.None;
            for (int i = 0; i < spr_Release.Length; ++i)
            {
                spr_Release[i].color = Color.gray;
            }
            for (int i = 0; i < spr_Select.Length; ++i)
            {
                spr_Select[i].color = Color.gray;
            }
        }
    }

    /// <summary>
    /// Opens the slot-change popup; MakingSlotMaxChange reads now_mSelectNum when it is enabled.
    /// </summary>
    public void OoraMaxSlotChange()
    {
        GameManager.gm.POPUP_OPEN(oora_SlotChangePopUp);
    }

   

}
