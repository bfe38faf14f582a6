/*
 * Steps through a tutorial made of the panels in TutoList. Each step is advanced by ClickNextTotu
 * with a button whose GameObject name is its step number. Start parses the tutorial JSON for the
 * current language; its rwd string under TutoName/text holds a comma-separated 1 or 0 flag per
 * step, marking whether that step has a reward. A rewarded step shows its TutoReward over the
 * step's event trigger when the step appears, and sends it flying when the step is clicked.
 * ClickEvent performs the game action tied to each step of each named tutorial, and the last click
 * closes the tutorial after one second, clearing GameManager.TutorialBool.
 */
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;

public class Tutorial_FirstInGame : MonoBehaviour
{
    [SerializeField] GameObject[] TutoList;
    [SerializeField] GameObject lockBox;

    [SerializeField] string TutoName = string.Empty;
    /// <summary>
    /// RewardPs[n] belongs to step n.
    /// </summary>
    [SerializeField] List<TutoReward> RewardPs = new List<TutoReward>();

    JSONObject jText = new JSONObject();
    
	// Use this for initialization
	void Start ()
    {
        var totoLV = GameDatabase.GetInstance().TextAssetLanguageName("tutorial");

        // Marks the tutorial as running for other code; CloseTuto clears the flag.
        GameManager.TutorialBool = true;
        NGUITools.SetActive(TutoList[0].gameObject, true);

        var o = (Resources.Load(totoLV) as TextAsset);
        jText = JSONObject.Parse(o.text);

        // Step 0 has no click before it, so its reward is shown here; for example, rwd "1,0,1"
        // shows rewards for steps 0 and 2.
        bool eon = jText[TutoName].Obj["text"].Obj["rwd"].Str.Split(',')[0] == "1";

        if(eon)
        {   
            RewardPs[0].transform.localPosition = TutoList[0].GetComponentInChildren<UIEventTrigger>().transform.localPosition;
            NGUITools.SetActive(RewardPs[0].gameObject, true);
        }
    }

    /// <summary>
    /// The step number comes from the clicked object's name, so a name of "3" means step 3. The
    /// step's action runs first. Then the clicked step's reward flies if flagged, the next step's
    /// reward is placed if flagged, and panel n+1 is shown before panel n is hidden. On the last
    /// step only the reward flies and CloseTuto is scheduled.
    /// </summary>
    public void ClickNextTotu(GameObject toto_num)
    {
        int nownumm = int.Parse(toto_num.name);

        ClickEvent(TutoName, nownumm);
       
        // For example, with 5 panels, steps 0 to 3 advance and step 4 ends the tutorial.
        if (nownumm < TutoList.Length - 1)
        {
            bool yaon = jText[TutoName].Obj["text"].Obj["rwd"].Str.Split(',')[nownumm] == "1";
            if (yaon)
            {
                RewardPs[nownumm].StartITween();
            }
            // The rwd list needs one flag per panel, because index n+1 is read here.
            bool eon = jText[TutoName].Obj["text"].Obj["rwd"].Str.Split(',')[nownumm+1] == "1";

            if (eon)
            {
                RewardPs[nownumm + 1].transform.localPosition = TutoList[nownumm+1].GetComponentInChildren<UIEventTrigger>().transform.localPosition;
                NGUITools.SetActive(RewardPs[nownumm+1].gameObject, true);
            }

            NGUITools.SetActive(TutoList[nownumm + 1].gameObject, true);
            NGUITools.SetActive(TutoList[nownumm].gameObject, false);
            
        }
        else
        {
            bool yaon = jText[TutoName].Obj["text"].Obj["rwd"].Str.Split(',')[nownumm] == "1";
            if (yaon)
            {
                RewardPs[nownumm].StartITween();
            }

            // Closing is delayed by one second; a reward flight at TutoReward's default 0.25
            // seconds ends within that time.
            Invoke("CloseTuto", 1f);
        }
    }

