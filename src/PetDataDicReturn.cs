/*
 * Computes the pet's damage against normal and boss targets from saved user data and stores the
 * results in this struct's fields. SettingPetDamage reads counts and levels from the user data
 * dictionary and builds a base damage for each target type. It then stacks jewelry, a summed
 * percentage bonus, an attack-speed item bonus and skill multipliers on top, and finally applies a
 * special day dungeon reduction. The mDef values keep a snapshot taken partway through that chain.
 * pocketMaxLv is written by RelicsIn in RelicsDataReturn.
 */
using UnityEngine;

public struct PetDataDicReturn
{
    int mPocketballValueMax;
    public int pocketballValueMax
    {
        get
        {
            return mPocketballValueMax;
        }
        set
        {
            mPocketballValueMax = value;
        }
    }

    int mPocketMaxLv;
    /// <summary>
    /// RelicsIn writes this as the truncated pet relic value, 100 plus level times its table value,
    /// so it is 100 when that relic is not owned.
    /// </summary>
    public int pocketMaxLv
    {
        get
        {
            return mPocketMaxLv;
        }
        set
        {
            mPocketMaxLv = value;
        }
    }

    float mPocketAttackSpd;
    public float pocketAttackSpd
    {
        get
        {
            return mPocketAttackSpd;
        }
        set
        {
            mPocketAttackSpd = value;
        }
    }

    long PetDefaltDmg;
    public long mPetDefaltDmg
    {
        get
        {
            return PetDefaltDmg;
        }
        set
        {
            PetDefaltDmg = value;
        }
    }

    long def_PetDefaltDmg;
    /// <summary>
    /// Damage before the attack-speed item and power skill are applied; in the special day dungeon
    /// it is instead the reduced final damage.
    /// </summary>
    public long mDefPetDefaltDmg
    {
        get
        {
            return def_PetDefaltDmg;
        }
        set
        {
            def_PetDefaltDmg = value;
        }
    }

    long PetBossDmg;
    public long mPetBossDmg
    {
        get
        {
            return PetBossDmg;
        }
        set
        {
            PetBossDmg = value;
        }
    }

    long def_PetBossDmg;
    public long mDefPetBossDmg
    {
        get
        {
            return def_PetBossDmg;
        }
        set
        {
            def_PetBossDmg = value;
        }
    }

    int PetDefaltCnt;
    public int mDefaltCnt
    {
        get
        {
            return PetDefaltCnt;
        }
        set
        {
            PetDefaltCnt = value;
        }
    }

    int PetBossCnt;
    public int mPetBossCnt
    {
        get
        {
            return PetBossCnt;
        }
        set
        {
            PetBossCnt = value;
        }
    }

    int PetDefaltLevel;
    public int mPetDefaltLevel
    {
        get
        {
            return PetDefaltLevel;
        }
        set
        {
            PetDefaltLevel = value;
        }
    }

    int PetBossLevel;
    public int mPetBossLevel
    {
        get
        {
            return PetBossLevel;
        }
        set
        {
            PetBossLevel = value;
        }
    }

    public int defPocketInMax;
    public int bosPocketInMax;

