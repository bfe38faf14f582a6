/*
 * Refreshes the option popup labels from the current settings whenever the popup is enabled.
 */
using UnityEngine;

// 옵션 팝업의 번인 방지 / 데미지 텍스트 / 피버 표시
public class OptionTap : MonoBehaviour
{
	public UILabel lab_burnIn;
	public UILabel lab_damageText;
	public UILabel lab_fiver;

	void OnEnable()
	{
		BurnIn();
		DamageTextOnOff();
		FiverOnOffMode(false);
	}

	public void BurnIn()
	{
		// Burn-in shows ON exactly when ETC_GAMEOBJECT[20] is active.
		lab_burnIn.text = GameManager.gm.ETC_GAMEOBJECT[20].activeSelf ? "ON" : "OFF";
	}

	// 0: 자동, 1: 켜기, 2: 끄기
	public void DamageTextOnOff()
	{
		switch (EncryptedPlayerPrefs.GetInt("DamateTxt_Auto_On_Off"))
		{
		case 1:
			lab_damageText.text = "ON";
			break;
		case 2:
			lab_damageText.text = "OFF";
			break;
		default:
			lab_damageText.text = "AUTO";
			break;
		}
	}

	// 피버 몬스터 등장 켜기/끄기 ("FiverOnOff" 1 = 끔)
	public void FiverOnOffMode(bool change)
	{
		int off = EncryptedPlayerPrefs.GetInt("FiverOnOff");
		if (change)
		{
			// Toggles between 0 and 1: a stored 1 becomes 0, and any other value becomes 1 and
			// shows OFF.
			off = off == 1 ? 0 : 1;
			EncryptedPlayerPrefs.SetInt("FiverOnOff", off);
		}
		lab_fiver.text = off == 1 ? "OFF" : "ON";
	}
}
