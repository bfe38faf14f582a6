/*
 * Drives one slot in a costume list. Awake places the slot at one of six fixed x offsets. SetData
 * fills its icon, label and highlight from the shared costume tab state on
 * GameManager.gm.mCostumeTapInfo. A click stores the slot's number there and calls SelectInfo. A
 * number of -1 marks an empty slot.
 */
using UnityEngine;

public class CostumeListInfo : MonoBehaviour
{
    [SerializeField]
    private int listNumber;
    public int number;
    public int cost_type;
    public int maxCnt;

    [SerializeField]
    private UISprite spr_icon;
    [SerializeField]
    private UILabel lab_text;
    public bool costumeDataOX;
    [SerializeField]
    private UISprite spr_sel;

    [SerializeField]
    private Transform tr;
    [SerializeField]
    private Transform tr_icon;

    /// <summary>
    /// Six offsets 70 units apart. listNumber must be 0 to 5, or Awake throws an index exception.
    /// </summary>
    Vector3[] posX = new Vector3[] { new Vector3(-175, 0, 0), new Vector3(-105, 0, 0), new Vector3(-35, 0, 0), new Vector3(35, 0, 0), new Vector3(105, 0, 0), new Vector3(175, 0, 0) };

    void Awake()
    {
        tr.localPosition = posX[listNumber];
    }

    void OnClick()
    {
        // Empty slots and clicks on the number already selected are ignored, so SelectInfo runs
        // only when the selection changes.
        if (number != -1 && GameManager.gm.mCostumeTapInfo.nowSelectNumber != number)
        {
            GameManager.gm.mCostumeTapInfo.nowSelectNumber = number;
            GameManager.gm.mCostumeTapInfo.SelectInfo();
        }
    }

    /// <summary>
    /// When uAtlas is null, the sprite keeps its current atlas.
    /// </summary>
    public void SetData(bool bool_choUse, UIAtlas uAtlas = null)
    {
        if(uAtlas != null)
        {
            spr_icon.atlas = uAtlas;
        }

        if(number != -1)
        {
            // The type comes from the open tab. Slot numbers are 1-based, so number 1 reads index
            // 0. A tab outside 0 to 3 leaves the icon position unchanged.
            cost_type = GameManager.gm.mCostumeTapInfo.nowSelectTap;

            switch (cost_type)
            {
                case 0:
                    tr_icon.localPosition = GameManager.gm.mCostumeTapInfo.c_head_listPos[number - 1];
                    break;
                case 1:
                    tr_icon.localPosition = GameManager.gm.mCostumeTapInfo.c_armor_listPos[number - 1];
                    break;
                case 2:
                    tr_icon.localPosition = GameManager.gm.mCostumeTapInfo.c_gloves_listPos[number - 1];
                    break;
                case 3:
                    tr_icon.localPosition = GameManager.gm.mCostumeTapInfo.c_shoes_listPos[number - 1];
                    break;
            }

            string str = GameManager.gm.mCostumeTapInfo.constDataName[cost_type];
            // This ID is compared with number below to decide the equipped label. int.Parse throws
            // if the stored value is not numeric.
            int wClothID = int.Parse(GameDatabase.GetInstance().DictionaryGetData(str, 0));

            GameManager.StringBuilderRemove();
            // The sprite name is the tab's prefix plus number minus one. For example, number 3
            // gives the prefix followed by "2".
            spr_icon.spriteName = GameManager.sb.Append(GameManager.gm.mCostumeTapInfo.frontName_str[cost_type]).Append(number - 1).ToString();
            spr_icon.MakePixelPerfect();

            // 코스튬 정보중 보유하고있는 코스튬
            if (costumeDataOX == true && number <= maxCnt)
            {
                int level = 0;
                int countCostume = 0;

                // The lookup uses cost_type + 1, so tab 0 queries type 1. With no record, level
                // and count stay 0 and the else branch below is used.
                Boomlagoon.JSON.JSONObject jsonObject = CostumeData.ChoData(cost_type + 1, number);
                if(jsonObject != null)
                {
                    level = int.Parse(jsonObject["c_tolerance"].Str);
                    countCostume = int.Parse(jsonObject["c_num"].Str);
                }

                if (level >= 1 || countCostume > 0)
                {
                    // 장착중일때
                    if (wClothID == number)
                    {
                        GameManager.StringBuilderRemove();
						lab_text.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[239];
                        lab_text.color = Color.yellow;
                    }
                    // 미장착중일때
                    else
                    {
                        GameManager.StringBuilderRemove();
                        // For example, level 4 shows "Lv4".
                        lab_text.text = GameManager.sb.Append("Lv").Append(level).ToString();
                        lab_text.color = Color.white;
                    }
                }
                else
                {
                    if (wClothID == number)
                    {
						lab_text.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[239];
                        lab_text.color = Color.yellow;
                    }
                    else
                    {
						lab_text.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[238];
                        lab_text.color = Color.white;
                    }
                }

                // Resets the icon colour, since the not-owned branch may have greyed it in an
                // earlier call.
                spr_icon.color = Color.white;
            }
            // 코스튬 정보중 보유하지 않은 코스튬
            else if(costumeDataOX == false && number <= maxCnt)
            {
				lab_text.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[237];
                lab_text.color = Color.grey;
                spr_icon.color = Color.grey;
            }
            else
            {
                // Covers number greater than maxCnt. Only the label is cleared and the icon colour
                // is left as it was.
                lab_text.text = string.Empty;
            }


            // The highlight is shown or hidden through alpha, not by enabling the sprite.
            if(GameManager.gm.mCostumeTapInfo.nowSelectNumber == number)
            {
                spr_sel.alpha = 1;
            }
            else
            {
                spr_sel.alpha = 0;
            }
        }
        else if(number == -1)
        {
            // An empty slot gets the "No" sprite and no highlight or label.
            spr_icon.spriteName = "No";
            spr_sel.alpha = 0;
            lab_text.text = string.Empty;
        }
    }
}
