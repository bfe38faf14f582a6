/*
 * Detects which family sets are fully equipped and turns each complete set into a float bonus.
 * SetAbilitySetting first maps the saved families into six slots by their f_use number. For each
 * row of json_family_set it then checks that the listed f_idx values sit in slots, computes the
 * bonus with ActiveInfoValue and stores it by row position. LoadSetAbility reads the bonus back by
 * that same position. When a row's result changes, the matching stat is recomputed.
 */
using UnityEngine;

public static class aFamilySetDatabase
{
    private static int slot_count = 6; // 3 * 2
    /// <summary>
    /// Row = slot (f_use − 1), column 0 = f_idx, column 1 = f_p_level; -1 marks an empty slot.
    /// </summary>
    private static int[,] slot_f_info = new int[slot_count, 2]; // idx, 레벨
    /// <summary>
    /// Indexed by the row position in json_family_set, not by set_idx, so at most 12 rows fit.
    /// </summary>
    private static float[] set_active = new float[12];         // 세트 타입과 같거나 약간 많게


    /// <summary>
    /// When set_idx is 9, 10 or 11, these arrays replace the parsed set_ability of that row.
    /// </summary>
    public static string[] set_ability_9 = new string[3];
    public static string[] set_ability_10 = new string[3];
    public static string[] set_ability_11 = new string[3];

    public static float LoadSetAbility(int set_idx)
    {
        return set_active[set_idx];
    }

    /// <summary> Setting sequence (-1 가 설정값) </summary>
    public static void SetAbilitySetting()
    {
        // 0. reset.
        for (int i = 0; i < slot_count; i++)
        {
            // Clearing to -1 keeps a family that has left its slot from still matching a set.
            slot_f_info[i, 0] = -1;
            slot_f_info[i, 1] = -1;
        }

        // 1. 장착중인 f_idx 가져오기 // max 37
        for (int i = 0; i < 37; i++)
        {
            for (int j = 0; j < FamilyClass.json_sv_data_family.Length; j++)
            {
                // 편성 여부 --> 편성 1-6칸, 0은 미편성
                int _f_use_1 = int.Parse(FamilyClass.json_sv_data_family[j].Obj["f_use"].Str);

                if (_f_use_1 > 0)
                {
                    int _f_idx_1 = int.Parse(FamilyClass.json_sv_data_family[j].Obj["f_idx"].Str);
                    int _f_p_level_1 = int.Parse(FamilyClass.json_sv_data_family[j].Obj["f_p_level"].Str);     // 패밀리 레벨

                    // A family with f_use 3 lands in row 2; when two entries share an f_use, the
                    // later one wins.
                    slot_f_info[_f_use_1 - 1, 0] = _f_idx_1;
                    slot_f_info[_f_use_1 - 1, 1] = _f_p_level_1;
                } // end if
            } // end for j
        } // end for i

        // 2. set_Idx 가져오기 / max 12
        Boomlagoon.JSON.JSONArray set_data = FamilyClass.json_family_set;

        for (int i = 0; i < set_data.Length; i++)
        {
            int set_idx = int.Parse(set_data[i].Obj["set_idx"].Str);

            string[] set_f_idx = set_data[i].Obj["set_f_idx"].Str.Split(',');
            string[] set_ability = set_data[i].Obj["set_ability"].Str.Split(','); // [3]형식이면 중복 x, [1]형식이면 ,횟수만큼 증가

            switch (set_idx)
            {
                case 9:
                    set_ability = set_ability_9;
                    break;
                case 10:
                    set_ability = set_ability_10;
                    break;
                case 11:
                    set_ability = set_ability_11;
                    break;
            }

            // 전부 true일 시 true실행
            bool[] stAv = new bool[3];
            // Created fresh for each row, so levels from a previous set never carry over.
            int[,] slot_fInfo = new int[slot_count, 2];

            // 3. set_f_idx의 각 f_idx가 장착 슬롯에 있는지 체크한다.
            for (int j = 0; j < set_f_idx.Length; j++)
            {
                int f_idx = int.Parse(set_f_idx[j]);

                for (int k = 0; k < slot_count; k++)
                {
                    // 하나씩 대입시키면서 중복대입과 같은 용도로 사용
                    if (f_idx == slot_f_info[k, 0])
                    {
                        slot_fInfo[j, 0] = slot_f_info[k, 0];
                        slot_fInfo[j, 1] = slot_f_info[k, 1];
                        stAv[j] = true;
                    }
                }
            }

            bool sV = false;

            // All three listed ids must be found in slots; a list with fewer than three ids cannot
            // activate.
            if (stAv[0] && stAv[1] && stAv[2])       // 3개 다 같으면 작동하도록 true
            {
                sV = true;
                set_active[i] = ActiveInfoValue(slot_fInfo, set_ability);
            }
            else
            {
                // A set that breaks is zeroed once, and sV requests a stat refresh for it.
                if (set_active[i] != 0)
                {
                    sV = true;
                    set_active[i] = 0;
                }
            }

            if (sV)
            {
                // Keyed by row position: 0 family damage, 1 extra damage, 2 sword damage, 4
                // critical damage; other rows need no refresh here.
                switch (i)
                {
                    case 0:
                        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
                        break;
                    case 1:
                        GameDatabase.GetInstance().gInfoValue.PlusDamage();// 보공은 한곳에서만 말하기로
                        break;
                    case 2:
                        GameDatabase.GetInstance().gInfoValue.SettingSwordDamage(0);
                        break;
                    case 3:
                        break;
                    case 4:
                        GameDatabase.GetInstance().gInfoValue.CriticalDamage();
                        break;
                    case 5:
                        break;
                    case 6:
                        break;
                    case 7:
                        break;
                    case 8:
                        break;
                    case 9:
                        break;
                    case 10:
                        break;
                    case 11:
                        break;
                } // switch
            } // end if
        } // end for i
    } // end SetAbilitySetting

    /// <summary> 세트 리스트 a, b, c  </summary>
    private static float ActiveInfoValue(int[,] slot_fInfo, string[] init_val)
    {
        // One coefficient applies to all three levels, three coefficients pair with the levels in
        // order, and any other length gives 0. "0.1" with levels 2, 3 and 5 gives 1.0;
        // "0.1,0.2,0.3" gives 0.2 + 0.6 + 1.5 = 2.3.
        float returnF = 0;
        for (int i = 0; i < 3; i++)
        {
            int intD = slot_fInfo[i, 1];

            switch (init_val.Length)
            {
                case 1:
                    returnF += float.Parse(init_val[0]) * intD;
                    break;
                case 3:
                    returnF += float.Parse(init_val[i]) * intD;
                    break;
            }
        }

        return returnF;
    }

}
