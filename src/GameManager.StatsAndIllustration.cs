/*
 * Rebuilds the main sword screen from the saved user-data tables in the GameDatabase singleton. It
 * recomputes gem, sword, pet and family damage, then sets the sword sprites, colors, labels and
 * attack-effect sprites. Milestone checks map sword level, rebirth, crafting and other counts to
 * illustration numbers; IllustTapOpen raises the owned count, reports it to the server, saves, and
 * can refresh the screen through ViewInfoRefresh. Meter milestones open a review reward popup
 * whose amounts ReviewForntReward pays out later, and the reinforce methods gate an upgrade on
 * state, level, money and stones. Every text build clears the shared StringBuilder sb with
 * StringBuilderRemove first.
 */
using UnityEngine;
using System.Text;
using ScottGarland;

public partial class GameManager : MonoBehaviour {

    #region 초기화, 검 계산식

    /// <summary>
    /// The calls run in a fixed order. Gems are equipped and legendary gem effects applied before
    /// the sword damage is set, and family damage is set before the per-family gem bonus is derived
    /// from it. Critical, total and per-second values are recomputed last, once every part is in
    /// place.
    /// </summary>
    public void ViewInfoRefresh()  //맥스 포인트값 가져오기 & 초기화.
    {
        MaxRelicePoint();
        GameDatabase.GetInstance().gInfoValue.Equip();// 보석정보 가져오기.

        int mSwordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		bool isDayDungeon = false;
		// In the day dungeon the level comes from slot 7 of userData16 instead of slot 0 of
		// userData0, and later branches switch to dungeon sprites and names.
		if(gType == GameType.DayDungeon){
			mSwordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
			isDayDungeon = true;
		}else{
			mSwordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
			isDayDungeon = false;
		}
        // Stored before the clamp below, so mGetSwordLevel keeps the saved level even if it
        // exceeds MaxSwordLevel.
        mGetSwordLevel = mSwordLevel;

        SkillLockUnLock();

        // PET 라벨 초기화
        PetLabelSet();

        // 환생 초기화
        RebirthRefresh();

        // 플레이어 목록.
        PlayerHead();
        //11렙(레이드 도전) 이후 부터 회복 잠금해제.
        RecoveryLevelLock();

        // 영원한 생명서 버프
        GameDatabase.GetInstance().gInfoValue.EverlastingData();

        GameDatabase.GetInstance().gInfoValue.PlusDamage();

        //전설 보석 효과.
        GameDatabase.GetInstance().gInfoValue.SwordX_JewelryProperty(mSwordLevel);
        GameDatabase.GetInstance().gInfoValue.SwordO_JewelryProperty(mSwordLevel);

        SwordJewelryMainIcon();

        GameDatabase.GetInstance().gInfoValue.SettingSwordDamage(0); //검 계산.
        GameDatabase.GetInstance().pDataReturn.SettingPetDamage(); //펫 계산.
        PetInit();
        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage(); //가문 계산.
        aFmy_chrt_mng.FieldFamilySetting(); // 가문 최초 데미지 적용.

        // Needs mFamilyDmg filled by SettingFamilyDamage above. Each of the 37 slots becomes base
        // + base × Jewelry3_Ability(), so a base of 1000 with a factor of 0.25 gives 1250; a
        // fractional product is truncated by the cast to long.
        for (int i = 0; i < 37; i++)
        {
            long minFdmg = GameDatabase.GetInstance().gInfoValue.mFamilyDmg[i];
            GameDatabase.GetInstance().gInfoValue.m_jry_ability_fDmg[i] = (long)(((minFdmg * (GameDatabase.GetInstance().gInfoValue.Jewelry3_Ability()))) + minFdmg);
        }
		// From here on, the level used for sprites, names, positions and prices never exceeds
		// MaxSwordLevel.
		if(mSwordLevel >= GameDatabase.GetInstance().gInfoValue.MaxSwordLevel){
			mSwordLevel = GameDatabase.GetInstance().gInfoValue.MaxSwordLevel;
		}
        // 현재 레벨이 초월 타입인가.
        SwordReinfoceBgCheck();

        // Levels above 130 count as transcendent and can get a second, fully opaque color layer.
        bool bTrans = false;
        if (mSwordLevel > 130)
        {
            bTrans = true;
        }

        int swordImageSetting = GameDatabase.GetInstance().SwordRating(mSwordLevel);

        // Unity Color defaults to all zeros, so entries left unset are transparent. For ratings of
        // 2 and up, layers 2 and 3 take the rating color at alpha 0.4, or 0.7 for transcendent
        // swords, whose layer 1 uses the rating of the level returned by SsSwordLvAtlasLv; layers
        // 0 and 4 stay hidden. Below rating 2, all five layers are hidden.
        Color[] ccc = new Color[5];

        if (swordImageSetting >= 2)
        {
            ccc[0].a = 0f;
            ccc[2] = color_SwordText[swordImageSetting];
            ccc[3] = color_SwordText[swordImageSetting];
            ccc[4].a = 0f;

            if (!bTrans)
            {
                ccc[1].a = 0f;
                ccc[2].a = 0.4f;
                ccc[3].a = 0.4f;
            }
            else
            {
                int trans = GameDatabase.GetInstance().SsSwordLvAtlasLv(mSwordLevel);
                int transRating = GameDatabase.GetInstance().SwordRating(trans);
                ccc[1] = color_SwordText[transRating];
                ccc[1].a = 1f;
                ccc[2].a = 0.7f;
                ccc[3].a = 0.7f;
            }
        }
        else
        {
            ccc[0].a = 0f;
            ccc[1].a = 0f;
            ccc[2].a = 0f;
            ccc[3].a = 0f;
            ccc[4].a = 0f;
        }
        this.mCenterSwordColor.colorAnimation = ccc;

        // Both sword sprites share one atlas: the dungeon atlas in the day dungeon, otherwise the
        // one SwordAtlasChange picks for the level.
        if (isDayDungeon)
        {
            sprite_sword[0].atlas = atlas_sword_dungeon;
            sprite_sword[1].atlas = atlas_sword_dungeon;
        }
        else
        {
            SwordAtlasChange(mSwordLevel);
        }

        string swordName = "sword";

        if (!isDayDungeon)
        {
            // Name, sprite and position are all looked up by level, so the "sword" text table and
            // vector3_Sword need an entry for every level up to MaxSwordLevel.
            swordName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sword")[mSwordLevel];
			string mSwordImage = GameDatabase.GetInstance().SwordImage(mSwordLevel);
            sprite_sword[0].spriteName = mSwordImage;
            sprite_sword[0].transform.localPosition = vector3_Sword[mSwordLevel];
            sprite_sword[0].MakePixelPerfect();
            sprite_sword[1].spriteName = mSwordImage;
            sprite_sword[1].MakePixelPerfect();
            float percent = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
           
            // Shows the success rate with two decimals after text 223, so 12.5 becomes "12.50%".
            StringBuilderRemove();
            string string0 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[223];
            label_SwordView[3].text = sb.Append(string0).Append(percent.ToString("N2")).Append("%").ToString();
            label_SwordView[3].applyGradient = false;
			// At the top level there is no next price, so "MAX" replaces it.
			if(mSwordLevel >= GameDatabase.GetInstance().gInfoValue.MaxSwordLevel){
				label_SwordView[4].text = "MAX";
			}else{
            	label_SwordView[4].text = ConvertMoneyToString(GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(mSwordLevel).ToString());
			}
        }
        else if (isDayDungeon)
        {
            // Dungeon swords come in bands of ten levels: truncate(level × 0.1) + 1, minus one on
            // exact multiples of ten. Level 7 gives 1, level 10 gives 2 − 1 = 1, and levels 11 and
            // 20 both give 2, so levels 1 to 10 share sword 1.
            int mSwordLevelCalc = (int)System.Math.Truncate((double)(mSwordLevel * 0.1f)) + 1;
            bool extra = false;
            if (mSwordLevel % 10 == 0)
            {
                extra = true;
            }
            if (extra)
            {
                mSwordLevelCalc--;
            }
            swordName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("dg_sword")[mSwordLevelCalc];
            StringBuilderRemove();
            string dg_sword = sb.Append("dg_sword_").Append(mSwordLevelCalc).ToString();
            sprite_sword[0].spriteName = dg_sword;
            sprite_sword[0].transform.localPosition = Vector3.zero;
            sprite_sword[0].MakePixelPerfect();
            sprite_sword[1].spriteName = dg_sword;
            sprite_sword[1].MakePixelPerfect();
            // Dungeon swords have no rate or price, so both labels show "-".
            label_SwordView[3].text = "-";
            label_SwordView[3].applyGradient = false;
            label_SwordView[4].text = "-";
        }

        // The result popup sprite uses the normal sword image for the level, even in the day
        // dungeon.
        upgradeResultSword.spriteName = GameDatabase.GetInstance().SwordImage(mSwordLevel);
        upgradeResultSword.transform.localPosition = vector3_Sword[mSwordLevel];
        upgradeResultSword.MakePixelPerfect();
        Color color_back = color_SwordText[swordImageSetting];

        StringBuilderRemove();
        label_SwordView[0].text = sb.Append("Lv").Append(mSwordLevel).Append(",").Append(swordName).ToString();
        label_SwordView[0].color = color_back;

        StringBuilderRemove();
        label_SwordView[15].text = sb.Append("Lv").Append(mSwordLevel).Append(" SLOT").ToString();
        
        // Ratings above 13 are transcendent; subtracting 13 maps them onto the normal effect
        // sprites, so rating 16 uses "rating_attack_eff_3".
        int rating_effBg = swordImageSetting;
        if (swordImageSetting > 13) //초월 영역에 왔다면.
        {
            rating_effBg -= 13; //초월의 범주를 제거하여 기존 검과 동일화 이펙트.
        }
		
		// The frame color and rating label show the next rating, swordImageSetting + 1, so
		// color_SwordText must hold one entry beyond the highest rating.
		if(mSwordLevel <= GameDatabase.GetInstance().gInfoValue.MaxSwordLevel){
	        //다음 레벨의 테두리 색상- _attackInfoRatingBg;
	        Color color_frame = color_SwordText[swordImageSetting + 1];
	        StringBuilderRemove();
	        label_SwordView[1].text = sb.Append("[").Append(SwordRatingText(swordImageSetting + 1)).Append("]").ToString();
	        label_SwordView[1].color = color_frame;
		
	        // Normal attack effects, mechanic attack effects and the finger touch sprite all get
	        // the same rating-based sprite name.
	        for (int i = 0; i < AttackSwordLvEffBg.Length; i++)
	        {
	            StringBuilderRemove();
	            AttackSwordLvEffBg[i].spriteName = sb.Append("rating_attack_eff_").Append(rating_effBg).ToString();
	        }

	        //메카닉 -- 파편 메카닉의 필드 이펙트 색상.
	        for (int i = 0; i < MechanicAttackSwordLvEffBg.Length; i++)
	        {
				StringBuilderRemove();
				MechanicAttackSwordLvEffBg[i].spriteName = sb.Append("rating_attack_eff_").Append(rating_effBg).ToString();
	        }
		
			StringBuilderRemove();
			mg_finger_tchSpr.spriteName = sb.Append("rating_attack_eff_").Append(rating_effBg).ToString();
        }

        //화면 터치 이펙트.
        for (int i = 0; i < spr_screenAttack.Length; i++)
        {
			// Screen touch effects are updated outside the level check above and are resized to
			// fit their new sprite.
			StringBuilderRemove();
			spr_screenAttack[i].spriteName = sb.Append("rating_attack_eff_").Append(rating_effBg).ToString();
            spr_screenAttack[i].MakePixelPerfect();
        }

        SwordDamageLabel();
		
        // Below the top level, ETC_GAMEOBJECT[0] is shown only on multiples of ten: level 40 shows
        // it and 41 hides it. The activeSelf checks skip calls that would change nothing. At the
        // top level it is hidden.
        if(mSwordLevel < GameDatabase.GetInstance().gInfoValue.MaxSwordLevel){
	        if (mSwordLevel % 10 == 0)
	        {
	            if (ETC_GAMEOBJECT[0].activeSelf == false)
	                NGUITools.SetActive(ETC_GAMEOBJECT[0], true);
	        }
	        else
	        {
	            if (ETC_GAMEOBJECT[0].activeSelf == true)
	                NGUITools.SetActive(ETC_GAMEOBJECT[0], false);
	        }
		}else{
			NGUITools.SetActive(ETC_GAMEOBJECT[0],false);
		}
		    
        //포션 검사후 개수가 없으면 포션 넣을수 있게 하기.
        int mPotionCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
        // Slot 3 of userData0 is also read as the stone count by SowrdReinforceStart. With none
        // left, potion use is switched off, slot 11 is saved as "0", the toggle label reads "ON"
        // and the item effect is hidden.
        if (mPotionCount <= 0)
        {
            sDM.PotionOnOff = false;
            GameDatabase.GetInstance().DictionarySetData("userData0", 11, "0");
            lab_stonOnOff.text = "ON";
            NGUITools.SetActive(ItemButtonEffect[2], false);
        }
		
		// Stone and potion bonus checks apply only to normal swords.
		if(!isDayDungeon){
			SwordStonePlusPercentCheck("refresh");
			SwordPotionPlusPercentCheck("refresh");
		}
		
		MoneyViewRefresh("diamond",false);
		MoneyViewRefresh("battle_coin",false);
		
		MeterCheck ();

        // These run last because they derive from the sword, pet, family and gem values set above.
        GameDatabase.GetInstance().gInfoValue.CriticalPercent();
        GameDatabase.GetInstance().gInfoValue.TotalDamage();
       	GameDatabase.GetInstance().gInfoValue.CriticalDamage();
        GameDatabase.GetInstance().gInfoValue.OnSecondGold();
        GameDatabase.GetInstance().gInfoValue.AutoAttackSpeed();
        GameDatabase.GetInstance().gInfoValue.SkillData();

        AutoSkillBottomOnOffText();
        
		fingerMV.FingerViewSort();
    }

