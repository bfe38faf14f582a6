using UnityEngine;

// 애드팝콘 오퍼월 : 목록 열기 요청만 기록
public class IgawAdPopcornMng : MonoBehaviour
{
	public int openCount;

	public void PopCornAdOpenAdList()
	{
		openCount++;
		Debug.Log("PopCornAdOpenAdList");
	}
}
