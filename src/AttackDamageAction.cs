/*
 * Shows the object for showTime seconds, at 1.5 scale when type is 2 and normal scale otherwise;
 * each new call restarts the timer.
 */
using UnityEngine;

// 데미지 텍스트 스케일 연출 (1: 일반, 2: 크리티컬)
public class AttackDamageAction : MonoBehaviour
{
	public float showTime = 0.5f;

	public void DamageTweenScale(int type)
	{
		CancelInvoke("TweenEnd");
		transform.localScale = type == 2 ? new Vector3(1.5f, 1.5f, 1f) : Vector3.one;
		NGUITools.SetActive(gameObject, true);
		Invoke("TweenEnd", showTime);
	}

	void TweenEnd()
	{
		transform.localScale = Vector3.one;
		NGUITools.SetActive(gameObject, false);
	}
}
