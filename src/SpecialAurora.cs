using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
///  특별 오로라 데이타를 JSON에서 불러와서 처리하는 class
/// </summary>
public static class SpecialAurora {

	//DB스페셜알슈라 데이타
	public static JSONArray json_special_aurora = new JSONArray ();

	//JSON - 특별 오로라 검기 정보
	public static JSONObject GetSpecialAUrora (int sp_a_idx)
	{
		// Linear scan on the parsed a_idx: the first match wins, and the method returns null when
		// nothing matches.
		for (int s=0; s<json_special_aurora.Length; s++) {
			int sIdx = int.Parse (json_special_aurora [s].Obj ["a_idx"].Str);
			if (sIdx == sp_a_idx) {
				return json_special_aurora [s].Obj;
			}
		}
		return null;
	}

	public static string AuroraType (int _aurIdx){
		switch (_aurIdx) {
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			return "basic";
		case 6:
		case 7:
		case 8:
		case 9:
			return "special";
		}
		// Indexes outside 1–9 count as basic.
		return "basic";
	}
	
}