    /// <summary>
    /// Formats attack_minDmg and attack_maxDmg with ConvertMoneyToString into labels 2 and 12.
    /// </summary>
    public void SwordDamageLabel()  // 검 공격력 라벨
    {
        long sMinDmg = attack_minDmg;
        long sMaxDmg = attack_maxDmg;

        label_SwordView[2].text = ConvertMoneyToString(sMinDmg.ToString());
        label_SwordView[12].text = ConvertMoneyToString(sMaxDmg.ToString());
    }

    #endregion

    #region 업적, 내가 쓴 글 달성량 호출.
    
    /// <summary>
    /// Parallel arrays map a sword level to an illustration number. Only the exact levels listed
    /// match: 40 gives 23, and any other level gives -1.
    /// </summary>
    int SwordLevelIllust(int sLv)
    {
        // 10렙달성, 25렙달성, 40렙달성, 55렙달성, 60렙달성, 80렙달성, 85렙달성
        int[] illust = new int[] { 0, 3, 23, 2, 5, 4, 24}; // 일러스트레이터 번호.
        int[] level = new int[] { 10, 25, 40, 55, 60, 80, 85 }; // 검렙.

        for (int i = 0; i < illust.Length; i++)
        {
            if (sLv == level[i])
            {
                return illust[i];
            }
        }
        
        return -1; //리턴 : 없음
    }
    
