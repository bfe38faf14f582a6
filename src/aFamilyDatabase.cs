/*
 * Turns the equipped state of 37 families (f_idx 0–36) into bonuses, trigger rolls and effects.
 * DefaultValue must first seed dfl_value with null for each index. AbilitySetting then stores a
 * six-element array per equipped family and calls FmyApplyData, which recomputes that family's
 * stored bonus and reruns aFamilySetDatabase.SetAbilitySetting. Each Active_IDX_* method reads its
 * own entry through ValueObject, which admits a family only at f_level 100 or more. It then writes
 * a public static field, returns a bonus, or returns the result of a random roll. Most results are
 * coefficient × f_p_level, scaled by progress, totals, roulette or day.
 */
using UnityEngine;
using System.Collections.Generic;
using ScottGarland;

public static class aFamilyDatabase
{
    /// <summary>
    /// Keyed by f_idx 0–36; a null value means the family is not equipped or was cleared by
    /// DflReset. Reads use the indexer, so DefaultValue must have added the key first or the lookup
    /// throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<int, object[]> dfl_value = new Dictionary<int, object[]>();

    /// <summary>
    /// Multiplier source for the day-bound families 27–30; RollBookLevel clamps it into 1–10 before
    /// use, so the default 0 still counts as 1.
    /// </summary>
    public static int rollLevel = 0;       // 룰렛 배수

    /// <summary>
    /// The bonus fields below are written by their own Active_IDX_* method and keep their last
    /// value until that method runs again; each falls back to 0 when its family is not active.
    /// </summary>
    public static float ability_idx_8 = 0;
    public static float ability_idx_21 = 0;     // 마을 레벨
    public static float ability_idx_31 = 0;     // 파티 멤버 수
    public static float ability_idx_32 = 0;     // 레벨 진행 횟수
    public static float ability_idx_33 = 0;     // 몬스터 등장 시마다 공격력
    public static float ability_idx_34 = 0;     // 투신 킬 수만큼 증가

    public static float ability_idx_2 = 0, ability_idx_12 = 0, ability_idx_22 = 0, value_idx4 = 0, value_idx14 = 0, value_idx_24 = 0;
    public static float ability_idx_6_0 = 0, ability_idx_6_1 = 0, ability_idx_9_0 = 0, ability_idx_9_1 = 0;
    /// <summary>
    /// Hit counters for families 10 and 11: each active call adds one, and the counter returns to 0
    /// only when the skill actually fires.
    /// </summary>
    private static int ability_idx_10 = 0; 
    private static int ability_idx_11 = 0;



    /// <summary>
    /// One-shot flags for families 35 and 36: set when their roll succeeds, after which the roll
    /// method returns false; nothing in this class sets them back to false.
    /// </summary>
    public static bool ability_idx_35 = false;      // ab35
    public static bool ability_idx_36 = false;      // ab36



    /// <summary> index 켜진 상태(상시) -1 index //Setting </summary>
    public static void DefaultValue()
    {
        // Adds one null entry per family so every Active_IDX_* lookup finds its key;
        // Dictionary.Add throws on a duplicate key, so this can run only once on a given
        // dictionary.
        int totCount = 37;      // f_idx = 0 ~ 36
        for (int i = 0; i < totCount; i++)
        {
            dfl_value.Add(i, null);
        }

    }

    /// <summary>
    /// Marks one family as unequipped; the next Active_IDX_* call for it then sees null and yields
    /// 0 or false.
    /// </summary>
    public static void DflReset(int f_idx_key)
    {
        dfl_value[f_idx_key] = null;
    }

    /// <summary>
    /// Sums the base damage of every equipped family after the family-damage skill is applied to
    /// each. tap_type "equip" reads the mFamilyDmg table, any other string reads mDef_FamilyDmg. An
    /// empty list returns 0.
    /// </summary>
    public static BigInteger FieldFamilyAllDamageStr(string tap_type)
    {
        List<int[]> family_list = FamilyClass.SetList(); // 장착중인 패밀리 파악

        BigInteger Damage = 0;

        for (int i = 0; i < family_list.Count; i++)
        {
            int[] list = family_list[i];
            int f_p_level = list[1];

            // Element 1 of each SetList entry is the family's f_p_level, used directly as the
            // table index, so it must lie within the table's bounds.
            long f_default_damage = tap_type == "equip" ? GameDatabase.GetInstance().gInfoValue.mFamilyDmg[f_p_level] : GameDatabase.GetInstance().gInfoValue.mDef_FamilyDmg[f_p_level];
            // Each family's base value goes through the skill multiplier on its own before being
            // added, so the skill scales every member separately.
            Damage += GameManager.gm.FamilyDamageSkillForBigInteger(f_default_damage, GameDatabase.GetInstance().gInfoValue.xSkl_family_x);
        }

        return Damage;
    }

