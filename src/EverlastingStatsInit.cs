/*
 * Shows each of up to nine everlasting stats from userData16. Each row shows the level against
 * EverMaxLv and the price at the current level. Its button is armed only when the stat can be
 * afforded. The loop stops at the shortest of the three UI arrays.
 */
using UnityEngine;

// 장비 > 영원이(장신구) 탭: 9개 영원 능력치(userData16)의 레벨, 강화 비용, 강화 버튼, 장식(deco) 보유량
public class EverlastingStatsInit : MonoBehaviour
{
	[SerializeField] private UILabel[] label_level;
	[SerializeField] private UILabel[] label_price;
	[SerializeField] private EquipmentInfoButton[] btn_up;
	[SerializeField] private UILabel label_deco;

	public GameObject obj_decoInfo;
	public bool et_everlOpenBool = false;

	const int StatCount = 9;
	private bool init = false;

	void Start()
	{
		init = true;
		EquipTapEverlastingRefresh();
	}

	void OnEnable()
	{
		et_everlOpenBool = true;
		if (init)
			EquipTapEverlastingRefresh();
	}

	public void EquipTapEverlastingRefresh()
	{
		GameDatabase gdb = GameDatabase.GetInstance();
		GameInfoValue giv = gdb.gInfoValue;
		for (int i = 0; i < StatCount && i < label_level.Length && i < label_price.Length && i < btn_up.Length; i++)
		{
			int lv = int.Parse(gdb.DictionaryGetData("userData16", i));
			int max = giv.EverMaxLv(i);
			GameManager.StringBuilderRemove();
			label_level[i].text = GameManager.sb.Append("Lv").Append(lv).Append("/").Append(max).ToString();

			if (i == 7)		// 던전 검 강화는 별도 처리
			{
				btn_up[i].equipB = EquipButtonTag.InventoryEverlastingDgSword;
				label_price[i].text = string.Empty;
				continue;
			}
			if (lv >= max)
			{
				btn_up[i].equipB = EquipButtonTag.None;
				btn_up[i].etcNumber = -1;
				label_price[i].text = "MAX";
				continue;
			}

			// Stats 5 and 8 have their own price tables. The price is the table entry at the
			// current level, so level 3 reads entry 3.
			string table = i == 5 ? "everlasting_up_point5" : (i == 8 ? "s_exp_stat8_p" : "everlasting_up_point");
			long price = long.Parse(giv.GetTxtFileData(table)[lv]);
			bool enough = (i == 5 ? giv.PotionAll() : giv.DecoAll()) >= price;	// 5번은 물약, 나머지는 장식
			btn_up[i].equipB = enough ? EquipButtonTag.InventoryEverlastingUp : EquipButtonTag.None;
			// A stat that can't be afforded gets None and etcNumber -1, the same as at max.
			btn_up[i].etcNumber = enough ? i : -1;
			label_price[i].text = string.Format("{0:n0}", price);
		}
		label_deco.text = string.Format("{0:n0}", giv.DecoAll());
	}

	public void EverlastringCount()
	{
		NGUITools.SetActive(obj_decoInfo, true);
		// Opens the decoration info and shows the current decoration count again.
		label_deco.text = string.Format("{0:n0}", GameDatabase.GetInstance().gInfoValue.DecoAll());
	}
}
