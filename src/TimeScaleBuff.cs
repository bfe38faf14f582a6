/*
 * Shows and switches the game speed buffs. Each buff's remaining seconds (TIME_SCALE_VIDEO,
 * TIME_SCALE_DIA) and its on/off switch (the matching _OF key) are kept in EncryptedPlayerPrefs.
 * BuffOnMng shows a buff's panel only while its seconds are positive, writes its clock and paints
 * both switch sprites. The on/off methods flip a switch, then ApplyScale works out Time.timeScale
 * again from all of them. The weekly ticket methods skip the switches: they hide the other panels
 * and set the scale directly.
 */
using UnityEngine;

// 게임 속도 버프(영상 1.1배, 다이아 1.2배, 주간 티켓 1.2배) 표시와 켜고 끄기
public class TimeScaleBuff : MonoBehaviour
{
	public GameObject obj_video;
	public GameObject obj_dia;
	public GameObject obj_week;
	public UILabel lab_video;
	public UILabel lab_dia;
	public UILabel lab_week;
	public UISprite spr_video;
	public UISprite spr_dia;

	public void BuffOnMng()
	{
		int video = EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO");
		int dia = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA");
		NGUITools.SetActive(obj_video, video > 0);
		NGUITools.SetActive(obj_dia, dia > 0);
		BuffTimeScaleVideoState(video);
		BuffTimeScaleDiaState(dia);
		OnOffSprite();
	}

	public void BuffTimeScaleVideoEnd()
	{
		NGUITools.SetActive(obj_video, false);
	}

	public void BuffTimeScaleDiaEnd()
	{
		NGUITools.SetActive(obj_dia, false);
	}

	public void BuffTimeScaleVideoState(int sec)
	{
		lab_video.text = TimeText(sec);
	}

	public void BuffTimeScaleDiaState(int sec)
	{
		lab_dia.text = TimeText(sec);
	}

	public void BuffTimeScaleVideoOnOff()
	{
		Toggle("TIME_SCALE_VIDEO_OF");
	}

	public void BuffTimeScaleDiaOnOff()
	{
		Toggle("TIME_SCALE_DIA_OF");
	}

	public void WeekGameSpeed20TimeState()
	{
		long t = NetworkManager.Instance.m_weekSpeed20_LastDayTime;
		if (t < 0)
			t = 0;
		GameManager.StringBuilderRemove();
		// For example, 90061 s gives 1D 01:01:01.
		lab_week.text = GameManager.sb.Append(t / 86400).Append("D ").Append(TimeText((int)(t % 86400))).ToString();
	}

	public void WeekTicketGameSpeed20_ON()
	{
		NGUITools.SetActive(obj_video, false);
		NGUITools.SetActive(obj_dia, false);
		NGUITools.SetActive(obj_week, true);
		Time.timeScale = 1.2f;
		WeekGameSpeed20TimeState();
	}

	public void WeekTicketGameSpeed20_OFF()
	{
		NGUITools.SetActive(obj_video, false);
		NGUITools.SetActive(obj_dia, false);
		NGUITools.SetActive(obj_week, false);
		Time.timeScale = 1f;
	}

	void Toggle(string key)
	{
		// A stored 1 becomes 0; any other value becomes 1.
		EncryptedPlayerPrefs.SetInt(key, EncryptedPlayerPrefs.GetInt(key) == 1 ? 0 : 1);
		ApplyScale();
		OnOffSprite();
	}

	void ApplyScale()
	{
		if (NetworkManager.Instance.m_week_Speed20Item)
		{
			Time.timeScale = 1.2f;
			return;
		}
		float scale = 1f;
		// The weekly item wins first, then diamond, then video, so with both buffs running and
		// switched on the scale is 1.2. A buff that is switched on but has no seconds left adds
		// nothing.
		if (EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA") > 0 && EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA_OF") == 1)
			scale = 1.2f;
		else if (EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO") > 0 && EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO_OF") == 1)
			scale = 1.1f;
		Time.timeScale = scale;
	}

	void OnOffSprite()
	{
		spr_video.spriteName = EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO_OF") == 1 ? "main3_07" : "main-copy_61";
		spr_dia.spriteName = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA_OF") == 1 ? "main3_07" : "main-copy_61";
	}

	static string TimeText(int sec)
	{
		if (sec < 0)
			sec = 0;
		// Hours don't wrap at 24: 90000 s shows 25:00:00.
		return string.Format("{0:00}:{1:00}:{2:00}", sec / 3600, sec % 3600 / 60, sec % 60);
	}
}
