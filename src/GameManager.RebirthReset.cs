/*
 * Runs the rebirth cycle and the popups and input handling around it. Juvenescence checks the
 * player state, builds the reward popup, plays the revive animation and schedules
 * RebirthExecution. RebirthExecution adds the relic reward, the deco reward and the rebirth count
 * into userData0, then calls RebirthDataAllReset, which rewrites most saved dictionaries to
 * starting values and uploads them. RebirthRandomExtract spends relics to fill one random empty
 * relic slot. The rebirthTime flag, the shared sb builder and the cached popup fields tie these
 * steps together; the rest handles roulette, ranking, absence rewards, the back key, auto skills
 * and quest badges.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;          // need library~!
using Com.Priraro.GooglePerfab;
using System.Runtime.CompilerServices;
using ScottGarland;
using Quavenia.AttributeSystem;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Instantiates the roulette popup only on the first call and caches both the object and its
    /// Roulette component; AppEscapeKeyDown reads that component to ignore the back key while it
    /// spins. Every call then opens the cached popup.
    /// </summary>
    public void RouletteTap()
    {
        if (Tap_Roulette == null)
        {
            GameObject tapInit = (GameObject)Instantiate(GameDatabase.LoadPrefab("popup_roulette"));
            tapInit.transform.parent = swordUiBoxPnt.transform;
            PrefabCreatePRSDefalt(tapInit);
            Tap_Roulette = tapInit;
            _roulette = tapInit.GetComponent<Roulette>();
        }
        POPUP_OPEN(Tap_Roulette);
    }

    /// <summary>
    /// Starts a rebirth only when RecoveryStateCheck passes and no rebirth, map move or update
    /// pause is active. rebirthTime is set here and cleared again by RebirthRewardGetButton, so a
    /// second tap during the animation returns at once.
    /// </summary>
    public void Juvenescence()
    {
        if (RecoveryStateCheck())
        {
            if (rebirthTime || MapMove || updateActionPause)
                return;

            // A bomb attack or a running player is interrupted by forcing both helper states to
            // OFF before the revive animation starts.
            if (K_s == KANGTA_State.BOM_ATTACK || G_s == GRIGI_State.BOM_ATTACK || animation_Player.IsPlaying("P_run"))
            {
                K_s = KANGTA_State.OFF;
                G_s = GRIGI_State.OFF;
            }

            // Only indexes 0, 2 and 4 pass the even check, so only those progress bars stop their
            // speed-up; indexes 1 and 3 are left running.
            for (int i = 0; i < 5; i++)
            {
                if ((i % 2) == 0)
                    updateProgBar[i].RecoveryX2X5SpdUpStop();
            }

            label_skill_bottom_onoff[0].text = string.Empty;
            label_skill_bottom_onoff[1].text = string.Empty;
            label_skill_bottom_onoff[2].text = string.Empty;

            int[] JvInfo = GameDatabase.GetInstance().gInfoValue.JuvenInfo(-1);

            // A new reward popup is instantiated on every rebirth and its two labels are found by
            // child name. It stays hidden until RebirthExecution opens it, so this method must run
            // before that one.
            GameObject rebPoint = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_Recovery_Reb_Point"));
            rebPoint.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(rebPoint);

            Transform[] theTransforms = rebPoint.GetComponentsInChildren<Transform>();
            foreach (Transform child in theTransforms)
            {
                if (child.name == "Label_Relice_text")
                {
                    Label_Relice_text = child.GetComponent<UILabel>();
                }
                if (child.name == "Label_Deco_text")
                {
                    Label_Deco_text = child.GetComponent<UILabel>();
                }
            }

            popup_Relice_Reb_Point = rebPoint;
            NGUITools.SetActive(popup_Relice_Reb_Point, false);

            // reward
            long getRliceCnt = GameDatabase.GetInstance().gInfoValue.JuvenAllRewardRelics();
            // The n0 format groups thousands and drops decimals; for example 1234567 becomes
            // "1,234,567" in a culture that uses commas.
            string relicTxt = string.Format("{0:n0}", getRliceCnt);
            int swordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
            int swordRating = GameDatabase.GetInstance().SwordRating(swordLevel);
            // Entries 393 and 441 of the etc_string table are placed before and after the relic
            // count.
            string relicFront = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[393];
            string relicBack = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[441];
            Color32 swordColor = color_SwordText[swordRating];
            string swordHex = ToHexString(swordColor);

            // Each label here is built with the shared sb, and StringBuilderRemove is called
            // before each build; the same pattern appears throughout the file.
            StringBuilderRemove();
            // The count is wrapped in an NGUI colour tag and closed with [-], so only the number
            // is tinted and the text around it keeps the label colour.
            Label_Relice_text.text = sb.Append(relicFront).Append("[00C9FFFF]").Append(relicTxt).Append("[-]").Append(relicBack).ToString();

            string decoFront = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[168];
            string decoBack = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[441];
            string decoTxt = string.Format("{0:n0}", GameDatabase.GetInstance().gInfoValue.DecoReward());

            StringBuilderRemove();
            // The deco line uses the same colour wrapping, with entry 168 of tap_text before the
            // amount and the same etc_string entry 441 after it.
            Label_Deco_text.text = sb.Append(decoFront).Append("[00C9FFFF]").Append(decoTxt).Append("[-]").Append(decoBack).ToString();

            rebirthTime = true;
            animation_Player.Play("revive1");
            NGUITools.SetActive(ETC_ANIMATION[0].gameObject, true);
            ETC_ANIMATION[0].Play("rebirth_screen");

            // Invoke counts scaled time, so multiplying by Time.timeScale keeps the wait near 1.5
            // real seconds. For example, at timeScale 2 the delay is 3 scaled seconds, and these
            // pass in 1.5 real seconds.
            Invoke("RebirthExecution", Time.timeScale * 1.5f);

            // The confirm and notice popups are closed only after the delayed execution has been
            // scheduled.
            POPUP_CLOSE(rebConfPopUp, 0);
            POPUP_CLOSE(OBJ_Notic, 0);
            LoadingClose();
        }
    }

    /// <summary>
    /// Runs once the revive delay has passed. With no internet it only ends the rebirth state
    /// through RebirthRewardGetButton, so no reward is granted and no data is reset offline.
    /// </summary>
    private void RebirthExecution()
    {
        animation_Player.Play("P_idle");

        if (!NetworkManager.Instance.InternetReachability())
        {
            RebirthRewardGetButton();
            return;
        }
        // bossstatecheck
        if (mBossAttackStart)
        {
            if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
                MainKangtaGrigiButtonImage(0);

            mBossUpdate = false;
            mBossAttackStart = false;
            bossAttackTime = 0.0f;

            NGUITools.SetActive(ETC_GAMEOBJECT[3], false);
        }

        // Any pending BossDirectButtonOn call is cancelled, so a delayed boss button cannot
        // reappear after the reset.
        CancelInvoke("BossDirectButtonOn");

        if (object_boss_direct.activeSelf)
        {
            NGUITools.SetActive(object_boss_direct, false);
        }

        // reward		// calcu //
        long getRliceCnt = GameDatabase.GetInstance().gInfoValue.JuvenAllRewardRelics();
        string decoTxt = string.Format("{0:n0}", getRliceCnt);
        int swordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

        // reliccnt update
        long getRliceAllCnt = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
        // The reward is added to the stored relic balance at userData0 index 1; for example, 500
        // stored plus 120 earned writes "620". RebirthRandomExtract spends from this same index.
        long totalReward = getRliceAllCnt + getRliceCnt;

        GameDatabase.GetInstance().DictionarySetData("userData0", 1, totalReward.ToString());

        // decosPoint refresh
        long decoAllCnt = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
        // Deco points at index 28 are accumulated in the same way, using the value of DecoReward.
        long totalDecoReward = decoAllCnt + GameDatabase.GetInstance().gInfoValue.DecoReward();

        GameDatabase.GetInstance().DictionarySetData("userData0", 28, totalDecoReward.ToString());

        // rebirth cnt ++
        int rebCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        // The count is raised before RebirthDataAllReset runs. That method writes indexes 1, 22
        // and 28 back unchanged, so the rewards and the count survive the reset.
        GameDatabase.GetInstance().DictionarySetData("userData0", 22, (rebCnt + 1).ToString());

        #region -------refresh-------
        // data all reset.. 
        RebirthDataAllReset();       
        #endregion

        IllustType("rebirth", true);

        // After one scaled second, RebirthRewardGetButton hides the rebirth screen and clears
        // rebirthTime.
        Invoke("RebirthRewardGetButton", Time.timeScale * 1.0f);

        POPUP_OPEN(popup_Relice_Reb_Point);

        int[] JvInfo = GameDatabase.GetInstance().gInfoValue.JuvenInfo(-1);

        // An extra diamond reward of JvInfo[4] is saved and shown only when both JvInfo[4] and
        // JvInfo[1] differ from -1.
        if (JvInfo[4] != -1 && JvInfo[1] != -1)
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, JvInfo[4], 0, true);
            // Makes sure the reward popup and its three cached labels exist before the lines below
            // write to them.
            KhcRatingRewardPopUp();

            string JP = GameDatabase.EtcStringLoad("etc_string", 480);
            string ja = GameDatabase.EtcStringLoad("etc_string", 58);
            string txt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("juven_rt")[JvInfo[0]];

            StringBuilderRemove();

            // The label holds two text pieces around the line chosen by JvInfo[0], then a new line
            // and the amount, for example "x3".
            JuvenPotionReward.text = sb.Append(JP).Append(" ").Append(txt).Append(" ").Append(ja).Append("\n").Append("x").Append(JvInfo[4]).ToString();

            Juven_Icon.spriteName = "diamond_bigsize";
            Juven_Icon.MakePixelPerfect();
            popup_Juven_Rwd_Point.GetComponent<ButtonMng>().etcString = "diamond";

            // The text tables store line breaks as the two characters backslash and n; Replace
            // turns them into real line breaks.
            JuvenInText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("recov_rt_text")[JvInfo[0]].Replace(@"\n", "\n");

            POPUP_OPEN(popup_Juven_Rwd_Point);
        }
    }

    /// <summary>
    /// Ends the rebirth state by hiding the rebirth screen animation and ETC_GAMEOBJECT[10] and
    /// clearing rebirthTime, so Juvenescence accepts the next tap. It is called directly on the
    /// offline path and later by Invoke on the online path.
    /// </summary>
    private void RebirthRewardGetButton()
    {
        NGUITools.SetActive(ETC_ANIMATION[0].gameObject, false);
        NGUITools.SetActive(ETC_GAMEOBJECT[10].gameObject, false);
        rebirthTime = false;
    }

    /// <summary>
    /// Creates the reward popup once and caches its result label, icon sprite and text label by
    /// child name. It does not open the popup; the caller does that after filling the labels.
    /// </summary>
    public void KhcRatingRewardPopUp()
    {
        if (popup_Juven_Rwd_Point == null)
        {
            GameObject JRP = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_Recovery_Reward"));
            JRP.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(JRP);

            Transform[] theTransforms = JRP.GetComponentsInChildren<Transform>();
            foreach (Transform child in theTransforms)
            {
                if (child.name == "Label_result0")
                {
                    JuvenPotionReward = child.GetComponent<UILabel>();
                }
                if (child.name == "Sprite_rwd_icon")
                {
                    Juven_Icon = child.GetComponent<UISprite>();
                }
                if (child.name == "label_text")
                {
                    JuvenInText = child.GetComponent<UILabel>();
                }
            }

            popup_Juven_Rwd_Point = JRP;
        }
    }

    /// <summary>
    /// Builds the relic result popup and caches its sprite and two labels by child name. Any child
    /// named effect_explosion is added to obj_Optimization. RebirthRandomExtract calls this only
    /// when rebirthsuccessPopup is null.
    /// </summary>
    private void RelicResultPopUpCreate()
    {
        GameObject Rpop = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_rebirth_notic"));

        Rpop.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(Rpop);
        rebirthsuccessPopup = Rpop;

        Transform[] theTransforms = Rpop.GetComponentsInChildren<Transform>();

        foreach (Transform child in theTransforms)
        {
            if (child.name == "Sprite_RebirthResult")
            {
                sprite_Rebirth = child.GetComponent<UISprite>();
            }
            if (child.name == "Label_info_text")
            {
                label_Rebirth = child.GetComponent<UILabel>();
            }
            if (child.name == "Label_Reb_mainTxt")
            {
                Label_Reb_mainTxt = child.GetComponent<UILabel>();
            }
            if (child.name == "effect_explosion")
            {
                obj_Optimization.Add(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Draws one relic. It charges a price that depends on how many relics are already owned, picks
    /// a random empty slot in userData3, marks it owned, shows the result and reports it to the
    /// server.
    /// </summary>
    public void RebirthRandomExtract()
    {
        if (rebirthsuccessPopup == null)
            RelicResultPopUpCreate();

        // The candidate collections are cleared first, so slots gathered by a previous draw are
        // not offered again.
        temp_rebirth.Clear();
        tempKey.Clear();


        // relics count check...
        long RebirthAllCnt = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));

        // A balance of zero or less is written back as "0", and the draw stops after refreshing
        // the sell check.
        if (RebirthAllCnt <= 0)
        {
            GameDatabase.GetInstance().DictionarySetData("userData0", 1, "0");
            equipInit_relic.RebirthSellCheck();
            return;
        }

        // userData3 holds 40 relic slots. Each slot whose value is 0 becomes a candidate, and
        // temp_rebirth maps the slot to that value.
        for (int i = 0; i < 40; i++)
        {
            int rt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));

            if (rt == 0)
            {
                temp_rebirth.Add(i, rt);
                tempKey.Add(i);
            }
        }

        // When every slot is already filled, there is nothing to draw and nothing is charged.
        if (tempKey.Count <= 0)
            return;

        // intAllCnt counts the filled slots and selects the price from rebirth_all_cnt. For
        // example, with 3 relics owned, entry [3] is the price.
        int intAllCnt = 0;
        for (int i = 0; i < 40; i++)
        {
            if (GameDatabase.GetInstance().DictionaryGetData("userData3", i) != "0")
            {
                intAllCnt++;
            }
        }
        long RebirthCnt = long.Parse(
            GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_all_cnt")[intAllCnt]
            );

        // If the balance is below the price, nothing is spent and only the sell check is
        // refreshed.
        if (RebirthAllCnt < RebirthCnt)     // decrease
        {
            equipInit_relic.RebirthSellCheck();
            return;
        }
        // The integer Random.Range excludes its maximum, so every index from 0 to Count - 1 is
        // equally likely.
        int rKey = tempKey[UnityEngine.Random.Range(0, tempKey.Count)];
        // Only zero-valued slots are candidates, so restKey is 0 and the slot is written as 1
        // below.
        int restKey = temp_rebirth[rKey];

        // The relics_info and rebirth_name tables are read one entry past the slot number; slot 0
        // reads entry 1.
        label_Rebirth.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("relics_info")[rKey + 1].Replace(@"\n", "\n");
        Label_Reb_mainTxt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_name")[rKey + 1].ToString();

        StringBuilderRemove();
        // The result icon name is "top_buff_" followed by the slot number, for example
        // "top_buff_7".
        sprite_Rebirth.spriteName = sb.Append("top_buff_").Append(rKey).ToString();
        sprite_Rebirth.MakePixelPerfect();

        //relics cnt save
        GameDatabase.GetInstance().DictionarySetData("userData0", 1, (RebirthAllCnt - RebirthCnt).ToString());

        int test = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", rKey));
        // The new slot value is saved after the price is deducted from userData0 index 1.
        GameDatabase.GetInstance().DictionarySetData("userData3", rKey, (restKey + 1).ToString());

        POPUP_OPEN(rebirthsuccessPopup);
        RebirthRefresh();
        equipInit_relic.RebirthPopOnRefresh();
        ViewInfoRefresh();
        equipInit_relic.rbt_Bmng.bt = ButtonTag.None;

        // The server receives an insert, then an update for the same slot and amount, then the
        // user info with the new balance.
        NetworkManager.Instance.RelicInsertSender(rKey, 1);
        NetworkManager.Instance.RelicUpdateSender(rKey, 1);
        NetworkManager.Instance.UserInfoSender();

        equipInit_relic.RebirthSellCheck();
    }

    /// <summary>
    /// Asks rDataReturn to reload relic data so that the slot just filled takes effect.
    /// </summary>
    private void RebirthRefresh()
    {
        GameDatabase.GetInstance().rDataReturn.RelicsIn();
    }

    /// <summary>
    /// Sets the head sprite to "head_" plus the count from HeadSpriteCnt; a count of 5 gives
    /// "head_5".
    /// </summary>
    public void PlayerHead()
    {
        // 1 ~ (max) head_'hair.cnt'
        int CheckLevel = GameDatabase.GetInstance().gInfoValue.HeadSpriteCnt();

        StringBuilderRemove();
        pEquipment.pHead.spriteName = sb.Append("head_").Append(CheckLevel).ToString();
    }

    /// <summary>
    /// Opens the rank list that RankDataList creates; this must not run before the list exists.
    /// </summary>
    public void RankTapOpen()
    {
        gm.POPUP_TapList_OPEN(RankTotalClass.RankTop100_gObj);
    }

    /// <summary>
    /// Creates the rank list hidden on the first call and returns early while it is visible.
    /// Otherwise it closes the open tap lists and requests the top 100 from the server. It never
    /// opens the list itself.
    /// </summary>
    public void RankDataList()
    {
        if (RankTotalClass.RankTop100_gObj == null)
        {
            GameObject tapInit = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("tap_rank1_list"));
            tapInit.transform.parent = swordUiBoxPnt.transform;
            PrefabCreatePRSDefalt(tapInit);
            RankTotalClass.total_rank_init = tapInit.GetComponentInChildren<Rank1_Init>();
            RankTotalClass.RankTop100_gObj = tapInit;
            NGUITools.SetActive(tapInit, false);
        }
        else if (RankTotalClass.RankTop100_gObj.activeSelf)
        {
            return;
        }
        gm.POPUP_TapList_CLOSE();

        NetworkManager.Instance.RankTop100EndSender();
    }

    /// <summary>
    /// Returns to starting values all saved progress except what a rebirth keeps. It does nothing
    /// offline. It runs after RebirthExecution has added the rewards, so the balances it copies
    /// back already include them.
    /// </summary>
    private void RebirthDataAllReset()
    {
        if (!NetworkManager.Instance.InternetReachability())
            return;

        GameDatabase.GetInstance().AnalyticsCustomEvent("rebirth");

        // The temporary item buffs for attack speed and power are cleared, so they do not carry
        // into the new run.
        itemAttackSpd = 0.0f;
        itemAttackPowerX2 = 0.0f;
        itemAttackPowerX5 = 0.0f;

        // Adds to quest counter 19 once per rebirth.
        GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(19);

        Rebirth_google_Achievement();

        #region swordData
        // level
        GameDatabase.GetInstance().DictionarySetData("userData0", 0, "1");
        // reliceall
        GameDatabase.GetInstance().DictionarySetData("userData0", 1, GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
        // Indexes written with their own current value are kept unchanged, including the relic
        // balance at 1, the rebirth count at 22 and deco points at 28. Indexes given a literal are
        // reset. Indexes 6 and 11 are kept here but set to "0" near the end of this method.
        GameDatabase.GetInstance().DictionarySetData("userData0", 2, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 3, GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
        GameDatabase.GetInstance().DictionarySetData("userData0", 4, GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
        GameDatabase.GetInstance().DictionarySetData("userData0", 5, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 6, GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
        GameDatabase.GetInstance().DictionarySetData("userData0", 7, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 8, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 9, "1");
        GameDatabase.GetInstance().DictionarySetData("userData0", 10, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 11, GameDatabase.GetInstance().DictionaryGetData("userData0", 11));
        GameDatabase.GetInstance().DictionarySetData("userData0", 12, GameDatabase.GetInstance().DictionaryGetData("userData0", 12));
        GameDatabase.GetInstance().DictionarySetData("userData0", 13, "1");
        GameDatabase.GetInstance().DictionarySetData("userData0", 14, GameDatabase.GetInstance().DictionaryGetData("userData0", 14));
        GameDatabase.GetInstance().DictionarySetData("userData0", 15, GameDatabase.GetInstance().DictionaryGetData("userData0", 15));
        GameDatabase.GetInstance().DictionarySetData("userData0", 16, GameDatabase.GetInstance().DictionaryGetData("userData0", 16));
        GameDatabase.GetInstance().DictionarySetData("userData0", 17, GameDatabase.GetInstance().DictionaryGetData("userData0", 17));
        GameDatabase.GetInstance().DictionarySetData("userData0", 18, GameDatabase.GetInstance().DictionaryGetData("userData0", 18));
        GameDatabase.GetInstance().DictionarySetData("userData0", 19, GameDatabase.GetInstance().DictionaryGetData("userData0", 19));
        GameDatabase.GetInstance().DictionarySetData("userData0", 20, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 21, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 22, GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        GameDatabase.GetInstance().DictionarySetData("userData0", 23, GameDatabase.GetInstance().DictionaryGetData("userData0", 23));
        GameDatabase.GetInstance().DictionarySetData("userData0", 24, GameDatabase.GetInstance().DictionaryGetData("userData0", 24));
        GameDatabase.GetInstance().DictionarySetData("userData0", 25, GameDatabase.GetInstance().DictionaryGetData("userData0", 25));
        GameDatabase.GetInstance().DictionarySetData("userData0", 26, GameDatabase.GetInstance().DictionaryGetData("userData0", 26));
        GameDatabase.GetInstance().DictionarySetData("userData0", 27, GameDatabase.GetInstance().DictionaryGetData("userData0", 27));
        GameDatabase.GetInstance().DictionarySetData("userData0", 28, GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
        GameDatabase.GetInstance().DictionarySetData("userData0", 29, GameDatabase.GetInstance().DictionaryGetData("userData0", 29));
        GameDatabase.GetInstance().DictionarySetData("userData0", 30, GameDatabase.GetInstance().DictionaryGetData("userData0", 30));
        GameDatabase.GetInstance().DictionarySetData("userData0", 31, GameDatabase.GetInstance().DictionaryGetData("userData0", 31));
        GameDatabase.GetInstance().DictionarySetData("userData0", 32, GameDatabase.GetInstance().DictionaryGetData("userData0", 32));
        GameDatabase.GetInstance().DictionarySetData("userData0", 33, GameDatabase.GetInstance().DictionaryGetData("userData0", 33));
        GameDatabase.GetInstance().DictionarySetData("userData0", 34, GameDatabase.GetInstance().DictionaryGetData("userData0", 34));
        GameDatabase.GetInstance().DictionarySetData("userData0", 35, GameDatabase.GetInstance().DictionaryGetData("userData0", 35));
        GameDatabase.GetInstance().DictionarySetData("userData0", 36, GameDatabase.GetInstance().DictionaryGetData("userData0", 36));
        GameDatabase.GetInstance().DictionarySetData("userData0", 37, GameDatabase.GetInstance().DictionaryGetData("userData0", 37));
        GameDatabase.GetInstance().DictionarySetData("userData0", 38, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 39, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 40, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 41, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 42, "654815");
        GameDatabase.GetInstance().DictionarySetData("userData0", 43, "0");
        GameDatabase.GetInstance().DictionarySetData("userData0", 44, GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
        #endregion
        #region monster data
        List<string> monsterSaveInfoList = new List<string>();

        // Defaults to city 0, zone 0, level 1 when CityActive1 returns null, so the monster save
        // below always has three values.
        int[] city4 = CityAbility.getInstance().CityActive1();
        if (city4 == null)
        {
            city4 = new int[3];
            city4[0] = 0;
            city4[1] = 0;
            city4[2] = 1;
        }

        StringBuilderRemove();
        // The HP table name is built from the first two values; for example, {0, 0, 1} reads
        // "hp_monster_0_0" at level 1.
        string CheckMonsterHpTxt = sb.Append("hp_monster_").Append(city4[0]).Append("_").Append(city4[1]).ToString();
        BigInteger hpCheck = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(CheckMonsterHpTxt, city4[2]);

        monsterSaveInfoList.Add(city4[0].ToString());
        monsterSaveInfoList.Add(city4[1].ToString());
        monsterSaveInfoList.Add(city4[2].ToString());
        monsterSaveInfoList.Add(hpCheck.ToString());
        // The integer Random.Range excludes 15, so the saved value is between 5 and 14.
        monsterSaveInfoList.Add(UnityEngine.Random.Range(5, 15).ToString());


        for (int i = 0; i < monsterSaveInfoList.Count; i++)
        {
            GameDatabase.GetInstance().DictionarySetData("userData1", i, monsterSaveInfoList[i]);
        }

        List<string> CostTen = new List<string>();
        List<int> costDt = new List<int>();
        //cost save
        for (int i = city4[2]; i <= 18; i++)
        {
            // Lists every value from the current level up to 18 inclusive; a level of 1 gives 18
            // entries, "1" through "18".
            CostTen.Add(i.ToString());
        }

        // userData2 is emptied first, so entries left from a longer earlier list do not remain
        // after the new, shorter one.
        if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
        {
            GameDatabase.GetInstance().userDicData["userData2"].Clear();
        }

        for (int i = 0; i < CostTen.Count; i++)
        {
            GameDatabase.GetInstance().DictionarySetData("userData2", i, CostTen[i]);
        }
        #endregion
        #region overHit
        // The first four userData4 entries become "0" and entries 4 to 11 are rewritten with their
        // current values.
        List<string> itemDataLoad = new List<string>();

        for (int i = 0; i < 4; i++)
        {
            itemDataLoad.Add("0");
        }
        itemDataLoad.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 4));
        itemDataLoad.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 5));
        itemDataLoad.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 6));
        itemDataLoad.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 7));
        itemDataLoad.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 8));
        itemDataLoad.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 9));
        itemDataLoad.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 10));
        itemDataLoad.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 11));


        for (int i = 0; i < itemDataLoad.Count; i++)
        {
            GameDatabase.GetInstance().DictionarySetData("userData4", i, itemDataLoad[i]);
        }
        #endregion
        #region achievemmentReset
        // achiement all cnt reset..
        for (int i = 0; i < 152; i++)
        {
            // All 152 achievement counters in userData6 are reset to "0".
            GameDatabase.GetInstance().DictionarySetData("userData6", i, "0");
        }
        #endregion
        #region QuestLevelCheck
        for (int i = 0; i < 37; i++)
        {
            int level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData7", i));
        }
        #endregion
        #region family refresh
        // Family levels are reset by FamilyClass's own rebirth routine.
        FamilyClass.Rebirth_F_levelReset();
        #endregion
        #region pocket refresh
        // The pocket dictionaries are emptied, the current monster references are dropped and
        // every spawned pocket object is hidden rather than destroyed.
        if (GameDatabase.GetInstance().userDicData.ContainsKey("userData8"))
        {
            GameDatabase.GetInstance().userDicData["userData8"].Clear();
        }
        if (GameDatabase.GetInstance().userDicData.ContainsKey("userData9"))
        {
            GameDatabase.GetInstance().userDicData["userData9"].Clear();
        }

        tempNowFourMonster.Clear();
        now_MonsterObjMng = null;

        NGUITools.SetActive(pocketeCntffect, false);

        if (create_defalt_pocket.Count > 0)
        {
            for (int i = 0; i < create_defalt_pocket.Count; i++)
            {
                NGUITools.SetActive(create_defalt_pocket[i].gameObject, false);
            }
        }
        if (create_boss_pocket.Count > 0)
        {
            for (int i = 0; i < create_boss_pocket.Count; i++)
            {
                NGUITools.SetActive(create_boss_pocket[i].gameObject, false);
            }
        }
        #endregion
        #region refresh PrefSave & LabelTextRefresh
        // Deletes the PlayerPrefs keys "lvupreward0" up to "lvupreward" plus MaxSwordLevel
        // inclusive; a maximum of 100 removes 101 keys, so no level-up reward flag survives.
        for (int i = 0; i <= GameDatabase.GetInstance().gInfoValue.MaxSwordLevel; i++)
        {
            StringBuilderRemove();
            string lvPSDtext = sb.Append("lvupreward").Append(i).ToString();
            PlayerPrefs.DeleteKey(lvPSDtext);
        }
        GameDatabase.GetInstance().DictionarySetData("userData11", 20, "0");
        #endregion

        // StartInfo runs only after all the dictionaries above have been rewritten.
        StartInfo();

        // Both consumable purchase flags are set to 1, and each item is then refreshed through
        // CounsumItemOnOff.
        EncryptedPlayerPrefs.SetInt("userData21_expend1", 1);            // counsumBuy refresh
        EncryptedPlayerPrefs.SetInt("userData21_expend2", 1);

        CounsumItemOnOff(1);            // refresh
        CounsumItemOnOff(2);

        // Indexes 6 and 11 are forced to "0" here, and each write is followed by its refresh call.
        GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
        SwordStonePlusPercentCheck("refresh");
        GameDatabase.GetInstance().DictionarySetData("userData0", 11, "0");
        SwordPotionPlusPercentCheck("refresh");

        // The current DecoRouletteX is stored under before_roulette before the multiplier is reset
        // to 1. Saving and the full upload follow only after every value has changed.
        EncryptedPlayerPrefs.SetInt("before_roulette", NetworkManager.Instance.DecoRouletteX);
        NetworkManager.Instance.DecoRouletteX = 1;
        NetworkManager.Instance.mi_cho_sword = 0;
        GPGServiceDataManager.OnlyPrefabSave();
        NetworkManager.Instance.UserInfoAllSender();
        SwordJewelryMainIcon();

        ToDayQuestClass.SetValueQuest("012");
    }

    /// <summary>
    /// Decides whether to show a purchase offer after a rebirth. A count of 1 always qualifies.
    /// Counts 2 to 9 qualify when a draw from 0 to 99 is below 50, a 50% chance. A count of 0, or
    /// of 10 and up, never qualifies. The offer then appears only when userData0 indexes 15 and 16
    /// are both 0, and a new popup is instantiated each time.
    /// </summary>
    public void FirstRebirthInApp()
    {
        int rebCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        int id = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 15));
        int firmMoreID = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 16));

        int ran = UnityEngine.Random.Range(0, 100);
        bool firstChk = false;

        if (rebCnt == 1)
        {
            firstChk = true;
        }
        else if (rebCnt < 10)
        {
            if (ran < 50)
            {
                firstChk = true;
            }
            else
            {
                firstChk = false;
            }
        }

        if (firstChk && id == 0 && firmMoreID == 0)
        {
            GameObject tapInit = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_first_rebirth_inapp"));
            tapInit.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(tapInit);
            POPUP_OPEN(tapInit);
        }
    }

    /// <summary>
    /// Closes the relic result popup, clears rebirthTime and refreshes the relic sell state.
    /// </summary>
    public void JuvenSuccessClose()
    {
        rebirthTime = false;
        equipInit_relic.RebirthSellCheck();
        POPUP_CLOSE(rebirthsuccessPopup);
    }

    /// <summary>
    /// Loads the Intro scene asynchronously and yields once per frame until it finishes.
    /// </summary>
    IEnumerator Scene()
    {
        AsyncOperation async = Application.LoadLevelAsync("Intro");

        while (!async.isDone)
        {
            float p = async.progress * 100;
            // Progress is scaled to a percentage, raised by 15 and capped at 100; for example, 0.9
            // gives 90 + 15 = 105, which is capped to 100.
            int pRounded = Mathf.RoundToInt(p + 15);
            if (pRounded >= 100)
                pRounded = 100;
            yield return true;
        }
    }

    /// <summary>
    /// Pays for time spent away. OnApplicationQuit stores a Unix timestamp under LongTimeReward,
    /// and this method turns the whole hours since then into a money popup. If the key is empty or
    /// less than one hour has passed, it only writes the key back empty.
    /// </summary>
    private void LongTimeRewardCheck()
    {
        if (EncryptedPlayerPrefs.GetString("LongTimeReward") != string.Empty)
        {
            long saveLongTime = long.Parse(EncryptedPlayerPrefs.GetString("LongTimeReward"));

            long nowTime = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(DateTime.Now);

            long chkTime = nowTime - saveLongTime;
            // Integer division gives whole hours; 10000 seconds gives 166 minutes and then 2
            // hours. The result is capped at 24.
            int TimeCnv = (int)((chkTime / 60) / 60);

            if (TimeCnv > 24)
                TimeCnv = 24;
            if (TimeCnv >= 1)
            {
                GameObject LongTimeReward = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_longtimereward"));
                LongTimeReward.transform.parent = swordUIBoxPopUpParent.transform;
                PrefabCreatePRSDefalt(LongTimeReward);

                Transform[] theTransforms = LongTimeReward.GetComponentsInChildren<Transform>();

                foreach (Transform child in theTransforms)
                {
                    if (child.name == "Label_long_time_reward1")
                    {
                        lab_longtime_result = child.GetComponent<UILabel>();
                    }
                    if (child.name == "Label_long_time_reward2")
                    {
                        lab_longtime_alltext = child.GetComponent<UILabel>();
                    }
                }
                object_LongTimePop = LongTimeReward;

                int swordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
                BigInteger swordPriceLv = (BigInteger)GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(swordLv);
                // The reward is the reinforcement price at the current sword level times the hours
                // away; for example, a price of 300 and 2 hours gives 600.
                BigInteger price = swordPriceLv * TimeCnv;

                lab_longtime_result.text = ConvertMoneyToString(price.ToString());

                int CheckLevel = GameDatabase.GetInstance().gInfoValue.HeadSpriteCnt();
                // The head count is capped at 13, so only the text files intr1 to intr13 are read.
                if (CheckLevel >= 13)
                    CheckLevel = 13;

                StringBuilderRemove();
                string first = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("intr").Append(CheckLevel).ToString())[1];

                string nameStr = string.Empty;
                bool checktXT = false;
                StringBuilderRemove();
                // Copies every character after the first colon, ASCII or full-width; for example,
                // "Title: Name" gives " Name". Later colons are copied as well.
                for (int i = 0; i < first.ToCharArray().Length; i++)
                {
                    if (checktXT)
                        sb.Append(first[i].ToString());

                    if (first[i].ToString() == ":")
                        checktXT = true;

                    else if (first[i].ToString() == "：")
                        checktXT = true;
                }

                nameStr = sb.ToString();
                string secondChk = GameDatabase.EtcStringLoad("etc_string", 515);
                StringBuilderRemove();
                lab_longtime_alltext.text = sb.Append(nameStr).Append(ConvertMoneyToString(price.ToString())).Append(secondChk).ToString();
                // The price text is stored as the name of the button's getObject.
                object_LongTimePop.GetComponent<ButtonMng>().getObject.name = price.ToString();

                POPUP_OPEN(object_LongTimePop);
            }
            else
            {
                EncryptedPlayerPrefs.SetString("LongTimeReward", string.Empty);
            }
        }
        else
        {
            EncryptedPlayerPrefs.SetString("LongTimeReward", string.Empty);
        }
    }
    /// <summary>
    /// Adds the amount to the money total and refreshes its display. It clears the saved timestamp
    /// so the next launch shows no reward until OnApplicationQuit writes a new one. The popup
    /// object is destroyed 0.5 scaled seconds after it is closed.
    /// </summary>
    public void LongTimeReward(BigInteger result)
    {
        CalculationMoneySave(result.ToString(), 1, false);
        MoneyViewRefresh("money");

        etc_sprEffect[0].enabled = true;

        EncryptedPlayerPrefs.SetString("LongTimeReward", string.Empty);

        POPUP_CLOSE(object_LongTimePop);
        Invoke("DestroyLongTimeObj", Time.timeScale * 0.5f);
    }

    private void DestroyLongTimeObj()
    {
        Destroy(object_LongTimePop);
    }

    /// <summary>
    /// Saves local data unless the player has logged out. It always stores the current Unix time,
    /// which LongTimeRewardCheck reads on the next launch.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (!gLogOutTrue)
        {
            GPGServiceDataManager.OnlyPrefabSave();
        }
        EncryptedPlayerPrefs.SetString("LongTimeReward", Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(DateTime.Now).ToString());
    }

    /// <summary>
    /// Handles the back key. It is ignored during the tutorial, options, notices, the roulette
    /// spin, costume making, fever and offline play. With no popups open it closes the open tap
    /// lists, and with popups open it closes the last one. When nothing needed closing, it opens
    /// the exit popup and saves. The push option then decides whether a notification is scheduled
    /// or notification 3 is cancelled.
    /// </summary>
    private void AppEscapeKeyDown()
    {
        if (TutorialBool)
            return;

        if (optionTap.gameObject.activeSelf)
            return;

        if (OBJ_Notic.activeSelf)
            return;

        if (ETC_GAMEOBJECT[2].activeSelf || popup_fur)
            return;

        if (_roulette != null && _roulette.spinning)
            return;

        if (CostumeData.CostumeMakingState)
            return;

        if (GameDatabase.GetInstance().NowFiver)
            return;

        if (!NetworkManager.Instance.InternetReachability())
            return;

        if (popupLIST.Count == 0)
        {
            bool mapFlag = false;

            // Walks backwards so that RemoveAt never shifts entries that have not been visited
            // yet. A city tap also returns the view to the home screen.
            for (int i = popup_Tap_LIST.Count - 1; i >= 0; i--)
            {
                NGUITools.SetActive(popup_Tap_LIST[i], false);
                switch (popup_Tap_LIST[i].name)
                {
                    case "tap_City(Clone)":
                        UI_OriginalHome();
                        break;
                }
                popup_Tap_LIST.RemoveAt(i);
                mapFlag = true;
            }
            if (mapFlag)
            {
                ViewInfoRefresh();
                return;
            }
        }
        else if (popupLIST.Count > 0)
        {
            int num = 0;
            for (int i = 0; i < popupLIST.Count; i++)
            {
                // After the loop, num holds Count - 1, so the most recently added popup is closed.
                num = i;
            }
            ViewInfoRefresh();
            POPUP_CLOSE(popupLIST[num], 1);
            return;
        }
        if (!popupAppEscap.activeSelf)
        {
            POPUP_OPEN(popupAppEscap);
            BackKeyAllDataSave();
        }

        if (PlayerPrefs.GetInt("option_push") == 1)
        {
            LongTimeMoneyPush();
        }
        else
        {
            LocalNotification.CancelNotification(3);
        }
    }

    /// <summary>
    /// Saves locally and then sends the user info and the map info to the server.
    /// </summary>
    private void BackKeyAllDataSave()
    {
        GPGServiceDataManager.OnlyPrefabSave();
        NetworkManager.Instance.UserInfoSender();
        NetworkManager.Instance.MapInfoUpdateSender();
    }

    
    /// <summary>
    /// Fires the first skill only when the auto-skill option is 1.
    /// </summary>
    public void SkillOneAutoAction()
    {
        if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkill == 1)
        {
            SkillOneAttack();
        }
    }

    /// <summary>
    /// Fires the second skill under the same auto-skill condition.
    /// </summary>
    public void SkillTwooAutoAction()
    {
        if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkill == 1)
        {
            SkillTwooAttack();
        }
    }

    /// <summary>
    /// Refreshes the quest popup while it is open. Otherwise it shows or hides the
    /// ETC_GAMEOBJECT[33] badge by whether any quest can be completed, calling SetActive only when
    /// the state changes. nowPopup is cleared once popupLIST is empty.
    /// </summary>
    private void QuestCheck()
    {
        making_InDt.OoraActive();
        
        if (popup_quest != null)
        {
            if (popup_quest.activeSelf)
            {
                popup_questInit.OnEnableStateRefresh();
            }
            else
            {
                if (QuestCompleateCheck() > 0)
                {
                    if (!ETC_GAMEOBJECT[33].activeSelf)
                        NGUITools.SetActive(ETC_GAMEOBJECT[33], true);
                }
                else
                {
                    if (ETC_GAMEOBJECT[33].activeSelf)
                        NGUITools.SetActive(ETC_GAMEOBJECT[33], false);
                }
            }
        }

        if (popupLIST.Count == 0)
            nowPopup = false;
    }

    /// <summary>
    /// Stops at the first completable quest, so it returns only 0 or 1. Quests already at their
    /// maximum level are skipped. A quest counts when its count reaches the entry of its "qu_na"
    /// table at the current level; for example, level 2 with entry [2] of 50 and a count of 60
    /// returns 1.
    /// </summary>
    public int QuestCompleateCheck()
    {
        int ChkCompleate = 0;
        for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.QuestAllCnt; i++)
        {
            int level = GameDatabase.GetInstance().gInfoValue.GetQuestLevel(i);
            int maxLv = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[i]);
            long qstCnt = GameDatabase.GetInstance().gInfoValue.GetQuestCount(i);

            if (level < maxLv)
            {
                StringBuilderRemove();
                string str = sb.Append("qu_na").Append(i).ToString();
                long qst_cnt_val = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(str)[level]);

                if (qstCnt >= qst_cnt_val)
                {
                    ChkCompleate++;
                    break;
                }
            }
        }

        return ChkCompleate;
    }
    /// <summary>
    /// For the "design" type, drops in the amount listed in mk_design_getcnt for that index, plays
    /// the buy effect on the matching shop entry and refreshes the shop data.
    /// </summary>
    public void MakingMetarialBuy(string type, int b_num, int buyCnt)
    {
        switch (type)
        {
            case "design":
                int val = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_design_getcnt")[b_num]);
                making_InDt.MakingDesignDropIn(b_num, val);
                mkshopInit.tempMkDesignMsi[b_num].ani_buy.Play("lvup_eff_list");
                mkshopInit.SetDataRef();
                break;

            case "item":
                break;
        }
    }
}
