/*
 * Shows attendance from a server JSON object: the combo count, a level that rises every ten days,
 * and stamps for the current ten-day block.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Boomlagoon.JSON;

// 출석부 (연속 출석 combo, 10일마다 레벨 상승)
public class IntroRollBook : MonoBehaviour
{
	[SerializeField]
	private UILabel label_combo;
	[SerializeField]
	private UILabel label_level;
	[SerializeField]
	private UISprite[] spr_day_check;		// 10일 출석 도장
	[SerializeField]
	private ButtonMng btn_close;

	public void SetData(JSONObject obj)
	{
		int combo = (obj != null && obj.ContainsKey("combo")) ? (int)obj["combo"].Number : 0;
		// A multiple of ten shows a full block: combo 20 gives day 10 and Lv3, while combo 0 gives
		// no stamps and Lv1.
		int day = combo % 10;
		if (combo > 0 && day == 0)
			day = 10;

		label_combo.text = combo.ToString();
		GameManager.StringBuilderRemove();
		label_level.text = GameManager.sb.Append("Lv").Append(combo / 10 + 1).ToString();

		for (int i = 0; i < spr_day_check.Length; i++)
			spr_day_check[i].alpha = i < day ? 1f : 0f;

		btn_close.bt = ButtonTag.IntroRollClose;
		btn_close.getObject = gameObject;
		// 인트로에서는 데이터 로딩이 끝난 뒤(CloseButtonOn) 닫기 버튼을 보여준다
		NGUITools.SetActive(btn_close.gameObject, SceneManager.GetActiveScene().name != "Intro");
	}

	public void CloseButtonOn()
	{
		NGUITools.SetActive(btn_close.gameObject, true);
	}
}
