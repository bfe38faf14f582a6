using UnityEngine;
using System.Collections;

// 애드몹 광고 : 전면/동영상 광고는 항상 준비되어 있고 끝까지 재생된 것으로 처리
public class GoogleAdMobMng : MonoBehaviour
{
	public bool AdMobFullAdIsReady()
	{
		return true;
	}

	public void VideoSubShowGoogleAd(string name)
	{
		StartCoroutine(AdFinished(name));
	}

	IEnumerator AdFinished(string name)
	{
		yield return null;
		GameManager.gm.ShowAdsFinished(name);
	}
}
