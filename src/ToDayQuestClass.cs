/*
 * Keeps the player's seven daily-quest progress records in j_ToDayQuest and checks them against
 * today's quest definition from json_today_quest. SetQuestData must run first: it loads or creates
 * the seven records, resets stale ones by date and stores the weekday in CsvData. SetValueQuest
 * advances progress, DayQuestReward pays out and marks a quest claimed, and CompleteRewardNotic
 * toggles a notice object when a reward can be claimed. Each record change is mirrored to the
 * server through NetworkManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

public static class ToDayQuestClass {

	static Dictionary<string, int> kp;

	public static JSONArray j_ToDayQuest = new JSONArray();

	/// <summary>
	/// Holds the quest definitions. Each entry's "day" field is a comma-separated list of day
	/// numbers, which QuestData compares with CurrentDay.
	/// </summary>
	public static JSONArray json_today_quest = new JSONArray();

	/// <summary>
	/// Holds one flag per quest, so a completed but unclaimed quest sends its target value to the
	/// server at most once. SetQuestData replaces the array, which re-arms every flag.
	/// </summary>
	static bool[] max_dqUpdateSender = new bool[7];

	//////////////////////////////////////////////////////////////////////
	// 일일퀘스트 정보 얻어옴 (기존에 끝낸 퀘스트 정보)
	//////////////////////////////////////////////////////////////////////
	public static JSONArray MyDayQuestState () 
	{
		return j_ToDayQuest;
	}
	
	//////////////////////////////////////////////////////////////////////
	// 오늘 날짜 퀘스트 정보
	//////////////////////////////////////////////////////////////////////
	public static JSONObject QuestData (){
		// Returns the first definition whose day list contains today's number as a string, or null
		// when none does. The methods below index the result directly, so a definition for today
		// must exist before they run.
		int today = GameDatabase.GetInstance ().CurrentDay ();
		for (int j=0; j<json_today_quest.Length; j++) {
			bool day_quest_check = false;
			string[] day = json_today_quest [j].Obj ["day"].Str.Split (',');
			for (int d=0; d<day.Length; d++) {
				if (day [d] == today.ToString ()) {
					return json_today_quest [j].Obj;
				}
			}
		}
		
		return null;
	}

	//////////////////////////////////////////////////////////////////////
	// 신규 유저를 위한 함수 (일주일 퀘스트 7개 만들어줌)
	//////////////////////////////////////////////////////////////////////
	static void ToDayQuestSetAdd () 
	{
		// Builds seven zeroed records locally and inserts each one on the server.
		for (int d=0; d<7; d++) {
			JSONObject q = new JSONObject ();
			q.Add ("q_idx", d.ToString ());	//퀘스트번호
			q.Add ("q_value", "0");	//데이타들
			q.Add ("q_reward", "0");	//보상받아감..
			q.Add ("q_level", "0");	//보상받아감..
			j_ToDayQuest.Add (q);
			NetworkManager.Instance.ToDayQuestInsert (d, 0, 0, 0);
		}
	}
	
	
	//////////////////////////////////////////////////////////////////////
	// 기초 세팅함수
	//////////////////////////////////////////////////////////////////////
	public static void SetQuestData (JSONArray aryObj, string setType = "set")
	{
		/////////////////////////////////////////////////////////////////////////
		//일일 퀘스트 다 불러옴..
		//////////////////////////////////////////////////////////////////////
		j_ToDayQuest.Clear ();
		max_dqUpdateSender = new bool[7];
		bool days_change_check = false;
		if (setType == "set") {

			// Any count other than exactly seven records is treated as a new user. Seven defaults
			// are created, the weekday is saved, and the method returns early, skipping the
			// weekday logic at its end.
			if (aryObj.Length != 7 || aryObj.Length == 0) {
				ToDayQuestSetAdd ();
				//CsvData에 요일 저장 (알림용..., 일일퀘스트)
				CsvData.ed ed = CsvData.GetInstance ().GetEdata ();
				ed.dayOfWeek = CsvData.GetInstance ().ToDayOfWeek ();
				CsvData.GetInstance ().SetEdata (ed);
				return;
			} else {
				//날짜가 바뀌면 전부다 초기화하고 업데이트 해줘야한다...
				System.DateTime now_time = NetworkManager.Instance._systemDateTime;
				j_ToDayQuest = aryObj;

				bool date_change = false;
				//일일퀘스트 초기화...
				for (int i=0; i<aryObj.Length; i++) {
					// Only the year, month and day of q_update_date are compared with the server
					// time, so time of day is ignored. An unparsable date makes DateTime.Parse
					// throw.
					System.DateTime parseDate = System.DateTime.Parse (aryObj [i].Obj ["q_update_date"].Str); 
					// Quests 0 to 2 reset as a group if any one of them is from another day, while
					// quests 3 to 6 reset one by one. For example, if only quest 1 is stale,
					// quests 0, 1 and 2 are all zeroed, but a stale quest 4 zeroes only itself.
					switch (i) {
					case 0:
					case 1:
					case 2:
						if (parseDate.Year != now_time.Year || parseDate.Month != now_time.Month || parseDate.Day != now_time.Day) {
							if (!date_change) {
								date_change = true;
							}
						}
						break;
					default:
						if (parseDate.Year != now_time.Year || parseDate.Month != now_time.Month || parseDate.Day != now_time.Day) {
							j_ToDayQuest [i].Obj ["q_value"] = "0";	//데이타들
							j_ToDayQuest [i].Obj ["q_reward"] = "0";
							j_ToDayQuest [i].Obj ["q_level"] = "0";
							NetworkManager.Instance.ToDayQuestUpdate (i, 0, 0, 0);
						}
						break;
					}
				}

				if (date_change) {
					for (int i=0; i<3; i++) {
						j_ToDayQuest [i].Obj ["q_value"] = "0";	//데이타들
						j_ToDayQuest [i].Obj ["q_reward"] = "0";
						j_ToDayQuest [i].Obj ["q_level"] = "0";
						NetworkManager.Instance.ToDayQuestUpdate (i, 0, 0, 0);
					}
				}
				//해당 정보 반환
				days_change_check = date_change;
			}
		} else if (setType == "refresh") {
			// Refresh recreates seven zeroed records and updates them on the server instead of
			// inserting them, and it counts as a day change.
			for (int d=0; d<7; d++) {
				JSONObject q = new JSONObject ();
				q.Add ("q_idx", d.ToString ());	//퀘스트번호
				q.Add ("q_value", "0");	//데이타들
				q.Add ("q_reward", "0");	//보상받아감..
				q.Add ("q_level", "0");	//보상받아감..
				j_ToDayQuest.Add (q);
				NetworkManager.Instance.ToDayQuestUpdate (d, 0, 0, 0);
			}
			days_change_check = true;
		}
		CsvData.ed edata = CsvData.GetInstance ().GetEdata ();
		//CsvData에 요일 저장 (알림용..., 일일퀘스트)
		if (days_change_check && !string.IsNullOrEmpty (edata.dayOfWeek)) {
			CsvData.ed ed = CsvData.GetInstance ().GetEdata ();
			ed.dayOfWeek = CsvData.GetInstance ().ToDayOfWeek ();
			CsvData.GetInstance ().SetEdata (ed);
		} else if (string.IsNullOrEmpty (edata.dayOfWeek) && !days_change_check) {
			CsvData.ed ed = CsvData.GetInstance ().GetEdata ();
			ed.dayOfWeek = "completion";
			CsvData.GetInstance ().SetEdata (ed);
		}
		
	}

	//////////////////////////////////////////////////////////////////////
	// 획득할 수 있는 리워드가 있는지 체크
	//////////////////////////////////////////////////////////////////////
	public static void CompleteRewardNotic (){
		//알람 체크해서 켜줌.

		bool active = false;
		JSONObject day_quest = QuestData ();
		JSONArray day_quest_data = j_ToDayQuest;
		// Only quests 3 to 6 are checked, and one quest at or past its target with q_reward still
		// 0 is enough to show ETC_GAMEOBJECT[32].
		for (int i=3; i<7; i++) {
			int complete_value = int.Parse (day_quest ["quest"].Obj [i.ToString ()].Obj ["q_complete_value"].Str);
			int json_q_value = int.Parse (j_ToDayQuest [i].Obj ["q_value"].Str);
			if (json_q_value >= complete_value) {
				int reward = int.Parse (j_ToDayQuest [i].Obj ["q_reward"].Str);
				if (reward == 0) {
					active = true;
				}
			}
		}
		if(active){
			NGUITools.SetActive (GameManager.gm.ETC_GAMEOBJECT [32], true);
		} else {
			NGUITools.SetActive (GameManager.gm.ETC_GAMEOBJECT [32], false);
		}
	}

	//////////////////////////////////////////////////////////////////////
	// 퀘스트 데이타 값 셋
	//////////////////////////////////////////////////////////////////////
	public static void SetValueQuest (string dqIdx) {
		JSONObject day_quest = QuestData ();
		bool rewardSign = false;

		// "012" advances quests 0, 1 and 2 together, and each one sends its new value. A quest
		// already at its target instead sends the target once, if it is unclaimed, until
		// SetQuestData runs again. int.Parse("012") is 12, which the popup-refresh switch below
		// ignores.
		if (dqIdx == "012") {
			for(int i =0; i <= 2 ; i++) {
				int json_q_value = int.Parse (j_ToDayQuest [i].Obj ["q_value"].Str);
				int complete_value = int.Parse (day_quest ["quest"].Obj [i.ToString ()].Obj ["q_complete_value"].Str);
				if (json_q_value < complete_value) {
					j_ToDayQuest [i].Obj ["q_value"] = (json_q_value + 1).ToString ();
					NetworkManager.Instance.ToDayQuestUpdate (i, json_q_value + 1, 0, 0);
				} else {
					int reward = int.Parse (j_ToDayQuest [i].Obj ["q_reward"].Str);
					if (!max_dqUpdateSender [i] && reward == 0) {
						NetworkManager.Instance.ToDayQuestUpdate (i, complete_value, 0, 0);
						max_dqUpdateSender [i] = true;
					}
				}
			}
		} else {
			// A single quest is advanced locally, but only quests 5 and 6 send each step. For
			// example, quest 3 moving from 2 to 3 of 3 stays local until a later call finds it at
			// its target; that call sends 3 once and sets rewardSign to refresh the reward view
			// and notice.
			int idx = int.Parse(dqIdx);
			int q_reward = int.Parse (j_ToDayQuest [idx].Obj ["q_reward"].Str);
			int json_q_value = int.Parse (j_ToDayQuest [idx].Obj ["q_value"].Str);
			int complete_value = int.Parse (day_quest ["quest"].Obj [idx.ToString ()].Obj ["q_complete_value"].Str);
			if (json_q_value < complete_value) {
				j_ToDayQuest [idx].Obj ["q_value"] = (json_q_value + 1).ToString ();
				switch(idx){
				case 5:
				case 6:
					NetworkManager.Instance.ToDayQuestUpdate (idx, json_q_value + 1, 0, 0);
					break;
				}
			} else {
				if (!max_dqUpdateSender [idx] && q_reward == 0) {
					NetworkManager.Instance.ToDayQuestUpdate (idx, complete_value, 0, 0);
					max_dqUpdateSender [idx] = true;
					rewardSign = true;
				}
			}
		}
		switch(int.Parse(dqIdx)) {
		case 3:
		case 4:
		case 5:
			if (GameManager.popup_day_questInit != null && GameManager.popup_day_questInit.gameObject.activeSelf) {
				GameManager.popup_day_questInit.SetDataRefresh ();
			}
			break;
		}

		if (rewardSign) {
			GameManager.gm.DayDiaBoxQuestViewRefresh ();
			CompleteRewardNotic ();
		}
	}



	//////////////////////////////////////////////////////////////////////
	// 일일퀘스트 클리어시 보상 (스톤, 하스톤, 다마스쿠스 주사위상자)
	//////////////////////////////////////////////////////////////////////
	public static void DayQuestReward (int dqIdx)
	{
		JSONObject day_quest = QuestData ();
		
		int json_q_value = int.Parse (j_ToDayQuest [dqIdx].Obj ["q_value"].Str);
		int complete_value = int.Parse (day_quest ["quest"].Obj [dqIdx.ToString ()].Obj ["q_complete_value"].Str);

		if (json_q_value >= complete_value) {
			// q_reward_type and q_reward_count are parallel comma lists; for example, "p,dbox"
			// with "100,2" calls QuestReward(1, 100) and QuestReward(3, 2). Unknown types are
			// skipped. The quest is then marked claimed locally and on the server, and the popup
			// is started again.
			string[] reward_type = day_quest ["quest"].Obj [dqIdx.ToString ()].Obj ["q_reward_type"].Str.Split (',');
			for(int i=0; i<reward_type.Length; i++) {
                string[] rewardCount = day_quest["quest"].Obj[dqIdx.ToString()].Obj["q_reward_count"].Str.Split(',');
                switch (reward_type[i]) {
				case "p":
                    GameManager.gm.QuestReward(1, int.Parse(rewardCount[i]));
					break;
				case "s":
                    GameManager.gm.QuestReward(0, int.Parse(rewardCount[i]));
					break;
				case "dbox":
                    GameManager.gm.QuestReward(3, int.Parse(rewardCount[i]));
					break;
				}
			}
			
			j_ToDayQuest [dqIdx].Obj ["q_reward"] = "1";
			NetworkManager.Instance.ToDayQuestUpdate (dqIdx, complete_value, 1, 0);
		
			GameManager.popup_day_questInit.InitStart ();
		}
	}
	
	
	//////////////////////////////////////////////////////////////////////
	// 일일퀘스트 정보
	//////////////////////////////////////////////////////////////////////
	public static int DayQuestState (int dqIdx){
		// Reads the claimed flag, which DayQuestReward sets to 1; DayQuesValueState below reads
		// the progress count the same way.
		return int.Parse (j_ToDayQuest [dqIdx].Obj ["q_reward"].Str);
	}
	
	//////////////////////////////////////////////////////////////////////
	// 일일퀘스트 정보
	//////////////////////////////////////////////////////////////////////
	public static int DayQuesValueState (int dqIdx){
		return int.Parse (j_ToDayQuest [dqIdx].Obj ["q_value"].Str);
	}




	public static void DayQuestFBShareReward () {
	}
	
	public static void DayQuestVideoReward () {
	}
}
