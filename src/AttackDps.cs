/*
 * Static getters for the attack detail screen, each reading a live value from the database's
 * gInfoValue, its pDataReturn, or GameManager.gm; only Dps14 computes anything.
 */
using ScottGarland;

// 상세 정보(공격) 화면의 수치들
public static class AttackDps
{
	/// <summary>
	/// Looked up on every call, so each getter returns the value current at that moment.
	/// </summary>
	static GameInfoValue Giv { get { return GameDatabase.GetInstance().gInfoValue; } }

	public static long Dps0_AllAttackDamage() { return Giv.mSwordMinDmg; }
	public static long Dps1_AllAttackDamage() { return Giv.mSwordMaxDmg; }
	public static long Dps2_AllAttackDamage() { return Giv.allMinDamage; }
	public static long Dps3_AllAttackDamage() { return Giv.allMaxDamage; }
	public static long Dps4_AllAttackDamage() { return GameManager.gm.attack_minDmg; }
	public static long Dps5_AllAttackDamage() { return GameManager.gm.attack_maxDmg; }
	public static BigInteger Dps6_AllAttackDamage() { return GameManager.gm.attack_cri_Dmg; }
	public static float Dps7_AllAttackDamage() { return Giv.mCritical; }
	public static float Dps8_AllAttackDamage() { return Giv.mCriticalDmg; }
	public static float Dps9_AllAttackDamage() { return GameManager.gm.m_xInt; }
	public static float Dps10_AllAttackDamage() { return Giv.mAutoAttackSpd; }
	public static long Dps11_AllAttackDamage() { return GameDatabase.GetInstance().pDataReturn.mPetDefaltDmg; }
	public static long Dps12_AllAttackDamage() { return GameDatabase.GetInstance().pDataReturn.mPetBossDmg; }
	public static long Dps13_AllAttackDamage() { return Giv.mDamagePoint; }

	public static long Dps14_AllAttackDamage()
	{
		// Sums the mFamilyDmg entries: {100, 250} gives 350, and a null array gives 0.
		long sum = 0;
		long[] dmg = Giv.mFamilyDmg;
		if (dmg != null)
		{
			for (int i = 0; i < dmg.Length; i++)
				sum += dmg[i];
		}
		return sum;
	}
}
