/*
 * Popup that shows the aurora now equipped in the slot matching the selected entry's type.
 * OnEnable hides every slot button and asks SpecialAurora.AuroraType about now_mSelectNum. It then
 * shows button 0 for "basic" or button 1 for "special" and fills the icon and text from OoraSelect
 * at that index. SlotOoraChange redraws slot s_num after a swap and shows its star effect. One
 * second later, InvkeStar hides the stars and closes the popup.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class MakingSlotMaxChange : MonoBehaviour
{
   
    [SerializeField]
    private UISprite[] sprite_nowSlot_Oora;

    [SerializeField]
    private bool OoraSsizeInit;

    public ButtonMng[] button_OoraSlot;

    [SerializeField]
    private GameObject[] SlotStarObj;

    [SerializeField]
    private UILabel[] label_OoraText;

    [SerializeField]
    private GameObject[] iconParent;

    private void OnEnable()
    {
        for (int i = 0; i < button_OoraSlot.Length; ++i)
        {
            // All buttons start hidden, so only the button for the selected type becomes visible.
            button_OoraSlot[i].gameObject.SetActive(false);
        }

        //0이면 basic 1이면 spceial
        int buttonIdx = 0;
        int nowmSelectNum = GameManager.making_popup.ms_init.now_mSelectNum;
        string auroType = SpecialAurora.AuroraType(nowmSelectNum);
        
        // For any type other than "basic" or "special", no button is shown and buttonIdx stays 0.
        if (auroType == "basic")
        {
            buttonIdx = 0;
            button_OoraSlot[0].gameObject.SetActive(true);
            button_OoraSlot[0].bt = ButtonTag.Oora_SlotChange0;
        }
        else if (auroType == "special")
        {
            buttonIdx = 1;
            button_OoraSlot[1].gameObject.SetActive(true);
            button_OoraSlot[1].bt = ButtonTag.Oora_SlotChange1;
        }

        int changeSelectNum = GameManager.gm.making_InDt.OoraSelect()[buttonIdx];
        // etcNumber passes the 1-based number now in that slot on to the button's handler.
        button_OoraSlot[buttonIdx].etcNumber = GameManager.gm.making_InDt.OoraSelect()[buttonIdx];


        if (auroType == "basic")
        {
            iconParent[0].transform.localScale = Vector3.one * 0.6f;
            GameManager.StringBuilderRemove();
            // The stored slot value is 1-based, so 1 is subtracted before indexing "mk_el" and
            // "mkSpr_".
            label_OoraText[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_el")[changeSelectNum - 1].Replace("\\n", "\n");

            GameManager.StringBuilderRemove();
            string data = GameManager.sb.Append("mkSpr_").Append(changeSelectNum - 1).ToString(); ;
            sprite_nowSlot_Oora[0].spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(data)[0];
            sprite_nowSlot_Oora[0].MakePixelPerfect();

        }
        else if (auroType == "special")
        {
            // Special icons sit in the same iconParent[0] but at 0.4 scale instead of 0.6; here 1
            // is taken from GetSpecialIdx's result, not from its argument.
            iconParent[0].transform.localScale = Vector3.one * 0.4f;
            int aIdx = CsvRowAurora.GetSpecialIdx(changeSelectNum) - 1;
            JSONObject data = SpecialAurora.GetSpecialAUrora(aIdx);
            int level = int.Parse(data["a_level"].Str);
            CsvRowAurora.Csv_Aurora row = CsvRowAurora.GetRowLevelAurora(aIdx, level);
            label_OoraText[1].text = row.txt_ability_inStr;

            GameManager.StringBuilderRemove();
            sprite_nowSlot_Oora[1].spriteName = GameManager.sb.Append("special_aurora_").Append(aIdx).ToString();
            sprite_nowSlot_Oora[1].MakePixelPerfect();
        }

    }

    public void SlotOoraChange(int s_num)
    {
        // Converts the stored 1-based value to 0-based; results below 5 are basic table rows
        // (stored 3 reads row 2), others go through GetSpecialIdx.
        int changeSelectNum = GameManager.gm.making_InDt.OoraSelect()[s_num] - 1;
        if (changeSelectNum < 5)
        {
            GameManager.StringBuilderRemove();
            string getData = GameManager.sb.Append("mkSpr_").Append(changeSelectNum).ToString();
            sprite_nowSlot_Oora[s_num].spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(getData)[0];
            sprite_nowSlot_Oora[s_num].MakePixelPerfect();

            GameManager.StringBuilderRemove();
            label_OoraText[s_num].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_el")[changeSelectNum].Replace("\\n", "\n");
        }
        else
        {
            int aIdx = CsvRowAurora.GetSpecialIdx(changeSelectNum);
            JSONObject data = SpecialAurora.GetSpecialAUrora(aIdx);
            int level = int.Parse(data["a_level"].Str);
            CsvRowAurora.Csv_Aurora row = CsvRowAurora.GetRowLevelAurora(aIdx, level);

            GameManager.StringBuilderRemove();
            sprite_nowSlot_Oora[s_num].spriteName = GameManager.sb.Append("special_aurora_").Append(aIdx).ToString();
            sprite_nowSlot_Oora[s_num].MakePixelPerfect();

            label_OoraText[s_num].text = row.txt_ability_inStr;

        }

        // The star for the changed slot is shown now and hidden by InvkeStar.
        NGUITools.SetActive(SlotStarObj[s_num], true);
        // Invoke calls by method name, so renaming InvkeStar without updating this string stops
        // the popup from closing.
        Invoke("InvkeStar", 1);
    }

    void InvkeStar()
    {
        // Every active star is hidden, not only the one for s_num.
        for (int i = 0; i < SlotStarObj.Length; ++i)
        {
            if (SlotStarObj[i].activeSelf)
            {
                NGUITools.SetActive(SlotStarObj[i], false);
            }
        }

        GameManager.gm.POPUP_CLOSE(this.gameObject, 0);
    }

}
