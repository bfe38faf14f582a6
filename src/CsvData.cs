/*
 * A lazy singleton that holds the fixed language code and a small record kept in PlayerPrefs as
 * JSON under edata. The record holds the attendance combo, the weekday and a share flag. GetEdata
 * parses it once; SetEdata replaces the cached copy and writes it at once.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

// 언어와 기기에 남기는 기록 (출석 콤보, 요일, 공유)
public class CsvData
{
	public class ed
	{
		public int roll_combo;
		public string roll_combo_date;
		public string dayOfWeek;
		public int mainShareOnOff;
	}

	static CsvData instance;
	ed eData;

	public static CsvData GetInstance()
	{
		if (instance == null)
			instance = new CsvData();
		return instance;
	}

	public string GetLanguage()
	{
		return "KR";
	}

	public string ToDayOfWeek()
	{
		DateTime t = NetworkManager.Instance._systemDateTime;
		// If the server time is still the default value, the device clock is used.
		if (t == default(DateTime))
			t = DateTime.Now;
		return t.DayOfWeek.ToString();
	}

	// 기기에 저장된 기록 읽기
	public void LoadJsonEData()
	{
		// An empty or unparsable pref leaves a fresh record with zeros and null strings.
		eData = new ed();
		string s = PlayerPrefs.GetString("edata", string.Empty);
		if (s == string.Empty)
			return;
		JSONObject o = JSONObject.Parse(s);
		if (o == null)
			return;
		eData.roll_combo = (int)o["roll_combo"].Number;
		if (o.ContainsKey("roll_combo_date"))
			eData.roll_combo_date = o["roll_combo_date"].Str;
		if (o.ContainsKey("dayOfWeek"))
			eData.dayOfWeek = o["dayOfWeek"].Str;
		eData.mainShareOnOff = (int)o["mainShareOnOff"].Number;
	}

	public ed GetEdata()
	{
		if (eData == null)
			LoadJsonEData();
		return eData;
	}

	public void SetEdata(ed e)
	{
		eData = e;
		JSONObject o = new JSONObject();
		o.Add("roll_combo", e.roll_combo);
		// Null strings are left out here, and loading leaves them null again.
		if (e.roll_combo_date != null)
			o.Add("roll_combo_date", e.roll_combo_date);
		if (e.dayOfWeek != null)
			o.Add("dayOfWeek", e.dayOfWeek);
		o.Add("mainShareOnOff", e.mainShareOnOff);
		PlayerPrefs.SetString("edata", o.ToString());
		PlayerPrefs.Save();
	}
}