    /// <summary>
    /// Same lookup for rebirth counts: 30 rebirths give 12, and a count not listed gives -1.
    /// </summary>
    int RebirthCntIllust(int rCnt)
    // 환생 1,3,6,9,12,15,30,60,90,120,240,300 횟수
    {
        int[] illust = new int[] { 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 }; // 일러스트레이터 번호.
        int[] cnt = new int[] { 1, 3, 6, 9, 12, 15, 30, 60, 90, 120, 240, 300 }; // 환생횟수.

        for (int i = 0; i < illust.Length; i++)
        {
            if (rCnt == cnt[i])
            {
                return illust[i];
            }
        }

        return -1; //리턴 : 없음
    }
   
    /// <summary>
    /// Same lookup for crafting counts: 100 gives 47, and a count not listed gives -1.
    /// </summary>
    int MakingCntIllust(int cnt)
    // 제작수 1 25 50 100 250 500 번쨰
    {
        int[] illust = new int[] { 44, 45, 46, 47, 48, 49 }; // 일러스트레이터 번호.
        int[] counts = new int[] { 1, 25, 50, 100, 250, 500 }; // 제작수.
        for (int i = 0; i < illust.Length; i++)
        {
            if (cnt == counts[i])
            {
                return illust[i];
            }
        }
        return -1; //리턴 : 없음
    }

