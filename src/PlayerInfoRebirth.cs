/*
 * Shows one rebirth entry, chosen by the serialized number, whenever the object is enabled: its
 * icon, level and name, description and a bonus caption. The entry is greyed out when its stored
 * level is zero. The entry with number 1 also totals a combined skill bonus over every rebirth
 * slot. Text is built on the shared GameManager.sb.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfoRebirth : MonoBehaviour
{
    [SerializeField]
    private int number;

    [SerializeField]
    private UILabel[] label_info;

    [SerializeField]
    private UISprite sprite_rebirth;

    [SerializeField]
    private UILabel label_title_pwer;

    [SerializeField]
    private Color color_orange;

    private void OnEnable()
    {
        // number is one-based, but the sprite suffix and the "userData3" slot are zero-based, so
        // number 3 reads "top_buff_2" and slot 2. The name and info tables are indexed by number
        // itself.
        int num = number - 1;
        GameManager.sb.Remove(0, GameManager.sb.Length);
        sprite_rebirth.spriteName = GameManager.sb.Append("top_buff_").Append(num).ToString();
        sprite_rebirth.MakePixelPerfect();

        int level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", number - 1));
        GameManager.sb.Remove(0, GameManager.sb.Length);
        label_info[0].text = GameManager.sb.Append("LV").Append(level).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_name")[number]).ToString();
        label_info[2].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("relics_info")[number].Replace("\\n", "\n");

        string str_title = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[423];
        GameManager.StringBuilderRemove();
        label_info[1].text = GameManager.sb.Append(str_title).Append("+50%").ToString();

        // A level of zero marks the entry as not held, so the labels turn grey and the icon black;
        // any other level restores normal colours.
        if (level == 0) {
            label_info[0].color = Color.gray;
            label_info[1].color = Color.gray;
            label_info[2].color = Color.gray;
            sprite_rebirth.color = Color.black;
        }
        else {
            label_info[0].color = Color.white;
            label_info[1].color = color_orange;
            label_info[2].color = Color.white;
            sprite_rebirth.color = Color.white;
        }

        if (number == 1) {
            int all_skill = 0;
            // Each non-zero "userData3" slot adds 50, so three levelled slots give 150. When the
            // PocketMonster_11 check passes, its rebrithValue times 100 is added and the sum is
            // truncated to an int.
            for (int i = 0, max = GameDatabase.GetInstance().UserDicCount("userData3"); i < max; ++i)
                if (GameDatabase.GetInstance().DictionaryGetData("userData3", i) != "0")
                    all_skill += 50;

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck((int)Relice.ReliceTag.PocketMonster_11))
                all_skill = (int)(all_skill + GameDatabase.GetInstance().rDataReturn.rebrithValue[(int)Relice.ReliceTag.PocketMonster_11] * 100f);
           
            string point = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[374];
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_title_pwer.text = GameManager.sb.Append(str_title).Append(all_skill).Append(point).ToString();
        }
    }
}
