/*
 * Builds the damage detail panel when it is enabled, filling six labels from etc_string templates
 * through StringChangeInput. The base minimum and maximum attack come from GameManager.gm, and the
 * critical pair is derived from them. The family-activity line scales that critical pair by a
 * table multiplier chosen by the first saved OoraSlot. The family and pet lines show values from
 * aFamilyDatabase and pDataReturn.
 */
using UnityEngine;
using ScottGarland;

public class Detail_Damage : MonoBehaviour
{
	[SerializeField]
	private UILabel damage_view1; //밀리후작 출력
	[SerializeField]
	private UILabel damage_view2; //밀리후작 Critical 출력
	[SerializeField]
	private UILabel damage_view3; //가족 활성도 출력
	[SerializeField]
	private UILabel damage_view4; //가족 스킬 데미지 출력
	[SerializeField]
	private UILabel damage_view5; //펫 데미지 출력
	[SerializeField]
	private UILabel damage_view6; //펫 데미지 보스 출력
    

    /// <summary>
    /// Doubles the attack, adds mCriticalDmg times that, then adds Jewelry4_Ability times the
    /// result. For example, 100 with 0.5 and 0.1 gives 200, then 300, then 330. Each float product
    /// is truncated toward zero by the long cast.
    /// </summary>
    long CriDamagePowerSkill(long atk_dmg)
	{
		long tmp_atk_cri = atk_dmg * 2;
		tmp_atk_cri += ((long)((float)tmp_atk_cri * GameDatabase.GetInstance().gInfoValue.mCriticalDmg));
		return tmp_atk_cri = (long)((float)tmp_atk_cri *
									GameDatabase.GetInstance().gInfoValue.Jewelry4_Ability()) + tmp_atk_cri;
	}
    
	void OnEnable()
	{
        bool itemX2Check = false;
        if (GameManager.sDM.ItemAttackPowerUpX2 || GameManager.sDM.ItemAttackPowerUpX5)
        {
            itemX2Check = true;
        }

		//밀리 후작       
		string str = GameDatabase.EtcStringLoad("etc_string", 552);
		long tmp_atk_minCri = GameManager.gm.attack_minDmg;
		string tmp_minCri = DamageMinString(tmp_atk_minCri);

		long tmp_atk_maxCri = GameManager.gm.attack_maxDmg;
		string tmp_maxCri = DamageMaxString(tmp_atk_maxCri);

        string[] strings = new string[2] { tmp_minCri, tmp_maxCri };
        damage_view1.text = GameDatabase.GetInstance().StringChangeInput(str, strings);


		string str_1 = GameDatabase.EtcStringLoad("etc_string", 553);
		// Applies the same formula as CriDamagePowerSkill inline to the minimum; the long result,
		// not the shortened text, is kept for reuse below.
		long tmp_minCri_1 = tmp_atk_minCri * 2;
		tmp_minCri_1 += ((long)((float)tmp_minCri_1 * GameDatabase.GetInstance().gInfoValue.mCriticalDmg));
		tmp_minCri_1 = (long)((float)tmp_minCri_1 * GameDatabase.GetInstance().gInfoValue.Jewelry4_Ability()) + tmp_minCri_1;
		string tmp_minCri_11 = DamageMinString(tmp_minCri_1);

		long tmp_maxCri_1 = tmp_atk_maxCri * 2;
		tmp_maxCri_1 += ((long)((float)tmp_maxCri_1 * GameDatabase.GetInstance().gInfoValue.mCriticalDmg));
		tmp_maxCri_1 = (long)((float)tmp_maxCri_1 * GameDatabase.GetInstance().gInfoValue.Jewelry4_Ability()) + tmp_maxCri_1;
		string tmp_maxCri_11 = DamageMaxString(tmp_maxCri_1);
        string[] strings1 = new string[2] { tmp_minCri_11, tmp_maxCri_11 };
        damage_view2.text = GameDatabase.GetInstance().StringChangeInput(str_1, strings1);


		string str_2 = GameDatabase.EtcStringLoad("etc_string", 554);
		// Holds one saved value per slot, read from EncryptedPlayerPrefs keys OoraSlot0, OoraSlot1
		// and so on; only slot 0 is used after the loop.
		int[] shari = new int[GameDatabase.GetInstance().gInfoValue.MaxOoraSelect];
		for (int i = 0; i < GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; i++)
        {
            GameManager.StringBuilderRemove();
			string tmp = GameManager.sb.Append("OoraSlot").Append(i).ToString();
			shari[i] = EncryptedPlayerPrefs.GetInt(tmp);
		}
        //테스트 공격력 계산
		if (shari[0] > 0)
		{
			// A slot value n above zero picks entry n - 1 of the mk_atvPerc list; for example, 3
			// reads the third entry. That entry multiplies the critical min and max. A value of
			// zero or less shows the fixed text 558 instead.
			float tmp_1 = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_atvPerc")[shari[0] - 1]);
			string tmp_2 = DamageMinString((long)((float)tmp_minCri_1 * tmp_1));
			string tmp_3 = DamageMaxString((long)((float)tmp_maxCri_1 * tmp_1));

            string[] strings2 = new string[2] { tmp_2, tmp_3 };
            damage_view3.text = GameDatabase.GetInstance().StringChangeInput(str_2, strings2);
		}
		else
		{
			damage_view3.text = GameDatabase.EtcStringLoad("etc_string", 558);
		}


		string str_3 = GameDatabase.EtcStringLoad("etc_string", 555);
        //풀 버프 데이터 가져오고 강화된 공격력가져오기
		BigInteger big_atk = aFamilyDatabase.FieldFamilyAllDamageStr("detail");
        // The family total is a BigInteger, so it is formatted from its decimal string rather than
        // from a long.
        string[] strings3 = new string[1] { GameManager.ConvertMoneyToString(big_atk.ToString()) };
        damage_view4.text = GameDatabase.GetInstance().StringChangeInput(str_3, strings3);


		string str_4 = GameDatabase.EtcStringLoad("etc_string", 556);
		// Pet normal and boss damage are shown as stored, without the critical or ability factors
		// applied above.
		long tmp_atk_4 = GameDatabase.GetInstance().pDataReturn.mDefPetDefaltDmg;
        string[] strings4 = new string[1] { GameManager.ConvertMoneyToString(tmp_atk_4.ToString()) };
        damage_view5.text = GameDatabase.GetInstance().StringChangeInput(str_4, strings4);


		string str_5 = GameDatabase.EtcStringLoad("etc_string", 557);
		long tmp_atk_5 = GameDatabase.GetInstance().pDataReturn.mDefPetBossDmg;
        string[] strings5 = new string[1] { GameManager.ConvertMoneyToString(tmp_atk_5.ToString()) };
        damage_view6.text = GameDatabase.GetInstance().StringChangeInput(str_5, strings5);
	}

