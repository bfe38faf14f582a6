/*
 * Groups jewel records from a JSON array by their "s_idx" kind and answers counting queries over
 * them through one lazily created shared instance. SetJewel must run first: it clears and rebuilds
 * the groups, and every query reads a group through the indexer. Records count as unequipped when
 * "si_wear" is "0", and levels are compared as strings. GetJewelryDozenSlotCount merges the
 * unequipped kind-level pairs with requested pairs to test inventory capacity.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Boomlagoon.JSON;
using GeneralTools.ExtensionMethod;
using INFO;


public class JInfo
{
    private Dictionary<int, List<JSONObject>> _jewels = new Dictionary<int, List<JSONObject>>();
    public JInfo()
    {
    }

    private static JInfo _jinfo = null;
    public static JInfo getInstance()
    {
        if (_jinfo == null)
        {
            _jinfo = new JInfo();
        }
        return _jinfo;
    }

    /// <summary>
    /// Returns the stored list itself rather than a copy, so callers that change it change the
    /// group; returns null for a kind that was never loaded.
    /// </summary>
    public List<JSONObject> this[int idx]
    {
        get
        {
            List<JSONObject> val = null;
            if (_jewels.ContainsKey(idx))
            {
                val = _jewels[idx];
            }
            return val;
        }
    }

    public void SetJewel(JSONArray jsobjArr)
    {
        JSONArray jarr = jsobjArr;
        _jewels.Clear();
        int s_idx = -1;
        for (int i = 0; i < jarr.Length; i++)
        {
            JSONObject js = jarr[i].Obj;
            // int.Parse throws on a non-numeric "s_idx", which leaves the groups partly rebuilt
            // because they were already cleared.
            s_idx = int.Parse(js["s_idx"].Str);

            if (!_jewels.ContainsKey(s_idx))
            {
                List<JSONObject> listObj = new List<JSONObject>();
                _jewels.Add(s_idx, listObj);
            }
            _jewels[s_idx].Add(js);
        }
    }
    //장착된 보석siidx구하기
    public string GetJewel_siidx(int jKind, string jLevel, string equip)
    {
        List<JSONObject> pJob = this[jKind];
        string siidx = string.Empty;
        if (pJob == null)
            return siidx;
        // There is no break, so the last matching record's "si_idx" wins; the result is an empty
        // string when nothing matches.
        for (int i = 0; i < pJob.Count; i++)
        {
            JSONObject js = pJob[i];
            if (js["si_level"].Str.Equals(jLevel) && js["si_wear"].Str.Equals(equip))
            {
                siidx = js["si_idx"].Str;
            }
        }
        return siidx;
    }

    //타입별 전체 보석 갯수 찾기
    public int GetJewelAllCount(int jKind, string jLevel)
    {
        List<JSONObject> pJob = this[jKind];
        int j_cnt = 0;

        if (pJob != null)
        {
            for (int i = 0; i < pJob.Count; i++)
            {
                JSONObject js = pJob[i];
                if (js["si_wear"].Str.Equals("0") && js["si_level"].Str == jLevel.ToString())
                {
                    j_cnt++;
                }
            }
        }
        return j_cnt;
    }

    public int GetJewelryLimitCount(int jKind, string jLevel, int cntLimit)
    {
        List<JSONObject> pJob = this[jKind];
        int slotCnt = 0;

        if (pJob != null)
        {
            for (int i = 0; i < pJob.Count; i++)
            {
                JSONObject js = pJob[i];
                if (js["si_wear"].Str.Equals("0") && js["si_level"].Str == jLevel.ToString())
                {
                    slotCnt++;
                    // Counting stops once the count passes cntLimit, so the result is at most
                    // cntLimit + 1; for example, a limit of 3 with 5 matches returns 4.
                    if (slotCnt > cntLimit)
                        break;
                }
            }
        }
        return slotCnt;
    }

    public bool GetJewelryDozenSlotCount(Dictionary<int, int[]> tempJ)
    {
        bool[] existSlot = new bool[tempJ.Count];
        // Capacity is 7 per inventory level, so level 2 allows 14.
        int invenMaxCnt = NetworkManager.Instance.jry_invenLv * 7;

        // 실제 슬롯의 갯수가 아닌 종류를 가지고 카운트합니다.
        Dictionary<int, int[]> infoDic = new Dictionary<int, int[]>();
        int cnt = 0;
        int infoIndex = 0;
        // Only kinds 0 to 4 and levels 0 to 9 are scanned. The break after the first match counts
        // each kind-level pair once and keeps infoIndex equal to cnt, so infoDic's keys run from 0
        // to cnt - 1.
        for (int i = 0; i < 5; i++)// jewel 비교
        {
            List<JSONObject> pJob = this[i];

            if (pJob != null)
            {
                for (int level = 0; level < 10; level++)
                {
                    for (int j = 0; j < pJob.Count; j++)
                    {
                        JSONObject js = pJob[j];
                        if (js["si_wear"].Str.Equals("0") && js["si_level"].Str == level.ToString())
                        {// 현재 장착하지 않았고, 요구 레벨의 보석이면 카운트.
                            cnt++;
                            int[] infoN = { i, level };
                            infoDic.Add(infoIndex, infoN);
                            infoIndex++;
                            break;
                        }
                    }
                }
            }
        }

        // tempJ must have keys 0 to Count - 1, each holding at least two values; each requested
        // pair that is not already present adds one to cnt.
        for (int i = 0; i < tempJ.Count; i++)
        {
            int ci = tempJ[i][0];
            int cl = tempJ[i][1];
            for (int j = 0; j < infoDic.Count; j++)
            {
                int di = infoDic[j][0];
                int dl = infoDic[j][1];
                if (ci == di && cl == dl)
                {
                    existSlot[i] = true;
                    break;
                }
            }
        }

        for (int i = 0; i < existSlot.Length; i++)
        {
            if (existSlot[i] == false)
                cnt++;
        }

        // Returns true when the number of distinct pairs would exceed the capacity.
        if (cnt > invenMaxCnt)
            return true;
        else
            return false;
    }
}
