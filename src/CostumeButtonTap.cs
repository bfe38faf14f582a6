/*
 * Runs the costume screen's three tabs (buy/select, making and ability) for the costume currently
 * selected in GameManager.gm.mCostumeTapInfo. Each handler reads the selected type, number and
 * rating from there, switches which tab object is active, and retags the left and right arrow
 * buttons so a press moves to the neighbouring tab. On the making side, MakingMaterial compares
 * materials, gold and orichalcon (or battle coins) with stock and enables the make button.
 * CostumeMakingStart then deducts them, and MakingReslutSave raises the costume's c_num attempt
 * count and sends a level-up request, while CostumeData.CostumeMakingState blocks new attempts
 * until ChoCostumeAbilityAdd clears it. On the ability side, up to three stored options are
 * formatted as percentages, and a re-roll popup tracks player locks in ck_ability and
 * lockCountState; GameManager.sb is a shared scratch builder that every use clears first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Boomlagoon.JSON;

using ScottGarland;

/// <summary>
/// Selection indices follow one convention throughout: nowSelectTap is zero-based and is raised by
/// one to match a row's c_type, while nowSelectNumber matches c_idx directly and is lowered by one
/// for CostumeData calls that take a zero-based position.
/// </summary>
public class CostumeButtonTap : MonoBehaviour
{
    // 블러 탭
    [SerializeField]
    private GameObject tap_buySelect;

    // 만드는 탭
    [SerializeField]
    private GameObject tap_making;

    // 어빌리티 탭
    [SerializeField]
    private GameObject tap_ability;

    // 코스튬 강화 효과 텍스트
    [SerializeField]
    private UILabel reinforce_hp;
    /// <summary>
    /// Filled by MakingMaterial from the second value returned by
    /// CostumeData.ChoCostumeViewHpTolerance, formatted to two decimals and inserted into a
    /// type-specific template.
    /// </summary>
    [SerializeField]
    private UILabel reinforce_tolerance;

    // 바텀 버튼
    [SerializeField]
    private CostumeButton cbt_cb;

    // 왼쪽 오른쪽 버튼
    [SerializeField]
    private CostumeButton cButton_L_Arrow;

    /// <summary>
    /// Like the left arrow, its costumTag is rewritten on every tab change, so the tag always names
    /// the tab that a press should open next.
    /// </summary>
    [SerializeField]
    private CostumeButton cButton_R_Arrow;

    // 만드는 탭
    [SerializeField]
    private UISprite[] materialList = new UISprite[6];

    /// <summary>
    /// Each slot shows "x" followed by the required amount, for example "x5"; MakingMaterial puts
    /// gold in slot 4 and orichalcon or battle coins in slot 5.
    /// </summary>
    [SerializeField]
    private UILabel[] materialCount = new UILabel[6];

    /// <summary>
    /// Shows a shortfall as stock minus requirement, so the number is negative (3 in stock against
    /// 5 needed shows -2); the label is hidden with alpha 0 rather than deactivated.
    /// </summary>
    [SerializeField]
    private UILabel[] materialLackCount = new UILabel[6];

    /// <summary>
    /// Reads "MAX" once the costume reaches level 10, shows an etc_string message when anything is
    /// short, and is empty when making is possible.
    /// </summary>
    [SerializeField]
    private UILabel materialStateText;

    /// <summary>
    /// Holds the ratio of the success count to the attainment count, and is set to 1 at max level.
    /// </summary>
    [SerializeField]
    private UIProgressBar uProgressBar = new UIProgressBar();

    // 어빌리티 탭.
    [SerializeField]
    private UISprite choAbilitySelect_bg;

    /// <summary>
    /// Tagged ChoCostumeSelectUse only when the selected costume's first ability slot holds a type
    /// above zero; otherwise it is tagged None.
    /// </summary>
    [SerializeField]
    private CostumeButton choAbility_btn;

    /// <summary>
    /// When the costume has abilities, ChoAbilityCostume writes entries 0 to choAbilityCount-1;
    /// when it has none, it writes "x" into every entry of this array.
    /// </summary>
    [SerializeField]
    private UILabel[] choAbilityText = new UILabel[5];

    /// <summary>
    /// Background sprite for each ability slot: the first three slots get their own filled sprites,
    /// and empty slots get "cost_ability_gray".
    /// </summary>
    [SerializeField]
    private UISprite[] choAbilitySkeke_Btn_bg;


    /// <summary>
    /// A filled slot is tagged ChoAbilityNewReNoti and an empty slot is tagged
    /// ChoAbilityNewReNotiLvZero, so a press can tell the two cases apart.
    /// </summary>
    [SerializeField]
    private CostumeButton[] choAbilityShake_Btn;

    /// <summary>
    /// Growth popup; ChoLevelUp writes cType and cIdx into it before calling SetData.
    /// </summary>
    [SerializeField]
    private ChoCostumeLevelUpInfo cs_choLvUp;

    /// <summary>
    /// Switched on when a level-up ability is revealed and when a re-roll starts; no method here
    /// switches it off.
    /// </summary>
    [SerializeField]
    private GameObject choRndAbilityEffect;

    /// <summary>
    /// Popup opened by ChoCostumeLvUpRandomAbilityAdd after its text and icon are filled.
    /// </summary>
    [SerializeField]
    private GameObject choLvUpAbilityPopUp;

    [SerializeField]
    private UILabel choLvUpAbilityText;

    [SerializeField]
    private UISprite choLvUpRndAbilityRelicIcon;

    // 잠금 어빌리티.
    [SerializeField]
    private GameObject choNewAbilityAcquisitionPopUp;

    /// <summary>
    /// Sits at x 55 beside the start button while the player chooses locks, and moves to x 0 on its
    /// own once a re-roll result is shown.
    /// </summary>
    [SerializeField]
    private GameObject choNewAbilityClose;

    /// <summary>
    /// Hidden once a re-roll is requested, so the same popup cannot start a second paid roll.
    /// </summary>
    [SerializeField]
    private GameObject choNewAbilityStart;

    /// <summary>
    /// Indexed by the zero-based position of the last filled ability row, so the bottom block sits
    /// 50 units lower for each extra row: -80 with one row, -180 with three.
    /// </summary>
    [SerializeField]
    private Vector3[] choLockCountBottomPos = new Vector3[3]{new Vector3(0, -80, 0), new Vector3(0, -130, 0), new Vector3(0, -180,0)};

    /// <summary>
    /// Repositioned from choLockCountBottomPos each time the re-roll popup opens.
    /// </summary>
    [SerializeField]
    private Transform choNewAbilityBottomObj;

    /// <summary>
    /// Uses the costume's atlas and the sprite named from its front name plus its zero-based
    /// number.
    /// </summary>
    [SerializeField]
    private UISprite choNewAbilityAcquisitionIcon;

    /// <summary>
    /// Shows lock instructions while choosing and a result message after a re-roll.
    /// </summary>
    [SerializeField]
    private UILabel choLockAbilityText;

    /// <summary>
    /// Public because ChoCostumeNewAbilityAcquisitionStart reads it through
    /// GameManager.gm.mCostumeTapInfo.cbt; the reinforce branch of NewAbilityPopUpTextInfo loops
    /// over ck_ability.Length, so this array needs at least that many entries.
    /// </summary>
    public CostumeButton[] choAbilityCheck;

    /// <summary>
    /// One label per c_op row in the re-roll popup; a row stored as "0,0" is set to empty text.
    /// </summary>
    [SerializeField]
    private UILabel[] choAbilityListText;

    public TweenAlpha[] choRefreshWhiteEff;

    /// <summary>
    /// Its etcNumber is set to the lock count the popup was opened with.
    /// </summary>
    [SerializeField]
    private CostumeButton newAbilityStart;

    /// <summary>
    /// Text comes from tap_text entries 38 to 40, chosen by the lock count 0 to 2.
    /// </summary>
    [SerializeField]
    private UILabel newAbilityStartText;

    /// <summary>
    /// Number of slots the player has currently ticked; it is reset to 0 when the popup opens and
    /// after a result.
    /// </summary>
    [SerializeField]
    private int lockCountState;

    /// <summary>
    /// Largest number of ticks allowed, taken from the popup's lock count; it is set to 0 after a
    /// result, so no further ticks are accepted.
    /// </summary>
    [SerializeField]
    private int lockCountStateMax;



    /// <summary>
    /// "No" means unticked and "cho_costume_newAbiCheck" means ticked; the start method counts
    /// ticks by comparing these sprite names.
    /// </summary>
    [SerializeField]
    private UISprite[] checkAbilitySpr;


    /// <summary>
    /// Set true both for empty slots and for slots the player ticks, and handed as-is to
    /// CostumeData.ChoCostumeAbilityRandom.
    /// </summary>
    [SerializeField]
    private bool[] ck_ability = new bool[5];

    /// <summary>
    /// "main-copy2_04" when making is possible, "main-copy2_05" when something is short.
    /// </summary>
    [SerializeField]
    UISprite ReinforceBg;

    /// <summary>
    /// Shows "success/attainment", for example "3/10"; it is emptied at max level.
    /// </summary>
    [SerializeField]
    private UILabel textCount;

    /// <summary>
    /// The buy/select tab starts visible before any costume is chosen.
    /// </summary>
    void Awake()
    {
        NGUITools.SetActive(tap_buySelect, true);
    }
    

    // 코스튬) 탭 좌우 버튼.
    public void CostumeButtonLeftRight(int cType, int cNum, bool buyState, int rating)
    {
        // An unbought costume, or one of rating 1, always falls back to the buy tab; passing None
        // then hides both arrows.
        if( (!buyState) || rating == 1 )
        {   
            NGUITools.SetActive(tap_buySelect, true);
            NGUITools.SetActive(tap_making, false);
            NGUITools.SetActive(tap_ability, false);

            CostumeButtonTapChange( CostumeTag.None );

            return;
        }

        // For other costumes, whichever tab is already open is entered again, so its arrows and
        // contents refresh for the new selection.
        if( tap_buySelect.activeSelf )
        {
            CostumeButtonTapChange( CostumeTag.TapArrowBuySelect );
        }
        else if( tap_making.activeSelf )
        {
            CostumeButtonTapChange( CostumeTag.TapArrowMaking );
        }
        else if( tap_ability.activeSelf ) 
        {
            CostumeButtonTapChange( CostumeTag.TapArrowAbility );
        }
    }
    
    // 코스튬) 중앙 탭 선택 및 화살표 버튼.
    public void CostumeButtonTapChange( CostumeTag cTag )
    {
        int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
        int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
        CoCount--; // -1 해줘서 값을 맞춘다.

        // A null recipe for a costume that is not a battle costume means it cannot be made, so
        // only the buy tab and no arrows are shown.
        Dictionary<int, Dictionary<int, long>> dic = CostumeData.CostumeBuyHeadMakingItem(CoType, CoCount);
        bool battleCostState = CostumeData.BattleCostume(CoType, CoCount+1);
        if( dic == null && !battleCostState )
        {
            NGUITools.SetActive(tap_buySelect, true);
            NGUITools.SetActive(tap_making, false);
            NGUITools.SetActive(tap_ability, false);

            NGUITools.SetActive(cButton_L_Arrow.gameObject, false);
            NGUITools.SetActive(cButton_R_Arrow.gameObject, false);

            // The current costInfo text is passed in as the argument of etc_string template 514,
            // so the result wraps whatever text was there before.
            string[] valueInput = { GameManager.gm.mCostumeTapInfo.costInfo.text.ToString() };
            string descText = GameDatabase.GetInstance().StringChangeInput(GameDatabase.EtcStringLoad("etc_string", 514), valueInput).Replace(@"\n", "\n");
            GameManager.gm.mCostumeTapInfo.costInfo.text = descText;
            return;
        }

        // Arrows form a fixed order of making, buy, ability: from buy, left opens making and right
        // opens ability; making has only a right arrow back to buy, and ability only a left one.
        switch( cTag )
        {
            // None hides both arrows without changing which tab is active.
            case CostumeTag.None:
                NGUITools.SetActive(cButton_L_Arrow.gameObject, false);
                NGUITools.SetActive(cButton_R_Arrow.gameObject, false);
            break;

            case CostumeTag.TapArrowBuySelect:
                NGUITools.SetActive(tap_buySelect, true);
                NGUITools.SetActive(tap_making, false);
                NGUITools.SetActive(tap_ability, false);

                NGUITools.SetActive(cButton_L_Arrow.gameObject, true);
                NGUITools.SetActive(cButton_R_Arrow.gameObject, true);

                cButton_L_Arrow.costumTag = CostumeTag.TapArrowMaking;
                cButton_R_Arrow.costumTag = CostumeTag.TapArrowAbility;
            break;

            case CostumeTag.TapArrowMaking:
                NGUITools.SetActive(tap_buySelect, false);
                NGUITools.SetActive(tap_making, true);
                NGUITools.SetActive(tap_ability, false);

                NGUITools.SetActive(cButton_L_Arrow.gameObject, false);
                NGUITools.SetActive(cButton_R_Arrow.gameObject, true);
                cButton_L_Arrow.costumTag = CostumeTag.None;
                cButton_R_Arrow.costumTag = CostumeTag.TapArrowBuySelect;
                // Material slots and the progress bar are rebuilt each time the making tab is
                // entered.
                MakingMaterial();
            break;

            case CostumeTag.TapArrowAbility:
                NGUITools.SetActive(tap_buySelect, false);
                NGUITools.SetActive(tap_making, false);
                NGUITools.SetActive(tap_ability, true);

                NGUITools.SetActive(cButton_L_Arrow.gameObject, true);
                NGUITools.SetActive(cButton_R_Arrow.gameObject, false);
                cButton_L_Arrow.costumTag = CostumeTag.TapArrowBuySelect;
                cButton_R_Arrow.costumTag = CostumeTag.None;
                // Ability texts are rebuilt from the costume data each time the ability tab is
                // entered.
                ChoAbilityCostume();
            break;
        }
    }

    // 코스튬) 어빌리티 탭에 내용 입력하기.
    private void ChoAbilityCostume()
    {
        int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
        int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
        int CoRating = GameManager.gm.mCostumeTapInfo.nowSelectRating;

        // c_type is one-based, so the zero-based tab index is raised by one before rows are
        // matched.
        CoType = CoType + 1;
        bool ck_useAbility = false;

        // Scans every row for the one whose type and index match; the break at the end of the
        // match stops at the first such row.
        for( int i = 0; i < CostumeData.JAry_Costume.Length; ++i )
        {
            int jTypeInt = int.Parse(CostumeData.JAry_Costume[i].Obj["c_type"].Str);
            if( jTypeInt == CoType )
            {
                int jIdxInt = int.Parse(CostumeData.JAry_Costume[i].Obj["c_idx"].Str);
                // The type stored in the first field of c_op1 decides whether the costume has any
                // abilities at all.
                int opCheck = int.Parse( CostumeData.JAry_Costume[i].Obj["c_op1"].Str.Split(',')[0] );


                if( jIdxInt == CoCount )
                {
                    if( opCheck > 0 )
                    {
                        ck_useAbility = true;
                        // Builds the keys "c_op1", "c_op2" and so on up to choAbilityCount; each
                        // value has the form "type,level".
                        for( int j = 1; j <= CostumeData.choAbilityCount; ++j )
                        {
                            GameManager.sb.Remove(0, GameManager.sb.Length);
                            string keyLv = GameManager.sb.Append("c_op").Append(j).ToString();

                            // For "4,7", the type is 4 and the level is 7; the type is lowered to
                            // table row 3 below.
                            int typeAbility = int.Parse( CostumeData.JAry_Costume[i].Obj[keyLv].Str.Split(',')[0] );
                            int abilityLv = int.Parse( CostumeData.JAry_Costume[i].Obj[keyLv].Str.Split(',')[1] );

                            // Types are stored one-based, and 0 marks an empty slot, which becomes
                            // negative here and takes the "x" branch.
                            typeAbility--;

                            if( typeAbility >= 0 )
                            {
                                // Each costume type has its own ability table, chosen from
                                // choAbilityTxt by c_type minus one.
                                string txtName = CostumeData.choAbilityTxt[ jTypeInt-1 ];

                                // A table row is comma-separated: field 0 is the display name,
                                // field 1 is passed through DecodeString and parsed as a float,
                                // and field 2 is an int type.
                                string costAbilityName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(txtName)[typeAbility].Split(',')[0];
                                int costAbilityType = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(txtName)[typeAbility].Split(',')[2]);
                                float costAbilityBasicValue = CostumeData.GetChoCostumeAbility( costAbilityType );
                                float viewAbilityValue = float.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(txtName)[typeAbility].Split(',')[1]));
                                // The base value is scaled by level times 0.1: a base of 5 at
                                // level 7 gives 3.5.
                                float viewAbilityMulityValue = viewAbilityValue * (abilityLv * 0.1f);
                                // Rating scaling comes from CostumeData.ChoCostumeLevelAbility as
                                // a percentage; if it returns 120, the 3.5 above becomes 4.2.
                                float viewAbilityLevelValue = CostumeData.ChoCostumeLevelAbility( CoRating ) * 0.01f;
                                float viewAbilityAplly = viewAbilityMulityValue * viewAbilityLevelValue ;
                                int valueIdx = int.Parse(CostumeData.JAry_Costume[i].Obj["c_use_ability"].Str);

                                // When c_use_ability is 1, the level-scaled value comes first and
                                // the rating-applied value goes in parentheses, as in
                                // "Name3.50%(4.20%)"; for any other value the two are swapped.
                                if( valueIdx == 1 )
                                {
                                    GameManager.sb.Remove(0, GameManager.sb.Length);
                                    choAbilityText[j-1].text = GameManager.sb.Append( costAbilityName ).Append( viewAbilityMulityValue.ToString("N2")).Append("%(").Append(viewAbilityAplly.ToString("N2")).Append("%)").ToString();
                                }
                                else
                                {
                                    GameManager.sb.Remove(0, GameManager.sb.Length);
	  		                        choAbilityText[j-1].text = GameManager.sb.Append( costAbilityName ).Append( viewAbilityAplly.ToString("N2")).Append("%(").Append(viewAbilityMulityValue.ToString("N2")).Append("%)").ToString();
                                }

                                choAbilityShake_Btn[j-1].costumTag = CostumeTag.ChoAbilityNewReNoti;

                                // Only slot indices 0 to 2 get a filled sprite; a higher slot
                                // keeps whatever sprite it had.
                                switch((j-1))
                                {
                                    case 0:
                                        choAbilitySkeke_Btn_bg[j-1].spriteName = "cost_ability1";
                                        break;

                                    case 1:
                                        choAbilitySkeke_Btn_bg[j-1].spriteName = "cost_ability2";
                                        break;

                                    case 2:
                                        choAbilitySkeke_Btn_bg[j-1].spriteName = "main3_07";
                                        break;
                                }
                                
                            }
                            else
                            {
                                choAbilityText[j-1].text = "x";
                                choAbilityShake_Btn[j-1].costumTag = CostumeTag.ChoAbilityNewReNotiLvZero;
                                choAbilitySkeke_Btn_bg[j-1].spriteName = "cost_ability_gray";
                            }                            
                        }
                    }
                    else
                    {
                        // The loop covers the full length of choAbilityText, so the shake button
                        // and background arrays need at least as many entries.
                        for( int z = 0; z < choAbilityText.Length; ++z )
                        {
                            choAbilityText[z].text = "x";
                            choAbilityShake_Btn[z].costumTag = CostumeTag.ChoAbilityNewReNotiLvZero;
                            choAbilitySkeke_Btn_bg[z].spriteName = "cost_ability_gray";
                        }
                    }
                    break;
                }
            }
        }     
        
        // The flag stays false both when no row matches and when the first slot is empty, so the
        // select button is greyed and untagged in either case.
        if( !ck_useAbility )
        {
            choAbilitySelect_bg.spriteName = "review_reward_bg_gray";
            choAbility_btn.costumTag = CostumeTag.None;
        }
        else
        {
            choAbilitySelect_bg.spriteName = "review_reward_bg";
            choAbility_btn.costumTag = CostumeTag.ChoCostumeSelectUse;
        }       
    }

    // 코스튬) 어빌리티 탭 레벨 10 이하일 때..
    public void ChoAbilityNoLevelNoti(int lockBtnNum)
    {
        int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
        int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
        int CoRating = GameManager.gm.mCostumeTapInfo.nowSelectRating;
        int count = 0;
        string levelText = string.Empty;

        // ChoCostumeLevel takes a zero-based costume position, so nowSelectNumber is lowered by
        // one here.
        int chaLevel = CostumeData.ChoCostumeLevel( CoType, CoCount-1 ); // 현재 코스튬 레벨.
        List<int> samepleFail = new List<int> ();

        GameManager.sb.Remove(0, GameManager.sb.Length);

        bool up10state = false;
        bool upFailState_N = false;
        bool upFailState_Alert = false;


        // 레귤러, '특별', '특수'
        if( CoRating > 0 && CoRating <= 3 )
        {
            // Ratings 1 to 3 unlock an ability only at level 10; levelText lists the levels still
            // ahead, and once all are passed, count holds the number of unlocked slots.
            if( chaLevel < 10 )
            {
                levelText = "10";
                up10state = true;
            }
            else
            {
                count = 1;
                upFailState_N = true;
            }
        }
        else if( CoRating <= 5 )
        {
            // Ratings 4 and 5 unlock at 5 and 10: at level 7 only "10" remains, and at level 10
            // count becomes 2.
            if( chaLevel < 5 )
            {
                levelText = "5,10";
                up10state = true;
            }
            else if( chaLevel >= 5 && chaLevel < 10 )
            {
                levelText = "10";
                up10state = true;
            }
            else
            {
                count = 2;
                upFailState_N = true;
            }
        }
        else if( CoRating <= 6)
        {
            // Rating 6 unlocks at 3, 6 and 10; a rating above 6 matches no branch, so neither flag
            // is set and no popup appears.
            if( chaLevel < 3 )
            {
                levelText = "3,6,10";
                up10state = true;
            }
            else if( chaLevel >= 3 && chaLevel < 6 )
            {
                levelText = "6,10";
                up10state = true;
            }
            else if( chaLevel >= 6 && chaLevel < 10 )
            {
                levelText = "10";
                up10state = true;
            }
            else
            {
                count = 3;
                upFailState_N = true;
            }
        }


        GameManager.sb.Remove(0, GameManager.sb.Length);

        // Builds an NGUI colour tag "[RRGGBB]" from the rating's name colour; the "[-]" appended
        // below closes it, giving text such as "[hex]Lv7Name[-]".
        string colorText = GameManager.sb.Append("[").Append( GameManager.gm.ToHexString( GameManager.gm.mCostumeTapInfo.nameColor[CoRating-1] ) ).Append("]").ToString();
        string costumeNameText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( GameManager.gm.mCostumeTapInfo.costumeName_str[ CoType ])[CoCount-1].Replace(@"\n","\n");

        GameManager.sb.Remove(0, GameManager.sb.Length);
        string costCompleateName = GameManager.sb.Append(colorText).Append("Lv").Append(chaLevel).Append(costumeNameText).Append("[-]").ToString();

        if( up10state )
        {
            GameManager.sb.Remove(0, GameManager.sb.Length);
            string[] converValue = new string[] { costCompleateName, levelText };        
            // Popup 432 gets the coloured name and the remaining unlock levels, and its button is
            // tagged TapArrowMaking.
            GameManager.gm.NotiTextPopUp(432, converValue, ButtonTag.TapArrowMaking, true, false);
        }
        else if( upFailState_N )
        {
            GameManager.sb.Remove(0, GameManager.sb.Length);
            string[] converValue = new string[] { costCompleateName, count.ToString(), lockBtnNum.ToString() };
            // Popup 434 gets the name, the number of unlocked slots and the pressed slot number.
            GameManager.gm.NotiTextPopUp(434, converValue, ButtonTag.TapCloseButton, true, false);
        }
    }


    // 코스튬) 아이템 구매 혹은 코마 제작 탭 클릭했을때.
    public void CostumeMakingStart()
    {
        // Without a connection nothing is deducted and no attempt is recorded.
        if(!NetworkManager.Instance.InternetReachability())
        {
            return;
        }

        // The busy flag set in MakingReslutSave blocks a second attempt until
        // CostumeMakingUpdateCompleate clears it.
        if( CostumeData.CostumeMakingState )
        {
            return;
        }

        int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
        int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
        int CoRating = GameManager.gm.mCostumeTapInfo.nowSelectRating;
        // The recipe is read over item indices 0 to 25, and the same index selects the mkSpr_list
        // sprite and the userData13 stock entry.
        int itemCount = 26;

        CoCount--;

        bool tempState = CostumeData.BattleCostume(CoType, CoCount+1);

        // Battle costumes cost only battle coins; after BattleCoinConsum, user info is sent with
        // UserInfoSender.
        if (tempState)
        {
            int battCoinValue = NetworkManager.Instance.mi_battle_coin;
            int battleCoin = CostumeData.BattleCostumeMaterial(CoType, CoCount+1);

            GameDatabase.GetInstance().gInfoValue.BattleCoinConsum(battleCoin);

            
            NetworkManager.Instance.UserInfoSender();
        }
        else
        {
            Dictionary<int, Dictionary<int, long>> makingInfoDic = CostumeData.CostumeBuyHeadMakingItem(CoType, CoCount);
            int spr_Count = 0;

        
            // Stock is subtracted here without a sufficiency check; MakingMaterial is the step
            // that tags cbt_cb with CostumeMaking only when every requirement is met.
            for( int i = 0; i < itemCount; ++i )
            {
                // The recipe dictionary is keyed first by the zero-based costume position, then by
                // item index.
                long itemMakeValue = makingInfoDic[CoCount][i];

                if( itemMakeValue > 0 )
                {
                    string itemMakeSprName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "mkSpr_list" )[i];
                    // Items with a non-zero requirement are packed into the slots from slot 0, so
                    // the display is refreshed while stock is deducted.
                    materialList[spr_Count].spriteName = itemMakeSprName;
                    materialList[spr_Count].MakePixelPerfect();

                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    materialCount[spr_Count].text = GameManager.sb.Append('x').Append(itemMakeValue).ToString();

                    // Stock is kept as text; with 12 in stock and 5 needed, "7" is written back
                    // and the same value is sent with FieldItemUpdateSender.
                    long item_count = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", i));
                    long withdrawalItem_count = item_count - itemMakeValue;
                    GameDatabase.GetInstance().DictionarySetData("userData13", i, withdrawalItem_count.ToString());
                    NetworkManager.Instance.FieldItemUpdateSender(i, withdrawalItem_count);
                    spr_Count++;
                }
            }

            #region 제조 비용 차감하는 부분
            // The gold cost takes the one-based costume number and the rating, and is charged
            // through CalculationMoneySave.
            BigInteger requireMakeDim = CostumeData.SRating_BuyGold(CoType, CoCount+1, CoRating);

            GameManager.gm.CalculationMoneySave(requireMakeDim.ToString(), -1, false, false);
            #endregion

            // Orichalcon tier by rating: 1 to 3 use tier 0, 4 and 5 use tier 1, 6 and 7 use tier
            // 2, and any other rating keeps tier 0; MakingMaterial picks its sprites by the same
            // split.
            int oriteNum = 0;
            if( CoRating <= 3 )
            {
                oriteNum = 0;
            }
            else if( CoRating <= 5 )
            {
                oriteNum = 1;
            }
            else if( CoRating <= 7 )
            {
                oriteNum = 2;
            }

            long makeOreValue = CostumeData.MaterialOrichalcon(CoType, CoCount, CoRating);
            CostumeData.ConsumOrihalcon(oriteNum, makeOreValue);
        }

        // Both payment paths end by recording the attempt.
        MakingReslutSave(tempState);
    }

    // 코스튬) 오브젝트 재료 구매 및 소비 체크 - 결과 확인
    private void MakingReslutSave(bool battle_cost)
    {
        // Rows are matched with the same one-based type and unchanged number as in
        // ChoAbilityCostume.
        int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
        int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;

        CoType++;
        bool make_success = false;

        for( int i = 0; i < CostumeData.JAry_Costume.Length; ++i )
        {
            // 타입 체크
            if( CostumeData.JAry_Costume[i].Obj["c_type"].Str == CoType.ToString() )
            {
                int jIdxInt = int.Parse(CostumeData.JAry_Costume[i].Obj["c_idx"].Str);
                if( jIdxInt == CoCount )
                {
                    // c_num counts attempts toward the next level; "3" is stored back as "4".
                    int make_count = int.Parse(CostumeData.JAry_Costume[i].Obj["c_num"].Str);

                    make_count++;

                    // 시도한 횟수 '_num'에 저장.
                    CostumeData.JAry_Costume[i].Obj["c_num"] = make_count.ToString();
                    make_success = true;

                    // The lock box and the busy flag are set only when a matching row exists;
                    // otherwise no request is sent and the flag stays clear.
                    GameManager.gm.mCostumeTapInfo.ChoCostumeUpStateLockBoxOn();

                    CostumeData.CostumeMakingState = true;
                    break;
                }
            }
        }

        if( make_success )
        {
            // InsertCount is reset before the level-up request, and MakingMaterial then redraws
            // the progress bar with the new count.
            NetworkManager.Instance.InsertCount = 0;
            NetworkManager.Instance.ChoCostumeLevelUpSender(CoType, CoCount);
            MakingMaterial();
        }
        
    }

    // 코스튬) 성장하기
    public void ChoLevelUp(int cType, int cIdx)
    {
        // SetData reads these fields, so they are assigned before the popup opens.
        cs_choLvUp.cType = cType;
        cs_choLvUp.cIdx = cIdx;

        GameManager.gm.POPUP_OPEN(cs_choLvUp.gameObject);
        cs_choLvUp.SetData();
    }

    // 코스튬) 레벨업시킨 후
    public void ChoCostumeAbilityAdd()
    {
        int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
        int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
        int CoRating = GameManager.gm.mCostumeTapInfo.nowSelectRating;
        bool addEff = false;

        // Success count uses zero-based type and position, while attainment uses one-based type,
        // the raw number and -1 as the last argument; the costume levels up only when the two are
        // equal.
        int sucount = CostumeData.CostumeMakingSuccessCount(CoType, CoCount-1);
        int atcount = CostumeData.CostumeMakingAttainmentCount(CoType+1, CoCount, CoRating, -1);



        if( sucount == atcount )
        {
            int idxaa = 0;
            int abilityIdx = 0;

            // This loop does not break, so every row with the matching type and index is reset and
            // sent.
            for( int i = 0; i < CostumeData.JAry_Costume.Length; ++i )
            {
                int jTypeInt = int.Parse(CostumeData.JAry_Costume[i].Obj["c_type"].Str);
                
                if( jTypeInt == CoType+1 )
                {
                    int jIdxInt = int.Parse(CostumeData.JAry_Costume[i].Obj["c_idx"].Str);

                    if( jIdxInt == CoCount )
                    {
                        // Leveling clears the attempt count and raises c_tolerance by one, for
                        // example "4" to "5".
                        CostumeData.JAry_Costume[i].Obj["c_num"] = "0";

                        int tolCount = int.Parse(CostumeData.JAry_Costume[i].Obj["c_tolerance"].Str);
                        CostumeData.JAry_Costume[i].Obj["c_tolerance"] = (tolCount + 1).ToString();

                         NetworkManager.Instance.ChoCostumeLevelUpSender(jTypeInt, jIdxInt);
                    }
                }
            }

            // Opens the growth popup with the zero-based type and zero-based position.
            ChoLevelUp( CoType, CoCount-1 );

            MakingMaterial();

            // 커맨드 버튼 적용
            int itemIdx = CostumeData.ChoAbilityWearIdx(CoType+1);
            // default_check is true when the one-based type's worn index equals nowSelectNumber
            // plus one, and is passed to the list entry's SetData.
            bool default_check = false;
            if( itemIdx == (CoCount+1) )
            {
                default_check = true;
            }
            GameManager.gm.mCostumeTapInfo.costListSelectInfo.SetData(default_check, null);
        }

        // Runs whether or not a level-up happened, clearing the busy flag 0.1 seconds later;
        // Invoke finds the method by its name string, so the string must match the method name
        // exactly.
        Invoke("CostumeMakingUpdateCompleate", 0.1f);
    }

    // 코스튬 제작 업데이트 완료 업데이트.
    private void CostumeMakingUpdateCompleate()
    {
        // Undoes both the busy flag and the lock box set in MakingReslutSave.
        CostumeData.CostumeMakingState = false;
        GameManager.gm.mCostumeTapInfo.ChoCostumeUpStateLockBoxOff();
    }

    // 코스튬) 어빌리티 탭 N 재랜덤...
    public void ChoCostumeAddAbility()
    {
        int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
        int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
        int CoRating = GameManager.gm.mCostumeTapInfo.nowSelectRating;

        int chaLevel = CostumeData.ChoCostumeLevel( CoType, CoCount-1 ); // 현재 코스튬 레벨.
        // Holds the unlock levels for the rating, in slot order.
        List<int> stepCheck = new List<int> ();

        if( CoRating > 0 && CoRating <= 3 )
        {
            stepCheck.Add(10); // 특별.
        }
        else if( CoRating <= 5 )
        {
            stepCheck.Add(5);  // 특수.
            stepCheck.Add(10);
        }
        else if( CoRating <= 6 )
        {
            stepCheck.Add(3); // '고대'
            stepCheck.Add(6);
            stepCheck.Add(10);
        }
        else if( CoRating <= 7 )
        {
            stepCheck.Add(3); // 전설
            stepCheck.Add(6);
            stepCheck.Add(10);
        }

        int sec = 1;
        // The position of the matching level plus one is the slot number: rating 5 at level 10
        // matches the second entry and passes slot 2; any other level adds nothing.
        for( int i = 0; i < stepCheck.Count; ++i )
        {
            if( chaLevel == stepCheck[i] )
            {
                CostumeData.ChoCostumeRandomAbilityAdd( CoType+1, CoCount, CoRating, i+1 );
                break;
            }
        }
    }
    
    // 코스튬) 어빌리티 탭 N 재랜덤...
    public void ChoCostumeLvUpRandomRe()
    {
        if( !NetworkManager.Instance.InternetReachability() )
        {
            return;
        }
		
        // At least 50 diamonds are needed; otherwise popup 73 offers the diamond shop.
        int goldCheck = GameDatabase.GetInstance().gInfoValue.DiamondAll();
		if(goldCheck < 50 )
		{
            GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false, false);
            return;
		}

        int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
        int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
        int CoRating = GameManager.gm.mCostumeTapInfo.nowSelectRating;

        int chaLevel = CostumeData.ChoCostumeLevel( CoType, CoCount-1 ); // 현재 코스튬 레벨.
        List<int> stepCheck = new List<int> ();

        if( CoRating > 0 && CoRating <= 3 )
        {
            stepCheck.Add(10); // 특수
        }
        else if( CoRating <= 5 )
        {
            stepCheck.Add(5);  // 특별
            stepCheck.Add(10);
        }
        else if( CoRating <= 7 )
        {
            // Ratings 6 and 7 share the 3, 6 and 10 steps.
            stepCheck.Add(3); // 고대, 전설.
            stepCheck.Add(6);
            stepCheck.Add(10);
        }
        for( int i = 0; i < stepCheck.Count; ++i )
        {
            if( chaLevel == stepCheck[i] )
            {
                // The 50 diamonds are consumed only when the current level equals an unlock level,
                // just before the new random ability is rolled.
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, 50, 0, true);
                CostumeData.ChoCostumeRandomAbilityAdd( CoType+1, CoCount, CoRating, i+1 );
                break;
            }
        }
    }

    // 코스튬)  어빌리티 탭.. 레벨 (특별, 특수, 고대, 전설) 10, 6, 3 N.
    public void ChoCostumeLvUpRandomAbilityAdd( int cType, int cIdx, int cRating, string abi_key_lv )
    {
        GameManager.sb.Remove(0, GameManager.sb.Length);
        // cType is one-based here, so the front name and atlas are chosen by cType-1, and the
        // sprite key adds the zero-based number, for example prefix plus "2" for cIdx 3.
        string iconKey = GameManager.sb.Append( GameManager.gm.mCostumeTapInfo.frontName_str[ cType-1 ] ).Append( cIdx-1 ).ToString();
        choLvUpRndAbilityRelicIcon.atlas = GameManager.gm.mCostumeTapInfo.resCostumeAtlasPref[cType-1];
        choLvUpRndAbilityRelicIcon.spriteName = iconKey;
        choLvUpRndAbilityRelicIcon.MakePixelPerfect();


        NGUITools.SetActive(choRndAbilityEffect, true);

        // abi_key_lv has the same "type,level" form as the c_op fields.
        int typeAbility = int.Parse( abi_key_lv.Split(',')[0] );
        int abilityLv = int.Parse( abi_key_lv.Split(',')[1] );

        typeAbility--;

        string txtName = CostumeData.choAbilityTxt[cType-1];
           
        string costAbilityName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(txtName)[typeAbility].Split(',')[0];
        float viewAbilityValue = float.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(txtName)[typeAbility].Split(',')[1]));
        // Value scaling and the order of the two numbers match ChoAbilityCostume, so the popup
        // text agrees with the tab.
        float viewAbilityMulityValue = viewAbilityValue * (abilityLv * 0.1f);
        float viewAbilityLevelValue = CostumeData.ChoCostumeLevelAbility(cRating) * 0.01f;
        float viewAbilityAplly = viewAbilityMulityValue * viewAbilityLevelValue;

        JSONObject cObject = CostumeData.ChoData(cType, cIdx);
        int valueIdx = int.Parse(cObject["c_use_ability"].Str);
        string viewText = string.Empty;

        GameManager.sb.Remove(0, GameManager.sb.Length);
        if( valueIdx == 1 )
        {
            viewText = GameManager.sb.Append( costAbilityName ).Append( viewAbilityMulityValue.ToString("N2")).Append("%(").Append(viewAbilityAplly.ToString("N2")).Append("%)").ToString();
        }
        else
        {
            viewText = GameManager.sb.Append( costAbilityName ).Append( viewAbilityAplly.ToString("N2")).Append("%(").Append(viewAbilityMulityValue.ToString("N2")).Append("%)").ToString();
        }

        choLvUpAbilityText.text  = viewText;
        // The ability tab is rebuilt before the popup opens, so the new ability is already listed
        // behind it.
        CostumeButtonTapChange( CostumeTag.TapArrowAbility );

        GameManager.gm.POPUP_OPEN(choLvUpAbilityPopUp);
    }

    // 코스튬) 어빌리티 횟수에 따라
    public void ChoCostumeNewAbilityAcquisitionPop( int lock_Count )
    {
        if( !NetworkManager.Instance.InternetReachability() )
        {
            return;
        }

        // Lock counts 0 to 2 each choose a tap_text line; any other count leaves the previous text
        // in place.
        newAbilityStart.etcNumber = lock_Count;
        switch( lock_Count )
        {
            // 전승 재주조
            case 0:
                newAbilityStartText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[38].Replace(@"\n","\n");
            break;

            // 선택 재주조
            case 1:
                newAbilityStartText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[39].Replace(@"\n","\n");
            break;

            case 2:
                newAbilityStartText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[40].Replace(@"\n","\n");
            break;
        }
       

        // A fresh popup starts with no ticks and allows up to lock_Count of them.
        lockCountState = 0;
        lockCountStateMax = lock_Count;

        for( int i = 0; i < ck_ability.Length; ++i ) { ck_ability[i] = false; }

        // A count of 0 shows etc_string 234; counts 1 and 2 insert etc_string 232 or 233 into the
        // template at 231.
        if( lock_Count == 0 )
        {
            choLockAbilityText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[234];
        }
        else
        {
            string selectAbilityValue = string.Empty;
            switch( lock_Count )
            {
                case 1:
                    selectAbilityValue = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[232];
                break;

                case 2:
                    selectAbilityValue = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[233];
                break;
            }
            string[] valueInput = { selectAbilityValue };
            string descText = GameDatabase.GetInstance().StringChangeInput(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[231], valueInput);

            choLockAbilityText.text = descText;
        }



        int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
        int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
        int CoRating = GameManager.gm.mCostumeTapInfo.nowSelectRating;
        int notActive = -1;

        int CoType2 = CoType+1;
        JSONObject cObject = CostumeData.ChoData(CoType2, CoCount);

        // Only three slots are read, so ck_ability entries 3 and 4 stay false after the reset
        // above.
        for( int i = 1; i <= 3; ++i )
        {
            GameManager.sb.Remove(0, GameManager.sb.Length);
            string keyLv = GameManager.sb.Append("c_op").Append(i).ToString();
            int typeAbility = int.Parse( cObject[keyLv].Str.Split(',')[0] );
            string check_value = cObject[keyLv].Str;

            // An empty slot has its checkbox hidden and its flag preset to true, so it joins the
            // flag array alongside ticked slots.
            if( check_value == "0,0" || check_value == string.Empty || check_value == null )
            {
                NGUITools.SetActive(choAbilityCheck[i-1].gameObject, false);
                ck_ability[i-1] = true;
            }
            else
            {   
                // After the loop this holds the index of the last filled slot, which picks the
                // bottom block's position.
                notActive = i-1;                
                ck_ability[i-1] = false;
                NGUITools.SetActive(choAbilityCheck[i-1].gameObject, true);
            }

			// With no locks allowed, the checkboxes are untagged; otherwise a press reaches
			// ChoCostumeNewAbilityAcquisitionLockCheck.
			if( lock_Count == 0 )
				choAbilityCheck[i-1].costumTag = CostumeTag.None;
			else
				choAbilityCheck[i-1].costumTag = CostumeTag.ChoAbilityLockCheck;
			
            checkAbilitySpr[i-1].spriteName = "No";
        }

        // Passing false lays out the start and close buttons side by side for the choosing step.
        NewAbilityPopUpTextInfo(  CoType2, CoCount, false, CoRating );

        choNewAbilityBottomObj.localPosition = choLockCountBottomPos[notActive];
        GameManager.sb.Remove(0, GameManager.sb.Length);
        // The zero-based tab index selects the front name and atlas here; the zero-based costume
        // number completes the key.
        string iconKey = GameManager.sb.Append( GameManager.gm.mCostumeTapInfo.frontName_str[ CoType ] ).Append( CoCount-1 ).ToString();
        choNewAbilityAcquisitionIcon.atlas = GameManager.gm.mCostumeTapInfo.resCostumeAtlasPref[CoType];
        choNewAbilityAcquisitionIcon.spriteName = iconKey;
        choNewAbilityAcquisitionIcon.MakePixelPerfect();


        GameManager.gm.POPUP_OPEN(choNewAbilityAcquisitionPopUp);      
    }


    // 코스튬) 재주조 시 스킬 내용을 표시한다.
    public void NewAbilityPopUpTextInfo( int cType, int cIdx, bool reinforceState, int cRating )
    {
        // cType is one-based here, matching how CostumeData.ChoData is called elsewhere.
        JSONObject cObject = CostumeData.ChoData(cType, cIdx);

        for( int i = 1; i <= 3; ++i )
        {
            GameManager.sb.Remove(0, GameManager.sb.Length);
            string keyLv = GameManager.sb.Append("c_op").Append(i).ToString();
            int typeAbility = int.Parse( cObject[keyLv].Str.Split(',')[0] );
            int abilityLv = int.Parse( cObject[keyLv].Str.Split(',')[1] );
            typeAbility--;

            string check_value = cObject[keyLv].Str.ToString();

            // "0,0" marks an empty slot, which is shown as a blank line.
            if( check_value == "0,0" || check_value == string.Empty || check_value == null )
            {
                choAbilityListText[i-1].text = string.Empty;
            }
            else
            {      
                string txtName = CostumeData.choAbilityTxt[cType-1];
                string costAbilityName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(txtName)[typeAbility].Split(',')[0];

                int costAbilityType = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(txtName)[typeAbility].Split(',')[2]);
                float costAbilityBasicValue = CostumeData.GetChoCostumeAbility( costAbilityType );

                    float viewAbilityValue = float.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(txtName)[typeAbility].Split(',')[1]));
                    // Same scaling as the ability tab: base times level times 0.1, then times the
                    // rating percentage.
                    float viewAbilityMulityValue = viewAbilityValue * (abilityLv * 0.1f);
                    float viewAbilityLevelValue = CostumeData.ChoCostumeLevelAbility(cRating) * 0.01f;
                    float viewAbilityAplly = viewAbilityMulityValue * viewAbilityLevelValue ;
                

                int valueIdx = int.Parse(cObject["c_use_ability"].Str);

                // c_use_ability picks which value goes in parentheses, as in ChoAbilityCostume.
                if( valueIdx == 1 )
                {
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    choAbilityListText[i-1].text = GameManager.sb.Append( costAbilityName ).Append( viewAbilityMulityValue.ToString("N2")).Append("%(").Append(viewAbilityAplly.ToString("N2")).Append("%)").ToString();
                }
                else
                {
                    GameManager.sb.Remove(0, GameManager.sb.Length);
	  		        choAbilityListText[i-1].text = GameManager.sb.Append( costAbilityName ).Append( viewAbilityAplly.ToString("N2")).Append("%(").Append(viewAbilityMulityValue.ToString("N2")).Append("%)").ToString();
                }
            }
        }
        
        
        // false is the choosing layout; true is the result layout after a re-roll.
        if( !reinforceState )
        {
            choNewAbilityStart.transform.localPosition = new Vector3(-45,-5,0);
            choNewAbilityClose.transform.localPosition = new Vector3(55,-5,0);

            NGUITools.SetActive(choNewAbilityStart, true);
            NGUITools.SetActive(choNewAbilityClose, true);
        }
        else if( reinforceState )
        {
            // In result mode every flag becomes true and every checkbox is untagged, so no tick
            // can be added until the popup is opened again.
            choLockAbilityText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[235];

            for( int i = 0; i < ck_ability.Length; ++ i )
            {
                ck_ability[i] = true;
                choAbilityCheck[i].costumTag = CostumeTag.None;
            }

            lockCountState = 0;
            lockCountStateMax = 0;

            // The close button is moved to the centre one second later, after the result has had
            // time to show.
            Invoke("InvokNewAbilityCloseBtnOn", 1 );
        }
        
    }

    private void InvokNewAbilityCloseBtnOn()
    {
        choNewAbilityClose.transform.localPosition = new Vector3(0,-5,0);

        NGUITools.SetActive(choNewAbilityStart, false);
        NGUITools.SetActive(choNewAbilityClose, true);
    }

    // 코스튬) 잠금어빌리티 체크..
    public void ChoCostumeNewAbilityAcquisitionLockCheck( int ckNum )
    {
        if( !NetworkManager.Instance.InternetReachability() )
        {
            return;
        }

        // A tick is accepted only below the limit: with a limit of 2, ticking slots 0 and 1 gives
        // 2, a third tick is ignored, and unticking slot 0 brings it back to 1.
        if( !ck_ability[ckNum] && lockCountState < lockCountStateMax )
        {
            checkAbilitySpr[ckNum].spriteName = "cho_costume_newAbiCheck";
            ck_ability[ckNum] = true;
            lockCountState++;
        }
        else if( ck_ability[ckNum]  )
        {
            checkAbilitySpr[ckNum].spriteName = "No";
            ck_ability[ckNum] = false;
            lockCountState--;
        }
    }

    // 코스튬) 강화횟수의 따라 소모 골드 변경
    public void ChoCostumeNewAbilityAcquisitionStart( int newType )
    {
        if( !NetworkManager.Instance.InternetReachability() )
        {
            return;
        }

        // Lock re-rolls of type 1 or 2 need exactly that many visible, ticked checkboxes; type 0
        // skips the check.
        if( newType > 0 )
        {
            int CoCount = 0;
            int lkCount = GameManager.gm.mCostumeTapInfo.cbt.choAbilityCheck.Length;
            for( int i = 0; i < lkCount; ++i )
            {
                // Ticks are counted from the sprite names of checkboxes that are active, so hidden
                // empty slots are never counted.
                if( GameManager.gm.mCostumeTapInfo.cbt.choAbilityCheck[i].gameObject.activeSelf == true && checkAbilitySpr[i].spriteName == "cho_costume_newAbiCheck" )
                {
                    CoCount++;
                }
            }

            bool LkAbilityState =false;

            if( newType == 1 )
            {
                if( CoCount != 1 )
                {
                    LkAbilityState = true;
                }
            }
            else if( newType == 2 )
            {
                if( CoCount != 2 )
                {
                    LkAbilityState = true;
                }
            }

            if( LkAbilityState )
            {
                // The error popup names the required count using etc_string 232 or 233, chosen by
                // newType minus one.
                string[] lkCountText = { GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[232],GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[233] };
                string[] valueInput = { lkCountText[ newType-1 ] };
                GameManager.gm.NotiTextPopUp(445, valueInput, ButtonTag.ChoCostAbilityChangeErr, false, false);
                return;
            }
        }

        // A price of 0 from ChoAbilityShakePrice means nothing further happens.
        int price = CostumeData.ChoAbilityShakePrice(newType);

        if( price != 0 )
        {
            int checkDiamond = GameDatabase.GetInstance().gInfoValue.DiamondAll();
            if(checkDiamond < price )
            {
                GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false, false);
                return;
            }

            int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
            int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
            int CoRating = GameManager.gm.mCostumeTapInfo.nowSelectRating;
            // The flag array marks empty and locked slots; the diamond charge is passed along as
            // the price.
            CostumeData.ChoCostumeAbilityRandom( CoType+1, CoCount, ck_ability, price, CoRating );

            // Both buttons are hidden until the result arrives through NewAbilityPopUpTextInfo
            // with reinforceState true.
            NGUITools.SetActive(choNewAbilityStart, false);
            NGUITools.SetActive(choNewAbilityClose, false);

            NGUITools.SetActive(choRndAbilityEffect, true);
        }
    }

    // 코스튬 "만든다"
    private void ChoCostumeMaxLevel()
    {
        // Untagging the bottom button stops further making at max level.
        cbt_cb.costumTag = CostumeTag.None;

        materialStateText.text = "MAX";
        uProgressBar.value = 1f;     
        textCount.text = string.Empty;
        for( int i = 0; i < materialList.Length; ++i )
        {
            materialList[i].spriteName = "No";
            materialCount[i].text = string.Empty;
            materialLackCount[i].alpha = 0f;
        }
    }

    private void MakingMaterial()
    {
        // The costume name is refreshed even when no costume is selected.
        GameManager.gm.mCostumeTapInfo.CostumeName();

        bool val_state = true;
        int CoType = GameManager.gm.mCostumeTapInfo.nowSelectTap;
        int CoCount = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
        int CoRating = GameManager.gm.mCostumeTapInfo.nowSelectRating;
        int itemCount = 26;

        CoCount--;

        // A number of 0 means nothing is selected, and the method returns before touching slots,
        // bar or HP text.
        if( CoCount == -1 )
        {
            return;
        }

        int checkLevel = CostumeData.ChoCostumeLevel( CoType, CoCount );

        // Level 10 is the cap: the making slots are cleared and shown as MAX.
        if ( checkLevel >= 10 )
        {
            ChoCostumeMaxLevel();
        }
        else
        {
			bool tempState = CostumeData.BattleCostume(CoType, CoCount+1);

            if (tempState)
            {
                int battCoinValue = NetworkManager.Instance.mi_battle_coin;
                int battleCoin = CostumeData.BattleCostumeMaterial(CoType, CoCount+1);

                // The battle coin shortfall is coins minus cost: 30 coins against a cost of 50
                // shows -20.
                long lackBattCoin = (long)battCoinValue - battleCoin;

                // For battle costumes, slots 0 to 4 are blanked and only slot 5 shows the coin
                // cost.
                for( int i = 0; i < 5; ++i )
                {
                    materialLackCount[i].alpha = 0f;
                    materialCount[i].text = string.Empty;
                    materialList[i].spriteName = "No";
                }

                
                GameManager.sb.Remove(0, GameManager.sb.Length);
                materialCount[5].text = GameManager.sb.Append('x').Append(battleCoin).ToString();

                materialList[5].spriteName = "battle_coin";

                if( battCoinValue >= battleCoin )
                {
                    val_state = true;
                }
                else
                {
                    val_state = false;
                }

                if( !val_state )
                {
                    materialLackCount[5].alpha = 1f;
                    materialLackCount[5].text = lackBattCoin.ToString();

                    ReinforceBg.spriteName = "main-copy2_05";
                    cbt_cb.costumTag = CostumeTag.None;
                    materialStateText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[79];
                }
                else
                {
                    materialLackCount[5].alpha = 0f;

                    ReinforceBg.spriteName = "main-copy2_04";
                    cbt_cb.costumTag = CostumeTag.CostumeMaking;
                    materialStateText.text = string.Empty;
                }
            }
            else
            {
                Dictionary<int, Dictionary<int, long>> makingInfoDic = CostumeData.CostumeBuyHeadMakingItem(CoType, CoCount);

                // A null recipe returns before the progress bar and the HP and tolerance texts are
                // updated.
                if (makingInfoDic == null)
                {
                    return;
                }

                int spr_Count = 0;
                // Needed items are packed from slot 0, and any single short item turns val_state
                // false.
                for( int i = 0; i < itemCount; ++i )
                {
                    long itemMakeValue = makingInfoDic[CoCount][i];

                    if( itemMakeValue > 0 )
                    {
                        string itemMakeSprName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "mkSpr_list" )[i];
                        materialList[spr_Count].spriteName = itemMakeSprName;
                        materialList[spr_Count].MakePixelPerfect();

                        GameManager.sb.Remove(0, GameManager.sb.Length);
                        materialCount[spr_Count].text = GameManager.sb.Append('x').Append(itemMakeValue).ToString();

                        long item_count = long.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData13", i ) );

                        if( item_count < itemMakeValue )
                        {
                            if( val_state )
                            {
                                val_state = false;
                            }

                            // The negative difference is shown, for example 2 in stock against 5
                            // needed gives -2.
                            long lackItemCount = item_count - itemMakeValue;
                            materialLackCount[spr_Count].text = lackItemCount.ToString();
                            materialLackCount[spr_Count].alpha = 1f;
                        }
                        else
                        {
                            materialLackCount[spr_Count].alpha = 0f;
                        }

                        spr_Count++;
                    }
                }

                // Recipe items fill slots 0 to 3 and leftovers are cleared up to slot 3; slot 4 is
                // always rewritten with gold and slot 5 with orichalcon below.
                for( int j = spr_Count; j < 4; ++j )
                {
                    materialList[j].spriteName = "No";
                    materialCount[j].text = string.Empty;
                    materialLackCount[j].alpha = 0f;
                }

                //코스튬 제작 비용
                BigInteger allMoney = GameManager.GetAllMoney();
                BigInteger requireMakeDim = CostumeData.SRating_BuyGold(CoType, CoCount+1, CoRating);
                materialList[4].spriteName = "main-copy_32";
                materialCount[4].text = GameManager.ConvertMoneyToString( requireMakeDim.ToString() );

                // A gold shortfall shows the fixed etc_string 225 text rather than a number.
                if( allMoney < requireMakeDim )
                {
                    val_state = false;

                    BigInteger lackGold = allMoney - requireMakeDim;
                    materialLackCount[4].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[225];
                    materialLackCount[4].alpha = 1f;
                }
                else
                {
                    materialLackCount[4].alpha = 0f;
                }  
                     
                #region 오리할콘 필요 소모 표시                
                int checkMaking = 0;
                // Tier and sprite follow the rating split used when orichalcon is consumed in
                // CostumeMakingStart.
                if( CoRating > 0  && CoRating <= 3  )
                {
                    checkMaking = 0;
                    materialList[5].spriteName = "orichalcone_0";
                }
                else if( CoRating <= 5 )
                {
                    checkMaking = 1;
                    materialList[5].spriteName = "orichalcone_1";
                }
                else if( CoRating <= 7 )
                {
                    checkMaking = 2;      
                    materialList[5].spriteName = "orichalcone_2";                 
                }
                
                long orihalconeAll = CostumeData.GetAllOrichalcon( checkMaking );
                long oricDim = CostumeData.MaterialOrichalcon( CoType, CoCount, CoRating );
                materialList[5].MakePixelPerfect();
                GameManager.sb.Remove(0, GameManager.sb.Length);
                materialCount[5].text = GameManager.sb.Append('x').Append(oricDim).ToString();  
                #endregion          

                    #region 오리할콘이 부족한 부분
                        // The shortfall is shown as total minus requirement, so it is negative.
                        if( orihalconeAll < oricDim )
                        {
                            val_state = false;

                            long lackOri = orihalconeAll - oricDim;
                            materialLackCount[5].text = lackOri.ToString();
                            materialLackCount[5].alpha = 1f;
                        }
                        else
                        {
                            materialLackCount[5].alpha = 0f;
                        }
                    #endregion


                // val_state ends false if any item, the gold or the orichalcon is short, which
                // greys the background and untags the make button.
                if( !val_state )
                {
                    ReinforceBg.spriteName = "main-copy2_05";
                    cbt_cb.costumTag = CostumeTag.None;
                    materialStateText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[79];
                }
                else
                {
                    ReinforceBg.spriteName = "main-copy2_04";
                    cbt_cb.costumTag = CostumeTag.CostumeMaking;
                    materialStateText.text = string.Empty;
                }
            }


            // 슬라이더 카운트
            int sucount = CostumeData.CostumeMakingSuccessCount(CoType,  CoCount);
            // Uses the same indices as ChoCostumeAbilityAdd, since CoCount+1 equals
            // nowSelectNumber, but passes 0 instead of -1 as the last argument.
            int atcount = CostumeData.CostumeMakingAttainmentCount(CoType+1, CoCount+1, CoRating,  0);
            GameManager.sb.Remove(0, GameManager.sb.Length);
            textCount.text = GameManager.sb.Append(sucount).Append('/').Append(atcount).ToString();

            // Both counts are scaled by the same factor, which cancels out: 3 of 10 gives 0.3.
            double successCount = sucount * 0.1f;
            double attCount = atcount * 0.1f;
            uProgressBar.value = (float)(successCount / attCount);
        }
        

        // Runs for both max-level and in-progress costumes; element 0 is formatted as money, and
        // element 1 is cast to float, so it must be a boxed float.
        object[] textValue = CostumeData.ChoCostumeViewHpTolerance( CoType+1, CoCount+1 );

        string attributeValue = GameManager.ConvertMoneyToString( textValue[0].ToString() );
        GameManager.sb.Remove(0, GameManager.sb.Length);
   		reinforce_hp.text = GameManager.sb.Append("HP +").Append( attributeValue ).ToString();

        string toleranceTextValue = ((float)textValue[1]).ToString("N2");
        // The tolerance template is chosen by the zero-based tab index, and the two-decimal value
        // is inserted into it.
        string txtName = CostumeData.ChoCostumeTypeAbility(CoType);
        string[] valueInput = { toleranceTextValue };
        reinforce_tolerance.text = GameDatabase.GetInstance().StringChangeInput(txtName, valueInput);
    }
}
