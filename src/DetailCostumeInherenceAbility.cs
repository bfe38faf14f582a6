/*
 * Shows the equipped costume of one slot each time the object is enabled, with CostType 0 to 3 as
 * head, armor, gloves and shoes per the case comments. The saved code under userDataNN picks the
 * atlas, sprite, name and rating color, and a code of 0 or less means nothing is equipped. The
 * three string arrays are parallel and indexed by CostType. Ability and reinforcement labels come
 * from CostumeData for the slot whether or not a costume is equipped.
 */
using UnityEngine;
using NSharedTypeDatabase;

/// <summary>
/// detail costume inherence ability.
/// </summary>
public class DetailCostumeInherenceAbility : MonoBehaviour {

    [SerializeField]
    int CostType = 0;
    public string[] constDataName = new string[4] { "userData17", "userData18", "userData19", "userData20" };
    public string[] costumeName_str = new string[4] { "costume_head_name", "costume_amor_name", "costume_gloves_name", "costume_shoes_name" };
    public string[] costumeRating = new string[4] { "costume_head_rating", "costume_amor_rating", "costume_gloves_rating", "costume_shoes_rating" };
    [SerializeField]
    private UISprite costIcon;
    [SerializeField]
    UIAtlas[] costAtlas;
    [SerializeField]
    private UILabel costName;
    [SerializeField]
    private UILabel costAbility;
    [SerializeField]
    private UILabel costAllAbility;
    [SerializeField]
    private UILabel cost_ReinAbilityHp;
    [SerializeField]
    private UILabel cost_ReinAbilityDg;

    void OnEnable()
    {
        // Stored codes are 1-based: a code of 5 selects sprite suffix 4 and row 4 of the name and
        // rating tables.
        int costCode = int.Parse(GameDatabase.GetInstance().DictionaryGetData(constDataName[CostType], 0));
        // The atlas is set before the branch, so even the "No" sprite is looked up in this slot's
        // atlas.
        costIcon.atlas = costAtlas[CostType];

        if (costCode > 0)
        {
            // CostType must be 0 to 3, since it also indexes the four-element arrays above.
            switch (CostType)
            {
                case 0: // head.
                    GameManager.StringBuilderRemove();
                    costIcon.spriteName = GameManager.sb.Append("cost_head_").Append(costCode - 1).ToString();
                    break;
                case 1: // armor.
                    GameManager.StringBuilderRemove();
                    costIcon.spriteName = GameManager.sb.Append("cost_armor_").Append(costCode - 1).ToString();
                    break;
                case 2: // gloves.
                    GameManager.StringBuilderRemove();
                    costIcon.spriteName = GameManager.sb.Append("cost_gloves_").Append(costCode - 1).ToString();
                    break;
                case 3: // shoes.
                    GameManager.StringBuilderRemove();
                    costIcon.spriteName = GameManager.sb.Append("cost_shoes_").Append(costCode - 1).ToString();
                    break;
            }

            costIcon.MakePixelPerfect();

            string cstname = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeName_str[CostType])[costCode - 1].Replace("\\n", "\n");

			int CostumeTP = CostType;
			int CostumeidX = costCode - 1;

			int costLevel = CostumeData.ChoCostumeLevel(CostumeTP, CostumeidX);

			int costmSuccess = CostumeData.CostumeMakingSuccessCount(CostumeTP, CostumeidX);

			// Ratings are 1-based, so rating r selects nameColor[r - 1].
			int crRating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(this.costumeRating[this.CostType])[costCode - 1]);

            //color
            if (GameManager.gm.mCostumeTapInfo != null)
            {
                costName.color = GameManager.gm.mCostumeTapInfo.nameColor[crRating - 1];
            }

			// The level prefix appears once the costume has a level of 1 or more, or at least one
			// making success; e.g. level 2 shows "Lv2, " before the name.
			if (costLevel >= 1 || costmSuccess > 0)
			{
				GameManager.StringBuilderRemove();
				string customeMix = GameManager.sb.Append("Lv").Append(costLevel).Append(", ").Append(cstname).ToString();
				costName.text = customeMix;
			}
			else
			{
				costName.text = cstname;
			}
        }
        else
        {
            costIcon.spriteName = "No";
            costName.text = "x";
            costName.color = Color.white;
            costAbility.text = "x";
            costAllAbility.text = "x";
        }

        float[] ability = CostumeData.CostumeGetAbility(CostType);
        // The summary line shows the sum of the two percentages; e.g. 1.5 and 2.25 give 3.75,
        // formatted with two decimals (N2).
        float tAddAll = ability[0] + ability[1];
        if (tAddAll > 0)
        {
            string strAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[342];
            string strAbility2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[343];
            GameManager.StringBuilderRemove();
            costAbility.text = GameManager.sb.Append(strAbility).Append(ability[0].ToString("N2")).Append("%+").Append(strAbility2).Append(ability[1].ToString("N2")).Append("%").ToString();

            // This first value stands for any CostType outside the four cases; each case picks a
            // per-slot label from consecutive etc_string rows.
            string strAbility3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[338];
            switch (CostType)
            {
                case 0:
                    strAbility3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[338];
                    break;
                case 1:
                    strAbility3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[339];
                    break;
                case 2:
                    strAbility3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[340];
                    break;
                case 3:
                    strAbility3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[341];
                    break;
            }

            GameManager.StringBuilderRemove();
            costAllAbility.text = GameManager.sb.Append(strAbility3).Append(tAddAll.ToString("N2")).ToString();
        }
        else
        {
            costAbility.text = "x";
            costAllAbility.text = "x";
        }



        int costType = CostType;
        int costCode_1 = costCode - 1;
        // Element 0 must box a long and element 1 a float, because the unboxing casts below need
        // those exact types.
        object[] ab_costLv = CostumeData.CostumeReinforceAbilityAll(CostType);

        // A value of zero or below shows the formatted zero.
        if ((long)ab_costLv[0] > 0)
        {
            string hpComma = GameManager.ConvertMoneyToString(((long)ab_costLv[0]).ToString());

            GameManager.StringBuilderRemove();
            cost_ReinAbilityHp.text = GameManager.sb.Append("HP +").Append(hpComma).ToString();
        }
        else
        {
            GameManager.StringBuilderRemove();
            cost_ReinAbilityHp.text = GameManager.sb.Append("HP +").Append(GameManager.ConvertMoneyToString("0")).ToString();
        }



        string againSpread = ((float)ab_costLv[1]).ToString("N2");
        string changeAbilitys = CostumeData.ChoCostumeTypeAbility(costType);
        
        // When the value is positive, StringChangeInput gets the N2 text with no percent sign;
        // otherwise it gets the literal "0%".
        if ((float)ab_costLv[1] > 0)
        {
            string[] output = new string[1] { againSpread };
            cost_ReinAbilityDg.text = GameDatabase.GetInstance().StringChangeInput(changeAbilitys, output);
        }
        else
        {
            string[] output = new string[1] { "0%" };
            cost_ReinAbilityDg.text = GameDatabase.GetInstance().StringChangeInput(changeAbilitys, output);
        }

    }
}
