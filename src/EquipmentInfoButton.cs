/*
 * A button behaviour for NGUI whose equipB tag chooses what a click or press does. OnClick runs
 * one-off upgrades. OnPress either switches the inventory tab panels or flips oPress and starts a
 * coroutine that repeats an upgrade while the button is held. Each repeating coroutine guards
 * itself with cort, spends currency read from GameDatabase, writes the new level back, refreshes
 * the matching tab, then waits and starts itself again until the press ends, the tag is None or a
 * popup opens. Most loops clear a sender flag on GameManager.gm when they start, and a
 * ...StartBoolead/Boolean helper sets it back with a 2-second timer when they end.
 */
using UnityEngine;
using System.Collections;

public class EquipmentInfoButton : MonoBehaviour
{
    /// <summary>
    /// Chooses the branch in OnClick and OnPress; a repeating loop that finds it set to None after
    /// its wait resets its repeat state and stops.
    /// </summary>
    public EquipButtonTag equipB;

    public UISprite BtnSpr;
    public UISprite BtnSpr_img;
    public UISprite BtnSpr_img2;
    public GameObject BtnSprParent;

    /// <summary>
    /// These four are set together by EquipmentNumber. eqName goes to SetEquipmentWear, EquipNum is
    /// the slot read and written in the dataName record (and in userData4 for item level-ups), and
    /// minusMoney is the gold price of one equipment level.
    /// </summary>
    private string eqName = string.Empty;
    private int EquipNum = 0;
    private long minusMoney = 0;
    private string dataName = string.Empty;

    /// <summary>
    /// Optional; the refresh helpers play its level-up clip only when it is assigned.
    /// </summary>
    public Animation lvup_eff;

    // int & bool
    public int etcNumber = 0;
    /// <summary>
    /// etcNumber (above) picks the sub-kind per tag: the userData16 slot for everlasting, the
    /// family slot for refreshes, the evolution popup index, or the userData4 slot for evolution
    /// upgrades, with -1 disabling some tags. etcNumber2 is the family index used for the money
    /// level and the illustration keys.
    /// </summary>
    public int etcNumber2 = 0;
    /// <summary>
    /// Counts repeats within one hold; after five, the wait between steps shortens.
    /// </summary>
    private int inputCnt = 0;
    // float
    private float nextSecond = 0.1f;
    // bool
    private bool onPress = false;
    /// <summary>
    /// True while a coroutine step runs; a coroutine entered while it is set exits at once through
    /// its else branch, so overlapping starts cannot stack steps.
    /// </summary>
    private bool cort = false;
    /// <summary>
    /// Hold state flipped by OnPress; each coroutine reads it after its wait to decide whether to
    /// repeat.
    /// </summary>
    [SerializeField]
	bool oPress = false;

    // 장비 타입, 번호
    public void EquipmentNumber(int val, string val3, long val4, string val5)
    {
        // Configures the button before a hold: val is the slot, val3 the wear name, val4 the gold
        // cost checked in EquipLevelUp and val5 the data key whose slot is read and written.
        this.EquipNum = val;
        this.eqName = val3;
        this.minusMoney = val4;
        this.dataName = val5;
    }

    public void EquipSkillBtnInfo(int num)
    {
        // Sets only the slot index; eqName, minusMoney and dataName keep their earlier values.
        EquipNum = num;
    }

    // 장비 아이템 업그레이드
    IEnumerator EquipLevelUp()
    {
        if (cort == false)
        {
            cort = true;
            // Clears EquipSender with a 2-second time for the length of the hold;
            // EquipSenderStartBoolead sets it back on every exit path.
            GameManager.gm.EquipSenderTime = 2f;
            GameManager.gm.EquipSender = false;

            // Shows the first-equipment illustration while flag 18 of userData6 still reads "0".
            if (GameDatabase.GetInstance().DictionaryGetData("userData6", 18) == "0")
            {
                GameManager.gm.IllustType("equipment_frist", true);
            }

            ScottGarland.BigInteger myMoney = GameManager.GetAllMoney();
            // For EquipNum 6 or above neither branch reads a level, so it stays 0, passes the cap
            // check and the write below stores 1.
            int nowEquipLevel = 0;
            
            // 장비 레벨
            if(EquipNum < 4)
            {
                nowEquipLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData(dataName, EquipNum));
            }
            // 장신구
            else if (EquipNum >= 4 && EquipNum < 6)
            {
                nowEquipLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData(dataName, EquipNum));
            }

