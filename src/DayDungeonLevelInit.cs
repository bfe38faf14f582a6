/*
 * Controls the level list for one day dungeon (DayDg_Type), showing ten levels per stage page
 * (DayDg_Stage), a next-page button, and labels for entry count, entry time and jewelry level.
 * Rows are created through ud_panel2 and cached in day_info, so DayDungeonTapRefresh can redraw
 * them after the stage changes. PastNextStage changes pages through GameManager.day_DglevelInit,
 * and moves forward only while the stage is below 4 and below the day's clear_level divided by
 * ten.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class DayDungeonLevelInit : MonoBehaviour {
	public int DayDg_Type;
	public int DayDg_LvNumber;
	public int DayDg_Stage;

	[SerializeField ]private UISprite[]	spr_nextBgBtn;
	[SerializeField ]private UISprite[] spr_nextIconBtn;
	[SerializeField ]private UILabel[]	lab_nextBtn;
	[SerializeField ]private UIDraggablePanel2 ud_panel2;
	[SerializeField ]private UILabel lab_in_Cnt;
	[SerializeField ]private UILabel lab_in_Time;
	[SerializeField ]private UILabel lab_jry_all_perc;

	/// <summary>
	/// Row cache filled by the list callback at the row's index and read by DayDungeonTapRefresh.
	/// </summary>
	[SerializeField ]private DayDungeonLevelInfo[] day_info;
	
	private bool first;

	
	/// <summary>
	/// The first enable only allocates the 50-slot row cache. Later enables reset the stage to 0
	/// when it is beyond clear_level / 10 before rebuilding; for example clear_level 25 allows
	/// stages up to 2, so stage 3 resets to 0.
	/// </summary>
	void OnEnable() {
		if (first) {
			GameManager.StringBuilderRemove ();
			string day = GameManager.sb.Append ("day").Append (DayDg_Type).ToString ();
			JSONObject dayEle = GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent [day].Obj;
			int dayEleClearLevel = (int)dayEle ["clear_level"].Number;
			if(DayDg_Stage > (int)(dayEleClearLevel * 0.1f))
				DayDg_Stage = 0;
			OnStart();
		}
		else {
			day_info = new DayDungeonLevelInfo[50];
			first = true;
		}
	}
	
	public void OnStart() {

		int cnting = 10;

		GameManager.StringBuilderRemove ();
		string day = GameManager.sb.Append ("day").Append (DayDg_Type).ToString ();
		JSONObject dayEle = GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent [day].Obj;
		
		// Ten rows per page; each row's index is both its cache slot and the level offset within
		// the stage.
		ud_panel2.Init (cnting, delegate(UIListItem item, int index) {
			DayDungeonLevelInfo Info = item.Target.GetComponent<DayDungeonLevelInfo> ();
			day_info[index] = Info;
			Info.SetData (DayDg_Type, index);
			
		});
		
		Invoke ("UpdateCurrent", 0.05f);

		TimeLabel (NetworkManager.Instance.dayDungeonInTime);
		NextStageButton ();
		TapLabel ();
	}
	void UpdateCurrent() {
		ud_panel2.UpdateCurrentPosition ();
	}
	/// <summary>
	/// Slots that no list row has filled are null and are skipped.
	/// </summary>
	public void DayDungeonTapRefresh() {
		for (int i = 0; i < day_info.Length; i++) {
			if(day_info[i] != null)
			day_info[i].RefreshSetData();
		}
		NextStageButton ();
	}
	void NextStageButton() {
		GameManager.StringBuilderRemove ();
		string day = GameManager.sb.Append ("day").Append (DayDg_Type).ToString ();
		JSONObject dayEle = GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent [day].Obj;
		int dayEleClearLevel = (int)dayEle ["clear_level"].Number;
		
		// The next-page button is lit when (stage + 1) * 10 is at most clear_level; for example
		// stage 1 with clear_level 20 gives 20, so it is lit.
		int next_lv = (DayDg_Stage + 1) * 10;
		if (next_lv <= dayEleClearLevel) {
			
			spr_nextBgBtn[1].spriteName = "main3_07";
			spr_nextIconBtn[1].spriteName = "button_kch";
		}
		else
		{
			spr_nextBgBtn[1].spriteName = "main-copy_61";
			spr_nextIconBtn[1].spriteName = "button_kch_gray";
		}
	}
	
	/// <summary>
	/// pnType -1 moves back one page when the stage is above 0, and pnType 1 moves forward. Forward
	/// is ignored at stage 4, giving five pages of ten levels; below that cap, a forward move past
	/// the cleared pages shows notice 126 with the required level and the dungeon name instead.
	/// </summary>
	public void PastNextStage(int pnType) {

		GameManager.StringBuilderRemove ();
		string day = GameManager.sb.Append ("day").Append (DayDg_Type).ToString ();
		JSONObject dayEle = GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent [day].Obj;
		int dayEleClearLevel = (int)dayEle ["clear_level"].Number;
		if (pnType == -1) {
			int DayDg_StageTting = GameManager.day_DglevelInit.DayDg_Stage;
			if(DayDg_StageTting > 0)
			{
				GameManager.day_DglevelInit.DayDg_Stage --;
				GameManager.day_DglevelInit.DayDungeonTapRefresh();
			}
		}
		else if (pnType == 1) {
			int DayDg_StageTting = GameManager.day_DglevelInit.DayDg_Stage;
			if(DayDg_StageTting < 4)
			{
				if(DayDg_StageTting < (int)(dayEleClearLevel * 0.1f))
				{
					DayDg_Stage ++;
					GameManager.day_DglevelInit.DayDungeonTapRefresh();
				}
				else
				{
					string txt = GameDatabase.GetInstance().gInfoValue.DayDg_DataText(DayDg_Type, "name");
					int next_lv = (DayDg_Stage + 1) * 10;
					string[] mission_text = {next_lv.ToString(), txt};
					GameManager.gm.NotiTextPopUp(126, mission_text, ButtonTag.PopUpCloseNoAction);
				}
			}
			
		}
		
	}
	
	
	public void TapLabel() {
		
		// SwordJewelryLevel is called before the jewelry label reads Sword_AllJryLevel.
		GameDatabase.GetInstance ().gInfoValue.SwordJewelryLevel ();
		
		int in_cnt = (int)GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent ["in_cnt"].Number;
		int max_cnt = (int)GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent ["in_max_cnt"].Number;
		
		string txt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("etc_string") [98];
		
		GameManager.StringBuilderRemove ();
		// Shows "<in_cnt>/<in_max_cnt>" after the etc_string prefix; the trailing "[-]" ends an
		// NGUI color tag.
		lab_in_Cnt.text = GameManager.sb.Append(txt).Append(in_cnt).Append ("/").Append (max_cnt).Append("[-]").ToString ();
		
		
		int jPercent = GameDatabase.GetInstance().gInfoValue.Sword_AllJryLevel;
		string txt_jPercent = GameDatabase.GetInstance().gInfoValue.GetTxtFileData ("etc_string") [100];

		GameManager.StringBuilderRemove ();
		lab_jry_all_perc.text = GameManager.sb.Append (txt_jPercent).Append (jPercent).Append ("[-]").ToString ();
	}
	
	public void TimeLabel(long timeInCnt) {
		
		if (timeInCnt > 0) {

			// timeInCnt is in seconds; for example 3725 gives "(01:02:05)". Zero or negative input
			// shows all zeros, and hours are not wrapped at 24.
			int hour = (int)(timeInCnt / 3600);
			int min = (int)((timeInCnt % 3600) / 60);
			int sec = (int)(timeInCnt % 60);

			lab_in_Time.text = string.Format("({0:00}:{1:00}:{2:00})", hour, min, sec);
		}
		else {
			lab_in_Time.text = "(00:00:00)";
		}
	}
}