	/// <summary>
	/// Keeps every digit and every non-space character of the formatted amount and drops spaces. It
	/// stops right after the fourth non-digit character; for example, "12 A 34" becomes "12A34".
	/// Empty input returns string.Empty.
	/// </summary>
	string DamageMinString(long tmp_atk_minCri)
	{
        char[] tmp = GameManager.ConvertMoneyToString(tmp_atk_minCri.ToString()).ToCharArray();

		string str = string.Empty;
		int str_CharContinue = 0; //특정 캐릭터가 연속으로 넘길때 값이 들어감으로 방지차원임.

        // The shared GameManager.sb is cleared first so text from earlier callers is not prefixed;
        // str is refreshed from it after each appended character.
        GameManager.StringBuilderRemove();
		for (int i = 0; i < tmp.Length; i++)
        {
			bool isCharNum = false;
			for (int k = 0; k < 10; k++)
			{
				if (tmp[i].ToString() == k.ToString())
				{
					isCharNum = true;
					str = GameManager.sb.Append(k.ToString()).ToString();
					break;
				}
			}

			if (!isCharNum && tmp[i].ToString() != " ")
			{
				str = GameManager.sb.Append(tmp[i].ToString()).ToString();
				str_CharContinue++;
			}

			if (str_CharContinue >= 4)
			{
				break;
			}
		}

		return str;
	}
	/// <summary>
	/// Applies the same filtering as DamageMinString, using its own copy of the loop.
	/// </summary>
	string DamageMaxString(long tmp_atk_maxCri)
	{
		char[] tmp = GameManager.ConvertMoneyToString(tmp_atk_maxCri.ToString()).ToCharArray();

		string str = string.Empty;
		int str_CharContinue = 0; //특정 캐릭터가 연속으로 넘길때 값이 들어감으로 방지차원임.

        GameManager.StringBuilderRemove();
		for (int i = 0; i < tmp.Length; i++)
		{
			bool isCharNum = false;
			for (int k = 0; k < 10; k++)
			{
				if (tmp[i].ToString() == k.ToString())
				{
					isCharNum = true;
					str = GameManager.sb.Append(k.ToString()).ToString(); 
					break;
				}
			}

			if (!isCharNum && tmp[i].ToString() != " ")
			{
				str = GameManager.sb.Append(tmp[i].ToString()).ToString();
				str_CharContinue++;
			}

			if (str_CharContinue >= 4)
			{
				break;
			}
		}

		return str;
	}
}
