/*
 * Exchanges player state with the game server over the JSON network layer, in sender and receiver
 * pairs. Each sender builds a JSONObject with a CMDG group and a CMD name, binds its receiver
 * through NetworkBase.create, and sends it. Each receiver reads an integer "result" and acts only
 * when it is 1. The bulk upload senders add one to the shared InsertCount, and their receivers
 * call RecvCnt with their own method name. Data moves between the replies and the GameDatabase
 * dictionaries, where each table is a "userDataN" key plus an integer slot holding a string.
 */
using System;
using System.Text;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using System.Security.Cryptography;


public partial class NetworkManager : MonoBehaviour {

	///////////////////이벤트////////////////////////////////////
	void MountReceiveCheckRecv ( JSONObject obj ) {
		// Logs the raw reply under this method's name, then refreshes member data only on success;
		// other results are ignored.
		RecvLog( System.Reflection.MethodBase.GetCurrentMethod().Name, obj );
		int result = ( int )obj[ "result" ].Number;
		if (result == 1)
		{
			GetMemberData();
		}
		else {
		}
	}
	//////////일일단위 ////////////////////
	public void WeekGetSender()
	{
		NetworkBase thisNetWork = NetworkBase.create(WeekGetRecv,this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG","member");
		sendJson.Add("CMD","WeekReceiveCheck");
		sendJson.Add("CO","JP");

		// The payload is the same as WeekGet24HourSender's, so the two differ only in how the
		// reply is handled.
		thisNetWork.SendData(sendJson);

	}

	void WeekGetRecv(JSONObject obj)
	{
		RecvLog( System.Reflection.MethodBase.GetCurrentMethod().Name, obj );
		int result = ( int )obj[ "result" ].Number;
		if (result == 1)
		{
			// Outside the Game scene a successful reply has no effect here.
			if(SceneManager.GetActiveScene().name == "Game")	// 게임화면에서 실행
			{
				GameManager.gm.WeekMonthSetting();
			}
		}
		else {
		}
	}

	//24시간 단위
	public void WeekGet24HourSender()
	{
		NetworkBase thisNetWork = NetworkBase.create(WeekGet24HourRecv, this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG", "member");
		sendJson.Add("CMD", "WeekReceiveCheck");
		sendJson.Add("CO", "JP");

		thisNetWork.SendData(sendJson);
	}

	/// <summary>
	/// Calls GetMemberData whether or not the result is 1, so member data is refreshed after every
	/// reply.
	/// </summary>
	void WeekGet24HourRecv(JSONObject obj)
	{
		RecvLog( System.Reflection.MethodBase.GetCurrentMethod().Name, obj );
		int result = ( int )obj[ "result" ].Number;

		if (result == 1)
		{
			GetMemberData();
		}
		else
		{
			GetMemberData();
		}
	}

	void UserDataSetDic(JSONObject obj)
	{
		// Copies chosen fields of the reply's memberData object into the matching slots of
		// userData0. Each field must exist and be a string, or the Str lookups fail.
		string userData15  = obj ["memberData"].Obj ["data15"].Str;
		// 코스튬 중
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 15, userData15);
		// Slots 17 and 18 are set to "1" right after the values for slots 15 and 16 are stored.
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 17, "1");

		string userData16  = obj ["memberData"].Obj ["data16"].Str;
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 16, userData16);
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 18, "1");

		string userData35  = obj ["memberData"].Obj ["data35"].Str;
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 35, userData35);

		string userData3  = obj ["memberData"].Obj ["data3"].Str;
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 3, userData3);

		string userData4 = obj ["memberData"].Obj ["data4"].Str;
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 4, userData4);

		string userData26  = obj ["memberData"].Obj ["data26"].Str;
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 26, userData26);

		string userData44  = obj ["memberData"].Obj ["data44"].Str;
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 44, userData44);

		string userData1  = obj ["memberData"].Obj ["data1"].Str;
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 1, userData1);

		string userData22  = obj ["memberData"].Obj ["data22"].Str;
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 22, userData22);

		string userData28  = obj ["memberData"].Obj ["data28"].Str;
		GameDatabase.GetInstance ().DictionarySetData ("userData0", 28, userData28);

		// Slot 25 is not among the slots copied above, so the touch count comes from whatever was
		// already stored. int.Parse throws if that value is not an integer string.
		GameDatabase.GetInstance ().gInfoValue.myTouchCount = int.Parse(GameDatabase.GetInstance ().DictionaryGetData ("userData0", 25));
	}

	//////////////로그 받아오기 데이터가 있는지 없는지 ( 있으면 박스 지급 창 띄어줌 )///////////////
	public void ThankBoxSender(){
		NetworkBase thisNetWork = NetworkBase.create(ThankBoxRecv,this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG","member");
		sendJson.Add("CMD","TimeGiftGet");

		// Maps the app country to a lowercase code, and any country other than KR or JP falls back
		// to "en". GetMemberInfo_JSONOBJECT uses the same mapping.
		if (AppCountry () == "KR") {
			sendJson.Add ("m_country", "kr");
		} else if (AppCountry () == "JP") {
			sendJson.Add ("m_country", "jp");
		} else {
			sendJson.Add ("m_country", "en");
		}
		thisNetWork.SendData(sendJson);
	}

	void ThankBoxRecv(JSONObject obj)
	{
		RecvLog( System.Reflection.MethodBase.GetCurrentMethod().Name, obj );
		int result = ( int )obj[ "result" ].Number;

		if (result == 1) {
            mi_time_gift = ( int )obj[ "gift_idx" ].Number;

			System.DateTime bonobono1 = System.DateTime.Parse(obj["get_time"].Str);
			// Converts the server's get_time into whole seconds after the parsed reference time
			// and keeps it in mi_time_gift_time next to the gift index.
			System.TimeSpan diff = bonobono1 - System.DateTime.Parse("1970-01-01 09:00:00");
			mi_time_gift_time = ( int)diff.TotalSeconds;

            // The pending callback runs only on success. The next line clears it on both paths, so
            // it cannot fire again on a later reply.
            VoidDelegate.netSendeAction();
        }else{
			Debug.Log("error : " + obj);
		}
		VoidDelegate.netSendeAction = null;
	}
	
	public void EventSender(){
		NetworkBase thisNetWork = NetworkBase.create(EventRecv,this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG", "event");
		sendJson.Add("CMD", "EventAccess");
		// The event request always sends the fixed country value "kr", whatever AppCountry
		// returns.
		sendJson.Add ("m_country", "kr");

		thisNetWork.SendData(sendJson);
	}

	void EventRecv(JSONObject obj)
	{
		RecvLog( System.Reflection.MethodBase.GetCurrentMethod().Name, obj );
		int result = ( int )obj[ "result" ].Number;

		if (result == 1) {
			// The "Event_Login" analytics event is recorded only when the eventCheck array has at
			// least one entry.
			int eventLegnth = obj ["eventCheck"].Array.Length;
			if (eventLegnth > 0) {
				GameDatabase.GetInstance ().AnalyticsCustomEvent ("Event_Login");
			}
		} else {
		}
    }

    public void IntroducerSender(string chuchun ) {
		// Without connectivity it returns silently: no loading screen opens and no result is
		// reported.
		if ( !InternetReachability() ) {
			return;
		}
        if (introducerBool) {
            GameManager.gm.RecommenderResult(-85); //이미 실행한, -85으로 배정함, 현재 서버에서 검색어가 없습니다 -32018
            return;
        }
        GameManager.gm.LoadingOpen("null");
		NetworkBase thisNetWork = NetworkBase.create(IntroducerRecv, this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG", "member");
		sendJson.Add("CMD", "IntroducerInsert");
        sendJson.Add("m_introducer", chuchun);
        thisNetWork.SendData(sendJson);
    }

    /// <summary>
    /// The introducer flag is set only on success while the Game scene is active. A failure code is
    /// passed on unchanged to RecommenderResult, but only in the Game scene.
    /// </summary>
    void IntroducerRecv(JSONObject obj) {
        RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
		int result = ( int )obj[ "result" ].Number;

        if (result == 1) {
			if(SceneManager.GetActiveScene().name == "Game")
			{
                GameManager.gm.RecommenderResult(1);
                introducerBool = true;
            }
        }else if (SceneManager.GetActiveScene().name == "Game"){
			GameManager.gm.RecommenderResult(result);
		}
	}
	////////


	// ///////////////////////게임 데이터 보내주기////////////////////////////////////
	public void FirstUserInfoAllSender(){
		// Queues a full first upload of local state, one request per record, with no waiting
		// between sends.
		UserInfoSender();
		SkillUpdateSender();
		StatUpdateSender();

		MapInfoUpdateSender();

		// Slot 0 of each costume table userData17 to userData20 is read as that table's flag. Each
		// slot from 1 upward that equals 1 is sent as an owned costume, together with that flag.
		int[] costumeOpenCheckArr = new int[4];
		costumeOpenCheckArr[0] = int.Parse(GameDatabase.GetInstance().DictionaryGetData( "userData17", 0 ));
		costumeOpenCheckArr[1] = int.Parse(GameDatabase.GetInstance().DictionaryGetData( "userData18", 0 ));
		costumeOpenCheckArr[2] = int.Parse(GameDatabase.GetInstance().DictionaryGetData( "userData19", 0 ));
		costumeOpenCheckArr[3] = int.Parse(GameDatabase.GetInstance().DictionaryGetData( "userData20", 0 ));

		// The first table covers slots 1 to 58 and the other three cover slots 1 to 39. For
		// example, if userData18 slot 0 and slot 5 are both "1", this sends CostumeInsertSender(2,
		// 5, 1).
		for ( int i = 1; i < 59; i++ ) {
			int cmpValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData( "userData17", i ));
			if ( cmpValue == 1 ) {
				if ( costumeOpenCheckArr[0] == 1 ) {
					CostumeInsertSender( 1, i, 1 );
				} else {
					CostumeInsertSender( 1, i, 0 );
				}
			}
		}
		for ( int i = 1; i < 40; i++ ) {
			int cmpValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData( "userData18", i ));
			if ( cmpValue == 1 ) {
				if ( costumeOpenCheckArr[1] == 1 ) {
					CostumeInsertSender( 2, i, 1 );
				} else {
					CostumeInsertSender( 2, i, 0 );
				}
			}
		}
		for ( int i = 1; i < 40; i++ ) {
			int cmpValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData( "userData19", i ));
			if ( cmpValue == 1 ) {
				if ( costumeOpenCheckArr[2] == 1 ) {
					CostumeInsertSender( 3, i, 1 );
				} else {
					CostumeInsertSender( 3, i, 0  );
				}
			}
		}
		for ( int i = 1; i < 40; i++ ) {
			int cmpValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData( "userData20", i ));
			if ( cmpValue == 1 ) {
				if ( costumeOpenCheckArr[3] == 1 ) {
					CostumeInsertSender( 4, i, 1 );
				} else {
					CostumeInsertSender( 4, i, 0 );
				}
			}
		}

		// For each of 152 illustrations, the rating for index i is read from position i+1 of
		// illust_rating. The value sent is count times rating, so a count of 3 with a rating of 20
		// sends 60. Only entries with a positive count are sent.
		for ( int i = 0; i < 152; i++ ) {
			int illust_Cnt = int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData5", i ) );
			int unit_Cost = int.Parse( GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[i+1] );
			int illust_Lv = int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData6", i ) );
			int illust_Open = int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData15", i ) );
			if( illust_Cnt > 0 ){
				IllustratorInsertSender( i, illust_Cnt, illust_Cnt * unit_Cost, illust_Lv, illust_Open );
			}
		}

		// Uploads every quest up to QuestAllCnt. The mission string comes from userData11 and the
		// level from userData10.
		int questMaxLv = GameDatabase.GetInstance().gInfoValue.QuestAllCnt;
		for ( int i = 0; i < questMaxLv; i++ ) {
			string questMission = GameDatabase.GetInstance().DictionaryGetData( "userData11", i );
			int questLv = int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData10", i ) );
			if ( questLv >= int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[i]) ) {
				questLv = questLv;
			}
			QuestInsertSender( i, questMission, 0 , questLv );
		}

		// All 40 relic slots are inserted, even at level 0. UserAllDataSaveRecv, by contrast, only
		// updates relics with a positive level.
		for ( int i = 0; i < 40; i++ ) {
			int levelBuy = int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData3", i ) );
			RelicInsertSender(i,levelBuy);
		}

		for ( int i = 0; i < 37; i++ ) {
			aFamilyInsertSender(i,0);
		}

		// Consume items 0 to 3 are sent only when their stored count is positive. Items 4 to 6 are
		// always inserted with 0.
		for ( int i = 0; i < 4; i++ ) {
			int value = int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData21", i ));
			if(value > 0) {
				ConsumeItemInsertSender(i,value);
			}
		}

		for ( int i = 4; i <= 6; i++ ) {
			ConsumeItemInsertSender(i,0);
		}

		// Field items 0 to 26, 27 slots in all, are parsed as long and sent only when positive.
		for ( int i = 0; i <= 26; i++ ) {
			long value = long.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData13", i ));
			if(value>0){
				FieldItemInsertSender(i,value);
			}
		}

		// These two GameDatabase calls run before the aurora loop, which then sends the rare type
		// strings of userData12 slots 0 to 4.
		GameDatabase.GetInstance().MakingCountRefresh();

		GameDatabase.GetInstance().OoraMakingValueDicIn();

		for ( int i = 0; i < 5; i++ ) {
			string outRareType = GameDatabase.GetInstance().DictionaryGetData( "userData12", i );
			AuroraInsertSender(i,outRareType,0);
		}
	}
		
	/// <summary>
	/// Builds the SigninId payload shared by the foreground refresh, the recovery request and the
	/// full save.
	/// </summary>
	JSONObject GetMemberInfo_JSONOBJECT(){
		JSONObject sendJson = new JSONObject();
		sendJson.Add("CMDG", "member");
		sendJson.Add("CMD", "SigninId");
		string Platform = "A";
		sendJson.Add("m_id", UserId());
		sendJson.Add("m_push_os", "A");

		int pushyn = PlayerPrefs.GetInt("option_push");
		// A push key is sent only when the option_push preference is 1 and the app country is KR.
		// Otherwise the key is an empty string.
		if (pushyn == 1 && Instance.AppCountry() == "KR")
		{
			sendJson.Add("m_push_key", PlayerPrefs.GetString("registrationId"));
		}
		else
		{
			sendJson.Add("m_push_key", string.Empty);
		}

		if (AppCountry () == "KR") {
			sendJson.Add ("m_country", "kr");
		} else if (AppCountry () == "JP") {
			sendJson.Add ("m_country", "jp");
		} else {
			sendJson.Add ("m_country", "en");
		}

		sendJson.Add("m_device_id", DeviceId());
		return sendJson;
	}

	///////////// 유저 리프레쉬 끝  ///////////////
	public void OnApplicationForground()
	{
		NetworkBase thisNetWork = NetworkBase.create(OnApplicationForgroundRecv, this);

		JSONObject sendJson = GetMemberInfo_JSONOBJECT();

		thisNetWork.SendData(sendJson);
	}

	/// <summary>
	/// Unlike most receivers here, this one does not call RecvLog. On success it requests member
	/// data, jewelry purchases and the city list, then closes the loading screen.
	/// </summary>
	void OnApplicationForgroundRecv(JSONObject obj)
	{
		int result = ( int )obj[ "result" ].Number;
		if (result == 1)
		{
			Instance.GetMemberData();	// 멤버 데이터를 가저옴
			Instance.JewelryBuyListSender(1);
			Instance.CityListSender();
			GameManager.gm.LoadingClose();
		}
		else {
		}
	}

	// 정보 복구 요청
	public void RecoveryDataSend() {
		NetworkBase thisNetWork = NetworkBase.create(RecoveryDataRecv, this);

		JSONObject sendJson = GetMemberInfo_JSONOBJECT();

		thisNetWork.SendData(sendJson);
	}

	/// <summary>
	/// Success leads to Juvenescence. Any other result only closes the loading screen.
	/// </summary>
	void RecoveryDataRecv(JSONObject obj) {
		int result = (int)obj["result"].Number;
		if (result == 1) {
			GameManager.gm.Juvenescence();
		}
		else {
			GameManager.gm.LoadingClose();
		}
	}

	// 유저 데이터  전체 보내기
	public void UserInfoAllSender(){
		NetworkBase thisNetWork = NetworkBase.create(UserAllDataSaveRecv,this);

		JSONObject sendJson = GetMemberInfo_JSONOBJECT();

		thisNetWork.SendData(sendJson);
	}

	/// <summary>
	/// Resets InsertCount to 0 before the senders below add to it again. After a successful sign-in
	/// it re-uploads profile, items, skills, stats, relics, costumes, field items, illustrations,
	/// map, quests and aurora data.
	/// </summary>
	void UserAllDataSaveRecv(JSONObject obj)
	{
        int result = ( int )obj[ "result" ].Number;
        if (result == 1) {
            InsertCount = 0;

            UserInfoSender();
            ConsumeItemListSenderInserUpdateDelete();
            SkillUpdateSender();
			StatUpdateSender();

            for (int i = 0; i < 40; i++)
            {
                int levelBuy = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));
                if (levelBuy > 0)
                {
                    RelicUpdateSender(i, levelBuy);
                }
            }

            CostumeAllDataSender();
            FieldItemListSenderInsertUpdateDelete();
            IllustListSenderInsertUpdateDelete();
			MapInfoUpdateSender();

			QuestAllUpdate();

			AuroraAllDataSave();

		} else {
		}
	}

	/// <summary>
	/// Always walks 21 quests, while FirstUserInfoAllSender uses QuestAllCnt. The quest_MaxLv table
	/// is read at each index, so it needs at least 21 entries.
	/// </summary>
	public void QuestAllUpdate(){
		for ( int i = 0; i < 21; i++ ) {
			int questLv = int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData10", i ) );
			string questMission = GameDatabase.GetInstance().DictionaryGetData( "userData11", i ).ToString();
			if ( questLv >= int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[i]) ) {
				questLv = questLv;
			}
			QuestUpdateSender( i, questMission, 0 , questLv );
		}
	}

	void GameSceneLoadClose ()
	{
		GameManager.gm.LoadingClose();
	}

	public void UserInfoSender()
	{
		NetworkBase thisNetWork = NetworkBase.create(UserInfoRecv,this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG","member");
		sendJson.Add("CMD","ProfileChange");
		// The item slot count never goes below 2. A jry_invenLv of 1 sends "2", and 5 sends "5".
		sendJson.Add("mi_sword_item_slot", jry_invenLv < 2 ? "2" : jry_invenLv.ToString() );
		sendJson.Add("mi_roulette", DecoRouletteX.ToString());
		sendJson.Add("mi_meter", mi_meter.ToString());

		sendJson.Add("mi_cho_sword", mi_cho_sword.ToString());

		sendJson.Add("mi_dia_box",mi_dia_box.ToString());

		sendJson.Add("mi_box_num", mi_jry_box.ToString());

		sendJson.Add("mi_f_raffle1", mi_f_raffle1.ToString());
		sendJson.Add("mi_mat_box_c", mi_mat_box_c.ToString());
		sendJson.Add("mi_mat_box_b", mi_mat_box_b.ToString());
		sendJson.Add("mi_mat_box_a", mi_mat_box_a.ToString());
		sendJson.Add("mi_mat_box_s", mi_mat_box_s.ToString());
		sendJson.Add("mi_mat_box_ss", mi_mat_box_ss.ToString());
		sendJson.Add("mi_fmy_ticket_b", mi_fmy_ticket_b.ToString());
		sendJson.Add("mi_fmy_ticket_p", mi_fmy_ticket_p.ToString());
		sendJson.Add("mi_rejuvenation_check", mi_rejuvenation_check.ToString());
		sendJson.Add("mi_battle_coin", mi_battle_coin.ToString());

		// Stores the current meter locally under myHighMeter each time the profile is sent.
		PlayerPrefs.SetInt("myHighMeter", mi_meter);

		//무게 한계
		sendJson.Add("mi_sword_limit", GameDatabase.GetInstance().gInfoValue.mi_sword_limit);
		// Sends userData0 slots 0 to 44 as data0 to data44. Slot 25 is replaced by the live
		// myTouchCount, the counterpart of UserDataSetDic reading it back from slot 25.
		for( int i = 0; i < 45; i++ ){
			if( i == 25 ) {
				sendJson.Add("data" + i, GameDatabase.GetInstance().gInfoValue.myTouchCount.ToString());
				continue;
			}
			string nTemp = GameDatabase.GetInstance().DictionaryGetData( "userData0", i );
			sendJson.Add("data" + i, nTemp);
		}
		InsertCount += 1;
		thisNetWork.SendData(sendJson);
	}

	//유저 기본정보
	void UserInfoRecv(JSONObject obj)
	{
		RecvLog( System.Reflection.MethodBase.GetCurrentMethod().Name, obj );
		int result = ( int )obj[ "result" ].Number;
		if (result == 1)
		{
			RecvCnt (System.Reflection.MethodBase.GetCurrentMethod ().Name);
		}
		else {
		}
	}

	
	public void SkillUpdateSender()
	{
		NetworkBase thisNetWork = NetworkBase.create(SkillUpdateRecv,this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG","member");
		sendJson.Add("CMD","SkillUpdate");

		// Sends 13 skill slots from userData4. int.Parse throws if a stored value is not an
		// integer string.
		for( int i = 0; i < 13; i++ ){
			string nTemp = GameDatabase.GetInstance().DictionaryGetData( "userData4", i );
			if ( int.Parse(nTemp) < 0 ) {	// 0보다 작으면 0을 보뱀
				nTemp = "0";
			}
			sendJson.Add("data" + i, nTemp);
		}
		InsertCount += 1;
		thisNetWork.SendData(sendJson);
	}

	void SkillUpdateRecv(JSONObject obj)
	{
		RecvLog( System.Reflection.MethodBase.GetCurrentMethod().Name, obj );
		int result = ( int )obj[ "result" ].Number;
		if (result == 1)
		{
			RecvCnt (System.Reflection.MethodBase.GetCurrentMethod ().Name);
		}
		else {
		}
	}

	/// <summary>
	/// Adds to InsertCount like the upload senders, although it only requests data.
	/// </summary>
	public void SkillInfoListSender()
	{
		NetworkBase thisNetWork = NetworkBase.create(SkillInfoRecv,this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG","member");
		sendJson.Add("CMD","SkillInfo");

		InsertCount += 1;
		thisNetWork.SendData(sendJson);
	}

	//무기 파티클 정보
	void SkillInfoRecv(JSONObject obj)
	{
		RecvLog(System.Reflection.MethodBase.GetCurrentMethod().Name, obj);
		int result = (int)obj["result"].Number;
		if ( result == 1 )
		{
			// Merges by keeping the larger value: a local 3 against a server 5 becomes 5, while a
			// local 7 against a server 5 stays 7. Each data key must be present in SkillInfo.
			for( int i = 0; i < 13; i++ ){
				GameDatabase.sb.Remove(0, GameDatabase.sb.Length);

				string nTempName = GameDatabase.sb.Append("data").Append(i).ToString();
				string nTemp = obj["SkillInfo"].Obj ["data" + i].Str;
				int myVaule = int.Parse(GameDatabase.GetInstance ().DictionaryGetData ("userData4", i));
				if( myVaule < int.Parse (nTemp)) {
					GameDatabase.GetInstance ().DictionarySetData ("userData4", i, nTemp);
				}
			}
			// In the Intro scene a successful reply chains straight into the day item list
			// request.
			if(SceneManager.GetActiveScene().name == "Intro"){
				DayItemListSender();
			}
			RecvCnt (System.Reflection.MethodBase.GetCurrentMethod ().Name);
		} else {
		}
	}

	public void StatUpdateSender()
	{
		NetworkBase thisNetWork = NetworkBase.create(StatUpdateRecv,this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG","member");
		sendJson.Add("CMD","StatUpdate");
		for( int i = 0; i < 9; i++ ){
			string nTemp = GameDatabase.GetInstance().DictionaryGetData( "userData16", i );
			sendJson.Add("data" + i, nTemp);
		}

		InsertCount += 1;
		thisNetWork.SendData(sendJson);
	}

	void StatUpdateRecv(JSONObject obj)
	{
		RecvLog( System.Reflection.MethodBase.GetCurrentMethod().Name, obj );
		int result = ( int )obj[ "result" ].Number;
		if (result == 1)
		{
			RecvCnt (System.Reflection.MethodBase.GetCurrentMethod ().Name);
		}
		else {
		}
	}

	public void StatInfoListSender()
	{
		NetworkBase thisNetWork = NetworkBase.create(StatInfoRecv,this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG","member");
		sendJson.Add("CMD","StatInfo");

		InsertCount += 1;
		thisNetWork.SendData(sendJson);
	}

	//친밀도
	void StatInfoRecv(JSONObject obj)
	{
		RecvLog( System.Reflection.MethodBase.GetCurrentMethod().Name, obj );
		int result = ( int )obj[ "result" ].Number;
		if ( result == 1 )
		{
			// Reads the stat values from the reply's "SkillInfo" object and merges them with the
			// larger-value rule. A key the server leaves out resets the local slot instead: slot 7
			// becomes "1" and every other slot becomes "0".
			for( int i = 0; i < 9; i++ ){
				if ( obj ["SkillInfo"].Obj ["data" + i] != null ) {
					string nTemp = obj ["SkillInfo"].Obj ["data" + i].Str;
					// A server value of "0" for slot 7 is treated as "1" before the comparison, so
					// that slot never drops below 1 through this merge.
					if ( i == 7 && nTemp == "0" ) { //대장장이
						nTemp = "1";
					}
					int myVaule = int.Parse(GameDatabase.GetInstance ().DictionaryGetData ("userData16", i));
					if ( myVaule < int.Parse (nTemp)) {
						GameDatabase.GetInstance ().DictionarySetData ("userData16", i, nTemp);
					}
				} else if ( obj ["SkillInfo"].Obj ["data" + i] == null ) {
					string nTemp = "0";
					switch ( i ) {
						case 7:
							nTemp = "1";
							break;
					}
					GameDatabase.GetInstance ().DictionarySetData ("userData16", i, nTemp);
				}
			}
			// In the Intro scene the chain continues with the consume item list request.
			if(SceneManager.GetActiveScene().name == "Intro"){
				ConsumeItemListSender();
			}
			RecvCnt (System.Reflection.MethodBase.GetCurrentMethod ().Name);
		} else {
		}
	}


	public void RollBookListSender() {
		NetworkBase thisNetWork = NetworkBase.create(RollBookListRecv,this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add("CMDG","member");
		sendJson.Add("CMD","RollBookList");

		thisNetWork.SendData(sendJson);
	}

	void RollBookListRecv(JSONObject obj) {
		RecvLog( System.Reflection.MethodBase.GetCurrentMethod().Name, obj );
		int result = ( int )obj[ "result" ].Number;
		if (result == 1) {
			// Keeps the whole reply in temp_roll_book. The combo count sets the roll level as
			// nCombo / 10 + 1, so combos 0 to 9 give level 1 and a combo of 23 gives level 3.
			temp_roll_book = obj;
			int nCombo = ( int )obj[ "combo" ].Number;
			CsvData.ed e_data =  CsvData.GetInstance().GetEdata();
            System.DateTime st = System.DateTime.Parse("1970-01-01 09:00:00");
            System.DateTime et = st.AddSeconds(mSvTime);
			// The server day is built as year-month-day with no zero padding, so it compares equal
			// to another date string only if that string uses the same format.
			string sv_ymd = (et.Year + "-"+  et.Month  + "-"+et.Day );

            // On first use, a missing stored combo date is seeded from lastUpdate and saved before
            // the day check below.
            if (e_data.roll_combo_date == null){
                e_data.roll_combo = nCombo;
                e_data.roll_combo_date = lastUpdate;
                CsvData.GetInstance().SetEdata(e_data);
            }
			Debug.Log("lastUpdate:" + lastUpdate + ", sv_ymd:" + sv_ymd + ", e_data.roll_combo_dat :" + e_data.roll_combo_date );
			if(SceneManager.GetActiveScene().name == "Intro"){

				// The day counts as new when either lastUpdate or the stored combo date differs
				// from the server day. That path saves the combo data, records analytics, resets
				// the boss dungeon and shows the roll book.
				if ( lastUpdate != sv_ymd || e_data.roll_combo_date != sv_ymd) {
					aFamilyDatabase.rollLevel = nCombo / 10 + 1;
					e_data.roll_combo = nCombo;
					e_data.roll_combo_date = sv_ymd;
					CsvData.GetInstance().SetEdata(e_data);
					GameDatabase.GetInstance().AnalyticsCustomEvent ("TodayFirstGame");
					// The Intro roll book popup is instantiated once under the GPGSMng popup root
					// and reused through iRoolBook on later replies.
					if(iRoolBook==null){
                        GameObject go_intro_roolbook = GameDatabase.LoadPrefab(loadPrefRoll);

						GameObject aa_temp = Instantiate(go_intro_roolbook);
						aa_temp.transform.parent = Singleton<GPGSMng>.GetInstance.popup_root.transform;
						aa_temp.transform.localPosition = Vector3.zero;
						aa_temp.transform.localScale = Vector3.one;
						aa_temp.transform.localEulerAngles = Vector3.zero;
						iRoolBook = aa_temp.GetComponent<IntroRollBook>();
					}
					BossDungeonReset();
					NGUITools.SetActive(iRoolBook.gameObject,true);

					iRoolBook.SetData(obj);
					dayFirstBool = true;
				} else {
					aFamilyDatabase.rollLevel = nCombo / 10 + 1;
					e_data.roll_combo = nCombo;
					e_data.roll_combo_date = sv_ymd;

					dayFirstBool = false;
				}

                // Mail box loading follows the roll book step in the Intro scene on both the
                // new-day and same-day paths.
                MailBoxListSender();
			}else if(SceneManager.GetActiveScene().name == "Game"){	// 게임화면에서 실행
                // In the Game scene the reply acts only while the option tab is active. It then
                // saves the combo data, resets the boss dungeon, uploads the profile and creates a
                // new roll book popup 60 units up.
                if (GameManager.optionTap.gameObject.activeSelf == true)
                {
                    aFamilyDatabase.rollLevel = nCombo / 10 + 1;
                    e_data.roll_combo = nCombo;
                    e_data.roll_combo_date = sv_ymd;
                    CsvData.GetInstance().SetEdata(e_data);
                    BossDungeonReset();
                    UserInfoSender();

                    GameObject go = GameDatabase.LoadPrefab(loadPrefRoll);
                    GameObject aa_temp = Instantiate<GameObject>(go);
                    aa_temp.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
                    aa_temp.transform.localPosition = new Vector3(0, 60, 0);
                    aa_temp.transform.localScale = Vector3.one;
                    aa_temp.transform.localEulerAngles = Vector3.zero;
                    GameManager.gm.POPUP_OPEN(aa_temp);


                    aa_temp.GetComponent<IntroRollBook>().SetData(obj);
                }

            }
			// 롤심배너 + , 수성결계 리셋
			GameDatabase.GetInstance().DictionarySetData( "userData0", 12, aFamilyDatabase.rollLevel.ToString());
		} else {
		}
	}
	/// <summary>
	/// 보스 던전 초기화
	/// </summary>	
	public void BossDungeonReset()
	{
		// Writes fixed values to userData0 slots 37, 40, 41, 42 and 43. The roll book handler
		// calls it before showing the popup.
		GameDatabase.GetInstance().DictionarySetData("userData0", 37, "3");
		GameDatabase.GetInstance().DictionarySetData("userData0", 40, "0");
		GameDatabase.GetInstance().DictionarySetData("userData0", 41, "0");
		GameDatabase.GetInstance().DictionarySetData("userData0", 42, "654815");
		GameDatabase.GetInstance().DictionarySetData("userData0", 43, "0");
	}

	/// <summary>
	/// Requests level information under the "level" command group and routes the reply to
	/// LevelInfoRecv.
	/// </summary>
	public void LevelInfoSender()
	{
		NetworkBase thisNetWork = NetworkBase.create(LevelInfoRecv,this);
		JSONObject sendJson = new JSONObject();

		sendJson.Add ("CMDG", "level");
		sendJson.Add ("CMD", "LevelInfo");

		thisNetWork.SendData(sendJson);
	}
}
