using UnityEngine;

// 아이템 공격력/공속 버프 이펙트
public class ItemAttackPowerUp : MonoBehaviour
{
	public GameObject powerEffect;
	public GameObject fpoEffect;

	// 공격력 x2 / x5 버프가 켜져 있는 동안만 이펙트 표시
	public void ItemAttackPowerUpStart()
	{
		NGUITools.SetActive(powerEffect, GameManager.sDM.ItemAttackPowerUpX2 || GameManager.sDM.ItemAttackPowerUpX5);
	}

	// 공속 버프 시작 이펙트
	public void ItemFpoStart()
	{
		NGUITools.SetActive(fpoEffect, true);
		CancelInvoke("FpoEnd");
		Invoke("FpoEnd", 1f);
	}

	void FpoEnd()
	{
		NGUITools.SetActive(fpoEffect, false);
	}
}