    /// <summary> 장착중인 패밀리 ability 세팅 시작 </summary>
    public static void AbilitySetting()
    {
        // For each of the 37 info rows, looks up its f_idx and searches the saved family data for
        // an equipped copy (f_use above 0). Only matches are written; entries of unequipped
        // families keep whatever they held before, so callers clear them with DflReset.
        for (int i = 0; i < 37; i++)                // 패밀리 총 개수만큼 실행
        {
            int f_info_idx = int.Parse(FamilyClass.FamilyInfo(i)["info_f_idx"].Str); // 특정 info f_idx

            // -- jsonData에 저장된 데이터를 f_idx 수만큼 실행
            // 1 ~ 장착 정보 읽어옴, 2 ~ f_idx 확인, 3 ~ f_idx용 데이터 만들기, 4 ~ dfl_value[ ] = data
            for (int j = 0; j < FamilyClass.json_sv_data_family.Length; j++)
            {
                // 1. 장착중인 f_idx 가져오기
                int f_idx_1 = int.Parse(FamilyClass.json_sv_data_family[j].Obj["f_idx"].Str); // json data에 f idx
                // f_use is the slot number the family occupies, 0 meaning not placed; it is stored
                // in element 4 and passed to ActiveEffect to choose the slot that shows the
                // effect.
                int f_use_1 = int.Parse(FamilyClass.json_sv_data_family[j].Obj["f_use"].Str); // 장착 개수, 0 일 경우 비장착 상태

                // 2. 실행하는 i가 json data f_idx와 일치하고 장착개수가 0 보다 클 경우
                if (f_idx_1 == f_info_idx && f_use_1 > 0)
                {
                    // 3. array 배열 만들기
                    object[] inObj = new object[6]; // value에 저장할 data

                    int f_p_level_2 = int.Parse(FamilyClass.json_sv_data_family[j].Obj["f_p_level"].Str); // 레벨당 배율
                    int f_level_2 = int.Parse(FamilyClass.json_sv_data_family[j].Obj["f_level"].Str);     // 레벨 만큼 증가

                    Boomlagoon.JSON.JSONObject FInfo = FamilyClass.FamilyInfo(i); // 해당 i 에 따른 f_info
                    object str2 = null;     // 인위적으로 null을 넣을 경우 int 나 string 등등을 모두 받을 수 있어서 이렇게 사용

                    // Only some info rows carry a second coefficient; without it element 2 stays
                    // null, and Active_IDX_6 and Active_IDX9 parse that element, so those two
                    // families need the key present.
                    if (FInfo.ContainsKey("f_def_ability2"))
                    {
                        str2 = FInfo["f_def_ability2"].Str;
                    }
                    else
                    {
                        str2 = null;
                    }

                    // Element order is fixed and every Active_IDX_* method casts by position: [0]
                    // bool, [1] and [2] strings, [3] to [5] ints. Changing the order or types
                    // breaks each cast.
                    inObj[0] = true;                        // 사용가능?
                    inObj[1] = FInfo["f_def_ability"].Str;  // 1계수
                    inObj[2] = str2;                        // 2계수
                    inObj[3] = f_p_level_2;
                    inObj[4] = f_use_1;
                    inObj[5] = f_level_2;

                    // 4. dfl_value = data
                    dfl_value[f_info_idx] = inObj;

                    // Recomputes this family's stored bonus right away, which also reruns the set
                    // check, so set bonuses are refreshed once per equipped family.
                    FmyApplyData(f_info_idx);   // 스킬에 의한 효과

                    // Stops at the first matching saved entry for this f_idx, so a duplicate later
                    // in the data is ignored.
                    break;
                } // end if
            } // end for j
        } // end for i


    } // end AbilitySetting

    // 스킬에 의한 효과
    public static void FmyApplyData(int f_idx)
    {
        // Indices with a stored bonus are recomputed here; indices missing from both switches (for
        // example 0, 1, 5, 7, 10, 11, 15–20, 25–30, 35, 36) are evaluated only when a caller asks
        // for them. For 3, 13 and 23 the pet damage is rebuilt instead of calling their Active_IDX
        // methods, which return a value rather than storing one.
        switch (f_idx)
        {
            case 3:
            case 13:
            case 23:
                GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
                break;
            case 4:
                Active_IDX_4();
                break;
            case 14:
                Active_IDX_14();
                break;
            case 24:
                Active_IDX_24();
                break;
            case 2:
                Active_IDX_2();
                break;
            case 12:
                Active_IDX_12();
                break;
            case 22:
                Active_IDX_22();
                break;
            case 6:
                Active_IDX_6();
                break;
            case 8:
                Active_IDX8();
                break;
            case 9:
                Active_IDX9();
                break;
            case 21:
                Active_IDX_21();
                break;
            case 31:
                Active_IDX31();
                break;
            case 32:
                Active_IDX32();
                break;
            case 33:
                Active_IDX33();
                break;
            case 34:
                Active_IDX34();
                break;

        } // end switch

        // Families 8 and 21 feed the sword damage, so after their fields change the sword damage
        // is recomputed with argument 0 and its label redrawn.
        switch (f_idx)
        {
            case 8:
            case 21: // 값이 변할 때 발생
                GameDatabase.GetInstance().gInfoValue.SettingSwordDamage(0); // 0이 default
                GameManager.gm.SwordDamageLabel();
                break;
        }

        // Runs for every index, so the set bonuses reflect the current slots after any single
        // family update.
        aFamilySetDatabase.SetAbilitySetting();
    }
    // --------------- FmyApplyData 끝

    #region 함수값 비교/불러오기

