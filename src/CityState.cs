/*
 * Shows one city floor's building from a server row and runs two countdowns against the server
 * clock. SetData fills the public fields, the sprite and the name label, then starts the build
 * countdown, or else the free production countdown. CreateTime and FreeProdTime work out the
 * remaining seconds again on every call. At zero, the first one reports upFinish to the server and
 * the second one shows the collect button.
 */
using UnityEngine;
using Boomlagoon.JSON;

// 도시 한 층(c_idx)의 건물 표시: 건설 타이머, 무급 생산 타이머, 기초연구실 on/off
public class CityState : MonoBehaviour
{
	[SerializeField]
	private UISprite spr_building;
	[SerializeField]
	private UILabel label_name;
	[SerializeField]
	private UILabel label_time;
	[SerializeField]
	private UISprite spr_ability;
	[SerializeField]
	private CityButtonMng btn_floor;
	[SerializeField]
	private CityButtonMng btn_freeItemGet;

	public int cIdx;
	public int cCity;
	public int cLevel;
	public bool createBool;			// 건설중
	public bool mFreeProduce;		// 무급 생산중
	private long buildTime;
	private long prodTime;

	/// <summary>
	/// A null row sets every field to zero and hides the slot. A row whose c_city is 0 stays
	/// visible but shows the empty sprite.
	/// </summary>
	public void SetData(int idx, JSONObject row)
	{
		cIdx = idx;
		cCity = row == null ? 0 : int.Parse(row["c_city"].Str);
		cLevel = row == null ? 0 : int.Parse(row["c_level"].Str);
		buildTime = row == null ? 0 : long.Parse(row["c_build_time"].Str);
		prodTime = row == null ? 0 : long.Parse(row["c_time"].Str);
		// A build time that has already passed still counts as building, so CreateTime sends
		// upFinish on its first call.
		createBool = cCity > 0 && buildTime != 0;
		mFreeProduce = cCity > 0 && !createBool && CityAbility.getInstance().FreeProducedCity(cCity) && prodTime > 0;

		NGUITools.SetActive(gameObject, row != null);
		btn_floor.city_bt = CityButtonTag.CityIdx;
		btn_floor.city_idx = cIdx;
		btn_freeItemGet.city_bt = CityButtonTag.CityFreeItemGet;
		btn_freeItemGet.city_idx = cIdx;
		// The collect button is hidden again on every refresh, and only FreeProdTime shows it.
		NGUITools.SetActive(btn_freeItemGet.gameObject, false);

		if (cCity <= 0)
		{
			spr_building.spriteName = "city_empty";
			label_name.text = string.Empty;
			label_time.text = string.Empty;
			return;
		}

		GameManager.StringBuilderRemove();
		spr_building.spriteName = GameManager.sb.Append(cCity).Append("-").Append(GameManager.CityMng.CityBuildingChangeLevelSection(cLevel)).ToString();
		GameManager.StringBuilderRemove();
		// City names are listed from the first city, so c_city 3 reads entry 2 of city_list.
		label_name.text = GameManager.sb.Append("Lv").Append(cLevel).Append(", ").Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("city_list")[cCity - 1]).ToString();
		label_time.text = string.Empty;

		if (createBool)
			CreateTime();
		else if (mFreeProduce)
			FreeProdTime();
		if (cCity == 1)
			City1_AbilityOnOff();
	}

	string TimeText(long t)
	{
		// Hours do not wrap at 24: 3725 seconds gives 01:02:05 and 90000 gives 25:00:00.
		return string.Format("{0:00}:{1:00}:{2:00}", t / 3600, t % 3600 / 60, t % 60);
	}

	public void CreateTime()
	{
		long remain = buildTime - NetworkManager.Instance.mSvTime;
		if (remain > 0)
		{
			label_time.text = TimeText(remain);
			return;
		}
		// createBool is cleared here so the slot no longer reads as building once upFinish has
		// been sent.
		createBool = false;
		label_time.text = string.Empty;
		NetworkManager.Instance.CityUpdateSender(cIdx, cCity, cLevel, "upFinish");
	}

	public void FreeProdTime()
	{
		long remain = prodTime - NetworkManager.Instance.mSvTime;
		if (remain > 0)
		{
			label_time.text = TimeText(remain);
			return;
		}
		mFreeProduce = false;
		label_time.text = string.Empty;
		NGUITools.SetActive(btn_freeItemGet.gameObject, true);		// 생산 완료: 수령 버튼
	}

	public void City1_AbilityOnOff()
	{
		// Only a stored value of 1 picks the off sprite; any other value shows on.
		bool off = EncryptedPlayerPrefs.GetInt("c1_abilityOfOff") == 1;
		spr_ability.spriteName = off ? "city1_ability_off" : "city1_ability_on";
	}
}
