using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

public class GameInfoValue
{
    /// <summary>
    /// Filled by RejuvenationRewardExp with eleven entries per call, index 0 being 0; JuvenInfo
    /// reads indexes 1 to 10, so the list must be filled before JuvenInfo runs, and a second fill
    /// call appends eleven more entries that are never read.
    /// </summary>
    public List<int> reJ_reward = new List<int>();
    public long mi_sword_limit;
    public long myTouchCount;
    public int myInGameCount;
    /// <summary>
    /// Three JSON tables that map a name to an array of HP values stored as decimal strings;
    /// GetMonsterHp checks them in the order 300, 500, 600, and the first table holding the name
    /// supplies the value.
    /// </summary>
    public JSONObject BigMonsterHp300;
    public JSONObject BigMonsterHp500;
    public JSONObject BigMonsterHp600;
    /// <summary>
    /// Name-keyed text tables whose string arrays are indexed by level, slot or stage; the
    /// dictionary must be assigned before SetDataInfo1 is called, and almost every formula here
    /// depends on it through GetTxtFileData.
    /// </summary>
    public Dictionary<string, string[]> dic_data1;
    public Dictionary<int, Dictionary<int, long>> DgSwordUpMaterial;

    /// <summary>
    /// Reused result buffer for JuvenInfo: [0] tier, [1] count still needed for the next threshold,
    /// [2] reward of the next tier, [3] recovery level after the city reduction, [4] reward when
    /// the count sits exactly on a threshold, otherwise -1.
    /// </summary>
    int[] jRwdInfo = new int[5];

    /// <summary>
    /// num is one-based and becomes an index into the name's HP array. A name found in one of the
    /// three tables is parsed directly into a BigInteger; any other name falls through to a
    /// computed HP scaled from the map rotation count.
    /// </summary>
    public ScottGarland.BigInteger GetMonsterHp(string dicName, int num)
    {
        num--;
        if (BigMonsterHp300.ContainsKey(dicName))
        {
            string var = BigMonsterHp300[dicName].Array[num].Str;
            ScottGarland.BigInteger d = new ScottGarland.BigInteger(var);
            return d;
        }
        else if (BigMonsterHp500.ContainsKey(dicName))
        {
            string var = BigMonsterHp500[dicName].Array[num].Str;
            ScottGarland.BigInteger d = new ScottGarland.BigInteger(var);
            return d;
        }
        else if (BigMonsterHp600.ContainsKey(dicName))
        {
            string var = BigMonsterHp600[dicName].Array[num].Str;
            ScottGarland.BigInteger d = new ScottGarland.BigInteger(var);
            return d;
        }
        else
        {
            // Fallback path: the shared GameDatabase builder is cleared before the key is built so
            // leftover text cannot leak into the key.
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            // The base value is the nineteenth entry (index 18) of the table named
            // hp_monster_600_1.
            string key = GameDatabase.sb.Append("hp_monster_").Append(600).Append("_").Append(1).ToString();
            string got_hp = BigMonsterHp600[key].Array[18].Str;
            ScottGarland.BigInteger first = new ScottGarland.BigInteger(got_hp);

            // map_rot is the stored rotation count in userData1 slot 0; bossHpCal is how far it
            // lies beyond 600.
            int map_rot = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0));
            int bossHpCal = map_rot - 600;

            // The base HP is scaled through BigIntBigDamage with map_rot / 5000 converted by
            // IntFloat; for example map_rot 650 passes 0.13.
            ScottGarland.BigInteger bossMon = GameManager.gm.BigIntBigDamage(first, GameManager.gm.IntFloat(map_rot / 5000f));
            // Growth step: bossMon is divided by 30 - bossHpCal when bossHpCal is under 25, else
            // by 5, then multiplied by bossHpCal and added. At map_rot 610 the divisor is 20 and
            // 10 steps add half, giving 1.5 times; at 650 the divisor is 5 and 50 steps add ten
            // times, giving 11 times. BigInteger division truncates before the multiply.
            ScottGarland.BigInteger BossUpCalc = bossMon / (bossHpCal < 25 ? 30 - bossHpCal : 5);
            bossMon += (BossUpCalc * bossHpCal);

