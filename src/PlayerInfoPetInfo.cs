/*
 * Fills five pet statistic labels each time the panel is enabled, using captions from the
 * "etc_string" text table and values from the database's pet data. Every label is built on the
 * shared GameManager.sb builder. The builder is emptied before each use so text from the previous
 * label does not carry over.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfoPetInfo : MonoBehaviour
{
    [SerializeField]
    private UILabel[] label_info;
    private void OnEnable() {
        // The five captions are consecutive entries 425 to 429 of the same table, taken in label
        // order.
        string str1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[425];
        string str2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[426];
        string str3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[427];
        string str4 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[428];
        string str5 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[429];
        long petDefaltDmg = GameDatabase.GetInstance().pDataReturn.mPetDefaltDmg;
        long petBossDmg = GameDatabase.GetInstance().pDataReturn.mPetBossDmg;

        GameManager.sb.Remove(0, GameManager.sb.Length);
        label_info[0].text = GameManager.sb.Append(str1).Append(GameDatabase.GetInstance().pDataReturn.mDefaltCnt).Append(" / ").Append(GameDatabase.GetInstance().pDataReturn.mPetDefaltLevel).ToString();
        GameManager.sb.Remove(0, GameManager.sb.Length);
        label_info[1].text = GameManager.sb.Append(str2).Append(GameDatabase.GetInstance().pDataReturn.mPetBossCnt).Append(" / ").Append(GameDatabase.GetInstance().pDataReturn.mPetBossLevel).ToString();
        GameManager.sb.Remove(0, GameManager.sb.Length);
        // Damage totals are passed to GameManager.ConvertMoneyToString as strings instead of being
        // appended as raw numbers.
        label_info[2].text = GameManager.sb.Append(str3).Append(GameManager.ConvertMoneyToString(petDefaltDmg.ToString())).ToString();
        GameManager.sb.Remove(0, GameManager.sb.Length);
        label_info[3].text = GameManager.sb.Append(str4).Append(GameManager.ConvertMoneyToString(petBossDmg.ToString())).ToString();
        // The relic bonus at rebrithValue[0] is added only when GetRelicsBoolCheck(0) passes;
        // otherwise the base speed shows alone. It is formatted with two decimals, so 1.5 plus
        // 0.25 gives "1.75h/s".
        float buffSpd = 1;
        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(0))
            buffSpd = GameDatabase.GetInstance().pDataReturn.pocketAttackSpd + GameDatabase.GetInstance().rDataReturn.rebrithValue[0]; /*포켓몬 I */
        else
            buffSpd = GameDatabase.GetInstance().pDataReturn.pocketAttackSpd;

        GameManager.sb.Remove(0, GameManager.sb.Length);
        label_info[4].text = GameManager.sb.Append(str5).Append(buffSpd.ToString("N2")).Append("h/s").ToString();
    }
}
