using UnityEngine;

// 강화 결과 팝업의 버튼 목록 (물약/스톤/강화)
public class SwordReinforceIn : MonoBehaviour
{
	public int on_swordLv;

	public UILabel lab_swordLv;
	public UILabel lab_potion;
	public UILabel lab_ston;
	public UISprite spr_potion;
	public UISprite spr_ston;

	void OnEnable()
	{
		OnEnableStart();
	}

	// 강화 후 또는 팝업이 열릴 때 버튼 상태 갱신
	public void OnEnableStart()
	{
		if (GameManager.sDM == null)
			return;
		int lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		if (on_swordLv > 0)
			lv = on_swordLv;
		GameManager.StringBuilderRemove();
		lab_swordLv.text = GameManager.sb.Append("Lv").Append(lv).ToString();
		on_swordLv = 0;
		if (GameManager.gm.rf_state != SwordReinforceState.NONE)
			GameManager.gm.ViewInfoRefresh(); // 강화 결과: 메인 화면의 검 레벨/강화 가격
		ReinforcePotion();
		ReinforceSton();
	}

	public void ReinforcePotion()
	{
		bool on = GameManager.sDM.PotionOnOff;
		lab_potion.text = on ? "ON" : "OFF";
		spr_potion.spriteName = on ? "main3_07" : "main-copy_61";
	}

	public void ReinforceSton()
	{
		bool on = GameManager.sDM.StoneOnOff || GameManager.sDM.High1StonOff || GameManager.sDM.High2StonOff;
		lab_ston.text = on ? "ON" : "OFF";
		spr_ston.spriteName = on ? "main3_07" : "main-copy_61";
	}

	// 피버 시간이 다 되면 끝
	void Update()
	{
		if (GameDatabase.GetInstance().NowFiver && EncryptedPlayerPrefs.GetInt("FiverMonsterAppear") <= 0)
			FiverTimeOver();
	}

	// 피버 종료: 무료 강화 끝
	public void FiverTimeOver()
	{
		EncryptedPlayerPrefs.SetInt("FiverMonsterAppear", 0);
		GameDatabase.GetInstance().NowFiver = false;
		GameManager.gm.SwordStonePlusPercentCheck("refresh");
		GameManager.gm.SwordPotionPlusPercentCheck("refresh");
		OnEnableStart();
	}
}