            // The last character of the string returned by returnIntCheckStr is parsed as a digit
            // d, and the extra added is BossUpCalc / (5 - d); for example d = 2 adds a third of
            // one growth step.
            string spNum = GameDatabase.GetInstance().returnIntCheckStr(dicName);
            int returnCal = int.Parse(spNum[spNum.Length - 1].ToString()) + 1;
            bossMon += BossUpCalc / (7 - (returnCal + 1));
            // num was already decremented, so 19 means the twentieth entry, whose HP is four times
            // the computed value.
            if(num == 19)
            {
                return bossMon * 4;
            }
            return bossMon;
        }
    }

    /// <summary>
    /// Dictionary.Add throws when the name is already present, so each table name can be registered
    /// only once.
    /// </summary>
    public void SetDataInfo1(string dicName, string[] dicObj)
    {
        dic_data1.Add(dicName, dicObj);
    }

    public string[] GetTxtFileData(string dicName)
    {
        // Indexer lookup; an unknown name throws KeyNotFoundException instead of returning null.
        return dic_data1[dicName];
    }

    private JSONObject mJewelryBuyData;
    public JSONObject JewelryBuyData
    {
        set { mJewelryBuyData = value; }
        get { return mJewelryBuyData; }
    }

    private int[] pricVal;
    /// <summary>
    /// kalLv and sltNum are one-based. The two hole prices and the slot factor are read as encoded
    /// strings, decoded with GameDatabase.DecodeString and parsed; the result is [p price × factor,
    /// s price × factor], so decoded prices 100 and 20 with factor 3 give [300, 60]. The same
    /// pricVal array is returned on every call and is overwritten each time.
    /// </summary>
    public int[] SlotJryChange(int kalLv, int sltNum)
    {
        kalLv -= 1;

        string p_kalPrice = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("hole_vacate_p")[kalLv];
        string s_kalPrice = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("hole_vacate_s")[kalLv];
        string slotValue = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("slot_vacate_x")[sltNum - 1];

        int slotVal = int.Parse(GameDatabase.DecodeString(slotValue));

        if (pricVal == null)
        {
            pricVal = new int[2];
        }

        pricVal[0] = int.Parse(GameDatabase.DecodeString(p_kalPrice)) * slotVal;
        pricVal[1] = int.Parse(GameDatabase.DecodeString(s_kalPrice)) * slotVal;

        return pricVal;
    }

    /// <summary>
    /// Maps addhole 1 to 5 onto an encoded literal, decodes it with GameDatabase.DecodeString and
    /// parses it as an int; any other value falls back to the same literal used for 1.
    /// </summary>
    public int SlotAddDiamondPrice(int addhole)
    {
        string intValue = string.Empty;

        switch (addhole)
        {
            case 1:
                intValue = "MQ==";
                break;
            case 2:
                intValue = "Mg==";
                break;
            case 3:
                intValue = "Ng==";
                break;
            case 4:
                intValue = "MTI=";
                break;
            case 5:
                intValue = "MjU=";
                break;
            default:
                intValue = "MQ==";
                break;
        }

        return int.Parse(GameDatabase.DecodeString(intValue));

    }

    /// <summary>
    /// Maps j_lv 0 to 9 onto literals decoded by GameDatabase.DecodeShakeString and returns the
    /// decoded text unparsed; levels 6 to 9 share one literal, and any other level gets the default
    /// literal.
    /// </summary>
    public string JewelryBuyCount(int j_lv)
    {
        string returnStr = string.Empty;

        switch (j_lv)
        {
            case 0:
                returnStr = GameDatabase.DecodeShakeString("==gM");
                break;
            case 1:
                returnStr = GameDatabase.DecodeShakeString("==gN");
                break;
            case 2:
                returnStr = GameDatabase.DecodeShakeString("=cTM");
                break;
            case 3:
                returnStr = GameDatabase.DecodeShakeString("=UDN");
                break;
            case 4:
                returnStr = GameDatabase.DecodeShakeString("3ETM");
                break;
            case 5:
                returnStr = GameDatabase.DecodeShakeString("wAzM");
                break;
            case 6:
                returnStr = GameDatabase.DecodeShakeString("==AMwATM");
                break;
            case 7:
                returnStr = GameDatabase.DecodeShakeString("==AMwATM");
                break;
            case 8:
                returnStr = GameDatabase.DecodeShakeString("==AMwATM");
                break;
            case 9:
                returnStr = GameDatabase.DecodeShakeString("==AMwATM");
                break;
            default:
                returnStr = GameDatabase.DecodeShakeString("=ETL");
                break;
        }
        return returnStr;
    }

    /// <summary>
    /// Reads table jewelry_ability_{j_idx} at index j_lv, where j_lv is zero-based. The shared
    /// GameManager builder is cleared first because another key may still be in it.
    /// </summary>
    public int JewelryLevelAbilityPercent(int j_idx, int j_lv)
    {
        GameManager.StringBuilderRemove();
        string var = GameManager.sb.Append("jewelry_ability_").Append(j_idx).ToString();
        int jLvValue = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(var)[j_lv]);
        return jLvValue;
    }

    /// <summary>
    /// Same lookup pattern as JewelryLevelAbilityPercent, but on table jewelry_{j_idx}, returning
    /// the entry text without parsing.
    /// </summary>
    public string JewelryLvName(int j_idx, int j_lv)
    {
        GameManager.StringBuilderRemove();
        string var = GameManager.sb.Append("jewelry_").Append(j_idx).ToString();
        string jName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(var)[j_lv];
        return jName;
    }

    private long[] jry_ability_fDmg;
    public long[] m_jry_ability_fDmg { set { jry_ability_fDmg = value; } get { return jry_ability_fDmg; } }

    /// <summary>
    /// Combines the two per-jewel bonuses for jewel index 0 as percents: O = 30 and X = 12.5 give
    /// 0.3 + 0.125 = 0.425. Both jryO_property and jryX_property must be assigned with at least
    /// five entries; when neither entry is positive the result is 0.
    /// </summary>
    public float Jewelry0_Ability()
    {
        if (jryX_property[0] > 0 || jryO_property[0] > 0)
        {
            float abO = (jryO_property[0] * 0.01f);
            float abX = (jryX_property[0] * 0.01f);

            return abO + abX;
        }
        return 0;
    }
    public float Jewelry1_Ability()
    {
        if (jryX_property[1] > 0 || jryO_property[1] > 0)
        {
            float abO = (jryO_property[1] * 0.01f);
            float abX = (jryX_property[1] * 0.01f);

            return abO + abX;
        }
        return 0;
    }
    /// <summary>
    /// Jewel index 2 version; SettingSwordDamage adds it to both the minimum and maximum sword
    /// percentages.
    /// </summary>
    public float Jewelry2_Ability()
    {
        if (jryX_property[2] > 0 || jryO_property[2] > 0)
        {
            float abO = (jryO_property[2] * 0.01f);
            float abX = (jryX_property[2] * 0.01f);

            return abO + abX;
        }
        return 0;
    }
    /// <summary>
    /// Jewel index 3 version; SettingFamilyDamage multiplies every family member's damage by one
    /// plus this value.
    /// </summary>
    public float Jewelry3_Ability()
    {
        if (jryX_property[3] > 0 || jryO_property[3] > 0)
        {
            float abO = (jryO_property[3] * 0.01f);
            float abX = (jryX_property[3] * 0.01f);

            return abO + abX;
        }
        return 0;
    }
    /// <summary>
    /// Jewel index 4 version; CriticalDamage adds it to the critical damage total.
    /// </summary>
    public float Jewelry4_Ability()
    {
        if (jryX_property[4] > 0 || jryO_property[4] > 0)
        {
            float abO = (jryO_property[4] * 0.01f);
            float abX = (jryX_property[4] * 0.01f);

            return abO + abX;
        }
        return 0;
    }

    /// <summary>
    /// Per-jewel bonus from the jewels in the five slots of one sword only, indexed by jewel index;
    /// rebuilt from zero by SwordO_JewelryProperty.
    /// </summary>
    private float[] mJryO_property;
    public float[] jryO_property { set { mJryO_property = value; } get { return mJryO_property; } }
    /// <summary>
    /// sword_level is first converted with SsSwordLvAtlasLv, and that converted level selects the
    /// slot record from NewJewelryDataBase.NowSwordSlotInfo.
    /// </summary>
    public void SwordO_JewelryProperty(int sword_level)
    {
        int swordLv = GameDatabase.GetInstance().SsSwordLvAtlasLv(sword_level);

        // Zeroing first keeps repeated calls from stacking on the previous result.
        for (int i = 0; i < jryO_property.Length; i++) { jryO_property[i] = 0; }

        JSONObject swObj = NewJewelryDataBase.NowSwordSlotInfo(swordLv);

        for (int i = 0; i < 5; i++)
        {
            GameManager.StringBuilderRemove();
            // Each slot record holds ss_slotN, the jewel index placed in slot N, and ss_levelN,
            // its level, both stored as strings; the builder is cleared before each key.
            string index3 = GameManager.sb.Append("ss_slot").Append(i + 1).ToString();
            GameManager.StringBuilderRemove();
            string index4 = GameManager.sb.Append("ss_level").Append(i + 1).ToString();
            int idx_s3 = int.Parse(swObj[index3].Str);
            int idx_s4 = int.Parse(swObj[index4].Str);

            // A slot index of -1 marks an empty slot and level 0 means nothing to add; the level
            // is one-based, so level 3 reads table index 2.
            if (idx_s3 != -1 && idx_s4 > 0)
            {
                jryO_property[idx_s3] += JewelryLevelAbilityPercent(idx_s3, idx_s4 - 1);
            }
        }
    }

    /// <summary>
    /// Per-jewel bonus summed over every sword's slots, each weighted by that sword's rating;
    /// rebuilt from zero by SwordX_JewelryProperty.
    /// </summary>
    private float[] mJryX_property;
    public float[] jryX_property { set { mJryX_property = value; } get { return mJryX_property; } }
    /// <summary>
    /// Walks sword levels 1 to 130 and their five slots regardless of sword_level; every slot with
    /// a positive level adds its jewel's ability percent times 0.03 × the sword's rating.
    /// </summary>
    public void SwordX_JewelryProperty(int sword_level)
    {
        int swordLv = GameDatabase.GetInstance().SsSwordLvAtlasLv(sword_level);

        for (int i = 0; i < jryX_property.Length; i++) { jryX_property[i] = 0; }

        for (int i = 1; i <= 130; i++)
        {
            // Weight example: a sword of rating 2 gives 0.06, so a jewel level whose ability
            // percent is 50 adds 3 to that jewel's entry.
            float ValueRating = GameDatabase.GetInstance().SwordRating(i) * 0.03f;
            JSONObject swObj = NewJewelryDataBase.NowSwordSlotInfo(i);
            for (int j = 1; j <= 5; j++)
            {
                GameManager.StringBuilderRemove();
                string index4 = GameManager.sb.Append("ss_level").Append(j).ToString();
                int lv = int.Parse(swObj[index4].Str);
                // Only slots with a positive level are counted; the slot index is read only then,
                // so an empty slot's index is never used.
                if (lv > 0)
                {
                    GameManager.StringBuilderRemove();
                    string index3 = GameManager.sb.Append("ss_slot").Append(j).ToString();
                    int idx = int.Parse(swObj[index3].Str);

                    int jLv = JewelryLevelAbilityPercent(idx, lv - 1);

                    jryX_property[idx] += (jLv * ValueRating);
                }
            }
        }
    }

    /// <summary>
    /// Returns an eight-hex-digit colour tag in square brackets for jewel indexes 0 to 4, used as
    /// inline colour markup in label text; any other index gives FFFFFFFF.
    /// </summary>
    public string JewelryColor(int jIdx)
    {
        switch (jIdx)
        {
            case 0:
                return "[FFEC5FFF]";
            case 1:
                return "[0360F8FF]";
            case 2:
                return "[E808CFFF]";
            case 3:
                return "[00EE99FF]";
            case 4:
                return "[F40617FF]";
            default:
                return "[FFFFFFFF]";
        }
    }

    /// <summary>
    /// Total of every positive jewel slot level across sword levels 1 to 130, written by
    /// SwordJewelryLevel.
    /// </summary>
    private int mSword_AllJryLevel;
    public int Sword_AllJryLevel { set { mSword_AllJryLevel = value; } get { return mSword_AllJryLevel; } }
    /// <summary>
    /// Sums ss_level1 to ss_level5 over sword levels 1 to 130, ignoring zero and negative levels,
    /// and stores the total; unlike the jewel property methods it builds keys on the GameDatabase
    /// builder.
    /// </summary>
    public void SwordJewelryLevel()
    {
        int JewelryAddLv = 0;
        for (int i = 1; i <= 130; i++)
        {
            JSONObject swObj = NewJewelryDataBase.NowSwordSlotInfo(i);
            for (int j = 1; j <= 5; j++)
            {
                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                string index4 = GameDatabase.sb.Append("ss_level").Append(j).ToString();
                int lv = int.Parse(swObj[index4].Str);
                if (lv > 0)
                {
                    JewelryAddLv += lv;
                }
            }
        }
        Sword_AllJryLevel = JewelryAddLv;
    }

    private static Dictionary<string, int> ks;
    private static Dictionary<string, int> kt;

    /// <summary>
    /// JSON state holding in_cnt, the remaining entries, and one dayN object per dungeon carrying
    /// clear_level; the methods below read and write it in place.
    /// </summary>
    private JSONObject mDayDungeonCurrent;
    public JSONObject DayDungeonCurrent { set { mDayDungeonCurrent = value; } get { return mDayDungeonCurrent; } }

    /// <summary>
    /// Raises clear_level of dungeon dayN by one; the stored value is read as a JSON number and
    /// written back as an int.
    /// </summary>
    public void DayDungeonClear(int day_idx, int lv_idx)
    {
        GameManager.StringBuilderRemove();
        string dayDungCount = GameManager.sb.Append("day").Append(day_idx).ToString();
        GameManager.StringBuilderRemove();
        int dayDung_idx = (int)DayDungeonCurrent[dayDungCount].Obj["clear_level"].Number;
        DayDungeonCurrent[dayDungCount].Obj["clear_level"] = dayDung_idx + 1;
    }
    public int DayDungeonInCount()
    {
        int dayDungInCount = (int)DayDungeonCurrent["in_cnt"].Number;
        return dayDungInCount;
    }
    /// <summary>
    /// Spends one entry and floors the count at 0, so calling it with no entries left keeps the
    /// count at 0.
    /// </summary>
    public void InDayDungeonDeduction()
    {
        int dayDungeonCount = (int)DayDungeonCurrent["in_cnt"].Number - 1;
        if (dayDungeonCount < 0)
        {
            dayDungeonCount = 0;
        }
        DayDungeonCurrent["in_cnt"] = dayDungeonCount;
    }
    public int DayDungeonLastLevel(int dg_num)
    {
        GameManager.StringBuilderRemove();
        string dayDungCount = GameManager.sb.Append("day").Append(dg_num).ToString();
        int dayDungLastLevel = (int)DayDungeonCurrent[dayDungCount].Obj["clear_level"].Number;
        return dayDungLastLevel;
    }

    /// <summary>
    /// Element 0 holds per-day day_dataN objects with text, titles and reward data; element 1 holds
    /// the jewel reward table day_dg_jtyReward keyed by stage index text.
    /// </summary>
    private JSONArray mDayCurrendDataText;
    public JSONArray DayCurrendDataText { set { mDayCurrendDataText = value; } get { return mDayCurrendDataText; } }

    /// <summary>
    /// Returns field d_name of day_dataN from element 0 as text.
    /// </summary>
    public string DayDg_DataText(int day_idx, string d_name)
    {
        GameManager.StringBuilderRemove();
        string dayDataCount = GameManager.sb.Append("day_data").Append(day_idx).ToString();
        return DayCurrendDataText[0].Obj[dayDataCount].Obj[d_name].Str;
    }
    /// <summary>
    /// Builds a countdown to the next Sunday midnight on the clock given by server seconds added to
    /// the shifted epoch. dayObj is the number of whole days between tomorrow's midnight and that
    /// Sunday: Saturday gives 0, Monday gives 5 and Sunday itself gives 6.
    /// </summary>
    public string DayOfSundayTime()
    {
        string timeValue = NetworkManager.Instance.mSvTime.ToString();
        DateTime start = DateTime.Parse("1970-01-01 09:00:00"); // 현재 GMT는 UTC 이므로 +9시간을 추가한다. 
        DateTime converted = start.AddSeconds(double.Parse(timeValue));

        int dayObj = 0;

        // The loop finds the first later Sunday; because dayObj is set before the check and
        // reduced by one on a match, it ends as the count of days before that Sunday.
        if (converted.DayOfWeek != 0)
        {
            for (int i = 1; i < 10; i++)
            {
                dayObj = i;
                if (converted.AddDays(i).DayOfWeek == 0)
                {
                    dayObj -= 1;
                    break;
                }
            }
        }
        else
        {
            dayObj = 6;
        }

        // Example: Monday 10:00:00 has 50400 seconds left to midnight plus 5 × 86400, giving
        // 482400 seconds, which is 5 days and 14 hours.
        int lastTime = GameDatabase.GetInstance().gInfoValue.DayOf24Time() + (dayObj * 86400);
        int dayTimes = (int)(lastTime / 86400);
        int dayTimem = (int)((lastTime % 3600) / 60);
        int dayTimed = (int)(lastTime % 60);

        // Under one day the text is hours : minutes : seconds with total hours; otherwise the day
        // count is shown and hours are taken modulo a day, so 93784 seconds become " 1d : 02 : 03
        // : 04 ".
        if (dayTimes == 0)
        {
            int dayTimese = (int)(lastTime / 3600);
            string dateTime = 
                string.Format(" {0:00} : {1:00} : {2:00} ", dayTimese, dayTimem, dayTimed).ToString();

            return dateTime;
        }
        else
        {
            int dayTimega = (int)(lastTime % 86400 / 3600);
            string dateTime =
                string.Format(" {0}d : {1:00} : {2:00} : {3:00} ", dayTimes, dayTimega, dayTimem, dayTimed).ToString();

        return dateTime;
        }
    }
    /// <summary>
    /// Returns whole seconds until the next midnight on the same shifted clock; 22:30:00 gives
    /// 5400. Truncating the date to midnight and adding a day gives that midnight.
    /// </summary>
    public int DayOf24Time()
    {
        string timeValue = NetworkManager.Instance.mSvTime.ToString();
        DateTime start = DateTime.Parse("1970-01-01 09:00:00"); // 현재 GMT는 UTC 이므로 +9시간을 추가한다. 
        DateTime converted = start.AddSeconds(double.Parse(timeValue));

        DateTime newDate = new DateTime(converted.Year, converted.Month, converted.Day);
        newDate = newDate.AddDays(1);

        TimeSpan timeSpan = newDate - converted;

        int timeCount = (int)timeSpan.TotalSeconds;

        return timeCount;
    }

    /// <summary>
    /// Returns title_name of day_dataN from element 0 of DayCurrendDataText.
    /// </summary>
    public string DayDg_DateTime(int dg_num)
    {
        GameManager.StringBuilderRemove();
        string dayDataCount = GameManager.sb.Append("day_data").Append(dg_num).ToString();
        return DayCurrendDataText[0].Obj[dayDataCount].Obj["title_name"].Str;
    }

    private string[] DayDgItemReward;
    /// <summary>
    /// lv_idx 0 to 49 is grouped in tens into reward table lv_0 to lv_4, and any other value uses
    /// lv_0. Slot 0 gets i_idx from that group and slot 1 gets (lv_idx % 10) + 1 as text; lv_idx 23
    /// reads lv_2 and gives count "4". The returned array is reused between calls.
    /// </summary>
    public string[] DayDungeonRewardItemCount(int day_idx, int lv_idx)
    {
        if (DayDgItemReward == null)
        {
            DayDgItemReward = new string[2];
        }
        int level;
        if (lv_idx < 10)
        {
            level = 0;
        }
        else if (lv_idx >= 10 && lv_idx < 20)
        {
            level = 1;
        }
        else if (lv_idx >= 20 && lv_idx < 30)
        {
            level = 2;
        }
        else if (lv_idx >= 30 && lv_idx < 40)
        {
            level = 3;
        }
        else if (lv_idx >= 40 && lv_idx < 50)
        {
            level = 4;
        }
        else
        {
            level = 0;
        }

        int daydgCriteria = lv_idx % 10;

        daydgCriteria += 1;

        GameManager.StringBuilderRemove();
        string dayDataCount = GameManager.sb.Append("day_data").Append(day_idx).ToString();
        GameManager.StringBuilderRemove();
        string splitCount = GameManager.sb.Append("lv_").Append(level).ToString();
        DayDgItemReward[0] = DayCurrendDataText[0].Obj[dayDataCount].Obj["r_item_data"].Obj[splitCount].Obj["i_idx"].Number.ToString();
        int dayCriCount = daydgCriteria;
        DayDgItemReward[1] = (dayCriCount).ToString();
        return DayDgItemReward;
    }
    private int[] DayDgJewelryReward;
    /// <summary>
    /// Stage indexes of 50 and above are clamped to 49, then the lv and cnt numbers for that stage
    /// are read from element 1 of DayCurrendDataText. The returned [level, count] array is reused
    /// between calls.
    /// </summary>
    public int[] DayDungeonRewardJewelryCount(int lv_idx)
    {
        if (DayDgJewelryReward == null)
        {
            DayDgJewelryReward = new int[2];
        }
        if (lv_idx >= 50)
        {
            lv_idx = 49;
        }

        JSONObject jBoj = GameDatabase.GetInstance().gInfoValue.DayCurrendDataText[1].Obj["day_dg_jtyReward"].Obj;
        int jlevel = (int)jBoj[lv_idx.ToString()].Obj["lv"].Number;
        int jCount = (int)jBoj[lv_idx.ToString()].Obj["cnt"].Number;

        int jryLv = jlevel;
        int jryCount = jCount;
        DayDgJewelryReward[0] = jryLv;
        DayDgJewelryReward[1] = jryCount;

        return DayDgJewelryReward;
    }

    private JSONObject mDayDungeonItem;
    public JSONObject DayDungeonItem { set { mDayDungeonItem = value; } get { return mDayDungeonItem; } }

    /// <summary>
    /// Adds set_cnt to the stored count of the item whose i_idx matches i_num, sends the new total
    /// to the server, and always saves afterwards even when no entry matched. The loop stops at the
    /// first match.
    /// </summary>
    public void DayDungeonItemDrop(int i_num, long set_cnt)
    {
        // The per-item flag array is created with 25 entries on first use; a false flag routes the
        // total through DayItemInsert and a true flag through DayItemUpdateSender.
        if (NetworkManager.Instance.quriArrFailCnt == null)
        {
            NetworkManager.Instance.quriArrFailCnt = new bool[25];
        }
        for (int i = 0, arrayCnt = DayDungeonItem["DayDungeonItem"].Obj["Item"].Array.Length; i < arrayCnt; i++)
        {
            if ((int)DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[i].Obj["i_idx"].Number == i_num)
            {
                // The count is kept as a string, so it is parsed, increased and written back as a
                // string, and the same total is what is sent.
                long costumetemp = long.Parse(DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[i_num].Obj["i_cnt"].Str);
                DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[i_num].Obj["i_cnt"] = (costumetemp + set_cnt).ToString();
                long insertTemp = set_cnt + costumetemp;
                if (!NetworkManager.Instance.quriArrFailCnt[i_num])
                    NetworkManager.Instance.DayItemInsert(i_num, insertTemp.ToString());
                else
                    NetworkManager.Instance.DayItemUpdateSender(i_num, insertTemp.ToString());
                break;
            }
        }

        GPGServiceDataManager.DayDungeonItemClaSave();
    }

    private float[] mDayDungeonAbility;
    public float[] DayDungeonAbility { set { mDayDungeonAbility = value; } get { return mDayDungeonAbility; } }

    private float[] mDayDungeonAddAbility;
    public float[] DayDungeonAddAbility { set { mDayDungeonAddAbility = value; } get { return mDayDungeonAddAbility; } }
    /// <summary>
    /// Allocates fresh arrays on every call and fills them from table day_dg_ability at the
    /// one-based level d_lv. All four base entries get the same value × 0.01 and all five extra
    /// entries the same value × 0.009, so a table value 20 gives 0.2 and 0.18.
    /// </summary>
    public void DayDungeonMonsterAbility(int d_idx, int d_lv)
    {
        DayDungeonAbility = new float[4];
        DayDungeonAddAbility = new float[5];
        d_lv -= 1;
        for (int i = 0; i < 4; i++)
        {
            DayDungeonAbility[i] = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("day_dg_ability")[d_lv]) * 0.01f;
        }
        for (int i = 0; i < 5; i++)
        {
            DayDungeonAddAbility[i] = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("day_dg_ability")[d_lv]) * 0.009f;
        }
    }

    private float bossfail_rBox_min;
    private float bossfail_psDrop_min;
    private float bossfail_mlBox_min;
    private float t_videobox;
    private float m_videobox;
    private float b_videobox;
    private float s_videobox;

    public float mBossfail_rBox_min { set { bossfail_rBox_min = value; } get { return bossfail_rBox_min; } }
    public float mBossfail_psDrop_min { set { bossfail_psDrop_min = value; } get { return bossfail_psDrop_min; } }
    public float mBossfail_mlBox_min { set { bossfail_mlBox_min = value; } get { return bossfail_mlBox_min; } }
    public float t_vbox { set { t_videobox = value; } get { return t_videobox; } }
    public float m_vbox { set { m_videobox = value; } get { return m_videobox; } }
    public float b_vbox { set { b_videobox = value; } get { return b_videobox; } }
    public float s_vbox { set { s_videobox = value; } get { return s_videobox; } }

    public bool sinopState;

    /// <summary>
    /// Appends eleven thresholds to reJ_reward: 0, then n squared rounded to the nearest ten, with
    /// n starting at 3.2 and rising by 1.857 each step. The first values are 10 (10.24), 30
    /// (25.57), 50 (47.8), 80 (76.9) and 110 (112.9).
    /// </summary>
    public void RejuvenationRewardExp()
    {
        int cnt = 11;
        float n = 3.2f;
        for (int i = 0; i < cnt; i++)
        {
            if (i == 0)
            {
                reJ_reward.Add(0);
            }
            else
            {
                // Mathf.Pow returns a float and the cast truncates, so 25.57 becomes 25 before
                // rounding.
                int j = (int)Mathf.Pow(n, 2);
                // The last decimal digit is taken from the number's text.
                int k = int.Parse(j.ToString().ToCharArray()[j.ToString().Length - 1].ToString());
                // Digits 5 to 9 round up to the next ten and 0 to 4 round down, so 25 becomes 30
                // and 112 becomes 110.
                if (k >= 5)
                {
                    j += (10 - k);
                }
                else
                {
                    j -= k;
                }
                reJ_reward.Add(j);
                n += 1.857f;
            }
        }
    }

    /// <summary>
    /// With the default -1 the count is read from userData0 slot 22. The count is placed between
    /// the thresholds 30, 50, 90, 160, 280, 490, 860, 1500, 2620 and 4580; for example 100 gives
    /// tier 3, 60 still needed and reward reJ_reward[4]. The shared jRwdInfo array is returned.
    /// </summary>
    public int[] JuvenInfo(int JuvenCnt = -1)
    {
        if (JuvenCnt == -1)
        {
            JuvenCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        }

        if (JuvenCnt < 30)
        {
            jRwdInfo[0] = 0;
            jRwdInfo[1] = 30 - JuvenCnt;
            jRwdInfo[2] = reJ_reward[1];
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[0];
        }
        else if (JuvenCnt >= 30 && JuvenCnt < 50)
        {
            jRwdInfo[0] = 1;
            jRwdInfo[1] = 50 - JuvenCnt;
            jRwdInfo[2] = reJ_reward[2];
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[1];
        }
        else if (JuvenCnt >= 50 && JuvenCnt < 90)
        {
            jRwdInfo[0] = 2;
            jRwdInfo[1] = 90 - JuvenCnt;
            jRwdInfo[2] = reJ_reward[3];
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[2];
        }
        else if (JuvenCnt >= 90 && JuvenCnt < 160)
        {
            jRwdInfo[0] = 3;
            jRwdInfo[1] = 160 - JuvenCnt;
            jRwdInfo[2] = reJ_reward[4];
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[3];
        }
        else if (JuvenCnt >= 160 && JuvenCnt < 280)
        {
            jRwdInfo[0] = 4;
            jRwdInfo[1] = 280 - JuvenCnt;
            jRwdInfo[2] = reJ_reward[5];
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[4];
        }
        else if (JuvenCnt >= 280 && JuvenCnt < 490)
        {
            jRwdInfo[0] = 5;
            jRwdInfo[1] = 490 - JuvenCnt;
            jRwdInfo[2] = reJ_reward[6];
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[5];
        }
        else if (JuvenCnt >= 490 && JuvenCnt < 860)
        {
            jRwdInfo[0] = 6;
            jRwdInfo[1] = 860 - JuvenCnt;
            jRwdInfo[2] = reJ_reward[7];
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[6];
        }
        else if (JuvenCnt >= 860 && JuvenCnt < 1500)
        {
            jRwdInfo[0] = 7;
            jRwdInfo[1] = 1500 - JuvenCnt;
            jRwdInfo[2] = reJ_reward[8];
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[7];
        }
        else if (JuvenCnt >= 1500 && JuvenCnt < 2620)
        {
            jRwdInfo[0] = 8;
            jRwdInfo[1] = 2620 - JuvenCnt;
            jRwdInfo[2] = reJ_reward[9];
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[8];
        }
        else if (JuvenCnt >= 2620 && JuvenCnt < 4580)
        {
            jRwdInfo[0] = 9;
            jRwdInfo[1] = 4580 - JuvenCnt;
            jRwdInfo[2] = reJ_reward[10];
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[9];
        }
        else if (JuvenCnt == 4580)
        {
            jRwdInfo[0] = 10;
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[10];
        }
        else if (JuvenCnt > 4580)
        {
            // Past the last threshold, -1 in slots 1, 2 and 4 means there is no next tier.
            jRwdInfo[0] = 10;
            jRwdInfo[1] = -1;
            jRwdInfo[2] = -1;
            jRwdInfo[3] = GameDatabase.GetInstance().RecoveryLevel[10];
            jRwdInfo[4] = -1;
        }
        // The city reduction is applied after the tier is chosen, for every tier.
        jRwdInfo[3] = jRwdInfo[3] - CityAbility.getInstance().CityActive8();

        // Slot 4 is set only when the count equals a threshold exactly, so 90 gives tier 3 with
        // slot 4 equal to reJ_reward[3]; any other count gives -1.
        switch(JuvenCnt)
        {
            case 30:
                jRwdInfo[4] = reJ_reward[1];
                break;
            case 50:
                jRwdInfo[4] = reJ_reward[2];
                break;
            case 90:
                jRwdInfo[4] = reJ_reward[3];
                break;
            case 160:
                jRwdInfo[4] = reJ_reward[4];
                break;
            case 280:
                jRwdInfo[4] = reJ_reward[5];
                break;
            case 490:
                jRwdInfo[4] = reJ_reward[6];
                break;
            case 860:
                jRwdInfo[4] = reJ_reward[7];
                break;
            case 1500:
                jRwdInfo[4] = reJ_reward[8];
                break;
            case 2620:
                jRwdInfo[4] = reJ_reward[9];
                break;

            case 4580:
                jRwdInfo[4] = reJ_reward[10];
                break;
            default:
                jRwdInfo[4] = -1;
                break;
        }

        return jRwdInfo;
    }

    public int MapRotateCount()
    {
        // The stored rotation count is capped at 600, so callers never see a higher value.
        int mr = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0));
        if (mr >= 600)
        {
            mr = 600;
        }

        return mr;
    }

    /// <summary>
    /// Same 600 cap as MapRotateCount, applied to a caller-supplied count.
    /// </summary>
    public int BossDungeonMapRotateCount(int mr)
    {
        if (mr >= 600)
        {
            mr = 600;
        }

        return mr;
    }

    private string[] trea_reward_cnt;
    private string[] trea_result_stat;
    private float[] temp_stat_val;

    /// <summary>
    /// Picks three base values by rating (0 to 5, anything else uses the default row) and adds the
    /// rounded treasure stat mEverlastingStat[4]. Results are returned as text in a reused
    /// three-entry array.
    /// </summary>
    public string[] TreasureRewardValue(int rating)
    {
        if (trea_reward_cnt == null)
        {
            trea_reward_cnt = new string[3];
        }
        if (trea_result_stat == null)
        {
            trea_result_stat = new string[3];
        }
        if (temp_stat_val == null)
        {
            temp_stat_val = new float[3];
        }

        switch (rating)
        {
            case 0:
                trea_reward_cnt[0] = "1";
                trea_reward_cnt[1] = "1";
                trea_reward_cnt[2] = "1";
                break;
            case 1:
                trea_reward_cnt[0] = "2";
                trea_reward_cnt[1] = "3";
                trea_reward_cnt[2] = "2";
                break;
            case 2:
                trea_reward_cnt[0] = "2.0";
                trea_reward_cnt[1] = "5";
                trea_reward_cnt[2] = "3";
                break;
            case 3:
                trea_reward_cnt[0] = "2.0";
                trea_reward_cnt[1] = "7";
                trea_reward_cnt[2] = "4";
                break;
            case 4:
                trea_reward_cnt[0] = "3.0";
                trea_reward_cnt[1] = "9";
                trea_reward_cnt[2] = "5";
                break;
            case 5:
                trea_reward_cnt[0] = "3.0";
                trea_reward_cnt[1] = "12";
                trea_reward_cnt[2] = "6";
                break;
            default:
                trea_reward_cnt[0] = "1.0";
                trea_reward_cnt[1] = "1";
                trea_reward_cnt[2] = "1";
                break;
        }

        // mEverlastingStat[4] is 1 + level × 0.025, so rounding turns levels 0 to 19 into 1 and
        // level 40 into 2.
        float everTreasure = Mathf.Round(GameDatabase.GetInstance().gInfoValue.mEverlastingStat[4]);

        for (int i = 0; i < 3; i++)
        {
            // The table keeps some values with a decimal part, so all are parsed as floats; slots
            // 1 and 2 are truncated to int when combined.
            temp_stat_val[i] = float.Parse(trea_reward_cnt[i]);
        }

        float[] everStat = { 1 * everTreasure, 1 * everTreasure, 1 * everTreasure };

        // Ratings above 0 are additive: rating 2 with everTreasure 1 gives "4", 7 and 5. Rating 0
        // and negative ratings multiply instead, so rating 0 with everTreasure 1 gives 2, 2 and 2.
        if (rating > 0)
        {
            trea_result_stat[0] = (1 + temp_stat_val[0] + everStat[0]).ToString();
            trea_result_stat[1] = ((int)(1 + temp_stat_val[1] + everStat[1])).ToString();
            trea_result_stat[2] = ((int)(1 + temp_stat_val[2] + everStat[2])).ToString();
        }
        else
        {
            trea_result_stat[0] = (1 + (temp_stat_val[0] * everStat[0])).ToString();
            trea_result_stat[1] = ((int)(1 + temp_stat_val[1] * everStat[1])).ToString();
            trea_result_stat[2] = ((int)(1 + temp_stat_val[2] * everStat[2])).ToString();
        }

        // Every rating except 0 also adds the maximum potion drop of the current rotation to slot
        // 1 and half of it, truncated, to slot 2; a drop of 9 adds 9 and 4.
        if (rating != 0)
        {
            int[] dpsTemp = MonsterKillDropPotion();
            int dpsTemp2 = dpsTemp[1];
            trea_result_stat[1] = (int.Parse(trea_result_stat[1]) + dpsTemp2).ToString();
            trea_result_stat[2] = (int.Parse(trea_result_stat[2]) + (int)(dpsTemp2 * 0.5f)).ToString();
        }

        return trea_result_stat;
    }

    private int[] ratingPercent;

    /// <summary>
    /// Rolls a rating from 1 to 5 against four cumulative thresholds kept in ratingPercent. on_type
    /// 0 and 1 choose thresholds by a tenth of the sword level; on_type 2 chooses them by rote_cnt.
    /// Any other on_type keeps whatever thresholds the previous call left, and before any call
    /// those are all 0, which always gives 5.
    /// </summary>
    public int TreasureRating(int rote_cnt, int on_type)
    {
        if (ratingPercent == null)
        {
            ratingPercent = new int[5];
        }
        if (on_type == 0 || on_type == 1)
        {
            int getEverlasting = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
            // Sword level 57 gives 5.7, truncated to 5, which selects the band for 5 to 8.
            int ever = (int)System.Math.Truncate(getEverlasting * 0.1f);
            if (on_type == 0)
            {
                // With thresholds 55, 79, 90 and 96 the chances are 55, 24, 11, 6 and 4 percent
                // for ratings 1 to 5; higher bands move weight toward the better ratings.
                switch (ever)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        ratingPercent[0] = 55;
                        ratingPercent[1] = 79;
                        ratingPercent[2] = 90;
                        ratingPercent[3] = 96;
                        break;
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                        ratingPercent[0] = 50;
                        ratingPercent[1] = 73;
                        ratingPercent[2] = 86;
                        ratingPercent[3] = 94;
                        break;
                    case 9:
                    case 10:
                        ratingPercent[0] = 45;
                        ratingPercent[1] = 67;
                        ratingPercent[2] = 82;
                        ratingPercent[3] = 92;
                        break;
                    case 11:
                    case 12:
                        ratingPercent[0] = 40;
                        ratingPercent[1] = 61;
                        ratingPercent[2] = 78;
                        ratingPercent[3] = 90;
                        break;
                    case 13:
                        ratingPercent[0] = 35;
                        ratingPercent[1] = 55;
                        ratingPercent[2] = 74;
                        ratingPercent[3] = 88;
                        break;
                    default:
                        ratingPercent[0] = 35;
                        ratingPercent[1] = 55;
                        ratingPercent[2] = 74;
                        ratingPercent[3] = 88;
                        break;
                }
            }
            else if (on_type == 1)
            {
                switch (ever)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        ratingPercent[0] = 52;
                        ratingPercent[1] = 78;
                        ratingPercent[2] = 89;
                        ratingPercent[3] = 96;
                        break;
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                        ratingPercent[0] = 48;
                        ratingPercent[1] = 75;
                        ratingPercent[2] = 87;
                        ratingPercent[3] = 95;
                        break;
                    case 9:
                    case 10:
                        ratingPercent[0] = 44;
                        ratingPercent[1] = 72;
                        ratingPercent[2] = 85;
                        ratingPercent[3] = 94;
                        break;
                    case 11:
                    case 12:
                        ratingPercent[0] = 40;
                        ratingPercent[1] = 69;
                        ratingPercent[2] = 83;
                        ratingPercent[3] = 93;
                        break;
                    case 13:
                        ratingPercent[0] = 36;
                        ratingPercent[1] = 66;
                        ratingPercent[2] = 81;
                        ratingPercent[3] = 92;
                        break;
                    default:
                        ratingPercent[0] = 36;
                        ratingPercent[1] = 66;
                        ratingPercent[2] = 81;
                        ratingPercent[3] = 92;
                        break;
                }
            }
        }
        else if (on_type == 2)
        {
            switch (rote_cnt)
            {
                case 0:
                case 1:
                    ratingPercent[0] = 40;
                    ratingPercent[1] = 65;
                    ratingPercent[2] = 85;
                    ratingPercent[3] = 95;
                    break;
                case 2:
                case 3:
                    ratingPercent[0] = 30;
                    ratingPercent[1] = 55;
                    ratingPercent[2] = 75;
                    ratingPercent[3] = 85;
                    break;
                case 4:
                case 5:
                    ratingPercent[0] = 20;
                    ratingPercent[1] = 45;
                    ratingPercent[2] = 65;
                    ratingPercent[3] = 80;
                    break;
                case 6:
                case 7:
                    ratingPercent[0] = 10;
                    ratingPercent[1] = 35;
                    ratingPercent[2] = 55;
                    ratingPercent[3] = 75;
                    break;
                default:
                    ratingPercent[0] = 40;
                    ratingPercent[1] = 65;
                    ratingPercent[2] = 85;
                    ratingPercent[3] = 95;
                    break;
            }
        }

        //0~99까지

        int rndValue = UnityEngine.Random.Range(0, 100);
        // Random.Range with int arguments excludes the upper bound, so the roll is 0 to 99; with
        // thresholds 55, 79, 90, 96 a roll of 60 gives 2 and a roll of 97 gives 5.
        if (rndValue < ratingPercent[0])
        {
            //1등급
            return 1;
        }
        else if (rndValue >= ratingPercent[0] && rndValue < ratingPercent[1])
        {
            //2등급
            return 2;
        }
        else if (rndValue >= ratingPercent[1] && rndValue < ratingPercent[2])
        {
            //3등급
            return 3;
        }
        else if (rndValue >= ratingPercent[2] && rndValue < ratingPercent[3])
        {
            //4등급
            return 4;
        }
        else
        {
            //5등급
            return 5;
        }
    }

    /// <summary>
    /// One level per hundred steps counted by MapRotateMapNumberAndMeter, capped at 500: a count of
    /// 349 becomes 350 × 0.01 = 3.5, truncated to 3.
    /// </summary>
    public int MeterInt()
    {
        int mapRotnMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() + 1;
        int plusCount = (int)(mapRotnMeter * 0.01f);

        int chCount = (int)System.Math.Truncate(500d);
        if (plusCount >= chCount)
        {
            plusCount = chCount;
        }

        return plusCount;
    }

    /// <summary>
    /// Counts steps up to the player's position: every earlier rotation and location contributes
    /// 19, and the current location contributes chineseGhostValue, so the total is (mRote × 5 +
    /// mRLocation) × 19 + chineseGhostValue. Rotation 2, location 3 with no userData2 gives 13 × 19
    /// + 18 = 265.
    /// </summary>
    public int MapRotateMapNumberAndMeter()
    {
        int mRote = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 0));
        int mRLocation = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
        int userComCnt = 0;
        // Starts at 18 and is lowered by the value UserDicCount returns for userData2 when that
        // dictionary exists.
        int chineseGhostValue = 18;
        if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2"))
        {
            userComCnt = GameDatabase.GetInstance().UserDicCount("userData2");
            chineseGhostValue -= userComCnt;
        }

        int totalCount = 0;
        bool isMeter = false;
        int whileCnt = 0;
        // A position that is never reached (rotation 6000 or above, or location 5 or above) runs
        // every iteration and returns 6000 × 5 × 19 = 570000.
        for (int i = 0; i < 6000; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (i == mRote)
                {
                    if (j == mRLocation)
                    {
                        isMeter = true;
                        whileCnt = chineseGhostValue;
                    }
                    else
                    {
                        whileCnt = 19;
                    }
                }
                else
                {
                    whileCnt = 19;
                }

                // At the current location the loop stops after chineseGhostValue increments; a
                // value of 0 or less adds nothing, and the outer loops still stop.
                for (int k = 0; k < whileCnt; k++)
                {
                    totalCount++;
                    if (isMeter)
                    {
                        if (k == chineseGhostValue - 1)
                        {
                            break;
                        }
                    }
                }
                if (isMeter)
                {
                    break;
                }
            }
            if (isMeter)
            {
                break;
            }
        }

        return totalCount;
    }

    public int GetTextFieldValueLenth(string name)
    {
        return GameDatabase.GetInstance().gInfoValue.GetTxtFileData(name).Length;
    }

    /// <summary>
    /// Adds the table reward for the current sword level to the stored value in userData0 slot 39,
    /// multiplies by the meter multiplier, then adds the costume and set ability fraction. Total
    /// 1000 with multiplier 1.5 gives 1500, and a 0.2 fraction raises it to 1800.
    /// </summary>
    public long JuvenAllRewardRelics()
    {
        int recoveryLvGet = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        long reward = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("recovery_reward_point")[recoveryLvGet]);

        long kiprewardTemp = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 39));
        long totalReward = reward + kiprewardTemp;
        int meterInt = MeterInt();
        float meterMutiple = 1;
        // Below meter level 3 the multiplier stays 1; from 3 the table percent is used, so 150
        // becomes 1.5.
        if (meterInt >= 3)
        {
            float meterValue = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("meter_xReli_reward")[meterInt]);
            // Formatting with N2 and parsing back keeps two decimals of the multiplier.
            meterMutiple = float.Parse((meterValue * 0.01f).ToString("N2"));
        }

        long multiPleReward = (long)((totalReward) * meterMutiple);

        float costumeValues = CostumeData.GetChoCostumeAbility(7) + aFamilySetDatabase.LoadSetAbility(10);

        long last = multiPleReward + (long)(multiPleReward * costumeValues);

        return last;
    }

    private long[] bd_kipReward;
    /// <summary>
    /// Returns userData0 slots 38 and 39 as longs in a reused two-entry array.
    /// </summary>
    public long[] BossDungeonRewardKipValue()
    {
        if (bd_kipReward == null)
        {
            bd_kipReward = new long[2];
        }

        bd_kipReward[0] = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 38));
        bd_kipReward[1] = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 39));

        return bd_kipReward;
    }

    /// <summary>
    /// Adds deco and reli to the stored values in userData0 slots 38 and 39, with no clamp and no
    /// server send.
    /// </summary>
    public void BossDungeonSetRewardKip(long deco, long reli)
    {
        long decoTemp = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 38));
        long reliTemp = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 39));

        GameDatabase.GetInstance().DictionarySetData("userData0", 38, (decoTemp + deco).ToString());
        GameDatabase.GetInstance().DictionarySetData("userData0", 39, (reliTemp + reli).ToString());
    }

    public long DecoReward()
    {
        //deco reward
        long kip = GameDatabase.GetInstance().gInfoValue.BossDungeonRewardKipValue()[0];//보스 딕션너리 보상 저장값

        int meterInt = GameDatabase.GetInstance().gInfoValue.MeterInt();

        // A city bonus of 0 or less is treated as 1, so the stored part is never zeroed or
        // negated.
        float city11 = CityAbility.getInstance().CityActive11();
        if (city11 <= 0)
        {
            city11 = 1;
        }

        float everGold = 1;

        // The gold stat is used only when above 1, so everGold never drops below 1.
        if (GameDatabase.GetInstance().gInfoValue.mEverlastingStat[5] > 1)
        {
            everGold = GameDatabase.GetInstance().gInfoValue.mEverlastingStat[5];
        }

        if (everGold <= 0)
        {
            everGold = 1;
        }

        // The table is indexed by meter level, which MeterInt caps at 500.
        long mapgold = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("meter_point")[meterInt].ToString());

        //(city * ever) + result
        long plusGold = (long)(mapgold * everGold) + (long)(kip * city11);

        // A roulette multiplier of 1 or less counts as 1. Example: table 100 with everGold 1 plus
        // stored 50 with city 1 gives 150; a 0.1 costume and set fraction gives 165, and roulette
        // 2 gives 330.
        int decoRoulX = NetworkManager.Instance.DecoRouletteX;
        if (decoRoulX <= 1)
        {
            decoRoulX = 1;
        }

        float fTotal = CostumeData.GetChoCostumeAbility(14) + aFamilySetDatabase.LoadSetAbility(11);
        long plCnt = (long)(plusGold * fTotal) + plusGold;

        long fTotalReward = plCnt * decoRoulX;

        return fTotalReward;
    }

    /// <summary>
    /// Only "meter" is handled: it returns the step count capped at 15100; any other type returns
    /// 0.
    /// </summary>
    public int MeterMaxValue(string type)
    {
        switch (type)
        {
            case "meter":
                int mapRotn = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
                if (mapRotn > 15100)
                {
                    mapRotn = 15100;
                }
                return mapRotn;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Amounts taken by the last PSD_Counsume call; PSD_Fail gives them back and resets them to 0,
    /// so only the most recent consumption can be refunded.
    /// </summary>
    private int Coun_p;
    public int cp { set { Coun_p = value; } get { return Coun_p; } }
    private int Coun_s;
    public int cs { set { Coun_s = value; } get { return Coun_s; } }
    private int Coun_d;
    public int cd { set { Coun_d = value; } get { return Coun_d; } }
    private int Coun_hs;
    public int hs { set { Coun_hs = value; } get { return Coun_hs; } }

    /// <summary>
    /// Records the requested amounts, subtracts them from the stored potion, stone, diamond and
    /// high stone counts, and writes the results to userData0 slots 3, 4, 44 and 26. A positive
    /// potion or stone amount adds one to quest counter 2 or 3 per call, not per unit.
    /// </summary>
    public void PSD_Counsume(int pCnt = 0, int sCnt = 0, int dCnt = 0, int hsCnt = 0, bool servSave = true)
    {
        cp = pCnt;
        cs = sCnt;
        cd = dCnt;
        hs = hsCnt;

        int p = PotionAll() - pCnt;
        int s = StonAll() - sCnt;
        int d = DiamondAll() - dCnt;
        int h = HighStonAll() - hsCnt;

        if(pCnt > 0)
        {
            GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(2);
        }

        if(sCnt > 0)
        {
            GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(3);
        }

        GameDatabase.GetInstance().DictionarySetData("userData0", 3, p.ToString());
        GameDatabase.GetInstance().DictionarySetData("userData0", 4, s.ToString());
        GameDatabase.GetInstance().DictionarySetData("userData0", 44, d.ToString());
        GameDatabase.GetInstance().DictionarySetData("userData0", 26, h.ToString());

        // Any count that went to zero or below is rewritten as "0", so stored counts never stay
        // negative.
        if (PotionAll() <= 0)
        {
            GameDatabase.GetInstance().DictionarySetData("userData0", 3, "0");
        }
        if (StonAll() <= 0)
        {
            GameDatabase.GetInstance().DictionarySetData("userData0", 4, "0");
        }
        if (DiamondAll() <= 0)
        {
            GameDatabase.GetInstance().DictionarySetData("userData0", 44, "0");
        }
        if (HighStonAll() <= 0)
        {
            GameDatabase.GetInstance().DictionarySetData("userData0", 26, "0");
        }

        // When servSave is true the updated info is sent to the server before the money view
        // refreshes.
        if (servSave)
        {
            NetworkManager.Instance.UserInfoSender();
        }

        GameManager.gm.MoneyViewRefresh("all", false);
    }

    /// <summary>
    /// Subtracts from the stored deco count in userData0 slot 28 and floors it at 0; nothing is
    /// sent to the server.
    /// </summary>
    public void DecoCounsume(long m_d)
    {
        long decKip = DecoAll() - m_d;
        if (decKip <= 0)
        {
            decKip = 0;
        }

        GameDatabase.GetInstance().DictionarySetData("userData0", 28, decKip.ToString());
    }

    /// <summary>
    /// Refunds the amounts recorded by the last PSD_Counsume through PSD_Save without a server send
    /// but with the gain effects, then clears the record so a second call adds nothing.
    /// </summary>
    public void PSD_Fail()
    {
        PSD_Save(cp, cs, cd, hs, false, true);
        cp = 0;
        cs = 0;
        cd = 0;
        hs = 0;
        GameManager.gm.MoneyViewRefresh("all", false);
    }

    /// <summary>
    /// Changes the battle coin count on NetworkManager with no floor, refreshes that view and sends
    /// the user info right away.
    /// </summary>
    public void BattleCoinConsum(int cCnt)
    {
        NetworkManager.Instance.mi_battle_coin -= cCnt;
        GameManager.gm.MoneyViewRefresh("battle_coin", false);
        NetworkManager.Instance.UserInfoSender();
    }

    public void BattleCoinAdd(int cCnt)
    {
        NetworkManager.Instance.mi_battle_coin += cCnt;
        GameManager.gm.MoneyViewRefresh("battle_coin", true);
        NetworkManager.Instance.UserInfoSender();
    }

    /// <summary>
    /// Adds the amounts to the four stored counts with no clamp. nSave sends the user info; saveEff
    /// refreshes only the currencies whose amount is positive.
    /// </summary>
    public void PSD_Save(int pCnt = 0, int sCnt = 0, int dCnt = 0, int hsCnt = 0, bool nSave = false, bool saveEff = true)
    {
        int p = PotionAll() + pCnt;
        int s = StonAll() + sCnt;
        int d = DiamondAll() + dCnt;
        int h = HighStonAll() + hsCnt;

        GameDatabase.GetInstance().DictionarySetData("userData0", 3, p.ToString());
        GameDatabase.GetInstance().DictionarySetData("userData0", 4, s.ToString());
        GameDatabase.GetInstance().DictionarySetData("userData0", 44, d.ToString());
        GameDatabase.GetInstance().DictionarySetData("userData0", 26, h.ToString());

        if (nSave)
        {
            NetworkManager.Instance.UserInfoSender();
        }

        if (saveEff)
        {
            if (pCnt > 0)
                GameManager.gm.MoneyViewRefresh("potion", true);

            if (sCnt > 0)
                GameManager.gm.MoneyViewRefresh("ston", true);

            if (dCnt > 0)
                GameManager.gm.MoneyViewRefresh("diamond", true);

            if (hsCnt > 0)
                GameManager.gm.MoneyViewRefresh("h1ston", true);
        }
    }

    /// <summary>
    /// PotionAll, StonAll, DiamondAll, HighStonAll and DecoAll read userData0 slots 3, 4, 44, 26
    /// and 28; int.Parse throws if a stored value is not a number.
    /// </summary>
    public int PotionAll()
    {
        int allCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
        return allCnt;
    }

    public int StonAll()
    {
        int allCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
        return allCnt;
    }

    public int DiamondAll()
    {
        int allCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
        return allCnt;
    }

    public int HighStonAll()
    {
        int allCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 26));
        return allCnt;
    }

    public long DecoAll()
    {
        long decoCnt = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
        return decoCnt;
    }

    /// <summary>
    /// Raises quest level q_num by one and then caps it at quest_MaxLv[q_num]; a quest at level 10
    /// with a cap of 10 is written as 11 and immediately rewritten as 10.
    /// </summary>
    public void SetQuestLevelAdd(int q_num)
    {
        int questLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData10", q_num));
        GameDatabase.GetInstance().DictionarySetData("userData10", q_num, (questLv + 1).ToString());
        int questMaxLv = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[q_num]);
        if (GetQuestLevel(q_num) >= questMaxLv)
        {
            GameDatabase.GetInstance().DictionarySetData("userData10", q_num, questMaxLv.ToString());
        }
    }

    //퀘스트 현재레벨 가져오기
    public int GetQuestLevel(int q_num)
    {
        int questLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData10", q_num));
        return questLv;
    }

    //퀘스트 현재값 초기화
    public void SetNowQuestCountReset(int q_num)
    {
        GameDatabase.GetInstance().DictionarySetData("userData11", q_num, "0");
    }

    public int QuestAllCnt;

    //퀘스트 현재 갯수 가져오기
    public long GetQuestCount(int q_num)
    {
        long questCount = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData11", q_num));
        return questCount;
    }

    //퀘스트 현재 갯수 증가
    public void SetQuestCountAdd(int q_num)
    {
        long questCount = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData11", q_num));
        GameDatabase.GetInstance().DictionarySetData("userData11", q_num, (questCount + 1L).ToString());
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for keys that were never saved, so unset options read as 0.
    /// </summary>
    public void SetOption()
    {
        Option_Sound = PlayerPrefs.GetInt("option_sound"); //값을 불러오고
        Option_AutoSkill = PlayerPrefs.GetInt("option_autoskill"); //값을 불러오고
        Option_AutoSkillChange = PlayerPrefs.GetInt("optuon_autoskill_change"); //값을 불러오고
    }

    public bool Juvenescencefirst;
    public int MaxSwordLevel;
    public int BossKillRebPointMaxCnt;
    public int MaxDefaltMonCnt;
    public int MaxOoraProperty;
    public int MaxOoraSelect;
    public int GoogleAchCnt;
    public int GoogleLbCnt;

    public int RelicsMaxLevel;
    public int ItemAttackPowerTime;
    public int ItemAttackSpeedTime;
    //equipment
    public int EquipmentCount;
    /// <summary>
    /// EquipmentSkillCount bounds the SkillData loop, so mSkillPercent must have at least that many
    /// entries.
    /// </summary>
    public int EquipmentSkillCount;
    public int EquipmentSkillMaxLv;
    public int EquipmentAttackMaxLv;
    public int Equipment_KG_EvoMaxLevel;
    public int TreasureCnt;

    public int Option_Sound;
    public int Option_AutoSkill;
    public int Option_AutoSkillChange;

    public int AutoSkillAtPwrX5;
    public int AutoSkillAtPwrX2;
    public int AutoSkillAtSpdUp;

    public bool MagicFinger;
    public bool MindFinger;
    public bool AngelFinger;

    /// <summary>
    /// Per-skill multipliers; xSkl_x2, xSkl_x5 and xSkl_xFPO scale the equipment levels of skills
    /// 1, 3 and 4 in SkillData.
    /// </summary>
    private float mKg_x;
    public float xSkl_kg_x { set { mKg_x = value; } get { return mKg_x; } }

    private float mOora_x;
    public float xSkl_oora_x { set { mOora_x = value; } get { return mOora_x; } }

    private float mFamily_x;
    public float xSkl_family_x { set { mFamily_x = value; } get { return mFamily_x; } }

    private float mPet_x;
    public float xSkl_pet_x { set { mPet_x = value; } get { return mPet_x; } }

    private float mSskl_x2;
    public float xSkl_x2 { set { mSskl_x2 = value; } get { return mSskl_x2; } }

    private float mSskl_x5;
    public float xSkl_x5 { set { mSskl_x5 = value; } get { return mSskl_x5; } }

    private float mSskl_xFPO;
    public float xSkl_xFPO { set { mSskl_xFPO = value; } get { return mSskl_xFPO; } }

    /// <summary>
    /// Per-skill results written by SkillData; SettingFamilyDamage reads entry 4, so SkillData has
    /// to run before it.
    /// </summary>
    private float[] SkillPercent;
    public float[] mSkillPercent { set { SkillPercent = value; } get { return SkillPercent; } }
    /// <summary>
    /// Computes one percent per equipment skill. Skills 0 and 2 read percent tables at the
    /// equipment level plus a sword type chosen by userData0 slot 29; skills 1, 3 and 4 scale their
    /// equipment level by a multiplier and are reduced inside the day dungeon.
    /// </summary>
    public void SkillData()
    {
        float dgBonus = 0;
        // In the day dungeon the penalty is base ability 2, plus extra ability 4 for dungeon type
        // 4, minus costume and family reductions, floored at 0.
        if (GameManager.gm.gType == GameType.DayDungeon)
        {
            int dType = GameManager.day_DglevelInit.DayDg_Type;
            dgBonus = GameDatabase.GetInstance().gInfoValue.DayDungeonAbility[2];

            if (dType == 4)
            {
                dgBonus += (GameDatabase.GetInstance().gInfoValue.DayDungeonAddAbility[4]);
            }

            dgBonus -= ((float)CostumeData.CostumeReinforceAbilityAll(2)[1] * 0.01f);          
            dgBonus -= CostumeData.GetChoCostumeAbility(9);
            dgBonus -= aFamilyDatabase.Active_IDX_15();
            if (dgBonus <= 0)
            {
                dgBonus = 0;
            }
        }

        for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.EquipmentSkillCount; i++)
        {
            float temp = 0;
            int add_float = 1;
            switch (i)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    // Skills 0 to 3 take their level from userData4 slots 4 to 7 and skill 4 from
                    // slot 12.
                    add_float = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i + 4));
                    break;
                case 4:
                    add_float = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 12));
                    break;
            }

            switch (i)
            {
                case 0:
                    int maTemp = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));
                    int swordType = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 4));
                    // userData0 slot 29 values 1 and 2 switch the sword type to userData4 slot 8
                    // or 9; any other value keeps slot 4.
                    if (maTemp > 0)
                    {
                        if (maTemp == 1)
                        {
                            swordType = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 8));
                        }
                        else if (maTemp == 2)
                        {
                            swordType = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 9));
                        }
                    }
                    temp = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("skl_1_pct")[add_float + swordType]);
                    temp += CostumeData.GetChoCostumeAbility(26);
                    mSkillPercent[i] = temp;
                    break;
                case 1:
                case 3:
                case 4:
                    int tCritcalDefa = 2;
                    if (i == 1)
                    {
                        temp = add_float * xSkl_x2;
                    }
                    else if (i == 3)
                    {
                        temp = add_float * xSkl_x5;
                    }
                    else if (i == 4)
                    {
                        temp = add_float * xSkl_xFPO;
                    }
                    float cosTotalValue = CostumeData.GetChoCostumeAbility(27);
                    temp += cosTotalValue;
                    // Result is 2 × temp + 2: level 10 with multiplier 0.05 gives 0.5 and then 3.
                    mSkillPercent[i] = (tCritcalDefa * temp) + tCritcalDefa;

                    // The day dungeon penalty removes that fraction of the result and floors it at
                    // 0, so 3 with a 0.2 penalty becomes 2.4.
                    if (GameManager.gm.gType == GameType.DayDungeon)
                    {
                        float dgvalue = mSkillPercent[i];
                        mSkillPercent[i] = dgvalue - (dgvalue * dgBonus);
                        if (mSkillPercent[i] <= 0)
                        {
                            mSkillPercent[i] = 0;
                        }
                    }
          
                    break;
                // Mirrors skill 0 with userData4 slots 6, 10 and 11 and the skl_2_pct table.
                case 2:
                    int mmTemp = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));
                    int swordType2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 6));
                    if (mmTemp > 0)
                    {
                        if (mmTemp == 1)
                        {
                            swordType2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 10));
                        }
                        else if (mmTemp == 2)
                        {
                            swordType2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 11));
                        }
                    }
                    temp = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("skl_2_pct")[add_float + swordType2]);
                    temp += CostumeData.GetChoCostumeAbility(12);
                    mSkillPercent[i] = temp;
                    break;
            }
        }
    }


    private float AutoAttackSpd;
    public float mAutoAttackSpd { set { AutoAttackSpd = value; } get { return AutoAttackSpd; } }//자동공격 타임 스피드
    /// <summary>
    /// Starts from 1 and subtracts half of equipment value 3 and the two costume ability parts as
    /// percents: equipment level 20 gives a value of 0.2, which removes 0.1, and costume 5 + 5
    /// removes another 0.1, leaving 0.8. Equip must have run so mEquipValue is current.
    /// </summary>
    public void AutoAttackSpeed()
    {
        mAutoAttackSpd = 1f;

        float autoTemp = GameDatabase.GetInstance().gInfoValue.mEquipValue[3] * 0.5f;
        mAutoAttackSpd -= autoTemp;

        float[] actiCostume = CostumeData.CostumeGetAbility(3);

        float costumeTotalValue = (actiCostume[0] + actiCostume[1]);

        mAutoAttackSpd -= costumeTotalValue * 0.01f;
        GameManager.gm.AutoAttackInvok();
    }

    private float stonPercent;
    //강화 확률
    public float SwordReinforcePercent()
    {
        // Base reinforce chance from the percent table at the converted sword level. Levels up to
        // 130 are floored at 1, higher levels are halved, relic 3 raises the chance by its own
        // fraction, and the active stone's bonus from rfn_prc is added; base 40 at level 150 gives
        // 20.
        int sword_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        bool isUnique = false;

        if (sword_lv <= 130)
        {
            isUnique = true;
        }

        int md1 = GameDatabase.GetInstance().SsSwordLvAtlasLv(sword_lv);
        float ssValue = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("percent")[md1 - 1]);
        if (isUnique)
        {
            if (ssValue <= 1)
            {
                ssValue = 1;
            }
        }
        else
        {
            ssValue = ssValue * 0.5f;
        }

        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(3))
        {
            ssValue = ssValue + (ssValue * GameDatabase.GetInstance().rDataReturn.rebrithValue[3]);
        }

        stonPercent = 0;
        // The first active stone flag wins, in the order normal, high 1, high 2; with none active
        // the bonus is 0.
        if (GameManager.sDM.StoneOnOff == true)
        {
            stonPercent = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston");
        }
        else if (GameManager.sDM.High1StonOff == true)
        {
            stonPercent = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h1ston");
        }
        else if (GameManager.sDM.High2StonOff == true)
        {
            stonPercent = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h2ston");
        }

        // When ia_expend2 truncates to 0, a stored float bonus is added on top of the stone bonus.
        if ((int)GameManager.gm.ia_expend2 == 0)
        {
            stonPercent += EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
        }

        ssValue = ssValue + stonPercent;

        return ssValue;
    }

    /// <summary>
    /// Reads item slot iIdx from userData21 and reports negative stored values as 0.
    /// </summary>
    public int CounsumItemCount(int iIdx)
    {
        int counsumItem = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", iIdx));
        if (counsumItem <= 0)
        {
            counsumItem = 0;
        }
        return counsumItem;
    }

    /// <summary>
    /// Items 1 to 3 first spend a free count from CityAbility, which is stored in userData21 slot
    /// 4, 5 or 6. When no free count is left, the owned stock in slot iIdx drops by one, floored at
    /// 0; other item indexes always use stock.
    /// </summary>
    public void CounsumeItemMinus(int iIdx)
    {
        int value = 0;
        int sIdx = 4;
        switch(iIdx)
        {
            case 1:
                sIdx = 4;
                value = CityAbility.getInstance().FreeProgucedCount(5);
                break;
            case 2:
                sIdx = 5;
                value = CityAbility.getInstance().FreeProgucedCount(6);
                break;
            case 3:
                sIdx = 6;
                value = CityAbility.getInstance().FreeProgucedCount(7);
                break;
        }

        // After spending a free count the new value is sent only while it stays above 0, but the
        // stored slot is updated either way.
        if(value > 0)
        {
            value--;
            if (value <= 0)
            {
                value = 0;
            }
            GameDatabase.GetInstance().DictionarySetData("userData21", sIdx, value.ToString());
            if (value > 0)
            {
                NetworkManager.Instance.ConsumeItemUpdateSender(sIdx, value);
            }
        }
        else
        {
            int counsumItem = CounsumItemCount(iIdx) - 1;
            if (counsumItem <= 0)
            {
                counsumItem = 0;
            }
            GameDatabase.GetInstance().DictionarySetData("userData21", iIdx, counsumItem.ToString());
            NetworkManager.Instance.ConsumeItemUpdateSender(iIdx, counsumItem);
        }

        GameManager.gm.CounsumeItemMainLabel();
    }

    /// <summary>
    /// Adds pValue to item iIdx and sends the new total. An item whose stored count was 0 or below
    /// is sent as an insert, otherwise as an update, and the check uses the count read before the
    /// write.
    /// </summary>
    public void CounsumeItemPlus(int iIdx, int pValue)
    {
        int counsumItem = CounsumItemCount(iIdx) + pValue;
        bool isCon = (CounsumItemCount(iIdx) <= 0 ? true : false);

        GameDatabase.GetInstance().DictionarySetData("userData21", iIdx, counsumItem.ToString());
        if (isCon)
        {
            NetworkManager.Instance.ConsumeItemInsertSender(iIdx, counsumItem);
        }
        else
            NetworkManager.Instance.ConsumeItemUpdateSender(iIdx, counsumItem);

        // The main label is refreshed for every item except 0 and 3.
        if (iIdx != 0)
        {
            if (iIdx != 3)
            {
                GameManager.gm.CounsumeItemMainLabel();
            }
        }
    }

    /// <summary>
    /// Gold per second is the current minimum sword damage × 0.03 plus the sword level. A full set
    /// at top rating 1 or 6 adds a percent built from the levels of the equipment pieces whose
    /// rating matches.
    /// </summary>
    public void OnSecondGold()
    {
        int sowrdFirst = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0)); //검레벨

        int[] setEquip = GameDatabase.GetInstance().gInfoValue.EquipmentSetCount();

        if (setEquip[0] == 1 || setEquip[0] == 6)
        {
            int eqSetTotalValue = 0;
            int[] eqSetArray = GameDatabase.GetInstance().gInfoValue.EquipmentSetLv();

            for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.EquipmentCount; i++)
            {
                int rating = GameDatabase.GetInstance().SwordRating(eqSetArray[i]);
                // A piece counts when the rating table entry for its rating equals the top rating
                // as text.
                if (setEquip[0].ToString() == GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rating")[rating])
                {
                    eqSetTotalValue += eqSetArray[i];
                }
            }
            GameManager.gm.mOneScondGold = (long)((GameDatabase.GetInstance().gInfoValue.GetSwordMinDmg(0) * 0.03f) + sowrdFirst); //돈 획득
            // Set bonus: 20 percent of the level sum is kept aside, the sum is halved when above
            // 1, and the kept part is added back when four or more pieces share the top rating. A
            // sum of 40 gives 20 + 8 = 28, so gold rises by 28 percent.
            int srTotal = (int)(eqSetTotalValue * 0.2f);
            if (eqSetTotalValue > 1)
            {
                eqSetTotalValue = (int)(eqSetTotalValue * 0.5f);
            }
            if (setEquip[1] >= 4)
            {
                eqSetTotalValue += srTotal;
            }
            GameManager.gm.mOneScondGold = (long)(GameManager.gm.mOneScondGold + (GameManager.gm.mOneScondGold * ((float)eqSetTotalValue * 0.01f)));
        }
        else
        {
            GameManager.gm.mOneScondGold = (long)((GameDatabase.GetInstance().gInfoValue.GetSwordMinDmg(0) * 0.03f) + sowrdFirst); //돈 획득
        }


    }

    private float Critical;
    public float mCritical { set { Critical = value; } get { return Critical; } }
    /// <summary>
    /// Critical chance adds the table value at the sword level, equipment value 0 × 10, relic 7's
    /// (value - 1) × 10, the rating 2 or 7 set bonus, the active costume parts and a chosen costume
    /// bonus × 100. One family ability then lowers it or another raises it, and the day dungeon
    /// penalty is applied last.
    /// </summary>
    public void CriticalPercent()
    {
        int getEverlasting = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        float sowrdFirst = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("critical")[getEverlasting]); //검레벨
        float equipCriti = 0;
        float rebrith = 0;
        float setValues = 0;
        // Equipment slot 0 counts only with a level above 0; level 10 has a value of 0.15, which
        // adds 1.5.
        int getEquipLevel = GameDatabase.GetInstance().gInfoValue.mEquipLevel[0];
        if (getEquipLevel > 0)
        {
            equipCriti = (GameDatabase.GetInstance().gInfoValue.mEquipValue[0]) * 10;
        }
        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(7))
        {
            rebrith = (GameDatabase.GetInstance().rDataReturn.rebrithValue[7] - 1) * 10;
        }

        int[] setEquip = GameDatabase.GetInstance().gInfoValue.EquipmentSetCount();
        float eqSetTotalValue = 0;
        // Same set rule as gold, except that 25 percent of the level sum is kept aside and the
        // result is divided by 100.
        if (setEquip[0] == 2 || setEquip[0] == 7)
        {
            int[] eqSetArray = GameDatabase.GetInstance().gInfoValue.EquipmentSetLv();
            for (int i = 0; i < eqSetArray.Length; i++)
            {
                int rating = GameDatabase.GetInstance().SwordRating(eqSetArray[i]);
                if (setEquip[0].ToString() == GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rating")[rating])
                {
                    eqSetTotalValue += eqSetArray[i];
                }
            }
            float srTotal = (eqSetTotalValue * 0.25f);


            if (eqSetTotalValue > 1)
            {
                eqSetTotalValue = (eqSetTotalValue * 0.5f);
            }
            if (setEquip[1] >= 4)
            {
                eqSetTotalValue += srTotal;
            }
            setValues = eqSetTotalValue * 0.01f;
        }

        float costumePercent = CostumeData.GetChoCostumeAbility(6) * 100; // 크리확률 증가

        float[] actiCostume = CostumeData.CostumeGetAbility(0);

        float costumeTotalValue = (actiCostume[0] + actiCostume[1]);

        float useValue = sowrdFirst + equipCriti + rebrith + setValues + costumeTotalValue + costumePercent;
        float idx6_0 = aFamilyDatabase.ability_idx_6_0 * 100;
        float idx9_1 = aFamilyDatabase.ability_idx_9_1 * 100;

        // When both family abilities are active they cancel each other and neither applies.
        if(idx6_0 > 0 && idx9_1 > 0)
        {
            idx6_0 = 0;
            idx9_1 = 0;
        }

        if (idx6_0 > 0)
        {
            mCritical = useValue - idx6_0;
        }
        else if (idx9_1 > 0)
        {
            mCritical = useValue + idx9_1;
        }
        else
        {
            mCritical = useValue;
        }

        // The chance is floored at 0 before the day dungeon penalty, which removes a fraction
        // built from base ability 0, plus extra ability 2 for dungeon type 2, minus the costume
        // and family reductions.
        if (mCritical < 0)
        {
            mCritical = 0;
        }

        if (GameManager.gm.gType == GameType.DayDungeon)
        {
            int dType = GameManager.day_DglevelInit.DayDg_Type;
            float dgBonus = GameDatabase.GetInstance().gInfoValue.DayDungeonAbility[0];
            if (dType == 2)
            {
                dgBonus += (GameDatabase.GetInstance().gInfoValue.DayDungeonAddAbility[2]);
            }
            dgBonus -= ((float)CostumeData.CostumeReinforceAbilityAll(0)[1] * 0.01f);           
            dgBonus -= CostumeData.GetChoCostumeAbility(2);
            dgBonus -= aFamilyDatabase.Active_IDX_17();

            if (dgBonus <= 0)
            {
                dgBonus = 0;
            }
            float dbDamage = mCritical;
            mCritical = dbDamage - (dbDamage * dgBonus);
        }
    }

    //혼종의거처 - 체력 정보 가져오기
    public long GetKhcHp()
    {
        float costumeDefenceS = CostumeData.GetChoCostumeAbility(13); // 증가  방어력
        // Health comes from everlasting_khc_hp at the level in userData16 slot 6 plus all costume
        // HP, then grows by the costume defence fraction and two family active bonuses.
        int getDefence = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 6));
        long getDefenceApp = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("everlasting_khc_hp")[getDefence]);

        long addDefence = getDefenceApp + CostumeData.ChoCostumeAllHp();

        addDefence = (long)(addDefence + (addDefence * (costumeDefenceS + aFamilyDatabase.Active_IDX_7() + aFamilyDatabase.Active_IDX_20())));

        return addDefence;
    }

    /// <summary>
    /// 261 reinforce cost rows indexed by raw sword level 0 to 260, built by SwordRfnSetting.
    /// </summary>
    private List<int[]> swordRfn_Ps;

    /// <summary>
    /// Each row's four costs come from the band of the converted level sc, and raw levels above 130
    /// add 30, 30, 9 and 2 on top; a raw level 150 whose converted value is 120 gives 14, 14, 4, 1
    /// + 30, 30, 9, 2 = 44, 44, 13, 3.
    /// </summary>
    public void SwordRfnSetting()
    {
        swordRfn_Ps = new List<int[]>();

        for (int i = 0; i <= 260; i++)
        {
            int[] rfn = new int[4];
            int key = i;

            int sc = GameDatabase.GetInstance().SsSwordLvAtlasLv(key);
            if (sc <= 55)
            {
                rfn[0] = 1;
                rfn[1] = 1;
                rfn[2] = 1;
                rfn[3] = 1;
            }
            else if (sc > 55 && sc <= 80)
            {
                rfn[0] = 2;
                rfn[1] = 2;
                rfn[2] = 1;
                rfn[3] = 1;
            }
            else if (sc > 80 && sc <= 95)
            {
                rfn[0] = 3;
                rfn[1] = 3;
                rfn[2] = 1;
                rfn[3] = 1;
            }
            else if (sc > 95 && sc <= 100)
            {
                rfn[0] = 5;
                rfn[1] = 5;
                rfn[2] = 1;
                rfn[3] = 1;
            }
            else if (sc > 100 && sc <= 105)
            {
                rfn[0] = 7;
                rfn[1] = 7;
                rfn[2] = 1;
                rfn[3] = 1;
            }
            else if (sc > 105 && sc <= 110)
            {
                rfn[0] = 9;
                rfn[1] = 9;
                rfn[2] = 2;
                rfn[3] = 1;
            }
            else if (sc > 110 && sc <= 115)
            {
                rfn[0] = 12;
                rfn[1] = 12;
                rfn[2] = 3;
                rfn[3] = 1;
            }
            else if (sc > 115 && sc <= 120)
            {
                rfn[0] = 14;
                rfn[1] = 14;
                rfn[2] = 4;
                rfn[3] = 1;
            }
            else if (sc > 120 && sc <= 125)
            {
                rfn[0] = 16;
                rfn[1] = 16;
                rfn[2] = 5;
                rfn[3] = 1;
            }
            else if (sc > 125 && sc <= 130)
            {
                rfn[0] = 18;
                rfn[1] = 18;
                rfn[2] = 6;
                rfn[3] = 1;
            }
            else if (sc > 130)
            {
                rfn[0] = 20;
                rfn[1] = 20;
                rfn[2] = 7;
                rfn[3] = 2;
            }

            if (key > 130)
            {
                rfn[0] += 30;
                rfn[1] += 30;
                rfn[2] += 9;
                rfn[3] += 2;
            }

            swordRfn_Ps.Add(rfn);
        }
    }

    //검 강화 가격 가져오기
    public int[] SwordReinforcePotionSton()
    {
        // Returns the row for the current sword level; the stored row itself is returned, so
        // changing it changes the table. SwordRfnSetting must have run first.
        int sword_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0)); //검레벨
        return swordRfn_Ps[sword_lv];
    }

    /// <summary>
    /// 131 rows of stone bonuses indexed by converted sword level 0 to 130; columns are normal,
    /// high 1 and high 2 stone.
    /// </summary>
    private List<float[]> rfn_prc;

    //강화독립 - 가격표
    public void SwordStonPrcSetting()
    {
        // Lower bands give larger bonuses: levels up to 55 get 10, 14 and 18, dropping by one per
        // band down to 1, 5 and 9 at levels 126 to 130.
        rfn_prc = new List<float[]>();

        for (int i = 0; i <= 130; i++)
        {
            float[] prc = new float[3];
            if (i <= 55)
            {
                prc[0] = 10f;
                prc[1] = 14f;
                prc[2] = 18f;
            }
            else if (i > 55 && i <= 80)
            {
                prc[0] = 9f;
                prc[1] = 13f;
                prc[2] = 17f;
            }
            else if (i > 80 && i <= 95)
            {
                prc[0] = 8f;
                prc[1] = 12f;
                prc[2] = 16f;
            }
            else if (i > 95 && i <= 100)
            {
                prc[0] = 7f;
                prc[1] = 11f;
                prc[2] = 15f;
            }
            else if (i > 100 && i <= 105)
            {
                prc[0] = 6f;
                prc[1] = 10f;
                prc[2] = 14f;
            }
            else if (i > 105 && i <= 110)
            {
                prc[0] = 5f;
                prc[1] = 9f;
                prc[2] = 13f;
            }
            else if (i > 110 && i <= 115)
            {
                prc[0] = 4f;
                prc[1] = 8f;
                prc[2] = 12f;
            }
            else if (i > 115 && i <= 120)
            {
                prc[0] = 3f;
                prc[1] = 7f;
                prc[2] = 11f;
            }
            else if (i > 120 && i <= 125)
            {
                prc[0] = 2f;
                prc[1] = 6f;
                prc[2] = 10f;
            }
            else if (i > 125 && i <= 130)
            {
                prc[0] = 1f;
                prc[1] = 5f;
                prc[2] = 9f;
            }
            else
            {
                prc[0] = 0.5f;
                prc[1] = 4f;
                prc[2] = 8f;
            }

            rfn_prc.Add(prc);
        }
    }

    //강화 확률 가져오기
    public float SwordReinforceStonPercentUp(string type)
    {
        // Looks up the row for the converted current sword level; an unknown type uses the normal
        // stone column. SwordStonPrcSetting must have run and the converted level must lie within
        // 0 to 130.
        int sword_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0)); //검레벨
        int md1 = GameDatabase.GetInstance().SsSwordLvAtlasLv(sword_lv);

        switch (type)
        {
            case "ston":
                return rfn_prc[md1][0];
            case "h1ston":
                return rfn_prc[md1][1];
            case "h2ston":
                return rfn_prc[md1][2];
            default:
                return rfn_prc[md1][0];
        }
    }

    private int[] dropTypeCnt;
    //제작으로 인한 하이스톤 드랍
    public int[] HighStonMakingDropItemCnt()
    {
        if (dropTypeCnt == null)
        {
            dropTypeCnt = new int[2];
        }
        // The step count is capped at 6000 before indexing mk_H1sonDropCnt; only slot 0 is
        // written, so slot 1 of the reused array stays 0.
        int mapRotn = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
        if (mapRotn > 6000)
        {
            mapRotn = 6000;
        }
        dropTypeCnt[0] = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_H1sonDropCnt")[mapRotn]);

        return dropTypeCnt;
    }
    private int[] mkdps;

    //몬스터 킬 드랍 포션
    public int[] MonsterKillDropPotion()
    {
        if (mkdps == null)
        {
            mkdps = new int[2];
        }
        // The rotation count, already capped at 600, is multiplied by 5 and capped at 281;
        // rotation 10 reads index 50, and every rotation from 57 up reads index 281. The reused
        // array holds [min, max] potion drops.
        int mr = GameDatabase.GetInstance().gInfoValue.MapRotateCount() * 5;

        if (mr >= 281)
        {
            mr = 281;
        }

        mkdps[0] = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mapRot_ps_min_value")[mr]);
        mkdps[1] = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mapRot_ps_max_value")[mr]);
        return mkdps;
    }

    private float CriticalDmg;
    public float mCriticalDmg { set { CriticalDmg = value; } get { return CriticalDmg; } }
    /// <summary>
    /// Critical damage adds equipment value 1, relic 9, the rating 5 or 10 set bonus, everlasting
    /// stat 0, a tenth of the active costume parts, jewel 4, a chosen costume bonus and set ability
    /// 4. One family ability adds while another subtracts, and the day dungeon penalty is applied
    /// last.
    /// </summary>
    public void CriticalDamage()
    {
        int sec = GameDatabase.GetInstance().gInfoValue.mEquipLevel[1];
        float second = 0;
        if (sec > 0)
        {
            second += GameDatabase.GetInstance().gInfoValue.mEquipValue[1];
        }
        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(9))
        {
            second += GameDatabase.GetInstance().rDataReturn.rebrithValue[9];
        }
        float setTotalValue = 0;
        int[] setEquip = GameDatabase.GetInstance().gInfoValue.EquipmentSetCount();

        if (setEquip[0] == 5 || setEquip[0] == 10)
        {
            int[] eqSetArray = GameDatabase.GetInstance().gInfoValue.EquipmentSetLv();
            for (int i = 0; i < eqSetArray.Length; i++)
            {
                int rating = GameDatabase.GetInstance().SwordRating(eqSetArray[i]);
                if (setEquip[0].ToString() == GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rating")[rating])
                {
                    setTotalValue += eqSetArray[i];
                }
            }

            float srTotal = (setTotalValue * 0.25f);
            if (setTotalValue > 1)
            {
                setTotalValue = setTotalValue * 0.5f;
            }
            if (setEquip[1] >= 4)
            {
                setTotalValue += srTotal;
            }
            second += (setTotalValue * 0.01f);
        }

        float idxReliEver = GameDatabase.GetInstance().gInfoValue.mEverlastingStat[0];
        float costumeCrid = CostumeData.GetChoCostumeAbility(20); // 증가 치뎀
        float[] actiCostume = CostumeData.CostumeGetAbility(1);
        float costumeTotalValue = (actiCostume[0] + actiCostume[1]) * 0.1f;
        float jewelryValue = GameDatabase.GetInstance().gInfoValue.Jewelry4_Ability();
        float idx6_1 = aFamilyDatabase.ability_idx_6_1 ;
        float idx9_0 = aFamilyDatabase.ability_idx_9_0 ;

        // Both family abilities active cancel out, as in CriticalPercent, but here ability 6_1
        // raises the result and 9_0 lowers it.
        if(idx6_1 > 0 && idx9_0 > 0)
        {
            idx6_1 = 0;
            idx9_0 = 0;
        }

        float useValue = second + idxReliEver + costumeTotalValue + jewelryValue + costumeCrid + aFamilySetDatabase.LoadSetAbility(4);

        if (idx6_1 > 0)
        {
            useValue += idx6_1;
        }
        else if (idx9_0 > 0)
        {
            useValue -= idx9_0;
        }

        mCriticalDmg = useValue;

        // Day dungeon penalty from base ability 3, plus extra ability 3 for dungeon type 3, minus
        // the costume and family reductions, floored at 0, then removed as a fraction.
        if (GameManager.gm.gType == GameType.DayDungeon)
        {
            int dType = GameManager.day_DglevelInit.DayDg_Type;
            float dgBonus = GameDatabase.GetInstance().gInfoValue.DayDungeonAbility[3];
            if (dType == 3)
            {
                dgBonus += (GameDatabase.GetInstance().gInfoValue.DayDungeonAddAbility[3]);
            }
            dgBonus -= ((float)CostumeData.CostumeReinforceAbilityAll(3)[1] * 0.01f);
            dgBonus -= CostumeData.GetChoCostumeAbility(23);
            dgBonus -= aFamilyDatabase.Active_IDX_18();
            if (dgBonus < 0)
            {
                dgBonus = 0;
            }
            float dbDamage = mCriticalDmg;
            mCriticalDmg = dbDamage - (dbDamage * dgBonus);
        }
    }

    /// <summary>
    /// Reads each equipment level in userData4, treats empty slots as rating 0 and returns a new
    /// array with the highest rating and how many pieces share it; ratings 3, 3, 1, 0 give [3, 2],
    /// and all slots empty give [0, EquipmentCount].
    /// </summary>
    public int[] EquipmentSetCount()
    {
        int[] setEquip = new int[2]; //0 최고 1 갯수
        List<int> equipRating = new List<int>();
        for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.EquipmentCount; i++)
        {
            int uData4 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i));
            if (uData4 <= 0)
            {
                equipRating.Add(0);
            }
            else
            {
                int rating = GameDatabase.GetInstance().SwordRating(uData4);
                equipRating.Add(rating);
            }
        }

        int ratingHigh = 0;

        for (int i = 0; i < equipRating.Count; i++)
        {
            if (ratingHigh < equipRating[i])
            {
                ratingHigh = equipRating[i];
            }
        }
        setEquip[0] = ratingHigh;
        int equipCount = 0;

        for (int i = 0; i < equipRating.Count; i++)
        {
            if (setEquip[0] == equipRating[i])
            {
                equipCount += 1;
            }
        }
        setEquip[1] = equipCount;

        equipRating.Clear();
        return setEquip;
    }

    /// <summary>
    /// Returns a new four-entry array of equipment levels with zero and negative levels stored as
    /// 0, so EquipmentCount must not exceed 4.
    /// </summary>
    public int[] EquipmentSetLv()
    {
        int[] setEquip = new int[4]; //레벨
        for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.EquipmentCount; i++)
        {
            int uData4 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i));
            if (uData4 <= 0)
            {
                setEquip[i] = 0;
            }
            else
            {
                setEquip[i] = uData4;
            }
        }

        return setEquip;
    }

    /// <summary>
    /// Level-up prices are read from swordUpPrice at the current level plus one.
    /// </summary>
    public long GetPetLevelUpPrice()
    {
        int petLv = GameDatabase.GetInstance().pDataReturn.mPetDefaltLevel;

        return long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("swordUpPrice")[petLv + 1]);
    }

    public long GetDamagePlusLevelUpPrice()
    {
        int plus_dmg = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 2));
        return long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("swordUpPrice")[plus_dmg + 1]);
    }

    public long EquipmentLevelUpPrice(int idx)
    {
        int eqLv = equipLevel[idx];
        return long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("swordUpPrice")[eqLv + 1]);
    }

    /// <summary>
    /// Levels 260 and above return long.MaxValue so no balance can cover them. Above 100 the table
    /// value is multiplied by (lv - 100) × 3, so level 110 costs 30 times its table value.
    /// </summary>
    public long SwordReinforcePrice(int lv)
    {
        if (lv >= 260)
        {
            return long.MaxValue;
        }

        long levelFactor = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("swordUpPrice")[lv]);

        if (lv <= 100)
        {
            return levelFactor;
        }
        else if (lv >= 101)
        {
            int ccGoing = lv - 100;
            long totalCost = levelFactor * (ccGoing * 3);

            return totalCost;
        }
        return levelFactor;
    }

    /// <summary>
    /// Price is a tenth of the table value, truncated, times fidx + 1, minus the summed fraction of
    /// relics 20 to 22: a table value 1000 at fidx 2 gives 300, and a 0.1 discount gives 270.
    /// </summary>
    public long FamilyLevelUpPrice(int fidx)
    {
        int get_fm = FamilyClass.GetMoneyLevel(fidx);
        long result = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("swordUpPrice")[get_fm + 1]);
        long family_price = (long)(result * 0.1f) * (fidx + 1);

        float idx10_0 = 0;
        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(20))
        {
            idx10_0 = GameDatabase.GetInstance().rDataReturn.rebrithValue[20];
        }

        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(21))
        {
            idx10_0 += GameDatabase.GetInstance().rDataReturn.rebrithValue[21];
        }

        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(22))
        {
            idx10_0 += GameDatabase.GetInstance().rDataReturn.rebrithValue[22];
        }

        if (idx10_0 > 0)
        {
            family_price -= (long)(family_price * idx10_0);
        }


        return family_price;
    }

    /// <summary>
    /// Sums the values of relics 23, 24 and 25, counting only those that are active.
    /// </summary>
    public float ReliceMakingDropCount()
    {
        float getPsValue = 0;

        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(23))
        {
            getPsValue = GameDatabase.GetInstance().rDataReturn.rebrithValue[23];
        }

        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(24))
        {
            getPsValue += GameDatabase.GetInstance().rDataReturn.rebrithValue[24];
        }

        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(25))
        {
            getPsValue += GameDatabase.GetInstance().rDataReturn.rebrithValue[25];
        }

        return getPsValue;
    }

    /// <summary>
    /// Four arrays with 37 entries each, indexed by f_idx and rebuilt by SettingFamilyDamage; f_idx
    /// must be below 37.
    /// </summary>
    private int[] familyOpnLv;
    public int[] mFamilyOpnLv { set { familyOpnLv = value; } get { return familyOpnLv; } }

    private long[] familyDmg;
    public long[] mFamilyDmg { set { familyDmg = value; } get { return familyDmg; } }//패밀리 한명이 줄 수 있는 데미지

    private long[] def_familyDmg;
    public long[] mDef_FamilyDmg { set { def_familyDmg = value; } get { return def_familyDmg; } }//패밀리 한명이 줄 수 있는 데미지(디폴트값)

    private float[] familySrdDmgPerc;
    public float[] mFamilySrdDmgPerc { set { familySrdDmgPerc = value; } get { return familySrdDmgPerc; } }

    /// <summary>
    /// For each family entry the damage is the sum of two damagemax values times (rating + 1)
    /// cubed, then grown by a chain of fractional bonuses. The default copy is taken before the
    /// speed-up skill buff.
    /// </summary>
    public void SettingFamilyDamage()
    {
        mFamilyDmg = new long[37];
        mDef_FamilyDmg = new long[37];
        mFamilyOpnLv = new int[37];
        mFamilySrdDmgPerc = new float[37];
        JSONValue[] FamilyArray = FamilyClass.json_sv_data_family;

        int arrayCnt = FamilyArray.Length;
        for (int i = 0; i < arrayCnt; i++)
        {
            JSONObject FamilyObject = FamilyArray[i].Obj;
            int fmIdx = int.Parse(FamilyObject["f_idx"].Str); //패밀리 키
            int fmLv = int.Parse(FamilyObject["f_level"].Str); //패밀리 레벨
            int fmPrasLv = int.Parse(FamilyObject["f_p_level"].Str); //패밀리 프레스테지스 레벨

            JSONObject fmInfoChart = FamilyClass.FamilyInfo(fmIdx);//가족 인포
            int fmRating = int.Parse(fmInfoChart["f_rating"].Str); //가족 등급

            int CalRating = fmRating;

            // The upper value follows the sword level, or userData16 slot 7 inside the day
            // dungeon; it is raised by 2 here and by 2 again in the index, so level 50 reads
            // damagemax[54].
            int monRot = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

            if (GameManager.gm.gType == GameType.DayDungeon)
            {
                monRot = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
            }
            monRot += 2;


            long familyDamageMinDB = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("damagemax")[fmLv + 2]);//미니멈 패밀리 데미지  
            long familyDamageMaxDB = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("damagemax")[monRot + 2]);//맥시멈 패밀리 데미지

            // CalRating copies the rating, so etype is (rating + 1) cubed: rating 1 gives 8.
            fmRating += 1;
            CalRating += 1;

            int etype = fmRating * fmRating * CalRating;
            mFamilyDmg[fmIdx] = (familyDamageMinDB + familyDamageMaxDB) * etype;

            //패밀리 퍼센티지

            float fidx0 = GameDatabase.GetInstance().gInfoValue.mEverlastingStat[3];

            fidx0 += GameDatabase.GetInstance().gInfoValue.mEverlastingStat[3];

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(8))
            {
                fidx0 += GameDatabase.GetInstance().rDataReturn.rebrithValue[8];
            }

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(12))
            {
                fidx0 += GameDatabase.GetInstance().rDataReturn.rebrithValue[12];
            }

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(13))
            {
                fidx0 += GameDatabase.GetInstance().rDataReturn.rebrithValue[13];
            }

            if (GameManager.aFmy_chrt_mng.bAtv_IDX_5_bool)
            {
                fidx0 += GameManager.aFmy_chrt_mng.bAtv_IDX_5_xp;
            }

            if (GameManager.aFmy_chrt_mng.bAtv_IDX_19_bool)
            {
                fidx0 += GameManager.aFmy_chrt_mng.bAtv_IDX_19_xp;
            }

            // Each bonus multiplies the running value, so bonuses compound: two 10 percent bonuses
            // give 1.21 times. The prestige step multiplies by 1 + fmPrasLv without a fraction.
            mFamilyDmg[fmIdx] = mFamilyDmg[fmIdx] + (long)(mFamilyDmg[fmIdx] * fidx0);
            mFamilyDmg[fmIdx] = mFamilyDmg[fmIdx] + (long)(mFamilyDmg[fmIdx] * CostumeData.GetChoCostumeAbility(22)); // 패밀리 피해 증가
            mFamilyDmg[fmIdx] = mFamilyDmg[fmIdx] + (long)(mFamilyDmg[fmIdx] * GameDatabase.GetInstance().gInfoValue.Jewelry3_Ability());
            mFamilyDmg[fmIdx] = mFamilyDmg[fmIdx] + (mFamilyDmg[fmIdx] * fmPrasLv);

            mFamilyDmg[fmIdx] = mFamilyDmg[fmIdx] + (long)(mFamilyDmg[fmIdx] * (aFamilyDatabase.value_idx4 + aFamilyDatabase.value_idx14 + aFamilyDatabase.value_idx_24 + aFamilySetDatabase.LoadSetAbility(0)));

            mDef_FamilyDmg[fmIdx] = mFamilyDmg[fmIdx];

            // The speed-up buff uses 2 below skill level 100 and 5 from 100, plus mSkillPercent[4]
            // and relic 11, as a multiplier of 1 + skillv.
            if (GameManager.sDM.ItemAttackSpdUp)
            {
                float skillv = 0;
                int tskill = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 12));
                if (tskill < 100)
                {
                    skillv += 2 + GameDatabase.GetInstance().gInfoValue.mSkillPercent[4] + GameDatabase.GetInstance().rDataReturn.rebrithValue[11];
                }
                else if (tskill >= 100)
                {
                    skillv += 5 + GameDatabase.GetInstance().gInfoValue.mSkillPercent[4] + GameDatabase.GetInstance().rDataReturn.rebrithValue[11];
                }
                mFamilyDmg[fmIdx] = mFamilyDmg[fmIdx] + (long)(mFamilyDmg[fmIdx] * skillv);
            }

            // Day dungeon type 1 removes the extra ability 1 fraction, floors at 0, and overwrites
            // the default copy as well.
            if (GameManager.gm.gType == GameType.DayDungeon)
            {
                int dType = GameManager.day_DglevelInit.DayDg_Type;
                if (dType == 1)
                {
                    float dgBonus = GameDatabase.GetInstance().gInfoValue.DayDungeonAddAbility[1];
                    long dgDamage = mFamilyDmg[fmIdx];
                    mFamilyDmg[fmIdx] -= (long)(dgDamage * dgBonus);
                    if (mFamilyDmg[fmIdx] < 0)
                    {
                        mFamilyDmg[fmIdx] = 0;
                    }
                    mDef_FamilyDmg[fmIdx] = mFamilyDmg[fmIdx];
                }
            }


            mFamilyOpnLv[fmIdx] = fmLv;
        }
    }

    /// <summary>
    /// Caps for everlasting stats 0 to 8: 400 for 0 to 3 and 6, 100 for 4, 300 for 5 and 8, 130 for
    /// 7; any other index gets 100.
    /// </summary>
    public int EverMaxLv(int everIdx)
    {
        int statMax = 200;
        switch (everIdx)
        {
            case 0:
                statMax = 400;
                break;
            case 1:
                statMax = 400;
                break;
            case 2:
                statMax = 400;
                break;
            case 3:
                statMax = 400;
                break;
            case 4:
                statMax = 100;
                break;
            case 5:
                statMax = 300;
                break;
            case 6:
                statMax = 400;
                break;
            case 7:
                statMax = 130;
                break;
            case 8:
                statMax = 300;
                break;
            default:
                statMax = 100;
                break;
        }
        return statMax;
    }

    private float[] EverlastingStat;
    public float[] mEverlastingStat { set { EverlastingStat = value; } get { return EverlastingStat; } }

    private float[] EverlastingDmg;
    public float[] mEverlastingDmg { set { EverlastingDmg = value; } get { return EverlastingDmg; } }

    /// <summary>
    /// Stats 0 to 8 are read from userData16; stat 7 and any level above its cap are skipped and
    /// keep their previous values. The two arrays must be assigned with at least nine entries.
    /// </summary>
    public void EverlastingData()
    {
        for (int i = 0; i < 9; i++)
        {
            int getEverlasting = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", i));
            int statMax = EverMaxLv(i);
            if ((getEverlasting <= statMax) && i != 7)
            {
                switch (i)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        mEverlastingStat[i] = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("f_exp_stat0123_v")[getEverlasting]) * 0.01f;
                        break;
                    case 4:
                        // Stat 4 is 1 + level × 0.025, so level 40 gives 2.0; stat 6 gets only its
                        // damage share.
                        mEverlastingStat[i] = 1 + (getEverlasting * 0.025f);
                        break;
                    case 5:
                        mEverlastingStat[i] = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("f_exp_stat5_v")[getEverlasting]) * 0.01f;
                        break;
                    case 8:
                        mEverlastingStat[i] = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("s_exp_stat8")[getEverlasting]) * 0.01f;
                        break;
                }
                // Every processed stat adds a hundredth of its level as damage, which
                // SettingSwordDamage sums.
                mEverlastingDmg[i] = getEverlasting * 0.01f;
            }
        }
    }
    private long DamagePoint;
    public long mDamagePoint { set { DamagePoint = value; } get { return DamagePoint; } }

    /// <summary>
    /// FamilyDamageUse(level, 3) × 0.1 is 30 times damagemax at the damage level plus one; a table
    /// value 500 gives 15000, and a 0.2 bonus from equipment, everlasting stat 1, costume and set
    /// raises it to 18000.
    /// </summary>
    public void PlusDamage()
    {
        int gLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 2));
        long damagePoint = (long)(GameDatabase.GetInstance().gInfoValue.FamilyDamageUse(gLv, 3) * 0.1f);
        float third = 0;
        if (GameDatabase.GetInstance().gInfoValue.equipLevel[2] > 0)
        {
            float tempValue = GameDatabase.GetInstance().gInfoValue.mEquipValue[2];
            third = tempValue;
        }
        third += GameDatabase.GetInstance().gInfoValue.mEverlastingStat[1];

        float[] dpCostume = CostumeData.CostumeGetAbility(2);

        float costumeTotalValue = (dpCostume[0] + dpCostume[1]) * 0.1f;
        third = third + costumeTotalValue + CostumeData.GetChoCostumeAbility(19) + aFamilySetDatabase.LoadSetAbility(1);
        damagePoint = (long)(damagePoint + (damagePoint * third)); // 플러스 데미지 증가

        mDamagePoint = damagePoint;
    }

    /// <summary>
    /// Returns damagemax[gLevel + 1] × 100 × xPrc.
    /// </summary>
    public long FamilyDamageUse(int gLevel, int xPrc)
    {
        long damageMin = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("damagemax")[gLevel + 1]); //중간데미지
        damageMin = damageMin * 100;
        return damageMin * xPrc;
    }

    /// <summary>
    /// Recomputes both sword damage passes and then refreshes the damage label, in that order.
    /// </summary>
    public void Relics293031Check()
    {
        SettingSwordDamage();
        GameManager.gm.SwordDamageLabel();
    }

    //최소 데미지

    private long SwordMinDmg;
    private long SwordMaxDmg;

    /// <summary>
    /// Results of the second pass of SettingSwordDamage, driven by userData16 slot 7.
    /// </summary>
    private long TempDgSwordMinDmg;
    private long TempDgSwordMaxDmg;

    /// <summary>
    /// Results of the first pass, driven by the sword level in userData0 slot 0.
    /// </summary>
    private long TempSwordMinDmg;
    private long TempSwordMaxDmg;

    public long mSwordMinDmg { set { SwordMinDmg = value; } get { return SwordMinDmg; } }
    public long mSwordMaxDmg { set { SwordMaxDmg = value; } get { return SwordMaxDmg; } }

    public long mTempDgSwordMinDmg { set { TempDgSwordMinDmg = value; } get { return TempDgSwordMinDmg; } }
    public long mTempDgSwordMaxDmg { set { TempDgSwordMaxDmg = value; } get { return TempDgSwordMaxDmg; } }

    public long mTempSwordMinDmg { set { TempSwordMinDmg = value; } get { return TempSwordMinDmg; } }
    public long mTempSwordMaxDmg { set { TempSwordMaxDmg = value; } get { return TempSwordMaxDmg; } }

    private float SwordMinPerc;
    private float SwordMaxPerc;

    public float mSwordMinPerc { set { SwordMinPerc = value; } get { return SwordMinPerc; } }
    public float mSwordMaxPerc { set { SwordMaxPerc = value; } get { return SwordMaxPerc; } }

    /// <summary>
    /// Buff fraction from dg_sword_buf; it is written in both passes, so after SettingSwordDamage
    /// it holds the second pass's value.
    /// </summary>
    private float swordBuf;

    //0 현재, 1 다음
    public long GetSwordMinDmg(int rType = 0)
    {
        // rType 0 adds the second pass's damage scaled by swordBuf to the first pass's, and rType
        // 1 does the reverse; any other rType returns 0.
        if (rType == 0)
        {
            return mTempSwordMinDmg + (long)(mTempDgSwordMinDmg * swordBuf);
        }
        else if (rType == 1)
        {
            return mTempDgSwordMinDmg + (long)(mTempSwordMinDmg * swordBuf);
        }

        return 0;
    }

    //0 현재, 1 다음
    public long GetSwordMaxDmg(int rType = 0)
    {
        if (rType == 0)
        {
            return mTempSwordMaxDmg + (long)(mTempDgSwordMaxDmg * swordBuf);
        }
        else if (rType == 1)
        {
            return mTempDgSwordMaxDmg + (long)(mTempSwordMaxDmg * swordBuf);
        }

        return 0;
    }

    /// <summary>
    /// Runs two passes with the same formula: pass 0 on the sword level, pass 1 on userData16 slot
    /// 7. Each pass reads base damage, multiplies it by the relic count, adds bonus fractions to
    /// the minimum and maximum, and applies the day dungeon penalty. The jewel properties are
    /// rebuilt at the end.
    /// </summary>
    public void SettingSwordDamage(int nextLv = 0)
    {
        bool isReSwordLvUp = false;

        for (int i = 0; i < 2; i++)
        {
            int getEverlasting = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
            if (i == 1)
            {
                // nextLv 1 previews the next level of pass 1, and EverMaxLv(7) caps it at 130.
                getEverlasting = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
                if (nextLv == 1)
                {
                    getEverlasting += 1;
                }
                if (getEverlasting >= EverMaxLv(7)) //안정화
                {
                    getEverlasting = EverMaxLv(7);

                }
            }
            // Both passes clamp the table index to 1..260.
            if (getEverlasting <= 0)
            {
                getEverlasting = 1;
            }

            if(getEverlasting >= 260)
            {
                getEverlasting = 260;
            }

            swordBuf = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("dg_sword_buf")[getEverlasting]) * 0.01f; //수동시 버프 성장도
            long damageMin = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("damagemin")[getEverlasting]); //미니멈 칼 데미지
            long damageMax = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("damagemax")[getEverlasting]); //맥시멈 칼 데미지

            // Only pass 0 can reach 131 or more; there the minimum gains max × stat 8 and the
            // maximum becomes max × stat 8.
            if (getEverlasting >= 131)
            {
                damageMin += (long)((float)damageMax * mEverlastingStat[8]);
                damageMax = (long)((float)damageMax * mEverlastingStat[8]);
            }
            damageMin = damageMin * GameDatabase.GetInstance().rDataReturn.RelicsProssCnt;
            damageMax = damageMax * GameDatabase.GetInstance().rDataReturn.RelicsProssCnt;

            float relicsEverlasting = 0;
            float getEverlast = 0;
            // Equipment levels count one percent each, so level sum 120 adds 1.2 to the maximum
            // fraction.
            for (int g = 0; g < GameDatabase.GetInstance().gInfoValue.EquipmentCount; g++)
            {
                getEverlast += int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", g));
            }
            getEverlast = getEverlast * 0.01f;
            for (int g = 0; g < 9; g++)
            {
                getEverlast += GameDatabase.GetInstance().gInfoValue.mEverlastingDmg[g];
            }
            float paGrow = 0;
            // Each active relic among the 40 adds 0.5.
            for (int dd = 0; dd < 40; dd++)
            {
                if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(dd))
                {
                    paGrow += 50;
                }
            }
            if (paGrow > 0)
            {
                getEverlast += (paGrow * 0.01f);
            }

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(10))
            {
                getEverlast += GameDatabase.GetInstance().rDataReturn.rebrithValue[10];
            }

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(26))
            {
                getEverlast += GameDatabase.GetInstance().rDataReturn.rebrithValue[26];
            }

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(27))
            {
                getEverlast += GameDatabase.GetInstance().rDataReturn.rebrithValue[27];
            }

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(28))
            {
                getEverlast += GameDatabase.GetInstance().rDataReturn.rebrithValue[28];
            }

            int chCharnum = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();

            float growValue = 0;
            float growValue2 = 0;
            float growValue3 = 0;

            // The meter bonuses apply from step count 300. meterOver counts multiples of 3 from 3
            // up to the meter level, so level 10 gives 3.
            if (chCharnum >= 300)
            {
                int tempCount = 3;
                int meterOver = 0;

                for (int d = 0; d <= GameDatabase.GetInstance().gInfoValue.MeterInt(); d++)
                {
                    if (d == tempCount)
                    {
                        tempCount += 3;
                        meterOver += 1;
                    }
                }
                int meterOver1 = meterOver;
                int meterOver2 = meterOver;
                int meterOver3 = meterOver;

                if (meterOver1 > 17)
                {
                    meterOver1 = 17;
                }

                // Relics 29 to 31 are summed once per count up to 17 and then multiplied by 1 +
                // count; a single 0.1 relic with count 3 gives 0.3, then 1.2.
                for (int fromMeter = 0; fromMeter < meterOver1; fromMeter++)
                {
                    if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(29))
                    {
                        growValue += GameDatabase.GetInstance().rDataReturn.rebrithValue[29];
                    }

                    if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(30))
                    {
                        growValue += GameDatabase.GetInstance().rDataReturn.rebrithValue[30];
                    }

                    if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(31))
                    {
                        growValue += GameDatabase.GetInstance().rDataReturn.rebrithValue[31];
                    }
                }

                growValue += growValue * meterOver1;

                // The second band needs count 17 and loops from 17 through min(count, 33)
                // inclusive with relics 34 to 36; the third needs 33 and loops through min(count,
                // 50) with relics 37 to 39.
                if (meterOver2 >= 17)
                {
                    if (meterOver2 > 33)
                    {
                        meterOver2 = 33;
                    }

                    for (int fromMeter = 17; fromMeter <= meterOver2; fromMeter++)
                    {
                        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(34))
                        {
                            growValue2 += GameDatabase.GetInstance().rDataReturn.rebrithValue[34];
                        }

                        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(35))
                        {
                            growValue2 += GameDatabase.GetInstance().rDataReturn.rebrithValue[35];
                        }

                        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(36))
                        {
                            growValue2 += GameDatabase.GetInstance().rDataReturn.rebrithValue[36];
                        }
                    }

                    growValue2 += growValue2 * meterOver2;
                }

                if (meterOver3 >= 33)
                {
                    if (meterOver3 > 50)
                    {
                        meterOver3 = 50;
                    }
                    for (int fromMeter = 33; fromMeter <= meterOver3; fromMeter++)
                    {
                        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(37))
                        {
                            growValue3 += GameDatabase.GetInstance().rDataReturn.rebrithValue[37];
                        }

                        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(38))
                        {
                            growValue3 += GameDatabase.GetInstance().rDataReturn.rebrithValue[38];
                        }

                        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(39))
                        {
                            growValue3 += GameDatabase.GetInstance().rDataReturn.rebrithValue[39];
                        }
                    }

                    growValue3 += growValue3 * meterOver3;
                }
            }

            getEverlast = getEverlast + growValue + growValue2 + growValue3;

            int dbCount = 0;
            // Each of the 152 illustration entries counts its stored value times its illust_rating
            // value; entries equal to "0" are skipped.
            for (int i2 = 0; i2 < 152; i2++)
            {
                if (GameDatabase.GetInstance().DictionaryGetData("userData5", i2) != "0")
                {
                    dbCount += int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", i2)) * int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[i2 + 1]);
                }
            }

            int dbCounts = 0;

            // Boss collection entries come in groups of five; a cleared entry in group g adds g +
            // 1, so any cleared entry of the third group adds 3.
            for (int d = 0, p = MonsterClass.BossCollectionCount(); d < p; d++)
            {
                int f = d % 5;
                int g = d / 5;
                int h = MonsterClass.BossMapRotGet(g);
                int h2 = MonsterClass.BossCollectionClearCheck(h, f); //미클활성화 체크
                if (h2 == 1)
                {
                    dbCounts += g + 1;
                }
            }
            // These collection points form the minimum damage fraction at one percent each.
            relicsEverlasting = (dbCount + dbCounts) * 0.01f;
            relicsEverlasting += CostumeData.GetChoCostumeAbility(21);
            getEverlast += CostumeData.GetChoCostumeAbility(28);

            float paDmg = 0;
            float paDmg2 = 0;

            int[] setEquip = GameDatabase.GetInstance().gInfoValue.EquipmentSetCount();
            int[] eqSetLv = GameDatabase.GetInstance().gInfoValue.EquipmentSetLv();

            // Ratings 4 and 9 add a rating-matched set bonus to the maximum fraction. Ratings 3
            // and 8 add to the minimum fraction from the first setEquip[1] equipment slots without
            // a rating check.
            switch (setEquip[0])
            {
                case 4:
                case 9:
                    {
                        for (int i2 = 0; i2 < eqSetLv.Length; i2++)
                        {
                            int getValue = GameDatabase.GetInstance().SwordRating(eqSetLv[i2]);
                            if (setEquip[0].ToString() == GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rating")[getValue])
                            {
                                paDmg += eqSetLv[i2];
                            }
                        }
                        float srTotal = (paDmg * 0.25f);

                        if (paDmg > 1)
                        {
                            paDmg = paDmg * 0.5f;
                        }
                        if (setEquip[1] >= 4)
                        {
                            paDmg += srTotal;
                        }
                        getEverlast += (paDmg * 0.01f);
                    }
                    break;
                case 3:
                case 8:
                    {
                        for (int i2 = 0; i2 < eqSetLv.Length; i2++)
                        {
                            if (i2 < setEquip[1])
                            {
                                paDmg2 += eqSetLv[i2];
                            }
                        }
                        float srTotal = (paDmg2 * 0.25f);

                        if (paDmg2 > 1)
                        {
                            paDmg2 = paDmg2 * 0.5f;
                        }
                        if (setEquip[1] >= 4)
                        {
                            paDmg2 += srTotal;
                        }
                        relicsEverlasting += (paDmg2 * 0.01f);
                    }
                    break;
            }

            // The day dungeon or a next-level preview makes the jewel rebuild use userData16 slot
            // 7 instead of the sword level.
            if (GameManager.gm.gType == GameType.DayDungeon || nextLv == 1)
            {
                isReSwordLvUp = true;
            }

            if (GameManager.gm.gType == GameType.DayDungeon)
            {

                relicsEverlasting += CostumeData.GetChoCostumeAbility(1);
                getEverlast += CostumeData.GetChoCostumeAbility(1);

                // CurrentDay 0 to 6 chooses which costume and family bonuses apply in the day
                // dungeon; the boss dungeon uses only the day 0 bonus.
                switch (GameDatabase.GetInstance().CurrentDay())
                {
                    case 0: //월
                        relicsEverlasting += CostumeData.GetChoCostumeAbility(4) + aFamilyDatabase.Active_IDX_27();
                        getEverlast += CostumeData.GetChoCostumeAbility(4) + aFamilyDatabase.Active_IDX_27();
                        break;
                    case 1: //화
                    case 2: //수
                        relicsEverlasting += CostumeData.GetChoCostumeAbility(18) + aFamilyDatabase.Active_IDX_28();
                        getEverlast += CostumeData.GetChoCostumeAbility(18) + aFamilyDatabase.Active_IDX_28();
                        break;
                    case 3: //목
                    case 4: //금
                        relicsEverlasting += CostumeData.GetChoCostumeAbility(25) + aFamilyDatabase.Active_IDX_29();
                        getEverlast += CostumeData.GetChoCostumeAbility(25) + aFamilyDatabase.Active_IDX_29();
                        break;
                    case 5: //토
                    case 6: //일
                        relicsEverlasting += CostumeData.GetChoCostumeAbility(10) + aFamilyDatabase.Active_IDX_30();
                        getEverlast += CostumeData.GetChoCostumeAbility(10) + aFamilyDatabase.Active_IDX_30();
                        break;
                }
            }
            else if (GameManager.gm.gType == GameType.DefaultDungeon)
            {
                relicsEverlasting += CostumeData.GetChoCostumeAbility(15);
                getEverlast += CostumeData.GetChoCostumeAbility(15);
            }
            else if (GameManager.gm.gType == GameType.BossDungeon)
            {
                int day = GameDatabase.GetInstance().CurrentDay();

                if (day == 0)
                {
                    relicsEverlasting += CostumeData.GetChoCostumeAbility(4) + aFamilyDatabase.Active_IDX_27();
                    getEverlast += CostumeData.GetChoCostumeAbility(4) + aFamilyDatabase.Active_IDX_27();
                }
            }
            // Jewel 2 is read before the jewel properties are rebuilt at the end of this method,
            // so it reflects the last rebuild.
            float resTemp2 = GameDatabase.GetInstance().gInfoValue.Jewelry2_Ability();

            mSwordMinPerc = relicsEverlasting + resTemp2 + aFamilyDatabase.ability_idx_8;  //기본무기 퍼센트
            mSwordMaxPerc = getEverlast + resTemp2 + aFamilyDatabase.ability_idx_21 + aFamilySetDatabase.LoadSetAbility(2);  //획득퍼센트

            // Example: minimum 1000 with fraction 0.5 gives 1500; the cast truncates the bonus.
            mSwordMinDmg = damageMin + (long)(damageMin * mSwordMinPerc);
            mSwordMaxDmg = damageMax + (long)(damageMax * mSwordMaxPerc);

            // Day dungeon penalty from base ability 1, plus extra ability 0 for dungeon type 0,
            // minus the costume and family reductions, floored at 0.
            if (GameManager.gm.gType == GameType.DayDungeon)
            {
                int dType = GameManager.day_DglevelInit.DayDg_Type;
                float dgBonus = GameDatabase.GetInstance().gInfoValue.DayDungeonAbility[1];
                if (dType == 0)
                {
                    dgBonus += (GameDatabase.GetInstance().gInfoValue.DayDungeonAddAbility[0]);
                }
                dgBonus -= ((float)CostumeData.CostumeReinforceAbilityAll(1)[1] * 0.01f);             
                dgBonus -= CostumeData.GetChoCostumeAbility(16);
                dgBonus -= aFamilyDatabase.Active_IDX_16();

                if (dgBonus <= 0)
                {
                    dgBonus = 0;
                }
                long damageMins = mSwordMinDmg;
                long damageMaxs = mSwordMaxDmg;

                mSwordMinDmg = damageMins - (long)(damageMins * dgBonus);
                mSwordMaxDmg = damageMaxs - (long)(damageMaxs * dgBonus);
            }

            if (i == 0)
            { //현재 칼
                mTempSwordMinDmg = mSwordMinDmg;
                mTempSwordMaxDmg = mSwordMaxDmg;
            }
            else if (i == 1)
            { //다음 칼
                mTempDgSwordMinDmg = mSwordMinDmg;
                mTempDgSwordMaxDmg = mSwordMaxDmg;
            }
        }
        //칼 레벨로 인한 보석 보스트
        int sowrdJewelyLv = 1;
        if (isReSwordLvUp)
        {
            sowrdJewelyLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
        }
        else
        {
            sowrdJewelyLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        }
        SwordJewelryAbility(sowrdJewelyLv);

    }

    /// <summary>
    /// Rebuilds the weighted X property over all swords and then the current sword's O property;
    /// Jewelry0 to Jewelry4_Ability read both.
    /// </summary>
    private void SwordJewelryAbility(int slvd)
    {
        //보석 검 보너스 만들기
        GameDatabase.GetInstance().gInfoValue.SwordX_JewelryProperty(slvd);
        GameDatabase.GetInstance().gInfoValue.SwordO_JewelryProperty(slvd);
    }

    private long mAllMinDamage; //검과 스킬 이펙트
    public long allMinDamage { set { mAllMinDamage = value; } get { return mAllMinDamage; } }

    private long mAllMaxDamage; //검과 스킬 이펙트
    public long allMaxDamage { set { mAllMaxDamage = value; } get { return mAllMaxDamage; } }


    /// <summary>
    /// Sums the sword damage from pass 0, or from pass 1 inside the day dungeon, with the plus
    /// damage and both pet damages; swordBuf is not applied here.
    /// </summary>
    public void TotalDamage()
    {
        long swordMinTemp = 0;
        long swordMaxTemp = 0;
        if (GameManager.gm.gType != GameType.DayDungeon)
        {
            swordMinTemp = mTempSwordMinDmg;
            swordMaxTemp = mTempSwordMaxDmg;
        }
        else if (GameManager.gm.gType == GameType.DayDungeon)
        {
            swordMinTemp = mTempDgSwordMinDmg;
            swordMaxTemp = mTempDgSwordMaxDmg;
        }

        long plusTemp = mDamagePoint;
        long petTemp = GameDatabase.GetInstance().pDataReturn.mPetDefaltDmg;
        long petBossTemp = GameDatabase.GetInstance().pDataReturn.mPetBossDmg;

        long finalReturn = swordMinTemp + plusTemp + petTemp + petBossTemp;
        long finalReturn2 = swordMaxTemp + plusTemp + petTemp + petBossTemp;

        allMinDamage = finalReturn;
        allMaxDamage = finalReturn2;
    }

    private int[] equipLevel;
    public int[] mEquipLevel { set { equipLevel = value; } get { return equipLevel; } }

    private float[] equipValue;
    public float[] mEquipValue { set { equipValue = value; } get { return equipValue; } }

    /// <summary>
    /// Loads each equipment level from userData4 and turns it into a fraction: 1.5 percent per
    /// level for slots 0 and 1, 2 percent for slot 2 and 1 percent for slot 3. Both arrays must be
    /// assigned with the same length.
    /// </summary>
    public void Equip()
    {
        for (int i = 0; i < mEquipValue.Length; i++)
        {
            mEquipLevel[i] = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i));

            switch (i)
            {
                case 0:
                case 1:
                    mEquipValue[i] = (mEquipLevel[i] * 0.015f);
                    break;
                case 2:
                    mEquipValue[i] = (mEquipLevel[i] * 0.02f);
                    break;
                case 3:
                    mEquipValue[i] = (mEquipLevel[i] * 0.01f);
                    break;
            }
        }
    }

    private object[] c_obj;
    /// <summary>
    /// Types 1 to 4 give a costume count and its dictionary key. The same object array is reused,
    /// so any other type returns what the previous call stored, or two nulls before the first call.
    /// </summary>
    public object[] GetCostumeTypeCount(int type)
    {
        if (c_obj == null)
        {
            c_obj = new object[2];
        }
        switch (type)
        {
            case 1:
                c_obj[0] = 58;
                c_obj[1] = "userData17";
                break;
            case 2:
                c_obj[0] = 39;
                c_obj[1] = "userData18";
                break;
            case 3:
                c_obj[0] = 39;
                c_obj[1] = "userData19";
                break;
            case 4:
                c_obj[0] = 39;
                c_obj[1] = "userData20";
                break;
        }

        return c_obj;
    }

    private JSONObject jObj;
    private JSONObject jObjValue;

    /// <summary>
    /// Copies entries 0 to 99 of the named user dictionary into a JSON object stored under that key
    /// inside jObj, then writes the serialized jObj to encrypted prefs under the same key.
    /// </summary>
    public void DicDataPrefSave(string key)
    {
        if (jObj == null)
        {
            jObj = new JSONObject();
        }
        if (jObjValue == null)
        {
            jObjValue = new JSONObject();
        }
        // jObjValue is cleared before copying, so entries missing from the dictionary are not
        // carried over from an earlier save.
        jObjValue.Clear();
        for (int i = 0; i < 100; i++)
        {
            if (GameDatabase.GetInstance().userDicData[key].ContainsKey(i))
            {
                string refineCal = GameDatabase.GetInstance().userDicData[key][i];
                jObjValue[i.ToString()] = refineCal;
            }
        }
        if (!jObj.ContainsKey(key))
        {
            jObj.Add(key, jObjValue);
        }
        else
        {
            jObj[key] = jObjValue;
        }
        byte[] encrypt = AesEncrypt.Instance.EncryptStringToBytes_Aes(jObj.ToString());
        string decrypt = AesEncrypt.Instance.DecryptStringFromBytes_Aes(encrypt);
        EncryptedPlayerPrefs.SetString(key, decrypt);
    }

    /// <summary>
    /// An empty stored string yields null and callers must handle that; otherwise the stored text
    /// is parsed as JSON, with the dictionary's entries nested under the key name.
    /// </summary>
    public JSONObject DicDataPrefLoad(string key)
    {
        if (EncryptedPlayerPrefs.GetString(key) == string.Empty)
        {
            return null;
        }
        byte[] encrypt = AesEncrypt.Instance.EncryptStringToBytes_Aes(EncryptedPlayerPrefs.GetString(key));
        string decrypt = AesEncrypt.Instance.DecryptStringFromBytes_Aes(encrypt);
        JSONObject decryptPref = JSONObject.Parse(decrypt);
        return decryptPref;
    }

    /// <summary>
    /// Restores field monster entries 1 to 18 of userData2 unless userData1 slot 2 is 20. With no
    /// saved data each entry gets its own index; with saved data only entries present under the
    /// nested userData2 object are copied.
    /// </summary>
    public void InitFieldMonsterCount()
    {
        JSONObject fElement = DicDataPrefLoad("userData2");
        int mrow = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 2));
        if (fElement == null)
        {
            if (mrow != 20)
            {
                for (int i = 1; i <= 18; i++)
                {
                    GameDatabase.GetInstance().DictionarySetData("userData2", i, i.ToString());
                }
            }
        }
        else
        {
            // A saved empty object "{}" copies nothing.
            if (fElement.ToString() != "{}" && mrow != 20)
            {
                for (int i = 1; i <= 18; i++)
                {
                    if (fElement["userData2"].Obj[i.ToString()] != null)
                    {
                        string gStr = fElement["userData2"].Obj[i.ToString()].Str;
                        GameDatabase.GetInstance().DictionarySetData("userData2", i, gStr);
                    }
                }
            }
        }
    }

    public void InitPocketBallCount()
    {
        int value1 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 7));
        int value2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 8));
        int value3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 9));
        int value4 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 10));

        // Creates empty userData8 and userData9 dictionaries when they are absent.
        if (!GameDatabase.GetInstance().userDicData.ContainsKey("userData8"))
        {
            GameDatabase.GetInstance().userDicData.Add("userData8", new Dictionary<int, string>());

            for (int i = 0; i < 15; i++)
            {
                if (i < value3 && i < value1)
                {
                    GameDatabase.GetInstance().DictionaryGetData("userData8", i);
                }
            }
        }
        if (!GameDatabase.GetInstance().userDicData.ContainsKey("userData9"))
        {
            GameDatabase.GetInstance().userDicData.Add("userData9", new Dictionary<int, string>());

            for (int i = 0; i < 15; i++)
            {
                if (i < value4 && i < value2)
                {
                    GameDatabase.GetInstance().DictionaryGetData("userData9", i);
                }
            }
        }
    }

    /// <summary>
    /// Uses the tier from JuvenInfo. Tier 0 gives 12 below a count of 10 and 11 from 10; tier t
    /// gives 11 - t, so tier 3 gives 8 and tier 10 gives 1. Calling it overwrites JuvenInfo's
    /// shared result array.
    /// </summary>
    public int HeadSpriteCnt()
    {
        int fmCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        int juvenCalc = GameDatabase.GetInstance().gInfoValue.JuvenInfo()[0];

        if (juvenCalc == 0)
        {
            if (fmCnt < 10)
            {
                return 12;
            }
            else
            {
                return 11;
            }
        }

        return 11 - juvenCalc;
    }
}
