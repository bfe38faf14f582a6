using System.Collections.Generic;
using UnityEngine;

// 메인 화면 핑거 버튼들 중 켜진 것만 한 줄로 정렬
public class FingerMainViewSort : MonoBehaviour
{
	public List<Transform> FingerList = new List<Transform>();
	public Vector3 startPos = Vector3.zero;
	public float gap = 70f;

	public void FingerViewSort()
	{
		int n = 0;
		for (int i = 0; i < FingerList.Count; i++)
		{
			if (FingerList[i] == null || !FingerList[i].gameObject.activeSelf)
				continue;
			FingerList[i].localPosition = new Vector3(startPos.x + gap * n, startPos.y, startPos.z);
			n++;
		}
	}
}
