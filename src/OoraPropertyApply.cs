/*
 * Blinks an aurora sprite for mAtnCnt steps; auras sort by onNum.
 */
using System;
using UnityEngine;

// 필드에 보이는 오로라 하나: mAtnCnt 만큼 깜빡인다
public class OoraPropertyApply : MonoBehaviour, IComparable<OoraPropertyApply>
{
	public UISprite AuraSpr;
	public int mAtnCnt;
	public int onNum;

	float blink;

	void Update()
	{
		if (mAtnCnt <= 0)
			return;
		blink += Time.deltaTime;
		if (blink < 0.1f)
			return;
		blink = 0f;
		mAtnCnt--;
		// Every 0.1 s one step is used, with alpha switching between 1 and 0.3; the sprite always
		// ends at alpha 1.
		AuraSpr.alpha = mAtnCnt % 2 == 0 ? 1f : 0.3f;
		if (mAtnCnt == 0)
			AuraSpr.alpha = 1f;
	}

	public int CompareTo(OoraPropertyApply other)
	{
		return onNum.CompareTo(other.onNum);
	}
}