    static bool ValueObject(object[] _f_idx_obj)        // array 에러 방지위해 함수로 만듬.
    {
        // Gate shared by every family method: a null entry or an entry whose f_level (element 5)
        // is below 100 counts as inactive. For example f_level 99 yields false even when element 0
        // is true. A non-null entry must hold a bool at [0] and an int at [5] or the casts throw.
        if (_f_idx_obj == null) // 장착되지 않았습니다.
        {
            return false;
        }

        // (1/0) optional, (fm level)>=100
        if ((bool)_f_idx_obj[0] && (int)_f_idx_obj[5] >= 100)
        {
            return true;
        }

        return false;
    }

    /// <summary> val_1 * 반복횟수 </summary>
    static float ForValue(float val_1, int forCnt)
    {
        // Adds val_1 to itself forCnt times; a forCnt of 0 or less returns 0.
        float value = 0;
        for (int i = 0; i < forCnt; i++)
        {
            value += val_1;
        }
        return value;
    }

    /// <summary> 룰렛을 돌렸는지 판단 </summary>
    static bool BeforeRoulette()
    {
        // Counts as spun only when the stored value exceeds 1; the default 0 and a stored 1 both
        // return false. Callers double their bonus when this is true.
        int before_roulette = EncryptedPlayerPrefs.GetInt("before_roulette"); // default == 0
        if (before_roulette > 1)
        {
            return true;
        }
        return false;
    }

