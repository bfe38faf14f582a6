/*
 * Parses the csv_aurora text resource once, on first use, into rows of named columns, and looks
 * rows up by aurora number and level. The header line maps columns by position, and missing or
 * unparsable cells take defaults. Parsing also counts the distinct aurora numbers and fills
 * action_lv_prc from rows of the first aurora number listed. A lookup with no matching row returns
 * a blank row with defaults, not null.
 */
using System.Collections.Generic;
using UnityEngine;
using ScottGarland;

// 스페셜 오로라 표 (Resources/csv_aurora: 머리줄 + 오로라 번호·레벨 별 한 줄)
public static class CsvRowAurora
{
	public class Csv_Aurora
	{
		public int a_idx;
		public int level;
		public string txt_name = string.Empty;
		public string txt_ability_inStr = string.Empty;
		public string ston_type = "basic";
		public string upgrade_gold = "0";
		public float upgrade_prc;
		public int upgrade_ston;
		public int mat1_idx, mat1_count, mat2_idx, mat2_count, mat3_idx, mat3_count, mat4_idx, mat4_count, mat5_idx, mat5_count;
		public float action_time;
		public float action_next_time;
		public float action_value;
		public float active_loop_time;
	}

	public static float[] action_lv_prc = new float[0];

	static List<Csv_Aurora> rows;
	static int specialCount;

	static void Load()
	{
		if (rows != null)
			return;
		// rows is set before loading, so a missing resource leaves an empty table that is not
		// loaded again.
		rows = new List<Csv_Aurora>();
		TextAsset ta = Resources.Load<TextAsset>("csv_aurora");
		if (ta == null)
			return;
		// Carriage returns are removed so that files with CRLF line endings split cleanly.
		string[] lines = ta.text.Replace("\r", string.Empty).Split('\n');
		string[] head = lines[0].Split(',');
		List<int> specials = new List<int>();
		List<float> prc = new List<float>();
		for (int l = 1; l < lines.Length; l++)
		{
			if (lines[l].Trim().Length == 0)
				continue;
			string[] c = lines[l].Split(',');
			Dictionary<string, string> v = new Dictionary<string, string>();
			// Cells or header names beyond the shorter of the two lists are ignored.
			for (int i = 0; i < head.Length && i < c.Length; i++)
				v[head[i].Trim()] = c[i].Trim();
			Csv_Aurora r = new Csv_Aurora();
			r.a_idx = I(v, "a_idx");
			r.level = I(v, "level");
			r.txt_name = S(v, "txt_name", string.Empty);
			// A literal backslash-n in the text becomes a line break.
			r.txt_ability_inStr = S(v, "txt_ability_inStr", string.Empty).Replace("\\n", "\n");
			r.ston_type = S(v, "ston_type", "basic");
			r.upgrade_gold = S(v, "upgrade_gold", "0");
			r.upgrade_prc = F(v, "upgrade_prc");
			r.upgrade_ston = I(v, "upgrade_ston");
			r.mat1_idx = I(v, "mat1_idx"); r.mat1_count = I(v, "mat1_count");
			r.mat2_idx = I(v, "mat2_idx"); r.mat2_count = I(v, "mat2_count");
			r.mat3_idx = I(v, "mat3_idx"); r.mat3_count = I(v, "mat3_count");
			r.mat4_idx = I(v, "mat4_idx"); r.mat4_count = I(v, "mat4_count");
			r.mat5_idx = I(v, "mat5_idx"); r.mat5_count = I(v, "mat5_count");
			r.action_time = F(v, "action_time");
			r.action_next_time = F(v, "action_next_time");
			r.action_value = F(v, "action_value");
			r.active_loop_time = F(v, "active_loop_time");
			rows.Add(r);
			if (!specials.Contains(r.a_idx))
				specials.Add(r.a_idx);
			// Levels index the array from 1. Rows at levels 1 and 3 give an array of length 3 with
			// entry 1 left at 0. A level of 0 or below adds nothing.
			if (r.a_idx == specials[0])
			{
				while (prc.Count < r.level)
					prc.Add(0f);
				if (r.level > 0)
					prc[r.level - 1] = F(v, "action_lv_prc");
			}
		}
		specialCount = specials.Count;
		action_lv_prc = prc.ToArray();
	}

	static string S(Dictionary<string, string> v, string k, string def)
	{
		string s;
		return v.TryGetValue(k, out s) ? s : def;
	}

	static int I(Dictionary<string, string> v, string k)
	{
		int n;
		return int.TryParse(S(v, k, "0"), out n) ? n : 0;
	}

	static float F(Dictionary<string, string> v, string k)
	{
		float n;
		// Invariant culture makes 1.5 parse the same way on devices that use a comma as the
		// decimal mark.
		return float.TryParse(S(v, k, "0"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out n) ? n : 0f;
	}

	// 기본 오로라 5개 뒤에 붙는 스페셜 오로라 개수
	public static int GetAuroraSpecialCount()
	{
		Load();
		return specialCount;
	}

	// 오로라 목록 번호(5부터) -> 스페셜 오로라 번호(1부터)
	public static int GetSpecialIdx(int idx)
	{
		// For example, list number 5 gives 1, 7 gives 3, and anything below 5 gives 0.
		return idx >= 5 ? idx - 4 : 0;
	}

	public static Csv_Aurora GetRowLevelAurora(int a_idx, int level)
	{
		Load();
		for (int i = 0; i < rows.Count; i++)
		{
			if (rows[i].a_idx == a_idx && rows[i].level == level)
				return rows[i];
		}
		return new Csv_Aurora { a_idx = a_idx, level = level };
	}

	public static BigInteger GetUpgradeGold(string gold)
	{
		return GameManager.ConvertBigIntegerMoney(gold);
	}
}
