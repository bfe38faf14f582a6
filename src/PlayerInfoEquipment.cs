/*
 * Shows one equipment slot, chosen by number, in the info panel. It displays the slot's level from
 * userData4, a sprite and item name chosen by level tier, its ability value and a material
 * percentage, and it dims them when the level is 0. The component with number 0 also writes the
 * panel-wide total into label_title_pwd, adding the set bonus for sets 4 and 9. The tier rule is
 * the same one PlayerEquipment.EquipmentRating uses.
 */
using UnityEngine;

public class PlayerInfoEquipment : MonoBehaviour {

	/// <summary>
	/// Slot index into userData4 and mEquipValue; values 0 to 3 select the hat, armor, gloves and
	/// shoes captions.
	/// </summary>
	[SerializeField]
	private int number;
	/// <summary>
	/// Used both in the "list_" sprite name and as the name of the text table that holds the item
	/// name for each tier.
	/// </summary>
	[SerializeField]
	private string equipNamedd;

	[SerializeField]
	private UISprite sprite_equipment;

	[SerializeField]
	private UILabel[] label_info;
	[SerializeField]
	private UILabel label_title_pwd;

	[SerializeField]
	private Color color_orange;
	[SerializeField]
	private Color color_yellow;

	void OnEnable()
	{
		int lvData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4",number));
		int eqlevel = 0;
		// Gives a tier in steps of ten, with multiples of ten placed in the lower tier: 37 gives
		// 3, 40 gives 4 − 1 = 3, and 101 gives 10.
		if(lvData >= 10)
		{
			if(lvData <= 99)
			{
				eqlevel = int.Parse((lvData.ToString().Substring(0,1)));
            }
            else if(lvData == 100)
            {
                eqlevel = 10;
            }
            else if(lvData > 100)
            {
                eqlevel = int.Parse(lvData.ToString().Substring(0, 2));
            }
		}
		else
		{
			eqlevel = 0;
		}

		switch(lvData)
		{
		case 10:
		case 20:
		case 30:
		case 40:
		case 50:
		case 60:
		case 70:
		case 80:
		case 90:
        case 100:
        case 110:
        case 120:
        case 130:
        case 140:
        case 150:
			eqlevel -= 1;
			break;
		}


        string hatAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[338];
        string armorAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[339];
        string glovesAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[340];
        string shoesAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[341];

        GameManager.sb.Remove(0,GameManager.sb.Length);
		// Example: equipNamedd "hat" at level 37 shows sprite "list_hat_3", which MakePixelPerfect
		// resizes to its pixel size.
		sprite_equipment.spriteName = GameManager.sb.Append("list_").Append(equipNamedd).Append("_").Append(eqlevel).ToString();
		sprite_equipment.MakePixelPerfect();

		GameManager.sb.Remove(0,GameManager.sb.Length);
		label_info[0].text = GameManager.sb.Append("Lv").Append(lvData).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(equipNamedd)[eqlevel]).ToString();


		
		// Stored fractions are shown as percentages, and the hat value is scaled by a further 0.1.
		// A value of 0.5 therefore shows as 5.00% for the hat and 50.00% for the other slots.
		float eqValue = GameDatabase.GetInstance().gInfoValue.mEquipValue[number]*100;


		switch(number)
		{
		case 0:
			eqValue *= 0.1f;
			GameManager.sb.Remove(0,GameManager.sb.Length);
			label_info[1].text = GameManager.sb.Append(hatAbility).Append(eqValue.ToString("N2")).Append("%").ToString();
			break;
		case 1:
			GameManager.sb.Remove(0,GameManager.sb.Length);
            label_info[1].text = GameManager.sb.Append(armorAbility).Append(eqValue.ToString("N2")).Append("%").ToString();
			break;
		case 2:
			GameManager.sb.Remove(0,GameManager.sb.Length);
            label_info[1].text = GameManager.sb.Append(glovesAbility).Append(eqValue.ToString("N2")).Append("%").ToString();
			break;
		case 3:
			GameManager.sb.Remove(0,GameManager.sb.Length);
            label_info[1].text = GameManager.sb.Append(shoesAbility).Append(eqValue.ToString("N2")).Append("%").ToString();
			break;
		}

        string mat = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[423];
		//강화치가 0이면 비활성화 색 아니면 원래색
		if(lvData == 0)
		{
			sprite_equipment.color = Color.black;
			label_info[0].color = Color.gray;
			label_info[1].color = Color.gray;
			GameManager.StringBuilderRemove();
            label_info[2].text = GameManager.sb.Append(mat).Append("0%").ToString();
			label_info[2].color = Color.gray;
		}
		else
		{
			sprite_equipment.color = Color.white;
			label_info[0].color = Color.white;
			label_info[1].color = Color.white;
			GameManager.sb.Remove(0,GameManager.sb.Length);
            // The material percentage is the level itself, so level 37 shows 37%.
            label_info[2].text = GameManager.sb.Append(mat).Append(lvData).Append("%").ToString();
			label_info[2].color = color_orange;
		}


		// Only slot 0 writes the total label, so it is filled once even though every slot
		// component runs this method.
		if(number == 0)
		{
			//장비 강화의 총합
			int forPwdList = 0;
			for(int i=0; i<GameDatabase.GetInstance().gInfoValue.EquipmentCount;i++)
			{
				// Sums the raw levels of all slots from userData4.
				forPwdList += int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4",i));
			}


			int[] count = GameDatabase.GetInstance().gInfoValue.EquipmentSetCount();

			// The set bonus is added only for set indexes 4 and 9, using the same formula as the
			// set-bonus panel. Matched levels are summed, halved above 1, and increased by a
			// quarter of the sum when the set has four pieces, then truncated when added to the
			// total. Example: levels summing to 120 with a matched sum of 40 and a full set give
			// 120 + 30 = 150.
			if(count[0] == 4 || count[0] == 9)
			{
				int[] eqSetLevel = GameDatabase.GetInstance().gInfoValue.EquipmentSetLv();
				float setBonusPerc = 0f;
				float setBonusPerc2 = 0f;

				for(int i=0; i<eqSetLevel.Length;++i)
				{
					int ratingIndex = GameDatabase.GetInstance().SwordRating(eqSetLevel[i]);
					if(count[0].ToString() == GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rating")[ratingIndex])
					{
						setBonusPerc += eqSetLevel[i];
					}
				}

				setBonusPerc2 = setBonusPerc * 0.25f;

				if(setBonusPerc > 1)
				{
					setBonusPerc *= 0.5f;
				}
				if(count[1] >= 4)
				{
					setBonusPerc += setBonusPerc2;
				}

				forPwdList = (int)(forPwdList + setBonusPerc);
			}

            string bonus = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[374];
			GameManager.StringBuilderRemove();
            label_title_pwd.text = GameManager.sb.Append(mat).Append(forPwdList).Append(bonus).ToString();
		}
	}
}
