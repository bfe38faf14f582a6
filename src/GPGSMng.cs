/*
 * Runs the Intro scene and persists across scene loads. The first instance is kept in the static
 * field first. A copy created by reloading Intro restarts the login on that first instance and
 * then destroys itself. AppStart checks the network, then LoginTry signs in with the platform
 * social API and sends the server login; any failure shows the network error popup. Func animates
 * the loading dots while Intro is active, then ticks GameManager once a second. SceneLoad hides
 * the intro UI and loads Game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

// 인트로 씬 매니저 : 구글 로그인, 로그인 체인 시작, 인트로 텍스트/팝업, 광고/공유/업적
public class GPGSMng : Singleton<GPGSMng>
{
	public static string storeUrl = "market://details?id=com.mobs.sword";

	public UnityAdsMng uADMng;
	public GoogleAdMobMng gAdMob;
	public IgawAdPopcornMng igawarks_adPOPcorn;
	public TnkFactoryMng tnkFactory = TnkFactoryMng.GetInstance();

	public GameObject popup_root;
	public GameObject popup_signUp;
	public GameObject popup_networkError;
	public ButtonMng btn_signUp;
	public UILabel label_introLoadText;
	public UILabel label_loadingDot;
	public UILabel user_id;
	public UILabel label_signUserNick;
	public UILabel label_signRecomNick;

	private static GPGSMng first;
	private bool restartCopy;

	void Awake()
	{
		// 재시작(Intro 재로드)시 기존 매니저를 그대로 사용
		if (first && first != this)
		{
			// A destroyed original tests as false, so only a live original makes this object a
			// restart copy. Copies return before DontDestroyOnLoad.
			restartCopy = true;
			return;
		}
		first = this;
		DontDestroyOnLoad(gameObject);
		// The sign-up labels and button are moved under the popup so that hiding the popup hides
		// them too.
		label_signUserNick.transform.parent = popup_signUp.transform;
		label_signRecomNick.transform.parent = popup_signUp.transform;
		btn_signUp.transform.parent = popup_signUp.transform;
		NGUITools.SetActive(popup_signUp, false);
		NGUITools.SetActive(popup_networkError, false);
	}

	void Start()
	{
		if (restartCopy)
		{
			// The copy restarts the login on the kept original, then removes itself.
			first.AppStart();
			Destroy(gameObject);
			return;
		}
		if (SceneManager.GetActiveScene().name == "Intro")
		{
			AppStart();
		}
	}

	public void AppStart()
	{
		NGUITools.SetActive(label_introLoadText.gameObject, true);
		NGUITools.SetActive(user_id.gameObject, true);
		NGUITools.SetActive(popup_root, true);
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			NGUITools.SetActive(popup_networkError, true);
			return;
		}
		LoginTry();
	}

	public void LoginTry()
	{
		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				// On success, the login is sent with the stored user id.
				NetworkManager.Instance.LoginSender(NetworkManager.Instance.UserId());
			}
			else
			{
				NGUITools.SetActive(popup_networkError, true);
			}
		});
	}

	public void Login_IosGuest()
	{
		LoginTry();
	}

	public void LogoutGPGS()
	{
		// The stored user id is cleared before the server logout.
		ClaDataDelete();
		NetworkManager.Instance.LogOut();
	}

	public void ClaDataDelete()
	{
		EncryptedPlayerPrefs.SetString("userId", string.Empty);
	}

	public void IntroLoadDataText(string text)
	{
		label_introLoadText.text = text;
	}

	// 개인정보 동의 (-90 첫번째) : 동의 후 다시 로그인
	public void InformationAgreePopUp()
	{
		PlayerPrefs.SetInt("InformationAgree", 1);
		NetworkManager.Instance.LoginSender(NetworkManager.Instance.UserId());
	}

	// 첫 유저 데이터 확인 (-90 두번째) : 다시 로그인
	public void FistUserDataLoad()
	{
		NetworkManager.Instance.LoginSender(NetworkManager.Instance.UserId());
	}

	// 회원가입 팝업 (-90 세번째, 가입 실패시)
	public void SignUpPopUp()
	{
		NGUITools.SetActive(popup_signUp, true);
		if (label_signRecomNick.text == null)
		{
			label_signRecomNick.text = string.Empty;
		}
		// Arms the button with the sign-up tag and the popup reference, and turns its collider on.
		btn_signUp.bt = ButtonTag.IntroSignup;
		btn_signUp.getObject = popup_signUp;
		btn_signUp.GetComponent<BoxCollider>().enabled = true;
	}

	// 인트로 로딩 표시, 게임 씬에서는 1초마다 GameManager.Func (버프/티켓 남은 시간)
	public IEnumerator Func()
	{
		int dot = 0;
		while (SceneManager.GetActiveScene().name == "Intro")
		{
			// Shows 0 to 3 dots and changes every half second while Intro is active.
			label_loadingDot.text = new string('.', dot % 4);
			dot++;
			yield return new WaitForSeconds(0.5f);
		}
		float due = Time.realtimeSinceStartup;
		while (true)
		{
			due += 1f; // 정해진 시각마다 (기다림이 다음 프레임에 끝나도 밀리지 않게)
			// If a wait ends at 1.02 s, the next one waits 0.98 s. After a long stall the wait is
			// negative and ends on the next frame, so missed ticks catch up.
			yield return new WaitForSecondsRealtime(due - Time.realtimeSinceStartup);
			// Ticks that happen before GameManager.gm exists are skipped.
			if (GameManager.gm != null)
				GameManager.gm.Func();
		}
	}

	public void SceneLoad()
	{
		NGUITools.SetActive(label_introLoadText.gameObject, false);
		NGUITools.SetActive(label_loadingDot.gameObject, false);
		NGUITools.SetActive(user_id.gameObject, false);
		NGUITools.SetActive(popup_signUp, false);
		NGUITools.SetActive(popup_root, false);
		SceneManager.LoadScene("Game");
	}

	public void GCMPush()
	{
		// Stores the device identifier only when push is on and no id is stored yet.
		if (PlayerPrefs.GetInt("option_push") == 1 && PlayerPrefs.GetString("registrationId") == string.Empty)
		{
			PlayerPrefs.SetString("registrationId", SystemInfo.deviceUniqueIdentifier);
		}
	}

	public void ShareMessage()
	{
		Application.OpenURL(storeUrl);
	}

	public void ShareUrl()
	{
		Application.OpenURL(storeUrl);
	}

	public void ClickShowAchievements()
	{
		Social.ShowAchievementsUI();
	}

	public void ClickShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}
}
