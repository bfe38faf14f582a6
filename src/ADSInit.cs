/*
 * Shop tab: Awake points the billing listener's static success and failure callbacks here,
 * InitData refreshes each active info row, and every OnEnable re-hides one-time products already
 * bought up to their limit.
 */
using UnityEngine;

// 상점(광고/인앱) 탭: 목록 갱신, 1회 한정 상품 확인, 결제 리스너 연결
public class ADSInit : MonoBehaviour
{
	public ADSInfo[] aInfo;
	public GameObject[] ads_tap;
	public UISprite[] bottomBtn;
	public WeekMonthTicketTime[] WeekMountTicketTime;

	[SerializeField]
	private string[] onlyPurchaseId = new string[] { "com.mobs.beginnerpack" };
	[SerializeField]
	private int[] onlyPurchaseMax = new int[] { 1 };
	[SerializeField]
	private GameObject[] onlyPurchaseObj;

	void Awake()
	{
		// 구글 결제 결과 → 서버 영수증 검증(InappPaySender2) → 소비(3) → 지급
		Prime31.GoogleIABEventListener.purchaseSucceeded = PurchaseSucceeded;
		Prime31.GoogleIABEventListener.purchaseFailed = PurchaseFailed;
	}

	static void PurchaseSucceeded(string token, string signature)
	{
		NetworkManager.Instance.InappPaySender2(2, 1, token, signature);
	}

	static void PurchaseFailed(string error)
	{
		Singleton<GPGSMng>.GetInstance.uADMng.ShowAdView = false;
		GameManager.gm.NotiTextPopUp(349, null, ButtonTag.PopUpCloseNoAction); // 구매 불가능..
	}

	void OnEnable()
	{
		OnlyPurchasCheck();
	}

	public void InitData()
	{
		for (int i = 0; i < aInfo.Length; i++)
		{
			if (aInfo[i] != null && aInfo[i].gameObject.activeInHierarchy)
				aInfo[i].SetData();
		}
	}

	public void OnlyPurchasCheck()
	{
		// PlayerPrefs.GetInt reads 0 for an id never bought, so with a max of 1 the product shows
		// until one purchase stores 1. The loop stops at the shorter of the id and object arrays.
		for (int i = 0; i < onlyPurchaseId.Length && i < onlyPurchaseObj.Length; i++)
			NGUITools.SetActive(onlyPurchaseObj[i], PlayerPrefs.GetInt(onlyPurchaseId[i]) < onlyPurchaseMax[i]);
	}
}
