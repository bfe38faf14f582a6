using UnityEngine;
using System.Collections.Generic;

// 우편, 추천인, 첫날/복귀 보상, 마을 탭, 튜토리얼, 보스도감
public partial class GameManager : MonoBehaviour
{
	private GameObject obj_firstUserReward;
	private Transform[] mail_tapList;

	public GameObject mailObject()
	{
		return mail_tap;
	}

	public MailInit MailInitObjece()
	{
		return mailInit;
	}

	// 목록을 받으면 MailBoxList 가 탭을 연다
	public void MailTapOpen()
	{
		// The loading screen stays up until the mail list response opens the tab.
		LoadingOpen("null");
		NetworkManager.Instance.MailBoxListSender();
	}

	public void MailGetRewardPopUp(int idx, int r_idx)
	{
		notic_ok_button.etcNumber = r_idx;
		NotiTextPopUp(12, null, ButtonTag.MailGetReward, true);
	}

	public void MailGetRewardSender(int r_idx)
	{
		LoadingOpen("null");
		NetworkManager.Instance.GetMailBoxSender(r_idx);
	}

	public void MailGetRewardResult(string r_type, string r_num)
	{
		GameInfoValue giv = GameDatabase.GetInstance().gInfoValue;
		NetworkManager nm = NetworkManager.Instance;
		// r_type and r_num are parallel comma lists. Items past the shorter list are ignored, and
		// unknown kinds are skipped.
		string[] types = r_type.Split(',');
		string[] nums = r_num.Split(',');
		for (int i = 0; i < types.Length && i < nums.Length; i++)
		{
			int n = int.Parse(nums[i]);
			// The kind is the first '_' part. For example, "jry_3_2" with count 5 adds 5 jewels of
			// index 3, level 2.
			string[] d = types[i].Split('_');
			switch (d[0])
			{
			case "p": giv.PSD_Save(n, 0, 0, 0, true, true); break;
			case "s": giv.PSD_Save(0, n, 0, 0, true, true); break;
			case "dia": giv.PSD_Save(0, 0, n, 0, true, true); break;
			case "bdkey": giv.CounsumeItemPlus(0, n); break;
			case "bomb10": giv.CounsumeItemPlus(1, n); break;
			case "fruit": giv.CounsumeItemPlus(2, n); break;
			case "mechanic": giv.CounsumeItemPlus(3, n); break;
			case "jrybox": nm.mi_jry_box += n; break;
			case "dbox": nm.mi_dia_box += n; break;
			case "fmytk":
				// Any suffix other than "b" goes to the p ticket.
				if (d[1] == "b") nm.mi_fmy_ticket_b += n; else nm.mi_fmy_ticket_p += n;
				break;
			case "cost": // cost_<종류 0~3>_<이름 번호>: 코스튬 번호는 이름 번호 + 1
				// The kind is added to 17, so cost_2_4 sets userData19 slot 5 and sends costume
				// (3, 5).
				GameDatabase.GetInstance().DictionarySetData("userData" + (17 + int.Parse(d[1])), int.Parse(d[2]) + 1, "1");
				nm.CostumeInsertSender(int.Parse(d[1]) + 1, int.Parse(d[2]) + 1, (int)CostumeMethodType.NoUse);
				break;
			case "jry":
				NewJewelryDataBase.MailGetSendJewelry(new List<int[]> { new int[] { int.Parse(d[1]), int.Parse(d[2]), n } });
				break;
			case "mbox":
				switch (int.Parse(d[1]))
				{
				case 0: nm.mi_mat_box_c += n; break;
				case 1: nm.mi_mat_box_b += n; break;
				case 2: nm.mi_mat_box_a += n; break;
				case 3: nm.mi_mat_box_s += n; break;
				// Any index outside 0 to 3 goes to the ss box.
				default: nm.mi_mat_box_ss += n; break;
				}
				break;
			}
		}
		// The money view and the server sync run once, after all items are applied.
		MoneyViewRefresh("all");
		nm.UserInfoSender();
	}

