using UnityEngine;

// 캐릭터 번들 캐시
public static class Cc
{
	public static AssetBundle ch_AssetBundle;
	public static string[] ch_settings;
}