    public void SettingPetDamage()
    {
        // Slots 7 to 10 of userData0 are parsed into the two counts and two levels; int.Parse
        // throws if any stored text is not an integer.
        mDefaltCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 7));
        mPetBossCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 8));
        mPetDefaltLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 9));
        mPetBossLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 10));

        mPetDefaltDmg = GameDatabase.GetInstance().gInfoValue.FamilyDamageUse(mDefaltCnt, 10);
        // PlusPer is a fraction summed from owned relic bonuses, a stat, a costume ability and
        // three family bonuses; a relic adds only when GetRelicsBoolCheck finds its slot owned.
        float PlusPer = 0f;
        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(RelicsDataNum.id_5_Ash))
            PlusPer = GameDatabase.GetInstance().rDataReturn.rebrithValue[RelicsDataNum.id_5_Ash];

        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(RelicsDataNum.id_14_AccSpiritTree))
            PlusPer += GameDatabase.GetInstance().rDataReturn.rebrithValue[RelicsDataNum.id_14_AccSpiritTree];

        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(RelicsDataNum.id_15_AccSpiritArrow))
            PlusPer += GameDatabase.GetInstance().rDataReturn.rebrithValue[RelicsDataNum.id_15_AccSpiritArrow];

        float Rage_value1 = 0;
        // Attack-speed item bonus: base 2 below a crystal value of 100 and 5 from 100 up, plus a
        // skill percent and the crystal relic value, which is added here without an ownership
        // check.
        if (GameManager.sDM.ItemAttackSpdUp)
        {
            int CristalValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 12));
            
            if (CristalValue < 100)
            {
                Rage_value1 += 2f + GameDatabase.GetInstance().gInfoValue.mSkillPercent[4] + GameDatabase.GetInstance().rDataReturn.rebrithValue[RelicsDataNum.id_11_Crystal];
            }
            else if (CristalValue >= 100)
            {
                Rage_value1 += 5f + GameDatabase.GetInstance().gInfoValue.mSkillPercent[4] + GameDatabase.GetInstance().rDataReturn.rebrithValue[RelicsDataNum.id_11_Crystal];
            }
        }
        PlusPer += GameDatabase.GetInstance().gInfoValue.mEverlastingStat[2];
        PlusPer += CostumeData.GetChoCostumeAbility(8);

        PlusPer += aFamilyDatabase.Active_IDX_3() + aFamilyDatabase.Active_IDX_13() + aFamilyDatabase.Active_IDX_23();

        

        // Each bonus adds value times multiplier, so they compound: 1000 with jewelry 0.2 gives
        // 1200, then PlusPer 0.5 gives 1800; every cast to long truncates the added part.
        mPetDefaltDmg = (long)(mPetDefaltDmg * GameDatabase.GetInstance().gInfoValue.Jewelry3_Ability()) + mPetDefaltDmg;
        mPetDefaltDmg = (long)(mPetDefaltDmg * PlusPer) + mPetDefaltDmg;
        mDefPetDefaltDmg = mPetDefaltDmg;
        // With Rage_value1 of 2 the damage triples, for example 1800 becomes 5400.
        if (Rage_value1 > 0)
            mPetDefaltDmg = (long)(mPetDefaltDmg * Rage_value1) + mPetDefaltDmg;

        mPetDefaltDmg = GameManager.gm.PowerSkillDamageUpX(mPetDefaltDmg, GameDatabase.GetInstance().gInfoValue.xSkl_pet_x);

        // Boss damage is built only when the boss count is positive, using ten times that count;
        // otherwise both boss figures are zeroed.
        if (mPetBossCnt > 0)
        {
            mPetBossDmg = GameDatabase.GetInstance().gInfoValue.FamilyDamageUse(mPetBossCnt * 10, 20);
            mPetBossDmg = (long)(mPetBossDmg * GameDatabase.GetInstance().gInfoValue.Jewelry3_Ability()) + mPetBossDmg;
            mPetBossDmg = (long)(mPetBossDmg * PlusPer) + mPetBossDmg;
            mDefPetBossDmg = mPetBossDmg;
            if (Rage_value1 > 0)
                mPetBossDmg = (long)(mPetBossDmg * Rage_value1) + mPetBossDmg;

            // Boss damage gets the power-up items as an added share of m_xInt times xSkl_pet_x,
            // while normal damage goes through PowerSkillDamageUpX instead.
            if (GameManager.sDM.ItemAttackPowerUpX2 || GameManager.sDM.ItemAttackPowerUpX5)
            {
                mPetBossDmg = mPetBossDmg + ((long)(mPetBossDmg * (GameManager.gm.m_xInt * GameDatabase.GetInstance().gInfoValue.xSkl_pet_x)));
            }
        }
        else
        {
            mPetBossDmg = 0;
            mDefPetBossDmg = 0;
        }


        if (GameManager.gm.gType == GameType.DayDungeon)
        {
            var _type = GameManager.day_DglevelInit.DayDg_Type;
            if (_type ==(int)DayDungeonInfo.special)
            {
                // These locals shadow the private fields of the same names and hold the finished
                // damage before the reduction.
                long PetDefaltDmg = mPetDefaltDmg;
                long PetBossDmg = mPetBossDmg;

                float GoalValue = GameDatabase.GetInstance().gInfoValue.DayDungeonAddAbility[1];

                // GoalValue is removed as a fraction: 1000 with 0.3 becomes 700, and the snapshots
                // are set to these reduced totals.
                mPetDefaltDmg = PetDefaltDmg - (long)(PetDefaltDmg * GoalValue);
                mPetBossDmg = PetBossDmg - (long)(PetBossDmg * GoalValue);

                mDefPetDefaltDmg = mPetDefaltDmg;
                mDefPetBossDmg = mPetBossDmg;
            }
        }
        
    }
}
