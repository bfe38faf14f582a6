/*
 * Builds the six-row day dungeon selection list: row 0 is the boss entry, followed by the day
 * dungeons open today and then the locked ones, with each row filled by
 * DayDungeonCheckInfo.SetData. Update rewrites the closing countdown every frame and refreshes the
 * highlight on today's day label about once per second. The list is rebuilt on every enable after
 * the first, and each rebuild can start a tutorial when no day dungeon has been cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class DayDungeonCheckInit : MonoBehaviour {

	[SerializeField ]private UIDraggablePanel2 ud_panel2;
	[SerializeField ]private UILabel lab_in_Cnt;
	[SerializeField ]private UILabel lab_in_Time;
	[SerializeField ]private UILabel lab_dayOfTime;
	[SerializeField ]private UILabel[] lab_day;
	private long in_time;
	private List<int> dayOkList = new List<int>();
	private bool first;
	[HideInInspector] public int tuto_dayDgIdx;
	/// <summary>
	/// Seconds left until the next day-label refresh in Update.
	/// </summary>
	private float dayTxtTime = 1.0f; 

	void Start () {
		ud_panel2.ResetPosition();
	}
	/// <summary>
	/// The first enable only sets the flag, so OnStart runs from the second enable onward.
	/// </summary>
	void OnEnable() {
		if (first) {
			OnStart();
		}
		else {
			first = true;
		}
	}
	void Update() {
		CloseTime ();
		// The countdown is scaled by Time.timeScale, so with a time scale of 0 the day labels stop
		// refreshing.
		dayTxtTime -= Time.deltaTime * Time.timeScale;
		if (dayTxtTime < 0.0f) {
			DayTxt();
			dayTxtTime = 1.0f;
		}
	}
	void CloseTime() {
		// Seconds from DayOf24Time split into hours, minutes and seconds; for example 3725 shows
		// "Close - [ 01 : 02 : 05 ]".
		int day24sec = GameDatabase.GetInstance ().gInfoValue.DayOf24Time ();
		int hi = day24sec / 3600;
		int mi = (day24sec % 3600) / 60;
		int ss = (day24sec % 3600) % 60;

		GameManager.StringBuilderRemove ();
		lab_dayOfTime.text = GameManager.sb.Append ("Close - [ ").Append (string.Format("{0:00} : {1:00} : {2:00}", hi, mi, ss)).Append (" ]").ToString ();
	}

	/// <summary>
	/// Only the label whose index equals the server's current day gets white text with an outline;
	/// all others get black with no effect.
	/// </summary>
	void DayTxt () {
		for (int i = 0; i < lab_day.Length; i++) {
			if (i == NetworkManager.Instance.first_svNowDay) {
				lab_day [i].color = Color.white;
				lab_day [i].effectStyle = UILabel.Effect.Outline8;
			} else {
				lab_day[i].color = Color.black;
				lab_day [i].effectStyle = UILabel.Effect.None;

			}
		}

	}

	void OnStart() {

		CloseTime ();
		DayTxt ();
		// dayOkList maps list rows to SetData indices: 0 for the boss row, then days 1 to 5 that
		// are open today, then the remaining days. Each of 1 to 5 is added exactly once, so the
		// list always holds six entries; for example open days 2 and 4 give [0, 2, 4, 1, 3, 5].
		dayOkList.Clear ();
		dayOkList.Add (0);
		int cnting = 6;
		int acday = NetworkManager.Instance.first_svNowDay;

		for (int i = 1; i < cnting; i++) {
			string[] dg_inDayArray = NetworkManager.Instance.dg_enter_day [i - 1].Split (',');
			for (int c = 0; c < dg_inDayArray.Length; c++) {
				if (acday == int.Parse (dg_inDayArray [c])) {
					dayOkList.Add (i);
					break;
				}
			}
		}
		ArrayList removeDay = new ArrayList ();
		for (int i = 1; i < cnting; i++) {
			bool isOk = false;
			for(int j = 0; j < dayOkList.Count; j++)
			{
				if(i == dayOkList[j])
				{
					isOk = true;
					break;
				}
			}
			if(!isOk)
			{
				removeDay.Add(i);
			}
		}
		for(int i = 0; i < removeDay.Count; i++)
		{
			dayOkList.Add((int)removeDay[i]);
		}

		// dayOkList[1] is the first open day, or the first locked day if none is open, and
		// dayOkList[5] is the last row's day.
		TutoCheck (dayOkList [1], dayOkList [5]);

		// Each list index passes through dayOkList, so open days are shown before locked ones.
		ud_panel2.Init (cnting, delegate(UIListItem item, int index) {
			DayDungeonCheckInfo game0I = item.Target.GetComponent<DayDungeonCheckInfo> ();
			game0I.SetData (dayOkList [index]);			
		});
	
		// UpdateCurrentPosition runs 0.05 seconds after Init.
		Invoke ("UpdateCurrent", 0.05f);
	}

	/// <summary>
	/// Sums clear_level over day0 to day4, and only when the total is 0 sends a day dungeon update
	/// for no_dg_idx with 2 and 3 * 3600 (10800), opens the first-day-dungeon tutorial popup, and
	/// sends user info.
	/// </summary>
	void TutoCheck(int dg_idx, int no_dg_idx) {

		int day_clear = 0;
		for (int i = 0; i < 5; i++) {
			GameManager.StringBuilderRemove ();
			string day = GameManager.sb.Append ("day").Append (i).ToString();
			JSONObject dayElement = GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent [day].Obj;
			day_clear += (int)dayElement["clear_level"].Number;
		}
		if (day_clear == 0) {
			NetworkManager.Instance.DayDungeonUpdateSender(no_dg_idx, 2, 3 * 3600);
			GameObject pObj = (GameObject)Instantiate (GameDatabase.LoadResourcesPrefab ("tutorial_first_in_day_dungeon"));
			pObj.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
			GameManager.PrefabCreatePRSDefalt (pObj);
			GameManager.gm.POPUP_OPEN (pObj);

			int level = GameDatabase.GetInstance().gInfoValue.DayDungeonLastLevel(dg_idx - 1);

			// Stored as a row index from dayOkList, one above the matching day dungeon index.
			tuto_dayDgIdx = dayOkList [1];

				NetworkManager.Instance.UserInfoSender();
		}
	}
	void UpdateCurrent() {
		ud_panel2.UpdateCurrentPosition ();
	}
}
