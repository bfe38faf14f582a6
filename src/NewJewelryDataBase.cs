/*
 * Keeps the player's jewel inventory and the jewels socketed in each sword as static JSON arrays,
 * and applies jewel changes to them: combining, buying, box and dungeon drops, mail rewards,
 * drilling holes, socketing and swapping socketed jewels. Inventory rows pair an "s_idx" kind with
 * string counts under "s_level1" to "s_level10". Sword rows are found by "ss_level" and hold five
 * "ss_slot"/"ss_level" pairs. Methods that change data edit these cached objects in place and then
 * call a NetworkManager sender with the jewel kind or sword number. Many entry points read the
 * current selection from GameManager panels, so those must be set first. Every key name is built
 * in the shared GameManager.sb builder, which is cleared with StringBuilderRemove before each use.
 */
using UnityEngine;
using Boomlagoon.JSON;
using System.Collections.Generic;
using System;


public static class NewJewelryDataBase
{   
    /// <summary>
    /// The JewelryCombination component of the combination popup. It is null until
    /// CreateJewelryCombinObj runs, and CombinText copies costs and the selection into it.
    /// </summary>
    public static JewelryCombination jCombination;
    static UILabel combin_text;
    /// <summary>
    /// The ButtonMng found under "Button-ok". JewelryCombinNotic stores the chosen combine type in
    /// its etcNumber.
    /// </summary>
    static ButtonMng combin_ok;

    /// <summary>
    /// These popup widgets are looked up by child name in CreateJewelryCombinObj. Slot 1 shows the
    /// potion or diamond price, slot 2 shows the stone price, and price3_icon shows the jewel being
    /// combined.
    /// </summary>
    static UILabel price_type_str;
    static Transform price_root;
    static GameObject price1_gObj;
    static GameObject price2_gObj;
    static GameObject price3_gObj;
    static UISprite price1_icon;
    static UISprite price2_icon;
    static UISprite price3_icon;
    #region 보석 데이터 호출

    /// <summary>
    /// Holds one object per jewel kind, with "s_idx" and ten level counts stored as numeric
    /// strings. Every reader here calls int.Parse on these values, so a missing key or a
    /// non-numeric value throws.
    /// </summary>
    public static JSONArray nJewelryData = new JSONArray();

    /// <summary>
    /// Holds one object per sword, matched by "ss_level". For each slot a from 1 to 5, "ss_slot{a}"
    /// is -1 while no hole is drilled and a jewel kind afterwards (a fresh hole writes "0").
    /// "ss_level{a}" is the socketed jewel's level, and 0 means the socket is empty.
    /// </summary>
    public static JSONArray nJewelryData_Sword = new JSONArray();
    #endregion
    #region 보석 리스트에서 내가 다루는 보석 리스트 분류하기
    /// <summary>
    /// The combination popup is created lazily on the first JewelryCombinNotic call and reused
    /// after that.
    /// </summary>
    static GameObject popup_jewelry_combination_notic = null;
    #endregion
    #region 보석 리스트 정렬 해서 리턴하기.
    /// <summary>
    ///  보석 리스트 정렬 해서 리턴하기.
    /// </summary>
    static JSONArray MyJewelrySortList()
    {
        // Builds a list ordered by jewel kind from 4 down to 0 and takes only the first row found
        // for each kind. Rows whose s_idx falls outside 0 to 4 are dropped. For example, rows with
        // s_idx 2, 0, 4 come back as 4, 2, 0.
        JSONArray sortJry = new JSONArray();

        for (int a = 4; a >= 0; a--)
            for (int i = 0; i < nJewelryData.Length; i++)
            {
                int num = int.Parse(nJewelryData[i].Obj["s_idx"].Str);
                if (num == a)
                {
                    sortJry.Add(nJewelryData[i].Obj);

                    // Stops at the first match, so a second row with the same kind never enters
                    // the sorted list.
                    break;
                }
            }
        return sortJry;
    }
    #endregion
    #region 서버 보석 리스트에서 삭제될 필요가 있는 내역 삭제하고 리턴하기
    /// <summary>
    /// 서버 보석 리스트에서 삭제될 필요가 있는 내역 삭제하고 리턴하기
    /// </summary>
    public static JSONArray JewelryInitList()
    {
        // Flattens the sorted rows into one entry per (kind, level) that has a positive count,
        // with s_idx, s_level and s_count as strings. Entries are ordered by kind descending, then
        // level ascending. For example, kind 3 with "s_level2" = "5" and other levels at "0" gives
        // the single entry {3, 2, 5}. The capacity checks treat this list's length as the number
        // of occupied inventory slots.
        JSONArray InitList = new JSONArray();
        JSONArray nonSort = MyJewelrySortList();
        for (int s = 0; s < nonSort.Length; s++)
        {
            for (int l = 1; l <= 10; l++)
            {
                GameManager.StringBuilderRemove();
                string lvstr = GameManager.sb.Append("s_level").Append(l).ToString();

                int count = int.Parse(nonSort[s].Obj[lvstr].Str);

                int j_idx = int.Parse(nonSort[s].Obj["s_idx"].Str);

                // Levels with a zero or negative count produce no entry, so they take no inventory
                // slot.
                if (count > 0)
                {
                    JSONObject o = new JSONObject();

                    o.Add("s_idx", (j_idx).ToString());
                    o.Add("s_level", (l).ToString());
                    o.Add("s_count", (count).ToString());
                    InitList.Add(o);
                }
            }
        }
        return InitList;
    }

