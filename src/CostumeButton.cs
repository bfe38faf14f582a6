using UnityEngine;

// 코스튬 화면 버튼: costumTag 에 따라 CostumeButtonTap / CostumeTapInfo / CostumeData 를 부른다
public class CostumeButton : MonoBehaviour
{
	public CostumeTag costumTag;
	public int etcNumber;

	bool buttonOn = true;

	public void ButtonOn()
	{
		buttonOn = true;
	}

	public void ButtonOff()
	{
		buttonOn = false;
	}

	void OnClick()
	{
		if (!buttonOn)
			return;
		CostumeTapInfo info = GameManager.gm.mCostumeTapInfo;
		switch (costumTag)
		{
		case CostumeTag.None:
			break;

		case CostumeTag.TapArrowBuySelect:
		case CostumeTag.TapArrowMaking:
		case CostumeTag.TapArrowAbility:
			info.cbt.CostumeButtonTapChange(costumTag);
			break;

		// 재주조 (etcNumber: 잠금 개수)
		case CostumeTag.ChoAbilityNewReNoti:
			info.cbt.ChoCostumeNewAbilityAcquisitionPop(etcNumber);
			break;

		case CostumeTag.ChoAbilityNewReNotiLvZero:
			info.cbt.ChoAbilityNoLevelNoti(etcNumber);
			break;

		// 어빌리티 사용 코스튬 선택
		case CostumeTag.ChoCostumeSelectUse:
			CostumeData.ChoCostumeAbilityUse(info.nowSelectTap, info.nowSelectNumber);
			info.cbt.CostumeButtonTapChange(CostumeTag.TapArrowAbility);
			break;

		case CostumeTag.ChoAbilityLockCheck:
			int idx = System.Array.IndexOf(info.cbt.choAbilityCheck, this);
			info.cbt.ChoCostumeNewAbilityAcquisitionLockCheck(idx >= 0 ? idx : etcNumber);
			break;

		// 코스튬 숨기기 (userData0 31~34)
		case CostumeTag.HideOn:
		case CostumeTag.HideOff:
			string hide = costumTag == CostumeTag.HideOn ? "1" : "0";
			GameDatabase.GetInstance().DictionarySetData("userData0", 31 + info.nowSelectTap, hide);
			NetworkManager.Instance.UserInfoSender();
			info.SelectInfo();
			break;

		case CostumeTag.CostumeMaking:
			info.cbt.CostumeMakingStart();
			break;
		}
	}
}
