/*
 * Writes the combine popup's material cost and count labels, scaling per-combine costs by
 * jryCombInit.CombiCount.
 */
using UnityEngine;

// 보석 조합 확인 팝업: 소모 재료와 조합 개수 표시
public class JewelryCombination : MonoBehaviour
{
	public int p_counsum;
	public int s_counsum;
	public int d_counsum;
	public int mJryCombType;
	public int mCombin_jIdx;
	public int mCombin_jLevel;
	public int mCombin_jCount;

	public UILabel lab_price1;
	public UILabel lab_price2;
	public UILabel lab_count;

	public void CombinData()
	{
		// A count below 1 is treated as 1, so the labels never show zero cost.
		int cnt = GameManager.jryCombInit.CombiCount < 1 ? 1 : GameManager.jryCombInit.CombiCount;
		GameManager.StringBuilderRemove();
		// Type 2 shows only the diamond cost, so the second price label is cleared.
		if (mJryCombType == 2)
		{
			lab_price1.text = GameManager.sb.Append("x").Append(d_counsum * cnt).ToString();
			lab_price2.text = string.Empty;
		}
		else
		{
			lab_price1.text = GameManager.sb.Append("x").Append(p_counsum * cnt).ToString();
			GameManager.StringBuilderRemove();
			lab_price2.text = GameManager.sb.Append("x").Append(s_counsum * cnt).ToString();
		}
		GameManager.StringBuilderRemove();
		// Shows cnt × 10 over mCombin_jCount: count 2 with 35 gives "20/35".
		lab_count.text = GameManager.sb.Append(cnt * 10).Append("/").Append(mCombin_jCount).ToString();
	}
}
