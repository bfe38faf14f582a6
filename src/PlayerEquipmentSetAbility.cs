/*
 * Fills the set-bonus panel each time it is enabled. EquipmentSetCount gives the active set index
 * and the number of pieces in that set. A slot is coloured green and counts toward the bonus when
 * its level's rating matches the set index, and the summed levels become the percentage shown in
 * label_setCnt. Set index 0 means no set: slot texts show "X" and the labels turn gray.
 */
using UnityEngine;

public class PlayerEquipmentSetAbility : MonoBehaviour {

	[SerializeField]
	private UILabel label_title;
	[SerializeField]
	private UILabel[] label_SetAbility;
	[SerializeField]
	private UILabel label_setCnt;
	[SerializeField]
	private Color[] color_label;

	void OnEnable()
	{
		int[] eqSetInfo = GameDatabase.GetInstance().gInfoValue.EquipmentSetCount();
		int eqIndex = eqSetInfo[0];
		int eqIndexCount = eqSetInfo[1];
		label_title.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equip_set")[eqIndex];
		label_title.color = Color.green;
		int[] eqSetLevel = GameDatabase.GetInstance().gInfoValue.EquipmentSetLv();

		// 세트 보너스
		float setBonusPerc = 0f;

		for(int i=0; i<GameDatabase.GetInstance().gInfoValue.EquipmentCount;i++)
		{
			string equipName = string.Empty;
			switch(i)
			{
			case 0:
				equipName = "hat";
				break;
			case 1:
				equipName = "armor";
				break;
			case 2:
				equipName = "gloves";
				break;
			case 3:
				equipName = "shoes";
				break;
			}

			int ratingIndex = GameDatabase.GetInstance().SwordRating(eqSetLevel[i]);
			// A slot counts only when the rating text for its level equals the set index written
			// as a string; its level is then added to the bonus sum.
			if(eqIndex.ToString() == GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rating")[ratingIndex])
			{
				// 같은 강화일 때 능력치 표시
				label_SetAbility[i].color = Color.green;
				setBonusPerc += eqSetLevel[i];
			}
			else
			{
				label_SetAbility[i].color = Color.gray;
			}

			if(eqIndex != 0)
			{
				label_SetAbility[i].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(equipName)[eqIndex-1];
			}
			else
			{
				// X표시
				label_SetAbility[i].text = "X";
			}
		}

		// The bonus from a level sum S is S / 2 when S is above 1, plus S / 4 more when the set
		// has four or more pieces. Example: S = 40 gives 20, or 30 with a full set.
		float plus = setBonusPerc * 0.25f;

		if(setBonusPerc > 1)
		{
			setBonusPerc *= 0.5f;
		}

		if(eqIndexCount >= 4)
		{
			setBonusPerc += plus;
		}
		else
		{
			label_setCnt.color = Color.white;
		}


		// 세트 보너스 설명
		string equipComplete = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[422];
		GameManager.sb.Remove(0,GameManager.sb.Length);
		if(eqIndex != 0)
		{
			// The bonus is shown at a scale that depends on the set: sets 1 and 6 show a tenth of
			// it, sets 2 and 7 a hundredth, and all others the raw value, each with two decimals.
			// A bonus of 30 shows as 3.00% for set 1.
			switch(eqIndex)
			{
			case 1:
			case 6:
				label_setCnt.text = GameManager.sb.Append(eqIndexCount).Append(equipComplete).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equip_set_info")[eqIndex]).Append((setBonusPerc*0.1f).ToString("N2")).Append("%").ToString();
				break;
			case 2:
			case 7:
				label_setCnt.text = GameManager.sb.Append(eqIndexCount).Append(equipComplete).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equip_set_info")[eqIndex]).Append((setBonusPerc*0.01f).ToString("N2")).Append("%").ToString();
				break;
			default:
				label_setCnt.text = GameManager.sb.Append(eqIndexCount).Append(equipComplete).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equip_set_info")[eqIndex]).Append(setBonusPerc.ToString("N2")).Append("%").ToString();
				break;
			}
		}
		else
		{
			label_setCnt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[421];
		}

		// Replaces the white chosen earlier for set indexes 0 to 10. Sets 5 and 10 and sets 3 and
		// 8 use entries 9 and 10 of color_label, so that array needs at least eleven colors.
		switch(eqSetInfo[0])
		{
		case 5:
		case 10:
			label_setCnt.color = color_label[9];
			break;
		case 3:
		case 8:
			label_setCnt.color = color_label[10];
			break;
		case 1:
		case 2:
		case 4:
		case 6:
		case 7:
		case 9:
			label_setCnt.color = Color.green;
			break;
		case 0:
			label_setCnt.color = Color.gray;
			label_title.color = Color.gray;
			break;
		}
	}
}
