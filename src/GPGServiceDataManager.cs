/*
 * Moves user dictionary data between GameDatabase and nested JSON stored through
 * EncryptedPlayerPrefs. OnlyPrefabSave turns every userDicData entry into the shape in the class
 * comment and saves it under userAllData. LoadPlayerPrefsDataLoad decrypts such bytes and writes
 * each value it finds back with DictionarySetData. The day-dungeon methods save their gInfoValue
 * objects under their own keys.
 */
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;

// 구글 로그인 확인과 로컬 저장 ("userAllData" = {"userDataN":{"value":{"data0":"..", ..}}})
public static class GPGServiceDataManager
{
	private const string allDataKey = "userAllData";
	private const int maxUserData = 32;
	private const int maxDataIdx = 256;

	public static bool CheckLogin()
	{
		return Social.localUser.authenticated;
	}

	public static void OnlyPrefabSave(int saveType = 0)
	{
		JSONObject all = new JSONObject();
		foreach (KeyValuePair<string, Dictionary<int, string>> kv in GameDatabase.GetInstance().userDicData)
		{
			JSONObject value = new JSONObject();
			foreach (KeyValuePair<int, string> d in kv.Value)
				value.Add("data" + d.Key, d.Value);
			JSONObject slot = new JSONObject();
			slot.Add("value", value);
			all.Add(kv.Key, slot);
		}
		PrefSave(allDataKey, all);
	}

	public static void LoadPlayerPrefsDataLoad(byte[] data)
	{
		JSONObject all = JSONObject.Parse(AesEncrypt.Instance.DecryptStringFromBytes_Aes(data));
		// A failed parse leaves all dictionary data unchanged.
		if (all == null)
			return;
		// Only userData0 to userData31 and data0 to data255 are read back; saved entries outside
		// these ranges are skipped.
		for (int n = 0; n < maxUserData; n++)
		{
			string key = "userData" + n;
			if (!all.ContainsKey(key))
				continue;
			JSONObject value = all.GetObject(key).GetObject("value");
			for (int i = 0; i < maxDataIdx; i++)
			{
				if (value.ContainsKey("data" + i))
					GameDatabase.GetInstance().DictionarySetData(key, i, value["data" + i].Str);
			}
		}
	}

	public static void DayDungeonCurrentClaSave()
	{
		PrefSave("DayDungeonCurrent", GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent);
	}

	public static void DayDungeonItemClaSave()
	{
		PrefSave("DayDungeonItem", GameDatabase.GetInstance().gInfoValue.DayDungeonItem);
	}

	// GameInfoValue.DicDataPrefSave 와 같은 방식 (암호화 확인 후 저장)
	private static void PrefSave(string key, JSONObject obj)
	{
		// A null object writes nothing and keeps the old stored value.
		if (obj == null)
			return;
		byte[] encrypt = AesEncrypt.Instance.EncryptStringToBytes_Aes(obj.ToString());
		EncryptedPlayerPrefs.SetString(key, AesEncrypt.Instance.DecryptStringFromBytes_Aes(encrypt));
	}
}
