/*
 * Charges diamonds, picks a random multiplier before the wheel animates, and stores it in
 * DecoRouletteX once the spin finishes. Disabling the object mid-spin commits the result at once.
 */
using System.Collections;
using UnityEngine;

// 환생 룰렛: 돌려서 나온 배수를 환생 보상 배수(DecoRouletteX)로 쓴다
public class Roulette : MonoBehaviour
{
	public int rouletteStartCnt;
	public bool spinning;
	public Transform wheel;
	public UILabel lab_result;
	public int[] rouletteX = new int[] { 2, 3, 4, 5, 7, 10 };
	public float spinTime = 3f;
	int spinResult;

	void OnEnable()
	{
		// A multiplier of 1 or less means none is active, so the price tier starts over.
		if (NetworkManager.Instance.DecoRouletteX <= 1)
			rouletteStartCnt = 0;
		ResultText();
	}

	void OnDisable()
	{
		// Finishing here means diamonds already paid still yield a multiplier.
		if (spinning)
			FinishSpin();
	}

	public void SetRoulette()
	{
		if (spinning)
			return;
		// The first spin uses price row 0 and every later spin uses row 1.
		int idx = rouletteStartCnt > 1 ? 1 : rouletteStartCnt;
		int price = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("roulette_price")[idx]));
		if (GameDatabase.GetInstance().gInfoValue.DiamondAll() < price)
		{
			GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false, false);
			return;
		}
		GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, price, 0, true);
		StartCoroutine(Spin(Random.Range(0, rouletteX.Length)));
	}

	IEnumerator Spin(int result)
	{
		spinning = true;
		spinResult = result;
		// Each 0.05 s step turns the wheel 36 degrees, which is about 60 steps over 3 s.
		for (float t = 0f; t < spinTime; t += 0.05f)
		{
			wheel.localEulerAngles = new Vector3(0f, 0f, (t * 720f) % 360f);
			yield return new WaitForSeconds(0.05f);
		}
		FinishSpin();
	}

	void FinishSpin()
	{
		float step = 360f / rouletteX.Length;
		// With six entries each slot is 60 degrees, so result 3 (x5) rests the wheel at -180.
		wheel.localEulerAngles = new Vector3(0f, 0f, -step * spinResult);
		NetworkManager.Instance.DecoRouletteX = rouletteX[spinResult];
		rouletteStartCnt++;
		spinning = false;
		ResultText();
		NetworkManager.Instance.UserInfoSender();
		GameManager.gm.RecoveryInfo();
	}

	void ResultText()
	{
		int x = NetworkManager.Instance.DecoRouletteX;
		lab_result.text = x <= 1 ? string.Empty : "x" + x;
	}
}
