// Stand-in for the "EncryptedPlayerPrefs" script: stores through UnityEngine.PlayerPrefs with a reversible encoding (Base64) of key and value.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	static string Encode(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

	static string Decode(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }

	public static void SetString(string key, string value) { PlayerPrefs.SetString(Encode("e_" + key), Encode(value ?? "")); }

	public static string GetString(string key)
	{
		string k = Encode("e_" + key);
		return PlayerPrefs.HasKey(k) ? Decode(PlayerPrefs.GetString(k)) : "";
	}

	public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

	public static int GetInt(string key)
	{
		int r;
		return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out r) ? r : 0;
	}

	public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }

	public static float GetFloat(string key)
	{
		float r;
		return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out r) ? r : 0f;
	}
}
