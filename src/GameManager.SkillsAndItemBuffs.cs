/*
 * Handles the player's two active skills, the three timed item buffs, the monster health bar and
 * name label, and several popups for GameManager, reading counters and settings from GameDatabase
 * user-data keys and text tables. Each skill checks its cooldown, ActionPauseCheck, the monster's
 * HP and the sword level, then takes damage from SkillDamage, plays an animation picked by the
 * stored skill level, fills damage labels and starts a cooldown read from the "equipSkill_delay"
 * table. Each item method starts its buff when enough is held, or, if the buff is already running,
 * toggles that buff's auto-use flag. RecoveryConfirmPopUp builds the recovery popup once and binds
 * its labels, and RecoveryInfo fills them. CorutineAllStop sets every skill and buff timer to -1.
 */
using UnityEngine;
using System;
using LitJson;
using ScottGarland;

public partial class GameManager : MonoBehaviour {
    #region SKILL
    /// <summary>
    /// Returns without effect while timeSkillOne is above 0, while ActionPauseCheck is true, or
    /// while the current monster's HP is negative (zero HP still passes). It then needs
    /// mGetSwordLevel of at least 10 and K_s in OFF, and sets K_s to ON before anything else runs.
    /// </summary>
    public void SkillOneAttack()
    {
        if (timeSkillOne > 0f)
            return;

        if (ActionPauseCheck())
            return;

        if (now_MonsterObjMng.enemy_hp < 0)
            return;

        if (mGetSwordLevel >= 10 && K_s == KANGTA_State.OFF)
        {
            animation_Player.Play("P_attack4");
            K_s = KANGTA_State.ON;

            BigInteger s_dmg = 0;
            // Argument 0 selects skill one's damage here; SkillTwooAttack passes 2.
            s_dmg = SkillDamage(0);


            // The skill level comes from userData0 key 29 and int.Parse throws on non-numeric
            // text. Levels 0 and 1 share the first animation and level 2 has its own. Any other
            // value plays no skill animation and writes no label, but still counts the quest and
            // starts the cooldown below.
            int skLevelOne = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));
            bool setBool = false;
            // When Active_IDX_35 is true, the labels show the monster's current HP instead of the
            // computed damage. In the level 0/1 case list_skill1_coin is then left at its previous
            // value.
            if (aFamilyDatabase.Active_IDX_35())
            {
                setBool = true;
            }

            switch (skLevelOne)
            {
                case 0:
                case 1:
                    ETC_ANIMATION[1].Play("skill_one_action_01");
                    // Speed 0.8 plays the clip at 80% of normal rate.
                    ETC_ANIMATION[1]["skill_one_action_01"].speed = 0.8f;
                    // The sound plays only when Option_Sound equals 0.
                    if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
                    {
                        SoundMgr.GetInstance.etc_effect[1].Play();
                    }

                    if (setBool)
                    {
                        BigInteger boosMhp = now_MonsterObjMng.enemy_hp;
                        label_skillOne.text = ConvertMoneyToString(boosMhp.ToString());
                    }
                    else
                    {
                        list_skill1_coin = s_dmg;
                        label_skillOne.text = ConvertMoneyToString(s_dmg.ToString());
                    }
                    break;

                case 2:
                    ETC_ANIMATION[5].Play("skill_one_action_2");
                    ETC_ANIMATION[5]["skill_one_action_2"].speed = 1f;

                    // Level 2 splits the damage into two halves with truncating BigInteger
                    // division, so 1001 damage gives 500 on each of the two labels. Unlike levels
                    // 0/1, list_skill1_coin is set to this half even when the HP display is
                    // active.
                    list_skill1_coin = s_dmg / 2;

                    if (setBool)
                    {
                        BigInteger boosMhp = now_MonsterObjMng.enemy_hp / 2;
                        label_skillOne2[0].text = ConvertMoneyToString(boosMhp.ToString());
                        label_skillOne2[1].text = ConvertMoneyToString(boosMhp.ToString());
                    }
                    else
                    {
                        label_skillOne2[0].text = ConvertMoneyToString(list_skill1_coin.ToString());
                        label_skillOne2[1].text = ConvertMoneyToString(list_skill1_coin.ToString());
                    }
                    break;
            }
            // Quest counter 15 belongs to skill one; skill two adds to 16.
            GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(15);

