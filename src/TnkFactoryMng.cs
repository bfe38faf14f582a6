using UnityEngine;

// Tnk 오퍼월 SDK 초기화 (이벤트 핸들러 오브젝트 생성)
public class TnkFactoryMng
{
	private static TnkFactoryMng instance;
	private bool started = false;

	public static TnkFactoryMng GetInstance()
	{
		if (instance == null)
			instance = new TnkFactoryMng();
		return instance;
	}

	public void TnkStart()
	{
		if (started)
			return;
		started = true;

		GameObject handler = new GameObject("TnkEventHandler");
		handler.AddComponent<TnkAd.EventHandler>();
		Object.DontDestroyOnLoad(handler);
	}

	// 오퍼월 열기: 스탠드인 SDK는 광고 목록이 없으므로 열린 곳만 기억
	public void TnkAdOpenAdList(string stations)
	{
		TnkAd.EventHandler.stationsName = stations;
	}
}
