using UnityEngine;

// 시간 선물 상자: 받을 시간이 되면 눌러서 받는다
public class ThankBox : MonoBehaviour
{
	public UILabel lab_time;
	public UISprite spr_box;

	int giftIdx;
	int giftTime;

	// gift: 선물 번호, time: 받을 수 있는 시각 (1970-01-01 09:00 기준 초)
	public void SetData(int gift, int time)
	{
		giftIdx = gift;
		giftTime = time;
		spr_box.spriteName = "thankbox_" + giftIdx;
		NGUITools.SetActive(gameObject, true);
		Refresh();
	}

	int Remain()
	{
		return giftTime - (int)NetworkManager.Instance.mSvTime; // 게임이 가진 서버 시각
	}

	void Update()
	{
		Refresh();
	}

	void Refresh()
	{
		int r = Remain();
		lab_time.text = r <= 0 ? "GET" : string.Format("{0:00}:{1:00}:{2:00}", r / 3600, r % 3600 / 60, r % 60);
	}

	void OnClick()
	{
		// 받을 시간은 서버가 판단한다
		if (!NetworkManager.Instance.InternetReachability())
			return;
		GameManager.gm.CallThankBox();
	}
}