    /// <summary> 유물 수집 레벨 </summary>
    static int RelicAllLevel()
    {
        // Starts at 1 and adds the 40 userData3 entries, each parsed as an int; with all entries 0
        // the total is 1, with ten entries at 1 it is 11.
        int bookTotalLevel = 1;     // 1점 부터 시작
        for (int i = 0; i < 40; i++)
        {
            bookTotalLevel += int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));
        }

        return bookTotalLevel;
    }

    /// <summary> 총 시민 수 </summary>
    static int CityAllLevel()
    {
        // Starts at 1 and adds the c_level of every city row; an empty CityData gives 1.
        int townTolLevel = 1;     // 1점 부터 시작
        Boomlagoon.JSON.JSONArray city_data = CityAbility.getInstance().CityData;
        for (int i = 0; i < city_data.Length; i++)
        {
            int c_level = int.Parse(city_data[i].Obj["c_level"].Str);

            // 시민은 시민 수 * 횟수 만큼 증가
            townTolLevel += c_level;
        }

        return townTolLevel;
    }
    #endregion

    //---------------------
    #region f_idx 관련 값

    #region [패밀리 여러 종류를 대상] [7,20,15,16,17,18,27~30]
    /// <summary> 수집품 레벨 -7 </summary>
    public static float Active_IDX_7()
    {
        // Worked example: f_p_level 3, coefficient "0.5" and a relic total of 11 give 3 × 0.5 × 11
        // = 16.5, returned to the caller without being stored.
        object[] foe_object = dfl_value[7];
        if (ValueObject(foe_object))
        {
            float value = 0;
            int bookTotalLevel = RelicAllLevel();
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            value = (f_p_level * f_def_ability) * bookTotalLevel;

            return value;
        } 

        return 0;
    } // only f7

    /// <summary> 수집품 레벨만큼 공격력 증가. -8 </summary>
    public static void Active_IDX8()
    {
        // Same formula as Active_IDX_7 but stored in ability_idx_8, and reset to 0 when the family
        // is inactive so a removed family stops adding damage.
        object[] foe_object = dfl_value[8];
        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            int bookTotalLevel = RelicAllLevel();
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            value = (f_p_level * f_def_ability) * bookTotalLevel;

            ability_idx_8 = value;
        }
        else
        {
            ability_idx_8 = 0;
        }
    } // only f8

    /// <summary> 마을, 있는 시민 * [정해진계수 계수]만큼 공격력 증가. -20 </summary>
    public static float Active_IDX_20()
    {
        // Uses the town total from CityAllLevel: f_p_level 2, coefficient "0.1" and a total of 51
        // give 2 × 0.1 × 51 = 10.2.
        object[] foe_object = dfl_value[20];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            int townTolLevel = CityAllLevel();
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            value = (f_p_level * f_def_ability) * townTolLevel;
            return value;
        }

        return 0;
    } // only f20

    /// <summary> 마을, 있는 시민 * [정해진계수 계수]만큼 공격력 증가. -21 </summary>
    public static void Active_IDX_21()
    {
        // Stores the town-based bonus in ability_idx_21; FmyApplyData follows this with a sword
        // damage refresh.
        object[] foe_object = dfl_value[21];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            int townTolLevel = CityAllLevel();
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            value = (f_p_level * f_def_ability) * townTolLevel;

            ability_idx_21 = value;
        }
        else
        {
            ability_idx_21 = 0;
        }
    }

    /// <summary> [15,16,17,18] 계수 * 패밀리 레벨, 룰렛을 돌렸으면 2배 </summary>
    public static float Active_IDX_15()
    {
        // Families 15–18 share this shape: coefficient × f_p_level, doubled once the roulette has
        // been spun. Level 4 with "0.25" gives 1, or 2 after spinning.
        object[] foe_object = dfl_value[15];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            value = f_p_level * f_def_ability;

            if (BeforeRoulette())
            {
                return value * 2;
            }
            else
            {
                return value;
            }
        }
        return 0;
    } // only 15 end
    /// <summary>
    /// Identical to Active_IDX_15 except that it reads entry 16.
    /// </summary>
    public static float Active_IDX_16()
    {
        object[] foe_object = dfl_value[16];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            value = f_p_level * f_def_ability;

            if (BeforeRoulette())
            {
                return value * 2;
            }
            else
            {
                return value;
            }
        }
        return 0;
    } // only 16 end
    /// <summary>
    /// Identical to Active_IDX_15 except that it reads entry 17.
    /// </summary>
    public static float Active_IDX_17()
    {
        object[] foe_object = dfl_value[17];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            value = f_p_level * f_def_ability;

            if (BeforeRoulette())
            {
                return value * 2;
            }
            else
            {
                return value;
            }
        }
        return 0;
    } // only 17 end
    /// <summary>
    /// Identical to Active_IDX_15 except that it reads entry 18.
    /// </summary>
    public static float Active_IDX_18()
    {
        object[] foe_object = dfl_value[18];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            value = f_p_level * f_def_ability;

            if (BeforeRoulette())
            {
                return value * 2;
            }
            else
            {
                return value;
            }
        }
        return 0;
    } // only 18 end

    /// <summary> (수집품 레벨) %마다 파티원 수 * 20만큼 추가 아공 </summary>
    public static void Active_IDX31()
    {
        // Stores coefficient × f_p_level in ability_idx_31, doubled after the roulette; unlike 7
        // and 8, no party, progress or kill count is multiplied in here. Level 5 with "0.2" gives
        // 1, or 2 after spinning.
        object[] foe_object = dfl_value[31];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            if (BeforeRoulette())
            {
                ability_idx_31 = (f_p_level * f_def_ability) * 2;
            }
            else
            {
                ability_idx_31 = (f_p_level * f_def_ability);
            }
        }
        else
        {
            ability_idx_31 = 0;
        }
    } // only 31 end

    /// <summary> (수집품 레벨) %마다 레벨 진행 횟수 * 20만큼 추가 아공 </summary>
    public static void Active_IDX32()
    {
        // Same rule as Active_IDX31, written to ability_idx_32.
        object[] foe_object = dfl_value[32];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            if (BeforeRoulette())
            {
                ability_idx_32 = (f_p_level * f_def_ability) * 2;
            }
            else
            {
                ability_idx_32 = (f_p_level * f_def_ability);
            }
        }
        else
        {
            ability_idx_32 = 0;
        }
    } // only 32 end

    /// <summary> (수집품 레벨) %마다 레벨 내 몬스터 죽이면 몬스터 등장 시마다 2 만큼 아공 증가 </summary>
    public static void Active_IDX33()
    {
        // Same rule as Active_IDX31, written to ability_idx_33.
        object[] foe_object = dfl_value[33];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            if (BeforeRoulette())
            {
                ability_idx_33 = (f_p_level * f_def_ability) * 2;
            }
            else
            {
                ability_idx_33 = (f_p_level * f_def_ability);
            }
        }
        else
        {
            ability_idx_33 = 0;
        }
    } // only 33 end

    /// <summary> (수집품 레벨) %마다 투신 킬 수 / 100 마다 아 공격력 5만큼 증가 </summary>
    public static void Active_IDX34()
    {
        // Same rule as Active_IDX31, written to ability_idx_34.
        object[] foe_object = dfl_value[34];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            if (BeforeRoulette())
            {
                ability_idx_34 = (f_p_level * f_def_ability) * 2;
            }
            else
            {
                ability_idx_34 = (f_p_level * f_def_ability);
            }
        }
        else
        {
            ability_idx_34 = 0;
        }
    } // only 34 end

    static int RollBookLevel() // 룰렛 배율
    {
        // Clamps rollLevel into 1–10: 0 or a negative value becomes 1, 15 becomes 10, 7 stays 7.
        int rollCount = rollLevel;

        if (rollCount > 10)
        {
            rollCount = 10;
        }
        else if (rollCount < 1)
        {
            rollCount = 1;
        }
        return rollCount;
    }
    /// <summary> (수집품 레벨%, 요일 0) </summary>
    public static float Active_IDX_27()
    {
        object[] foe_object = dfl_value[27];
        int curr_day = GameDatabase.GetInstance().CurrentDay();

        // Families 27–30 split the values returned by CurrentDay: 27 on day 0, 28 on days 1 and 2,
        // 29 on days 3 and 4, 30 on days 5 and 6; any other day returns 0. Example: f_p_level 5,
        // "0.2" and rollLevel 3 give 5 × 0.2 × 3 = 3.
        if (ValueObject(foe_object) && curr_day == 0) // 장착되고 0요일 일 경우
        {
            int rollCount = RollBookLevel();

            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            return (f_p_level * f_def_ability) * rollCount;
        }

        return 0;
    }
    /// <summary>
    /// Entry 28, active only on days 1 and 2, with the same formula as Active_IDX_27.
    /// </summary>
    public static float Active_IDX_28()
    {
        object[] foe_object = dfl_value[28];
        int curr_day = GameDatabase.GetInstance().CurrentDay();

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            if (curr_day == 1 || curr_day == 2)
            {
                int rollCount = RollBookLevel();

                float value = 0;
                float f_def_ability = float.Parse((string)foe_object[1]);// 계수
                float f_p_level = (int)foe_object[3];           // 패밀리 레벨

                // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
                value = (f_p_level * f_def_ability) * rollCount;

                return value;
            }
        }

        return 0;
    }
    /// <summary>
    /// Entry 29, active only on days 3 and 4, with the same formula as Active_IDX_27.
    /// </summary>
    public static float Active_IDX_29()
    {
        object[] foe_object = dfl_value[29];
        int curr_day = GameDatabase.GetInstance().CurrentDay();

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            if (curr_day == 3 || curr_day == 4)
            {
                int rollCount = RollBookLevel();

                float value = 0;
                float f_def_ability = float.Parse((string)foe_object[1]);// 계수
                float f_p_level = (int)foe_object[3];           // 패밀리 레벨

                // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
                value = (f_p_level * f_def_ability) * rollCount;

                return value;
            }
        }

        return 0;
    }
    /// <summary>
    /// Entry 30, active only on days 5 and 6, with the same formula as Active_IDX_27.
    /// </summary>
    public static float Active_IDX_30()
    {
        object[] foe_object = dfl_value[30];
        int curr_day = GameDatabase.GetInstance().CurrentDay();

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            if (curr_day == 5 || curr_day == 6)
            {
                int rollCount = RollBookLevel();

                float value = 0;
                float f_def_ability = float.Parse((string)foe_object[1]);// 계수
                float f_p_level = (int)foe_object[3];           // 패밀리 레벨

                // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
                value = (f_p_level * f_def_ability) * rollCount;

                return value;
            }
        }

        return 0;
    }
    #endregion

    #region 발동형
    /// <summary>
    /// Trigger roll: the chance in percent is coefficient × 100 × f_p_level, compared with a
    /// uniform float in 0–100. Coefficient "0.002" at level 5 gives 1, about a 1% chance; any
    /// product of 100 or more always triggers. On success the slot effect plays and true is
    /// returned.
    /// </summary>
    public static bool Active_IDX_0()
    {
        object[] foe_object = dfl_value[0];

        if (ValueObject(foe_object))
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 * 100 * 패밀리 레벨 = 발동 확률
            value = f_def_ability * 100 * f_p_level;

            float dice = UnityEngine.Random.Range(0f, 100f);

            if (dice <= value)
            {
                // ---------
                var gk = GameManager.aFmy_chrt_mng;

                gk.ActiveEffect((int)foe_object[4], "active");

                return true;
            }
        }

        return false;
    } // only 0 end
    /// <summary>
    /// Same roll as Active_IDX_0, for entry 1.
    /// </summary>
    public static bool Active_IDX_1()
    {
        object[] foe_object = dfl_value[1];

        if (ValueObject(foe_object))
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 * 100 * 패밀리 레벨 = 발동 확률
            value = f_def_ability * 100 * f_p_level;

            float dice = UnityEngine.Random.Range(0f, 100f);

            if (dice <= value)
            {
                // ---------
                var gk = GameManager.aFmy_chrt_mng;

                gk.ActiveEffect((int)foe_object[4], "active");

                return true;
            }
        }
        return false;
    } // only 1 end
    #endregion

    #region 패시브형 [2,12,22]
    /// <summary>
    /// The bonus grows with map progress: MapRotateMapNumberAndMeter()/300 uses integer division
    /// plus 1, so 0–299 gives round 1 and 3300 gives round 12. Coefficient × f_p_level is
    /// multiplied by the round, capped at 12.
    /// </summary>
    public static void Active_IDX_2()
    {
        object[] foe_object = dfl_value[2];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 수집품 레벨1당 계수 * 패밀리 레벨 = 증가 비율
            value = f_p_level * f_def_ability;

            int roundCount = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            roundCount += 1;

            if (roundCount >= 12)
            {
                ability_idx_2 = value * 12;
            }
            else
            {
                ability_idx_2 = value * roundCount;
            }
        }
        else
        {
            ability_idx_2 = 0;
        }
        // The effect is shown only while the bonus is non-zero; an inactive family leaves the
        // field 0, so foe_object is read only when it is set.
        if (ability_idx_2 != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");

        }
    } // only 2 end
    /// <summary>
    /// Families 12, 13 and 14 use base = coefficient + f_p_level × 0.01 and start at round 12:
    /// below 12 the result is 0, from 12 to 35 it is base × (round − 12), from 36 on base × 24.
    /// "0.05" at level 10 gives 0.15; round 20 gives 0.15 × 8 = 1.2. Round 12 itself still gives 0.
    /// </summary>
    public static void Active_IDX_12()
    {
        object[] foe_object = dfl_value[12];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 + ((레벨 당) 1%)
            value = f_def_ability + (f_p_level * 0.01f);

            int roundCount = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            roundCount += 1;

            if (roundCount >= 12)
            {
                if (roundCount >= 36)
                {
                    ability_idx_12 = value * 24;
                }
                else
                {
                    roundCount = roundCount - 12;
                    ability_idx_12 = value * roundCount;
                }
            }
            else
            {
                ability_idx_12 = 0;
            }
        }
        else
        {
            ability_idx_12 = 0;
        }
        if (ability_idx_12 != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");

        }
    } // only 12 end
    /// <summary>
    /// Third tier after 2 and 12: nothing below round 36, base × (round − 36) from 36 to 71, base ×
    /// 36 from 72 on; round 50 gives 14 × base.
    /// </summary>
    public static void Active_IDX_22()
    {
        object[] foe_object = dfl_value[22];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 + ((레벨 당) 1%)
            value = f_def_ability + (f_p_level * 0.01f);

            int roundCount = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            roundCount += 1;

            if (roundCount >= 36)
            {
                if (roundCount >= 72)
                {
                    ability_idx_22 = value * 36;
                }
                else
                {
                    roundCount = roundCount - 36;
                    ability_idx_22 = value * roundCount;
                }
            }
            else
            {
                ability_idx_22 = 0;
            }
        }
        else
        {
            ability_idx_22 = 0;
        }
        if (ability_idx_22 != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");

        }
    } // only 22 end
    #endregion

    #region 경험치 [3,13,23]
    /// <summary>
    /// Returns rather than stores the value: base coefficient + f_p_level × 0.01 times the round
    /// count capped at 12, unlike Active_IDX_2, which uses coefficient × f_p_level. Every call also
    /// plays the slot effect when the value is non-zero.
    /// </summary>
    public static float Active_IDX_3()
    {
        object[] foe_object = dfl_value[3];

        float value = 0;

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 + ((레벨 당) 1%)
            value = f_def_ability + (f_p_level * 0.01f);

            int roundCount = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            roundCount += 1;

            if (roundCount >= 12)
            {
                value = value * 12;
            }
            else
            {
                value = value * roundCount;
            }
        }
        else
        {

        }

        if (value != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");

        }

        return value;
    }
    /// <summary>
    /// Same round tiers as Active_IDX_12, returned instead of stored.
    /// </summary>
    public static float Active_IDX_13()
    {
        object[] foe_object = dfl_value[13];

        float value = 0;

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 + ((레벨 당) 1%)
            value = f_def_ability + (f_p_level * 0.01f);

            int roundCount = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            roundCount += 1;

            if (roundCount >= 12)
            {
                if (roundCount >= 36)
                {
                    value = value * 24;
                }
                else
                {
                    roundCount = roundCount - 12;
                    value = value * roundCount;
                }

            }
            else
            {
                value = 0;
            }


        }
        else
        {

        }

        if (value != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");

        }

        return value;
    }
    /// <summary>
    /// Same round tiers as Active_IDX_22, returned instead of stored.
    /// </summary>
    public static float Active_IDX_23()
    {
        object[] foe_object = dfl_value[23];

        float value = 0;

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 + ((레벨 당) 1%)
            value = f_def_ability + (f_p_level * 0.01f);

            int roundCount = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            roundCount += 1;

            if (roundCount >= 36)
            {
                if (roundCount >= 72)
                {
                    value = value * 36;
                }
                else
                {
                    roundCount = roundCount - 36;
                    value = value * roundCount;
                }

            }
            else
            {
                value = 0;
            }


        }
        else
        {

        }

        if (value != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");

        }

        return value;
    }
    #endregion

    #region 패시브 [4,14,24]
    /// <summary>
    /// Stores coefficient × f_p_level × round count (capped at 12) in value_idx4, then always
    /// recomputes family damage, so the change takes effect even when the value dropped to 0.
    /// </summary>
    public static void Active_IDX_4()
    {
        object[] foe_object = dfl_value[4];

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 * 패밀리 레벨 = 증가 비율
            float val_1 = f_p_level * f_def_ability;


            int roundCount = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            roundCount += 1;

            if (roundCount >= 12)
            {
                value_idx4 = val_1 * 12;
            }
            else
            {
                value_idx4 = val_1 * roundCount;
            }
        }
        else
        {
            value_idx4 = 0;
        }
        if (value_idx4 != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");

        }

        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
    }
    /// <summary>
    /// Round tiers of Active_IDX_12 applied to value_idx14, followed by the same family damage
    /// recompute.
    /// </summary>
    public static void Active_IDX_14()
    {
        object[] foe_object = dfl_value[14];

        float value1 = 0;

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 + ((레벨 당) 1%)
            value1 = f_def_ability + (f_p_level * 0.01f);

            int roundCount = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            roundCount += 1;

            if (roundCount >= 12)
            {
                if (roundCount >= 36)
                {
                    value_idx14 = value1 * 24;
                }
                else
                {
                    roundCount = roundCount - 12;
                    value_idx14 = value1 * roundCount;
                }

            }
            else
            {
                value_idx14 = 0;
            }


        }
        else
        {
            value_idx14 = 0;
        }
        if (value_idx14 != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");

        }

        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
    }
    /// <summary>
    /// Round tiers of Active_IDX_22 applied to value_idx_24, followed by the family damage
    /// recompute.
    /// </summary>
    public static void Active_IDX_24()
    {
        object[] foe_object = dfl_value[24];

        float value1 = 0;

        if (ValueObject(foe_object)) // 장착되었습니다.
        {
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 + ((레벨 당) 1%)
            value1 = f_def_ability + (f_p_level * 0.01f);

            int roundCount = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            roundCount += 1;

            if (roundCount >= 36)
            {
                if (roundCount >= 72)
                {
                    value_idx_24 = value1 * 36;
                }
                else
                {
                    roundCount = roundCount - 36;
                    value_idx_24 = value1 * roundCount;
                }

            }
            else
            {
                value_idx_24 = 0;
            }

        }
        else
        {
            value_idx_24 = 0;
        }
        if (value_idx_24 != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");

        }

        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
    }
    #endregion

    #region 검/패기/춤
    /// <summary>
    /// Starts a buff of coefficient × f_p_level for 10 seconds only when the manager's
    /// bAtv_IDX_5_bool is false, so repeated calls neither restart nor stack a running buff.
    /// </summary>
    public static void Active_IDX_5()
    {
        object[] foe_object = dfl_value[5];

        if (ValueObject(foe_object))
        {
            var gk = GameManager.aFmy_chrt_mng;

            if (!gk.bAtv_IDX_5_bool)
            {
                float _float = float.Parse((string)foe_object[1]);
                int _int_1 = (int)foe_object[3];

                gk.IDX5_Start(_float * _int_1, 10.0f); // 10초 동안

                gk.ActiveEffect((int)foe_object[4], "passive_on");
            }
        }
    } // only 5 end
    /// <summary> 치명타 확률, 치명타 데미지 증가 </summary>
    public static void Active_IDX_6()
    {
        // Derives two bonuses from one level: the first coefficient × f_p_level into
        // ability_idx_6_0 and the second coefficient × f_p_level into ability_idx_6_1. The effect
        // shows only when the first one is non-zero.
        object[] foe_object = dfl_value[6];

        if (ValueObject(foe_object))
        {
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_def_ability2 = float.Parse((string)foe_object[2]);// 추가 계수

            float _float = f_def_ability;
            float _float2 = f_def_ability2;
            float _int_1 = (int)foe_object[3];

            ability_idx_6_0 = (_float * _int_1);
            ability_idx_6_1 = (_float2 * _int_1);
        }
        else
        {
            ability_idx_6_0 = 0;
            ability_idx_6_1 = 0;
        }

        if (ability_idx_6_0 != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");
        }

        // Both critical stats are recomputed on every call, so they pick up the fields even when
        // these have just dropped to 0.
        GameDatabase.GetInstance().gInfoValue.CriticalPercent();
        GameDatabase.GetInstance().gInfoValue.CriticalDamage();


    } // only 6 end
    /// <summary>
    /// Same two-coefficient rule as Active_IDX_6, written to ability_idx_9_0 and ability_idx_9_1,
    /// followed by the same critical recompute.
    /// </summary>
    public static void Active_IDX9()
    {
        object[] foe_object = dfl_value[9];

        if (ValueObject(foe_object))
        {
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_def_ability2 = float.Parse((string)foe_object[2]);// 추가 계수

            float _float = f_def_ability;
            float _float2 = f_def_ability2;
            float _int_1 = (int)foe_object[3];

            ability_idx_9_0 = (_float * _int_1);
            ability_idx_9_1 = (_float2 * _int_1);
        }
        else
        {
            ability_idx_9_0 = 0;
            ability_idx_9_1 = 0;
        }


        if (ability_idx_9_0 != 0)
        {
            // ---------
            var gk = GameManager.aFmy_chrt_mng;

            gk.ActiveEffect((int)foe_object[4], "passive_on");
        }

        GameDatabase.GetInstance().gInfoValue.CriticalPercent();
        GameDatabase.GetInstance().gInfoValue.CriticalDamage();

    } // only 9 end

    /// <summary>
    /// Counts calls while active; element 1 is parsed as an integer threshold, so it must be a
    /// whole-number string. When the count reaches it, K_s is OFF and updateProgBar[1].mTime is at
    /// least 0.5, the first skill fires with its timer zeroed and the count restarts. Otherwise the
    /// count keeps rising past the threshold, so the next eligible call fires at once.
    /// </summary>
    public static void Active_IDX_10()
    {
        object[] foe_object = dfl_value[10];

        if (ValueObject(foe_object))
        {
            ability_idx_10++;

            int _int = int.Parse((string)foe_object[1]);                                  // 횟수 count
            if (ability_idx_10 >= _int && GameManager.gm.K_s == KANGTA_State.OFF && GameManager.gm.updateProgBar[1].mTime >= 0.5f)
            {
                GameManager.gm.timeSkillOne = 0;                                    // 타이밍 초기화
                GameManager.gm.SkillOneAttack();
                ability_idx_10 = 0;

                GameManager.aFmy_chrt_mng.ActiveEffect((int)foe_object[4], "action");
            }
        }
    } // only 10 end

    /// <summary> 지속시간 증가 </summary>
    public static void Active_IDX_19()
    {
        // Like Active_IDX_5: guarded by bAtv_IDX_19_bool, coefficient × f_p_level, lasting 10
        // seconds.
        object[] foe_object = dfl_value[19];

        if (ValueObject(foe_object))
        {
            var gk = GameManager.aFmy_chrt_mng;

            if (!gk.bAtv_IDX_19_bool)
            {
                float _float = float.Parse((string)foe_object[1]);
                int _int_1 = (int)foe_object[3];

                gk.IDX19_Start(_float * _int_1, 10.0f); // 10초 동안

                gk.ActiveEffect((int)foe_object[4], "passive_on");
            }
        }
    } // only 19 end

    /// <summary>
    /// Mirror of Active_IDX_10 for the second skill: checks G_s and updateProgBar[3], zeroes
    /// timeSkillTwoo and calls SkillTwooAttack.
    /// </summary>
    public static void Active_IDX_11()
    {
        object[] foe_object = dfl_value[11];

        if (ValueObject(foe_object))
        {
            ability_idx_11++;

            int _int = int.Parse((string)foe_object[1]);                                // 횟수 count
            if (ability_idx_11 >= _int && GameManager.gm.G_s == GRIGI_State.OFF && GameManager.gm.updateProgBar[3].mTime >= 0.5f)
            {
                GameManager.gm.timeSkillTwoo = 0;
                GameManager.gm.SkillTwooAttack();
                ability_idx_11 = 0;

                GameManager.aFmy_chrt_mng.ActiveEffect((int)foe_object[4], "action");
            }
        }
    } // only 11 end

    /// <summary>
    /// Same percentage roll as Active_IDX_0, but it plays the "action" effect instead of "active".
    /// </summary>
    public static bool Active_IDX_25()
    {
        object[] foe_object = dfl_value[25];

        if (ValueObject(foe_object))
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 * 100 * 패밀리 레벨 = 발동 확률
            value = f_def_ability * 100 * f_p_level;

            float dice = UnityEngine.Random.Range(0f, 100f);

            if (dice <= value)
            {
                // ---------
                var gk = GameManager.aFmy_chrt_mng;

                gk.ActiveEffect((int)foe_object[4], "action");

                return true;
            }
        }

        return false;
    } // only 25 end
    /// <summary>
    /// Entry 26, with the same roll and "action" effect as Active_IDX_25.
    /// </summary>
    public static bool Active_IDX_26()
    {
        object[] foe_object = dfl_value[26];

        if (ValueObject(foe_object))
        {
            float value = 0;
            float f_def_ability = float.Parse((string)foe_object[1]);// 계수
            float f_p_level = (int)foe_object[3];           // 패밀리 레벨

            // 계수 * 100 * 패밀리 레벨 = 발동 확률
            value = f_def_ability * 100 * f_p_level;

            float dice = UnityEngine.Random.Range(0f, 100f);

            if (dice <= value)
            {
                // ---------
                var gk = GameManager.aFmy_chrt_mng;

                gk.ActiveEffect((int)foe_object[4], "action");

                return true;
            }
        }

        return false;
    } // only 26 end
    #endregion

    #region 투신 패밀리
    /// <summary>
    /// Rolls only when gType casts to 0. It returns false without rolling once it has already
    /// succeeded (ability_idx_35) or while enemy_num is 20. A success sets the flag, so at most one
    /// success happens until code outside this class clears it.
    /// </summary>
    public static bool Active_IDX_35()
    {
        if ((int)GameManager.gm.gType == 0)
        {
            if (ability_idx_35 || GameManager.gm.now_MonsterObjMng.enemy_num == 20) return false;

            object[] foe_object = dfl_value[35];

            if (ValueObject(foe_object))
            {
                float value = 0;
                float f_def_ability = float.Parse((string)foe_object[1]);// 계수
                float f_p_level = (int)foe_object[3];           // 패밀리 레벨

                // 계수 * 100 * 패밀리 레벨 = 발동 확률
                value = f_def_ability * 100 * f_p_level;

                float dice = UnityEngine.Random.Range(0f, 100f);

                if (dice <= value)
                {
                    ability_idx_35 = true;

                    // ---------
                    var gk = GameManager.aFmy_chrt_mng;

                    gk.ActiveEffect((int)foe_object[4], "action");

                    return true;
                }
            }
        }

        return false;
    } // only 35 end
    /// <summary>
    /// Same as Active_IDX_35, guarded by its own flag ability_idx_36.
    /// </summary>
    public static bool Active_IDX_36()
    {
        if ((int)GameManager.gm.gType == 0)
        {
            if (ability_idx_36 || GameManager.gm.now_MonsterObjMng.enemy_num == 20) return false;

            object[] foe_object = dfl_value[36];

            if (ValueObject(foe_object))
            {
                float value = 0;
                float f_def_ability = float.Parse((string)foe_object[1]);// 계수
                float f_p_level = (int)foe_object[3];           // 패밀리 레벨

                // 계수 * 100 * 패밀리 레벨 = 발동 확률
                value = f_def_ability * 100 * f_p_level;

                float dice = UnityEngine.Random.Range(0f, 100f);

                if (dice <= value)
                {
                    ability_idx_36 = true;

                    // ---------
                    var gk = GameManager.aFmy_chrt_mng;

                    gk.ActiveEffect((int)foe_object[4], "action");

                    return true;
                }
            }
        }

        return false;
    } // only 36 end
    #endregion
    #endregion
}
