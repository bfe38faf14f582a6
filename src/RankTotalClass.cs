/*
 * Holds shared ranking state and forwards a received rank list to total_rank_init when one is set.
 */
using UnityEngine;
using Boomlagoon.JSON;

// 전체 랭킹(top100) 공용 데이터
public static class RankTotalClass
{
	public static int MyRankMeter = 0;
	public static GameObject RankTop100_gObj;
	public static Rank1_Init total_rank_init;

	public static void GetRankListResult(JSONArray rankList)
	{
		if (total_rank_init != null)
			total_rank_init.SetData(rankList);
	}
}
