/*
 * Exchanges requests and replies with the game server for illustration records, costumes, family
 * cards, coupon serials and the treasure storage, as part of the NetworkManager class. Each sender
 * builds a JSONObject with a CMDG group and a CMD command, binds a NetworkBase request to its
 * matching receive handler and sends it. Each handler reads "result", and only a value of 1 copies
 * the reply into GameDatabase dictionaries, CostumeData, FamilyClass or NewJewelryDataBase.
 * Several handlers then start further requests, which chains the Intro loading sequence:
 * illustration list to stat list, costume list to jewelry buy list, family list to field item
 * list. Fields shared between calls, such as cho_chng_cType, cho_chng_cIdx and jFirstSenderCnt,
 * carry values from a sender to a later reply.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Boomlagoon.JSON;

public partial class NetworkManager : MonoBehaviour
{
	#region 도감 리스트 불러오기.
	/// <summary>
	/// Reconciles the server illustration list with local dictionaries: userData5 holds a count or
	/// level per index, userData6 the receive value and userData15 the relic value. Indexes 6 to 17
	/// are the summon-type range. Any index in that range that the server did not return, and that
	/// lies below maxIllustNum, is created locally with defaults and inserted on the server.
	/// </summary>
	void IllustratorListRecv(JSONObject obj)
	{
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		int result = (int)obj["result"].Number;
		if (result == 1)
		{
			//소환형 일러스트 총갯수 = 12

			List<int> Illustrator_CardNum_List = new List<int>();
			// Starts with all twelve summon indexes, 6 to 17 inclusive. Each index the server
			// reports is removed below, so the indexes left over are the ones the server lacks.
			for (int i = 6; i <= 17; i++)
			{
				Illustrator_CardNum_List.Add(i);
			}
			List<int> saveillustrator_CardNum_List = new List<int>();

			// Takes the index of the last in-range entry in server order. It is the highest such
			// index only when the server list is sorted ascending.
			int maxIllustNum = 0;
			bool s_CurrentIllustrateOpenUpdateCheck = false;
			JSONArray recvList = obj["IllustratorList"].Array;
			for (int i = 0; i < recvList.Length; i++)
            {
                int Send_i_idx = int.Parse(recvList[i].Obj["i_idx"].Str);
                string Send_i_num = recvList[i].Obj["i_num"].Str;
                string Send_i_receive = recvList[i].Obj["i_receive"].Str;
                string Send_i_relic = recvList[i].Obj["i_relic"].Str;

                int BeforeValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", Send_i_idx));
                // The table is read at Send_i_idx + 1, so index 6 uses table entry 7. The table's
                // first entry is not used for any index.
                int maxLevel = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt")[Send_i_idx + 1]);

                // Caps the value at maxLevel when either the server value or the stored value is
                // over it. Example: maxLevel 5, server 7, stored 3 gives Send_i_num "5", and 5 is
                // stored.
                if (int.Parse(Send_i_num) > maxLevel || BeforeValue > maxLevel)
                {
                    Send_i_num = maxLevel.ToString();
                    GameDatabase.GetInstance().DictionarySetData("userData5", Send_i_idx, Send_i_num);
                }

                // Keeps the larger of the stored and server values, so a server value never lowers
                // local progress. Example: stored 4 and server 2 leave 4 stored. A stored value
                // already capped above is not raised again, because the old BeforeValue is
                // compared.
                if (BeforeValue < int.Parse(Send_i_num))
                {
					GameDatabase.GetInstance().DictionarySetData("userData5", Send_i_idx, Send_i_num);
				}

				// Receive and relic values are always overwritten from the server, unlike the
				// level value above.
				GameDatabase.GetInstance().DictionarySetData("userData6", Send_i_idx, Send_i_receive);
				GameDatabase.GetInstance().DictionarySetData("userData15", Send_i_idx, Send_i_relic);

				if (Send_i_idx >= 6 && Send_i_idx <= 17)
				{
					maxIllustNum = Send_i_idx;
				}
				// Only the first matching entry is removed, and the loop stops there. An index
				// repeated in the server list therefore removes nothing more.
				for (int j = 0; j < Illustrator_CardNum_List.Count; j++)
				{
					if (Illustrator_CardNum_List[j] == Send_i_idx)
					{
						Illustrator_CardNum_List.RemoveAt(j);
						break;
					}
				}
			}

			bool allReceive = false;
			int CurrentIndex = 6;

			// Example: the server sends 6, 7 and 9, so maxIllustNum is 9 and the list keeps 8 and
			// 10 to 17. Only 8 is filled in. It is stored as level "1", receive "1" and relic "0",
			// and is sent with its rating from "illust_rating" at LackIndex + 1.
			for (int i = 0; i < Illustrator_CardNum_List.Count; i++)
			{
				int LackIndex = Illustrator_CardNum_List[i];
				if (LackIndex < maxIllustNum)
				{
					int Comparison = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[LackIndex + 1]);
					GameDatabase.GetInstance().DictionarySetData("userData5", LackIndex, "1");
					GameDatabase.GetInstance().DictionarySetData("userData6", LackIndex, "1");
					GameDatabase.GetInstance().DictionarySetData("userData15", LackIndex, "0");
					IllustratorInsertSender(LackIndex, 1, Comparison, 1, 0);
				}
			}

			// The stat list request is chained only during the Intro scene. RecvCnt below still
			// runs in every scene.
			if (SceneManager.GetActiveScene().name == "Intro") // 인트로에서 유저스탯 리스트 받아옴
			{
				this.StatInfoListSender();
			}
			RecvCnt(MethodBase.GetCurrentMethod().Name);
		}
		else
		{
		}
	}
	#endregion

	#region 코스튬 인서트
	/// <summary>
	/// 타입, 인덱스, 사용여부를 서버로 전송.
	/// </summary>
	/// <param name="cType">C type.</param>
	/// <param name="cIdx">C index.</param>
	/// <param name="cUse">C use.</param>
	public void CostumeInsertSender(int cType, int cIdx, int cUse)
	{
		// Creates a costume record on the server. Numbers go in as doubles, the numeric type
		// JSONObject.Add takes here, and the ability and five option slots get the fixed defaults
		// shown.
		NetworkBase m_request_p = NetworkBase.create(CostumeInsertRecv, this);
		JSONObject obj = new JSONObject();
		
		obj.Add("CMDG", "costume");
		obj.Add("CMD", "CostumeInsert");
		
		obj.Add("c_type", (double)cType);
		obj.Add("c_idx", (double)cIdx);
		obj.Add("c_use", (double)cUse);
		obj.Add("c_use_ability", (double)(0)); //기본값.
		obj.Add("c_op1", "0,0"); //기본값.
		obj.Add("c_op2", "0,0"); //기본값.
		obj.Add("c_op3", "0,0"); //기본값.
		obj.Add("c_op4", "0,0"); //기본값.
		obj.Add("c_op5", "0,0"); //기본값.
		InsertCount += 1;
		m_request_p.SendData(obj);
	}

	void CostumeInsertRecv(JSONObject obj)
	{
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		int result = (int)obj["result"].Number;
		if (result == 1)
        {
            // Re-requests the whole list so that CostumeData.JAry_Costume and the owned flags are
            // rebuilt to include the new costume.
            CostumeListSender(); // 코스튬 정보 갱신 시킴
            RecvCnt(MethodBase.GetCurrentMethod().Name);
		}
		else
		{
		}
	}
	#endregion

	#region 코스튬 업데이트
	/// <summary>
	/// 타입, 인덱스를 넘겨준다.
	/// 여기서 현재 기본 보유 값들을 넘기며 호출하면 쿨타임까지 증가된 업데이트 값을 넘기게 된다.
	/// 장착된 코스튬의 업데이트만을 수행한다.
	/// </summary>
	/// <param name="cType">C type.</param>
	/// <param name="cIdx">C index.</param>
	public void ChoCostumeLevelUpSender(int  cType, int cIdx)
	{
		NetworkBase m_request_p = NetworkBase.create(CostumeChoUpDateRecv, this);
		JSONObject obj = new JSONObject();

		obj.Add("CMDG", "costume");
		obj.Add("CMD", "CostumeUpdate");

        // The payload is copied from the cached record for this type and index. If no record is
        // found, the method returns before anything is sent or counted.
        JSONObject json_Choitem = CostumeData.ChoData(cType, cIdx);
        if (json_Choitem == null)
            return;

        // The cached fields are strings, so each numeric field goes through int.Parse, which
        // throws on text that is not an integer.
        obj.Add("c_type", (double)(int.Parse(json_Choitem["c_type"].Str)));
        obj.Add("c_idx", (double)(int.Parse(json_Choitem["c_idx"].Str)));
        obj.Add("c_use", (double)(int.Parse(json_Choitem["c_use"].Str)));
        obj.Add("c_use_ability", (double)(int.Parse(json_Choitem["c_use_ability"].Str)));
        obj.Add("c_tolerance", (double)(int.Parse(json_Choitem["c_tolerance"].Str)));
        obj.Add("c_op1", json_Choitem["c_op1"].Str);
        obj.Add("c_op2", json_Choitem["c_op2"].Str);
        obj.Add("c_op3", json_Choitem["c_op3"].Str);
        obj.Add("c_op4", json_Choitem["c_op4"].Str);
        obj.Add("c_op5", json_Choitem["c_op5"].Str);
        obj.Add("c_num", json_Choitem["c_num"].Str);

        InsertCount += 1;
        m_request_p.SendData(obj);
    }

    void CostumeChoUpDateRecv(JSONObject obj)
	{
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		int result = (int)obj["result"].Number;
		if (result == 1)
		{
            // Only after the server accepts the update is the equipped costume's ability applied
            // through the costume tab's cbt component.
            GameManager.gm.mCostumeTapInfo.cbt.ChoCostumeAbilityAdd();
            RecvCnt(MethodBase.GetCurrentMethod().Name);
		}
		else
		{
		}
	}

/// <summary>
/// 전체 코스튬 정보를 업데이트 한다. 종류랑 강화단계는 바뀌거나 할수 없는 값들임으로 놔둔다.
/// 보유 주기 관련 값 만을 업데이트 한다.
/// 혹은 강화하는 코스튬의 정보만을 업데이트
/// </summary>
	public void CostumeAllDataSender()
	{
		NetworkBase m_request_p = NetworkBase.create(CostumeAllDataSenderRecv, this);
		JSONObject obj = new JSONObject();

		obj.Add("CMDG", "costume");
		obj.Add("CMD", "CostumeUpdate");

		// Makes one SendData call and one InsertCount increment for each cached costume entry, all
		// through the same m_request_p and obj.
		JSONArray Jary = CostumeData.JAry_Costume;
		for (int i = 0; i < Jary.Length; i++)
		{
			int getCarsType = int.Parse(Jary[i].Obj["c_type"].Str);
			int getCarsIdx = int.Parse(Jary[i].Obj["c_idx"].Str);
			int getCarsUse = int.Parse(Jary[i].Obj["c_use"].Str);
			obj.Add("c_type", (double)(int.Parse(Jary[i].Obj["c_type"].Str)));
			obj.Add("c_idx", (double)(int.Parse(Jary[i].Obj["c_idx"].Str)));
			obj.Add("c_use", (double)(getCarsUse));
            obj.Add("c_use_ability", (double)(int.Parse(Jary[i].Obj["c_use_ability"].Str)));
			obj.Add("c_tolerance", (double)(int.Parse(Jary[i].Obj["c_tolerance"].Str)));
			obj.Add("c_op1", Jary[i].Obj["c_op1"].Str);
			obj.Add("c_op2", Jary[i].Obj["c_op2"].Str);
			obj.Add("c_op3", Jary[i].Obj["c_op3"].Str);
			obj.Add("c_op4", Jary[i].Obj["c_op4"].Str);
			obj.Add("c_op5", Jary[i].Obj["c_op5"].Str);
			obj.Add("c_num", Jary[i].Obj["c_num"].Str);
			InsertCount += 1;
			m_request_p.SendData(obj);

		}
	}

	private void CostumeAllDataSenderRecv(JSONObject obj)
	{
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		int result = (int)obj["result"].Number;
		if (result == 1)
		{
			RecvCnt(MethodBase.GetCurrentMethod().Name);
		}
		else
		{
		}
	}

	/// <summary>
	/// 타입, 인덱스, 사용상태를 넘겨준다.
	/// 여기서 현재 기본 보유 값들을 넘기며 호출하면 쿨타임까지 증가된 업데이트 값을 넘기게 된다.
	/// 강화, 교체 등을 할때마다 호출하여 전체 리스트를 갱신시키면 된다.
	/// </summary>
	/// <param name="cType">C type.</param>
	/// <param name="cIdx">C index.</param>
	/// <param name="cUse">C use.</param>
	public void CostumeUpdateSender(int cType, int cIdx, int cUse)
	{
		// Works like the equipped-costume update, except that c_use comes from the cUse argument
		// instead of the cached record. CostumeListRecv calls this with 0 to unequip extra
		// equipped costumes.
		NetworkBase m_request_p = NetworkBase.create(CostumeUpdateRecv, this);
		JSONObject obj = new JSONObject();

		obj.Add("CMDG", "costume");
		obj.Add("CMD", "CostumeUpdate");
		
		JSONObject json_Choitem = CostumeData.ChoData(cType, cIdx);
        if (json_Choitem == null)
            return;

        obj.Add("c_type", (double)(int.Parse(json_Choitem["c_type"].Str)));
        obj.Add("c_idx", (double)(int.Parse(json_Choitem["c_idx"].Str)));
        obj.Add("c_use", (double)(cUse));
        obj.Add("c_use_ability", (double)(int.Parse(json_Choitem["c_use_ability"].Str)));
        obj.Add("c_tolerance", (double)(int.Parse(json_Choitem["c_tolerance"].Str)));

        obj.Add("c_op1", json_Choitem["c_op1"].Str);
        obj.Add("c_op2", json_Choitem["c_op2"].Str);
        obj.Add("c_op3", json_Choitem["c_op3"].Str);
        obj.Add("c_op4", json_Choitem["c_op4"].Str);
        obj.Add("c_op5", json_Choitem["c_op5"].Str);
        obj.Add("c_num", json_Choitem["c_num"].Str);
		
		InsertCount += 1;
		m_request_p.SendData(obj);
	}

	void CostumeUpdateRecv(JSONObject obj)
	{
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		int result = (int)obj["result"].Number;
		if (result == 1)
		{
			RecvCnt(MethodBase.GetCurrentMethod().Name);
		}
		else
		{
		}
	}


    /// <summary>
    /// Changes the random ability in two steps. First it resends the record for the current costume
    /// cIdx, and after that reply ChoCostumeAbilityUseReleaseRecv sends the record for chng_cIdx. A
    /// cIdx of -1 means no costume held an ability yet, so the first step is skipped and the new
    /// costume's record is sent at once.
    /// </summary>
    public void ChoCostumeAbilityUseRelease(int cType, int cIdx, int chng_cIdx)
    {
        if(cIdx == -1)
        { //처음 코스튬 시작시에 랜덤어빌 없으니 바로 서버로 보냄.
            cho_chng_cType = cType;
            cho_chng_cIdx = chng_cIdx;
            ChoCostumeAbilitySelectUpdateSender(cho_chng_cType, cho_chng_cIdx);
            return;
        }

        NetworkBase m_request_p = NetworkBase.create(ChoCostumeAbilityUseReleaseRecv, this);
        JSONObject obj = new JSONObject();

        obj.Add("CMDG", "costume");
        obj.Add("CMD", "CostumeUpdate");

        JSONObject json_Choitem = CostumeData.ChoData(cType, cIdx);
        // When the current costume is not cached, the method returns before the cho_chng fields
        // are set, so the second step never runs.
        if (json_Choitem == null)
            return;
        obj.Add("c_type", (double)(int.Parse(json_Choitem["c_type"].Str)));
        obj.Add("c_idx", (double)(int.Parse(json_Choitem["c_idx"].Str)));
        obj.Add("c_use", (double)(int.Parse(json_Choitem["c_use"].Str)));
        obj.Add("c_use_ability", (double)(int.Parse(json_Choitem["c_use_ability"].Str)));
        obj.Add("c_tolerance", (double)(int.Parse(json_Choitem["c_tolerance"].Str)));

        obj.Add("c_op1", json_Choitem["c_op1"].Str);
        obj.Add("c_op2", json_Choitem["c_op2"].Str);
        obj.Add("c_op3", json_Choitem["c_op3"].Str);
        obj.Add("c_op4", json_Choitem["c_op4"].Str);
        obj.Add("c_op5", json_Choitem["c_op5"].Str);
        obj.Add("c_num", json_Choitem["c_num"].Str);

        // The change target is saved just before sending so that the reply handler can read it.
        // Calling again before the reply arrives overwrites it.
        cho_chng_cType = cType;
        cho_chng_cIdx = chng_cIdx;
        m_request_p.SendData(obj);
    }

    void ChoCostumeAbilityUseReleaseRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // The saved values are passed by value, so clearing the fields to 0 afterwards does
            // not affect the request just built.
            ChoCostumeAbilitySelectUpdateSender(cho_chng_cType, cho_chng_cIdx);

            cho_chng_cType = 0;
            cho_chng_cIdx = 0;
        }
        else
        {
        }
    }

    /// <summary>
    /// Sends the cached record for the given costume, built the same way as the other update
    /// senders.
    /// </summary>
    public void ChoCostumeAbilitySelectUpdateSender(int cType, int cIdx)
    {
        //현재 사용중인 코스튬의 랜덤 능력을 바꿔서 넘김.

        NetworkBase m_request_p = NetworkBase.create(ChoCostumeAbilityUseSelectRecv, this);
        JSONObject obj = new JSONObject();

        obj.Add("CMDG", "costume");
        obj.Add("CMD", "CostumeUpdate");
        
        JSONObject json_Choitem = CostumeData.ChoData(cType, cIdx);
        if (json_Choitem == null)
            return;
        obj.Add("c_type", (double)(int.Parse(json_Choitem["c_type"].Str)));
        obj.Add("c_idx", (double)(int.Parse(json_Choitem["c_idx"].Str)));
        obj.Add("c_use", (double)(int.Parse(json_Choitem["c_use"].Str)));
        obj.Add("c_use_ability", (double)(int.Parse(json_Choitem["c_use_ability"].Str)));
        obj.Add("c_tolerance", (double)(int.Parse(json_Choitem["c_tolerance"].Str)));

        obj.Add("c_op1", json_Choitem["c_op1"].Str);
        obj.Add("c_op2", json_Choitem["c_op2"].Str);
        obj.Add("c_op3", json_Choitem["c_op3"].Str);
        obj.Add("c_op4", json_Choitem["c_op4"].Str);
        obj.Add("c_op5", json_Choitem["c_op5"].Str);
        obj.Add("c_num", json_Choitem["c_num"].Str);

        m_request_p.SendData(obj);
    }

    void ChoCostumeAbilityUseSelectRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // After the server confirms, the local ability state and costume background are
            // refreshed, and the tab is switched to the ability view.
            CostumeData.ChoCostumeAbility(false);
            GameManager.gm.mCostumeTapInfo.ChoCostumeBg();
            GameManager.gm.mCostumeTapInfo.cbt.CostumeButtonTapChange(CostumeTag.TapArrowAbility);
        }
        else
        {
        }

    }

/// <summary>
/// 보유하고 있는 코스튬 리스트 가져오기.
/// </summary>
    public void CostumeListSender()
	{
		NetworkBase m_request_p = NetworkBase.create(CostumeListRecv, this);
		JSONObject obj = new JSONObject();

		obj.Add("CMDG", "costume");
		obj.Add("CMD", "CostumeList");

		InsertCount += 1;
		m_request_p.SendData(obj);
	}

	void CostumeListRecv(JSONObject obj)
	{
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		int result = (int)obj["result"].Number;
		if (result == 1)
		{
			// Replaces the whole cached costume array with the server list, so the senders'
			// lookups through ChoData see only what the server returned.
			JSONArray jsonCostume = obj["CostumeList"].Array;
			CostumeData.JAry_Costume = jsonCostume;

			// Holds one flag per costume type, indexed by c_type - 1. Types are therefore expected
			// to be 1 to 4 whenever c_use is 1.
			bool[] isUseCheck = new bool[4];

			for (int i = 0; i < jsonCostume.Length; i++)
			{
				int getCarsType = int.Parse(jsonCostume[i].Obj["c_type"].Str);
				int getCarsIdx = int.Parse(jsonCostume[i].Obj["c_idx"].Str);
				int getCarsUse = int.Parse(jsonCostume[i].Obj["c_use"].Str);

				// Element 0 is used below as the number of slots for the type, and element 1 as
				// the GameDatabase dictionary key.
				object[] TypeCount = GameDatabase.GetInstance().gInfoValue.GetCostumeTypeCount(getCarsType);
				// Marks the costume as owned at slot getCarsIdx. Slot 0 of the same dictionary is
				// where the equipped index is written below.
				GameDatabase.GetInstance().DictionarySetData ((string)TypeCount[1], getCarsIdx, "1");

				if (getCarsUse == 0)
                {
                    //저장된것은 그대로 사용하도록.
                }
                else if (getCarsUse == 1)
                {
                    // The first equipped costume of each type in server order wins. Example: two
                    // type-2 entries with c_use 1 put the first one's index in slot 0, and the
                    // second is sent back with c_use 0. That lookup works because the cache was
                    // replaced above.
                    if (!isUseCheck[getCarsType - 1])
                    {
						GameDatabase.GetInstance().DictionarySetData((string)TypeCount[1], 0, getCarsIdx.ToString());
						isUseCheck[getCarsType - 1] = true;
					}
                    else
                    {
						CostumeUpdateSender(getCarsType, getCarsIdx, 0);
					}
				}

				// Empty or null option strings in the cache become "0,0", so later update senders
				// send the same default as CostumeInsertSender. The shared GameDatabase.sb builder
				// is cleared before each key is built.
				for (int j = 1; j <= 5; j++)
				{
					GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
					string opKey = GameDatabase.sb.Append("c_op").Append(j).ToString();
					string opValue = jsonCostume[i].Obj[opKey].Str;
					if (opValue == string.Empty || opValue == null)
					{
						CostumeData.JAry_Costume[i].Obj[opKey] = "0,0";
					}
				}
			}

            for (int i = 0; i < 4; i++)
            {
                object[] TypeCount = GameDatabase.GetInstance().gInfoValue.GetCostumeTypeCount(i + 1);

                for (int j = 0; j < (int)TypeCount[0]; j++)
                {
                    if (GameDatabase.GetInstance().DictionaryGetData((string)TypeCount[1], j) != "1")
                    {
                        GameDatabase.GetInstance().DictionaryGetData((string)TypeCount[1], j);
                    }
                }
            }

            // In Intro, the jewelry buy list is chained and the method returns, so RecvCnt is not
            // called on that path.
            if (SceneManager.GetActiveScene().name == "Intro") // 인트로 에서만 동작하여야함.
            {
                JewelryBuyListSender(1);
                return;
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);
		}
		else
		{
		}
	}
	#endregion

	#region 가족카드 패시브, 인서트, 업데이트, 케어 목록 요구, 가족카드 리스트 조회요청

	public void aFamilyInsertSender(int f_idx, int f_p_level)
	{
		// Sends a new family card with level "1", count "1" and use "0". Unlike the costume
		// senders, every value is sent as a string.
		NetworkBase m_request_p = NetworkBase.create(aFamilyInsertRecv, this);
		JSONObject obj = new JSONObject();
		
		obj.Add("CMDG", "family");
		obj.Add("CMD", "FamilyInsert");

		obj.Add("f_idx", f_idx.ToString());
		obj.Add("f_level", (1).ToString());
		
		// An f_p_level above one decoded number is replaced by a second decoded number. Both come
		// from GameDatabase.DecodeShakeString, and int.Parse throws if the decoded text is not an
		// integer.
		if (f_p_level > int.Parse (GameDatabase.DecodeShakeString ("==gM"))) {
			f_p_level = int.Parse (GameDatabase.DecodeShakeString ("==QM"));
		}

		obj.Add("f_p_level", f_p_level.ToString());
		obj.Add("f_count", 1.ToString());
		obj.Add("f_use", 0.ToString());
		
		InsertCount += 1;
		m_request_p.SendData(obj);
	}

    void aFamilyInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            if (SceneManager.GetActiveScene().name == "Game")
            {
                // Only in the Game scene is the family list fetched again after an insert, so the
                // in-game card data and summon counts pick up the new card.
                aFamilyListSender(); // 인게임에서 인서트 동작할 때 가족카드 불러오기
            }
      
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {
        }
    }

    public void aFamilyUpdateSender(int f_idx, int f_p_level, int f_count, int f_use)
	{
		NetworkBase m_request_p = NetworkBase.create(aFamilyUpdateRecv, this); 
		JSONObject obj = new JSONObject();
		
		obj.Add("CMDG", "family");
		obj.Add("CMD", "FamilyUpdate");

		obj.Add("f_idx", f_idx.ToString());
		obj.Add("f_level", (1).ToString());

        // Here the threshold and the replacement are the same decoded value, so f_p_level is
        // simply capped at it.
        if (f_p_level > int.Parse (GameDatabase.DecodeShakeString ("=ATM"))) {
			f_p_level = int.Parse (GameDatabase.DecodeShakeString ("=ATM"));
		}

		obj.Add("f_p_level", f_p_level.ToString());
		obj.Add("f_count", f_count.ToString());
		obj.Add("f_use", f_use.ToString());

		InsertCount += 1;
		m_request_p.SendData(obj);
	}

	void aFamilyUpdateRecv(JSONObject obj)
	{
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		int result = (int)obj["result"].Number;
        if (result == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
		}
		else
		{
		}
	}


    public void aFamilyListSender()
    {
        NetworkBase m_request_p = NetworkBase.create(aFamilyListRecv, this);
        JSONObject obj = new JSONObject();

        obj.Add("CMDG", "family");
        obj.Add("CMD", "FamilyList");

        InsertCount += 1;
        m_request_p.SendData(obj);
    }

    void aFamilyListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // In Intro, cards with f_p_level 0 get a server delete request and are left out of the
            // cache. In other scenes the server array is used unchanged.
            JSONArray srJson = obj["FamilyList"].Array;

            JSONArray newCardRecSave = new JSONArray();

            if (SceneManager.GetActiveScene().name == "Intro")
            {
                for (int i = 0; i < srJson.Length; i++)
                {
                    int svF_p_level = int.Parse(srJson[i].Obj["f_p_level"].Str);

                    if (svF_p_level == 0)
                    {
                        int deleteIdx = int.Parse(srJson[i].Obj["f_idx"].Str);
                        aFamilyDeleteSender(deleteIdx);
                    }
                    else
                    {
                        newCardRecSave.Add(srJson[i].Obj); //받아온 것중 0 인것은 넣어주지 않는다.
                    }
                }
            }
            else
            {
                newCardRecSave = srJson;
            }

            // From here on, FamilyClass.json_sv_data_family is edited in place by the loop below.
            FamilyClass.json_sv_data_family = newCardRecSave;

            // IllustSummons runs before the loop below, so it sees the server's f_p_level and
            // f_level values before they are capped and replaced.
            if (SceneManager.GetActiveScene().name == "Game") // 가족카드 강화도중이 아니더라도 인서트에 대한 후 동작할 부분들을 같이 처리
                GameManager.equipInit_family.IllustSummons(); // 변경된 소환카드 개수 갱신

            int svCount = FamilyClass.json_sv_data_family.Length;
            if (svCount > 0)
            {
                for (int i = 0; i < svCount; i++) // 서버 패밀리증가 값 비교
                {
                    int svF_idx = int.Parse(FamilyClass.json_sv_data_family[i].Obj["f_idx"].Str);
                    int svF_p_level = int.Parse(FamilyClass.json_sv_data_family[i].Obj["f_p_level"].Str);

                    // Caps f_p_level at 10 in the cache. Example: a server value of 12 is stored
                    // as "10".
                    if (svF_p_level > 10) // f_p_level의 값이 10보다 작거나 같도록
                    {
                        FamilyClass.json_sv_data_family[i].Obj["f_p_level"] = 10.ToString();
                    }

                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string key = GameDatabase.sb.Append("aFamily_money_lv").Append(svF_idx).ToString();
                    // f_level is replaced by a locally stored value kept under "aFamily_money_lv"
                    // plus the card index, and limited to 1 to 200. Example: 0 or less becomes 1,
                    // and 250 becomes 200.
                    int sc_money_Lv = EncryptedPlayerPrefs.GetInt(key);

                    if (sc_money_Lv <= 0)
                    {
                        sc_money_Lv = 1;
                    }
                    else if (sc_money_Lv >= 200)
                    {
                        // max 200
                        sc_money_Lv = 200;
                    }
                    FamilyClass.json_sv_data_family[i].Obj["f_level"] = sc_money_Lv.ToString();
                }
            }

            // Intro continues its loading chain with field items. In Game, the equipment view is
            // reinitialized only if its tab object exists and is active.
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                FieldItemListSender();
            }
            else if (SceneManager.GetActiveScene().name == "Game")
            {
                if (GameManager.equipTapObject != null && GameManager.equipTapObject.activeSelf)
                {
                    GameManager.equipInit_family.SetInitData();
                }
            }
            


            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {
        }
    }
    #endregion

    #region 가족카드 삭제 요청
    public void aFamilyDeleteSender(int fidx)
    {
        // Requests deletion of one family card by index. aFamilyListRecv uses this in Intro for
        // cards whose f_p_level is 0.
        NetworkBase m_request_p = NetworkBase.create(FamilyDeleteRecv, this);
        JSONObject obj = new JSONObject();

        obj.Add("CMDG", "family");
        obj.Add("CMD", "FamilyDelete");

        obj.Add("f_idx", fidx.ToString());

        InsertCount += 1;
        m_request_p.SendData(obj);
    }

    void FamilyDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
        {
        }
    }
    #endregion

    #region 시리얼넘버 확인
    public void CouponCheckSender(string cSerial)
    {
        // Without network reachability, the method returns before the loading UI opens and before
        // anything is sent.
        if (!InternetReachability())
        {
            return;
        }

        GameManager.gm.LoadingOpen("null");

        NetworkBase m_request_p = NetworkBase.create(CouponCheckRecv, this);
        JSONObject obj = new JSONObject();

        obj.Add("CMDG", "coupon");
        obj.Add("CMD", "CouponCheck");
        obj.Add("cp_serial", cSerial);
        m_request_p.SendData(obj);
    }

    /// <summary>
    /// Both branches pass the whole reply to GameManager.gm.CouponResultRecv, so any handling of
    /// success or failure happens there.
    /// </summary>
    void CouponCheckRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            GameManager.gm.CouponResultRecv(obj);
        }
        else
        {
            GameManager.gm.CouponResultRecv(obj);
        }
    }
    #endregion

    #region 보물창고

    /// <summary>
    /// 보물 정보를 처음 서버에 저장
    /// </summary>
    /// <param name="s_idx"></param>
    private void NewJewelryFirstSender(int s_idx)
    {
        NetworkBase m_request_p = NetworkBase.create(NewJewelryFirstSenderRecv, this);
        JSONObject obj = new JSONObject();

        // Sends the ten s_level values of the local record at position s_idx. This relies on
        // position and s_idx being equal, which JewelryJSonSetting guarantees.
        obj.Add("CMDG", "nsword");
        obj.Add("CMD", "ItemUpdate");
        obj.Add("s_idx", s_idx.ToString());
        for (int i = 1; i <= 10; i++)
        {
            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
            string textInt = GameDatabase.sb.Append("s_level").Append(i).ToString();
            obj.Add(textInt, NewJewelryDataBase.nJewelryData[s_idx].Obj[textInt].Str);
        }

        m_request_p.SendData(obj);
    }

    private void NewJewelryFirstSenderRecv(JSONObject obj)
    {
        // The counter goes down on failure as well as on success, so JewelryListSender runs once
        // the last reply of the batch arrives, whatever its result. Example: 5 records set the
        // count to 5, and the fifth reply brings it to 0.
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            jFirstSenderCnt--;
            if(jFirstSenderCnt <= 0)
            {
                JewelryListSender();
            }
        }
        else
        {
            jFirstSenderCnt--;
            if (jFirstSenderCnt <= 0)
            {
                JewelryListSender();
            }
        }

    }
    /// <summary>
    /// 데이터베이스에 보물창고 정보 세팅
    /// </summary>
    private void JewelryJSonSetting()
    {
        // Appends five records with s_idx 0 to 4, each with s_level1 to s_level10 set to "0". It
        // is called only when the local data is empty, so the records are not appended twice.
        for (int i = 0; i < 5; i++)
        {
            JSONObject hold = new JSONObject();
            hold.Add("s_idx", i.ToString());
            for (int j = 1; j <= 10; j++)
            {
                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                string textInt = GameDatabase.sb.Append("s_level").Append(j).ToString();
                hold.Add(textInt, "0");
            }

            NewJewelryDataBase.nJewelryData.Add(hold);
        }
    }
    /// <summary>
    /// 보물창고에 보물 리스트 가져옴
    /// </summary>
    public void NewJewelryListSender()
    {
        // Without network reachability, the method returns without sending.
        if (!InternetReachability())
        {
            return;
        }

        NetworkBase m_request_p = NetworkBase.create(NewJwelryListRecv, this);
        JSONObject obj = new JSONObject();

        obj.Add("CMDG", "nsword");
        obj.Add("CMD", "ItemList");
        m_request_p.SendData(obj);
    }

    /// <summary>
    /// NewJewelryListSender 에서 값을 받아 NewJewelryDataBase 에 데이터 입력
    /// </summary>
    /// <param name="obj"></param>
    private void NewJwelryListRecv(JSONObject obj)
    {
        int result = (int)obj["result"].Number;
        if (result == 1)
        {
            // The intro story text is shown as soon as a successful reply arrives, before any
            // treasure data is applied.
            Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad((int)IntroState.NewJewelryListSender)); // 데이터 베이스에 정보를 받아오기까지 하고 이야기 텍스트 출력

            
            // 보물창고 데이터가 비어 있으면 초기화
            if (NewJewelryDataBase.nJewelryData.Length == 0)
            {
                JewelryJSonSetting();
            }

            JSONArray newJewelrySvList = obj["SwordItemList"].Array;
            // An empty server list means no treasure records exist on the server yet. The counter
            // is set before the first send so that NewJewelryFirstSenderRecv can count the replies
            // down.
            if (newJewelrySvList.Length == 0)
            {//첫인서트.
                
                jFirstSenderCnt = NewJewelryDataBase.nJewelryData.Length;

                for (int i = 0; i < NewJewelryDataBase.nJewelryData.Length; i++)
                {
                    NewJewelryFirstSender(i);
                }
            }
            else
            {
                // Local records are matched to server entries by s_idx, and a match replaces the
                // local object with the server's. Local records without a match keep their values,
                // and server entries without a local match are ignored.
                for (int i = 0; i < NewJewelryDataBase.nJewelryData.Length; i++)
                {
                    int localIndex = int.Parse(NewJewelryDataBase.nJewelryData[i].Obj["s_idx"].Str);
                    for (int j = 0; j < newJewelrySvList.Length; j++)
                    {
                        int serverIndex = int.Parse(newJewelrySvList[j].Obj["s_idx"].Str);

                        if (localIndex == serverIndex)
                        {
                            NewJewelryDataBase.nJewelryData[i] = newJewelrySvList[j]; //받아온 json으로 새로 적용
                            break;
                        }
                    }
                }
                // Only the path where server records exist requests the sword list directly. The
                // first-insert path instead reaches JewelryListSender once all replies are
                // counted.
                NewJewelrySwordListSender();
            }
		}
		else
		{
		}
	}
	#endregion
}
