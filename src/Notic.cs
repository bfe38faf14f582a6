using UnityEngine;

// 알림 팝업: closeTime(초)이 있으면 그 시간 뒤 스스로 닫힌다
public class Notic : MonoBehaviour
{
	public int closeTime;

	float remain;

	void Update()
	{
		if (closeTime <= 0)
			return;
		if (remain <= 0f)
			remain = closeTime;
		remain -= Time.deltaTime;
		if (remain <= 0f)
		{
			closeTime = 0;
			GameManager.gm.POPUP_CLOSE(gameObject, 0);
		}
	}

	void OnDisable()
	{
		closeTime = 0;
		remain = 0f;
	}
}
