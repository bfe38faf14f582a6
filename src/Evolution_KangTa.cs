/*
 * Shows one evolution level stored in userData4 at key 8 + evo_num (8 or 9), refreshed on every
 * enable. At or above the max it shows MAX and clears the button; otherwise the button carries
 * that key.
 */
using UnityEngine;

// 강타 진화(교본/고급교본) 레벨 표시 및 강화 버튼
public class Evolution_KangTa : MonoBehaviour
{
	[SerializeField]
	private int evo_num;		// 0 = 교본, 1 = 고급교본
	[SerializeField]
	private UILabel label_level;
	[SerializeField]
	private EquipmentInfoButton evo_btn;

	void OnEnable()
	{
		KANGTA();
	}

	public void KANGTA()
	{
		int key = 8 + evo_num;
		int lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", key));
		int max = GameDatabase.GetInstance().gInfoValue.Equipment_KG_EvoMaxLevel;

		GameManager.StringBuilderRemove();
		label_level.text = lv >= max ? "MAX" : GameManager.sb.Append("Lv").Append(lv).ToString();
		evo_btn.equipB = lv >= max ? EquipButtonTag.None : EquipButtonTag.SkillKangTaEvoLevelUp;
		evo_btn.etcNumber = lv >= max ? -1 : key;
	}
}