            // Ends the hold when the cost is more than all money or the slot is at 100. Example: a
            // cost of 500 with 400 owned exits here and restores EquipSender before any write.
            if (((ScottGarland.BigInteger)minusMoney) > myMoney || nowEquipLevel >= 100)
            {
                cort = false;
                EquipSenderStartBoolead();
                yield break;
            }

            // The level is written before the money is taken, and both use the values read above.
            // Example: 1000 owned with a cost of 300 stores "700" in slot 5 of userData0.
            GameDatabase.GetInstance().DictionarySetData(dataName, EquipNum, (nowEquipLevel + 1).ToString());

            // Runs after the new level is stored, so the recalculation sees the incremented value.
            GameDatabase.GetInstance().gInfoValue.Equip();

            GameDatabase.GetInstance().DictionarySetData("userData0", 5, (myMoney - ((ScottGarland.BigInteger)minusMoney)).ToString());

            GameManager.gm.pEquipment.SetEquipmentWear(eqName);
            EquipmentRef();

            // 방어구 세트 > 모든 장비가 같은 레벨 구간일 때 일러스트 팝업
            int equipSetCnt1 = 0;
            int equipSetCnt2 = 0;
            int equipSetCnt3 = 0;
            // Counts how many of the first EquipmentCount userData4 levels fall in each band,
            // 21-30, 51-60 and 91-100; exactly four in one band brings up that band's
            // illustration.
            for(int i = 0; i < GameDatabase.GetInstance().gInfoValue.EquipmentCount; ++i)
            {
                int partLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i));

                if (partLv > 20 && partLv <= 30)
                {
                    equipSetCnt1++;
                }
                if (partLv > 50 && partLv <= 60)
                {
                    equipSetCnt2++;
                }
                if (partLv > 90 && partLv <= 100)
                {
					equipSetCnt3++;
                }
            }
            
            // The else-if chain tests the bands in order, so only the first band with exactly four
            // gets its illustration. Each one shows only while its userData6 flag (19, 20 or 21)
            // reads "0".
            if(equipSetCnt1 == 4)
            {
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 19) == "0")
                {
                    GameManager.gm.IllustType("equipment_fur", true);
                }
            }
            else if (equipSetCnt2 == 4)
            {
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 20) == "0")
                {
                    GameManager.gm.IllustType("equipment_bone", true);
                }
            }
            else if (equipSetCnt3 == 4)
            {
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 21) == "0")
                {
                    GameManager.gm.IllustType("equipment_angel", true);
                }
            }

            // 장비 레벨업 업적
            GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(11);

            // The first wait is 0.1 s, later waits are 0.2 s, and from the sixth repeat they are
            // 0.1 s again.
            yield return new WaitForSeconds(nextSecond);

            // cort must be cleared before the restart, or the restarted coroutine would hit its
            // own guard and end at once.
            cort = false;

            // Each of the three exit checks (released, tag None, popup open) resets inputCnt and
            // nextSecond and restores EquipSender.
            if (oPress == false)
            {
                inputCnt = 0;
                nextSecond = 0.2f;
                oPress = false;
                EquipSenderStartBoolead();
                yield break;
            }
            if (equipB == EquipButtonTag.None)
            {
                inputCnt = 0;
                nextSecond = 0.2f;
                oPress = false;
                EquipSenderStartBoolead();
                yield break;
            }
            if (GameManager.gm.nowPopup == true)
            {
                inputCnt = 0;
                nextSecond = 0.2f;
                oPress = false;
                EquipSenderStartBoolead();
                yield break;
            }

            inputCnt++;

            // Example: after the fifth repeat inputCnt is 5 and the wait stays 0.2 s; after the
            // sixth it is 6 and the wait drops to 0.1 s.
            if (inputCnt > 5)
            {
                nextSecond = 0.1f;
            }
            else
            {
                nextSecond = 0.2f;
            }

            // Repeats by starting a fresh coroutine instead of looping; this one then finishes.
            StartCoroutine(EquipLevelUp());
        }
        else
        {
            yield break;
        }
    }

    // 펫 스킬 레벨업
    IEnumerator PetSizeUp()
    {
        if (cort == false)
        {
            cort = true;

            // Same hold loop as EquipLevelUp, but it clears PdPSender and leaves any cost check to
            // PetSizeUpgrade. Its waits are 0.1 s, dropping to 0.015 s after five repeats.
            GameManager.gm.PdPSenderTime = 2f;
            GameManager.gm.PdPSender = false;

            // Each step passes "one" to PetSizeUpgrade; EquipmentRef then refreshes the equipment
            // tab and plays the effect.
            GameManager.gm.PetSizeUpgrade("one");
            EquipmentRef();

            yield return new WaitForSeconds(nextSecond);

            cort = false;

            // Exits reset the wait to 0.1 s and restore PdPSender through PdPStartBoolean.
            if (oPress == false)
            {
                inputCnt = 0;
                nextSecond = 0.1f;
                oPress = false;
                PdPStartBoolean();
                yield break;
            }
            if (equipB == EquipButtonTag.None)
            {
                inputCnt = 0;
                nextSecond = 0.1f;
                oPress = false;
                PdPStartBoolean();
                yield break;
            }
            if (GameManager.gm.nowPopup == true)
            {
                inputCnt = 0;
                nextSecond = 0.1f;
                oPress = false;
                PdPStartBoolean();
                yield break;
            }

            inputCnt++;

            // 펫 스킬을 0.1초마다 끊어 연출(씬이 계속 갱신되어 업데이트 내에 구현 하지 못함)
            if (inputCnt > 5)
            {
                nextSecond = 0.015f;
            }
            else
            {
                nextSecond = 0.1f;
            }

            StartCoroutine(PetSizeUp());
        }
        else
        {
            yield break;
        }
    }

    // 공격력 추가 레벨업 : 씬이 계속 갱신되어 업데이트 내에 구현 하지 못함
    IEnumerator PlusDamageUp()
    {
        if (cort == false)
        {
            cort = true;

            // Same pattern with DamagePlusUpgrade. It shares the PdPSender flag with PetSizeUp and
            // waits 0.2 s, or 0.015 s after five repeats.
            GameManager.gm.PdPSenderTime = 2f;
            GameManager.gm.PdPSender = false;

            GameManager.gm.DamagePlusUpgrade();
            EquipmentRef();

            yield return new WaitForSeconds(nextSecond);

            cort = false;

            if (oPress == false)
            {
                inputCnt = 0;
                nextSecond = 0.2f;
                oPress = false;
                PdPStartBoolean();
                yield break;
            }
            if (equipB == EquipButtonTag.None)
            {
                inputCnt = 0;
                nextSecond = 0.2f;
                oPress = false;
                PdPStartBoolean();
                yield break;
            }
            if (GameManager.gm.nowPopup == true)
            {
                inputCnt = 0;
                nextSecond = 0.2f;
                oPress = false;
                PdPStartBoolean();
                yield break;
            }

            inputCnt++;
            if (inputCnt > 5)
            {
                nextSecond = 0.015f;
            }
            else
            {
                nextSecond = 0.2f;
            }

            StartCoroutine(PlusDamageUp());
        }
        else
        {
            yield break;
        }
    }

    // 가족 역량 강화 : 골드
    IEnumerator InventoryFamilyMoneyLvUp()
    {
        if (cort == false)
        {
            cort = true;

            // The current money level of family etcNumber2 sets the price of the next level, which
            // is then compared with all money.
            int f_level = FamilyClass.GetMoneyLevel(etcNumber2);
            ScottGarland.BigInteger myMoney = GameManager.GetAllMoney();
            ScottGarland.BigInteger upPri = FamilyClass.mUpPrice(f_level);

            if (myMoney >= upPri)
            {
                // FamilyClass does the level-up; f_level is raised locally to match so the
                // milestone checks see the new level.
                FamilyClass.UpMoneyLevel(etcNumber, etcNumber2, "one");

                f_level++;

                bool stop = false;
                // Levels 100 and 200 show an illustration named by a prefix plus etcNumber2 and
                // end the hold; only level 100 also reruns AbilitySetting. Example: family 3
                // reaching 100 gives the key 100Level_family_3.
                if (f_level == 100)
                {
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    GameManager.gm.IllustType(GameManager.sb.Append("100Level_family_").Append(etcNumber2).ToString(), true);
                    stop = true;
                    aFamilyDatabase.AbilitySetting();
                }
                else if (f_level == 200)
                {
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    GameManager.gm.IllustType(GameManager.sb.Append("maxLevel_family_").Append(etcNumber2).ToString(), true);
                    stop = true;
                }

                EquipFamilyRef();

                // 가족 레벨업 업적
                GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(13);

                // A milestone stop ends the loop before the wait and does not restart it, even
                // while the button is still held.
                if (stop)
                {
                    cort = false;
                    inputCnt = 0;
                    nextSecond = 0.1f;
                    oPress = false;
                    yield break;
                }
            }
            else
            {
                // When money is short, only the family tab is refreshed; the loop still waits and
                // repeats while held, so it keeps retrying.
                GameManager.equipInit_family.NowRefresh();
            }

            // This loop touches no sender flag, so its exits reset only inputCnt, nextSecond and
            // oPress.
            yield return new WaitForSeconds(nextSecond);
            cort = false;

            if (oPress == false)
            {
                inputCnt = 0;
                nextSecond = 0.1f;
                oPress = false;
                yield break;
            }
            if (equipB == EquipButtonTag.None)
            {
                inputCnt = 0;
                nextSecond = 0.1f;
                oPress = false;
                yield break;
            }
            if (GameManager.gm.nowPopup == true)
            {
                inputCnt = 0;
                nextSecond = 0.1f;
                oPress = false;
                yield break;
            }

            inputCnt++;

            // The wait is 0.1 s, dropping to 0.01 s after five repeats.
            if (inputCnt > 5)
            {
                nextSecond = 0.01f;
            }
            else
            {
                nextSecond = 0.1f;
            }

            StartCoroutine(InventoryFamilyMoneyLvUp());
        }
        else
        {
            yield break;
        }
    }

    IEnumerator EverlaLevelUp()
    {        
        if (cort == false)
        {
            cort = true;

            // Clears StatSender; EquipTapStatSenderStartBoolead refreshes the everlasting tab and
            // sets the flag back on exit.
            GameManager.gm.StatSenderTime = 2f;
            GameManager.gm.StatSender = false;

            // Also checked before spending, so a coroutine that starts after the release changes
            // nothing.
            if (oPress == false)
            {
                oPress = false;
                EquipTapStatSenderStartBoolead();
                yield break;
            }

            // lv, read from userData16 slot etcNumber, is the row of the price table, so row lv
            // prices the step from lv to lv + 1.
            int lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", etcNumber));

            // Slot 5 pays the first amount of PSD_Counsume from everlasting_up_point5, slot 8 pays
            // DecoCounsume from s_exp_stat8_p, and every other slot pays DecoCounsume from
            // everlasting_up_point.
            switch (etcNumber)
            {
                case 5:
                    {
                        int eUp5_pric = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("everlasting_up_point5")[lv]);
                        GameDatabase.GetInstance().gInfoValue.PSD_Counsume(eUp5_pric, 0, 0, 0, false);
                    }
                    break;
                case 8:
                    {
                        long eUp8_pric = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("s_exp_stat8_p")[lv]);
                        GameDatabase.GetInstance().gInfoValue.DecoCounsume(eUp8_pric);
                    }
                    break;
                default:
                    {
                        long eUp_pric = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("everlasting_up_point")[lv]);
                        GameDatabase.GetInstance().gInfoValue.DecoCounsume(eUp_pric);
                    }
                    break;
            }
        
            // The level is stored after the charge, then EverlastingData and both refresh calls
            // run on the new value.
            GameDatabase.GetInstance().DictionarySetData("userData16", etcNumber, (lv + 1).ToString());

            GameDatabase.GetInstance().gInfoValue.EverlastingData();

            GameManager.equipInit_everl.EquipTapEverlastingRefresh();
            GameManager.equipInit_everl.EverlastringCount();

            // A fixed 0.1 s step; this loop does not use inputCnt or nextSecond.
            yield return new WaitForSeconds(0.1f);

            cort = false;

            if (oPress == false)
            {
                oPress = false;
                EquipTapStatSenderStartBoolead();
                yield break;
            }
            if (equipB == EquipButtonTag.None)
            {
                oPress = false;
                EquipTapStatSenderStartBoolead();
                yield break;
            }
            if (GameManager.gm.nowPopup == true)
            {
                oPress = false;
                EquipTapStatSenderStartBoolead();
                yield break;
            }

            StartCoroutine(EverlaLevelUp());
        }
        else
        {
            yield break;
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Handles single taps for the tags that upgrade once per click; any other tag does nothing
    /// here.
    /// </summary>
    void OnClick()
    {
        switch (equipB)
        {
            // 장신구 > 영원이 탭 > 던전 검 강화
			case EquipButtonTag.InventoryEverlastingDgSword:
				GameManager.gm.DungeonSwordUpgrade();			
				break;

			// 능력치 > 진화 업그레이드 레벨
			case EquipButtonTag.SkillEvolutionUp:

				// -1 means no evolution popup; otherwise etcNumber indexes SkillEvo_POPUP.
				if (etcNumber != -1)
                {
                    GameManager.gm.POPUP_OPEN(GameManager.equipInit_skill.SkillEvo_POPUP[etcNumber]);
                }
				break;

			// 능력치 (패밀리, 장신구) > 레벨업
			case EquipButtonTag.InvenroryItemLvUp:
                {
                    // The level comes from userData4 slot EquipNum, while etcNumber chooses the
                    // cap and the price rule: 1, 3 or 4 use EquipmentAttackMaxLv, and other values
                    // use EquipmentSkillMaxLv.
                    int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", EquipNum));
                    int limit = GameDatabase.GetInstance().gInfoValue.EquipmentSkillMaxLv;

                    // 장신구무게수치, 장신구공격력수치, 성역의표식, 비급서 능력치
                    if (etcNumber == 1 || etcNumber == 3 || etcNumber == 4)
                    {
                        limit = GameDatabase.GetInstance().gInfoValue.EquipmentAttackMaxLv;
                    }

                    if (num < limit)
                    {
                        int stoneCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
                        // The price row is the current level. Example: level 12 with etcNumber 2
                        // costs twice row 12 of equipSkill_price.
                        int stoneUpPri = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_price")[num]);

                        // 비급서 능력치, 장신구공격력수치 2배
                        if (etcNumber == 3 || etcNumber == 2)
                        {
                            stoneUpPri *= 2;
                        }

                        // Too few stones leaves everything unchanged and shows nothing.
                        if (stoneCount >= stoneUpPri)
                        {
                            // The charge comes before the level write. etcNumber 1 and 3 refresh
                            // the skill tab without the effect; other values go through
                            // EquipSkillRef, which also plays lvup_eff.
                            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, stoneUpPri, 0, 0, false);
                            GameDatabase.GetInstance().DictionarySetData("userData4", EquipNum, (num + 1).ToString());                     

                            if (etcNumber == 1 || etcNumber == 3)
                            {
                                // 장신구
                                GameManager.equipInit_skill.EquipTapSkillRefresh();
                            }
                            else
                            {
                                EquipSkillRef();
                            }

                            // 능력치 업그레이드 업적
                            GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(12);

                            GameManager.gm.ViewInfoRefresh();
                        }
                    }
                }
				break;

			// 피어 > 피어 업그레이드
			case EquipButtonTag.SkillKangTaEvoLevelUp:
                {   
                    // A negative etcNumber leaves the case without any change.
                    if (etcNumber < 0)
                    {
                        break;
                    }
                    // pelLevel is the base that the tier arithmetic adds to: userData4 slot 4 for
                    // kinds 8 and 9, slot 6 for 10 and 11, and 0 for any other kind.
                    int pelLevel = 0;
                    int kind = etcNumber;
                    switch (kind)
                    {
                        // 강타
                        // 강타의교본, 강타의고오급교본
                        case 8:
                        case 9:
                            pelLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 4));
                            break;

                        // 그리이
                        // 그리이의교본, 그리이의고급교본
                        case 10:
                        case 11:
                            pelLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 6));
                            break;
                    }

                    int lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", etcNumber));
                    // totalLv picks both the material tier and the price row. Example: base 150
                    // plus lv 60 gives 210, which is in the 200-299 tier and prices from row 210.
                    int totalLv = pelLevel + lv;
                    int pri = 0;

                    // 강타 or 그리이
                    if (lv >= GameDatabase.GetInstance().gInfoValue.Equipment_KG_EvoMaxLevel)
                    {
                        break;
                    }
                    // The first level costs diamonds instead of material; if diamonds are short,
                    // notice 140 is shown with a diamond shop button and the case stops.
                    if (lv == 0)
                    {
                        // 첫 소환 비용
                        int need_dia = int.Parse(GameDatabase.DecodeShakeString("wATM"));

                        if (need_dia > GameDatabase.GetInstance().gInfoValue.DiamondAll())
                        {
                            GameManager.gm.NotiTextPopUp(140, null, ButtonTag.DiamondBuyTapMove, false, false);
                            break;
                        }
                        GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, need_dia, 0, true);
                    }
                    else
                    {
                        int hasItem = 0;
                        // 강타의교본 : 0~199
                        if (totalLv < 200)
                        {
                            hasItem = GameDatabase.GetInstance().gInfoValue.StonAll();
                            // 업그레이드 소모 재료
                            pri = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_price")[totalLv]);
                        }
                        // 강타의 고급교본 : 200~299
                        else if (totalLv < 300)
                        {
                            hasItem = GameDatabase.GetInstance().gInfoValue.HighStonAll();
                            // 업그레이드 소모 재료
                            pri = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_price")[totalLv]);
                        }

                        // 비용 * 2
                        if(etcNumber == 10 || etcNumber == 11)
                        {
                            pri *= 2;
                        }

                        // 업그레이드 소모 재료 비교
                        if (hasItem < pri)
                        {
                            if (totalLv < 200)
                            {
                                // 강타 or 그리이의교본 상점 이동
                                GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove, false, false);
                            }
                            else if (totalLv < 300)
                            {
                                // 강타 or 그리이의고급교본 상점이동
                                GameManager.gm.NotiTextPopUp(487, null, ButtonTag.StonBuyTapMove, false, false);
                            }

                            break;
                        }

                        // The lower tier is charged in the second amount of PSD_Counsume and the
                        // upper tier in its fourth.
                        if (totalLv < 200)
                        {
                            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, pri, 0, 0, true);
                        }
                        else if (totalLv < 300)
                        {
                            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, 0, pri, true);
                        }
                    }

                    // Both the diamond path and the material path reach this write, so the level
                    // rises by one either way.
                    GameDatabase.GetInstance().DictionarySetData("userData4", etcNumber, (lv + 1).ToString());

                    // Refreshes both entries of the matching evolution list so the two displays
                    // agree on the new level.
                    switch (kind)
                    {
                        // 강타
                        // 강타의교본, 강타의고급교본
                        case 8:
                        case 9:
                            GameManager.equipInit_skill.evo_kangTa[0].KANGTA();
                            GameManager.equipInit_skill.evo_kangTa[1].KANGTA();
                            break;

                        // 그리이
                        // 그리이의교본, 그리이의고급교본
                        case 10:
                        case 11:
                            GameManager.equipInit_skill.evo_grigi[0].GRIGI();
                            GameManager.equipInit_skill.evo_grigi[1].GRIGI();
                            break;
                    }

                    // 능력치 업그레이드 업적
                    GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(12);
                }
				break;
		}
    }

    /// <summary>
    /// Takes no pressed argument, so each call flips oPress: one call starts the repeating
    /// coroutine and the next one stops it.
    /// </summary>
    void OnPress()
    {
        switch (equipB)
        {
            case EquipButtonTag.None:
                break;

            // 장신구 > 영원이탭 > 영원이
            case EquipButtonTag.InventoryEverlastingUp:
                // -1 disables this everlasting button.
                if (etcNumber == -1)
                {
                    return;
                }

                if (oPress == false)
                {
                    oPress = true;
                    StartCoroutine(EverlaLevelUp());
                }
                else
                {
                    EquipTapStatSenderStartBoolead();
                    oPress = false;
                }
                break;

            // 장비 업그레이드
            case EquipButtonTag.EquipLevelUp:
                if (oPress == false)
                {
                    oPress = true;
                    StartCoroutine(EquipLevelUp());
                }
                else
                {
                    // The release resets the repeat speed at once; the coroutine sees oPress false
                    // after its wait and ends.
                    inputCnt = 0;
                    nextSecond = 0.2f;
                    EquipSenderStartBoolead();
                    oPress = false;
                }
                break;

            // 펫 스킬 업그레이드
            case EquipButtonTag.PetSizeUp:
                if (oPress == false)
                {
                    oPress = true;
                    StartCoroutine(PetSizeUp());
                }
                else
                {
                    oPress = false;
                    PdPStartBoolean();
                }
                break;

            // 클릭 포스 업그레이드
            case EquipButtonTag.PlusDamageUp:
                if (oPress == false)
                {
                    oPress = true;
                    StartCoroutine(PlusDamageUp());
                }
                else
                {
                    oPress = false;
                    PdPStartBoolean();
                }
                break;

            // 가족 역량 강화 골드
            case EquipButtonTag.InventoryFamilyLvUp:
                if (oPress == false)
                {
                    oPress = true;
                    StartCoroutine(InventoryFamilyMoneyLvUp());
                }
                else
                {
                    // The family release resets only the counter, since this loop has no sender
                    // flag to restore.
                    inputCnt = 0;
                    oPress = false;
                }
                break;

            // 인벤토리 장비 탭
            case EquipButtonTag.InvenroryEquip:
                // Each tab tag first hides all panels if JryTap is showing. If its own panel is
                // hidden, it shows only that panel and opens the equip tab list at its
                // bottom-button index: equip 0, item 1, family 2, everlasting 3.
                JewelryTapOpenState();
                if (!GameManager.uipanel_equipTap_equip.gameObject.activeSelf)
                {
                    NGUITools.SetActive(GameManager.uipanel_equipTap_equip.gameObject, true);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_skill.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_family.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_everlasting.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_relic.gameObject, false);
					JewelryCloseEquipTapOpen(0);
                }
                break;

            // 인벤토리 능력치 탭
            case EquipButtonTag.InvenroryItem:
                JewelryTapOpenState();
                if (!GameManager.uipanel_equipTap_skill.gameObject.activeSelf)
                {
                    NGUITools.SetActive(GameManager.uipanel_equipTap_equip.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_skill.gameObject, true);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_family.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_everlasting.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_relic.gameObject, false);
					JewelryCloseEquipTapOpen(1);
                }
                break;

            // 인벤토리 패밀리 탭
            case EquipButtonTag.InvenroryFamily:
                JewelryTapOpenState();
                if (!GameManager.uipanel_equipTap_family.gameObject.activeSelf)
                {
                    NGUITools.SetActive(GameManager.uipanel_equipTap_equip.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_skill.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_family.gameObject, true);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_everlasting.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_relic.gameObject, false);
					JewelryCloseEquipTapOpen(2);
                }
                break;

            // 인벤토리 장신구 탭
            case EquipButtonTag.InventoryEverlasting:
                JewelryTapOpenState();
                if (!GameManager.uipanel_equipTap_everlasting.gameObject.activeSelf)
                {
                    NGUITools.SetActive(GameManager.uipanel_equipTap_equip.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_skill.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_family.gameObject, false);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_everlasting.gameObject, true);
                    NGUITools.SetActive(GameManager.uipanel_equipTap_relic.gameObject, false);
					JewelryCloseEquipTapOpen(3);
                }
                break;

			// 인벤토리 유물 탭
			case EquipButtonTag.InventoryRelic:
				// The relic tab follows the same steps with bottom-button index 4.
				JewelryTapOpenState();
				if (!GameManager.uipanel_equipTap_relic.gameObject.activeSelf)
				{
					NGUITools.SetActive(GameManager.uipanel_equipTap_equip.gameObject, false);
					NGUITools.SetActive(GameManager.uipanel_equipTap_skill.gameObject, false);
					NGUITools.SetActive(GameManager.uipanel_equipTap_family.gameObject, false);
					NGUITools.SetActive(GameManager.uipanel_equipTap_everlasting.gameObject, false);
					NGUITools.SetActive(GameManager.uipanel_equipTap_relic.gameObject, true);
					JewelryCloseEquipTapOpen(4);
				}
				break;
        }
    }

    /// <summary>
    /// Hiding all five panels while JryTap is active makes the caller's activeSelf check see its
    /// panel hidden, so that panel is shown again.
    /// </summary>
    void JewelryTapOpenState()
    {
        if (GameManager.JryTap != null && GameManager.JryTap.gameObject.activeSelf)
        {
            NGUITools.SetActive(GameManager.uipanel_equipTap_equip.gameObject, false);
            NGUITools.SetActive(GameManager.uipanel_equipTap_skill.gameObject, false);
            NGUITools.SetActive(GameManager.uipanel_equipTap_family.gameObject, false);
            NGUITools.SetActive(GameManager.uipanel_equipTap_everlasting.gameObject, false);
            NGUITools.SetActive(GameManager.uipanel_equipTap_relic.gameObject, false);
        }
    }

	/// <summary>
	/// Closes JryTap through the popup tab list if it is showing, then opens the equip tab object
	/// and selects bottom button eq_bIdx.
	/// </summary>
	void JewelryCloseEquipTapOpen(int eq_bIdx)
	{
        if (GameManager.JryTap != null && GameManager.JryTap.activeSelf)
        {
            GameManager.gm.POPUP_TapList_CLOSE(GameManager.JryTap);
        }

		GameManager.gm.POPUP_TapList_OPEN(GameManager.equipTapObject);
		GameManager.equipInit_equip.EquipTapBottomButton(eq_bIdx);
	}

    // 장비탭 강화 리프레쉬
    void EquipmentRef()
    {
        // Shared by the equipment, pet and damage loops; the effect plays only when lvup_eff is
        // assigned.
        GameManager.equipInit_equip.EquipTapEquipRefresh();

        if (lvup_eff != null)
        {
            lvup_eff.Play("lvup_eff_list");
        }
    }

    // 스킬탭 강화 리프레쉬
    void EquipSkillRef()
    {
        GameManager.equipInit_skill.EquipTapSkillRefresh();

        if (lvup_eff != null)
        {
            lvup_eff.Play("lvup_eff_list");
        }
    }

    // 패밀리탭 강화 리프레쉬
    void EquipFamilyRef()
    {
        // Family damage is recomputed first so the field characters and labels refreshed next show
        // the new value; RefreshInit is given etcNumber.
        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
        GameManager.aFmy_chrt_mng.FieldFamilySetting();
        GameManager.equipInit_family.AllDamageLabel();
        GameManager.equipInit_family.RefreshInit(etcNumber);

        if (lvup_eff != null)
        {
            lvup_eff.Play("lvup_eff_list");
        }
    }

    // 클릭 데미지 추가 강화 시작
    void PdPStartBoolean()
    {
        // Restores PdPSender after the pet or damage hold, with the same 2-second time the loops
        // set when clearing it.
        GameManager.gm.PdPSenderTime = 2f;
        GameManager.gm.PdPSender = true;
    }

    void EquipTapStatSenderStartBoolead()
    {
        // Refreshes the everlasting tab before StatSender is set back.
        GameManager.equipInit_everl.EquipTapEverlastingRefresh();
        GameManager.gm.StatSenderTime = 2f;
        GameManager.gm.StatSender = true;
    }

    void EquipSenderStartBoolead()
    {
        // Restores EquipSender with a 2-second time after an equipment hold or a failed step.
        GameManager.gm.EquipSenderTime = 2f;
        GameManager.gm.EquipSender = true;
    }

}