    /// <summary>
    /// Awards the illustration tied to the milestone named by illustType. Most cases award only
    /// while the illustration's flag in userData6, or userData7 for family milestones, is "0";
    /// IllustTapOpen sets the userData6 flag to "1". TapOpen is passed through to decide whether
    /// the screen refreshes and the popup opens.
    /// </summary>
    public void IllustType(string illustType, bool TapOpen = true)
    {
        switch (illustType)
        {

            // 제작수.
            case "making":
                // The crafting count is saved in slot 23 of userData0. A count off the milestones
                // maps to -1, for which IllustTapOpen only records the number and awards nothing.
                int mMaking = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 23));
                int m_illustNumber = MakingCntIllust(mMaking);

                if (m_illustNumber == 1)
                    return;
                IllustTapOpen(m_illustNumber, true,TapOpen);

                break;
            // 검 레벨.
            case "swordlv":
                int mSwordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
                
                int x_illustNumber = SwordLevelIllust(mSwordLv);

                if (x_illustNumber == -1)
                    return;

                // Awards only while the flag for this illustration is "0". The inner switch
                // repeats the level-to-number mapping of SwordLevelIllust, so the two must be
                // changed together.
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", x_illustNumber) == "0")
                {
                    switch(mSwordLv)
                    {
                        case 10:
                            IllustTapOpen(0, true, TapOpen);
                            break;
                        case 25:
                            IllustTapOpen(3, true, TapOpen);
                            break;
                        case 40:
                            IllustTapOpen(23, true, TapOpen);
                            break;
                        case 55:
                            IllustTapOpen(2, true, TapOpen);
                            break;
                        case 60:
                            IllustTapOpen(5, true, TapOpen);
                            break;
                        case 80:
                            IllustTapOpen(4, true, TapOpen);
                            break;
                        case 85:
                            IllustTapOpen(24, true, TapOpen);
                            break;
                    }
                }

                break;

            // 환생.
            case "rebirth":
                
