/*
 * Plain data holder for aurora percentages, applied and shown auras, positions and depths.
 */
using System.Collections.Generic;
using UnityEngine;

// 오로라 효과 표시 정보
public class OoraPercent
{
	public List<int> oora_percent;
	public List<OoraPropertyApply> oora_ppty_apply;
	public List<OoraPropertyApply> oora_on;
	public Vector3[] oora_on_position;
	public int[] oora_spr_depth;
}
