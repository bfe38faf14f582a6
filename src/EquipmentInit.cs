/*
 * Drives the equipment tab: it builds the tab's scroll list, keeps the built row scripts so they
 * can be refreshed, switches the highlighted sub-tab, and runs a bulk level-up. Start fills the
 * list once and sets init. OnEnable waits for init, then snapshots thirteen stored levels, which
 * OnDisable hands to GameManager. EquipmentAllLevelUpCheck decides whether the bulk-upgrade button
 * is live. EquipmentAllUp starts the AllLevelUp coroutine, which spends money on the four
 * equipment slots and then on pet and damage upgrades. It then refreshes rows and views, sends
 * updates over the network and re-runs the check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ScottGarland;

public class EquipmentInit : MonoBehaviour {

    /// <summary>
    /// Passed unchanged to every row's SetData, along with the row's mapped data index.
    /// </summary>
    [SerializeField]
    string dataName;
    /// <summary>
    /// List control that creates rows on demand; its Init callback is the only place rows are bound
    /// to data.
    /// </summary>
    [SerializeField]
    private UIDraggablePanel2 ud_panel2;
    
    /// <summary>
    /// Sub-tab sprites; EquipTapBottomButton indexes 0 to 4, so at least five are needed, and the
    /// chosen one turns white while the rest turn black.
    /// </summary>
    public UISprite[] eqTap_button_list;
    /// <summary>
    /// One notice object per sub-tab; only the one matching the clicked index stays active.
    /// </summary>
    [SerializeField]
    GameObject[] highNotic;
    /// <summary>
    /// Set at the end of Start; OnEnable does nothing until then, since Unity calls OnEnable before
    /// Start on first activation.
    /// </summary>
    bool init = false;

    /// <summary>
    /// Its tag decides what the bulk-upgrade button does: EquipmentAllUp when something is
    /// affordable, None otherwise.
    /// </summary>
    [SerializeField]
    private ButtonMng allup_bm;
    [SerializeField]
    UISprite allup_bg;
    [SerializeField]
    UILabel allup_txt;

    /// <summary>
    /// Maps list position to data index, filled in Start: position 0 shows data 4, position 1 shows
    /// 5, and positions 2 to 5 show data 0 to 3.
    /// </summary>
    List<int> lslsls = new List<int>();
    /// <summary>
    /// Row scripts stored at each row's own idxx. Slots stay null until the list builds that row,
    /// and EquipTapEquipRefresh skips the nulls.
    /// </summary>
    List<EquipmentInfo> temp = new List<EquipmentInfo>();

    void Start()
    {
        int numDummy = GameDatabase.GetInstance().gInfoValue.EquipmentCount;
        // The list gets two rows more than the equipment count; with a count of 4 this gives 6
        // rows, exactly the entries lslsls holds.
        numDummy += 2;

        lslsls.Add(4);
        lslsls.Add(5);
        lslsls.Add(0);
        lslsls.Add(1);
        lslsls.Add(2);
        lslsls.Add(3);

        // Pre-size temp so the callback can assign by index without growing the list.
        for (int i = 0; i < numDummy; i++)
            temp.Add(null);

        // Runs for each row the list builds: binds the row to its mapped data index and stores the
        // row script in temp at the row's idxx slot.
        ud_panel2.Init(numDummy, delegate (UIListItem item, int index)
        {
            EquipmentInfo script = item.Target.GetComponent<EquipmentInfo>();

            script.SetData(lslsls[index], dataName);
            temp[script.idxx] = script;
        });

        init = true;
    }

    /// <summary>
    /// Levels read on each enable and handed to GameManager on disable.
    /// </summary>
    List<int> init_skill_level = new List<int>();
    void OnEnable()
    {
        if (!init)
            return;

        // Clear first so repeated enables don't append a second set of 13.
        init_skill_level.Clear();
        // Reads indices 0 to 12 of userData4; each must parse as an int or int.Parse throws.
        for (int i = 0; i < 13; i++)
        {
            int t_level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i));
            init_skill_level.Add(t_level);
        }

        EquipTapEquipRefresh();
    }

    void OnDisable()
    {
        // Runs even before Start has set init, in which case the list passed is empty.
        GameManager.gm.SKillDataUpdate(init_skill_level);
    }

    /// <summary>
    /// Asks each bound row to reload its data; rows not yet built are still null and are skipped.
    /// </summary>
    public void EquipTapEquipRefresh()
    {
        int count = GameDatabase.GetInstance().gInfoValue.EquipmentCount;
        for (int i = 0; i < temp.Count; i++)
        {      
            if (temp[i] != null)
            {                
                temp[i].RefreshData();
            }
        }
    }

    /// <summary>
    /// clickNum selects the sub-tab; a value outside 0 to 4 hides every notice and leaves the
    /// colors unchanged.
    /// </summary>
    public void EquipTapBottomButton(int clickNum)
    {
        for (int i = 0; i < highNotic.Length; i++)
        {
            if (i == clickNum)
            {
                NGUITools.SetActive(highNotic[i], true);
            }
            else
            {
                NGUITools.SetActive(highNotic[i], false);
            }
        }

        switch (clickNum)
        {
            case 0: //장비
                eqTap_button_list[0].color = Color.white;
                eqTap_button_list[1].color = Color.black;
                eqTap_button_list[2].color = Color.black;
                eqTap_button_list[3].color = Color.black;
                eqTap_button_list[4].color = Color.black;
                NGUITools.SetActive(GameManager.equipInit_everl.obj_decoInfo, false);
                break;
            case 1: //가족
                eqTap_button_list[0].color = Color.black;
                eqTap_button_list[1].color = Color.white;
                eqTap_button_list[2].color = Color.black;
                eqTap_button_list[3].color = Color.black;
                eqTap_button_list[4].color = Color.black;
                NGUITools.SetActive(GameManager.equipInit_everl.obj_decoInfo, false);
                break;
            case 2:
                eqTap_button_list[0].color = Color.black;
                eqTap_button_list[1].color = Color.black;
                eqTap_button_list[2].color = Color.white;
                eqTap_button_list[3].color = Color.black;
                eqTap_button_list[4].color = Color.black;
                NGUITools.SetActive(GameManager.equipInit_everl.obj_decoInfo, false);
                break;
            case 3:
                eqTap_button_list[0].color = Color.black;
                eqTap_button_list[1].color = Color.black;
                eqTap_button_list[2].color = Color.black;
                eqTap_button_list[3].color = Color.white;
                eqTap_button_list[4].color = Color.black;
                // Sub-tab 3 is the only case that calls EverlastringCount instead of hiding
                // obj_decoInfo.
                GameManager.equipInit_everl.EverlastringCount();
                break;
            case 4:
                eqTap_button_list[0].color = Color.black;
                eqTap_button_list[1].color = Color.black;
                eqTap_button_list[2].color = Color.black;
                eqTap_button_list[3].color = Color.black;
                eqTap_button_list[4].color = Color.white;
                NGUITools.SetActive(GameManager.equipInit_everl.obj_decoInfo, false);
                break;
        }
    }

    /// <summary>
    /// Enables the bulk-upgrade button if at least one upgrade is affordable now. Slots 0 to 3
    /// count when their level is below both the sword level and 100 and the money covers
    /// EquipmentLevelUpPrice. Slot 4 counts when the pet level is below pocketMaxLv and affordable,
    /// slot 5 when userData0 index 2 is below 130 and affordable.
    /// </summary>
    public void EquipmentAllLevelUpCheck()
    {
        BigInteger allMoney = GameManager.GetAllMoney();

        // Equipment levels may not pass this value, read from userData0 index 0.
        int swordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

        int check = 0;
        for (int i = 0; i < 6; i++)
        {
            if (i < 4)
            {
                for (int j = 0; j < 100; j++)
                {
                    int nLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i));

                    if (nLevel < swordLevel)
                    {
                        BigInteger upPrice = (BigInteger)GameDatabase.GetInstance().gInfoValue.EquipmentLevelUpPrice(i);

                        if (allMoney >= upPrice && nLevel < 100)
                        {
                            check++;
                            break;
                        }
                    }
                    else if (nLevel >= 100)
                        break;
                }
            }
            else
            {
                BigInteger allMoney2 = GameManager.GetAllMoney();

                if (i == 4) //펫
                {     
                    int nLevel = GameDatabase.GetInstance().pDataReturn.mPetDefaltLevel;
                    int maxLevel = GameDatabase.GetInstance().pDataReturn.pocketMaxLv;
                    long upPrice = GameDatabase.GetInstance().gInfoValue.GetPetLevelUpPrice();

                    if (allMoney2 >= (BigInteger)upPrice && nLevel < maxLevel)
                        check++;
                }
                else if (i == 5) //데미지
                {   
                    int swLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
                    int dlLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 2));
                    long upPrice = GameDatabase.GetInstance().gInfoValue.GetDamagePlusLevelUpPrice();

                    if (allMoney2 >= (BigInteger)upPrice && dlLv < 130)
                        check++;
                }
            }

            // Stop at the first affordable upgrade, since one is enough to enable the button.
            if (check >= 1)
                break;
        }

        if (check >= 1)
        {
            // Affordable case: tag the button for bulk upgrade and show its active look; the else
            // branch tags None and greys the text.
            allup_bm.bt = ButtonTag.EquipmentAllUp;
            allup_bg.spriteName = "main3_07";
            allup_txt.color = Color.white;
        }
        else
        {
            allup_bm.bt = ButtonTag.None;
            allup_bg.spriteName = "main-copy_61";
            allup_txt.color = Color.gray;
        }
    }

    public void EquipmentAllUp()
    {
        StartCoroutine(AllLevelUp());
    }

    /// <summary>
    /// Spends money on the four equipment slots, lowest level first, then on pet and damage
    /// upgrades. Shows any set illustrations earned and refreshes everything affected.
    /// </summary>
    IEnumerator AllLevelUp()
    {
        GameManager.gm.LoadingOpen("null");
        // The short wait lets the loading overlay show before the long synchronous loop below
        // runs.
        yield return new WaitForSeconds(0.01f);

        #region 장비 일러스트
        // Shows the first-equipment illustration while userData6 index 18 still reads "0".
        if (GameDatabase.GetInstance().DictionaryGetData("userData6", 18) == "0")
        {
            GameManager.gm.IllustType("equipment_frist", false);
        }
        #endregion

        // Money is spent from this local copy, and the summed price is passed to GameManager once
        // after the loop.
        BigInteger temp_allMoney = GameManager.GetAllMoney();
        BigInteger temp_allUpPrice = 0;
        int swordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

        // Rows are the three level ranges checked below; columns are the four equipment slots.
        bool[,] eqset_complete = new bool[3, 4];                        //세트 완성 유무 확인

        // Up to 100 passes. In pass i a slot is raised only once i has reached its level, so lower
        // slots rise first and the others catch up. With levels 3 and 10, the first rises from
        // pass 3, and the second waits until pass 10, when the first has also reached 10 if money
        // allowed.
        for (int i = 0; i < 100; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                int e_nLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", j));
                
                // Levels at or above 100 are clamped back to 100 and left alone.
                if (e_nLv >= 100)
                {
                    GameDatabase.GetInstance().DictionarySetData("userData4", j, (100).ToString());
                    continue;
                }
                else if (i >= e_nLv)
                {
                    // Flags use the level read before this pass's raise: a slot counts for a range
                    // once any pass sees its level inside that range.
                    if (e_nLv >= 21 && e_nLv <= 30)             { eqset_complete[0, j] = true;      }
                    if (e_nLv >= 51 && e_nLv <= 60)             { eqset_complete[1, j] = true;      }
                    if (e_nLv >= 91 && e_nLv <= 100)            { eqset_complete[2, j] = true;      }

                    // Each slot stays below the sword level and rises by at most one level per
                    // pass, only when the remaining local money covers its price.
                    if (e_nLv < swordLv)
                    {
                        BigInteger upPri = (BigInteger)GameDatabase.GetInstance().gInfoValue.EquipmentLevelUpPrice(j);
                        if (temp_allMoney >= upPri)
                        {
                            temp_allMoney -= upPri;
                            temp_allUpPrice += upPri;
                            e_nLv++;
                            // The new level is written at once, so the next pass and the next
                            // price call see it.
                            GameDatabase.GetInstance().DictionarySetData("userData4", j, e_nLv.ToString());
                            GameDatabase.GetInstance().gInfoValue.Equip();
                            GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(11);
                        }
                    }
                }                               
            }             
        }

        // Passes the summed price of every equipment raise to GameManager in a single call.
        GameManager.gm.CalculationMoneySave(temp_allUpPrice.ToString(), -1, false, false);
        //펫 한번에
        for (int p = 4; p < 6; p++)
        {
            if (p == 4)
            {
                // Calls PetSizeUpgrade once for each level between the stored pet level (userData0
                // index 9) and pocketMaxLv; stored 7 and max 10 give three calls.
                int pMaxLv = GameDatabase.GetInstance().pDataReturn.pocketMaxLv;
                int p_nLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 9));

                for (int pet_i = p_nLv; pet_i < pMaxLv; pet_i++)
                    GameManager.gm.PetSizeUpgrade("all");
            }
            else if (p == 5)
            {
                // Calls DamagePlusUpgrade once per level from the stored level (userData0 index 2)
                // up to 130; a stored 125 gives five calls.
                int b_dlv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 2));
                for (int b_flv = b_dlv; b_flv < 130; b_flv++)
                    GameManager.gm.DamagePlusUpgrade();
            }
        }

        #region 세트 완성했을 때 일러스트
        //1단계 완성
        if (eqset_complete[0, 0] == true && eqset_complete[0, 1] == true &&
            eqset_complete[0, 2] == true && eqset_complete[0, 3] == true)
        {
            // Each set illustration needs all four slots flagged for its range, and shows only
            // while its userData6 entry (19, 20 or 21) reads "0".
            if (GameDatabase.GetInstance().DictionaryGetData("userData6", 19) == "0")
            {
                GameManager.gm.IllustType("equipment_fur", false);
            }
        }

        //2단계 완성
        if (eqset_complete[1, 0] == true && eqset_complete[1, 1] == true &&
            eqset_complete[1, 2] == true && eqset_complete[1, 3] == true)
        {
            if (GameDatabase.GetInstance().DictionaryGetData("userData6", 20) == "0")
            {
                GameManager.gm.IllustType("equipment_bone", false);
            }
        }

        //3단계 완성
        if (eqset_complete[2, 0] == true && eqset_complete[2, 1] == true &&
            eqset_complete[2, 2] == true && eqset_complete[2, 3] == true)
        {
            if (GameDatabase.GetInstance().DictionaryGetData("userData6", 21) == "0")
            {
                GameManager.gm.IllustType("equipment_angel", false);
            }
        }
        #endregion

        // Refresh order: rows, the worn look of the four slots, the money label, then after
        // another short wait the info view.
        EquipTapEquipRefresh();
        GameManager.gm.pEquipment.SetEquipmentWear("hat");
        GameManager.gm.pEquipment.SetEquipmentWear("armor");
        GameManager.gm.pEquipment.SetEquipmentWear("gloves");
        GameManager.gm.pEquipment.SetEquipmentWear("shoes");
        GameManager.gm.MoneyLabelRefresh();

        yield return new WaitForSeconds(0.01f);
        GameManager.gm.ViewInfoRefresh();

        // Re-check the button against the money now left, then send the new levels and user info
        // before closing the loading overlay.
        EquipmentAllLevelUpCheck();
        NetworkManager.Instance.SkillUpdateSender();
        NetworkManager.Instance.UserInfoSender();
        GameManager.gm.LoadingClose();
    }
}
