/*
 * Button handlers for the social service; two of them open the leaderboard and achievement screens
 * through Unity's Social API.
 */
using UnityEngine;

public class GPGSBtn : MonoBehaviour {

	public GPGSBtnTag gbt;

	void OnClick()
	{
		switch(gbt)
		{
		case GPGSBtnTag.None:

			break;
		case GPGSBtnTag.Login:

			break;
		case GPGSBtnTag.LogQut:

			break;

		}
	}

	public void ClickEvent()
	{
		if(GPGServiceDataManager.CheckLogin())
		{
		}
		else
		{
		}
	}

	public void ClickShowLeaderBoard(){
		// Shows the leaderboard screen of whichever social platform Social is bound to.
		UnityEngine.Social.ShowLeaderboardUI();
	}

	public void ClickShowAchievements(){
		UnityEngine.Social.ShowAchievementsUI ();
	}

	public void ClickShowAdmob(){
	}

	public void ResetUserDataSerCall()
	{
	}

	public void ServerPrefabSaveData()
	{
	}

	public void ServerPrefavLoadData()
	{
	}

	public void NowUserInfoDebug()
	{
	}
}
