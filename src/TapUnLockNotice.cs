using UnityEngine;

// 새로 열린 탭 안내 팝업: openTapNumber 의 탭(tap0~tap4)을 보여준다
public class TapUnLockNotice : MonoBehaviour
{
	public int openTapNumber;

	GameObject[] taps;

	void Update() // 열린 뒤에 정해지는 번호도 보여준다
	{
		if (taps == null)
		{
			taps = new GameObject[5];
			foreach (Transform t in GetComponentsInChildren<Transform>(true))
			{
				for (int i = 0; i < taps.Length; i++)
				{
					if (t.name == "tap" + i)
						taps[i] = t.gameObject;
				}
			}
		}
		for (int i = 0; i < taps.Length; i++)
		{
			if (taps[i] != null)
				NGUITools.SetActive(taps[i], i == openTapNumber);
		}
	}
}
