/*
 * Fills the large single-card popup from GameDatabase with the sprite, name, owned and needed
 * count, and star rating for ill_number.
 */
using UnityEngine;

// 도감 카드 한 장을 크게 보여주는 팝업 (획득 시 자동 오픈 / 도감에서 선택)
public class IllustrationOpen : MonoBehaviour
{
	[SerializeField]
	private UISprite sprite_illust;
	[SerializeField]
	private UILabel label_illust_name;
	[SerializeField]
	private UILabel label_illust_cnt;
	[SerializeField]
	private UISprite[] sprite_star;

	public int ill_number;
	public bool tap_autoClose;

	public void SetData(bool autoClose)
	{
		tap_autoClose = autoClose;
		// The pause flag is set before the range check, so it stays set even when ill_number is
		// negative.
		if (autoClose)
			GameManager.gm.illustPause = true;

		if (ill_number < 0)
			return;

		GameInfoValue giv = GameDatabase.GetInstance().gInfoValue;
		// ill_number is 0-based for user data, but table rows and the sprite name use ill_number +
		// 1.
		int idx = ill_number + 1;
		int cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", ill_number));
		int maxCnt = int.Parse(giv.GetTxtFileData("illust_get_cnt")[idx]);
		int rating = int.Parse(giv.GetTxtFileData("illust_rating")[idx]);

		sprite_illust.spriteName = idx.ToString();
		sprite_illust.MakePixelPerfect();
		label_illust_name.text = giv.GetTxtFileData("illust_name")[idx];

		GameManager.StringBuilderRemove();
		label_illust_cnt.text = GameManager.sb.Append(giv.GetTxtFileData("etc_string")[312]).Append(cnt).Append("/").Append(maxCnt).Append(")").ToString();

		// The first rating stars are white and the rest black: rating 2 on five stars lights two.
		for (int i = 0; i < sprite_star.Length; i++)
			sprite_star[i].color = i < rating ? Color.white : Color.black;
	}
}