            // userData4 key 4 is an index into the "equipSkill_delay" table. That entry, parsed as
            // a float, becomes both timeSkillOne (which the first guard checks) and progress bar
            // 1's time, so the bar and the cooldown run for the same length.
            int sk_1_num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 4));
            timeSkillOne = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_delay")[sk_1_num]);

            attacktime = 0f;
            updateProgBar[1].mTime = timeSkillOne;
            NGUITools.SetActive(uProgressBar[1].gameObject, true);
        }
    }
    #endregion

    #region MonsterSet
    /// <summary>
    /// nHp is cast to BigInteger, so it must hold a boxed BigInteger or the cast throws. Any
    /// negative value empties the bar. Values that both fit below long.MaxValue take the long path.
    /// Otherwise both are divided by 1,000,000,000 before the ratio is taken. Paths that do not
    /// return early end by writing nHp as text into the label.
    /// </summary>
    public void SetMonsterHp(object nHp, BigInteger dHp)
    {
        if ((BigInteger)nHp < 0 || dHp < 0)
        {
            prog_MonsterHp.value = 0f;
        }
        else if ((BigInteger)nHp < long.MaxValue && dHp < long.MaxValue)
        {

            // Both numbers are read back through their decimal text.
            long nLong = long.Parse(nHp.ToString());
            long dLong = long.Parse(dHp.ToString());

            // While nowPopup is set, a current HP of exactly 10 leaves the bar and the label as
            // they were.
            if (nowPopup)
            {
                if (nLong == 10)
                {
                    return;
                }
            }

            if (nLong <= 0)
            {
                prog_MonsterHp.value = 0f;
                label_MonsterHp.text = "0";
                return;
            }
            else
            {
                // Both sides are scaled by the same 0.1, so the ratio is unchanged: current 250
                // and max 1000 become 25 and 100, and the bar is set to 0.25.
                double current = nLong * 0.1f;
                double max = dLong * 0.1f;
                prog_MonsterHp.value = (float)(current / max);
            }
        }
        else
        {
            // In the large-value branch, any open popup (nowPopup) skips the update entirely.
            if (nowPopup)
            {
                return;
            }
            if ((BigInteger)nHp <= 0)
            {
                prog_MonsterHp.value = 0f;
                label_MonsterHp.text = "0";
                return;
            }
            else
            {
                // Dividing both by 1,000,000,000 brings them into long range for the parse. For
                // example, current 12,000,000,000,000,000,000 and max 24,000,000,000,000,000,000
                // become 12,000,000,000 and 24,000,000,000, which gives 0.5. This branch is also
                // taken when only one of the two values reaches long.MaxValue.
                BigInteger hp_value = (BigInteger)nHp / 1000000000;
                BigInteger d_hpValue = dHp / 1000000000;

                double current = long.Parse(hp_value.ToString()) * 0.1f;
                double max = long.Parse(d_hpValue.ToString()) * 0.1f;
                prog_MonsterHp.value = (float)(current / max);
            }
        }
        // Shows the full, undivided nHp through ConvertMoneyToString. The zero-HP cases return
        // earlier with the label set to "0".
        label_MonsterHp.text = ConvertMoneyToString(nHp.ToString());
    }

    /// <summary>
    /// Picks the name label's source by gType; any game type other than the three checked leaves
    /// the label unchanged. In MapStory the monster is first made fully opaque through
    /// enemy_aAlpha.
    /// </summary>
    public void SetMonsterName()
    {
        if (gType == GameType.MapStory)
        {
            now_MonsterObjMng.enemy_aAlpha.alpha = 1f;
            if (!now_MonsterObjMng.fiverMonster)
            {
                // The map number from userData1 key 1 selects which "monster_name_map_" table is
                // read; for example, map 3 reads "monster_name_map_3".
                int mmm_bbb = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
                // When userData1 key 4 equals enemy_num, entry 19 of the table is shown whatever
                // enemy_num is. Otherwise the entry at enemy_num is shown.
                if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 4)) == now_MonsterObjMng.enemy_num)
                {
                    StringBuilderRemove();
                    label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_").Append(mmm_bbb).ToString())[19];
                }
                else
                {
                    StringBuilderRemove();
                    label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_").Append(mmm_bbb).ToString())[now_MonsterObjMng.enemy_num];
              
                    // enemy_num other than 20 resets the boss head costume. 20 applies it only
                    // while mBossAttackStart is false. With 20 and mBossAttackStart true, neither
                    // call runs.
                    if (now_MonsterObjMng.enemy_num != 20)
                    {
                        now_MonsterObjMng.BossHeadCostumeReset();
                    }
                    else if(now_MonsterObjMng.enemy_num == 20 && !mBossAttackStart)
                    {
                        now_MonsterObjMng.BossHeadCostume();
                    }
                }
            }
            else
            {
                // A fiverMonster ignores the map tables and shows etc_string entry 469.
                label_MonsterName.text = GameDatabase.EtcStringLoad("etc_string", 469);
            }
        }
        else if (gType == GameType.BossDungeon)
        {
            StringBuilderRemove();
            // The boss dungeon always shows entry 20 of the table for the monster's own mapNum.
            label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_").Append(now_MonsterObjMng.mapNum).ToString())[20];
        }
        else if (gType == GameType.DayDungeon)
        {
            StringBuilderRemove();
            // Before the fifth kill the name is entry enemy_num + 1 of the map table. At exactly 5
            // kills the label becomes "Lv", the level number, ", " and the type's name, so level 7
            // gives "Lv7, " followed by that name.
            if (day_dungeon_killCount != 5)
            {
                label_MonsterName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("monster_name_map_").Append(now_MonsterObjMng.mapNum).ToString())[now_MonsterObjMng.enemy_num + 1];
            }
            else if (day_dungeon_killCount == 5)
            {
                string strr = GameDatabase.GetInstance().gInfoValue.DayDg_DataText(day_DglevelInit.DayDg_Type, "name");
                StringBuilderRemove();
                label_MonsterName.text = sb.Append("Lv").Append(day_DglevelInit.DayDg_LvNumber).Append(", ").Append(strr).ToString();
            }
        }
    }

    /// <summary>
    /// Sets every negative enemy_hp in now_MonsterObjList to 0. The health bar is refreshed from
    /// now_MonsterObjMng once, right after index 0 is handled and before the rest are handled. An
    /// empty list changes nothing and skips the refresh.
    /// </summary>
    public void MonsterListHpZeroCheck()
    {
        for (int ii = 0; ii < now_MonsterObjList.Count; ii++)
        {
            if (now_MonsterObjList[ii].enemy_hp < 0)
            {
                now_MonsterObjList[ii].enemy_hp = 0;
            }

            if (ii == 0)
            {
                SetMonsterHp(now_MonsterObjMng.enemy_hp, now_MonsterObjMng.defalt_hp);
            }
        }
    }
    #endregion

    #region SKILLTwoo
    /// <summary>
    /// Applies only the first stored skill-two amount to the monster through MonsterAttackDamage
    /// with the "skill" tag. When the list is empty, nothing happens.
    /// </summary>
    public void SetSkillTwooHpAtcion()
    {
        if (list_skill2_coin.Count == 0)
        {
            return;
        }

        MonsterAttackDamage(list_skill2_coin[0], "skill",false);
    }

    /// <summary>
    /// Pays out entry nn of list_skill2_coin through CalculationMoneySave. nn must be below the
    /// list's Count or the indexer throws. A call with nn 2 clears the list, so later calls do
    /// nothing until SkillTwooAttack fills it again.
    /// </summary>
    public void SetSkillTwooMoney(int nn)
    {
        if (list_skill2_coin.Count > 0)
        {
            CalculationMoneySave(list_skill2_coin[nn].ToString(), 1, false, false);

            if (nn == 2)
            {
                list_skill2_coin.Clear();
            }
        }
    }

    public void SkillTwooClick()
    {
        SkillTwooAttack();
    }

    /// <summary>
    /// Uses the same guards as skill one with its own timer, but needs mGetSwordLevel of at least
    /// 55 and G_s in OFF, which it then sets to ON.
    /// </summary>
    public void SkillTwooAttack()
    {
        if (timeSkillTwoo > 0f)
        {
            return;
        }

        if (ActionPauseCheck())
            return;
       
        if (now_MonsterObjMng.enemy_hp < 0)
            return;

        if (mGetSwordLevel >= 55 && G_s == GRIGI_State.OFF)
        {
            animation_Player.Play("P_attack1");
            G_s = GRIGI_State.ON;

            BigInteger s_dmg = SkillDamage(2);
            
            // The skill level is read from userData0 key 30. The amount list is emptied here so
            // its entries belong only to this cast.
            int skLevelOne = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30));
            list_skill2_coin.Clear();
            bool setBool = false;
            if (aFamilyDatabase.Active_IDX_36())
            {
                setBool = true;
            }

            switch (skLevelOne)
            {
                case 0:
                case 1:
                    ETC_ANIMATION[2].Play("skill_twoo_action_01");
                    ETC_ANIMATION[2]["skill_twoo_action_01"].speed = 0.8f;

                    // The loop covers every monster except the last one in the list, so four
                    // monsters give three entries, in list order. A monster with enemy_num 0 gets
                    // 0 and no label outside the day dungeon. Inside the day dungeon it gets the
                    // full damage like the others.
                    if (!setBool)
                    {

                        for (int ii = 0; ii < now_MonsterObjList.Count - 1; ii++)
                        {
                            if (now_MonsterObjList[ii].enemy_num != 0)
                            {
                                label_skillTwoo[ii].text = ConvertMoneyToString(s_dmg.ToString());
                                list_skill2_coin.Add(s_dmg);
                            }
                            else
                            {
                                if (gType != GameType.DayDungeon)
                                {
                                    list_skill2_coin.Add(0);
                                }
                                else
                                {
                                    label_skillTwoo[ii].text = ConvertMoneyToString(s_dmg.ToString());
                                    list_skill2_coin.Add(s_dmg);
                                }
                            }
                        }
                    }
                    else
                    {
                        // In this case the first three monsters' current HP is shown and nothing
                        // is added to list_skill2_coin, so SetSkillTwooHpAtcion and
                        // SetSkillTwooMoney then do nothing. The list must hold at least three
                        // monsters.
                        label_skillTwoo[0].text = ConvertMoneyToString(now_MonsterObjList[0].enemy_hp.ToString());
                        label_skillTwoo[1].text = ConvertMoneyToString(now_MonsterObjList[1].enemy_hp.ToString());
                        label_skillTwoo[2].text = ConvertMoneyToString(now_MonsterObjList[2].enemy_hp.ToString());
                    }
                    break;

                case 2:
                    ETC_ANIMATION[6].Play("skill_twoo_action_2");

                    // Speed 0.5 plays the level-2 clip at half rate.
                    ETC_ANIMATION[6]["skill_twoo_action_2"].speed = 0.5f;


                    if (!setBool)
                    {
                        // Level 2 splits the damage into thirds, so 900 damage shows 300 on each
                        // label. One third is added to the list for every label_skillTwoo2 entry.
                        // The second loop then appends 0 or the full damage for each enemy_num 0
                        // monster after those entries, so this list's layout differs from the
                        // level 0/1 case.
                        BigInteger urSumValue = s_dmg / 3;

                        for (int ii = 0; ii < label_skillTwoo2.Length; ii++)
                        {
                            label_skillTwoo2[ii].text = ConvertMoneyToString(urSumValue.ToString());
                            list_skill2_coin.Add(urSumValue);
                        }

                        for (int ii = 0; ii < now_MonsterObjList.Count - 1; ii++)
                        {
                            if (now_MonsterObjList[ii].enemy_num != 0)
                            {
                                if (now_MonsterObjList[ii].enemy_num != 0)
                                {
                                    label_skillTwoo[ii].text = ConvertMoneyToString(urSumValue.ToString());
                                }
                            }
                            else
                            {
                                if (gm.gType != GameType.DayDungeon)
                                {
                                    list_skill2_coin.Add(0);
                                }
                                else
                                {
                                    label_skillTwoo[ii].text = ConvertMoneyToString(s_dmg.ToString());
                                    list_skill2_coin.Add(s_dmg);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Each of the first three monsters' HP is divided by three and shown on
                        // three consecutive labels: labels 0-2 for monster 0, 3-5 for monster 1
                        // and 6-8 for monster 2. label_skillTwoo2 must therefore hold at least
                        // nine labels.
                        BigInteger urSumValue = now_MonsterObjList[0].enemy_hp / 3;
                        BigInteger urSumValue1 = now_MonsterObjList[1].enemy_hp / 3;
                        BigInteger urSumValue2 = now_MonsterObjList[2].enemy_hp / 3;

                        label_skillTwoo2[0].text = ConvertMoneyToString(urSumValue.ToString());
                        label_skillTwoo2[1].text = ConvertMoneyToString(urSumValue.ToString());
                        label_skillTwoo2[2].text = ConvertMoneyToString(urSumValue.ToString());

                        label_skillTwoo2[3].text = ConvertMoneyToString(urSumValue1.ToString());
                        label_skillTwoo2[4].text = ConvertMoneyToString(urSumValue1.ToString());
                        label_skillTwoo2[5].text = ConvertMoneyToString(urSumValue1.ToString());

                        label_skillTwoo2[6].text = ConvertMoneyToString(urSumValue2.ToString());
                        label_skillTwoo2[7].text = ConvertMoneyToString(urSumValue2.ToString());
                        label_skillTwoo2[8].text = ConvertMoneyToString(urSumValue2.ToString());
                    }

                    break;
            }
            GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(16);

            // userData4 key 6 selects skill two's cooldown entry. Progress bar 3 receives the same
            // table value, parsed a second time.
            int sk_2_num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 6));
            timeSkillTwoo = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_delay")[sk_2_num]);

            attacktime = 0f;
            updateProgBar[3].mTime = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_delay")[sk_2_num]);
            NGUITools.SetActive(uProgressBar[3].gameObject, true);
        }
    }
    #endregion

    #region ITEM
    /// <summary>
    /// userData0 key 3 is compared with 1 here; the X2 and X5 buttons compare it with 2 and 5.
    /// While the buff is running, a count of at least 1 toggles AutoSkillAtSpdUp between 0 and 1
    /// and refreshes the auto text. While it is not running, the same count starts the buff.
    /// </summary>
    public void ItemAttackSpdUp()
    {
        int useBtn = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));

        if (sDM.ItemAttackSpdUp)
        {
            if (useBtn >= 1)
            {
                if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp == 0) // off
                {
                    GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp = 1;
                }
                else
                {
                    GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp = 0;
                }
                AutoSkillBottomOnOffText();
            }
        }
        else
        {
            if (useBtn < 1)
            {
                return;
            }
            else
            {
                AttackSpeedUp();
            }
        }
    }

    /// <summary>
    /// When the count is below 1 and the buff is running, auto-use is switched off if it was on,
    /// ProgressBarSpeedUp runs, and the method returns. When the count is below 1 but the buff is
    /// not running, execution continues and the buff starts.
    /// </summary>
    public void AttackSpeedUp()//버튼
    {
        int useBtn = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
        if (useBtn < 1)
        {
            if (sDM.ItemAttackSpdUp)
            {
                if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp == 1)
                {
                    GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp = 0;
                    AutoSkillBottomOnOffText();
                }
                ProgressBarSpeedUp();
                return;

            }
        }

        // IllustType("spdup", true) runs only while userData6 key 1 holds the text "0".
        if (GameDatabase.GetInstance().DictionaryGetData("userData6", 1) == "0")
        {
            IllustType("spdup", true);
        }

        // The duration starts at ItemAttackSpeedTime. With relic 4 active it is extended by
        // rebrithValue[4] as a fraction, so 60 with 0.5 becomes 60 + 30 = 90.
        itemAttackSpd = GameDatabase.GetInstance().gInfoValue.ItemAttackSpeedTime;

        if (!GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(4))
        {
            itemAttackSpd = itemAttackSpd; ;
        }
        else
        {
            itemAttackSpd = itemAttackSpd + (itemAttackSpd * GameDatabase.GetInstance().rDataReturn.rebrithValue[4]);
        }

        // The first argument, 1, matches this button's threshold; the X2 and X5 buffs pass 2 and
        // 5.
        GameDatabase.GetInstance().gInfoValue.PSD_Counsume(1, 0, 0, 0, false);

        SwordPotionPlusPercentCheck("refresh");
        // Once this flag is set, later presses go to the auto-use toggle in ItemAttackSpdUp
        // instead of starting the buff again.
        sDM.ItemAttackSpdUp = true;

        attacktime = 0f;
        // Progress bar 0 runs for the computed duration.
        updateProgBar[0].mTime = itemAttackSpd;
        NGUITools.SetActive(uProgressBar[0].gameObject, true);
        NGUITools.SetActive(ItemButtonEffect[1], true);
        ItemButtonEffect[1].GetComponent<ItemAttackPowerUp>().ItemFpoStart();

        // Pet damage, family damage and the field family are recalculated last, after the buff
        // flag and bars are set.
        GameDatabase.GetInstance().pDataReturn.SettingPetDamage();

        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
        aFmy_chrt_mng.FieldFamilySetting();
    }

    /// <summary>
    /// Same pattern as ItemAttackSpdUp with a threshold of 2 on userData0 key 3 and the
    /// AutoSkillAtPwrX2 flag.
    /// </summary>
    public void ItemAttackPowerX2()
    {
        int useBtn = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));

        if (sDM.ItemAttackPowerUpX2)
        {
            if (useBtn >= 2)
            {
                if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 == 0) // off
                {
                    GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 = 1;
                   
                }
                else
                {
                    GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 = 0;
                }
                AutoSkillBottomOnOffText();
            }
        }
        else
        {
            if (useBtn < 2)
            {
                return;
            }
            else
            {
                ItemAttackX2();
            }
        }
    }

    /// <summary>
    /// With sk_stop true, only the X2 auto flag is cleared and progress bar 2's time is set to 0;
    /// nothing is consumed and sDM.ItemAttackPowerUpX2 is left as it was. Otherwise it follows
    /// AttackSpeedUp's flow. When the count is below 2 and the buff is running, it turns auto-use
    /// off and calls ProgressBarX2. When the count is below 2 and the buff is not running,
    /// execution continues and the buff starts.
    /// </summary>
    public void ItemAttackX2(bool sk_stop = false)
    {
        if (!sk_stop)
        {
            int useBtn = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
            if (useBtn < 2)
            {
                if (sDM.ItemAttackPowerUpX2)
                {
                    if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 == 1)
                    {
                        GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 = 0;
                        AutoSkillBottomOnOffText();
                    }
                    ProgressBarX2();
                    return;
                }

            }

            // The base is ItemAttackPowerTime, extended by the fraction rebrithValue[6] when relic
            // 6 is active. For example, 40 with 0.25 becomes 50.
            itemAttackPowerX2 = GameDatabase.GetInstance().gInfoValue.ItemAttackPowerTime;

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(6))
            {
                itemAttackPowerX2 = itemAttackPowerX2 + (itemAttackPowerX2 * GameDatabase.GetInstance().rDataReturn.rebrithValue[6]);
            }

            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(2, 0, 0, 0, false);

            SwordPotionPlusPercentCheck("refresh");
            sDM.ItemAttackPowerUpX2 = true;
            updateProgBar[2].mTime = itemAttackPowerX2;
            NGUITools.SetActive(uProgressBar[2].gameObject, true);
            // ItemButtonEffect[4] and iAttackpowerUp are also used by the X5 buff. AttackData runs
            // last, after the flag is set.
            NGUITools.SetActive(ItemButtonEffect[4], true);
            iAttackpowerUp.ItemAttackPowerUpStart();
            AttackData();
        }
        else
        {
            GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2 = 0;
            updateProgBar[2].mTime = 0f;
        }
    }


    //아이템 공격력 업 사용 버튼
    public void ItemAttackPowerX5()
    {
        // Same pattern with a threshold of 5 and the AutoSkillAtPwrX5 flag.
        int useBtn = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));

        if (sDM.ItemAttackPowerUpX5)
        {
            if (useBtn >= 5)
            {
                if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 == 0) // off
                {
                    GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 = 1;
                }
                else
                {
                    GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 = 0;
                }
                AutoSkillBottomOnOffText();
            }
        }
        else
        {
            if (useBtn < 5)
            {
                return;
            }
            else
            {
                ItemAttackX5();
            }
        }
    }

    /// <summary>
    /// Mirrors ItemAttackX2 with a threshold of 5, PSD_Counsume(5, ...) and progress bar 4. It
    /// shares X2's base duration ItemAttackPowerTime and its relic 6 bonus.
    /// </summary>
    public void ItemAttackX5(bool sk_stop = false)
    {
        if (!sk_stop)
        {
            int useBtn = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
            if (useBtn < 5)
            {
                if (sDM.ItemAttackPowerUpX5)
                {
                    if (GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 == 1)
                    {
                        GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 = 0;
                        AutoSkillBottomOnOffText();
                    }
                    ProgressBarX5();
                    return;
                }

            }

            itemAttackPowerX5 = GameDatabase.GetInstance().gInfoValue.ItemAttackPowerTime;

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(6))
            {
                itemAttackPowerX5 = itemAttackPowerX5 + (itemAttackPowerX5 * GameDatabase.GetInstance().rDataReturn.rebrithValue[6]);
            }

            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(5, 0, 0, 0, false);

            SwordPotionPlusPercentCheck("refresh");
            sDM.ItemAttackPowerUpX5 = true;
            updateProgBar[4].mTime = itemAttackPowerX5;
            NGUITools.SetActive(uProgressBar[4].gameObject, true);
            NGUITools.SetActive(ItemButtonEffect[4], true);
            iAttackpowerUp.ItemAttackPowerUpStart();
            AttackData();
        }
        else
        {
            GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5 = 0;
            updateProgBar[4].mTime = 0f;
        }
    }


    #endregion

    #region Sword
    #region SwordRating //접미사 영문

    /// <summary>
    /// Returns entry nn of the "ratingStr" table as is, with no range check on nn.
    /// </summary>
    public string SwordRatingText(int nn)
    {
        string strr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("ratingStr")[nn];
        return strr;
    }
    #endregion
    #endregion


    /// <summary>
    /// Sets all five timers to -1. This lets the "above 0" cooldown guards in SkillOneAttack and
    /// SkillTwooAttack pass on the next call.
    /// </summary>
    private void CorutineAllStop()
    {
        timeSkillOne = -1f;
        timeSkillTwoo = -1f;
        itemAttackSpd = -1f;
        itemAttackPowerX2 = -1f;
        itemAttackPowerX5 = -1f;
    }

    public Vector3 BossTapInfoPos(int n)
    {
        return bInfoV3[n];
    }

    #region POPUP_애니 열기 닫기
    public void PlayerDetailPopUpOpen()
    {
        POPUP_TapList_OPEN(object_playerDetailInfo);
    }

    /// <summary>
    /// Instantiates the "tap_illustration_list" prefab only while illustListTap is null, parents it
    /// under swordUiBoxPnt and resets it with PrefabCreatePRSDefalt. It keeps the first
    /// IllustrationInit found among its children, and later calls reuse the same object.
    /// </summary>
    public void IllustratorTapCreate()
    {
        if (illustListTap == null)
        {
            GameObject obj = Instantiate(GameDatabase.LoadResourcesPrefab("tap_illustration_list")) as GameObject;
            obj.transform.parent = swordUiBoxPnt.transform;
            PrefabCreatePRSDefalt(obj);
            illustListTap = obj;
            illust_init = obj.GetComponentInChildren<IllustrationInit>();
        }
    }

    public void IllustrationTapOpen()
    {
        // The tab is created before it is opened, so POPUP_TapList_OPEN receives the built object.
        IllustratorTapCreate();
        POPUP_TapList_OPEN(illustListTap);
    }

    public void QuestListTapOpen()
    {
        POPUP_TapList_OPEN(popup_quest);
        // Unlike the other tab openers, this one also activates the quest object directly after
        // opening it.
        NGUITools.SetActive(popup_quest, true);
    }

    public void ADSVideoTapOpen()
    {
        POPUP_TapList_OPEN(object_PopUpAds);
    }

    public void EquipTapOpen()
    {
        // The notice effect at index 3 is disabled and its sprite made transparent before the
        // equip tab opens.
        etc_sprEffect[3].enabled = false;
        ETC_SPRITE[3].alpha = 0f;
        POPUP_TapList_OPEN(equipTapObject);
    }

    public void EquipTapClose()
    {
        // EquipTapNotice runs and both sub-panels' open flags are cleared before the tab closes.
        EquipTapNotice();
        equipInit_family.et_FamilyOpenBool = false;
        equipInit_everl.et_everlOpenBool = false;
        POPUP_TapList_CLOSE(equipTapObject);
    }

    bool RecoveryStateCheck()
    {
        // Returns true once userData0 key 0 reaches 10 below the fourth value of JuvenInfo(-1).
        // For example, a value of 100 there sets the threshold at 90, and 90 or more passes.
        int MeterInner = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        int reduceMeter = GameDatabase.GetInstance().gInfoValue.JuvenInfo(-1)[3]-10;
        if (MeterInner >= reduceMeter)
        {
            return true;
        }
        return false;
    }

    public void RecoveryConfirmPopUp()
    {
        #region 채굴 정보 업데이트
        // User info is sent before any check, so it goes out even when the popup does not open.
        NetworkManager.Instance.UserInfoSender();
        #endregion

        if (obj_upgradeResultPop.activeSelf)
        {
            POPUP_CLOSE(obj_upgradeResultPop, 0);
        }

        // The popup opens only when RecoveryStateCheck passes and the game type is MapStory.
        if (RecoveryStateCheck())
        {
        if (gType == GameType.MapStory)
            {
                // The popup is built once. Its children are scanned and bound by exact name to the
                // reward labels, the city label and the roulette button parts. A name that is not
                // found leaves that field as it was.
                if (rebConfPopUp == null)
                {
                    GameObject obj = Instantiate(GameDatabase.LoadResourcesPrefab("popup_Recovery_confirm")) as GameObject;
                    obj.transform.parent = swordUIBoxPopUpParent.transform;
                    PrefabCreatePRSDefalt(obj);
                    rebConfPopUp = obj;
                    Transform[] childs = obj.GetComponentsInChildren<Transform>();

                    for (int ii = 0; ii < childs.Length; ii++)
                    {
                        if (childs[ii].name == "Label_rbt_pnt0")
                        {
                            rbt_reward_pnt[0] = childs[ii].GetComponent<UILabel>();
                        }
                        if (childs[ii].name == "Label_rbt_pnt1")
                        {
                            rbt_reward_pnt[1] = childs[ii].GetComponent<UILabel>();
                        }
                        if (childs[ii].name == "Label_rbt_pnt2")
                        {
                            rbt_reward_pnt[2] = childs[ii].GetComponent<UILabel>();
                        }
                        if (childs[ii].name == "Label_rbt_pnt3")
                        {
                            rbt_reward_pnt[3] = childs[ii].GetComponent<UILabel>();
                        }
                        if (childs[ii].name == "Label_rbt_pnt4")
                        {
                            rbt_reward_pnt[4] = childs[ii].GetComponent<UILabel>();
                        }

                        if (childs[ii].name == "Label_meter_deco_pnt0")
                        {
                            rbt_reward_deco_nt[0] = childs[ii].GetComponent<UILabel>();
                        }
                        if (childs[ii].name == "Label_meter_deco_pnt1")
                        {
                            rbt_reward_deco_nt[1] = childs[ii].GetComponent<UILabel>();
                        }
                        if (childs[ii].name == "Label_meter_deco_pnt2")
                        {
                            rbt_reward_deco_nt[2] = childs[ii].GetComponent<UILabel>();
                        }
                        if (childs[ii].name == "Label_meter_deco_pnt3")
                        {
                            rbt_reward_deco_nt[3] = childs[ii].GetComponent<UILabel>();
                        }
                        if (childs[ii].name == "Label_meter_deco_pnt4")
                        {
                            rbt_reward_deco_nt[4] = childs[ii].GetComponent<UILabel>();
                        }
                        if(childs[ii].name == "Label_meter_deco_pnt5")
                        {
                            rbt_reward_deco_nt[5] = childs[ii].GetComponent<UILabel>();
                        }
                        if(childs[ii].name == "Label_meter_deco_pnt6")
                        {
                            rbt_reward_deco_nt[6] = childs[ii].GetComponent<UILabel>();
                        }
                        if(childs[ii].name == "Label_meter_city1_onOff")
                        {
                            label_City1OnOff = childs[ii].GetComponent<UILabel>();
                        }

                        if (childs[ii].name == "Button-Roulette")
                        {
                            rbt_roulette_ok = childs[ii].GetComponent<ButtonMng>();
                        }

                        if (childs[ii].name == "rbt_roulette_ok_icon")
                        {
                            rbt_roulette_ok_icon = childs[ii].GetComponent<UISprite>();
                        }

                        if (childs[ii].name == "rbt_roulette_ok_bg")
                        {
                            rbt_roulette_ok_bg = childs[ii].GetComponent<UISprite>();
                        }
                    }
                }
                // RecoveryInfo needs the labels bound above. It calls POPUP_OPEN again only if the
                // popup is still inactive.
                POPUP_OPEN(rebConfPopUp);
                RecoveryInfo();
            }
        }
    }

    public void RecoveryInfo()
    {
        long JuvenRwd = GameDatabase.GetInstance().gInfoValue.JuvenAllRewardRelics();
        // "{0:n0}" formats with the current culture's digit grouping, for example 1234567 as
        // "1,234,567" under en-US.
        string ceo = string.Format("{0:n0}", JuvenRwd);
        StringBuilderRemove();
        rbt_reward_pnt[0].text =sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[151]).Append(ceo).ToString();

        int getMobNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

        // The same userData0 key 0 value selects the row of "recovery_reward_point", and the label
        // shows it beside the reward.
        long mNumberReward = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("recovery_reward_point")[getMobNum]);
        string ceo2 = string.Format("{0:n0}", mNumberReward);
        StringBuilderRemove();
        rbt_reward_pnt[1].text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[154]).Append(getMobNum).Append(" : ").Append(ceo2).ToString();

        long dayGoldReward = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 39));
        string ceo3 = string.Format("{0:n0}", dayGoldReward);
        StringBuilderRemove();
        rbt_reward_pnt[2].text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[152]).Append(ceo3).ToString();

        int mainMN = 0;
        mainMN = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
        int mIdx = GameDatabase.GetInstance().gInfoValue.MeterInt();
        // The multiplier stays 1 unless MeterInt is 3 or more. Then the table value is scaled by
        // 0.01, so 150 shows "x1.50". A result of exactly 1 shows etc_string entry 153 instead.
        float mx2 = 1;
        if (mIdx >= 3)
        {
            mx2 = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("meter_xReli_reward")[mIdx]) * 0.01f;
        }
        StringBuilderRemove();
        string ttt = sb.Append("x").Append(mx2.ToString("N2")).ToString();

        if (mx2 == 1f)
        {
            ttt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[153];
        }
        StringBuilderRemove();
        rbt_reward_pnt[3].text = sb.Append(mainMN).Append("meter : ").Append(ttt).ToString();

        float costumeAb = CostumeData.GetChoCostumeAbility(7);
        StringBuilderRemove();
        rbt_reward_pnt[4].text =sb.Append(GameDatabase.EtcStringLoad("etc_string",456)).Append((costumeAb * 100f).ToString("N2")).Append("%").ToString();

        int  calCalVal = mainMN;

        if(mainMN >= 15100)
        {
            calCalVal = 15100;
        }

   
        // The multiplier is mEverlastingStat[5] only when that value exceeds 1, so it is never
        // below 1.
        float decoXrel_x = 1;

        if(GameDatabase.GetInstance().gInfoValue.mEverlastingStat[5] > 1f)
        {
            decoXrel_x = GameDatabase.GetInstance().gInfoValue.mEverlastingStat[5];
        }
        if (decoXrel_x <= 0)
        {
            decoXrel_x = 1f;
        }

        int decoA = NetworkManager.Instance.DecoRouletteX;
       
        // A DecoRouletteX of 1 or less enables the roulette button (JuvenRoulette with coloured
        // sprites). Anything larger sets JuvenRouletteNone with gray sprites. decoA is then raised
        // to at least 1, and label 4 below shows 0 for those values.
        if (decoA <= 1)
        {
            rbt_roulette_ok.bt = ButtonTag.JuvenRoulette;
            rbt_roulette_ok_icon.spriteName = "roulette_center";
            rbt_roulette_ok_bg.spriteName = "main3_07";
        }
        else
        {
            rbt_roulette_ok.bt = ButtonTag.JuvenRouletteNone;
            rbt_roulette_ok_icon.spriteName = "roulette_center_gray";
            rbt_roulette_ok_bg.spriteName = "main-copy_61";
        }

        if (decoA <= 1)
        {
            decoA = 1;
        }

        string decoXValue = string.Format("{0:n0}", GameDatabase.GetInstance().gInfoValue.DecoReward());
        StringBuilderRemove();
        rbt_reward_deco_nt[0].text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[147]).Append(" : ").Append(decoXValue).ToString();


        // The "meter_point" row is picked by the same mIdx as the multiplier above.
        long meterXValue = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("meter_point")[mIdx].ToString());
        StringBuilderRemove();
        rbt_reward_deco_nt[1].text =sb.Append(mainMN).Append("meter : ").Append(meterXValue).Append("p").ToString();


        long Recovery_kipX = GameDatabase.GetInstance().gInfoValue.BossDungeonRewardKipValue()[0];
        StringBuilderRemove();
        rbt_reward_deco_nt[2].text = sb.Append(GameDatabase.EtcStringLoad("etc_string",148))
            .Append(Recovery_kipX).Append("p").ToString();

        // A non-positive city value is treated as 1. With a kip value of 200 and 1.5, label 5
        // reads "150%[200p > 300p]".
        float meter_city = CityAbility.getInstance().CityActive11();
        if (meter_city <= 0)
        {
            meter_city = 1f;
        }
        StringBuilderRemove();
        rbt_reward_deco_nt[5].text = sb.Append(GameDatabase.EtcStringLoad("etc_string",455)).Append((meter_city * 100f).ToString()).Append("%[")
            .Append(Recovery_kipX).Append("p > ").Append((long)(Recovery_kipX * meter_city)).Append("p]")
            .ToString();

        StringBuilderRemove();
        rbt_reward_deco_nt[3].text = sb.Append(GameDatabase.EtcStringLoad("etc_string",149)).Append((decoXrel_x * 100f).ToString()).Append("%[")
            .Append(meterXValue).Append("p > ").Append((long)(meterXValue * decoXrel_x)).Append("p]")
            .ToString();

        int xCalvalue = 0;
        if (decoA <= 1)
        {
            xCalvalue = 0;
        }
        else
        {
            xCalvalue = decoA;
        }
        StringBuilderRemove();
        rbt_reward_deco_nt[4].text =sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[150]).Append(xCalvalue).ToString();


        // Each product is truncated to long separately before they are added. For example, 300 +
        // 150 = 450, and a costume value of 0.1 gives 45p.
        long conao = (long)(Recovery_kipX * meter_city) + (long)(meterXValue * decoXrel_x);
        float costume_fall = CostumeData.GetChoCostumeAbility(14);

        long costume_p = (long)(conao * costume_fall);
        StringBuilderRemove();
        rbt_reward_deco_nt[6].text = sb.Append(GameDatabase.EtcStringLoad("etc_string", 456)).Append((costume_fall * 100f).ToString("N2")).Append("%")
                          .Append("[").Append(costume_p).Append("p]").ToString();

        string[] state = new string [] {"ON", "OFF" };
        // The stored value indexes the two-entry array: 0 gives "ON" and 1 gives "OFF", and the
        // result replaces "*" in etc_string entry 219. Any other value throws when indexing.
        int savv = EncryptedPlayerPrefs.GetInt("c1_abilityOfOff");

        label_City1OnOff.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[219].Replace("*",state[savv]);
        // Opens only if not already active, so a call from RecoveryConfirmPopUp, which already
        // opened it, does not open it twice.
        if(!rebConfPopUp.activeSelf)
            POPUP_OPEN(rebConfPopUp);
    }
    #endregion

    /// <summary>
    /// Returns six uppercase hex digits in red, green, blue order and drops alpha. For example,
    /// (255, 128, 0) gives "FF8000".
    /// </summary>
    public string ToHexString(Color32 _color)
    {
        return string.Format("{0:X2}{1:X2}{2:X2}", _color.r, _color.g, _color.b);
    }
}