    /// <summary>
    /// Works like JewelryInitList but keeps only stacks of at least ten, which is the batch size
    /// JewelryCombination removes per combination. Only levels 1 to 9 are scanned, so level 10,
    /// whose next level has no key among the ten read here, never appears.
    /// </summary>
    public static JSONArray JewelryTenCountList()
    {
        JSONArray InitList = new JSONArray();

        JSONArray nonSort = MyJewelrySortList();
        for (int s = 0; s < nonSort.Length; s++)
        {
            for (int l = 1; l <= 9; l++)
            {
                GameManager.StringBuilderRemove();
                string lvstr = GameManager.sb.Append("s_level").Append(l).ToString();

                int count = int.Parse(nonSort[s].Obj[lvstr].Str);

                int j_idx = int.Parse(nonSort[s].Obj["s_idx"].Str);

                if (count >= 10)
                {
                    JSONObject o = new JSONObject();

                    o.Add("s_idx", (j_idx).ToString());
                    o.Add("s_level", (l).ToString());
                    o.Add("s_count", (count).ToString());
                    InitList.Add(o);
                }
            }
        }
        return InitList;
    }
    #endregion
    #region 서버 보석 리스트에 보석 갯수가 몇개 있는지 체크
    /// <summary>
    /// 서버 보석 리스트에 보석 갯수가 몇개 있는지 체크
    /// </summary>
    public static int GetCount(int jIdx, int jLevel)
    {
        // Returns the count at one-based level jLevel for the first row of kind jIdx, or 0 when no
        // row has that kind. For example, GetCount(2, 3) parses "s_level3" of the row whose s_idx
        // is 2.
        for (int a = 0; a < nJewelryData.Length; a++)
        {
            int nowIndex = int.Parse(nJewelryData[a].Obj["s_idx"].Str);
            if (nowIndex == jIdx)
            {
                GameManager.StringBuilderRemove();
                string nowLv = GameManager.sb.Append("s_level").Append(jLevel).ToString();

                int jLevelCountCheck = int.Parse(nJewelryData[a].Obj[nowLv].Str);

                return jLevelCountCheck;
            }
        }
        return 0;
    }
    /// <summary>
    /// 조합했는지 했으면 몇개가 깎이고 몇개가 보상으로 나오는지.
    /// </summary>
    static void CombiResult(int jIdx, int jLevel, bool _bResult, int _rCnt1, int success_cnt)
    {
        // Removes _rCnt1 jewels from level jLevel of the first matching row and, on success, adds
        // success_cnt to level jLevel + 1. Both keys are parsed before anything is written, so the
        // next-level key must exist even when the combination fails. For example, a level-3 count
        // of 25 with _rCnt1 = 10 and success_cnt = 1 leaves 15 at level 3 and one more at level 4.
        for (int a = 0; a < nJewelryData.Length; a++)
        {
            int nowIndex = int.Parse(nJewelryData[a].Obj["s_idx"].Str);
            if (nowIndex == jIdx)
            {
                GameManager.StringBuilderRemove();
                string nowLv = GameManager.sb.Append("s_level").Append(jLevel).ToString();
                int jLevelCountCheck = int.Parse(nJewelryData[a].Obj[nowLv].Str);
                GameManager.StringBuilderRemove();
                string resultLv = GameManager.sb.Append("s_level").Append(jLevel + 1).ToString();
                int jResultLvCountCheck = int.Parse(nJewelryData[a].Obj[resultLv].Str);
                int tempjLevelCountCheck = jLevelCountCheck - _rCnt1;
                nJewelryData[a].Obj[nowLv] = tempjLevelCountCheck.ToString();
                if (_bResult)
                {
                    int tempjResultLvCountCheck = jResultLvCountCheck + success_cnt;
                    nJewelryData[a].Obj[resultLv] = (tempjResultLvCountCheck).ToString();
                }
                break;
            }
        }
        // The combination panel is told the outcome, and the inventory update is sent, even when
        // no row matched jIdx.
        GameManager.jryCombInit.JewelryCombination(_bResult, jIdx, jLevel, _rCnt1, success_cnt);
        NetworkManager.Instance.NewJewelryUpdateSender(jIdx);
    }
    #endregion
    #region 사용자가 선택한 보석 조합 하기.
    public static int tp_count;
    /// <summary>
    /// Combines ten jewels of one kind and level per repeat. Type 2 pays diamonds and every repeat
    /// succeeds. Type 1 pays potions and stones, and each repeat rolls against a success
    /// percentage. j_level is one-based here.
    /// </summary>
    public static void JewelryCombination(int j_idx, int j_level, int jCom_Type)
    {
        // Ten source jewels are removed per requested combination. For example, CombiCount 3
        // removes 30.
        int tem_combin_count = GameManager.jryCombInit.CombiCount * 10;

        int combin_repeat_count = GameManager.jryCombInit.CombiCount;
        // Repeats are clamped to at least one, so a single combination is always priced and
        // rolled.
        if (combin_repeat_count < 1)
        {
            combin_repeat_count = 1;
        }
        int resultCount = 0;

        if (jCom_Type == 2)
        {
            //조합 가격
            int counc = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jDia_combiPriceStr")[j_level - 1]) * combin_repeat_count;

            // The price is read from the "jDia_combiPriceStr" entry at index j_level - 1, so level
            // 1 uses entry 0, and it is multiplied by the repeats. For example, an entry of "5"
            // with 3 repeats costs 15. That price is passed as PSD_Counsume's third argument.
            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, counc, 0);

            //지금부터 진짜로 체크해서 게임 로직 처리하기.
            for (int i = 0; i < combin_repeat_count; i++)
            {
                // Every repeat counts as a success, so resultCount ends equal to
                // combin_repeat_count.
                resultCount++;
            }
            CombiResult(j_idx, j_level, true, tem_combin_count, resultCount);

        }
        else if (jCom_Type == 1)
        {
            // Potion and stone prices come from parallel tables at the same index, and each is
            // scaled by the repeat count.
            int pCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jP_combiPriceStr")[j_level - 1]) * combin_repeat_count;
            int sCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jS_combiPriceStr")[j_level - 1]) * combin_repeat_count;

            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(pCnt, sCnt, 0, 0);

            //지금부터 진짜로 체크해서 게임 로직 처리하기.
            for (int i = 0; i < combin_repeat_count; i++)
            {
                // Unity's float Random.Range returns a value from 0 to 100 inclusive. A repeat
                // succeeds when the table percentage is above the roll. For example, with "30", a
                // roll of 12.5 succeeds and a roll of 64 fails.
                float randomValue = UnityEngine.Random.Range(0f, 100f);
                float maxPercentValue = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jewelry_combi_percent")[j_level - 1]);

                if (maxPercentValue > randomValue)
                {
                    resultCount++;
                }
            }
            // The result counts as a success if at least one repeat succeeded. All
            // tem_combin_count source jewels are removed either way, and only the successful
            // repeats are added to the next level.
            CombiResult(j_idx, j_level, (resultCount > 0), tem_combin_count, resultCount);
        }
    }
    
    /// <summary>
    /// 보석 1개 차감하기.
    /// </summary>
    static void Bbae_AddJewelrySender(int jIdx, int jLevel)
    {
        // Decrements the count at one-based level jLevel for the first row of kind jIdx, then
        // sends that kind's update. When no row matches, nothing changes and nothing is sent.
        for (int a = 0; a < nJewelryData.Length; a++)
        {
            int nowIndex = int.Parse(nJewelryData[a].Obj["s_idx"].Str);
            if (nowIndex == jIdx)
            {
                GameManager.StringBuilderRemove();
                string tstr = GameManager.sb.Append("s_level").Append(jLevel).ToString();

                int jLevelCountCheck = int.Parse(nJewelryData[a].Obj[tstr].Str);

                jLevelCountCheck--;

                nJewelryData[a].Obj[tstr] = (jLevelCountCheck).ToString();
                NetworkManager.Instance.NewJewelryUpdateSender(jIdx);
                break;
            }
        }
    }
    /// <summary>
    /// 보석 추가 하기.
    /// </summary>
    public static void JewelryAdd(int j_idx, int j_level, int j_count = 1)
    {
        // j_level arrives zero-based and is shifted to the key suffix. For example, 2 updates
        // "s_level3". Box and mail callers subtract one from their one-based levels before
        // calling.
        j_level++;
        bool add = false;
        for (int a = 0; a < nJewelryData.Length; a++)
        {
            int nowIndex = int.Parse(nJewelryData[a].Obj["s_idx"].Str);
            if (nowIndex == j_idx)
            {
                GameManager.StringBuilderRemove();
                string tstr = GameManager.sb.Append("s_level").Append(j_level).ToString();

                int jLevelCountCheck = int.Parse(nJewelryData[a].Obj[tstr].Str);

                int newCount = jLevelCountCheck + j_count;

                // The new total is written back as a string, in the same format every reader
                // parses.
                nJewelryData[a].Obj[tstr] = newCount.ToString();

                add = true;
                break;
            }
        }

        // The update is sent even when no row of that kind exists and nothing was added.
        NetworkManager.Instance.NewJewelryUpdateSender(j_idx);
    }
    #endregion

    #region 보석 구매 완료 했을 때.
    /// <summary>
    /// Completes a purchase using the slot, kind, level and count the purchase panel has selected.
    /// It charges the price, adds the jewels, then empties the slot in the panel, in the buy data
    /// and in PlayerPrefs.
    /// </summary>
    public static void JewelryBuyFinsh()
    {
        int s_idx = GameManager.jryPurchaseInit.SelectSlot;
        int j_idx = GameManager.jryPurchaseInit.SelectIdx;
        int j_lv = GameManager.jryPurchaseInit.SelectLv;
        int j_cnt = GameManager.jryPurchaseInit.SelectCnt;
        // JewelryBuyCount returns a string, and "-1" ends the purchase before anything is charged
        // or added.
        int coust = int.Parse(GameDatabase.GetInstance().gInfoValue.JewelryBuyCount(j_lv));
        if (coust == -1)
        {
            return;
        }
        //다이야 소비
        GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, coust, 0);
        //보석추가
        JewelryAdd(j_idx, j_lv, j_cnt);
        //구매 목록에서 보석 제거
        GameManager.jryPurchaseInit.SelectSlot = -1;
        // The selection is reset only after JewelryAdd has used it. s_idx was saved earlier
        // because the slot number is still needed for the keys below.
        GameManager.jryPurchaseInit.SelectIdx = -1;
        GameManager.jryPurchaseInit.SelectLv = -1;
        GameManager.jryPurchaseInit.SelectCnt = -1;
        
        GameManager.StringBuilderRemove();
        // Sets the bought slot's entry under "jewelryBuyList{slot}" to -1 numbers, replacing its
        // kind, level and count.
        string jryBuy = GameManager.sb.Append("jewelryBuyList").Append(s_idx).ToString();

        GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jryBuy].Obj["j_idx"] = -1d;
        GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jryBuy].Obj["j_lv"] = -1d;
        GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jryBuy].Obj["j_cnt"] = -1d;
        
        GameManager.StringBuilderRemove();
        string jryslot = GameManager.sb.Append("jelewry_buy_slot").Append(s_idx).ToString();
        // Stores a persistent per-slot flag in EncryptedPlayerPrefs under
        // "jelewry_buy_slot{slot}".
        EncryptedPlayerPrefs.SetInt(jryslot, 1);
        //뽑기 팝업 보석 갯수 수정
        for (int a = 0; a < 5; a++)
        {
            // Refreshes five purchase entries, so Jry_Purch_Info must hold at least five elements.
            GameManager.jryPurchaseInit.Jry_Purch_Info[a].SetData();
        }
        GameManager.jryPurchaseInit.NowSelectJewelryInfo(-1);
    }
    #endregion
    /// <summary>
    /// 신규 보석 추가시 데이터 수정 되기전에 가방이 꽉 차서 더 이상 받을 수 없는지 체크하는 함수
    /// </summary>
    public static bool InJewelryInventoryCount(int setJryIdx, int setJryLv, int setJryCnt)
    {
        // Checks whether adding a jewel still fits the inventory, which is limited to jry_invenLv
        // × 7 distinct (kind, level) stacks. The level arrives zero-based and is incremented to
        // match s_level. The jewel count does not affect the result; only whether a new stack
        // would appear does. For example, with jry_invenLv 3 the cap is 21: when 21 stacks exist,
        // a new stack makes 22 and returns false, while an existing stack stays at 21 and returns
        // true.
        setJryLv++;
        int inventurt_max = NetworkManager.Instance.jry_invenLv * 7;
        bool jChk = false;
        int jCount = 0;
        // The flattened list lists only positive counts, so its length is the number of occupied
        // stacks.
        JSONArray nowList = NewJewelryDataBase.JewelryInitList();
        jCount = nowList.Length;
        for (int s = 0; s < nowList.Length; s++)
        {
            int nim = int.Parse(nowList[s].Obj["s_idx"].Str);
            if (nim == setJryIdx)
            {
                int jLv = int.Parse(nowList[s].Obj["s_level"].Str);

                if (jLv == setJryLv)
                {
                    jChk = true;
                    break;
                }
            }
        }
        if (jChk)
        {
            //기존에 가지고 있었던 보석일 경우
        }
        else
        {
            //처음 가지는 것이므로 +1
            jCount++;
        }

        if (jCount <= inventurt_max)
        {
            //뽑아도 된다.
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks capacity for a socket swap. The (inIdx, inLv) jewel leaves the inventory for the
    /// sword, and the (outIdx, outLv) jewel comes back from the slot, both with one-based levels. A
    /// stack holding exactly one incoming jewel disappears, which frees a slot. A returning jewel
    /// with no existing stack needs a new slot. For example, with a cap of 21 and 21 stacks, an
    /// incoming stack of one drops the total to 20, and a new outgoing stack brings it back to 21,
    /// so the check passes.
    /// </summary>
    public static bool SwordJewelryChangeInventory(int inIdx, int inLv, int outIdx, int outLv)
    {
        int inventurt_max = NetworkManager.Instance.jry_invenLv * 7;
        bool jChk = false;
        int jCount = 0;
        JSONArray nowList = NewJewelryDataBase.JewelryInitList();
        jCount = nowList.Length;

        //들어가는 보석
        for (int s = 0; s < nowList.Length; s++)
        {
            int nim = int.Parse(nowList[s].Obj["s_idx"].Str);
            if (nim == inIdx)
            {
                int lv = int.Parse(nowList[s].Obj["s_level"].Str);

                if (lv == inLv)
                {
                    int count = int.Parse(nowList[s].Obj["s_count"].Str);
                    if (count == 1)
                    {
                        //기존에 갯수가 1개만 가지고 있었던 보석일 경우
                        jCount--;
                    }
                    break;
                }
            }
        }
        //나가는 보석
        bool rOut = false;
        for (int s = 0; s < nowList.Length; s++)
        {
            int onim = int.Parse(nowList[s].Obj["s_idx"].Str);
            if (onim == outIdx)
            {
                int olv = int.Parse(nowList[s].Obj["s_level"].Str);
                if (olv == outLv)
                {
                    int count = int.Parse(nowList[s].Obj["s_count"].Str);
                    // Entries from JewelryInitList always have a positive count, so finding the
                    // stack alone sets rOut.
                    if (count > 0)
                    {
                        rOut = true;
                    }
                    break;
                }
            }
        }
        if (rOut)
        {
            //이미 갯수가 있던 보석일 경우
        }
        else
        {
            //처음 가지는 것이므로 +1
            jCount++;
        }

        if (jCount <= inventurt_max)
        {
            //뽑아도 된다.
            return true;
        }
        return false;
    }

    /// <summary>
    /// 데일리 던전 신규 획득 보석.
    /// </summary>
    public static void DayDungeonGetJewelryAdd(int setJryIdx, int setJryLv, int setJryCnt)
    {
        // The jewel is added only when the capacity check passes; otherwise nothing happens. Both
        // calls receive the same zero-based level.
        bool InSozWrs = NewJewelryDataBase.InJewelryInventoryCount(setJryIdx, setJryLv, setJryCnt);
        if (!InSozWrs)
        {
            //가방이 꽉 찼습니다. 00 보석은 획득이 제한 됩니다.
        }
        else
        {
            NewJewelryDataBase.JewelryAdd(setJryIdx, setJryLv, setJryCnt);
        }
    }

    #region 보석상자 열기.
    /// <summary>
    /// 보석상자 열기.
    /// </summary>
    public static void KipJewelryBoxOpen(int fCnt)
    {
        // Rolls fCnt random jewels and checks each one against the inventory. Only if every roll
        // fits does it add them all and show the box result. Each check sees the inventory as it
        // was before any of this box's jewels were added.
        Dictionary<int, int[]> tempJewelryInfo = new Dictionary<int, int[]>();
        bool bad = false;
        for (int a = 0; a < fCnt; a++)
        {
            // Unity's integer Random.Range excludes its maximum, so the kind is 0 to 4 and the
            // one-based level is 3 to 5.
            int setJryIdx = UnityEngine.Random.Range(0, 5);
            int setJryLv = UnityEngine.Random.Range(3, 6);
            int[] data = new int[3] { setJryIdx, setJryLv, 1 };
            // The level is reduced by one because InJewelryInventoryCount increments its argument.
            bool InSozWrs = NewJewelryDataBase.InJewelryInventoryCount(setJryIdx, setJryLv - 1, 1);
            if (!InSozWrs)
            {
                // The first roll that does not fit shows the notice and abandons the whole box, so
                // nothing is added.
                GameManager.gm.NotiTextPopUp(70, null, ButtonTag.PopUpCloseNoAction, false);
                bad = true;
                break;
            }
            // Keys run from 0 to fCnt - 1, which lets the second loop index the dictionary by
            // position.
            tempJewelryInfo.Add(a, data);
        }

        if (!bad)
        {
            for (int a = 0; a < tempJewelryInfo.Count; a++)
            {
                int comJIdx = tempJewelryInfo[a][0];
                // The stored one-based level is converted to the zero-based form JewelryAdd
                // expects. The dictionary itself keeps one-based levels for the display call.
                int comJLv = tempJewelryInfo[a][1] - 1;
                int comCnt = tempJewelryInfo[a][2];

                NewJewelryDataBase.JewelryAdd(comJIdx, comJLv, comCnt);
            }

            GameManager.gm.JewelryBoxOpen(tempJewelryInfo);
        }
    }
    #endregion

    /// <summary>
    /// Each element is {kind, one-based level, count}. Mail jewels are added without any capacity
    /// check.
    /// </summary>
    public static void MailGetSendJewelry(List<int[]> tempMailJry)
    {
        for (int a = 0; a < tempMailJry.Count; a++)
        {
            int comJIdx = tempMailJry[a][0];
            int comJLv = tempMailJry[a][1] - 1;
            int comCnt = tempMailJry[a][2];

            NewJewelryDataBase.JewelryAdd(comJIdx, comJLv, comCnt);
        }
    }

    #region 보석 장착 관리 스크립트
    /// <summary>
    /// 무기 보석 관리 함수.
    /// </summary>
    public static JSONObject NowSwordSlotInfo(int s_lv)
    {
        // Returns the first sword row whose "ss_level" equals s_lv, or null when there is none.
        for (int s = 0; s < nJewelryData_Sword.Length; s++)
        {
            int ss_level = int.Parse(nJewelryData_Sword[s].Obj["ss_level"].Str);
            if (ss_level == s_lv)
            {
                return nJewelryData_Sword[s].Obj;
            }
        }
        return null;
    }
    /// <summary>
    /// 슬롯 몇개가 열렸는지 확인하는 스크립트
    /// </summary>
    public static int SwordSlotOpenNumber(int sword_lv)
    {
        // Returns the first slot number, from 1 to 5, that has no hole (ss_slot -1), or -1 when
        // all five are drilled or the sword is missing. For example, slots [0, 3, -1, -1, -1] give
        // 3. A result of 1 means the sword has no holes at all.
        int SlotNum = -1;

        for (int s = 0; s < nJewelryData_Sword.Length; s++)
        {
            int ss_level = int.Parse(nJewelryData_Sword[s].Obj["ss_level"].Str);
            if (ss_level == sword_lv)
            {
                for (int a = 1; a <= 5; a++)
                {
                    GameManager.StringBuilderRemove();
                    string tl = GameManager.sb.Append("ss_slot").Append(a).ToString();
                    int jresult = int.Parse(nJewelryData_Sword[s].Obj[tl].Str);
                    if (jresult == -1)
                    {
                        SlotNum = a;
                        break;
                    }
                }
                break;
            }
        }
        return SlotNum;
    }
    /// <summary>
    /// 보석 박을 수 있는 공간 파악 함수
    /// </summary>
    public static int SwordJewelryEmpty(int sword_lv)
    {
        // Returns the first drilled slot (ss_slot ≥ 0) whose level is 0, which is an empty socket,
        // or -1 when there is none. For example, if slot 1 holds a level-4 jewel and slot 2 was
        // just drilled, the result is 2.
        int SlotNum = -1;
        for (int s = 0; s < nJewelryData_Sword.Length; s++)
        {
            int ss_level = int.Parse(nJewelryData_Sword[s].Obj["ss_level"].Str);
            if (ss_level == sword_lv)
            {
                for (int a = 1; a <= 5; a++)
                {
                    GameManager.StringBuilderRemove();
                    string tl = GameManager.sb.Append("ss_slot").Append(a).ToString();
                    int jresult = int.Parse(nJewelryData_Sword[s].Obj[tl].Str);
                    if (jresult >= 0)
                    {
                        GameManager.StringBuilderRemove();
                        string tl2 = GameManager.sb.Append("ss_level").Append(a).ToString();
                        int jresult2 = int.Parse(nJewelryData_Sword[s].Obj[tl2].Str);
                        if (jresult2 == 0)
                        {
                            SlotNum = a;
                            break;
                        }
                    }
                }
                break;
            }
        }
        return SlotNum;
    }


    //보석 구멍 뚫기
    /// <summary>
    /// 보석 구멍 뚫기.
    /// </summary>
    public static void SwordHoleAdd(int type, int dia_ConsmCnt = 0)
    {
        // Drills the first undrilled slot of the selected sword, and only that one per call. Type
        // 0 uses day-dungeon items and potions, and type 1 uses dia_ConsmCnt diamonds. Writing "0"
        // to the slot marks a drilled, empty socket because its ss_level stays 0. When every slot
        // is already drilled, nothing happens.
        int sword_lv = GameManager.Jry_Sword_Init.SelectSwordNumber;
        for (int s = 0; s < nJewelryData_Sword.Length; s++)
        {
            JSONObject d = nJewelryData_Sword[s].Obj;
            int ss_level = int.Parse(d["ss_level"].Str);
            if (ss_level == sword_lv)
            {
                for (int a = 1; a <= 5; a++)
                {
                    GameManager.StringBuilderRemove();
                    string tstr = GameManager.sb.Append("ss_slot").Append(a).ToString();
                    int strNm = int.Parse(d[tstr].Str);
                    if (strNm == -1)
                    {
                        //재료 소비 : type == 0
                        // 다이아 소비 : type == 1
                        if (type == 0)
                        {
                            //아이템 소비 하기.
                            List<int> tItem_slotLv = GameDatabase.GetInstance().DayItemNumber(sword_lv - 1, a - 1);

                            // DayItemNumber and DayItemCount are parallel lists of item ids and
                            // required counts for this sword and slot, both using zero-based
                            // indexes.
                            List<long> tItem_slotCnt = GameDatabase.GetInstance().DayItemCount(sword_lv - 1, a - 1);

                            for (int d1 = 0; d1 < tItem_slotLv.Count; d1++)
                            {
                                int gems = tItem_slotLv[d1];
                                int item_max = GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array.Length;
                                for (int d2 = 0; d2 < item_max; d2++)
                                {
                                    // Finds the owned item with this id. When the player owns
                                    // none, nothing is subtracted and nothing is sent for that
                                    // item.
                                    int i_idx = (int)GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[d2].Obj["i_idx"].Number;
                                    if (i_idx == gems)
                                    {
                                        long s_i_cnt = long.Parse(GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[d2].Obj["i_cnt"].Str);
                                        long c_i_cnt = tItem_slotCnt[d1];
                                        // Computes the remainder as owned minus required, floored
                                        // at 0. For example, owning 8 and needing 5 stores "3" and
                                        // sends an update. Owning 3 and needing 5 stores "0" and
                                        // sends a delete.
                                        long p_i_cnt = s_i_cnt - c_i_cnt;

                                        if (p_i_cnt < 0)
                                        {
                                            p_i_cnt = 0;
                                            GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[d2].Obj["i_cnt"] = "0";

                                        }
                                        else
                                        {
                                            GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[d2].Obj["i_cnt"] = p_i_cnt.ToString();
                                        }

                                        //보석 가루 삭제!
                                        if (p_i_cnt <= 0)
                                        {
                                            NetworkManager.Instance.DayItemDeleteSender(i_idx);
                                        }
                                        else if (p_i_cnt > 0)
                                        {
                                            //보석 가루 수정
                                            NetworkManager.Instance.DayItemUpdateSender(i_idx, p_i_cnt.ToString());
                                        }
                                        break;
                                    }
                                }
                            }
                            //포션 소비하기
                            GameManager.StringBuilderRemove();
                            // The potion cost table is chosen by sword number, and its entry by
                            // zero-based slot index.
                            string ritem_slotCnt = GameManager.sb.Append("holeadd_pCnt_slot").Append(sword_lv).ToString();
                            int pCount = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(ritem_slotCnt)[a - 1]);
                            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(pCount, 0, 0, 0);
                        }
                        else if (type == 1)
                        {
                            int dia_conCount = dia_ConsmCnt;
                            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, dia_conCount, 0);
                        }
                        // Marks the hole as drilled. The sword update is sent before the hole-add
                        // panel is told which zero-based slot opened.
                        d[tstr] = "0";
                        nJewelryData_Sword[s] = d;
                        NetworkManager.Instance.NewJewelrySwordUpdateSender(sword_lv);
                        GameManager.Sword_HoleAdd.HoleAddCompleate(sword_lv, a - 1);

                        break;
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// 보석 장착 하기 함수
    /// </summary>
    public static void SwordJewelryAdd(int type)
    {
        // Socketing reads the sword from the sword panel and the jewel (kind and one-based level)
        // from the jewel list panel.
        int sword_lv = GameManager.Jry_Sword_Init.SelectSwordNumber;
        int jryIdx = GameManager.jryInit.SelectIdx;
        int jryLv = GameManager.jryInit.SelectLv;
        SwordJewelryUpdate(jryIdx, jryLv, sword_lv, type);
    }
    /// <summary>
    ///  무기 장착되어 있는 장식 중이 보석 중복되는 장식이 있는지 체크
    /// </summary>
    static bool SwordJewelryOverlap(int jIdx, int srdLv)
    {
        // Returns true when any drilled slot of the sword already holds this jewel kind at a level
        // above 0, whatever that level is. The level check keeps a freshly drilled slot, whose
        // ss_slot is "0", from matching kind 0.
        for (int a = 0; a < nJewelryData_Sword.Length; a++)
        {
            int ss_level = int.Parse(nJewelryData_Sword[a].Obj["ss_level"].Str);
            if (ss_level == srdLv)
            {
                for (int b = 1; b <= 5; b++)
                {
                    GameManager.StringBuilderRemove();
                    string tstr = GameManager.sb.Append("ss_slot").Append(b).ToString();
                    int strNm = int.Parse(nJewelryData_Sword[a].Obj[tstr].Str);

                    if (strNm != -1)
                    {
                        GameManager.StringBuilderRemove();
                        string tstr1 = GameManager.sb.Append("ss_level").Append(b).ToString();

                        int strNm1 = int.Parse(nJewelryData_Sword[a].Obj[tstr1].Str);

                        //입력된 보석번호와  칸안에 들어있는 보석번호가 일치
                        if (strNm == jIdx)
                        {
                            if (strNm1 > 0)
                            {
                                return true;
                            }
                        }
                    }
                }
                break;
            }
        }
        return false;
    }
    /// <summary>
    /// 무기에 보석 박기 함수
    /// </summary>
    public static void SwordAddJewelry(int jIdx, int jLv, int srdLv, int aSlot)
    {
        // Writes the kind and level into slot aSlot and sends the sword update. It then takes one
        // jewel of that kind out of the inventory, using jLv as the one-based s_level key.
        for (int a = 0; a < nJewelryData_Sword.Length; a++)
        {
            int ss_level = int.Parse(nJewelryData_Sword[a].Obj["ss_level"].Str);
            if (ss_level == srdLv)
            {
                GameManager.StringBuilderRemove();
                string tstr = GameManager.sb.Append("ss_slot").Append(aSlot).ToString();
                GameManager.StringBuilderRemove();
                string tstr1 = GameManager.sb.Append("ss_level").Append(aSlot).ToString();
                nJewelryData_Sword[a].Obj[tstr] = jIdx.ToString();
                nJewelryData_Sword[a].Obj[tstr1] = jLv.ToString();
                NetworkManager.Instance.NewJewelrySwordUpdateSender(srdLv);
                //보석 제거
				Bbae_AddJewelrySender(jIdx, jLv);
                break;
            }
        }
    }

    #region 스워드 보석 탈착 
    /// <summary>
    ///  검에 보석을 장착시키기 및 탈,착을 결정하는 함수
    /// </summary>
    /// <param name="JryIdx">장착할 보석 Idx</param>
    /// <param name="JryLv">장착할 보석 Lv</param>
    /// <param name="SrdLv">장착시킬 검 Lv</param>
    static void SwordJewelryUpdate(int JryIdx, int JryLv, int SrdLv, int type)
    {
        int unlock = GameDatabase.GetInstance().SsSwordLvAtlasLv(SrdLv);
        JSONObject jObj = NowSwordSlotInfo(SrdLv);
        if (jObj != null)
        {

            // The checks run in a fixed order: no holes at all, then the same kind already
            // socketed, then a free socket, and otherwise every socket is full. Only a free socket
            // changes data.
            bool rBool = false;
            int resultNumber = SwordJewelryEmpty(SrdLv);
            int openslot = SwordSlotOpenNumber(SrdLv);
            bool ovBool = SwordJewelryOverlap(JryIdx, SrdLv);

            // When slot 1 is undrilled and no empty socket exists, the sword has no holes, so the
            // hole-add popup opens.
            if (resultNumber == -1 && openslot == 1)
            {
                //탭 구멍 부족일 경우
                GameManager.gm.JewelryTapMng(1, 1);
                GameManager.gm.POPUP_OPEN(GameManager.Sword_HoleAdd.gameObject);

            }
            else if (ovBool)
            {
                //이미 검 내에 착용한 보석일 경우
                GameManager.gm.JewelryTapMng(1, 1);
                GameManager.gm.POPUP_OPEN(GameManager.Jry_Sword_Vacate.gameObject);
            }
            else if (resultNumber != -1)
            {
                SwordAddJewelry(JryIdx, JryLv, SrdLv, resultNumber);
                rBool = true;
            }
            else
            {
                //모든 슬롯이 만석일 경우
                GameManager.gm.JewelryTapMng(1, 1);
                GameManager.gm.POPUP_OPEN(GameManager.Jry_Sword_Vacate.gameObject);
            }
            if (rBool)
            {
                // The UI is refreshed only after a jewel was actually socketed.
                JewelryActionRefresh();
            }
        }
    }
    #endregion
    #region 보석 장착 및 탈착 관련 UI 새로고침
    /// <summary>
    /// 보석 장착 및 탈착 관련 UI 새로고침
    /// </summary>
    public static void JewelryActionRefresh()
    {
        // Reloads the jewel list, the sword panels, the main icon and the vacate popup from the
        // static arrays. Call it after any change to them.
        GameManager.jryInit.JewelryListRefresh();
        GameManager.Jry_Sword_Init.SwordJry_init.Refresh();
		GameManager.Jry_Sword_Init.JewelrySelectSwordBottomInfo(GameManager.Jry_Sword_Init.SelectSwordNumber, 0);
        GameManager.gm.SwordJewelryMainIcon();
        GameManager.Jry_Sword_Vacate.SetData();
        GameManager.Jry_Sword_Init.SwordJewelryListRefresh();
    }
    #endregion
    #region 빼려는 보석과 기존 장착되어있는 보석 베열과 비교 후 중복여부 확인.
    /// <summary>
    /// Looks for a conflict when bbae_st_idx's jewel is replaced with (in_jIdx, in_jLv). For the
    /// slot being replaced, only an identical kind and level counts. For the other slots, a
    /// matching ss_slot counts whatever the level.
    /// </summary>
    static bool SwordSlotOverlap(JSONObject obj, int in_jIdx, int in_jLv, int bbae_st_idx)
    {
        for (int a = 1; a <= 5; a++)
        {
            GameManager.StringBuilderRemove();
            string tstr = GameManager.sb.Append("ss_slot").Append(a).ToString();
            int jresult = int.Parse(obj[tstr].Str);

            if (a == bbae_st_idx)
            {
                GameManager.StringBuilderRemove();
                string tstr1 = GameManager.sb.Append("ss_level").Append(a).ToString();
                int jresult1 = int.Parse(obj[tstr1].Str);

                if (jresult1 == in_jLv && jresult == in_jIdx)
                {
                    return true;
                }
            }
            else
            {
                if (jresult == in_jIdx)
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion
    #region 스워드 슬롯에서 보석 빼기.
    /// <summary>
    /// 스워드 슬롯에서 보석 빼기
    /// </summary>
    public static void SwordJewelryVacate()
    {
        // VacateSlotNumber is zero-based, so 1 is added to match the "ss_slot{n}" keys. This
        // method only validates and asks for confirmation. The checks run in order: same jewel,
        // duplicate kind, inventory room, then potions and stones. It ends with a confirmation
        // notice tagged JewelrySlotChange.
        int lspot = GameManager.Jry_Sword_Init.VacateSlotNumber + 1;
        int sNum = GameManager.Jry_Sword_Init.SelectSwordNumber;
        JSONObject nowObj = NowSwordSlotInfo(sNum);

        int in_jIdx = GameManager.jryInit.SelectIdx;
        int in_jLv = GameManager.jryInit.SelectLv;
        GameManager.StringBuilderRemove();
        string tstr = GameManager.sb.Append("ss_slot").Append(lspot).ToString();
        GameManager.StringBuilderRemove();
        string tstr1 = GameManager.sb.Append("ss_level").Append(lspot).ToString();
        int jresult = int.Parse(nowObj[tstr].Str);
        int jresult1 = int.Parse(nowObj[tstr1].Str);

        // Replacing a socketed jewel with an identical one is refused immediately.
        if (in_jIdx == jresult && in_jLv == jresult1)
        {
            GameManager.gm.NotiTextPopUp(97, null, ButtonTag.PopUpCloseNoAction, false);
            return;
        }

        bool overlap = SwordSlotOverlap(nowObj, in_jIdx, in_jLv, lspot);
        if (overlap)
        {
            GameManager.StringBuilderRemove();
            // The notice text is the kind's colour code, the kind name and NGUI's "[-]" colour
            // terminator.
            string color = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.JewelryColor(in_jIdx)).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jry_idx_name")[in_jIdx]).Append("[-]").ToString();
            string[] sempo = { color };
            GameManager.gm.NotiTextPopUp(132, sempo, ButtonTag.PopUpCloseNoAction, false);
            return;
        }
        // The argument order matches SwordJewelryChangeInventory: the selected jewel goes in, and
        // the socketed one comes out.
        bool tbool = SwordJewelryChangeInventory(in_jIdx, in_jLv, jresult, jresult1);
        if (!tbool) {

            string color = GameDatabase.GetInstance().gInfoValue.JewelryLvName(jresult, jresult1 - 1);
            string[] sempo = { color };
            GameManager.gm.NotiTextPopUp(96, sempo, ButtonTag.JewelryListTapMove, false);
            return;
        }
        //보석 탈착시 필요한 재료
        int[] mCount = GameDatabase.GetInstance().gInfoValue.SlotJryChange(sNum, lspot);
        // Potions and stones are read from "userData0" indexes 3 and 4. mCount[0] is the potion
        // cost and mCount[1] the stone cost.
        int pCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
        int sCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
        if (mCount[0] > pCount || mCount[1] > sCount)
        {
            // When both run short, only the potion shortage is reported.
            if (mCount[0] > pCount)
            {
                //포션 부족
                GameManager.gm.NotiTextPopUp(103, null, ButtonTag.PotionBuyTapMove, false);
            }
            else if (mCount[1] > sCount)
            {
                //스톤 부족
                GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove, false);
            }
        }
        else
        {
            //보석 탈착시 교환되는 보석 정보
            GameManager.StringBuilderRemove();
            string sdx = GameManager.sb.Append("jewelry_").Append(jresult).ToString();
            // Name tables are keyed "jewelry_{kind}" and indexed by level - 1.
            string sName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sdx)[jresult1 - 1];

            GameManager.StringBuilderRemove();
            string sldx = GameManager.sb.Append("jewelry_").Append(in_jIdx).ToString();
            string sLname = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sldx)[in_jLv - 1];

            string[] sempo = { (lspot + 1).ToString(), sName, sLname };
            GameManager.gm.NotiTextPopUp(76, sempo, ButtonTag.JewelrySlotChange, true);
        }
    }
    /// <summary>
    /// 스워드 슬롯에서 보석 뺄 때, 포션, 스톤 체크하고 그 스톤,포션에 대한 결과 처리하기
    /// </summary>
    public static void SwordJewelryVacateStart()
    {
        // Performs the confirmed swap. It rechecks materials with PotionAll and StonAll, then
        // writes the new jewel into the slot, moves jewels between inventory and sword, and
        // charges last.
        int lspot = GameManager.Jry_Sword_Init.VacateSlotNumber + 1;
        int sNum = GameManager.Jry_Sword_Init.SelectSwordNumber;
        //재료 확인하기.
        int[] mCount = GameDatabase.GetInstance().gInfoValue.SlotJryChange(sNum, lspot);
        int pCount = GameDatabase.GetInstance().gInfoValue.PotionAll();
        int sCount = GameDatabase.GetInstance().gInfoValue.StonAll();
        if (pCount >= mCount[0] && sCount >= mCount[1])
        {
            //두개 모두 충족 할 경우.
            JSONObject nowObj = NowSwordSlotInfo(sNum);

            int in_jIdx = GameManager.jryInit.SelectIdx;
            int in_jLv = GameManager.jryInit.SelectLv;

            GameManager.StringBuilderRemove();
            string tstr = GameManager.sb.Append("ss_slot").Append(lspot).ToString();
            GameManager.StringBuilderRemove();
            string tstr1 = GameManager.sb.Append("ss_level").Append(lspot).ToString();
            int jresult = int.Parse(nowObj[tstr].Str);
            // The outgoing level is made zero-based for JewelryAdd and for the result text.
            int jresult1 = int.Parse(nowObj[tstr1].Str) - 1;


            nowObj[tstr] = in_jIdx.ToString();
            nowObj[tstr1] = in_jLv.ToString();

            int lspot_level = int.Parse(nowObj["ss_level"].Str);
            // Copies the changed slot into the nJewelryData_Sword row with the same ss_level.
            // After that: the selected jewel is removed with its one-based level; the old jewel is
            // returned with its zero-based level; the sword is sent; the UI is refreshed; the
            // result opens; the button is disabled; potions and stones are consumed.
            for (int a = 0; a < nJewelryData_Sword.Length; a++)
            {
                int ss_level = int.Parse(nJewelryData_Sword[a].Obj["ss_level"].Str);
                if (ss_level == lspot_level)
                {
                    nJewelryData_Sword[a].Obj[tstr] = nowObj[tstr];
                    nJewelryData_Sword[a].Obj[tstr1] = nowObj[tstr1];
                    break;
                }
            }

            //장착
            Bbae_AddJewelrySender(in_jIdx, in_jLv);
            //탈착
            JewelryAdd(jresult, jresult1, 1);

            //서버 업데이트
            NetworkManager.Instance.NewJewelrySwordUpdateSender(sNum);
            //리프레시
            JewelryActionRefresh();
            //결과창 열기
            GameManager.Jry_Sword_Vacate.CompleateText(jresult, jresult1, lspot, in_jIdx, in_jLv - 1);
            //버튼 비활성화
            GameManager.Jry_Sword_Vacate.jBm.jb_tag = JewelryButtonTag.None;
            //재료 소모 처리 하기!
            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(mCount[0], mCount[1], 0, 0);

        }
        else
        {
            // When both run short, only the potion shortage is reported.
            if (mCount[0] > pCount)
            {
                //포션 부족
                GameManager.gm.NotiTextPopUp(182, null, ButtonTag.PotionBuyTapMove, false);
            }
            else if (mCount[1] > sCount)
            {
                //스톤 부족
                GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove, false);
            }
        }

    }
    #endregion
    #endregion

    /// <summary>
    /// Prepares the combination popup for the jewel the combination panel has selected, whose
    /// SelectLv is one-based. It checks inventory room for the result, lays out the price for the
    /// type, and either opens the popup through CombinText or shows a shortage notice.
    /// </summary>
    public static void JewelryCombinNotic(int JryCombType)
    {
        int jIdx = GameManager.jryCombInit.SelectIdx;
        int jLevel = GameManager.jryCombInit.SelectLv;
        GameManager.StringBuilderRemove();
        string sldx = GameManager.sb.Append("jewelry_").Append(jIdx).ToString();
        // Index jLevel, read zero-based, names the next level, which is the combination's product.
        string sLname = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sldx)[jLevel];

        // Passing the one-based level to a method that increments it checks the product's stack.
        // For example, SelectLv 3 checks the level-4 stack.
        bool inBool = NewJewelryDataBase.InJewelryInventoryCount(jIdx, jLevel, 1);
        if (!inBool)
        {
            string[] mTxt = { sLname };
            GameManager.gm.NotiTextPopUp(95, mTxt, ButtonTag.JewelryListTapMove, false);
            return;
        }

        if (popup_jewelry_combination_notic == null)
        {
            CreateJewelryCombinObj();
        }

        GameManager.StringBuilderRemove();
        // The jewel sprite name is "jewelry_{kind}_{level-1}".
        price3_icon.spriteName = GameManager.sb.Append("jewelry_").Append(jIdx).Append("_").Append(jLevel - 1).ToString();
        price3_icon.MakePixelPerfect();
        GameManager.StringBuilderRemove();
        string sdx = GameManager.sb.Append("jewelry_").Append(GameManager.jryCombInit.SelectIdx).ToString();
        string sName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sdx)[jLevel - 1];

        bool trueOrFalse = true;
        int FalseCheck = 0;

        combin_ok.etcNumber = JryCombType;
        // The number owned at the selected level is handed to the popup through CombinText.
        int maxCount = GetCount(jIdx, jLevel);

        if (JryCombType == 1)
        {
            // Two price rows (potion and stone) are shown, with the root moved up compared with
            // the single diamond row.
            price_root.localPosition = new Vector2(-55, -5);
            NGUITools.SetActive(price1_gObj, true);
            NGUITools.SetActive(price2_gObj, true);

            price1_gObj.transform.localPosition = new Vector2(0, 45);

            price1_icon.spriteName = "Quest_2";
            price1_icon.MakePixelPerfect();
            price2_icon.spriteName = "Quest_3";
            price2_icon.MakePixelPerfect();
            price_type_str.text = GameDatabase.EtcStringLoad("etc_string", 522);


            //포션 보유 숫자
            int pCoun = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
            //스톤 보유 숫자
            int sCoun = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
            //조합에 필요한 포션 숫자
            int ritem_slotCnt1 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jP_combiPriceStr")[jLevel - 1]);
            //조합에 필요한 스톤 숫자
            int sitem_slotCnt2 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jS_combiPriceStr")[jLevel - 1]);

            // Affordability is checked against the price of one combination, which matches
            // CombinText resetting CombiCount to 1.
            if (ritem_slotCnt1 <= pCoun && sitem_slotCnt2 <= sCoun)
            {
                GameManager.notic_ok_button.etcNumber = JryCombType;
                int maxRandomValue = (10);
                string[] sendS = { sName, maxRandomValue.ToString() };
                CombinText(ritem_slotCnt1, sitem_slotCnt2, 0, JryCombType, jIdx, jLevel, maxCount);
            }
            else
            {
                // FalseCheck records the potion shortage first, and the stone shortage only when
                // potions are sufficient.
                if (ritem_slotCnt1 > pCoun)
                {
                    FalseCheck = 0;
                }
                else if (sitem_slotCnt2 > sCoun)
                {
                    FalseCheck = 1;
                }
                trueOrFalse = false;
            }
        }
        else if (JryCombType == 2)
        {
            price_root.localPosition = new Vector2(-55, 15);
            NGUITools.SetActive(price1_gObj, true);
            NGUITools.SetActive(price2_gObj, false);

            price1_gObj.transform.localPosition = Vector2.zero;

            price1_icon.spriteName = "diamond";
            price1_icon.MakePixelPerfect();
            price_type_str.text = GameDatabase.EtcStringLoad("etc_string", 523);

            //다이아 보유량 
            int diaCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
            //조합에 필요한 다이야 
            int dCount = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jDia_combiPriceStr")[jLevel - 1]);

            if (diaCount >= dCount)
            {
                GameManager.notic_ok_button.etcNumber = JryCombType;
                int maxRandomValue = (10);
                string[] sendS = { sName, maxRandomValue.ToString() };
                CombinText(0, 0, dCount, JryCombType, jIdx, jLevel, maxCount);
            }
            else
            {
                trueOrFalse = false;
            }
        }

        // On a shortage the popup is not opened. The notice offers a buy action that matches the
        // missing resource.
        if (!trueOrFalse)
        {
            int t = 73;

            if (JryCombType == 1)
            {
                if (FalseCheck == 0)
                {
                    GameManager.gm.NotiTextPopUp(103, null, ButtonTag.PotionBuyTapMove, true);
                }
                else if (FalseCheck == 1)
                {
                    GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove, true);
                }
            }
            else if (JryCombType == 2)
            {
                GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, true);
            }
            return;
        }
    }

	/// <summary>
	/// Resets the repeat count to 1 and copies costs, type, kind, level and owned count into the
	/// popup component before opening it. CombinData runs last, so it sees all of these values.
	/// </summary>
	static void CombinText(int pCnt, int sCnt, int dCnt, int JryCombType, int c_jIdx, int c_jLevel, int c_jAllCount)
    {
        GameManager.jryCombInit.CombiCount = 1;
        jCombination.p_counsum = pCnt;
        jCombination.s_counsum = sCnt;
        jCombination.d_counsum = dCnt;
        jCombination.mJryCombType = JryCombType;
        jCombination.mCombin_jIdx = c_jIdx;
        jCombination.mCombin_jLevel = c_jLevel;
        jCombination.mCombin_jCount = c_jAllCount;
        GameManager.gm.POPUP_OPEN(popup_jewelry_combination_notic);

        jCombination.CombinData();
    }
    #region 보석 조합시 새로 생성될 팝업 생성.
    /// <summary>
    /// Instantiates the popup prefab under the sword UI popup parent and keeps its
    /// JewelryCombination component. It then scans descendants for widgets by exact name, and when
    /// names repeat, the last match wins. The default GetComponentsInChildren overload skips
    /// inactive objects, so a widget that is inactive or misnamed leaves its field null.
    /// </summary>
    static void CreateJewelryCombinObj()
    {
        popup_jewelry_combination_notic = (GameObject)GameObject.Instantiate(GameDatabase.LoadResourcesPrefab("popup_jewelry_combination_notic"));
        popup_jewelry_combination_notic.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
        GameManager.PrefabCreatePRSDefalt(popup_jewelry_combination_notic);
        jCombination = popup_jewelry_combination_notic.GetComponent<JewelryCombination>();
        Transform[] child = popup_jewelry_combination_notic.transform.GetComponentsInChildren<Transform>();
        for (int a = 0; a < child.Length; a++)
        {
            if (child[a].name == "Button-ok")
            {
                combin_ok = child[a].GetComponent<ButtonMng>();
            }
            if (child[a].name == "price_root")
            {
                price_root = child[a].transform;
            }
            if (child[a].name == "pric_1")
            {
                price1_gObj = child[a].gameObject;
            }
            if (child[a].name == "pric_2")
            {
                price2_gObj = child[a].gameObject;
            }
            if (child[a].name == "Sprite_pORd_icon")
            {
                price1_icon = child[a].GetComponent<UISprite>();
            }
            if (child[a].name == "Sprite_s_icon")
            {
                price2_icon = child[a].GetComponent<UISprite>();
            }
            if (child[a].name == "Sprite_j_icon")
            {
                price3_icon = child[a].GetComponent<UISprite>();
            }
            if (child[a].name == "Label_price_type_str")
            {
                price_type_str = child[a].GetComponent<UILabel>();
            }
        }
    }
    #endregion
}