	public void RecommenderPopUp()
	{
		if (obj_Recommender == null)
		{
			obj_Recommender = Instantiate(GameDatabase.LoadResourcesPrefab("popup_recommender")) as GameObject;
			obj_Recommender.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(obj_Recommender);
		}
		POPUP_OPEN(obj_Recommender);
	}

	// 1: 성공, -85: 이미 입력함, 그 외: 서버 오류 코드
	public void RecommenderResult(int result)
	{
		LoadingClose();
		if (result == 1)
		{
			POPUP_CLOSE(obj_Recommender, 0);
			NotiTextPopUp(196, null, ButtonTag.PopUpCloseNoAction);
		}
		else
		{
			NotiTextPopUp(result == -85 ? 197 : 198, null, ButtonTag.PopUpCloseNoAction);
		}
	}

	// 복귀 유저 1회 보상 (환생 단계 포션)
	private void RejuvenationFirstReward()
	{
		// The flag is set even when no potion is given (userData0 slot 22 is 0), so this reward is
		// never offered again.
		NetworkManager.Instance.mi_rejuvenation_check = 1;
		if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22)) > 0)
		{
			int p = GameDatabase.GetInstance().gInfoValue.JuvenInfo(-1)[2];
			GameDatabase.GetInstance().gInfoValue.PSD_Save(p, 0, 0, 0, true, true);
			OnlyPotionRewardPopUpCreate();
			StringBuilderRemove();
			rewardPotion_CntTxt.text = sb.Append("x").Append(p).ToString();
			POPUP_OPEN(rewardPop_potion);
		}
		NetworkManager.Instance.UserInfoSender();
	}

	private void FirstUserRewardPop()
	{
		if (obj_firstUserReward == null)
		{
			obj_firstUserReward = Instantiate(GameDatabase.LoadResourcesPrefab("popup_first_user_reward")) as GameObject;
			obj_firstUserReward.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(obj_firstUserReward);
		}
		POPUP_OPEN(obj_firstUserReward);
	}

	// 첫날 선물: 포션 1000, 스톤 100
	public void FirstUserReward()
	{
		// FirstDay is cleared before saving, so a repeated call gives nothing.
		if (!NetworkManager.Instance.FirstDay)
			return;
		NetworkManager.Instance.FirstDay = false;
		GameDatabase.GetInstance().gInfoValue.PSD_Save(1000, 100, 0, 0, true, true);
		MoneyViewRefresh("all");
		NetworkManager.Instance.UserInfoSender();
		FirstUserRewardClose();
	}

	public void FirstUserRewardClose()
	{
		POPUP_CLOSE(obj_firstUserReward, 0);
	}

	public void CityTapIn()
	{
		POPUP_TapList_CLOSE(null);
		// The list request is sent, and the tab opens without waiting for the reply.
		NetworkManager.Instance.CityListSender();
		POPUP_TapList_OPEN(CityMng.gameObject);
	}

	// 마을에서 메인 화면으로 돌아오기
	public void UI_OriginalHome()
	{
		CityNotice();
		ViewInfoRefresh();
	}

	public void FamilyHelpNotic()
	{
		NotiTextPopUp(511, null, ButtonTag.PopUpCloseNoAction);
	}

	public void Tutorial()
	{
		if (obj_Tutorial == null)
		{
			obj_Tutorial = Instantiate(GameDatabase.LoadResourcesPrefab("popup_tutorial")) as GameObject;
			obj_Tutorial.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(obj_Tutorial);
		}
		POPUP_OPEN(obj_Tutorial);
	}

	public void TapBossCollection()
	{
		if (bClr_init == null)
		{
			GameObject obj = Instantiate(GameDatabase.LoadResourcesPrefab("popup_boss_collection")) as GameObject;
			obj.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(obj);
			bClr_init = obj.GetComponent<BossCollectionInit>();
		}
		POPUP_OPEN(bClr_init.gameObject);
	}
}
