/*
 * Tracks which aura sits in each equip slot, fires the equipped auras during combat, and keeps the
 * crafting records behind them in step with local storage and the server. Awake builds the
 * on-screen aura indicators from a prefab, and OnEnable reloads the slot choices from encrypted
 * prefs. The public OoraActive rolls the chance for the basic aura in slot 0 and the special aura
 * in slot 1. A special activation runs as a coroutine that gates SpecialAur_Ability1 to 3 through
 * spAuroraActive until its cooldown ends. The crafting half adjusts counts in userData13 and in
 * the per-aura making records, and MakingSuccessItemIn must run before MakingSuccessIn2, which
 * uses the record it saved.
 */
using Boomlagoon.JSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MakingInData : MonoBehaviour
{
    /// <summary>
    /// Which special aura is running. NONE is the only state in which OoraActive may start a new
    /// activation, and SpecialAur_Ability1 to 3 act only while their matching value is set.
    /// </summary>
    public SpecialAuroraActive spAuroraActive = SpecialAuroraActive.NONE;
    public GameObject[] oora_OnEffect;

    [SerializeField] private UISprite[] oora_slot_bg;
    [SerializeField] private UISprite[] oora_slot_icon;
    [SerializeField] private UISprite[] oora_slot_number;
    /// <summary>
    /// Filled in Awake with the special aura children in name order, so entry n-1 belongs to
    /// special index n, as SpecialAuroraWear and SpecialAuroraActiveOn use it. lab_special_aurora
    /// holds each child's ability label in the same order.
    /// </summary>
    public System.Collections.Generic.List<GameObject> obj_special_aurora = new System.Collections.Generic.List<GameObject>();
    public System.Collections.Generic.List<UILabel> lab_special_aurora = new System.Collections.Generic.List<UILabel>();

    /// <summary>
    /// Aura number equipped in each slot, mirrored in EncryptedPlayerPrefs under OoraSlotName. 0
    /// means empty, 1 to 5 are basic auras and 6 or more are special ones. OoraActive reads slot 0
    /// as the basic aura and slot 1 as the special one.
    /// </summary>
    [SerializeField] private int[] NowSlotOoraNum;
    /// <summary>
    /// Prefs keys OoraSlot0, OoraSlot1 and so on, built in OnEnable. OoraSelect and OoraSlotSelect
    /// need them to be set first.
    /// </summary>
    [SerializeField] private string[] OoraSlotName;

    private bool ooraWear;
    private bool frist;

    public OoraPercent op = new OoraPercent();


    /// <summary>
    /// Percentage of the damage used by SpecialAur_Ability1 and 2, and the 0-99 roll threshold that
    /// triggers a special aura. Both are loaded by SpecialAuroraWear.
    /// </summary>
    [SerializeField] private float special_active_value;
    [SerializeField] private float special_active_prc;
    [SerializeField] private bool basic_aur_active;
    [SerializeField] private bool special_active;

    /// <summary>
    /// Level and timings of the equipped special aura, overwritten by SpecialAuroraWear.
    /// special_loop_time is a countdown that OoraActive lowers by one per call. The action and next
    /// action times are the active wait and the cooldown wait, in seconds, of
    /// SpecialAuroraActiveOn.
    /// </summary>
    [SerializeField] private int special_lv = 1;
    [SerializeField] private float special_loop_time = 2f;
    [SerializeField] private float special_action_time = 4f;
    [SerializeField] private float special_next_action_time = 4f;

    /// <summary>
    /// dataArr_set holds the split record saved by MakingSuccessItemIn, and MakingSuccessIn2 reads
    /// its field 2.
    /// </summary>
    string[] dataArr_get;
    string[] dataArr_set;
    string data_get = string.Empty;
    string data_set = string.Empty;


    /// <summary>
    /// Key of the record last saved by MakingSuccessItemIn that is waiting for MakingSuccessIn2. -1
    /// means nothing is pending.
    /// </summary>
    int auradataSerkey = -1;

    [SerializeField]
    List<string> making_all_data = new List<string>();
    /// <summary>
    /// Loads the level, timings, damage percentage and trigger chance of a special aura, and puts
    /// its ability text on the matching label. Aura numbers below 6 are basic auras and are
    /// ignored, as is a special aura with no stored data.
    /// </summary>
    public void SpecialAuroraWear(int aIdx, bool b_change = false)
    {
        if (aIdx < 6)
            return;

        // Aura numbers are one-based while GetSpecialIdx is given the number minus one, so aura 7
        // is looked up as 6.
        int sp_a_idx = CsvRowAurora.GetSpecialIdx(aIdx - 1);
        JSONObject dt = SpecialAurora.GetSpecialAUrora(sp_a_idx);
        if(dt == null)
        {
            return;
        }

        // The row for the aura's stored level supplies every value copied below.
        var row = CsvRowAurora.GetRowLevelAurora(int.Parse(dt["a_idx"].Str), int.Parse(dt["a_level"].Str));

        // Special index n writes label n-1. Other indices change no label but still load their
        // values.
        switch (sp_a_idx)
        {
            case 1:
                lab_special_aurora[0].text = row.txt_ability_inStr;
                break;
            case 2:
                lab_special_aurora[1].text =row.txt_ability_inStr;
                break;
            case 3:
                lab_special_aurora[2].text = row.txt_ability_inStr;
                break;
            case 4:
                lab_special_aurora[3].text = row.txt_ability_inStr;
                break;
        }

        special_lv = int.Parse(dt["a_level"].Str);
        special_loop_time = row.active_loop_time;
        special_action_time = row.action_time;
        special_next_action_time = row.action_next_time;
        special_active_value = row.action_value;
        // The chance table is indexed by level minus one, so level 1 reads entry 0 and the level
        // must be at least 1.
        special_active_prc = CsvRowAurora.action_lv_prc[special_lv - 1];

        Debug.Log("special_active_prc:" + special_active_prc);
    }

    /// <summary>
    /// Sets up the aura indicator state before any OoraActive call. It creates empty lists, the
    /// layout slots and the percentage table, and finds the indicator objects in a freshly created
    /// AurasPropertyApply prefab.
    /// </summary>
    private void Awake()
    {
        op.oora_percent = new List<int>();
        op.oora_ppty_apply = new List<OoraPropertyApply>();
        op.oora_on = new List<OoraPropertyApply>();


        op.oora_on_position = new Vector3[5];
        op.oora_spr_depth = new int[5];

        // Active basic auras are stacked leftwards 20 units apart, and each later one is drawn at
        // a higher depth. OoraOnActive applies these by list position.
        op.oora_on_position[0] = new Vector3(0, 0, 0);
        op.oora_on_position[1] = new Vector3(-20, 0, 0);
        op.oora_on_position[2] = new Vector3(-40, 0, 0);
        op.oora_on_position[3] = new Vector3(-60, 0, 0);

        op.oora_spr_depth[0] = 1;
        op.oora_spr_depth[1] = 2;
        op.oora_spr_depth[2] = 3;
        op.oora_spr_depth[3] = 4;


        //Array include
        oora_OnEffect = new GameObject[GameDatabase.GetInstance().gInfoValue.MaxOoraProperty];
        // Only the first five values are used, one per basic aura: aura 1 gets 5 and aura 5 gets
        // 30.
        int[] oo_prc = new int[] { 5, 10, 15, 20, 30, 35, 40, 45 };
        for (int i = 0; i < 5; i++)
        {
            op.oora_percent.Add(oo_prc[i]);
        }
        
        

        // The prefab is parented under the VIEW_BG object, which must exist in the scene when
        // Awake runs.
        var p = GameObject.Find("VIEW_BG");
        var oora_ppty_obj = Instantiate(GameDatabase.LoadResourcesPrefab("AurasPropertyApply"));
        oora_ppty_obj.transform.parent = p.transform;
        GameManager.PrefabCreatePRSDefalt(oora_ppty_obj);

        var ar_trs = oora_ppty_obj.GetComponentsInChildren<Transform>();
        int idx = 0;
        // Each pass searches all children for the next name, which is [Poison]Oora_ plus the
        // counter. The counter advances only on a match, so names 0 to 4 become the basic aura
        // indicators and later numbers become the special ones. Every matched object starts
        // hidden.
        for(int k = 0; k < 5 + CsvRowAurora.GetAuroraSpecialCount(); k++)
        {
            for (int i = 0; i < ar_trs.Length; i++)
            {
                GameManager.StringBuilderRemove();
                if (ar_trs[i].name == GameManager.sb.Append("[Poison]Oora_").Append(idx).ToString())
                {
                    if(k < 5)
                    {
                        op.oora_ppty_apply.Add(ar_trs[i].GetComponent<OoraPropertyApply>());
                    }
                    else
                    {
                        obj_special_aurora.Add(ar_trs[i].gameObject);
                        var ar_lb = ar_trs[i].GetComponentsInChildren<UILabel>();
                        for(int kk = 0; kk < ar_lb.Length; kk++)
                        {
                            // Only the first label named Label_sp_ability under each special child
                            // is kept.
                            if(ar_lb[kk].name == "Label_sp_ability")
                            {
                                lab_special_aurora.Add(ar_lb[kk]);
                                break;
                            }
                        }
                    }

                    NGUITools.SetActive(ar_trs[i].gameObject, false);
                    idx++;
                    break;
                }
            }
        }

        // Both arrays are indexed by slot, with one entry for each selectable slot.
        NowSlotOoraNum = new int[GameDatabase.GetInstance().gInfoValue.MaxOoraSelect];
        OoraSlotName = new string[GameDatabase.GetInstance().gInfoValue.MaxOoraSelect];

    }

    // Use this for initialization
    void Start ()
    {
        GameDatabase.GetInstance().MakingCountRefresh();
    }

    /// <summary>
    /// Reloads every slot's aura from prefs each time the object is enabled. A special aura (above
    /// 5) whose special data no longer exists is cleared to 0 in memory and in prefs, so the slot
    /// does not point at missing data.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; i++)
        {
            GameManager.StringBuilderRemove();
            string sName = GameManager.sb.Append("OoraSlot").Append(i).ToString();
            OoraSlotName[i] = sName;
            NowSlotOoraNum[i] = EncryptedPlayerPrefs.GetInt(sName);

            if(NowSlotOoraNum[i] > 5)
            {
                int sp_a_idx = CsvRowAurora.GetSpecialIdx(NowSlotOoraNum[i] - 1);
                bool b_idx = SpecialAurora.GetSpecialAUrora(sp_a_idx) == null ? false : true;
                if (!b_idx)
                {
                    NowSlotOoraNum[i] = 0;
                    EncryptedPlayerPrefs.SetInt(sName, 0);
                }
            }
        }
    }
    /// <summary>
    /// Runs one combat step of the equipped auras, and each call is one tick of the special
    /// countdown.
    /// </summary>
    public void OoraActive()
    {
        int f_aur = NowSlotOoraNum[1];

        // The special aura only counts down when no popup is open and the current monster manager
        // reports enemy_num 20.
        if (f_aur >= 6 )
        {
            if (!GameManager.gm.nowPopup && GameManager.gm.now_MonsterObjMng != null && GameManager.gm.now_MonsterObjMng.enemy_num == 20)
            {
                special_loop_time--;
                // When the countdown drops below zero, a 0-99 roll below special_active_prc
                // triggers the aura, but only if none is already running. SpecialAuroraWear is
                // called whatever the roll, which reloads special_loop_time and restarts the
                // countdown. Example: a loop time of 2 reaches 1, 0 and then -1, so the third call
                // rolls.
                if (special_loop_time < 0)
                {
                    int rp = UnityEngine.Random.Range(0, 100);
                    if (rp < special_active_prc)
                    {
                        //special active
                        if (spAuroraActive == SpecialAuroraActive.NONE)
                        {
                            // Aura numbers 6 to 9 map to special indices 1 to 4, and higher
                            // numbers start nothing.
                            switch (f_aur)
                            {
                                case 6:
                                    StartCoroutine(SpecialAuroraActiveOn(1));
                                    break;
                                case 7:
                                    StartCoroutine(SpecialAuroraActiveOn(2));
                                    break;
                                case 8:
                                    StartCoroutine(SpecialAuroraActiveOn(3));
                                    break;
                                case 9:
                                    StartCoroutine(SpecialAuroraActiveOn(4));
                                    break;
                            }
                        }
                    }

                    SpecialAuroraWear(f_aur);
                }
                
            }
        }

        int oo_v = NowSlotOoraNum[0];
        // Slot 0 fires a basic aura (1 to 5) at its table chance plus 20 points. Aura 3 has 15, so
        // rolls 0 to 34 succeed, a 35% chance. An empty slot 0, or a special number there, does
        // nothing.
        if(oo_v <= 5)
        {
            if (oo_v > 0 && oo_v <= 5)
            {
                int v = UnityEngine.Random.Range(0, 100);
                if (v < (op.oora_percent[oo_v - 1] + 20))
                {

                    // An aura whose indicator is already showing is not added to oora_on again.
                    if (!op.oora_ppty_apply[oo_v - 1].gameObject.activeSelf)
                    {

                        // onNum records the zero-based aura index so that OoraOffActive can find
                        // this entry later.
                        op.oora_ppty_apply[oo_v - 1].onNum = oo_v - 1;
                        op.oora_on.Add(op.oora_ppty_apply[oo_v - 1]);

                        NGUITools.SetActive(op.oora_ppty_apply[oo_v - 1].gameObject, true);
                        OoraOnActive();

                        basic_aur_active = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Plays one special aura activation. It shows the aura's indicator, turns on its effect after
    /// one second and keeps it for special_action_time. It then ends the effect and holds
    /// spAuroraActive through special_next_action_time as a cooldown before returning to NONE. It
    /// stops at once if enemy_num is no longer 20 when it starts.
    /// </summary>
    IEnumerator SpecialAuroraActiveOn(int sp_a_idx)
    {
        if (GameManager.gm.now_MonsterObjMng.enemy_num != 20)
            yield break;

        // This is a scaled wait of timeScale seconds, which is one real second at any positive
        // time scale.
        yield return new WaitForSeconds(1 * Time.timeScale);

        bool b_act = false;
        switch (sp_a_idx)
        {
            case 1:
                b_act = true;
                NGUITools.SetActive(obj_special_aurora[0].gameObject, true);
                // The state is set before the wait, so SpecialAur_Ability1 already applies during
                // it.
                spAuroraActive = SpecialAuroraActive.ACTIVE1;
                
                yield return new WaitForSeconds(1 * Time.timeScale);
                NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[34], true);
                GameManager.gm.ETC_SPRITE[6].gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
            case 2:
                b_act = true;
                NGUITools.SetActive(obj_special_aurora[1].gameObject, true);
                spAuroraActive = SpecialAuroraActive.ACTIVE2;
                yield return new WaitForSeconds(1 * Time.timeScale);
                NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[35], true);
                GameManager.gm.ETC_SPRITE[7].gameObject.GetComponent<TweenAlpha>().enabled = true;

                break;
            case 3:
                b_act = true;
                NGUITools.SetActive(obj_special_aurora[2].gameObject, true);
                spAuroraActive = SpecialAuroraActive.ACTIVE3;
                
                yield return new WaitForSeconds(1 * Time.timeScale);
                // With the state already ACTIVE3, this starts the monster manager's SpecialAur3
                // effect.
                SpecialAur_Ability3();

                break;
            case 4:
                b_act = true;
                NGUITools.SetActive(obj_special_aurora[3].gameObject, true);
                spAuroraActive = SpecialAuroraActive.ACTIVE4;
               
                yield return new WaitForSeconds(1 * Time.timeScale);
                NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[36], true);
                GameManager.gm.ETC_SPRITE[8].gameObject.GetComponent<TweenAlpha>().enabled = true;
                break;
        }

        // Only indices 1 to 4 reach the timed part. Any other index ends here and leaves the state
        // unchanged.
        if (!b_act)
            yield break;

        // special_action_time is read at this moment, so a SpecialAuroraWear call during the first
        // waits changes how long this run lasts.
        yield return new WaitForSeconds(special_action_time);

        switch (sp_a_idx)
        {
            case 1:
                NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[34], false);
                break;
            case 2:
                NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[35], false);
                break;
            case 3:
                SpecialAur_Ability3();
                break;
            case 4:
                NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[36], false);
                break;
        }

        // This is the cooldown. spAuroraActive stays set, so OoraActive cannot start another
        // activation until it returns to NONE.
        yield return new WaitForSeconds(special_next_action_time);
        spAuroraActive = SpecialAuroraActive.NONE;
    }

    /// <summary>
    /// Adds bonus damage while special aura 1 is active: dmg times special_active_value percent,
    /// computed in float and truncated. Example: dmg 1000 with value 30 deals an extra 300, shown
    /// as yellow text.
    /// </summary>
    public void SpecialAur_Ability1(long dmg)
    {
        if (spAuroraActive == SpecialAuroraActive.ACTIVE1)
        {
            StartCoroutine(SpecialEffAlpha1());
            long v = (long)(dmg * (special_active_value * 0.01f));
            
            GameManager.gm.MonsterAttackDamage(v, "sword", false);
            GameManager.gm.DamageAttackText(v.ToString(), true, Color.yellow);
        }
    }
    /// <summary>
    /// Filters damage while special aura 2 is active, and otherwise returns dmg as is. At level 10
    /// the damage becomes 0. Below that it is cut by special_active_value percent, so dmg 1000 with
    /// value 30 returns 700.
    /// </summary>
    public long SpecialAur_Ability2(long dmg)
    {
        if(spAuroraActive == SpecialAuroraActive.ACTIVE2)
        {
            StartCoroutine(SpecialEffAlpha2());
            if (special_lv == 10) return 0;

            long v = dmg - (long)(dmg * (special_active_value * 0.01f));

            return v;
        }
        return dmg;
    }

    /// <summary>
    /// Flashes the aura 1 effect. It shows ETC_SPRITE[6] at 0.75 scale and full alpha with its fade
    /// stopped, and restarts the scale tween taken from ETC_SPRITE[7]. After 0.2 seconds it hides
    /// the sprite and restarts the fade.
    /// </summary>
    IEnumerator SpecialEffAlpha1()
    {
        GameManager.gm.ETC_SPRITE[6].transform.localScale = Vector3.one * 0.75f;
        GameManager.gm.ETC_SPRITE[6].GetComponent<TweenAlpha>().enabled = false;
        GameManager.gm.ETC_SPRITE[6].alpha = 1;
        var TSc = GameManager.gm.ETC_SPRITE[7].GetComponent<TweenScale>();
        TSc.ResetToBeginning();
        TSc.enabled = true;
        yield return new WaitForSeconds(0.2f);
        GameManager.gm.ETC_SPRITE[6].alpha = 0;
        GameManager.gm.ETC_SPRITE[6].gameObject.GetComponent<TweenAlpha>().enabled = true;
        TSc.enabled = false;
    }

    /// <summary>
    /// The same flash for aura 2, using ETC_SPRITE[7] for both the alpha and the scale tween.
    /// </summary>
    IEnumerator SpecialEffAlpha2()
    {
        GameManager.gm.ETC_SPRITE[7].transform.localScale = Vector3.one * 0.75f;
        GameManager.gm.ETC_SPRITE[7].GetComponent<TweenAlpha>().enabled = false;
        GameManager.gm.ETC_SPRITE[7].alpha = 1;
        var TSc = GameManager.gm.ETC_SPRITE[7].GetComponent<TweenScale>();
        TSc.ResetToBeginning();
        TSc.enabled = true;
        yield return new WaitForSeconds(0.2f);
        GameManager.gm.ETC_SPRITE[7].alpha = 0;
        GameManager.gm.ETC_SPRITE[7].gameObject.GetComponent<TweenAlpha>().enabled = true;
        TSc.enabled = false;
    }

    /// <summary>
    /// Starts the monster manager's SpecialAur3 effect while spAuroraActive is ACTIVE3, and calls
    /// SpecialAur3Stop in every other state.
    /// </summary>
    public void SpecialAur_Ability3()
    {
        if (spAuroraActive == SpecialAuroraActive.ACTIVE3)
        {
            GameManager.gm.now_MonsterObjMng.SpecialAur3();
        }
        else
        {
            GameManager.gm.now_MonsterObjMng.SpecialAur3Stop();
        }
    }
    

    /// <summary>
    /// Lays out the active basic auras in list order, so entry i takes position i and depth i. The
    /// first goes at x 0 with depth 1, and the second at x -20 with depth 2.
    /// </summary>
    void OoraOnActive ()
    {
        int sI = 0;
        for(int i = 0; i < op.oora_on.Count; i++)
        {
            
            op.oora_on[i].transform.localPosition = op.oora_on_position[sI];
            op.oora_on[i].AuraSpr.depth = op.oora_spr_depth[sI];
            sI++;
        }
        
    }

    /// <summary>
    /// Removes the first active entry whose onNum matches o_num, sorts the rest with
    /// OoraPropertyApply's default ordering and lays them out again. basic_aur_active is cleared
    /// whether or not an entry matched.
    /// </summary>
    public void OoraOffActive(int o_num)
    {
        for (int i = 0; i < op.oora_on.Count; i++)
        {
            

            if (op.oora_on[i].onNum == o_num)
            {

                op.oora_on.RemoveAt(i);
                op.oora_on.Sort();
                OoraOnActive();
                break;
            }
        }

        int j = 0;
        int j2 = 0;
        for (int i = 0; i < op.oora_on.Count; i++)
        {
            switch (op.oora_on[i].onNum)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    j++;
                    break;
            }
        }

        basic_aur_active = false;
    }

    /// <summary>
    /// Re-equips the making popup's current choice into selSlot. First the aura already in that
    /// slot gets its mAtnCnt reset to 10. Every slot button then loses its tag before
    /// OoraSlotSelect stores the choice, and SlotOoraChange refreshes the slot display.
    /// </summary>
    public void OoraSlotMaxChange(int selSlot)
    {
        int ooraNum = GameManager.gm.making_InDt.NowSlotOoraNum[selSlot] - 1;
        // Slot values are one-based, so an empty slot (0) gives -1 and is skipped, as is any
        // number past the basic indicators.
        if(ooraNum >= 0 && ooraNum < GameManager.gm.making_InDt.op.oora_ppty_apply.Count)
        {
            GameManager.gm.making_InDt.op.oora_ppty_apply[ooraNum].mAtnCnt = 10;
        }
        //making check
        int makingIdx = GameManager.making_popup.ms_init.now_mSelectNum;
        for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; i++)
        {
            GameManager.making_popup.ms_init.MSM_Change.button_OoraSlot[i].bt = ButtonTag.None;
        }

        OoraSlotSelect(selSlot); //메이킹 오라 슬롯 1번에서 ->2번으로 했을 때 예외처리~

        GameManager.making_popup.ms_init.MSM_Change.SlotOoraChange(selSlot);
    }


    /// <summary>
    /// Returns the chance in percent for a zero-based basic aura index: 2 gives 15.
    /// </summary>
    private int OoraActivePercent(int o_num)
    {
        return op.oora_percent[o_num];
    }
    
    /// <summary>
    /// Reloads all slots from prefs and returns the NowSlotOoraNum array itself, so callers share
    /// any later changes to it.
    /// </summary>
    public int[] OoraSelect()
    {
        for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; i++)
        {
            NowSlotOoraNum[i] = EncryptedPlayerPrefs.GetInt(OoraSlotName[i]);
        }

        return NowSlotOoraNum;
    }

    

    /// <summary>
    /// Unequips aura mk_ooraNum from every slot once field 0 of its making record (index mk_ooraNum
    /// - 1) is 0 or less. Each matching slot is cleared in prefs and in memory and its mAtnCnt is
    /// reset to 10. The making popup's selection, icons and list are also reset. Aura numbers
    /// outside the listed cases are never cleared.
    /// </summary>
    public void OoraCountZeroCheck(int mk_ooraNum)
    {
        // OoraSelect reloads every slot from prefs on each pass, so each comparison uses the
        // stored values.
        for (int sn = 0; sn < OoraSelect().Length; sn++)
        {
            switch (mk_ooraNum)
            {
                case 1:
                case 2:
                case 3:
                case 5:
                case 6:
                case 7:
                case 9:
                case 10:
                case 11:
                    int m = OoraSelect()[sn];
                    string sp_eData = GameDatabase.GetInstance().LoadMakingDicData(mk_ooraNum - 1);
                    string[] sp_eArrStr = GameDatabase.GetInstance().MakingStringChangeArray(sp_eData);
                    if (int.Parse(sp_eArrStr[0]) <= 0)
                    {
                        if (NowSlotOoraNum[sn] == mk_ooraNum)
                        {
                            op.oora_ppty_apply[mk_ooraNum - 1].mAtnCnt = 10;
                            EncryptedPlayerPrefs.SetInt(OoraSlotName[sn], 0);
                            NowSlotOoraNum[sn] = 0;
                            GameManager.making_popup.ms_init.now_mSelectNum = 0;
                            if (GameManager.making_popup.ms_init.sprite_NowIconLine != null)
                                GameManager.making_popup.ms_init.sprite_NowIconLine.spriteName = "No";
                            GameManager.making_popup.ms_init.sprite_SelectIcon.spriteName = "No";

                            GameManager.making_popup.ms_init.MakingListStart();
                        }
                    }

                    break;
            }
        }

    }

    /// <summary>
    /// Equips the making popup's current selection into slotNum by saving it to prefs and to
    /// memory. It then loads special aura values when the number is 6 or more, and rebuilds the
    /// making list and its buttons.
    /// </summary>
    public void OoraSlotSelect(int slotNum)
    {
        EncryptedPlayerPrefs.SetInt(OoraSlotName[slotNum], GameManager.making_popup.ms_init.now_mSelectNum);
        NowSlotOoraNum[slotNum] = GameManager.making_popup.ms_init.now_mSelectNum;

        SpecialAuroraWear(GameManager.making_popup.ms_init.now_mSelectNum, true);
        GameManager.making_popup.ms_init.MakingListStart();

        GameManager.making_popup.ms_init.ReleaseOrSelectButton(GameManager.making_popup.ms_init.now_mSelectNum, "null");
    }

    #region <--u12 dictionary-->
    /// <summary>
    /// Adds or removes saveCnt for drop item mkItemNum, stored at key mkItemNum - 1 of userData13.
    /// inOut 1 adds. -1 subtracts and clamps to 0, so 3 minus 5 stores -2 and then 0. Any other
    /// value leaves the count alone. Counts are refreshed in every case.
    /// </summary>
    public void MakingItemDropIn(int mkItemNum, int saveCnt, int inOut)
    {
        int drop_key = mkItemNum-1;

        int drop_cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", drop_key));
        if (inOut == 1)
        {
            GameDatabase.GetInstance().DictionarySetData("userData13", drop_key, (drop_cnt + saveCnt).ToString());
        }
        else if(inOut == -1)
        {
            GameDatabase.GetInstance().DictionarySetData("userData13", drop_key, (drop_cnt - saveCnt).ToString());
            long afterCnt = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", drop_key));
            if(afterCnt <= 0)
            {
                GameDatabase.GetInstance().DictionarySetData("userData13", drop_key, "0");
            }
        }

        GameDatabase.GetInstance().MakingCountRefresh();
    }
    /// <summary>
    /// Adds saveCnt to field 1 of making record aura_key and saves it. Field 1 is the owned count
    /// that MakingInit and MakingInfo test.
    /// </summary>
    public void MakingDesignDropIn(int aura_key, int saveCnt)
    {
        if (aura_key != 4) //5째 오라는 패스
        {
            string li_get = GameDatabase.GetInstance().LoadMakingDicData(aura_key);
            string[] str_getArr = GameDatabase.GetInstance().MakingStringChangeArray(li_get);

            int li_num = int.Parse(str_getArr[1]);
            str_getArr[1] = (li_num + saveCnt).ToString();

            GameDatabase.GetInstance().SaveMakingDataArr(str_getArr, aura_key);

        }
    }
    /// <summary>
    /// Returns the drop text for one-based item mk_ItemNum from the design or item table, with each
    /// literal backslash-n turned into a line break. Any other type returns an empty string.
    /// </summary>
    public string MakingItemDropType(int mk_ItemNum, string type)
    {
        string li_no = string.Empty;
        if (type == "design")
        {
            li_no = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_design_drop")[mk_ItemNum - 1].Replace(@"\n", "\n");
        }
        else if(type == "item")
        {
            li_no = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_item_drop")[mk_ItemNum - 1].Replace(@"\n", "\n");
        }
        return li_no;
    }

    /// <summary>
    /// Spends consumCnt of the item picked by ooraNum and the field index u12_itemArrNum, which are
    /// mapped to one flat userData13 key.
    /// </summary>
    public void MinusMakingItemNumber(int ooraNum, int consumCnt, int u12_itemArrNum)
    {
        int itemNum = -1;
        // Aura 0 uses fields 2 to 5 for keys 0 to 3. Auras 1 to 3 use fields 3 to 6 for four keys
        // each, starting at 4, 8 and 12. Aura 4 uses fields 2 to 6 for keys 16 to 20. Example:
        // aura 2 with field 5 gives key 10. Unmapped pairs leave -1, and nothing changes.
        switch (ooraNum)
        {
            case 0:
                switch (u12_itemArrNum)
                {
                    case 2:
                        itemNum = 0;
                        break;
                    case 3:
                        itemNum = 1;
                        break;
                    case 4:
                        itemNum = 2;
                        break;
                    case 5:
                        itemNum = 3;
                        break;
                }
                break;
            case 1:
                switch (u12_itemArrNum)
                {
                    case 3:
                        itemNum = 4;
                        break;
                    case 4:
                        itemNum = 5;
                        break;
                    case 5:
                        itemNum = 6;
                        break;
                    case 6:
                        itemNum = 7;
                        break;
                }
                break;
            case 2:
                switch (u12_itemArrNum)
                {
                    case 3:
                        itemNum = 8;
                        break;
                    case 4:
                        itemNum = 9;
                        break;
                    case 5:
                        itemNum = 10;
                        break;
                    case 6:
                        itemNum = 11;
                        break;
                }
                break;
            case 3:
                switch (u12_itemArrNum)
                {
                    case 3:
                        itemNum = 12;
                        break;
                    case 4:
                        itemNum = 13;
                        break;
                    case 5:
                        itemNum = 14;
                        break;
                    case 6:
                        itemNum = 15;
                        break;
                }
                break;
            case 4:
                switch (u12_itemArrNum)
                {
                    case 2:
                        itemNum = 16;
                        break;
                    case 3:
                        itemNum = 17;
                        break;
                    case 4:
                        itemNum = 18;
                        break;
                    case 5:
                        itemNum = 19;
                        break;
                    case 6:
                        itemNum = 20;
                        break;
                }
                break;
        }

        if (itemNum != -1)
        {
            int nowNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", itemNum));
            int afterNum = 0;
            afterNum = nowNum - consumCnt;
            // The server is only sent counts of zero or more, while the local value is written
            // either way, negative included.
            if (afterNum >= 0)
            {
                NetworkManager.Instance.FieldItemUpdateSender(itemNum, afterNum);
            }
            GameDatabase.GetInstance().DictionarySetData("userData13", itemNum, afterNum.ToString());
        }
        
    }

    //string arrStr string[0]= visionNum, string[1]= designNum
    //arrStr[2] = NextATK, [3] = NextLifeStealRt, [4] = NextLifeStealAmt
    //arrStr[5] = NextCriRate, [6] = NextCriDamage, [7] = NextVitalRate

    //arrStr[8] = NextVitalDmg,[9] = NextDrop, [10] = NextGoldAmt

    public void MakingSuccessItemIn(string[] arrStr, int serKey)
    {   //server
        // Saves the crafted record, reloads it into data_set and dataArr_set, and syncs it to the
        // server. It then remembers serKey so that MakingSuccessIn2 can update the record before
        // it.
        GameDatabase.GetInstance().SaveMakingDataArr(arrStr, serKey);
        data_set = GameDatabase.GetInstance().LoadMakingDicData(serKey);
        dataArr_set = GameDatabase.GetInstance().MakingStringChangeArray(data_set);
        //syncFile Contol server
        NetworkManager.Instance.AuroraUpdateSender(serKey, data_set);
        auradataSerkey = serKey ;
        GameManager.gm.LoadingClose();
    }
    //end:server

    public void MakingSuccessIn2()
    {
        // Finishes a craft for keys 1 to 3. The record below gets field 0 set from field 2 of the
        // record just saved, and is saved and sent. OoraCountZeroCheck then unequips the aura if
        // that new value is 0 or less. Example: key 2 copies record 2's field 2 into record 1's
        // field 0, then checks aura 2, which reads record 1. Keys 0 and 4 or more stay pending.
        Debug.Log("auradataSerkey:" + auradataSerkey);
        if (auradataSerkey == -1)
            return;

        if (auradataSerkey > 0 && auradataSerkey < 4)
        {
            data_get = GameDatabase.GetInstance().LoadMakingDicData(auradataSerkey - 1);
            dataArr_get = GameDatabase.GetInstance().MakingStringChangeArray(data_get);
            dataArr_get[0] = dataArr_set[2];

            GameDatabase.GetInstance().SaveMakingDataArr(dataArr_get, auradataSerkey - 1);

            Debug.Log("get u13 :" + PlayerPrefs.GetInt("AuraDataFirstSave" + (auradataSerkey - 1)));

            string str = GameDatabase.GetInstance().LoadMakingDicData(auradataSerkey - 1);
            NetworkManager.Instance.AuroraInsertSender(auradataSerkey - 1, str, 2);
            OoraCountZeroCheck(auradataSerkey);
            auradataSerkey = -1;
        }

    }
    #endregion

    /// <summary>
    /// Relinks the making records from a snapshot taken before any save. Each record from 1 on gets
    /// field 2 set to field 0 of the record before it. Records 0 and 4 are saved unchanged. This
    /// runs the opposite way to MakingSuccessIn2, which copies field 2 up into field 0 of the
    /// previous record.
    /// </summary>
    public void MakingPastComplete()
    {
        making_all_data.Clear();
        int makingCnt = GameDatabase.GetInstance().UserDicCount("userData12");
        for(int i = 0; i < makingCnt; i++)
        {
            making_all_data.Add(GameDatabase.GetInstance().LoadMakingDicData(i));
        }

        for (int i = 0; i < making_all_data.Count; i++)
        {
            if (MakingBasicRating(i)) //기본오라의 평가 구조는 제외
            {
                string[] y_data = GameDatabase.GetInstance().MakingStringChangeArray(making_all_data[0]);
                GameDatabase.GetInstance().SaveMakingDataArr(y_data, 0);
            }
            else
            {
                string[] str = GameDatabase.GetInstance().MakingStringChangeArray(making_all_data[i - 1]);
                string[] str2 = GameDatabase.GetInstance().MakingStringChangeArray(making_all_data[i]);
                if (i != 4) //5번은 빼기
                {
                    str2[2] = str[0];
                    GameDatabase.GetInstance().SaveMakingDataArr(str2, i);
                }
                GameDatabase.GetInstance().SaveMakingDataArr(str2, i);
            }
        }
    }

    /// <summary>
    /// Returns true only for index 0, the record left out of the chain above.
    /// </summary>
    private bool MakingBasicRating(int ooraNum)
    {
        int bR_Num = ooraNum;
        switch (bR_Num)
        {
            case 0:
                return true;
            default:
                return false;
        }
    }
}
