using UnityEngine;
using Boomlagoon.JSON;

// 지난 랭킹 결과 보상 팝업 (RankList의 RecieveInfo)
public class RankingRewardPopUp : MonoBehaviour
{
	[SerializeField]
	private UILabel label_rank;
	[SerializeField]
	private UILabel label_reward;

	public void SetData(JSONObject jsn)
	{
		label_rank.text = jsn.ContainsKey("r_rank") ? jsn["r_rank"].ToString().Trim('"') : string.Empty;
		label_reward.text = jsn.ContainsKey("r_reward") ? jsn["r_reward"].ToString().Trim('"') : string.Empty;
		NetworkManager.Instance.jsn_rankReward = null;		// 한 번만 보여준다
	}
}
