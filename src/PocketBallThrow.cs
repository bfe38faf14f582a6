/*
 * Shows the ball, waits flyTime, then returns it home and deals pet damage for throwNum.
 */
using UnityEngine;

// 펫 공격: 포켓볼을 던지고 맞으면 데미지 (throwNum 20 = 보스 펫)
public class PocketBallThrow : MonoBehaviour
{
	public int throwNum = 1;
	public float flyTime = 0.3f;

	Vector3 homePos;
	bool flying;

	public void Shoot()
	{
		// Shots made while a ball is already in flight are ignored.
		if (flying)
			return;
		flying = true;
		homePos = transform.localPosition;
		NGUITools.SetActive(gameObject, true);
		Invoke("Hit", flyTime);
	}

	void Hit()
	{
		flying = false;
		transform.localPosition = homePos;
		GameManager.gm.PetAttackDamageAction(throwNum);
	}
}
