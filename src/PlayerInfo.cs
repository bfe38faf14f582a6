/*
 * Fills the character information panel from GameDatabase and GameManager each time it is enabled.
 * It shows captions from the "etc_string" table, combat values, gold, illustration totals, sword
 * bonuses, income, damage points, the character introduction, the title and the class. Every label
 * is built in the shared GameManager.sb, which StringBuilderRemove clears before each one.
 * label_playerAll_info needs entries 0 to 13, and label_player_txt needs entries 0 to 9.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {

	[SerializeField]
	private UILabel lab_title;

	[SerializeField]
	private UILabel[] label_playerAll_info;
	[SerializeField]
	private UILabel[] label_player_txt;

	private bool first;

    private void OnEnable()
    {
        //닉네임 표시
        string damage = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[409];
        // Rows 409 to 420 of "etc_string" hold the captions placed before each value below.
        string totalDamage = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[410];
        string minBonus = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[411];
        string maxBonus = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[412];
        string crit = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[413];
        string maxCrit = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[414];
        string illust = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[415];
        string totIlust = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[416];
        string gold = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[417];
        string atkCnt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[418];
        string oneSec = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[419];
        string damagePoint = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[420];

        GameManager.StringBuilderRemove();
        // The title joins the login nickname with row 29 of "etc_string".
        lab_title.text = GameManager.sb.Append(LoginData.getInstance().mNickname).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[29]).ToString();


        GameManager.StringBuilderRemove();
        // Minimum damage goes to entry 0 and maximum damage to entry 12, so the pair shows as two
        // labels; entries 1 and 13 do the same for the total damage.
        label_playerAll_info[0].text = GameManager.sb.Append(damage).Append(GameManager.ConvertMoneyToString(GameManager.gm.attack_minDmg.ToString())).ToString();

        GameManager.StringBuilderRemove();
        label_playerAll_info[12].text = GameManager.sb.Append(GameManager.ConvertMoneyToString(GameManager.gm.attack_maxDmg.ToString())).ToString();


        GameManager.StringBuilderRemove();
        label_playerAll_info[1].text = GameManager.sb.Append(totalDamage).Append(GameManager.ConvertMoneyToString(GameDatabase.GetInstance().gInfoValue.allMinDamage.ToString())).ToString();

        GameManager.StringBuilderRemove();
        label_playerAll_info[13].text = GameManager.sb.Append(GameManager.ConvertMoneyToString(GameDatabase.GetInstance().gInfoValue.allMaxDamage.ToString())).ToString();


        // 초당 공격 횟수
        float atkSpd = 1 / GameDatabase.GetInstance().gInfoValue.mAutoAttackSpd;
        // Attacks per second are the inverse of the attack interval: mAutoAttackSpd 0.5 gives
        // 2.000 h/s, shown with three decimals.
        GameManager.StringBuilderRemove();
        label_playerAll_info[2].text = GameManager.sb.Append(atkCnt).Append(atkSpd.ToString("N3")).Append("h/s").ToString();               

        // 부자 코스를 통한 치명타 확률 증가
        float nowCrit = GameDatabase.GetInstance().gInfoValue.mCritical;
        float addCrit = CostumeData.GetChoCostumeAbility(6);
        // Critical chance is the stored base plus costume ability 6; for example, 10 plus 2.5
        // shows as 12.50%.
        float total3 = nowCrit + addCrit;

        GameManager.StringBuilderRemove();
        label_playerAll_info[3].text = GameManager.sb.Append(crit).Append(total3.ToString("N2")).Append("%").ToString();

        // 치명타 배수
        GameManager.StringBuilderRemove();
        // Critical damage is stored as a multiplier and shown times 100, so 1.5 shows as 150.00%.
        label_playerAll_info[4].text = GameManager.sb.Append(maxCrit).Append((GameDatabase.GetInstance().gInfoValue.mCriticalDmg*100).ToString("N2")).Append("%").ToString();
        
        // 소유 골드
        GameManager.StringBuilderRemove();
        // Gold is entry 1 of userData0, parsed as a long and printed with group separators;
        // 1234567 shows as 1,234,567 in an English culture.
        label_playerAll_info[5].text = GameManager.sb.Append(gold).Append(string.Format("{0:n0}",(long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",1))))).ToString();
        
        // 해금도감정보
        int unlock2Count = 0;
        int myIllt = 0;

        // Walks the 152 illustration entries. myIllt sums the unlock counts, and unlock2Count sums
        // each count times the star rating read one row further on in "illust_rating". Example: a
        // count of 3 with rating 2 adds 3 and 6.
        for (int i = 0; i < 152; ++i)
        {
            int checkUnlockData = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", i));
            myIllt += checkUnlockData;
                       
            int checkUnlockGradeData = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[i + 1]);

            if (checkUnlockData > 0)
            {
                unlock2Count = (checkUnlockGradeData * checkUnlockData) + unlock2Count;
            }
        }

        GameManager.StringBuilderRemove();
        label_playerAll_info[6].text = GameManager.sb.Append(illust).Append(myIllt).ToString();

        GameManager.StringBuilderRemove();
        label_playerAll_info[7].text = GameManager.sb.Append(totIlust).Append(unlock2Count).ToString();


        // 검 강화치
        GameManager.StringBuilderRemove();
        // Sword bonuses are stored as fractions: 0.25 shows as +25.00%.
        label_playerAll_info[8].text = GameManager.sb.Append(minBonus).Append("+").Append((GameDatabase.GetInstance().gInfoValue.mSwordMinPerc*100).ToString("N2")).Append("%").ToString();

        GameManager.StringBuilderRemove();
        label_playerAll_info[9].text = GameManager.sb.Append(maxBonus).Append("+").Append((GameDatabase.GetInstance().gInfoValue.mSwordMaxPerc*100).ToString("N2")).Append("%").ToString();


        // 1초당 획득량
        string test123 = (GameManager.gm.mOneScondGold*5).ToString();
        // The income label shows five times mOneScondGold, passed to ConvertMoneyToString as text.
        GameManager.StringBuilderRemove();
        label_playerAll_info[10].text = GameManager.sb.Append(oneSec).Append(GameManager.ConvertMoneyToString(test123.ToString())).ToString();

        // 데미지 포인트
        long equipCount = GameDatabase.GetInstance().gInfoValue.mDamagePoint;

        GameManager.StringBuilderRemove();
        label_playerAll_info[11].text = GameManager.sb.Append(damagePoint).Append(GameManager.ConvertMoneyToString(equipCount.ToString())).ToString();


        //캐릭터 정보 라벨에 적용
        int headEquipMake = GameDatabase.GetInstance().gInfoValue.HeadSpriteCnt();
        // Rows 0 to 7 of the table named "intr" plus the head sprite number fill label_player_txt
        // 0 to 7, so the introduction follows the current head; head 3 reads table "intr3".
        for (int i = 0; i <= 7; ++i)
        {
            GameManager.StringBuilderRemove();
            label_player_txt[i].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(GameManager.sb.Append("intr").Append(headEquipMake.ToString()).ToString())[i];
        }

        //칭호 불러오기
        int mytitle = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        // Entry 22 of userData0 is printed as a number after the caption in row 407.
        string tit = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[407];
        GameManager.StringBuilderRemove();
        label_player_txt[8].text = GameManager.sb.Append(tit).Append(mytitle).ToString();

        //직업 영웅 불러오기

        int[] juven = GameDatabase.GetInstance().gInfoValue.JuvenInfo(-1);
        // The first value from JuvenInfo(-1) selects the row of "juven_rt" shown as the class
        // name.
        string job = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("juven_rt")[juven[0]];

        string class_rank = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[408];
        GameManager.StringBuilderRemove();
        label_player_txt[9].text = GameManager.sb.Append(class_rank).Append(job).ToString();
    }
}
