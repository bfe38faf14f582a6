/*
 * Tracks owned relics and turns their saved levels into bonus values used elsewhere, for example
 * by SettingPetDamage. Relic levels are stored as strings in slots 0 to 39 of userData3, where any
 * text other than "0" counts as owned. RelicsIn is the main pass: it fills rebrithValue for each
 * slot from the level and a table value, sets the progress count, updates the pet pocket maximum
 * and ends by calling RelicsLevelInfo. rebrithValue and RelicsLevel must already hold at least 40
 * entries, since both are written by index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Being a struct, copies of it share the same RelicsLevel array and rebrithValue list, while the
/// two counters are copied by value.
/// </summary>
public struct RelicsDataReturn
{
    public bool GetRelicsBoolCheck(int reb_num)
    {
        // Compares the raw string, so a non-numeric or padded value still counts as owned.
        if (GameDatabase.GetInstance().DictionaryGetData("userData3", reb_num) != "0")
            return true;
        return false;
    }

    public long RebirthRefound(int nowlevel)
    {
        // Starts at -1 so the index equals owned relics minus one: three owned relics read entry 2
        // of rebirth_all_cnt, and none owned gives index -1.
        int refound_cnt = -1;

        for (int i = 0; i < 40; i++)
        {
            if (GameDatabase.GetInstance().DictionaryGetData("userData3", i) != "0")
                refound_cnt += 1;
        }

        long refound_num = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_all_cnt")[refound_cnt]);

        long Plus_Scroll_num = 0;
        // Adds rebirth_up_point entries 0 to nowlevel minus 2, at most the first 20: nowlevel 4
        // sums entries 0, 1 and 2, and nowlevel 1 or lower adds nothing.
        for (int i = 0; i < 20; i++)
        {
            if (i < nowlevel - 1)
                Plus_Scroll_num += long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_up_point")[i]);
        }
        return refound_num + Plus_Scroll_num;
    }

    int mRelicsProssCnt;
    public int RelicsProssCnt
    {
        get
        {
            return mRelicsProssCnt;
        }
        set
        {
            mRelicsProssCnt = value;
        }
    }

    int relicsProssAllCount;
    public int mRelicsProssAllCount
    {
        get
        {
            return relicsProssAllCount;
        }
        set
        {
            relicsProssAllCount = value;
        }
    }

    public int[] RelicsLevel;

    public int[] mRelicsLevel
    {
        get
        {
            return RelicsLevel;
        }
        set
        {
            RelicsLevel = value;
        }
    }
    public List<float> rebrithValue;

    public void RelicsLevelInfo()
    {
        // Reset first so repeated calls recount owned slots instead of accumulating; a slot counts
        // when its parsed level is above zero.
        mRelicsProssAllCount = 0;
        for (int i = 0; i < 40; i++)
        {
            mRelicsLevel[i] = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));
            if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i)) > 0)
                mRelicsProssAllCount += 1;
        }

    }


    /// <summary>
    /// Ratings 0 to 3 map to relic slots 16 to 19; the bonus is returned only when that relic is
    /// owned, and any other rating returns 0. It reads the database's rDataReturn, not this
    /// instance.
    /// </summary>
    public float RebirthMakingPlusPercent(int rating)
    {
        float value = 0;

        switch (rating)
        {
            case 0:
                if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(16))
                    value = GameDatabase.GetInstance().rDataReturn.rebrithValue[16];
                break;
            case 1:
                if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(17))
                    value = GameDatabase.GetInstance().rDataReturn.rebrithValue[17];
                break;
            case 2:
                if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(18))
                    value = GameDatabase.GetInstance().rDataReturn.rebrithValue[18];
                break;
            case 3:
                if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(19))
                    value = GameDatabase.GetInstance().rDataReturn.rebrithValue[19];
                break;
                default:
                break;
        }

        return value;
    }

    /// <summary>
    /// Per-level growth for levels above 10; only indices 0, 5, 8, 9 and 10 return a nonzero value,
    /// which RelicsIn uses to tell whether a relic evolves.
    /// </summary>
    float RelicsEvolutionLvValue(int rIdx, int rLv)
    {
        switch (rIdx)
        {
            case 10://soul
                return rLv * 0.55f;

            case 8://tree
                return rLv * 0.65f;

            case 9://arrow
                return rLv * 0.42f;

            case 5://ash
                return rLv * 0.42f;

            case 0://castle
                return rLv * 0.65f;

            default:
                return 0f;
        }
    }

    /// <summary>
    /// Slots 5, 8, 9 and 10 have their bonus rounded once they reach level 20; slot 0 evolves but
    /// is not in this set.
    /// </summary>
    bool RelicsValueRound(int rIdx)
    {
        switch (rIdx)
        {
            case 5:
            case 8:
            case 9:
            case 10:
                return true;

            default:
                return false;
        }
    }

    public void RelicsIn()
    {
        // cnt starts at 1 and rises once per owned relic until it reaches 13, so RelicsProssCnt
        // ends as owned count plus one, capped at 13.
        int cnt = 1;
        int _relicsLvTotal = 0;

        for (int i = 0; i < 40; i++)
        {
            if (GameDatabase.GetInstance().DictionaryGetData("userData3", i) != "0")
            {
                float RelicsLv = float.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));
                _relicsLvTotal += (int)RelicsLv;

                // The table is read one entry ahead of the slot, so slot i uses relics_default
                // entry i plus one.
                float RelicsGetValue = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("relics_default")[i + 1]);

                bool _isEnoughCheck = false;

                // Evolving relics swap the raw level for 10 plus growth: slot 10 at level 15
                // becomes 10 + 5 * 0.55 = 12.75. Non-evolving relics keep their raw level even
                // above 10.
                if (RelicsLv >= 11)
                {
                    float _plusEvRelicsValue = RelicsEvolutionLvValue(i, (int)(RelicsLv - 10));
                    if (_plusEvRelicsValue > 0)
                    {
                        if (RelicsLv == 20)
                            _isEnoughCheck = true;

                        RelicsLv = 10 + _plusEvRelicsValue;
                    }
                }

                if (cnt <= 12)
                    cnt += 1;

                switch (i)
                {
                    case (int)RelicsType.castle:
                        // Quadratic formula, e.g. level 10 with table value 0.01 gives 1 + 100 *
                        // 0.01 = 2.
                        rebrithValue[i] = 1 + RelicsLv * RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.rune:
                        rebrithValue[i] = 0.1f + RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.pet:
                        rebrithValue[i] = 100 + RelicsLv * RelicsGetValue;
                        // Also sets pocketMaxLv on the database's pDataReturn, truncating the
                        // fraction.
                        GameDatabase.GetInstance().pDataReturn.pocketMaxLv = (int)rebrithValue[i];
                        break;
                    case (int)RelicsType.guild:
                        rebrithValue[i] = RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.dungeon:
                        rebrithValue[i] = 0.1f + RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.ash:
                        rebrithValue[i] = RelicsLv * RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.boss:
                        rebrithValue[i] = 0.1f + RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.kingdom:
                        rebrithValue[i] = 1 + RelicsLv * RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.tree:
                        rebrithValue[i] = 1 + RelicsLv * RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.arrow:
                        rebrithValue[i] = RelicsLv * RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.soul:
                        rebrithValue[i] = 1 + RelicsLv * RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.hatch:
                        rebrithValue[i] = 0.5f + RelicsLv * RelicsLv * RelicsGetValue;
                        break;
                    case (int)RelicsType.spring:
                    case (int)RelicsType.fish:
                    case (int)RelicsType.slime:
                    case (int)RelicsType.bat:
                    case (int)RelicsType.bat2:
                    case (int)RelicsType.ankou:
                    case (int)RelicsType.count:
                    case (int)RelicsType.epict:
                    case (int)RelicsType.hloom:
                    case (int)RelicsType.sloom:
                    case (int)RelicsType.thunder:
                    case (int)RelicsType.wind:
                    case (int)RelicsType.dragon:
                    case (int)RelicsType.key:
                    case (int)RelicsType.diamond:
                    case (int)RelicsType.mine:
                    case (int)RelicsType.buff:
                    case (int)RelicsType.ability:
                    case (int)RelicsType.costume:
                    case (int)RelicsType.onlydoor:
                    default:
                        rebrithValue[i] = RelicsLv * RelicsGetValue;
                        break;

                }


                // Only a level-20 relic from the rounding set is rounded; Math.Round rounds halves
                // to the even integer.
                if (RelicsValueRound(i) && _isEnoughCheck)
                {
                    float _rBrithValue = (float)Math.Round(rebrithValue[i]);
                    rebrithValue[i] = _rBrithValue;
                }
            }
            else if (GameDatabase.GetInstance().DictionaryGetData("userData3", i) == "0")
            {
                // Unowned slots get 0, except the pet slot, whose formula yields 100 and still
                // resets pocketMaxLv to 100.
                rebrithValue[i] = 0;
                float RelicsLv = float.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));
                float RelicsGetValue = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("relics_default")[i + 1]);
                switch (i)
                {
                    case (int)RelicsType.pet:
                        rebrithValue[i] = 100 + RelicsLv * RelicsGetValue;
                        GameDatabase.GetInstance().pDataReturn.pocketMaxLv = (int)rebrithValue[i];
                        break;
                }
            }
        }

        RelicsProssCnt = cnt;
        // Refreshes the levels array and owned count from the same saved data after the bonus
        // pass.
        RelicsLevelInfo();
    }
}
