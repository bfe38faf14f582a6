/*
 * Plays no audio; each sound play or BGM change appends a name to playLog unless muted.
 */
using System.Collections.Generic;
using UnityEngine;

// 소리 관리 (소리 출력 없이 재생 기록만 남김)
public class SoundMgr : Singleton<SoundMgr>
{
	public class Sound
	{
		public string name;

		public void Play()
		{
			GetInstance.Record(name);
		}
	}

	/// <summary>
	/// Names are built as the prefix plus an index, giving attack0 to attack19.
	/// </summary>
	public Sound[] attack = Sounds("attack", 20);
	public Sound[] attackCritical = Sounds("attackCritical", 20);
	public Sound[] etc_effect = Sounds("etc_effect", 3);

	public bool mute;
	public string nowBgm = string.Empty;
	public List<string> playLog = new List<string>();

	void Awake()
	{
		// Mute starts on when option_sound is 1.
		mute = PlayerPrefs.GetInt("option_sound") == 1;
	}

	static Sound[] Sounds(string name, int count)
	{
		Sound[] s = new Sound[count];
		for (int i = 0; i < count; i++)
			s[i] = new Sound { name = name + i };
		return s;
	}

	void Record(string name)
	{
		if (!mute)
			playLog.Add(name);
	}

	// 배경음 바꾸기 ("main", "dungeon")
	public void SoundSP(string bgm)
	{
		nowBgm = bgm;
		Record("bgm_" + bgm);
	}

	public void SoundAllMute(bool on)
	{
		mute = on;
	}
}
