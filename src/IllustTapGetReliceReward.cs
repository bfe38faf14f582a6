/*
 * Pays an illustration card's point reward once, when the button is in Reward mode. The click
 * updates GameDatabase user data, reports the card and user info to the server, then refreshes the
 * card and the illustration screen.
 */
using UnityEngine;

// 도감 카드 리셀(유물 포인트) 보상 버튼
public class IllustTapGetReliceReward : MonoBehaviour
{
	public ILLUST_REWARD_BTN bt = ILLUST_REWARD_BTN.None;
	public IllustrationInfo ill_Info;
	public int ill_number;		// 도감 idx (1부터)
	public int ill_rwd_point;

	void OnClick()
	{
		if (bt != ILLUST_REWARD_BTN.Reward || ill_number <= 0)
			return;

		int num = ill_number - 1;
		GameDatabase gdb = GameDatabase.GetInstance();
		// userData15 holds a per-card claim flag at the 0-based index; anything but "0" means
		// already paid, so repeated clicks add nothing.
		if (gdb.DictionaryGetData("userData15", num) != "0")
			return;

		long point = long.Parse(gdb.DictionaryGetData("userData0", 1));
		gdb.DictionarySetData("userData0", 1, (point + ill_rwd_point).ToString());
		gdb.DictionarySetData("userData15", num, "1");

		int cnt = int.Parse(gdb.DictionaryGetData("userData5", num));
		// The rating row uses the 1-based number and is scaled by the card count: a table value of
		// 3 with count 2 sends 6.
		int rating = int.Parse(gdb.gInfoValue.GetTxtFileData("illust_rating")[ill_number]) * cnt;
		int dKey = int.Parse(gdb.DictionaryGetData("userData6", num));
		NetworkManager.Instance.IllustratorUpdateSender(num, cnt, rating, dKey, 1);
		NetworkManager.Instance.UserInfoSender();

		if (ill_Info != null)
			ill_Info.SetData(ill_number);
		if (GameManager.gm.illust_init != null)
		{
			GameManager.gm.illust_init.IllustReliceReward(ill_rwd_point, ill_number);
			GameManager.gm.illust_init.IllustCompleateRefresh();
		}
	}
}