    /// <summary>
    /// Switches on the TutoName field, not on the tutoName argument; the argument is only passed on
    /// in the recursive call. Steps with no matching case do nothing.
    /// </summary>
    void ClickEvent(string tutoName, int click_idx)
    {
        switch (TutoName)
        {
            case "f_in_game":
                // In f_in_game, step 2 triggers one sword reinforcement.
                if (click_idx == 2)
                {
                    GameManager.gm.SwordReinforceCorutin(1);
                }
                break;
            case "f_costume":
                // Reads the current costume tab, panel and rating before any step changes them.
                // dName is the data key for the tab's equipped item, and dLastNum is the value
                // stored at index 0 of that key before this step.
                int nowCosTap = GameManager.gm.mCostumeTapInfo.nowSelectTap;
                int nowCosPanelNum = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
                int nowCosPaneTrueNum = GameManager.gm.mCostumeTapInfo.nowSelectRating;

                string dName = (string)GameDatabase.GetInstance().gInfoValue.GetCostumeTypeCount(nowCosTap + 1)[1];
                int dLastNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData(dName, 0));

                switch (click_idx)
                {
                    // Step 1 selects costume panel number 30 for the steps that follow.
                    case 1:                    
                        //머리
                        GameManager.gm.mCostumeTapInfo.nowSelectNumber = 30;
                        GameManager.gm.mCostumeTapInfo.SelectInfo();
                        break;
                    case 2:
                        // Step 2 equips the item. It writes the selected panel to the tab's data
                        // key and sets userData0 index 31 to "1", then refreshes the hat slot, the
                        // shown info and the costume panel.
                        string ccdName = GameManager.gm.mCostumeTapInfo.constDataName[GameManager.gm.mCostumeTapInfo.nowSelectTap];

                        GameDatabase.GetInstance().DictionarySetData(ccdName, 0, nowCosPanelNum.ToString());
                        GameDatabase.GetInstance().DictionarySetData("userData0", 31, "1");

                        GameManager.gm.pEquipment.SetEquipmentWear("hat");
                        GameManager.gm.ViewInfoRefresh();
                        GameManager.gm.mCostumeTapInfo.CostumeWearUpdate(nowCosTap + 1, nowCosPanelNum, dLastNum);
                        GameManager.gm.mCostumeTapInfo.SelectInfo();
                        break;
                    // Step 4 reverses step 2 by clearing the equipped value and setting userData0
                    // index 31 to "0".
                    case 4:
                        //머리
                        GameDatabase.GetInstance().DictionarySetData(dName, 0, "0");
                        GameDatabase.GetInstance().DictionarySetData("userData0", 31, "0");
                        GameManager.gm.pEquipment.SetEquipmentWear("hat");
                        GameManager.gm.ViewInfoRefresh();
                        GameManager.gm.mCostumeTapInfo.CostumeReleaseInfoUpdate(nowCosTap + 1, dLastNum);
                        GameManager.gm.mCostumeTapInfo.SelectInfo();
                        break;
                    case 7:
                        GameManager.gm.mCostumeTapInfo.cbt.CostumeButtonTapChange(CostumeTag.TapArrowMaking);
                        break;
                    case 11:
                        GameManager.gm.mCostumeTapInfo.cbt.CostumeButtonTapChange(CostumeTag.TapArrowAbility);
                        break;
                    case 12:

                        break;
                    case 13:

                        break;
                    // Step 14 switches to the buy-select tab, runs step 2 again (which reads the
                    // selection afresh) and sends the user info.
                    case 14:
                        GameManager.gm.mCostumeTapInfo.cbt.CostumeButtonTapChange(CostumeTag.TapArrowBuySelect);
                        ClickEvent(tutoName,2);
                        NetworkManager.Instance.UserInfoSender();
                        break;
                }
                break;
            case "f_day_dungeon":
                // In f_day_dungeon, step 2 finds which of the five dg_enter_day entries lists the
                // server's current day and opens that dungeon tab. For example, if entry 2 (i = 3)
                // is "3,6" and the day is 6, n is 3 and tab 2 opens. If no entry matches, n stays
                // 0 and tab -1 is requested.
                if (click_idx == 2)
                {
                    int n = 0;
                    int count_dg = 6;
                    int myNowAdvLevel = NetworkManager.Instance.first_svNowDay;

                    for (int i = 1; i < count_dg; i++)
                    {
                        var split_text = NetworkManager.Instance.dg_enter_day[i - 1].Split(',');
                        for (int k = 0; k < split_text.Length; k++)
                        {
                            if (myNowAdvLevel == int.Parse(split_text[k]))
                            {
                                n = i;
                                // The inner break only leaves the day list; the outer check then
                                // stops the scan at the first match.
                                break;
                            }
                        }
                        if (n > 0)
                            break;
                    }

                    GameManager.day_DglevelInit.DayDg_LvNumber = -1;
                    GameManager.gm.POPUP_CLOSE(GameManager.tap_dg_choice.gameObject, 0);
                    GameManager.gm.DayDungeonListTap(n - 1);
                }
                break;
            case "f_jewelry":

                // The stored sword level at userData0 index 0, minus one, is converted by
                // SsSwordLvAtlasLv; the result picks the sword in steps 14 and 20.
                int tempSwordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0)) - 1;
                int SsSlv = GameDatabase.GetInstance().SsSwordLvAtlasLv(tempSwordLevel);

                switch (click_idx)
                {
                    case 7:

                        // Step 7 selects jewel index 4 at level 1 with its current count, then
                        // clears the old selection sprite.
                        int MaxJidx = NewJewelryDataBase.GetCount(4, 1);

                        GameManager.gm.JewelrySelect(4, 1, MaxJidx);

                        if (GameManager.jryInit.now_sel_jry != null)
                        {
                            GameManager.jryInit.now_sel_jry.spriteName = "No";
                        }
                        break;
                    case 8:
                        GameManager.gm.JewelrySelectWearing();
                        GameManager.gm.JewelryTapMng(0, 1);
                        break;

                    case 14:
                        // Step 14 selects sword SsSlv + 1 and refreshes its info, unless
                        // SelectSwordNumber already equals SsSlv.
                        if (GameManager.Jry_Sword_Init.SelectSwordNumber != SsSlv)
                        {
                            GameManager.Jry_Sword_Init.SelectSwordNumber = SsSlv + 1;
                            GameManager.Jry_Sword_Init.JewelrySelectSwordBottomInfo(SsSlv + 1, 1);
                        }
                        break;
                    case 15:
                        // Step 15 adds a jewel, then finds the first sword entry whose ss_level
                        // matches slot 1's level. If that entry's first slot is closed (-1), it
                        // opens the slot by setting it to "0" and sends that level to the server.
                        NewJewelryDataBase.SwordJewelryAdd(0);

                        JSONObject nowSsData = NewJewelryDataBase.NowSwordSlotInfo(1);
                        int nowSsLevel = int.Parse(nowSsData["ss_level"].Str);

                        for (int i = 0; i < NewJewelryDataBase.nJewelryData_Sword.Length; i++)
                        {
                            int tempSsLevel = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj["ss_level"].Str);
                            if (tempSsLevel == nowSsLevel)
                            {
                                int tempSsSlot1 = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj["ss_slot1"].Str);
                                if (tempSsSlot1 == -1)
                                {
                                    NewJewelryDataBase.nJewelryData_Sword[i].Obj["ss_slot1"] = "0";
                                    NetworkManager.Instance.NewJewelrySwordUpdateSender(nowSsLevel);
                                }
                                break;
                            }
                        }
                        break;
                    case 18:
                        // Step 18 hides the hole-add buttons before adding the hole.
                        NGUITools.SetActive(GameManager.Sword_HoleAdd.button_root, false);
                        NewJewelryDataBase.SwordHoleAdd(1, 0);
                        break;
                    case 20:
                        GameManager.Jry_Sword_Init.JewelrySelectSwordBottomInfo(SsSlv + 1, 1);
                        GameManager.gm.POPUP_CLOSE(GameManager.Sword_HoleAdd.gameObject, 0);
                        break;
                    case 22:
                        NewJewelryDataBase.SwordJewelryAdd(0);
                        break;
                }
                break;
            case "f_making":
                switch(click_idx)
                {
                    // In f_making, step 4 opens making list 0 and rebuilds it, step 6 selects item
                    // 0, and step 10 opens list 1.
                    case 4:
                        GameManager.gm.MakingListPanel(0);
                        GameManager.making_popup.m_init.MakingListStart();
                        GameManager.making_popup.m_init.making_sm.MakingImteList();
                        GameManager.gm.making_InDt.MakingPastComplete();
                        break;
                    case 6:
                        GameManager.making_popup.m_init.making_sm.idx = 0;
                        GameManager.making_popup.m_init.making_sm.MakingImteList();
                        GameManager.making_popup.m_init.MakingSelectBg();
                        break;
                    case 10:
                        GameManager.gm.MakingListPanel(1);
                        break;
                    default:
                        break;
                }

                break;
            default:break;
        }
    }

    /// <summary>
    /// Clears the running flag before closing the tutorial popup.
    /// </summary>
    void CloseTuto()
    {
        GameManager.TutorialBool = false;
        GameManager.gm.POPUP_CLOSE(this.gameObject, 0);
    }
}
