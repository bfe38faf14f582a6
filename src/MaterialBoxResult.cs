using System.Collections.Generic;
using UnityEngine;

// 재료 상자 열기 결과: 값(다이아 또는 보유 상자)을 치르고 재료를 넣어 준다 (못 치르면 false)
public class MaterialBoxResult : MonoBehaviour
{
	public UISprite[] spr_item = new UISprite[8];
	public UILabel[] lab_item = new UILabel[8];

	// rating 0~4 (C,B,A,S,SS), result[0] 재료 번호, result[1] 개수, type "random"(다이아 구매) 또는 "mat_box_<rating>"(보유 상자)
	public bool SetResult(int rating, List<int>[] result, string type)
	{
		bool paid = result != null && Pay(rating, type);
		for (int i = 0; i < spr_item.Length; i++)
		{
			bool show = paid && i < result[0].Count;
			NGUITools.SetActive(spr_item[i].gameObject, show);
			NGUITools.SetActive(lab_item[i].gameObject, show);
			if (!show)
				continue;
			int num = result[0][i];
			int cnt = result[1][i];
			long after = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", num)) + cnt;
			GameDatabase.GetInstance().DictionarySetData("userData13", num, after.ToString());
			NetworkManager.Instance.FieldItemUpdateSender(num, after);
			spr_item[i].spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mkSpr_list")[num];
			lab_item[i].text = "x" + cnt;
		}
		if (!paid)
		{
			Destroy(gameObject); // 값을 못 치르면 결과 창도 없다
			return false;
		}
		GameDatabase.GetInstance().MakingCountRefresh(); // 제작대 재료 수량
		GameManager.making_popup.mm_init.MakingListStart(); // 재료 목록 수량 (JewelryBoxOpen 과 같이)
		NetworkManager.Instance.UserInfoSender();
		return true;
	}

	bool Pay(int rating, string type)
	{
		NetworkManager nm = NetworkManager.Instance;
		if (type == "random")
		{
			int dia = InAppData.GetInstance().MaterialBuyDiaCount(rating);
			if (GameDatabase.GetInstance().gInfoValue.DiamondAll() < dia)
			{
				GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false, false);
				return false;
			}
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, dia, 0, true);
			return true;
		}
		switch (rating)
		{
		case 0: if (nm.mi_mat_box_c <= 0) return false; nm.mi_mat_box_c--; break;
		case 1: if (nm.mi_mat_box_b <= 0) return false; nm.mi_mat_box_b--; break;
		case 2: if (nm.mi_mat_box_a <= 0) return false; nm.mi_mat_box_a--; break;
		case 3: if (nm.mi_mat_box_s <= 0) return false; nm.mi_mat_box_s--; break;
		case 4: if (nm.mi_mat_box_ss <= 0) return false; nm.mi_mat_box_ss--; break;
		default: return false;
		}
		return true;
	}
}