                // The rebirth count is slot 22 of userData0. This case checks the owned count in
                // userData5 rather than the userData6 flag, so it awards only while no copy of
                // that illustration is held.
                int mRebirthCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));

                int r_illustNumber = RebirthCntIllust(mRebirthCnt);

                if (r_illustNumber == -1)
                    return;
               
                if (GameDatabase.GetInstance().DictionaryGetData("userData5", r_illustNumber) == "0")
                {
                                      
                    IllustTapOpen(r_illustNumber, true, TapOpen);
                }
                break;
                
            // Each fixed milestone below maps to one illustration number and awards it once,
            // guarded by its userData6 flag.
            case "spdup":

                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 1) == "0")
                {
                    IllustTapOpen(1, true, TapOpen);
                }
                break;
            case "equipment_frist":

                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 18) == "0")
                {
                    IllustTapOpen(18, true, TapOpen);
                }
                break;
            case "equipment_fur":

                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 19) == "0")
                {
                    IllustTapOpen(19, true, TapOpen);
                }
                break;
            case "equipment_bone":

                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 20) == "0")
                {
                    IllustTapOpen(20, true, TapOpen);
                }
                break;
            case "equipment_angel":

                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 21) == "0")
                {
                    IllustTapOpen(21, true, TapOpen);
                }
                break;
            case "frist_boss":

                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 22) == "0")
                {
                    IllustTapOpen(22, true, TapOpen);
                }
                break;
            case "meter100":

                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 30) == "0")
                {
                    IllustTapOpen(30, true, TapOpen);
                }
                break;
            case "meter200":

                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 31) == "0")
                {
                    IllustTapOpen(31, true, TapOpen);
                }
                break;
            case "meter500":

                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 32) == "0")
                {
                    IllustTapOpen(32, true, TapOpen);
                }
                break;
            case "meter1000":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 33) == "0")
                {
                    IllustTapOpen(33, true, TapOpen);
                }
                break;
            case "meter2000":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 34) == "0")
                {

                    IllustTapOpen(34, true, TapOpen);
                }
                break;
            case "monball":
                // Slot 9 of userData0 must be exactly 50 or 100 to award 25 or 26; other values
                // award nothing.
                int mMon = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 9));

                if (mMon == 50 )
                {
                    if (GameDatabase.GetInstance().DictionaryGetData("userData6", 25) == "0")
                    {
                        IllustTapOpen(25, true, TapOpen);
                    }
                }
                else if (mMon == 100)
                {
                    if (GameDatabase.GetInstance().DictionaryGetData("userData6", 26) == "0")
                    {
                        IllustTapOpen(26, true, TapOpen);
                    }
                }
                break;

            case "family_frist":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 27) == "0")
                {
                    IllustTapOpen(27, true, TapOpen);
                }
                break;
            case "family_15":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 28) == "0")
                {
                    IllustTapOpen(28, true, TapOpen);
                }
                break;
            case "family_30":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 29) == "0")
                {
                    IllustTapOpen(29, true, TapOpen);
                }
                break;

            default:

                // Any other type must be at least 8 characters long, or at least 11 when it does
                // not start with "100Level" or "maxLevel"; otherwise Substring throws
                // ArgumentOutOfRangeException.
                if (illustType.Substring(0, 8) == "100Level" || illustType.Substring(0, 8) == "maxLevel")
                {

                    // Family indices 0 to 151 are tried. "maxLevel_family_7" matches at i = 7 and
                    // awards f200_dKey[7] if its userData7 flag is "0". The key arrays are indexed
                    // only on a match, and the loop stops at the first one.
                    int[] all100Length = IllustratorClass.f100_dKey; //개별 종족 100레벨
                    int[] all200Length = IllustratorClass.f200_dKey; //개별 종족 +5방식

                    for (int i = 0; i < 152; i++)
                    {
                        StringBuilderRemove();
                        string titleString = sb.Append("100Level_family_").Append(i).ToString();
                        if (illustType == titleString)
                        {
                            if (GameDatabase.GetInstance().DictionaryGetData("userData7", all100Length[i]) == "0")
                            {
                                IllustTapOpen(all100Length[i], true, TapOpen);
                            }
                            break;
                        }
                        StringBuilderRemove();
                        string titleString2 = sb.Append("maxLevel_family_").Append(i).ToString();
                        if (illustType == titleString2)
                        {
                            if (GameDatabase.GetInstance().DictionaryGetData("userData7", all200Length[i]) == "0")
                            {
                                IllustTapOpen(all200Length[i], true, TapOpen);
                            }
                            break;
                        }
                    }
                }
                else if (illustType.Substring(0, 11) == "familyEver5")
                {

                    // Matches "familyEver5_" plus each index of fEver5_dKey, awarding that key
                    // while its userData7 flag is "0".
                    int[] f005Length = IllustratorClass.fEver5_dKey; //모든 종족 5렙 까지


                    for (int i = 0; i < f005Length.Length; i++)
                    {
                        StringBuilderRemove();
                        string titleString = sb.Append("familyEver5_").Append(i).ToString();
                        if (illustType == titleString)
                        {
                            if (GameDatabase.GetInstance().DictionaryGetData("userData7", f005Length[i]) == "0")
                            {
                                IllustTapOpen(f005Length[i], true, TapOpen);
                            }
                            break;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// With autoClose and a real number, raises the owned count in userData5 toward the cap read
    /// from "illust_get_cnt" at number + 1, reports it, saves and optionally refreshes. Without
    /// autoClose it only opens the popup, and only for a number of 0 or more. The number is always
    /// stored in illsu_tap first.
    /// </summary>
    public void IllustTapOpen(int number, bool autoClose, bool tapOpen = true)
    {
        illsu_tap.ill_number = number;

        if (autoClose && number != -1)
        {
            int myIllust = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", number));
            int maxIllust = int.Parse((GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt"))[number + 1]);
            bool breakCheck = false;
            // Below the cap, the count rises by one. At a cap of 10 or 1, the count is pinned at
            // the cap and cap + 1 is stored in EncryptedPlayerPrefs, which later keeps the popup
            // closed. A cap of 1 also sets breakCheck, so no update is sent.
            if ( myIllust < maxIllust  ) {
                GameDatabase.GetInstance().DictionarySetData("userData5", number, (myIllust + 1).ToString());
            }
            else if (maxIllust == 10)
            {
                EncryptedPlayerPrefs.SetInt("illustMaxGetCnt" + number, maxIllust + 1);
                GameDatabase.GetInstance().DictionarySetData("userData5", number, "10");
            }
            else if (maxIllust == 1)
            {
                breakCheck = true;
                EncryptedPlayerPrefs.SetInt("illustMaxGetCnt" + number, maxIllust + 1);
                GameDatabase.GetInstance().DictionarySetData("userData5", number, "1");
            }
            int mGetIllu = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", number));
            int dKeyCheck = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData6", number));
            int illuKey = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData15", number));

            // The rating scales with copies owned: a base rating from "illust_rating" of 3 with 4
            // copies gives 12.
            int baseRating = int.Parse((GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating"))[number + 1]);
            int changeRating = baseRating * mGetIllu;

            // The first copy, when the previous count was 0, inserts a server record. Previous
            // counts of 1 to 9 update it unless the cap-1 branch ran.
            if (myIllust == 0)
            {
                NetworkManager.Instance.IllustratorInsertSender(number, mGetIllu, changeRating, dKeyCheck, illuKey);
            }
            else if (myIllust >= 1 && myIllust < 10 && !breakCheck)
                NetworkManager.Instance.IllustratorUpdateSender(number, mGetIllu, changeRating, dKeyCheck, illuKey);

            Star_google_Achievement(changeRating);

            // Sets the flag checked by IllustType so the same milestone is not awarded again, then
            // adds to quest 17 and saves.
            GameDatabase.GetInstance().DictionarySetData("userData6", number, "1");

			GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd (17);
			GPGServiceDataManager.OnlyPrefabSave(0);
            if (tapOpen)
            {
                ViewInfoRefresh();
                int limtCnt = EncryptedPlayerPrefs.GetInt("illustMaxGetCnt" + number);
                // The popup opens only while the cap is at least the stored limit. Once the cap
                // branch has stored cap + 1, such as 11 for a cap of 10, 10 >= 11 fails and the
                // popup stays closed.
                if (maxIllust >= limtCnt)
                {
                    POPUP_OPEN(illsu_tap.gameObject);
                    gm.illsu_tap.SetData(true);
                }
            }
        }
        else if (!autoClose && number >= 0)
        {
            // Viewing without awarding calls SetData(false) instead of SetData(true).
            POPUP_OPEN(illsu_tap.gameObject);
            gm.illsu_tap.SetData(false);
        }
    }
    #endregion
		
	//랭킹 팝업
	public void RankNotice(){
		// The popup object is kept in review_gps_rwd, the same field ReviewMeterReward checks
		// before opening its own popup; PrefabCreatePRSDefalt runs after parenting under
		// swordUIBoxPopUpParent.
		GameObject game = (GameObject)UnityEngine.MonoBehaviour.Instantiate(GameDatabase.LoadResourcesPrefab("popup_rank1_notice")); 
		review_gps_rwd = game; 
		game.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt(game);
		POPUP_OPEN(game);
	}
	
	//재료
	public void MaterialBook(){
		// Same steps as RankNotice with the material book prefab, also stored in review_gps_rwd.
		GameObject game = (GameObject)UnityEngine.MonoBehaviour.Instantiate(GameDatabase.LoadResourcesPrefab("popup_material_book")); 
		review_gps_rwd = game; 
		game.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt(game);
		POPUP_OPEN(game);
	}
	
    /// <summary>
    /// Slot 14 of userData0 tracks progress through three meter milestones. Stage 0 fires at 80 and
    /// saves 1, stage 1 fires at 180 and saves 2, and stage 2 fires at 300, saves 3 and sets
    /// reviewComplete. Only an exact meter match fires, so meter 181 at stage 1 does nothing.
    /// </summary>
    private void ReviewMeterReward(int meter)
    {
        // Once all milestones are done and no popup object is held, nothing more can fire.
        if (reviewComplete&&review_gps_rwd==null)
            return;

        // Skipped while rf_state is RF_FALSE.
        if(rf_state == SwordReinforceState.RF_FALSE) //던전이면 리턴.
            return;

        bool review = false;
        int reviewCheck = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 14));
        // 조건 1, 80.
        if (reviewCheck == 0)
        {
            if (meter == 80)
            {
                review = true;
                GameDatabase.GetInstance().DictionarySetData("userData0", 14, "1");

            }
        }
        else
        {
            switch (reviewCheck)
            {
                case 1:
                    if (meter == 180)
                    {
						
					  review = true;
                       
                     
						
						GameDatabase.GetInstance().DictionarySetData("userData0", 14, "2");
                    }
                    break;
                case 2:
                    if (meter == 300)
                    {
                        review = true;
                        reviewComplete = true;
                        GameDatabase.GetInstance().DictionarySetData("userData0", 14, "3");
                    }
                    break;
            }
        }

        // 조건2, 180, 조건3, 300 도달 시.
        if (review)
        {
            //보상 계산
            BigInteger x50 = RewardBonusGold() * 50;

            // 1. u_potion, 2. u_stone, 3. u_dia, 4. tiket_p, 5. mat_box 6. b_cn(case. restkit과 다름);
            review_mReward[0] = 300;
            // Rewards are filled before the popup is built. Entry 0 holds 300 potions, then come
            // 150 stones, 50 diamonds, one ticket and one material box, and entry 5 holds the
            // bonus gold × 50 as the BigInteger's string. Entries 0 to 2 are read back with int
            // casts in ReviewForntReward.
            review_mReward[1] = 150;
            review_mReward[2] = 50;
            review_mReward[3] = 1;
            review_mReward[4] = 1;
            review_mReward[5] = x50.ToString();

            GameObject game = (GameObject)UnityEngine.MonoBehaviour.Instantiate(GameDatabase.LoadResourcesPrefab("popup_review_gps_reward")); 
            review_gps_rwd = game; 
            game.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(game);
            
            // Buttons and labels are found by object name across every child. The first milestone
            // hides the reward-get-close button and shows the review button. Later milestones hide
            // the close and review buttons and move the reward-get-close button to y = -360.
            Transform[] childs = game.GetComponentsInChildren<Transform>();

            foreach (var item in childs)
            {
                if (reviewCheck == 0)
                {
                    if (item.name == "button_rwd_get_close")
                    {
                        NGUITools.SetActive(item.gameObject, false);
                    }
                    if (item.name == "button_review")
                    {
                        NGUITools.SetActive(item.gameObject, true);
                    }
                }
                else if (reviewCheck > 0)
                {
                    if (item.name == "button_close")
                    {
                        NGUITools.SetActive(item.gameObject, false);
                    }
                    if (item.name == "button_rwd_get_close")
                    {
                        NGUITools.SetActive(item.gameObject, true);
                        item.localPosition = new Vector3(0f, -360f, 0f);
                    }
                    if (item.name == "button_review")
                    {
                        NGUITools.SetActive(item.gameObject, false);
                    }
                }

                // UILabel
                if (item.name == "Label_next_rwd")
                {
                    if (reviewCheck == 0)
                    {
                        // Stored texts hold a literal backslash-n, which is replaced here by a
                        // real line break.
                        item.GetComponent<UILabel>().text = GameDatabase.EtcStringLoad("tap_text", 232).Replace("\\n", "\n");
                    }
                    else if (reviewCheck > 0)
                    {
                        item.GetComponent<UILabel>().text = GameDatabase.EtcStringLoad("tap_text", 290).Replace("\\n", "\n");
                    }
                }

                // UILabel
                if (item.name == "Label_text")
                {
                    if (reviewCheck == 0)
                    {
                        // The first milestone inserts the meter value into text 547; later
                        // milestones use text 548 unchanged.
                        string[] changeString = new string[] { meter.ToString()};
                        string txtString = GameDatabase.EtcStringLoad("etc_string", 547);
                        item.GetComponent<UILabel>().text = GameDatabase.GetInstance().StringChangeInput(txtString, changeString).Replace("\\n", "\n");
                    }
                    else if (reviewCheck > 0)
                    {
                        item.GetComponent<UILabel>().text = GameDatabase.EtcStringLoad("etc_string", 548).Replace("\\n", "\n");
                    }
                }

                if (item.name == "Label_review_p")
                {
                    StringBuilderRemove();
                    item.GetComponent<UILabel>().text = sb.Append("x").Append(review_mReward[0]) .ToString();
                }

                if (item.name == "Label_review_s")
                {
                    StringBuilderRemove();
                    item.GetComponent<UILabel>().text = sb.Append("x").Append(review_mReward[1]).ToString();
                }

                if (item.name == "Label_review_d")
                {
                    StringBuilderRemove();
                    item.GetComponent<UILabel>().text = sb.Append("x").Append(review_mReward[2]).ToString();
                }

                if (item.name == "Label_review_tk_p")
                {
                    StringBuilderRemove();
                    item.GetComponent<UILabel>().text = sb.Append("x").Append(review_mReward[3]).ToString();
                }

                if (item.name == "Label_review_mt_ss")
                {
                    StringBuilderRemove();
                    item.GetComponent<UILabel>().text = sb.Append("x").Append(review_mReward[4]).ToString();
                }

                // Gold is formatted with ConvertMoneyToString from the string kept in entry 5.
                if (item.name == "Label_review_rgold")
                {
                    item.GetComponent<UILabel>().text = ConvertMoneyToString(review_mReward[5].ToString());
                }
                
                // Title text 488 gets the meter value inserted.
                if (item.name == "Label_title")
                {
                    string[] changeString = new string[] { meter.ToString() };
                    string txtString = GameDatabase.EtcStringLoad("etc_string", 488);
                    string itemString = GameDatabase.GetInstance().StringChangeInput(txtString, changeString);
                    item.GetComponent<UILabel>().text = itemString;
                }

            }

            POPUP_OPEN(game);
        }
    }

    /// <summary>
    /// Pays out what ReviewMeterReward last stored in review_mReward, so it must run after that
    /// method has filled the array. Gold goes through CalculationMoneySave, one ticket and one
    /// material box go to NetworkManager, and potions, stones and diamonds go through PSD_Save.
    /// </summary>
    public void ReviewForntReward()
    {
        // 재화 반영.
        gm.CalculationMoneySave(review_mReward[5].ToString(), 1, false, false);

        NetworkManager.Instance.mi_fmy_ticket_p++;
        NetworkManager.Instance.mi_mat_box_ss++;
        GameDatabase.GetInstance().gInfoValue.PSD_Save((int)review_mReward[0], (int)review_mReward[1], (int)review_mReward[2], 0, true, true);
    }

	
    #region 검강화
    /// <summary>
    /// When the level ends in 1, such as 41 just after passing 40, grants the one-time level-up
    /// reward unless the "lvupreward41" key already holds a value; SwordUpgradeRatingUp writes that
    /// key. With LvJump10BoolReward set, the level is lowered by one first, so 42 is checked as 41.
    /// Finally it checks for a sword-level illustration.
    /// </summary>
    public void SwordReinforceTapClose(UnityEngine.GameObject g)
    {
        int mSwordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

        if (LvJump10BoolReward)
            mSwordLevel -= 1;

        if (mSwordLevel % 10 == 1)
        {
            StringBuilderRemove();
            string lvupreward = sb.Append("lvupreward").Append(mSwordLevel).ToString();
            if (EncryptedPlayerPrefs.GetString(lvupreward) == string.Empty)
            {
                SwordUpgradeRatingUp(mSwordLevel);
            }
        }

        IllustType("swordlv");
    }

    // 업그레이드 경험했다면 이펙트. - 기획에 따로 없음.
    public void SwordUpgradeRatingUp(int sword_lv)
    {
        // Writing "1" under "lvupreward" plus the level keeps SwordReinforceTapClose from granting
        // the same reward twice.
        BossKillBox("swordLvUp");
        StringBuilderRemove();
        EncryptedPlayerPrefs.SetString(sb.Append("lvupreward").Append(sword_lv).ToString(), "1");
    }
    // 조각용 강화.
    public void CityAutoSwordReinforce()
    {
    }

    /// <summary>
    /// Runs only in RF_NORMAL. At level 130 with mi_cho_sword at 0, a notice is shown instead, and
    /// during fever its closeTime is set to 5. The cost drops to zero during fever. Money must be
    /// strictly greater than the cost, so equal money is not enough and nothing happens.
    /// </summary>
    public void SowrdReinforceStart(bool destruction_Ignore = false, bool rf_popup = false)
    {
		if(rf_state == SwordReinforceState.RF_NORMAL){
			int mSwordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
			if(mSwordLevel == 130 && NetworkManager.Instance.mi_cho_sword == 0){
				if (GameDatabase.GetInstance().NowFiver)
				{
					 _notic.closeTime = 5; //정확히 5초간만.
					 NotiTextPopUp(483, null, ButtonTag.InChoSword, true,false);
					
				}else{
					 NotiTextPopUp(454, null, ButtonTag.InChoSword, true,false);
				}
				return;
			}
			BigInteger hasMoney = GetAllMoney();
			long mSwordReinforce = GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(mSwordLevel);
		
			if(GameDatabase.GetInstance().NowFiver){
				mSwordReinforce= 0;
			}
			
			if(mSwordLevel < 260 && mSwordReinforce < hasMoney){

	            if (GameDatabase.GetInstance().NowFiver == false)
	            {
	                int mStonCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
	                int mResultPotionStonCount = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton()[0];
	                // At level 80 and above, outside fever, the stone count in slot 3 of userData0
	                // must reach SwordReinforcePotionSton()[0] and potions must be on, unless
	                // destruction_Ignore is set. Otherwise warning 4 opens and no attempt is made.
	                if (mSwordLevel >= 80)
	                {
	                    if (destruction_Ignore == false)
	                    {
	                        if (mStonCount < mResultPotionStonCount || sDM.PotionOnOff == false)
	                        {
	                            gm.NotiTextPopUp(4, null, ButtonTag.MainReinforceWaringGoGo, false,false);
	                            return;
	                        }
	                    }
	                }
	            }
				SwordReinforceCorutin(mSwordReinforce);
				
			}else if (mSwordLevel >= 260){
				// A level of 260 or above is written back as 260, and no attempt is made.
				GameDatabase.GetInstance().DictionarySetData("userData0", 0, 260.ToString());
			}
		}
    }
	
    /// <summary>
    /// Ignores the request until the monster generator exists, while a popup or rebirth is active,
    /// and during a boss update or boss attack.
    /// </summary>
    public void SwordReinforce()
    {
        // 아직 제네레이터 준비 안됬으면 리턴.
        if (now_MonsterObjMng == null)
            return;

        if (nowPopup || rebirthTime)
            return;

        // 보스업데이트 중이면
        if (mBossUpdate || mBossAttackStart)
            return;
        
        SowrdReinforceStart();
    }

    /// <summary>
    /// Reads the already-saved new level and counts quest 4. It sets the result sword sprite and
    /// color animation with the same layer rules ViewInfoRefresh uses for ratings of 2 and up, then
    /// runs the tap-close checks.
    /// </summary>
    void SwordReinforceSuccess()
    {
        
        int mSwordLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

		GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd (4);
		
        Color rating_back_before = color_SwordText[GameDatabase.GetInstance().SwordRating(mSwordLevel)];
        Color rating_back_after = color_SwordText[GameDatabase.GetInstance().SwordRating(mSwordLevel)];

        upgradeResultSword.spriteName = GameDatabase.GetInstance().SwordImage(mSwordLevel);
        
		bool bTrans = false;
        if (mSwordLevel > 130)
        {
            bTrans = true;
        }

        int swordImageSetting = GameDatabase.GetInstance().SwordRating(mSwordLevel);

        Color[] ccc = new Color[5];

        ccc[0].a = 0f;
        ccc[2] = color_SwordText[swordImageSetting];
        ccc[3] = color_SwordText[swordImageSetting];
        ccc[4].a = 0f;

        if (!bTrans)
        {
            ccc[1].a = 0f;
            ccc[2].a = 0.4f;
            ccc[3].a = 0.4f;
        }
        else
        {
            int trans = GameDatabase.GetInstance().SsSwordLvAtlasLv(mSwordLevel);
            int transRating = GameDatabase.GetInstance().SwordRating(trans);
            ccc[1] = color_SwordText[transRating];
            ccc[1].a = 1f;
            ccc[2].a = 0.7f;
            ccc[3].a = 0.7f;
        }
        upgradeResultEff.colorAnimation = ccc;
        
        SwordReinforceTapClose(obj_upgradeResultPop);
    }

    #endregion

    /// <summary>
    /// Read by SwordReinforceTapClose to check the reward for the level one below the saved one.
    /// </summary>
    public bool LvJump10BoolReward
    {
        get
        {
            return mLvJump10BoolReward;
        }
        set
        {
            mLvJump10BoolReward = value;
        }

    }
}
