/*
 * ShowAd sets ShowAdView and starts a coroutine that, one frame later, clears it and hands the ad
 * name to GameManager.ShowAdsFinished.
 */
using UnityEngine;
using System;
using System.Collections;

// 동영상 광고 : 광고는 끝까지 재생된 것으로 보고 게임의 보상 처리를 부름
public class UnityAdsMng : MonoBehaviour
{
	public bool ShowAdView;

	public bool VideoAdsCheck()
	{
		return true;
	}

	public void ShowAd(string name)
	{
		ShowAdView = true;
		StartCoroutine(AdFinished(name));
	}

	IEnumerator AdFinished(string name)
	{
		yield return null;
		ShowAdView = false;
		GameManager.gm.ShowAdsFinished(name);
	}

	public long DateTimeToUnixTimestamp(DateTime dateTime)
	{
		// Whole seconds since the Unix epoch in UTC, with the fraction dropped.
		return (long)(dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
