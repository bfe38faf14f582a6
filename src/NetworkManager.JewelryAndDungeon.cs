/*
 * Loads jewelry, sword-slot, purchasable-jewelry and daily-dungeon data from the server, and
 * pushes local item, illustration and consumable counts back to it. Each request is a JSON object
 * with CMDG and CMD fields, sent through NetworkBase and answered by a paired Recv callback. Work
 * therefore chains from callback to callback: the jewelry list leads to merging earlier jewelry
 * into NewJewelryDataBase, then to the sword state, then to costumes. The counters new_j_Insert,
 * new_jrySwordInsert and InsertCount track outstanding replies; reaching zero starts the next step
 * or closes loading. The shared GameDatabase.sb builder is cleared before each key it builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 모든 네트워크 통신과 유저의 데이터를 관리하는 핵심적인 부분. 
/// </summary>
public partial class NetworkManager : MonoBehaviour
{
    public enum SaveState
    {
        None,
        AllSataSave
    }

    /// <summary>
    /// Merges the fetched jewelry list into NewJewelryDataBase before the sword state is requested.
    /// Each entry is matched to the nJewelryData row with the same s_idx. An entry with si_wear 0
    /// adds one to that row's count under s_level{si_level+1}; for example, si_level 2 raises
    /// s_level3 from "4" to "5". A worn entry is queued in temp_old_sword_jInfo for
    /// OldSwordSlotJewelryOn. Entries with no matching row are ignored.
    /// </summary>
    void OldJewelryListSender()
    {
        JSONArray jInfo = OldJewelryData;
        
        // OldJewelryData keeps its earlier value when the latest reply was empty, because
        // JewelryListRecv only assigns it for a non-empty list.
        if (jInfo.Length > 0)
        {
            JSONArray nJewelryDataBase = NewJewelryDataBase.nJewelryData;
            // 기존 데이터가 있음.

            // 기존 보석 리스트 1번째 장착 보석에 대한 잠금 해제.
            for (int i = 0; i < jInfo.Length; i++)
            {
                int sIdx = int.Parse(jInfo[i].Obj["s_idx"].Str);
                for(int j = 0; j < nJewelryDataBase.Length; j++)
                {
                    int nsIdx = int.Parse(nJewelryDataBase[j].Obj["s_idx"].Str);
                    if(sIdx == nsIdx)
                    {
                        int siWear = int.Parse(jInfo[i].Obj["si_wear"].Str);
                        if(siWear == 0) // 검을 끼지 않은 보석
                        {
                            int siLevel = int.Parse(jInfo[i].Obj["si_level"].Str) + 1;
                            
                            
                            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                            string key = GameDatabase.sb.Append("s_level").Append(siLevel).ToString();
                            int level = int.Parse(NewJewelryDataBase.nJewelryData[j].Obj[key].Str);
                            level++;
                            NewJewelryDataBase.nJewelryData[j].Obj[key] = level.ToString();
                        }
                        else
                        {
                            temp_old_sword_jInfo.Add(jInfo[i].Obj);
                        }
                        // Stops at the first matching row, so a later row with the same s_idx is
                        // never touched.
                        break;
                    }
                }
            }

            // One pending reply per row. It must be set before any update goes out, because
            // NewJewelryUpdateRecv decrements it in the Intro scene and requests the sword state
            // when it reaches zero.
            new_j_Insert = NewJewelryDataBase.nJewelryData.Length;
            for (int i = 0; i < NewJewelryDataBase.nJewelryData.Length; i++)
            {
                
                // Passes the row position i, which NewJewelryUpdateSender uses both to index
                // nJewelryData and as the s_idx value it sends.
                NewJewelryUpdateSender(i);
            }
        }
        else
        {
            // With no earlier jewelry there is nothing to upload, so the flow goes straight to the
            // sword state.
            NewJewelrySwordListSender();
        }
    }

    #region Jobby Jewelry
    /// <summary>
    /// NewJewelryDataBase.nJewelryData의 s_idx 유저의 데이터를 서버로 보냄.
    /// </summary>
    /// <param name="s_idx">nJewelryData의 s_idx 번호</param>
    public void NewJewelryUpdateSender(int s_idx)
    {
        // 전송 하고자 하는 s_idx
        NetworkBase jInfo = NetworkBase.create(NewJewelryUpdateRecv, this);
        // Builds an nsword/ItemUpdate request carrying the ten counts s_level1 through s_level10
        // of the row at that position, copied as strings; the row is expected to hold all ten
        // keys.
        string cmd = "ItemUpdate";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "nsword");
        jRead.Add("CMD", cmd);
        jRead.Add("s_idx", s_idx.ToString());
        for (int i = 1; i <= 10; i++) 
        {

            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            string key = GameDatabase.sb.Append("s_level").Append(i).ToString();
            jRead.Add(key, NewJewelryDataBase.nJewelryData[s_idx].Obj[key].Str);
        }
        jInfo.SendData(jRead);
    }

    /// <summary>
    /// Success and failure are handled alike. In the Intro scene each reply decrements
    /// new_j_Insert, and the reply that brings it to zero starts NewJewelrySwordListSender, so the
    /// sword step waits for every update. In other scenes the counter is left unchanged.
    /// </summary>
    private void NewJewelryUpdateRecv(JSONObject obj)
    {
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                new_j_Insert--;
                if (new_j_Insert == 0)
                {
                    NewJewelrySwordListSender();
                }
            }
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                new_j_Insert--;
                if (new_j_Insert == 0)
                {
                    NewJewelrySwordListSender();
                }
            }
        }

    }
    #endregion

    #region New Jewelry Sword
    /// <summary>
    /// 칼에 대한 정보를 가져옴.
    /// 최초 칼 정보가 없는 경우 검 데이터를 초기화 해서 다시 전송함.
    /// 기존 데이터가 없는 경우 기존 데이터 생성 후 검 데이터를 초기화 해서 민들어서 다시 전송함.
    /// 신규 대상 = 기존 보석리스트가 아예 없음.
    /// 치환 대상 = 기존 보석리스트가 있지만, 이번에 처음 접속.
    /// </summary>
    private void NewJewelrySwordListSender()
    {
        // Asks the nsword group for the user's sword state; the reply goes to
        // NewJewelrySwordListRecv.
        NetworkBase jInfo = NetworkBase.create(NewJewelrySwordListRecv, this);
        string cmd = "SwordState";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "nsword");
        jRead.Add("CMD", cmd);
        jInfo.SendData(jRead);


    }
    private void NewJewelrySwordListRecv(JSONObject obj)
    {
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // Appends 130 default entries, ss_level 1 to 130, to nJewelryData_Sword. Each has
            // ss_slot1..5 = "-1" and ss_level1..5 = "0". The -1 marks an untouched slot, since
            // later steps only upload swords with a slot of 0 or more.
            for (int i = 1; i <= 130; i++)
            {
                JSONObject tempJsonSwordState = new JSONObject();

                tempJsonSwordState.Add("ss_level", i.ToString());
                for (int j = 1; j <= 5; j++)
                {
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string ssSlotSt = GameDatabase.sb.Append("ss_slot").Append(j).ToString();
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string ssLevelSt = GameDatabase.sb.Append("ss_level").Append(j).ToString();

                    tempJsonSwordState.Add(ssSlotSt, "-1");
                    tempJsonSwordState.Add(ssLevelSt, "0");

                }
                
                NewJewelryDataBase.nJewelryData_Sword.Add(tempJsonSwordState);
            }
            
            JSONArray SwordState = obj["SwordState"].Array;
            // An empty state means the new table holds nothing yet, so the old sword table is read
            // to fill it. Otherwise the server rows replace the defaults and costumes follow.
            if (SwordState.Length == 0)
            {   // 보석 잠금 해제를 하고 난 후 1회 한정 기존 데이터 전송.
                OldJewelrySwordListSender();
            }
            else
            {
                // Each default entry is swapped for the server row with the same ss_level; for
                // example, a server row with ss_level 12 replaces the default entry of level 12.
                // Levels the server lacks keep their defaults.
                for (int i = 0; i < NewJewelryDataBase.nJewelryData_Sword.Length; i++)
                {
                    int ssLevel = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj["ss_level"].Str);
                    for (int j = 0; j < SwordState.Length; j++)
                    {
                        int sslvNewDbfIdx = int.Parse(SwordState[j].Obj["ss_level"].Str);
                        if (ssLevel == sslvNewDbfIdx)
                        {
                            NewJewelryDataBase.nJewelryData_Sword[i] = SwordState[j];
                            break;
                        }
                    }
                }
                // Costumes are requested only after the sword data is in place.
                CostumeListSender();
            }
        }
        else
        {
            // 에러
        }
    }
    #endregion
    #region Old Jewelry Sword
    /// <summary>
    /// 칼에 대한 정보를 가져옴.
    /// 최초 칼 정보가 없는 경우 검 데이터를 초기화 해서 다시 전송함.
    /// 기존 데이터가 없는 경우 기존 데이터 생성 후 검 데이터를 초기화 해서 민들어서 다시 전송함.
    /// </summary>
    private void OldJewelrySwordListSender()
    {
        // Same SwordState request as the new one, but to the sword group, returning the old
        // per-sword slot data.
        NetworkBase jInfo = NetworkBase.create(OldJewelrySwordListRecv, this);
        string cmd = "SwordState";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "sword");
        jRead.Add("CMD", cmd);
        jInfo.SendData(jRead);


    }
    private void OldJewelrySwordListRecv(JSONObject obj)
    {
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            JSONArray SwordState = obj["SwordState"].Array;
            // With old data present, worn jewels are placed first, then old slots of 0 are marked.
            // Every sword entry with at least one slot of 0 or more is then uploaded once.
            if (SwordState.Length > 0)
            {   // 보석 잠금 해제를 하고 난 후 1회 한정 기존 데이터 전송.
                OldSwordSlotJewelryOn(SwordState);
                
                // Runs after jewel placement and only touches slots whose old value is 0, so slots
                // that received a jewel through a matching si_idx are normally left alone.
                OldSwordSlotOn(SwordState);

                for (int i = 0; i < NewJewelryDataBase.nJewelryData_Sword.Length; i++)
                {
                    JSONObject tempJewelrySwordInfo = NewJewelryDataBase.nJewelryData_Sword[i].Obj;

                   
                    for (int j = 1; j <= 5; j++)
                    {
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        string ssSlotSt = GameDatabase.sb.Append("ss_slot").Append(j).ToString();
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        string ssLevelSt = GameDatabase.sb.Append("ss_level").Append(j).ToString();
                        int ssSlot = int.Parse(tempJewelrySwordInfo[ssSlotSt].Str);

                        int ssLevel = int.Parse(tempJewelrySwordInfo[ssLevelSt].Str);
                        // -1 is the untouched default, so only swords changed by the two steps
                        // above are sent.
                        if (ssSlot >= 0) // 칼이 없거나, 이전 칼인경우.
                        {
                            // 신규 칼 테이블 정보가 없는 경우. 칼을 생성 후 정보 업데이트.
                            int swv = int.Parse(tempJewelrySwordInfo["ss_level"].Str);
                            // Counted before sending so NewJewelrySwordUpdateRecv can tell when
                            // the last reply has arrived.
                            new_jrySwordInsert++;
                            NewJewelrySwordUpdateSender(swv);
                            // One upload carries all five slots of a sword, so the scan stops at
                            // the first filled slot.
                            break;
                        }
                    }
                }
            }
            else
            {
                // No old sword data means nothing to carry over, so the flow proceeds to costumes.
                CostumeListSender();
                // 보석을 등록 안해놓은것

               
            }
        }
        else
        {
            // 에러
        }
    }

    /// <summary>
    /// Copies worn jewels from the old sword state into nJewelryData_Sword. For every worn jewel
    /// and every old sword row, the new entry with that row's ss_level is found. Each of its five
    /// slots whose old value equals the jewel's si_idx receives the jewel's s_idx and si_level+1.
    /// Example: si_idx 42, s_idx 7 and si_level 2, with an old row of ss_level 10 whose ss_slot3 is
    /// 42, give entry 10 ss_slot3 "7" and ss_level3 "3".
    /// </summary>
    private void OldSwordSlotJewelryOn(JSONArray SwordState)
    {
        // 검장착 보석1번 등록하기.
        for (int j = 0; j < temp_old_sword_jInfo.Length; j++)
        {
            // 검에 장착된 보석들 정보.
            int oldSiIdx = int.Parse(temp_old_sword_jInfo[j].Obj["si_idx"].Str);

            // 검 장착데이터 SwordState.Length 만큼 반복
            for (int k = 0; k < SwordState.Length; k++)
            {
                JSONObject jSwordSlotData = SwordState[k].Obj;
                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                // The key is plain ss_level, the sword's own level, not one of the per-slot
                // levels.
                string Op_ssLevelStr = GameDatabase.sb.Append("ss_level").ToString();
                int Op_ssLevel = int.Parse(jSwordSlotData[Op_ssLevelStr].Str);
                JSONObject tempJewelrySwordInfo = new JSONObject();
                int swordUpdateIdx = 0;
              

                // 레벨이 맞는 JSONObject 찾기.
                for (int i = 0; i < NewJewelryDataBase.nJewelryData_Sword.Length; i++)
                {
                    int ssLevel = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj["ss_level"].Str);

                    if (ssLevel == Op_ssLevel)
                    {
                        swordUpdateIdx = i;
                        tempJewelrySwordInfo = NewJewelryDataBase.nJewelryData_Sword[i].Obj;
                        break;

                    }
                }

                for (int l = 1; l <= 5; l++) // 1 ~ 5 슬롯 검색하여 칼 슬록이 비어 있는경우 장착
                {
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string Op_ssSlotSt = GameDatabase.sb.Append("ss_slot").Append(l).ToString();
                    int Op_ssSlot = int.Parse(jSwordSlotData[Op_ssSlotSt].Str);

                    // 이전 칼에 등록된 보석과 현재 유저의 정보가 일치하는지 확인.              
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string ssSlotSt = GameDatabase.sb.Append("ss_slot").Append(l).ToString();
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string ssLevelSt = GameDatabase.sb.Append("ss_level").Append(l).ToString();
                    if (oldSiIdx == Op_ssSlot)
                    {
                        int tu_sId = int.Parse(temp_old_sword_jInfo[j].Obj["s_idx"].Str);
                        // The +1 matches the level shift used for unworn jewels in
                        // OldJewelryListSender.
                        int tu_siLv = int.Parse(temp_old_sword_jInfo[j].Obj["si_level"].Str) + 1;

                        NewJewelryDataBase.nJewelryData_Sword[swordUpdateIdx].Obj[ssSlotSt] = tu_sId.ToString();
                        NewJewelryDataBase.nJewelryData_Sword[swordUpdateIdx].Obj[ssLevelSt] = tu_siLv.ToString();
                    }
                }

            }

        }
    }
    /// <summary>
    /// Marks every slot that holds 0 in the old state as "0" slot and "0" level in the new entry of
    /// the same ss_level. This changes it from the -1 default into a value that
    /// OldJewelrySwordListRecv uploads.
    /// </summary>
    private void OldSwordSlotOn(JSONArray SwordState)
    {
        
        for (int k = 0; k < SwordState.Length; k++)
        {
            JSONObject jSwordSlotData = SwordState[k].Obj;
            int Op_ssLevel = int.Parse(jSwordSlotData["ss_level"].Str);

            for (int i = 0; i < NewJewelryDataBase.nJewelryData_Sword.Length; i++)
            {
                int ssLevel = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj["ss_level"].Str);

                if (ssLevel == Op_ssLevel)
                {
                    for (int l = 1; l <= 5; l++) // 1 ~ 5 슬롯 검색하여 칼 슬록이 비어 있는경우 장착
                    {
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        string ssSlotSt = GameDatabase.sb.Append("ss_slot").Append(l).ToString();
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        string ssLevelSt = GameDatabase.sb.Append("ss_level").Append(l).ToString();
                        // 이전 칼에 등록된 보석과 현재 유저의 정보가 일치하는지 확인.              
                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        string Op_ssSlotSt = GameDatabase.sb.Append("ss_slot").Append(l).ToString();
                        int Op_ssSlot = int.Parse(jSwordSlotData[Op_ssSlotSt].Str);

                        if (Op_ssSlot == 0) // 칼이 없거나, 이전 칼인경우.
                        {
                            NewJewelryDataBase.nJewelryData_Sword[i].Obj[ssSlotSt] = "0";
                            NewJewelryDataBase.nJewelryData_Sword[i].Obj[ssLevelSt] = "0";

                        }

                    }

                }
            }
        }
    }

    #endregion

    #region New Jewelry Sword Update

    /// <summary>
    /// Sends one sword entry as ss_level plus its five slot and five level fields. The entry is
    /// found by its ss_level value, not by position. If no entry has that level, the method returns
    /// without sending.
    /// </summary>
    public void NewJewelrySwordUpdateSender(int sw_lv_idx)
    {
        NetworkBase jInfo = NetworkBase.create(NewJewelrySwordUpdateRecv, this);
        string cmd = "SwordUpdate";
        JSONObject jRead = new JSONObject();
        bool flag = false;
       
        jRead.Add("CMDG", "nsword");
        jRead.Add("CMD", cmd);
        jRead.Add("ss_level", (sw_lv_idx).ToString());
        for (int i = 0; i < NewJewelryDataBase.nJewelryData_Sword.Length; i++)
        {
            int level = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj["ss_level"].Str);
            if (level == sw_lv_idx)
            {
                for (int j = 1; j <= 5; j++)
                {
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string ssSlotSt = GameDatabase.sb.Append("ss_slot").Append(j).ToString();
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string ssLevelSt = GameDatabase.sb.Append("ss_level").Append(j).ToString();
                    // Values are parsed and turned back into strings, so a non-numeric field
                    // throws here before anything is sent.
                    int ssSlot = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj[ssSlotSt].Str);
                    int ssLevel = int.Parse(NewJewelryDataBase.nJewelryData_Sword[i].Obj[ssLevelSt].Str);
                    jRead.Add(ssSlotSt, ssSlot.ToString());
                    jRead.Add(ssLevelSt, ssLevel.ToString());
                }
                flag = true;
            }
        }
        if (flag == false)
        {
            return;
        }

        jInfo.SendData(jRead);

    }
    /// <summary>
    /// Decrements on every reply, success or not, and starts CostumeListSender once the count is
    /// zero or below. The result is read, but nothing else depends on it.
    /// </summary>
    public void NewJewelrySwordUpdateRecv(JSONObject obj)
    {
        int result = (int)obj["result"].Number;
        new_jrySwordInsert--;
        if(new_jrySwordInsert <= 0)
        {
            CostumeListSender();
        }
        if (result == 1)
        {
            // 완료 된 경우 데이터 불러오기.   
        }
    }
    #endregion

    /// <summary>
    /// Creates the dictionary on the first call and returns the same instance afterward, so callers
    /// get a usable dictionary without a null check.
    /// </summary>
    public Dictionary<int,int[]> returnNewJewelry()
    {
        if(newJewelry == null)
        {
            newJewelry = new Dictionary<int, int[]>();
        }

        return newJewelry;
    }

    #region "JewelryBuyList"
    /// <summary>
    /// Starts the jewelry chain by requesting the sword-group item list; JewelryListRecv then runs
    /// OldJewelryListSender. Returns silently when InternetReachability reports no connection.
    /// </summary>
    public void JewelryListSender()
    {
        if (!InternetReachability())
            return;

        NetworkBase jInfo = NetworkBase.create(JewelryListRecv, this);
        string cmd = "ItemList";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "sword");
        jRead.Add("CMD", cmd);
        jInfo.SendData(jRead);

    }

    private void JewelryListRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            JSONArray SwordItemList = obj["SwordItemList"].Array;
            // An empty list does not overwrite OldJewelryData, yet OldJewelryListSender still runs
            // on whatever it holds.
            if (SwordItemList.Length > 0)
            {
                OldJewelryData = SwordItemList;
            }
            OldJewelryListSender();

        }
        else
        {
            // 에러
        }
    }
    #endregion
    #region "JewelryBuyList"
    public void JewelryBuyListSender(int type)
    {
        if (!InternetReachability())
            return;

        // Requests the current purchasable jewelry choices for the given type; the reply fills
        // five purchase slots.
        NetworkBase jInfo = NetworkBase.create(JewelryBuyListRecv, this);
        string cmd = "ItemChooseList";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "sword");
        jRead.Add("CMD", cmd);
        jRead.Add("type", type);
        jInfo.SendData(jRead);
    }

    private void JewelryBuyListRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {

            // Remaining seconds until the choice list changes, computed as ic_change_time minus
            // server time. Example: a change time 3598 s ahead gives 3598, which is above 3595, so
            // all five bought flags reset to 0. A change time 1200 s ahead leaves them alone.
            long system_time = long.Parse(obj["system_time"].Number.ToString());
            long changeTime = long.Parse(obj["item_choose_list"].Obj["ic_change_time"].Str);
            // The limit is fixed at 3600 on every successful reply, whatever the server sent.
            mJryLimitTime = 3600;
            m_JryRefreshTime = changeTime - system_time;
            if (m_JryRefreshTime > 3595)
            {
                for (int i = 0; i < 5; i++)
                {
                    EncryptedPlayerPrefs.SetInt("jelewry_buy_slot" + i, 0);
                }
            }
            for (int i = 0; i < 5; i++)
            {

                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                string jewelryBuy = GameDatabase.sb.Append("jewelryBuyList").Append(i).ToString();

                // 구매가능 한 것만 등록
                if (EncryptedPlayerPrefs.GetInt("jelewry_buy_slot" + i) == 0)
                {
                    // A slot whose bought flag is 0 takes choice i+1 from the reply, with ic_level
                    // lowered by one and a count of 1. For example, ic_idx1 and ic_level1 feed
                    // jewelryBuyList0.
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jewelryBuy].Obj["j_idx"]  = int.Parse(obj["item_choose_list"].Obj["ic_idx" + (i + 1)].Str);
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jewelryBuy].Obj["j_lv"]   = int.Parse(obj["item_choose_list"].Obj["ic_level" + (i + 1)].Str) - 1;
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jewelryBuy].Obj["j_cnt"] = 1;
                }
                else
                {
                    // A bought slot gets -1 in all three fields.
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jewelryBuy].Obj["j_idx"] = -1;
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jewelryBuy].Obj["j_lv"] = -1;
                    GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj[jewelryBuy].Obj["j_cnt"] = -1;
                }
            }

            // In Intro this is one link of the loading chain: it updates the loading text and
            // moves on to RelicListSender. In Game it only refreshes the purchase panel, and only
            // when that tab exists and is active.
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                // 완료 되엇습니다. 
                Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad(8));
                RelicListSender();
            }
            else if (SceneManager.GetActiveScene().name == "Game")
            {
                if (GameManager.JryTap != null)
                {

                    if (GameManager.JryTap.activeSelf)
                    {
                        GameManager.jryPurchaseInit.Refresh();
                    }
                }
            }
        }
        else
        {
            // A failed reply goes to PSD_Fail; no slots are changed.
            GameDatabase.GetInstance().gInfoValue.PSD_Fail();
        }
    }
    #endregion
    #region "DayDungeon List"
    /// <summary>
    /// Plain accessor over m_first_svNowDay with no checks.
    /// </summary>
    public int first_svNowDay
    {
        get
        {
            return m_first_svNowDay;
        }
        set
        {
            m_first_svNowDay = value;
        }
    }

    /// <summary>
    /// Refreshes the five daily dungeons. dg_enter_day is allocated with five slots before the
    /// connection check, so it exists even when no request is sent.
    /// </summary>
    public void DayDungeonInfo()
    {
        if (dg_enter_day == null)
        {
            dg_enter_day = new string[5];
        }

        if (!InternetReachability())
            return;

        NetworkBase jInfo = NetworkBase.create(DayDungeonInfoRecv, this);
        string cmd = "DungeonList";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "dungeon");
        jRead.Add("CMD", cmd);
        jInfo.SendData(jRead);
    }
    private void DayDungeonInfoRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;
        if (result == 1)
        {


            for (int i = 0; i < 5; i++)
            {
                // dg_idx is 1-based on the server and becomes a 0-based index. Example: dg_idx 3
                // with dg_enter_level 4 stores its enter day in dg_enter_day[2] and sets day2's
                // clear_level to 3. Only the first five list entries are read, and each dg_idx is
                // expected to be 1 to 5.
                int gIdx = int.Parse(obj["DungeonList"].Array[i].Obj["dg_idx"].Str) - 1;
                dg_enter_day[gIdx] = obj["DungeonList"].Array[i].Obj["dg_enter_day"].Str;
                int level = int.Parse(obj["DungeonList"].Array[i].Obj["dg_enter_level"].Str);

                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                string key = GameDatabase.sb.Append("day").Append(gIdx).ToString();

                GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent[key].Obj["clear_level"] = level - 1;
            }
            // Member data is reloaded only in the Game scene, while the clear levels are saved in
            // every scene.
            if (SceneManager.GetActiveScene().name == "Game")
            {
                GetMemberData();
            }
            GPGServiceDataManager.DayDungeonCurrentClaSave();

            if (SceneManager.GetActiveScene().name == "Intro")
            {
                // 완료 되엇습니다. 
                Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad(8));
                // In Intro the loading chain moves on to the city list.
                CityListSender();
            }


        }
        else
        {
            // 에러
        }


    }

    /// <summary>
    /// Reports a dungeon's new enter level; a successful reply re-fetches the full dungeon list so
    /// local clear levels follow the server.
    /// </summary>
    public void DayDungeonUpdateSender(int idx, int cLv, long nextTime = 10800)
    {
        if (!InternetReachability())
            return;

        NetworkBase jInfo = NetworkBase.create(DayDungeonUpdateRecv, this);
        string cmd = "DungeonUpdate";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "dungeon");
        jRead.Add("CMD", cmd);
        jRead.Add("dg_idx", idx);
        jRead.Add("dg_enter_level", cLv);
        jInfo.SendData(jRead);
    }
    private void DayDungeonUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            //전역 데이터 재정의 호출
            DayDungeonInfo();

        }
        else
        {
            // 에러
        }


    }

    /// <summary>
    /// Requests entry to dungeon idx; the dungeon starts only after the server accepts.
    /// </summary>
    public  void DayDungeonIn(int idx)
    {
        if (!InternetReachability())
            return;

        NetworkBase jInfo = NetworkBase.create(DayDungeonInRecv, this);
        string cmd = "DungeonEnter";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "dungeon");
        jRead.Add("CMD", cmd);
        jRead.Add("dg_idx", idx);
        jInfo.SendData(jRead);
    }
    private void DayDungeonInRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // Member data is requested before the dungeon starts in free mode.
            Instance.GetMemberData();
            GameManager.gm.DayDungeonStart("free");

        }
        else
        {
            // For -501 and -502, GameManager shows an error and the dungeon list is re-synced.
            // Every failure, these included, then closes the loading screen.
            switch (result)
            {
                case -502:  //보상받을지 컨텐츠가 없음
                case -501:  //기다려주세요
                    GameManager.gm.DayDungeonInError(result);
                    DayDungeonInfo();
                    break;
            }
            GameManager.gm.LoadingClose();
            // 에러
        }


    }
    #endregion
    #region "FieldItem List"

    /// <summary>
    /// Counts this list request in InsertCount before sending; the receiver calls RecvCnt exactly
    /// once to release it.
    /// </summary>
    public void FieldItemListSenderInsertUpdateDelete()
    {
        NetworkBase jInfo = NetworkBase.create(FieldItemListSenderInsertUpdateDeleteRecv, this);
        string cmd = "ItemList";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "item");
        jRead.Add("CMD", cmd);
        InsertCount++;
        jInfo.SendData(jRead);
    }

    private void FieldItemListSenderInsertUpdateDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);

        // The key sets are rebuilt from each reply.
        ItemInsertKey.Clear();
        ItemUpdateKey.Clear();
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            JSONArray IList = obj["ItemList"].Array;
            // With nothing stored on the server, each of the 26 local userData13 values above zero
            // is inserted. The early return keeps RecvCnt to a single call.
            if (IList.Length == 0)
            {
                for (int i = 0; i < 26; i++)
                {
                    long curData13 = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", i));

                    if (curData13 > 0)
                    {
                        FieldItemInsertSender(i, curData13);
                    }
                }

                RecvCnt(MethodInfo.GetCurrentMethod().Name);
                return;
            }
            for (int i = 0; i < IList.Length; i++)
            {
                int iIdx = int.Parse(IList[i].Obj["i_idx"].Str);
                ItemInsertKey.Add(iIdx);
            }


            // Otherwise every local value of zero or more is sent: updated if its index came back
            // as an i_idx, inserted if not. Zero values are included here, which the empty-list
            // branch skips.
            for (int i = 0; i < 26; i++)
            {
                long curData13 = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", i));

                if (curData13 >= 0)
                {
                    if (ItemInsertKey.Contains(i))//키 포함되어잇으면 계속 유지되므로 업뎃
                    {
                        FieldItemUpdateSender(i, curData13);
                    }
                    else
                    {
                        FieldItemInsertSender(i, curData13);
                    }
                }
            }

        }
        // Also reached on failure, so a failed reply still releases its count.
        RecvCnt(MethodInfo.GetCurrentMethod().Name);
    }
    #endregion
    #region "Illust"
    public void IllustListSenderInsertUpdateDelete()
    {
        NetworkBase jInfo = NetworkBase.create(IllustListSenderInsertUpdateDeleteRecv, this);
        string cmd = "IlluList";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "illustrator");
        jRead.Add("CMD", cmd);
        // Counted in InsertCount like the item list; released by RecvCnt in the receiver.
        InsertCount++;
        jInfo.SendData(jRead);
    }

    private void IllustListSenderInsertUpdateDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);

        illustListtKey.Clear();
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            JSONArray IList = obj["IllustratorList"].Array;
            if (IList.Length == 0)
            {
                // When the server list is empty, each of the 152 illustrations with a positive
                // userData5 count is inserted. It is sent with userData6, userData15 and a max
                // rate equal to the illust_rating value at row i+1 times the count; for example,
                // rating 4 and count 3 give 12.
                for (int i = 0; i < 152; i++)
                {
                    int userData5 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", i));
                    int userData6 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData6", i));
                    int userData15 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData15", i));
                    // illust_rating.txt
                    int illstRate = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[i + 1]);
                    int illstMaxRate = illstRate * userData5;
                    if (userData5 > 0)
                    {
                        IllustratorInsertSender(i, userData5, illstMaxRate, userData6, userData15);
                    }
                }
                RecvCnt(MethodInfo.GetCurrentMethod().Name);
                return;
            }
            for (int i = 0; i < IList.Length; i++)
            {
                int iIdx = int.Parse(IList[i].Obj["i_idx"].Str);
                int iNum = int.Parse(IList[i].Obj["i_num"].Str);
                // Maps each server i_idx to its i_num; a repeated i_idx would make Dictionary.Add
                // throw.
                illustListtKey.Add(iIdx, iNum);
            }
            for (int i = 0; i < 152; i++)
            {
                int userData5 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", i));
                int userData6 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData6", i));
                int userData15 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData15", i));
                int illstRate = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[i + 1]);
                int illstMaxRate = illstRate * userData5;

                // A local count above zero triggers an update only when the server count differs,
                // and an insert when the index is absent. A count of zero or below with a server
                // entry triggers a delete. Example: server 3 and local 5 updates; server 3 and
                // local 0 deletes.
                if (userData5 > 0)
                {
                    if (illustListtKey.ContainsKey(i))
                    {
                        if (illustListtKey[i] != userData5)
                        {
                            IllustratorUpdateSender(i, userData5, illstMaxRate, userData6, userData15);

                        }
                    }
                    else
                    {
                        IllustratorInsertSender(i, userData5, illstMaxRate, userData6, userData15);

                    }
                }
                else
                {
                    if (illustListtKey.ContainsKey(i)) //해당삭제
                    {
                        IllustratorDeleteSender(i);
                    }
                }
            }
        }
        RecvCnt(MethodInfo.GetCurrentMethod().Name);
    }
    #endregion

    /// <summary>
    /// Sends each of the five userData12 values through AuroraUpdateSender, one request per index,
    /// without a connection check here.
    /// </summary>
    public void AuroraAllDataSave()
    {
        for (int i = 0; i < 5; i++)
        {
            string val = GameDatabase.GetInstance().DictionaryGetData("userData12", i);
            Instance.AuroraUpdateSender(i, val);
        }
    }
    #region "Illust"
    public void ConsumeItemListSenderInserUpdateDelete()
    {
        NetworkBase jInfo = NetworkBase.create(ConsumeItemListInserUpdateDeleteRecv, this);
        string cmd = "ItemList";
        JSONObject jRead = new JSONObject();
        jRead.Add("CMDG", "item");
        jRead.Add("CMD", cmd);
        // The CMDGSUB value use selects the consumable item list from the same item group.
        jRead.Add("CMDGSUB", "use"); //꼭추가필요
        InsertCount++;
        jInfo.SendData(jRead);
    }

    private void ConsumeItemListInserUpdateDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodInfo.GetCurrentMethod().Name, obj);
        ConsumeListKey.Clear();
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            JSONArray IList = obj["ItemList"].Array;
            if (IList.Length == 0)
            {
                // When the server list is empty, only indexes 0 to 3 with a positive count are
                // inserted; indexes 4 to 6 are not sent on this path.
                for (int i = 0; i < 4; i++)
                {
                    int userData21 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", i));
                    if (userData21 > 0)
                    {
                        ConsumeItemInsertSender(i, userData21);
                    }
                }
                RecvCnt(MethodInfo.GetCurrentMethod().Name);
                return;
            }


            for (int i = 0; i < IList.Length; i++)
            {
                int iIdx = int.Parse(IList[i].Obj["i_idx"].Str);
                int iNum = int.Parse(IList[i].Obj["i_num"].Str);
                ConsumeListKey.Add(iIdx, iNum);
            }




            // Indexes 0 to 3 are synced by difference: updated when the server count differs,
            // inserted when absent. A local count of zero sends nothing.
            for (int i = 0; i < 4; i++) //일부분만업뎃하므로 GameDatabase.GetInstance().m_ConsumeItemNum 이렇게하면 안됨
            {
                int userData21 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", i));

                if (userData21 > 0)
                {
                    if (ConsumeListKey.ContainsKey(i))//존재시에
                    {
                        if (ConsumeListKey[i] != userData21)
                        {
                            ConsumeItemUpdateSender(i, userData21);
                        }
                    }
                    else
                    {
                        ConsumeItemInsertSender(i, userData21);
                    }
                }
            }

            // 4,5,6 할인권 할인권 신화등용문
            for (int i = 4; i <= 6; i++) 
            {
                // Indexes 4 to 6 are sent as updates on every successful non-empty reply, whatever
                // their value and whether or not the server listed them.
                int userData21 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", i));
                ConsumeItemUpdateSender(i, userData21);
            }
        }
        RecvCnt(MethodInfo.GetCurrentMethod().Name);
    }
    #endregion

    /// <summary>
    /// Releases one pending count. When none remain, the Game scene schedules GameSceneLoadClose
    /// 0.1 s later through Invoke, while the Intro scene does nothing. The count is then pinned at
    /// 0, so extra calls cannot leave it negative.
    /// </summary>
    public void RecvCnt(string recvName)
    {
        InsertCount--;
        if (InsertCount <= 0)
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
            }
            else if (SceneManager.GetActiveScene().name == "Game")
            {
                Invoke("GameSceneLoadClose", 0.1f);
            }
            InsertCount = 0;
        }
    }

    /// <summary>
    /// Takes the handler name and reply; its body is empty, so the calls in this file have no
    /// effect.
    /// </summary>
    public void RecvLog(string objName, JSONObject obj)
    {
    }
}
