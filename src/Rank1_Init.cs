/*
 * Fills the top-ranking list from a server array sorted by r_score and finds the local player's
 * place by m_idx.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

// 랭킹 top100 목록 (미터 점수 순)
public class Rank1_Init : MonoBehaviour
{
	[SerializeField]
	private UILabel[] label_rank_name;
	[SerializeField]
	private UILabel[] label_rank_meter;
	[SerializeField]
	private UILabel label_my_rank;
	[SerializeField]
	private UILabel label_my_meter;

	public void SetData(JSONArray rankList)
	{
		List<JSONObject> rows = new List<JSONObject>();
		for (int i = 0; i < rankList.Length; i++)
			rows.Add(rankList[i].Obj);
		// Sorts the highest score first, parsing scores as numbers, so "300" ranks above "120".
		rows.Sort((a, b) => long.Parse(b["r_score"].Str).CompareTo(long.Parse(a["r_score"].Str)));

		int myRank = 0;
		for (int i = 0; i < rows.Count; i++)
		{
			// If m_idx appears more than once, the last match gives the rank; with no match the
			// label shows "-".
			if (int.Parse(rows[i]["m_idx"].Str) == NetworkManager.Instance.u_mIdx)
				myRank = i + 1;
		}

		for (int i = 0; i < label_rank_name.Length && i < label_rank_meter.Length; i++)
		{
			if (i < rows.Count)
			{
				// A row without mi_name shows its m_idx instead; label slots past the end of the
				// list are blanked, up to the shorter label array.
				label_rank_name[i].text = rows[i].ContainsKey("mi_name") ? rows[i]["mi_name"].Str : rows[i]["m_idx"].Str;
				label_rank_meter[i].text = rows[i]["r_score"].Str + "m";
			}
			else
			{
				label_rank_name[i].text = string.Empty;
				label_rank_meter[i].text = string.Empty;
			}
		}

		label_my_rank.text = myRank > 0 ? myRank.ToString() : "-";
		label_my_meter.text = RankTotalClass.MyRankMeter + "m";
	}
}
