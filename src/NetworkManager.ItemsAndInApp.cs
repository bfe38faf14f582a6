/*
 * Builds JSON requests for the game server's item, ingredient, consumable, in-app purchase, map
 * and illustrator commands, and handles their replies. Each sender creates a NetworkBase bound to
 * its own receiver, fills CMDG, CMD and sometimes CMDGSUB plus fields, and sends the request. Each
 * receiver logs the reply and acts only when result is 1. In the Intro scene several receivers
 * send the next request, so loading runs as a chain: for example, aurora specials lead to map
 * info, which leads to ranks. List replies merge server counts into GameDatabase by keeping the
 * larger value. Purchases move step by step through the inAppIdx field, which the three pay
 * senders and InappPayRecv share. Where a receiver calls RecvCnt, its sender has added to
 * InsertCount; the day-ingredient insert, update and delete requests and the purchase requests do
 * neither.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;


using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Boomlagoon.JSON;
using ScottGarland;

public partial class NetworkManager : MonoBehaviour
{
	/// <summary>
	/// Requests the special aurora list; the reply either continues Intro loading or restarts the
	/// making list in the Game scene.
	/// </summary>
	public void AuroraSpecialListSender()
	{
        // NetworkBase.create binds the reply callback for this one request; every sender here
        // starts this way with its own receiver.
        NetworkBase NB = NetworkBase.create (AuroraSpecialListRecv, this);
		JSONObject send = new JSONObject ();

		send.Add ("CMDG", (JSONValue)"aurora");
		send.Add ("CMD", (JSONValue)"AuroraSpList");

        // InsertCount rises for each request sent, while the receiver calls RecvCnt only on the
        // result-1 path.
        InsertCount += 1;
		NB.SendData (send);
	}

	private void AuroraSpecialListRecv(JSONObject obj)
	{
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        // The result arrives as a JSON number and is cast to int; only 1 is handled, and any other
        // value falls into the empty branch.
        int result = (int)obj["result"].Number;

        if (result == 1)
		{ //성공
			// The array is stored in the static SpecialAurora field before either scene branch
			// runs, so it is in place before the next request or the popup restart.
			SpecialAurora.json_special_aurora = obj ["AuroraSpList"].Array;


            // In Intro this reply is one link of the loading chain; map info is requested only
            // after a successful reply here, and any other result sends nothing further.
            if (SceneManager.GetActiveScene().name == "Intro")
            {

                MapInfoListSender();

            }
            else if (SceneManager.GetActiveScene().name == "Game")
            {

                GameManager.making_popup.m_init.MakingListStart();
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else
		{ //실패
        }
    }

    /// <summary>
    /// Adds one field item count on the server; FieldItemListRecv calls it with iNum 0 for each
    /// index the server list lacks.
    /// </summary>
    public void FieldItemInsertSender(int iIdx, long iNum)
    {
        NetworkBase NB = NetworkBase.create(FieldItemInsertRecv, this);

        JSONObject send = new JSONObject();
        send.Add("CMDG", (JSONValue)"item");
        send.Add("CMD", (JSONValue)"ItemInsert");

        send.Add("i_idx", (JSONValue)iIdx);
        send.Add("i_num", (JSONValue)iNum.ToString()); //문자열로 십진수를 보냄


        InsertCount += 1;
        NB.SendData(send);
    }

    private void FieldItemInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;


        if (result == 1) //성공
        {
            // Only in the Game scene is the list fetched again after an insert; in Intro these
            // inserts are issued by FieldItemListRecv while it is already handling the list.
            if (SceneManager.GetActiveScene().name == "Game")
            {
                FieldItemListSender();
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }

    public void FieldItemUpdateSender(int iIdx, long iNum)
    {
        NetworkBase NB = NetworkBase.create(FieldItemUpdateRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"item");
        send.Add("CMD", (JSONValue)"ItemUpdate");

        send.Add("i_idx", (JSONValue)iIdx);
        // As in the insert request, the long count travels as a decimal string, and
        // FieldItemListRecv reads i_num back with long.Parse.
        send.Add("i_num", (JSONValue)iNum.ToString());

        InsertCount += 1;
        NB.SendData(send);
    }

    private void FieldItemUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {

            // Unlike the insert reply, the list is re-fetched here only in Intro; in Game a
            // successful update sends nothing further.
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                FieldItemListSender();
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }

    /// <summary>
    /// 데이리 던전 재료 건설하기
    /// </summary>
    public void DayItemInsert(int idx, string cnt)
    {
        // The index and the parsed count are kept in fields so DayItemInsertRecv can resend them
        // as an update. A cnt that is not an integer makes int.Parse throw before anything is
        // sent. These fields hold one pending insert, so a second call before the first reply
        // replaces them.
        daydg_inIdx = idx;
        daydg_inCnt = int.Parse(cnt);

        // The flag array is created on first use with 25 slots, so the retry path in
        // DayItemInsertRecv can index it only with idx 0 to 24.
        if(quriArrFailCnt == null)
        {
            quriArrFailCnt = new bool[25];
        }

        NetworkBase NB = NetworkBase.create(DayItemInsertRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"item");
        send.Add("CMDGSUB", (JSONValue)"ingredient");
        send.Add("CMD", (JSONValue)"ItemInsert");
        send.Add("i_idx", (JSONValue)idx);
        send.Add("i_num", (JSONValue)cnt);

        NB.SendData(send);
    }

    private void DayItemInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        // Result 1 needs no action, and results other than 0 and 1 do nothing. Result 0 flags the
        // stored index and resends the stored count as ItemUpdate; for example, DayItemInsert(4,
        // "10") answered with 0 sends DayItemUpdateSender(4, "10").
        switch (result)
        {
            case 1:
                break;
            case 0:
                quriArrFailCnt[daydg_inIdx] = true;

                Instance.DayItemUpdateSender(daydg_inIdx, daydg_inCnt.ToString());
                // The pending fields are cleared only on this retry path; after result 1 they keep
                // the last values until the next DayItemInsert.
                daydg_inIdx = 0;
                daydg_inCnt = 0;
                break;
        }
    }

    public void DayItemUpdateSender(int idx, string cnt)
    {
        NetworkBase NB = NetworkBase.create(DayItemUpdateRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"item");
        send.Add("CMDGSUB", (JSONValue)"ingredient");
        send.Add("CMD", (JSONValue)"ItemUpdate");
        send.Add("i_idx", (JSONValue)idx);
        send.Add("i_num", (JSONValue)cnt);

        NB.SendData(send);
    }

    private void DayItemUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {

        }
        else //실패
        {

        }
    }

    /// <summary>
    /// Removes one ingredient entry by index; unlike insert and update it sends no count.
    /// </summary>
    public void DayItemDeleteSender(int idx)
    {
        NetworkBase NB = NetworkBase.create(DayItemDeleteRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"item");
        send.Add("CMDGSUB", (JSONValue)"ingredient");
        send.Add("CMD", (JSONValue)"ItemDelete");
        send.Add("i_idx", (JSONValue)idx);


        NB.SendData(send);
    }

    private void DayItemDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {

        }
        else //실패
        {

        }
    }
    /// <summary>
    /// Uses the same item group and ItemList command as FieldItemListSender; the ingredient
    /// subgroup is what sets this request apart.
    /// </summary>
    public void DayItemListSender()
    {
        NetworkBase NB = NetworkBase.create(DayItemListRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"item");
        send.Add("CMDGSUB", (JSONValue)"ingredient");
        send.Add("CMD", (JSONValue)"ItemList");

        InsertCount += 1;
        NB.SendData(send);
    }

    private void DayItemListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {
            int cnt;

            // Only the Intro scene copies server counts into the DayDungeonItem table; in other
            // scenes the reply goes straight to saving.
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                cnt = obj["ItemList"].Array.Length;

                for (int i = 0; i < cnt; ++i)
                {
                    // The server's i_idx arrives as a string and is parsed, while the table's
                    // i_idx is a JSON number, so both are compared as ints. For example, a server
                    // entry with i_idx "3" and i_num "12" sets i_cnt to "12" on every table entry
                    // whose i_idx is 3.
                    int key = int.Parse(obj["ItemList"].Array[i].Obj["i_idx"].Str);
                    string value = obj["ItemList"].Array[i].Obj["i_num"].Str;

                    // Each server entry scans the whole table, so every matching table entry is
                    // overwritten, not just the first one.
                    int cntt = GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array.Length;

                    for (int j = 0; j < cntt; ++j)
                    {
                        int j_i_idx = (int)GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[j].Obj["i_idx"].Number;

                        if (j_i_idx == key)
                        {
                            GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[j].Obj["i_cnt"] = value;
                        }
                    }
                }
            }

            // The save runs on every successful reply, whatever the scene.
            GPGServiceDataManager.DayDungeonItemClaSave();

            if (SceneManager.GetActiveScene().name == "Intro")
            {
                // The Intro chain continues with the family list only after the save.
                aFamilyListSender();
            }


            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }

    /// <summary>
    /// 전설 몬핵 스타터 리스트 불러오기
    /// </summary>
    public void FieldItemListSender()
    {
        NetworkBase NB = NetworkBase.create(FieldItemListRecv, this);

        JSONObject send = new JSONObject();
        send.Add("CMDG", (JSONValue)"item");
        send.Add("CMD", (JSONValue)"ItemList");

        InsertCount += 1;
        NB.SendData(send);
    }

    private void FieldItemListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {
            // In Intro, the server list is merged into userData13 and any missing indexes are
            // created on the server.
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                List<int> Idlist = new List<int>();

                JSONArray jarry = obj["ItemList"].Array;

                for (int i = 0; i < jarry.Length; ++i)
                {
                    int key = int.Parse(jarry[i].Obj["i_idx"].Str);
                    string value = jarry[i].Obj["i_num"].Str;

                    // The local value is kept unless the server's is larger: local 5 and server 8
                    // gives 8, while local 10 and server 8 stays 10. Both values must parse as
                    // long, or long.Parse throws.
                    long dbValue = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", key));

                    if (dbValue < long.Parse(value))
                    {
                        GameDatabase.GetInstance().DictionarySetData("userData13", key, value);
                    }

                    Idlist.Add(key);
                }

                // Indexes 0 to 25 are checked, and each one absent from the reply is inserted with
                // count 0 as its own request that adds to InsertCount. Server indexes outside this
                // range are merged above but never inserted here.
                for (int i = 0; i < 26; ++i)
                {
                    bool flag_exist = false;

                    for (int k = 0; k < Idlist.Count; k++)
                    {
                        if (i == Idlist[k])
                        {
                            flag_exist = true;
                            break;
                        }
                    }

                    if (flag_exist == false)
                    {
                        FieldItemInsertSender(i, 0);
                    }

                }


            }
            

            // MakingCountRefresh runs after the merge above, then the Intro chain continues with
            // the aurora list.
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                GameDatabase.GetInstance().MakingCountRefresh();

                AuroraListSender();
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }


    /// <summary>
    /// Inserts one consumable count under the use subgroup; ConsumeItemListRecv calls it for slots
    /// the server list lacks.
    /// </summary>
    public void ConsumeItemInsertSender(int iIdx, int iNum)
    {
        NetworkBase NB = NetworkBase.create(ConsumeItemInsertRecv, this);

        JSONObject send = new JSONObject();
        send.Add("CMDG", (JSONValue)"item");
        send.Add("CMDGSUB", (JSONValue)"use");
        send.Add("CMD", (JSONValue)"ItemInsert");

        send.Add("i_idx", (JSONValue)iIdx);
        send.Add("i_num", (JSONValue)iNum.ToString()); //문자열로 십진수를 보냄


        InsertCount += 1;
        NB.SendData(send);
    }

    private void ConsumeItemInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;


        if (result == 1) //성공
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }

    public void ConsumeItemUpdateSender(int iIdx, int iNum)
    {
        NetworkBase NB = NetworkBase.create(ConsumeItemUpdateRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"item");
        send.Add("CMDGSUB", (JSONValue)"use");
        send.Add("CMD", (JSONValue)"ItemUpdate");

        send.Add("i_idx", (JSONValue)iIdx);
        send.Add("i_num", (JSONValue)iNum.ToString());

        InsertCount += 1;
        NB.SendData(send);
    }
    private void ConsumeItemUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {

            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }

    public void ConsumeItemListSender()
    {
        NetworkBase NB = NetworkBase.create(ConsumeItemListRecv, this);

        JSONObject send = new JSONObject();
        send.Add("CMDG", (JSONValue)"item");
        send.Add("CMD", (JSONValue)"ItemList");
        send.Add("CMDGSUB", (JSONValue)"use");

        InsertCount += 1;
        NB.SendData(send);
    }

    private void ConsumeItemListRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {
            // Unlike the field and ingredient list handlers, this merge runs in every scene; only
            // the follow-up request is limited to Intro.
            JSONArray jarry = obj["ItemList"].Array;

            // Slots 0 to 6 inclusive, seven in all, are matched by parsing each entry's i_idx. The
            // first match wins, and as in FieldItemListRecv the larger of the local and server
            // counts is kept.
            for (int i = 0; i <= 6; i++)
            {
                bool flag_exist = false;

                for (int j = 0; j < jarry.Length; j++)
                {
                    int iIdx = int.Parse(jarry[j].Obj["i_idx"].Str);

                    if (i == iIdx)
                    {
                        string value = jarry[j].Obj["i_num"].Str;
                        
                        int dbValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", i));

                        if (dbValue < int.Parse(value))
                        {
                            GameDatabase.GetInstance().DictionarySetData("userData21", i, value);
                        }
                        flag_exist = true;
                        break;
                    }

                }

                // A slot the server lacks keeps its local value, written back after an int round
                // trip (a stored "007" becomes "7"). That value, not zero, is then inserted on the
                // server.
                if (flag_exist == false)
                {
                    int defaultVal = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData21", i));
                    GameDatabase.GetInstance().DictionarySetData("userData21", i, defaultVal.ToString());

                    ConsumeItemInsertSender(i, defaultVal);
                }
            }


            if (SceneManager.GetActiveScene().name == "Intro")
            {
                SkillInfoListSender();
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);

        }
        else //실패
        {

        }
    }



    #region :::::::::::::::::::::: InaPP ::::::::::::::::::::::::::::::

    // 결제 요청/응답 로그
    public void InappPayLogSender(string _payload, int _state)
    {
        NetworkBase NB = NetworkBase.create(InappPayLogRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"inapp");
        send.Add("CMD", (JSONValue)"InappPayLog");

        // State 3 is the log sent from InappPayRecv after consumption. It adds the InappPayCheck
        // command and sets _payState so that InappPayLogRecv inspects pay_num in the reply.
        if (_state == 3)
        {
            send.Add("CMD", (JSONValue)"InappPayCheck");
            _payState = 3;
        }

        send.Add("in_payload", (JSONValue)_payload);
        send.Add("in_state", (JSONValue)_state);

        // Entries 0 to 44 of userData0 go along as data0 to data44 with every log, whatever the
        // state.
        for (int i = 0; i < 45; ++i)
        {
            string val = GameDatabase.GetInstance().DictionaryGetData("userData0", i);
            send.Add("data" + i, (JSONValue)val);
        }


        NB.SendData(send);
    }

    private void InappPayLogRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {
            // Only a reply to a state-3 log is inspected: pay_num "1" fires the FirstPurchase
            // analytics event, and _payState then returns to 0.
            if (_payState == 3)
            {
                if (obj["pay_num"].Str == "1")
                {
                    GameDatabase.GetInstance().AnalyticsCustomEvent("FirstPurchase");
                }

                _payState = 0;
            }


        }
        else //실패
        {

            
        }
    }

    //결제 요청
    public void InappPaySender1(int idx, int s_idx, string pId)
    {
        string appOS = "A";
        appOS = "A";

        // If IsDeviceAppInstalled reports true, Hackprogram runs and no request is sent; without a
        // connection the method also returns before sending.
        bool flag = GameDatabase.GetInstance().IsDeviceAppInstalled();

        //핵체크
        if (flag == true)
        {
            GameDatabase.GetInstance().Hackprogram();
            return;
        }

        if(InternetReachability() == false)
        {
            return;
        }

        NetworkBase NB = NetworkBase.create(InappPayRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"inapp");
        send.Add("CMD", (JSONValue)"InappPay");

        // inAppIdx is the step that InappPayRecv switches on. purId is kept for the store purchase
        // and the final bookkeeping, and the same product id is copied to
        // GoogleIABEventListener.nowId.
        inAppIdx = idx;
        purId = pId;

        Prime31.GoogleIABEventListener.nowId = pId;

        send.Add("os", (JSONValue)appOS);
        send.Add("idx", (JSONValue)idx);
        send.Add("s_idx", (JSONValue)s_idx);

        // mPayLoad is reset to the literal string "null" until the step-1 reply supplies the
        // server payload.
        mPayLoad = "null";

        NB.SendData(send);
    }

    //구매 성공후(payLoad 값 얻어옴)
    public void InappPaySender2(int idx, int s_idx, string token, string signature)
    {
        // Sent with the store's token and signature, together with the payload stored from the
        // step-1 reply. Its reply is handled under the idx given here, and case 2 continues to
        // consumption.
        inAppIdx = idx;

        string appOS = "A";
        appOS = "A";

        NetworkBase NB = NetworkBase.create(InappPayRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"inapp");
        send.Add("CMD", (JSONValue)"InappPay");
        send.Add("os", (JSONValue)appOS);
        send.Add("idx", (JSONValue)idx);
        send.Add("in_payload", (JSONValue)mPayLoad);

        send.Add("in_token", (JSONValue)token);
        send.Add("in_signature", (JSONValue)signature);

        NB.SendData(send);
    }

    //컨슘 요청
    public void InappPaySender3(int idx, int s_idx)
    {
        // Called from case 2 of InappPayRecv with idx 3 and s_idx 1; only the step and the stored
        // payload are sent.
        inAppIdx = idx;

        string appOS = "A";
        appOS = "A";

        NetworkBase NB = NetworkBase.create(InappPayRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"inapp");
        send.Add("CMD", (JSONValue)"InappPay");
        send.Add("os", (JSONValue)appOS);
        send.Add("idx", (JSONValue)idx);
        send.Add("in_payload", (JSONValue)mPayLoad);

        NB.SendData(send);

    }

    /// <summary>
    /// The branch comes from inAppIdx, the step this client last sent, not from anything in the
    /// reply. When the senders pass 1 and then 2: case 1 starts the store purchase, case 2 sends
    /// InappPaySender3(3, 1), and case 3 hands the product to purchaseSucceededSetData, logs with
    /// state 3 and clears the pending fields.
    /// </summary>
    private void InappPayRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {
            switch (inAppIdx)
            {
                case 1: //결제요청
                    {
                        // ShowAdView is set true at this step and false in steps 2 and 3.
                        Singleton<GPGSMng>.GetInstance.uADMng.ShowAdView = true;

                        mPayLoad = obj["payload"].Str;
                        // The reply's payload goes to purchaseProduct with the product id kept by
                        // InappPaySender1; mPayLoad holds the same value for steps 2 and 3.
                        Prime31.GoogleIAB.purchaseProduct(purId, obj["payload"].Str);  //payLoad 값 얻어옴
                    }
                    break;
                case 2: //payLoad Save, Consume 요청
                    {
                        Singleton<GPGSMng>.GetInstance.uADMng.ShowAdView = false;

                        // Here inAppIdx + 1 is 3, so the next reply lands in case 3.
                        InappPaySender3(inAppIdx + 1, 1);    //inapp_pay_sender
                    }
                    break;
                case 3: //Consume 완료
                    {
                        Singleton<GPGSMng>.GetInstance.uADMng.ShowAdView = false;

                        GameDatabase.GetInstance().AnalyticsBuySuccess(purId, Prime31.GoogleIABEventListener.purToken, Prime31.GoogleIABEventListener.purSnt);

                        GameManager.gm.purchaseSucceededSetData(purId, string.Empty);
                        // The log reads mPayLoad before the resets below clear it, which is why
                        // this call comes first.
                        InappPayLogSender(mPayLoad, 3);

                        inAppIdx = 0;
                        mPayLoad = string.Empty;
                        purId = string.Empty;
                    }
                    break;
            }
        }
        else
        {
        }    
    }

    #endregion


    #region :::::::::::::::::::::: MemberInfo ::::::::::::::::::::::::::::::

    public void MapInfoListSender()
    {
        NetworkBase NB = NetworkBase.create(MapInfoRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"member");
        send.Add("CMD", (JSONValue)"MapInfo");

        InsertCount += 1;
        NB.SendData(send);
    }

    private void MapInfoRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                JSONObject prevGameObj = null;
                // A locally stored userAllData blob takes precedence: its userData1 value object
                // is used, and the server's MapInfo is used only when nothing is stored.
                if (EncryptedPlayerPrefs.GetString("userAllData") != string.Empty)
                {
                    prevGameObj = JSONObject.Parse(EncryptedPlayerPrefs.GetString("userAllData")).GetObject("userData1").GetObject("value");
                }

                if (prevGameObj == null)
                {

                    for (int i = 0; i < 5; ++i)
                    {

                        if (obj["MapInfo"].Obj["data" + i] != null)
                        {
                            string val = obj["MapInfo"].Obj["data" + i].Str;

                            // Each of data0 to data4 that is present is clamped at zero before
                            // being stored in userData1. data3 is parsed as a BigInteger so values
                            // beyond the int range are accepted, while the others use int.Parse.
                            // For example, data3 "-5" is stored as "0", while data0 "12" stays
                            // "12".
                            if (i == 3)
                            {
                                BigInteger val2 = new BigInteger(val);
                                if (val2 < 0)
                                {
                                    val = "0";
                                }
                            }
                            else
                            {
                                if (int.Parse(val) < 0)
                                {
                                    val = "0";
                                }
                            }

                            GameDatabase.GetInstance().DictionarySetData("userData1", i, val);
                        }

                    }

                }
                else
                {
                    for (int i = 0; i < 5; ++i)
                    {

                        if (prevGameObj["data" + i] != null)
                        {
                            string val = prevGameObj["data" + i].Str;

                            // This is the same clamping as in the server branch, applied to the
                            // locally saved values.
                            if (i == 3)
                            {
                                BigInteger val2 = new BigInteger(val);
                                Debug.Log("3, val:" + val2 + ", m_val : " + val);
                                if (val2 < 0)
                                {
                                    val = "0";
                                }
                            }
                            else
                            {
                                Debug.Log(i + ", val:" + val);
                                if (int.Parse(val) < 0)
                                {
                                    val = "0";
                                }
                            }

                            GameDatabase.GetInstance().DictionarySetData("userData1", i, val);
                        }
                        
                    }
                }


                // InitFieldMonsterCount runs once userData1 is filled from either source, then the
                // Intro chain moves on to ranks.
                GameDatabase.GetInstance().gInfoValue.InitFieldMonsterCount();

                RankListSender();
            }

            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }

    /// <summary>
    /// 모든 몬스터 핵이나 스타터의 정보를 업데이트한다.
    /// </summary>
    public void MkItemInfoUpdateSender()
    {
        // Indexes 0 to 26 inclusive are read from userData13, and each positive count is sent as
        // its own ItemUpdate request; zero or negative counts are never sent from here.
        for (int i = 0; i <= 26; ++i)
        {
            long dbValue = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", i));

            if (dbValue > 0)
            {
                FieldItemUpdateSender(i, dbValue);
            }

            
        }
    }
 
    //맵정보
    public void MapInfoUpdateSender()
    {
        NetworkBase NB = NetworkBase.create(MapInfoUpdateRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"member");
        send.Add("CMD", (JSONValue)"MapUpdate");

        // The five entries data0 to data4 of userData1 are sent as strings; these are the same
        // keys MapInfoRecv reads back.
        for (int i = 0; i < 5; ++i)
        {
            string val = GameDatabase.GetInstance().DictionaryGetData("userData1", i);
            send.Add("data" + i, (JSONValue)val);
        }

        InsertCount += 1;
        NB.SendData(send);
    }

    private void MapInfoUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }
    #endregion
   
    #region :::::::::::::::::::::: Illustrator ::::::::::::::::::::::::::::::

    /// <summary>
    /// Adds one illustrator entry with every field sent as a string; i_point is always the fixed
    /// string "0".
    /// </summary>
    public void IllustratorInsertSender(int ilIdx, int ilNum, int ilPt, int ireceive, int irelic)
    {
        NetworkBase NB = NetworkBase.create(IllustratorInsertRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"illustrator");
        send.Add("CMD", (JSONValue)"IlluInsert");
        send.Add("i_idx", (JSONValue)ilIdx.ToString());
        send.Add("i_num", (JSONValue)ilNum.ToString());
        send.Add("i_point", (JSONValue)"0");
        send.Add("i_receive", (JSONValue)ireceive.ToString());
        send.Add("i_relic", (JSONValue)irelic.ToString());

        InsertCount += 1;

        NB.SendData(send);
    }
    private void IllustratorInsertRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }
    public void IllustratorUpdateSender(int ilIdx, int ilNum, int ilPt, int ireceive, int irelic)
    {

        NetworkBase NB = NetworkBase.create(IllustratorUpdateRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"illustrator");
        send.Add("CMD", (JSONValue)"IlluUpdate");
        send.Add("i_idx", (JSONValue)ilIdx.ToString());
        send.Add("i_num", (JSONValue)ilNum.ToString());
        send.Add("i_point", (JSONValue)"0");
        send.Add("i_receive", (JSONValue)ireceive.ToString());
        send.Add("i_relic", (JSONValue)irelic.ToString());



        InsertCount += 1;
        NB.SendData(send);
    }

    private void IllustratorUpdateRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }



    /// <summary>
    /// Unlike insert and update, this request sends i_idx as a JSON number rather than a string.
    /// </summary>
    public void IllustratorDeleteSender(int ilIdx)
    {

        NetworkBase NB = NetworkBase.create(IllustratorDeleteRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"illustrator");
        send.Add("CMD", (JSONValue)"IlluDelete");
        send.Add("i_idx", (JSONValue)ilIdx);


        InsertCount += 1;
        NB.SendData(send);
    }
    private void IllustratorDeleteRecv(JSONObject obj)
    {
        RecvLog(MethodBase.GetCurrentMethod().Name, obj);

        int result = (int)obj["result"].Number;

        if (result == 1) //성공
        {
            RecvCnt(MethodBase.GetCurrentMethod().Name);
        }
        else //실패
        {

        }
    }


    /// <summary>
    /// Requests the illustrator list; like the other list requests, it adds to InsertCount before
    /// sending.
    /// </summary>
    public void IllustratorListSender()
    {
        NetworkBase NB = NetworkBase.create(IllustratorListRecv, this);

        JSONObject send = new JSONObject();

        send.Add("CMDG", (JSONValue)"illustrator");
        send.Add("CMD", (JSONValue)"IlluList");



        InsertCount += 1;
        NB.SendData(send);
    }
   #endregion
}
