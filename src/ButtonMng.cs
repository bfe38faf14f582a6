/*
 * Routes UI button presses to game actions. OnClick, which NGUI delivers when the button's
 * collider is clicked, switches on the ButtonTag field bt and calls into the GameManager.gm hub,
 * GameDatabase, NetworkManager, EncryptedPlayerPrefs and the ad managers under GPGSMng. The fields
 * getObject, etcNumber, etcNumber2, etcString and etcString2 are per-button arguments whose
 * meaning changes with the tag. Multi-step purchases run as chains: a first press checks funds,
 * copies its arguments onto the shared GameManager.notic_ok_button and opens a notice popup naming
 * the next ButtonTag, and the confirm press then runs that second case. Many cases stop early when
 * there is no connection or when GpgsState is false, and several set bt to None after acting so
 * that later taps fall into the empty None case.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ScottGarland;
using Boomlagoon.JSON;
using System.Text;
using System;

/// <summary>
/// An instance sits on a clickable object. Other code also reaches instances directly:
/// GameManager.notic_ok_button is one, and cases below write its fields so that its next press runs
/// a prepared action with those values.
/// </summary>
public class ButtonMng : MonoBehaviour
{

    /// <summary>
    /// Selects which case of OnClick runs. It is reassigned at run time: one-shot cases set it to
    /// None so later clicks do nothing, and InAppExpendablesBuy writes a new tag onto the notice OK
    /// button.
    /// </summary>
    public ButtonTag bt;
    /// <summary>
    /// Object the action works on, chosen by tag. Usually it is the popup that POPUP_CLOSE closes.
    /// For CuponEnter and RecommenderSender it carries the UILabel whose text is sent. For
    /// longtimereward its name is parsed as a gold amount. For RelicsSell its name holds the picked
    /// slot, with "0" meaning already sold.
    /// </summary>
    public GameObject getObject;
    /// <summary>
    /// Per-tag integer argument, such as an ad slot in ADS, a quest index in Quest_Complete, or a
    /// product, grade or item index elsewhere. Many cases treat -1 as nothing chosen and skip their
    /// action. BossKillVideoRewardBox, JewelryAddHoleDia and JewelryComni set it back to 0 after
    /// use.
    /// </summary>
    public int etcNumber;
    /// <summary>
    /// Second integer argument, mostly a price or amount: stones or diamonds in
    /// InAppExpendablesBuy, the design price in BuyMakingDesign, and the item value in
    /// DiaUsePshs_buy. Several first-stage cases copy it onto the notice OK button.
    /// </summary>
    public int etcNumber2;
    /// <summary>
    /// Text argument such as a product key or a money-display name. It starts empty so that
    /// comparisons like the "confirm" test in BuyMakingDesign start from empty rather than null.
    /// MagicFingerDiaBuy, MindFingerDiaBuy and FamilyDetail clear it after use.
    /// </summary>
    public string etcString = string.Empty;
    /// <summary>
    /// Extra text argument. DiaUsePshs_buy_noti copies it onto the notice OK button as that
    /// button's etcString, and DiaUseRebirthErr inserts it as the second notice text.
    /// </summary>
    public string etcString2 = string.Empty;

    /// <summary>
    /// 버튼 태그 관리
    /// </summary>
    void OnClick()
    {
        // Each press runs one case. An unlisted tag does nothing because there is no default.
        // Nothing follows the switch, so a return inside a case exits just as break does; returns
        // mark the points where a precondition failed.
        switch(bt)
        {
            /// <summary>빈 태그</summary>
            case ButtonTag.None:
                // Cases such as the ad slots, the free fingers and Quest_Complete switch a button
                // into this tag after acting, so further taps on it are ignored.
                break;

            // Acknowledge-only popups: each of these tags closes getObject at once with delay 0.
            // Tags such as PopUpCloseNoAction, CloseOkOneButton and StonBuyTapMove are handed to
            // NotiTextPopUp elsewhere in this switch as the follow-up of a notice.
            case ButtonTag.PotionBuyTapMove:
            case ButtonTag.StonBuyTapMove:
            case ButtonTag.FiverTimeOver:
            case ButtonTag.ChoCostAbilityChangeErr:
            case ButtonTag.DgSwordMaxClose:
            case ButtonTag.DgSwordMateNo:
            case ButtonTag.CloseOkOneButton:
            case ButtonTag.CityMaxLevelNotiClose:
            case ButtonTag.InSwordFiverStart:
            case ButtonTag.PopUpCloseNoAction:
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            case ButtonTag.TapClose:
                // Unlike TapCloseButton, which closes getObject, this closes the GameObject this
                // component is attached to.
                GameManager.gm.POPUP_CLOSE(this.gameObject, 0);
                break;

            case ButtonTag.TapCloseButton:
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            case ButtonTag.WordMap:
                GameManager.gm.WordMapOpen();
                break;

            /// <summary> Option    </summary>
            case ButtonTag.OptionTapClose://
                // The same option panel serves two scenes. In "Game" it closes through
                // POPUP_CLOSE, and only once GpgsState() is true; otherwise the press is ignored.
                // In "Intro" it is just deactivated with NGUITools.SetActive. In any other scene
                // the panel stays open.
                Scene name = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                if(name.name == "Game")
                {
                    if(!GameManager.gm.GpgsState())
                    {
                        return;
                    }
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                }else
                {
                    Scene introName = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                    if(introName.name == "Intro")
                    {
                        NGUITools.SetActive(getObject, false);
                    }
                }
                break;//OptionTapClose

            case ButtonTag.OptionTapSound://
                GameManager.gm.OptionSound();
                break;//OptionTapSound

            case ButtonTag.OptionTapSave:
                // With no connection the save does nothing. When IsDeviceAppInstalled reports
                // true, Hackprogram is called and the panel closes without saving.
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                //해킹프로그램 체크하고 끊는다 
                bool contain = GameDatabase.GetInstance().IsDeviceAppInstalled();
                if(contain == true)
                {
                    GameDatabase.GetInstance().Hackprogram();
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                }else
                {    
                    // LoadingOpen("save") raises the overlay before the local prefab save
                    // (OnlyPrefabSave(0)), the full user-info upload and the leaderboard send with
                    // false. The option panel closes right after these calls are issued; the
                    // overlay is not closed here.
                    GameManager.gm.LoadingOpen("save");
                    GPGServiceDataManager.OnlyPrefabSave(0);
                    NetworkManager.Instance.UserInfoAllSender();                   
                    GameManager.gm.GooglaLeaderBoardSend(false);
                
                    GameManager.gm.POPUP_CLOSE(getObject, 0);                   
                }
                break;

            case ButtonTag.OptionTapCafe:
                // SDK levels 16 through 27 open the community home through GLink. Any lower level,
                // or 28 and above, opens the page in the browser. CafePotion repeats the same
                // split.
                if(GameManager.gm.GetSDKLevel() >= 16 && GameManager.gm.GetSDKLevel() < 28)
                {
                    GLink.sharedInstance().executeHome();
                }else
                {
                    Application.OpenURL("http://cafe.naver.com/examplecafe");
                }
                break;

            case ButtonTag.BurnIn:
                // Toggles the object at index 20 of GameManager.gm.ETC_GAMEOBJECT, then calls
                // optionTap.BurnIn after the new state is set.
                if(GameManager.gm.ETC_GAMEOBJECT[20].activeSelf)
                {
                    NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[20], false);
                }else
                {
                    NGUITools.SetActive(GameManager.gm.ETC_GAMEOBJECT[20], true);
                }
                GameManager.optionTap.BurnIn();
                break;

            case ButtonTag.OptionTapCard:
                // The POPUP_TapList_CLOSE(null) call comes before the illustration tab opens.
                // OptionTapTalk, MailTapOpen, Main_QuestTapOpen and Main_PlayerDetaiLTapOpen use
                // the same close-then-open order.
                GameManager.gm.POPUP_TapList_CLOSE(null);
                GameManager.gm.IllustrationTapOpen();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            case ButtonTag.OptionTaphelp:
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                GameManager.gm.HelpOpen();
                break;

            case ButtonTag.OptionTapTalk:
                // Requires GpgsState. The talk list prefab is created lazily and cached in
                // GameManager.object_PopUpTalk, so it is instantiated once and reopened on later
                // presses.
                if(!GameManager.gm.GpgsState())
                {
                    return;
                }
                // On first use the prefab is parented under swordUiBoxPnt and given its default
                // transform by PrefabCreatePRSDefalt before it is cached. On later presses, if the
                // cached list is already active, only the option panel closes and the method
                // returns. Otherwise the list is opened through POPUP_TapList_OPEN.
                if(GameManager.object_PopUpTalk == null)
                {
                    GameObject talkPrefab = Instantiate(GameDatabase.LoadResourcesPrefab("tap_option_talklist"));
                    talkPrefab.transform.parent = GameManager.swordUiBoxPnt.transform;
                
                    GameManager.PrefabCreatePRSDefalt(talkPrefab);

                    GameManager.object_PopUpTalk = talkPrefab;
                }else if(GameManager.object_PopUpTalk.activeSelf)
                {
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                    return;
                }
                GameManager.gm.POPUP_TapList_CLOSE(null);
                GameManager.gm.POPUP_TapList_OPEN(GameManager.object_PopUpTalk);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;
            
            case ButtonTag.OptionAutoSkill:
                GameManager.gm.OptionAutoSkill();
                break;

            case ButtonTag.OptionAutoSkillChange:
                GameManager.gm.OptionAutoSkillChange();
                break;

            case ButtonTag.OptionPush:
                GameManager.gm.OptionPush();
                break;//OptionPush

            case ButtonTag.OptionDamageText:
                // Cycles the stored value 0 → 1 → 2 → 0. A stored value outside 0..2 is left
                // unchanged, but DamageText("start") and DamageTextOnOff still run. The key
                // spelling "DamateTxt_Auto_On_Off" is what gets read and written here.
                int damage = EncryptedPlayerPrefs.GetInt("DamateTxt_Auto_On_Off");
                if(damage == 0)
                {
                    EncryptedPlayerPrefs.SetInt("DamateTxt_Auto_On_Off", 1);
                }
                else if(damage == 1)
                {
                    EncryptedPlayerPrefs.SetInt("DamateTxt_Auto_On_Off", 2);
                }
                else if(damage == 2)
                {
                    EncryptedPlayerPrefs.SetInt("DamateTxt_Auto_On_Off", 0);
                }
                GameManager.gm.DamageText("start");
                GameManager.optionTap.DamageTextOnOff();
                break;//OptionDamageText

            /// <summary> Help    </summary>
            case ButtonTag.HelpTapClose:
                GameManager.gm.HelpClose();
                break;//HelpTapClose

            /// <summary> UpGrade    </summary>
            case ButtonTag.UpGradeTapClose:
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            /// <summary> SwordReinforceClose    </summary>
            case ButtonTag.SwordReinforceClose:
                // While NowFiver is set, closing is not immediate. Notice 470 is shown instead,
                // and its follow-up FiverClose ends the fiver time before closing.
                if(!GameDatabase.GetInstance().NowFiver)
                {
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                }else
                {
                    GameManager.gm.NotiTextPopUp(470, null, ButtonTag.FiverClose, false, false);
                }
                break;

            case ButtonTag.FiverClose:
                // FiverTimeOver runs before obj_upgradeResultPop and then getObject are closed.
                GameManager.srIn.FiverTimeOver();
                GameManager.gm.POPUP_CLOSE(GameManager.obj_upgradeResultPop, 0);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            /// <summary> Ads    </summary>
            case ButtonTag.ADS:
                // The whole ads branch is skipped offline. etcNumber selects the slot: 0 and 1 are
                // video rewards, 2 opens an external page, 7 is a buff video, 8 is the time-scale
                // video and 9 is the diamond time-scale purchase. Any other value does nothing.
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }

                switch(etcNumber)
                {
                    /// <summary> 레벨업동영상 광고 </summary>
                    case 0:
                        // A video is requested only while the stored string level_video_time is
                        // empty. When VideoAdsCheck returns true, uADMng shows the ad; otherwise
                        // gAdMob's VideoSubShowGoogleAd does, with the same key. bt then becomes
                        // None, so this button does nothing until its tag is restored.
                        if(EncryptedPlayerPrefs.GetString("level_video_time") == string.Empty)
                        {
                            if(GPGSMng.GetInstance.uADMng.VideoAdsCheck())
                            {
                                GPGSMng.GetInstance.uADMng.ShowAd("level_video");
                            }else
                            {
                                GPGSMng.GetInstance.gAdMob.VideoSubShowGoogleAd("level_video");
                            }
                            bt = ButtonTag.None;
                        }
                        break;

                    case 1:
                        // Same pattern as slot 0, with key buff_mecanic and the gate string
                        // buff_mecanic_time.
                        if(EncryptedPlayerPrefs.GetString("buff_mecanic_time") == string.Empty)
                        {
                            if(GPGSMng.GetInstance.uADMng.VideoAdsCheck())
                            {
                                GPGSMng.GetInstance.uADMng.ShowAd("buff_mecanic");
                            }else
                            {
                                GPGSMng.GetInstance.gAdMob.VideoSubShowGoogleAd("buff_mecanic");
                            }
                            bt = ButtonTag.None;
                        }
                        break;

                    /// <summary>페이스북 홍보 2 </summary>
                    case 2:
                        // ShowAdView is set before the app hands off to the browser, as GPGPAch
                        // and GPGSRank also do. FBLike is called only when field 19 of userData0
                        // parses to 0; the page opens in every case.
                        GPGSMng.GetInstance.uADMng.ShowAdView = true;
                        int url = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 19));
                        if(url == 0)
                        {
                            GameManager.gm.FBLike();
                        }
                        Application.OpenURL("https://www.facebook.com/examplepage");
                        break;

                    case 7:
                        // Unlike slots 0 and 1, the gate is an integer: buff_angel_time must be 0.
                        // FingerPotionBuy with etcNumber 2 writes exactly that 0.
                        if(EncryptedPlayerPrefs.GetInt("buff_angel_time") == 0)
                        {
                            if(GPGSMng.GetInstance.uADMng.VideoAdsCheck())
                            {
                                GPGSMng.GetInstance.uADMng.ShowAd("buff_angel");
                            }else
                            {
                                GPGSMng.GetInstance.gAdMob.VideoSubShowGoogleAd("buff_angel");
                            }
                            bt = ButtonTag.None;
                        }
                        break;

                    case 8:
                        // Checks run in order. The weekly speed item blocks with notice 436. A
                        // positive TIME_SCALE_DIA blocks with notice 222. Only when
                        // TIME_SCALE_VIDEO is 0 or below is a video requested, and then only
                        // through uADMng, with no gAdMob fallback. TIME_SCALE_VIDEO_OF is set to 1
                        // before ShowAd. bt is not cleared here.
                        if(NetworkManager.Instance.m_week_Speed20Item)
                        {
                            GameManager.gm.NotiTextPopUp(436, null, ButtonTag.PopUpCloseNoAction, false, false);
                            break;
                        }
                        int tsTime = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA");
                        if(tsTime > 0)
                        {
                            GameManager.gm.NotiTextPopUp(222, null, ButtonTag.PopUpCloseNoAction, false, false);
                            break;
                        }
                        if(EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO") <= 0)
                        {
                            if(GPGSMng.GetInstance.uADMng.VideoAdsCheck())
                            {
                                EncryptedPlayerPrefs.SetInt("TIME_SCALE_VIDEO_OF", 1);
                                GPGSMng.GetInstance.uADMng.ShowAd("TIME_SCALE_VIDEO");
                            }
                        }
                        break;
                    case 9:
                        // Needs at least 10 in DiamondAll. The confirmation notice 221 carries
                        // TimeScaleBUffDiaBuySyccess as its follow-up, where the 10 are actually
                        // spent. With fewer diamonds, notice 73 leads to DiamondBuyTapMove.
                        if(NetworkManager.Instance.m_week_Speed20Item)
                        {
                            GameManager.gm.NotiTextPopUp(436, null, ButtonTag.PopUpCloseNoAction, false, false);
                            break;
                        }
                        int dia = GameDatabase.GetInstance().gInfoValue.DiamondAll();
                        if(dia >= 10)
                        {
                            GameManager.gm.NotiTextPopUp(221, null, ButtonTag.TimeScaleBUffDiaBuySyccess, true, false);
                        }else
                        {
                            GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false, false);
                        }
                        break;
                }
                break;//ADS

            case ButtonTag.TimeScaleBUffDiaBuySyccess:
                // Spends 10 through the third PSD_Counsume argument, the slot InAppExpendablesBuy
                // case 3 uses for diamonds, matching the 10 checked in ADS slot 9. It then adds
                // 900 to TIME_SCALE_DIA rather than overwriting it, so 300 left becomes 1200. The
                // flag, the start call and the upload follow in that order.
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, 10, 0, true);
                int tiemScalDia = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA");
                //남은 타임 스케일 계산
                EncryptedPlayerPrefs.SetInt("TIME_SCALE_DIA", tiemScalDia + 900);
                EncryptedPlayerPrefs.SetInt("TIME_SCALE_DIA_OF", 1);
                GameManager.gm.TiemScaleStart();
                NetworkManager.Instance.UserInfoSender();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            /// <summary> Reinforce 강화 동영상 </summary>
            case ButtonTag.ADS_InReinforce:
                // -1 means no product is staged. With a video available, 0 requests the potion ad
                // and 1 the stone ad. The popup closes whenever VideoAdsCheck is true, even for
                // other values, and stays open when it is false. No gAdMob fallback is used.
                if(etcNumber == -1)
                {
                    return;
                }
                if(GPGSMng.GetInstance.uADMng.VideoAdsCheck())
                {
                    if(etcNumber == 0)
                    {
                        GPGSMng.GetInstance.uADMng.ShowAd("adsReinforcePotion");
                    }else if(etcNumber == 1)
                    {
                        GPGSMng.GetInstance.uADMng.ShowAd("adsReinforceSton");
                    }
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                }
                break;//Button Ads Reinforce

            /// <summary> Treasure_battle KillReward  </summary>
            case ButtonTag.TreasureKillReward0:
                // Reward 0 is granted directly, animated from the local position of
                // ETC_GAMEOBJECT[7]. Rewards 1 to 5 each request a uADMng video under their own
                // key, with no fallback provider.
                GameManager.gm.BoxRewardFieldItween(0, GameManager.gm.ETC_GAMEOBJECT[7].transform.localPosition);
                break;//TreasureKillReward

            case ButtonTag.TreasureKillReward1:
                GPGSMng.GetInstance.uADMng.ShowAd("treasureReward1");
                break;

            case ButtonTag.TreasureKillReward2:
                GPGSMng.GetInstance.uADMng.ShowAd("treasureReward2");
                break;

            case ButtonTag.TreasureKillReward3:
                GPGSMng.GetInstance.uADMng.ShowAd("treasureReward3");
                break;

            case ButtonTag.TreasureKillReward4:
                GPGSMng.GetInstance.uADMng.ShowAd("treasureReward4");
                break;

            case ButtonTag.TreasureKillReward5:
                GPGSMng.GetInstance.uADMng.ShowAd("treasureReward5");
                break;

            /// <summary> Popup Notic Button </summary>
            #region PopupNoticButton
            case ButtonTag.bossattacktime_notif:
                // Clears updateActionPause before starting the delayed boss attack, then closes
                // the notice.
                GameManager.gm.updateActionPause = false;
                GameManager.gm.now_MonsterObjMng.DelayBossAttackStart();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//bossattacktime_notif


            case ButtonTag.bossattacktime_success:
                GameManager.gm.BossSuccess();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//bossattacktime_success
            

            case ButtonTag.bossattacktime_fail://
                // Only SwordDungeon and DayDungeon are handled; in any other game type the popup
                // stays open. For DayDungeon, gType becomes GamePause before DayDungeonEndAction
                // runs. BossDungeonIn and DayDungeonInStart refuse entry while in that state.
                if(GameManager.gm.gType == GameType.SwordDungeon)
                {
                    GameManager.gm.BossFail();
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                }
                else if(GameManager.gm.gType == GameType.DayDungeon)
                {
                    GameManager.gm.gType = GameType.GamePause;
                    GameManager.gm.DayDungeonEndAction();
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                }
                break;//bossattacktime_fail

            case ButtonTag.bossDirectChallenge:
                // The challenge needs the monster at or above a tenth of defalt_hp, using integer
                // division. With a max of 1005 the bar is 100, so an enemy_hp of 99 returns
                // silently.
                BigInteger max = GameManager.gm.NowMonMng().defalt_hp;
                BigInteger temp = GameManager.gm.NowMonMng().enemy_hp;
                BigInteger hp = max / 10;
                Debug.Log("nHp : " + temp + ",mHp : " + hp);
                if(temp < hp)
                {
                    return;
                }
                // Costs 3 from field 3 of userData0, read as potions; with fewer, nothing happens.
                // On success the new count is written back as a string, the potion display
                // refreshes, the boss fight starts and this button hides itself.
                int potion = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
                int bos_potion = 3;
                if(potion >= bos_potion)
                {
                    GameDatabase.GetInstance().DictionarySetData("userData0", 3, (potion - bos_potion) + "");
                    GameManager.gm.MoneyViewRefresh("potion");
                
                    GameManager.gm.BossDirectStart();

                    NGUITools.SetActive(this.gameObject, false);
                }
                break;//bossDirectChallenge

            case ButtonTag.Juven_success:
                GameManager.gm.JuvenSuccessClose();
                break;
            #endregion

            case ButtonTag.equipClose_popup://
                GameManager.gm.EquipTapClose();
                break;//equipClose

            /// <summary> Slot Machine    </summary>
            case ButtonTag.timereward://
                break;//timereward

            /// <summary> 장기 방치 보상 </summary>
            case ButtonTag.longtimereward://
                // The reward travels in getObject's name, which GameDatabaseConvertBigIntegerMoney
                // turns into a BigInteger. The popup's opener must therefore store the amount
                // there.
                BigInteger gold = GameDatabase.GameDatabaseConvertBigIntegerMoney(getObject.name);
                GameManager.gm.LongTimeReward(gold);
                break;//longtimereward

            /// <summary> ADS_LIST    </summary>
            case ButtonTag.adsTapClose://
                // Refreshes one display chosen by etcNumber: 0 potion, 1 ston, 2 diamond, passing
                // true. Other values refresh nothing. Then the object this button is on closes.
                switch(etcNumber)
                {
                    case 0:
                        GameManager.gm.MoneyViewRefresh("potion", true);
                        break;
                    case 1:
                        GameManager.gm.MoneyViewRefresh("ston", true);
                        break;
                    case 2:
                        GameManager.gm.MoneyViewRefresh("diamond", true);
                        break;
                }
                GameManager.gm.POPUP_CLOSE(this.gameObject, 0);
                break;//adsTapClose

            /// <summary> ILLUSTRATION    </summary>
            case ButtonTag.IllustTapClose://
                // illustPause is cleared only when illsu_tap.tap_autoClose is set; the close
                // itself happens in every case.
                if(GameManager.gm.illsu_tap.tap_autoClose)
                {
                    GameManager.gm.illustPause = false;
                }
                GameManager.gm.POPUP_CLOSE(this.gameObject, 0); 
                break;//IllustTapClose

            case ButtonTag.PlayerDetailClose:
                GameManager.gm.POPUP_TapList_CLOSE(getObject);
                break;

            /// <summary> ReViewAndFavorit    </summary>
            case ButtonTag.ReviewOpen://
                // ReviewOpen, ReviewClose and Review_gps_reward_close all call ReviewForntReward,
                // so the reward path is the same whether or not the store page was opened.
                Application.OpenURL(GPGSMng.storeUrl);
                GameManager.gm.ReviewForntReward();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//ReviewOpen

            case ButtonTag.ReviewClose://
                GameManager.gm.ReviewForntReward();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//ReviewClose

            case ButtonTag.Review_gps_reward_close:
                GameManager.gm.ReviewForntReward();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//Review_gps_reward_close
            
            /// <summary> Achivement    </summary>
            case ButtonTag.GPGPAch://
                // Requires GpgsState. ShowAdView is set before the platform's achievements UI is
                // shown, and the loading overlay opened with "null" is not closed here.
                if(!GameManager.gm.GpgsState())
                {
                    return;
                }
                GPGSMng.GetInstance.uADMng.ShowAdView = true;
                GameManager.gm.LoadingOpen("null");    
                GPGSMng.GetInstance.ClickShowAchievements();
                break;//GPGPAch

            /// <summary> Rank    </summary>
            case ButtonTag.GPGSRank://
                if(!GameManager.gm.GpgsState())
                {
                    return;
                }
                GPGSMng.GetInstance.uADMng.ShowAdView = true;
                GameManager.gm.LoadingOpen("null");
                GameManager.gm.GooglaLeaderBoardSend(true);
                break;//GPGSRank

            case ButtonTag.ADSListTapClose://
                break;//ADSListTapClose


            /// <summary> 환생 전체 랭킹 1위 보이기 </summary>
            case ButtonTag.JuvenComnfirmNoti:
                // Requests the rebirth top-100 data first, then shows notice 158. Its follow-up
                // JuvenComnfirm re-checks the connection before opening the overlay and sending.
                NetworkManager.Instance.RankTop100_Rebirth1();
                GameManager.gm.NotiTextPopUp(158, null, ButtonTag.JuvenComnfirm, true, false);
                break;

            /// <summary> Juven    </summary>
            case ButtonTag.JuvenComnfirm://
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                GameManager.gm.LoadingOpen("null");
                NetworkManager.Instance.RankTop100StartSender_Reb();
                break;//JuvenComnfirm

            case ButtonTag.AppQuit:
                GameDatabase.GetInstance().AnalyticsCustomEvent("GameBackKeyOut"); 
                Application.Quit();
                break;//AppQuit
            #region Shop
            case ButtonTag.BuyAngelFinger://
                break;//BuyAngelFinger

            case ButtonTag.FingerPotionBuy://
                // etcNumber picks the product: 0, 1 or 2. Each marks its userData0 fields with
                // "1", passes 4999 (for 0) or 6999 (for 1 and 2) as the first PSD_Counsume amount,
                // reinitialises aInit_cash and uploads user info before closing. Any other value
                // does nothing and leaves the popup open.
                if(etcNumber == 0)
                {
                    GameDatabase.GetInstance().DictionarySetData("userData0", 15, "1");
                    GameDatabase.GetInstance().DictionarySetData("userData0", 17, "1");
                    GameDatabase.GetInstance().gInfoValue.PSD_Counsume(4999, 0, 0, 0, true);
                    GameManager.gm.StartMagicMindFinger("magic");
                    GameManager.aInit_cash.aInfo[0].FreeFingerStopAndBuyStart();
                    GameManager.aInit_cash.InitData();
                    GameManager.aInit_cash.OnlyPurchasCheck();
                    NetworkManager.Instance.UserInfoSender();
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                }else if(etcNumber == 1)
                {
                    GameDatabase.GetInstance().DictionarySetData("userData0", 16, "1");
                    GameDatabase.GetInstance().DictionarySetData("userData0", 18, "1");
                    GameDatabase.GetInstance().gInfoValue.PSD_Counsume(6999, 0, 0, 0, true);
                    GameManager.gm.StartMagicMindFinger("mind");
                    GameManager.aInit_cash.aInfo[1].FreeFingerStopAndBuyStart();
                    GameManager.aInit_cash.InitData();
                    GameManager.aInit_cash.OnlyPurchasCheck();
                    NetworkManager.Instance.UserInfoSender();
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                }else if(etcNumber == 2)
                {
                    // Product 2 also writes 0 to buff_angel_time, the condition ADS slot 7 checks.
                    // It also sets gInfoValue.AngelFinger, shows finger button 2 and refreshes
                    // aInit.aInfo[4] rather than an aInit_cash entry.
                    EncryptedPlayerPrefs.SetInt("buff_angel_time", 0);

                    GameDatabase.GetInstance().DictionarySetData("userData0", 35, "1");
                    GameDatabase.GetInstance().gInfoValue.PSD_Counsume(6999, 0, 0, 0, true);
                    GameDatabase.GetInstance().gInfoValue.AngelFinger = true;
                    GameManager.aInit_cash.InitData();

                    NGUITools.SetActive(GameManager.gm.object_mFinger_btn[2].gameObject, true);

                    GameManager.aInit.aInfo[4].SetData();
                    NetworkManager.Instance.UserInfoSender();
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                }
                break;//FingerPotionBuy
            #endregion
            /// <summary> Ads 무료 </summary>
            case ButtonTag.FreeMagicFinger:
                // A positive VideoFreeMagicFinger counter shows notice 484 with tap_text entry 84
                // inserted and stops. Otherwise a local push is scheduled with 86400, the free
                // finger starts and bt becomes None.
                if(EncryptedPlayerPrefs.GetInt("VideoFreeMagicFinger") > 0)
                {
                    string[] get_string = new string[] {GameDatabase.EtcStringLoad("tap_text", 84)};
                    GameManager.gm.NotiTextPopUp(484, get_string, ButtonTag.PopUpCloseNoAction, false, false);
                }else
                {
                    GameManager.gm.MagicFingerLocalPush(86400L);
                    GameManager.aInit_cash.aInfo[0].Finger();
                    GameManager.gm.StartMagicFingerFree();
                    bt = ButtonTag.None;
                }
                break;

            case ButtonTag.FreeMindFinger:
                // Mirror of FreeMagicFinger with counter VideoFreeMindFinger, tap_text entry 87,
                // aInfo[1] and push value 172800, twice the magic value.
                if(EncryptedPlayerPrefs.GetInt("VideoFreeMindFinger") > 0)
                {
                    string[] get_string = new string[] {GameDatabase.EtcStringLoad("tap_text", 87)};
                    GameManager.gm.NotiTextPopUp(484, get_string, ButtonTag.PopUpCloseNoAction, false, false);
                }else
                {
                    GameManager.gm.MindFingerLocalPush(172800L);
                    GameManager.aInit_cash.aInfo[1].Finger();
                    GameManager.gm.StartMindFingerFree();
                    bt = ButtonTag.None;
                }
                break;

            /// <summary> 강화    </summary>
            case ButtonTag.Reinforce_InExpress:
                NGUITools.SetActive(getObject, false);
                break;//Reinforce_InExpress

            case ButtonTag.Reinforce_InPotion://
                // The three reinforce buttons first run the percent check with a key naming the
                // source, then call srIn. Both stone variants call ReinforceSton and differ only
                // in that key.
                GameManager.gm.SwordPotionPlusPercentCheck("Button-potion-reinforce-lvpercent");
                GameManager.srIn.ReinforcePotion();
                break;//Reinforce_InPotion

            case ButtonTag.Reinforce_InDia://
                GameManager.gm.SwordStonePlusPercentCheck("Button-stone-reinforce-lvnodown");
                GameManager.srIn.ReinforceSton();
                break;//Reinforce_InDia

            case ButtonTag.Reinforce_InHigh1Ston://
                GameManager.gm.SwordStonePlusPercentCheck("High1Ston");
                GameManager.srIn.ReinforceSton();
                break;

            case ButtonTag.Main_Reinforce://
                GameManager.gm.SwordReinforce();
                break;//Main_Reinforce

            case ButtonTag.InChoSword://
                // Closes the prompt, spends 10 through the third PSD_Counsume argument, sets
                // mi_cho_sword to 1 and uploads, all before SwordReinforce runs.
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, 10, 0, true);
                NetworkManager.Instance.mi_cho_sword = 1;
                NetworkManager.Instance.UserInfoSender();
                GameManager.gm.SwordReinforce();
                break;

            case ButtonTag.Reinforce_InReinforce://OldNewYouthOption
                // Starts only while rf_state is NONE, so taps during a running reinforcement are
                // ignored.
                if(GameManager.gm.rf_state == SwordReinforceState.NONE)
                {
                    GameManager.gm.SowrdReinforceStart(false, true);
                }
                break;//Reinforce_InReinforce

            case ButtonTag.MainReinforceWaringGoGo://
                // Starts with the flags reversed from Reinforce_InReinforce, (true, false), and
                // without the rf_state check.
                GameManager.gm.SowrdReinforceStart(true, false);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//MainReinforceWaringGoGo

            case ButtonTag.ReinforceWaringIngoreClose://
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//ReinforceWaringIngoreClose

            /// <summary> Quest    </summary>
            case ButtonTag.Quest_Complete://
                // Offline the press does nothing. etcNumber is the quest index. Field questNum of
                // userData10 is the reward step, which selects the row of the reward table. The
                // level add and count reset run before the server send, and bt becomes None so one
                // press completes the quest once.
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                int questNum = etcNumber;
                int rewardNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData10", questNum));
                
                GameManager.StringBuilderRemove();
                // StringBuilderRemove is called before each use of the shared GameManager.sb. For
                // quest 3 the table name built here is "qu_complete_reward3".
                string getFileCsvName = GameManager.sb.Append("qu_complete_reward").Append(questNum).ToString();
                int mReward = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(getFileCsvName)[rewardNum]);

                GameDatabase.GetInstance().gInfoValue.SetQuestLevelAdd(questNum);
                GameDatabase.GetInstance().gInfoValue.SetNowQuestCountReset(q_num: questNum);
                
                bt = ButtonTag.None;

                GameManager.popup_questInit.OnEnableStateRefresh();    

                long serverSearchValue = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData11", questNum));
                // After the increment, a step of 1 marks the first completion and is sent as an
                // insert; every later step is an update. For example, stored step 0 becomes
                // rewardNum 1 and goes to QuestInsertSender, while stored 4 becomes 5 and goes to
                // QuestUpdateSender.
                rewardNum++;

                if(rewardNum == 1)
                {
                    NetworkManager.Instance.QuestInsertSender(questNum, serverSearchValue.ToString(), 0, rewardNum);
                }else
                {
                    NetworkManager.Instance.QuestUpdateSender(questNum, serverSearchValue.ToString(), 0, rewardNum);
                }

                // Reward kind: quest 20 always gets kind 2. Other quests get kind 0 on even steps
                // and kind 1 on odd steps, so step 1 gives kind 1 and step 2 gives kind 0. The
                // amount mReward was read with the step before the increment.
                int checkRewardNum = rewardNum % 2;

                if(questNum == 20)
                {
                    GameManager.gm.QuestReward(2, mReward);
                }else if(checkRewardNum == 0)
                {
                    GameManager.gm.QuestReward(0, mReward);
                }else
                {
                    GameManager.gm.QuestReward(1, mReward);
                }
                break;//Quest_Complete

            case ButtonTag.Reinforce_InNone://
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//Reinforce_InNone

            case ButtonTag.Rebirth_RndExtract://
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                GameManager.gm.RebirthRandomExtract();
                break;//Rebirth_RndExtract

            case ButtonTag.MakingInfo_Choice://
                // -1 means no entry. Choosing the already selected idx does nothing, so the list
                // rebuild and background change run only when the selection changes.
                if(etcNumber != -1)
                {
                    if(GameManager.making_popup.m_init.making_sm.idx != etcNumber)
                    {
                        GameManager.making_popup.m_init.making_sm.idx = etcNumber;
                        GameManager.making_popup.m_init.making_sm.MakingImteList();

                        GameManager.making_popup.m_init.MakingSelectBg();
                    }
                }
                break;//MakingInfo_Choice

            case ButtonTag.Making_Start://
                // Making_Start and MakingSpecial_Start both need a connection and a chosen recipe,
                // meaning etcNumber is not -1.
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                if(etcNumber != -1)
                {
                    GameManager.gm.MakingResultStart(etcNumber);
                }
                break;//Making_Start

            case ButtonTag.MakingSpecial_Start:
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                if(etcNumber != -1)
                {
                    GameManager.gm.MakingSpecialResultStart(etcNumber);
                }
                break;//MakingSpecial_Start

            case ButtonTag.Making_ScrView_Panel://
                // etcNumber is one-based here: 0 selects no panel, and n opens panel n-1. Value 1
                // also rebuilds the making list and runs MakingPastComplete, in that order.
                if(etcNumber != 0)
                {
                    GameManager.gm.MakingListPanel(etcNumber - 1);
                }
                switch(etcNumber)
                {
                    case 1:
                        GameManager.making_popup.m_init.MakingListStart();
                        GameManager.making_popup.m_init.making_sm.MakingImteList();
                        GameManager.gm.making_InDt.MakingPastComplete();
                        break;
                }
                break;//Making_ScrView_Panel

            case ButtonTag.Oora_Release:
                // Scans OoraSelect() up to MaxOoraSelect entries for the viewed now_mSelectNum.
                // The matching slot index goes to mSelectNum and the stored value minus 1 to
                // cUseIdx. For example, slots {0, 3} with 3 viewed give mSelectNum 1 and cUseIdx
                // 2.
                int[] mSlotSelect = GameManager.gm.making_InDt.OoraSelect();
                int mSlotNumber = GameManager.making_popup.ms_init.now_mSelectNum;
                int mSelectNum = -1;
                int cUseIdx = -1;
                for(int i = 0; i < GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; i++)
                {
                    if(mSlotSelect[i] == mSlotNumber)
                    {
                        mSelectNum = i;
                        cUseIdx = mSlotSelect[i] - 1;
                        break;
                    }
                }
                if(mSelectNum != -1)
                {
                    // mAtnCnt is set to 10 only while cUseIdx is inside oora_ppty_apply. Then the
                    // slot is passed to OoraSlotSelect and the button switches to "release".
                    if(cUseIdx >= 0 && cUseIdx < GameManager.gm.making_InDt.op.oora_ppty_apply.Count)
                    {
                        GameManager.gm.making_InDt.op.oora_ppty_apply[cUseIdx].mAtnCnt = 10;
                    }
                    GameManager.making_popup.ms_init.now_mSelectNum = 0;
                    GameManager.gm.making_InDt.OoraSlotSelect(mSelectNum);
                    GameManager.making_popup.ms_init.ReleaseOrSelectButton(mSlotNumber, "release");
                }
                // Whether or not a match was found, the viewed selection resets to 0 and the
                // highlight sprite, if present, shows "No".
                GameManager.making_popup.ms_init.now_mSelectNum = 0;
                if(GameManager.making_popup.ms_init.sprite_NowIconLine != null)
                {
                    GameManager.making_popup.ms_init.sprite_NowIconLine.spriteName = "No";
                }
                break;//Oora_Release

            case ButtonTag.Oora_Select:
                // AuroraType sorts the viewed value into "basic", which uses slot 0, or "special",
                // which uses slot 1. A free slot (0) is filled; an occupied one calls
                // OoraMaxSlotChange. Any other type does nothing.
                int NowOora = (int)GameManager.making_popup.ms_init.now_mSelectNum;
                if(SpecialAurora.AuroraType(NowOora) == "basic")
                {
                    int oSelect = GameManager.gm.making_InDt.OoraSelect()[0];
                    if(oSelect == 0)
                    {
                        GameManager.gm.making_InDt.OoraSlotSelect(0);
                    }else
                    {
                        GameManager.making_popup.ms_init.OoraMaxSlotChange();
                    }
                }else if(SpecialAurora.AuroraType(NowOora) == "special")
                {
                    int oSelect = GameManager.gm.making_InDt.OoraSelect()[1];
                    if(oSelect == 0)
                    {
                        GameManager.gm.making_InDt.OoraSlotSelect(1);
                    }else
                    {
                        GameManager.making_popup.ms_init.OoraMaxSlotChange();
                    }
                }
                break;//Oora_Select

            case ButtonTag.Oora_SlotChange0:
                GameManager.gm.making_InDt.OoraSlotMaxChange(0);
                break;//Oora_SlotChange0

            case ButtonTag.Oora_SlotChange1:
                GameManager.gm.making_InDt.OoraSlotMaxChange(1);
                break;//Oora_SlotChange1

            case ButtonTag.Oora_SlotChange2:
                GameManager.gm.making_InDt.OoraSlotMaxChange(2);
                break;//Oora_SlotChange2

            case ButtonTag.Oora_SlotChange3:
                GameManager.gm.making_InDt.OoraSlotMaxChange(3);
                break;//Oora_SlotChange3

            /// <summary> Consume_InAppExpendables </summary>
            case ButtonTag.InAppBuyPopUp:
                // -1 closes the popup; any other value opens the potion or stone purchase list at
                // that index. DiamondBuyTapMove uses index 3.
                if(etcNumber != -1)
                {
                    GameManager.gm.InAppPotionStonPopUpList(etcNumber);
                }else if(etcNumber == -1)
                {
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                }
                
                break;

            case ButtonTag.InAppExpendablesBuy:
                // Two-stage purchase keyed by etcNumber. Case 0 is the first stage: it resets the
                // purchase info, copies etcNumber2 into the OK button's etcNumber along with
                // etcString, and retags that button InAppExpendablesBuy. The confirm press
                // therefore re-enters this case with the copied value selecting 10, 2 or 3.
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                switch(etcNumber)
                {
                    case 0://메카닉
                        GameManager.gm.BuyConfirmPurchaseInfoReset();
                        GameManager.notic_ok_button.etcNumber = etcNumber2;
                        GameManager.notic_ok_button.etcString = etcString;
                        GameManager.notic_ok_button.bt = ButtonTag.InAppExpendablesBuy;
                        GameManager.gm.ConsumeBuyMecanicConfirm(etcString);
                        break;

                    case 10:
                        // Sends a payment request for the product in etcString, with no local
                        // checks.
                        NetworkManager.Instance.InappPaySender1(1, 1, etcString);
                        break;
                    case 2://강화용 스톤
                        // Pays etcNumber2 stones counted from field 4 of userData0, passing them
                        // as the second PSD_Counsume argument. With fewer stones nothing happens
                        // and the notice stays open. On success, purchaseSucceededSetData grants
                        // etcString with "ston_use" and OBJ_Notic closes.
                        int ston = etcNumber2;
                        int stonCou = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
                        if(stonCou >= ston)
                        {
                            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, ston, 0, 0, false);
                            GameManager.gm.purchaseSucceededSetData(etcString, "ston_use");
                            GameManager.gm.POPUP_CLOSE(GameManager.OBJ_Notic, 0);
                        }
                        break;
                    case 3://
                        // Same flow with diamonds counted from field 44 of userData0 rather than
                        // DiamondAll. They are passed as the third PSD_Counsume argument, with
                        // "diamond_use".
                        int dia = etcNumber2;
                        int diaCou = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
                        if(diaCou >= dia)
                        {
                            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, dia, 0, true);
                            GameManager.gm.purchaseSucceededSetData(etcString, "diamond_use");
                            GameManager.gm.POPUP_CLOSE(GameManager.OBJ_Notic, 0);
                        }
                        break;

                    
                }
                break;

            case ButtonTag.JewelryOpen:
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }

                NewJewelryDataBase.KipJewelryBoxOpen(5);
                break;//JewelryOpen

            case ButtonTag.CounsumeItemOnOff:
                
                // Runs CounsumItemOnOff for item etcNumber, then re-runs ReinforceSton.
                // InAppExpendUsePause makes the same first call but refreshes mm_init's info
                // instead.
                GameManager.gm.CounsumItemOnOff(etcNumber);
                GameManager.srIn.ReinforceSton();
                break;//CounsumeItemOnOff

            case ButtonTag.InAppExpendUsePause:
                GameManager.gm.CounsumItemOnOff(etcNumber);
                GameManager.making_popup.mm_init.InAppExpendInfo(etcNumber);
                break;

            case ButtonTag.InAppExpendUse:
                // Item 0 is refused before the connection check. Item 3 passes 1 as the third
                // InAppExpendActive argument; all other items pass 0.
                if(etcNumber == 0)
                {
                    return;
                }
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                if(etcNumber == 3)
                {
                    GameManager.gm.InAppExpendActive(etcNumber, 0, 1);
                }else
                {
                    GameManager.gm.InAppExpendActive(etcNumber, 0, 0);
                }
                break;

            case ButtonTag.InAppExpendUseClose:
                GameManager.gm.MakingTapConsumeUse();
                break;

            case ButtonTag.InAppExpendTapOpen:
                GameManager.gm.InAppExpendPopUpList(etcNumber);
                break;//InAppExpendTapOpen

            case ButtonTag.InAppMiddlePackage:
                break;//InAppMiddlePackage

            case ButtonTag.InAppMiddlePackageClose:
                GameManager.gm.MiddlePackageBuySuccessClose();
                break;//InAppMiddlePackageClose

            case ButtonTag.StartPackage:
                break;//StartPackage
            
            case ButtonTag.InAppTapVideo:
                // The four shop tabs share one pattern: exactly one ads_tap page is active and its
                // bottomBtn is white, while the other three are black. The index order is video 0,
                // cash 1, design 2, expendables 3, so adding a tab means updating all four cases.
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[0], true);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[1], false);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[2], false);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[3], false);
                GameManager.aInit_cash.bottomBtn[0].color = Color.white;
                GameManager.aInit_cash.bottomBtn[1].color = Color.black;
                GameManager.aInit_cash.bottomBtn[2].color = Color.black;
                GameManager.aInit_cash.bottomBtn[3].color = Color.black;
                break;//

            case ButtonTag.InAppTapCash:
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[0], false);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[1], true);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[2], false);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[3], false);
                GameManager.aInit_cash.bottomBtn[0].color = Color.black;
                GameManager.aInit_cash.bottomBtn[1].color = Color.white;
                GameManager.aInit_cash.bottomBtn[2].color = Color.black;
                GameManager.aInit_cash.bottomBtn[3].color = Color.black;
                break;

            case ButtonTag.InAppTapDesign:
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[0], false);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[1], false);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[2], true);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[3], false);
                GameManager.aInit_cash.bottomBtn[0].color = Color.black;
                GameManager.aInit_cash.bottomBtn[1].color = Color.black;
                GameManager.aInit_cash.bottomBtn[2].color = Color.white;
                GameManager.aInit_cash.bottomBtn[3].color = Color.black;
                break;

            case ButtonTag.InAppTapExpendables:
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[0], false);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[1], false);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[2], false);
                NGUITools.SetActive(GameManager.aInit_cash.ads_tap[3], true);
                GameManager.aInit_cash.bottomBtn[0].color = Color.black;
                GameManager.aInit_cash.bottomBtn[1].color = Color.black;
                GameManager.aInit_cash.bottomBtn[2].color = Color.black;
                GameManager.aInit_cash.bottomBtn[3].color = Color.white;
                break;

            case ButtonTag.CafePotion:
                // Field 24 of userData0 marks the first visit. At 0 it becomes "1", CafeLink runs
                // and GLink opens the profile page; later visits open the home page. Outside SDK
                // levels 16 to 27, both paths use the browser instead.
                int cafeCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 24));
                if(cafeCnt == 0)
                {
                    GameDatabase.GetInstance().DictionarySetData("userData0", 24, "1");
                    GameManager.gm.CafeLink();
                    if(GameManager.gm.GetSDKLevel() >= 16 && GameManager.gm.GetSDKLevel() < 28)
                    {
                        GLink.sharedInstance().executeProfile();
                    }else
                    {
                        Application.OpenURL("http://cafe.naver.com/examplecafe");
                    }
                }else
                {
                    if(GameManager.gm.GetSDKLevel() >= 16 && GameManager.gm.GetSDKLevel() < 28)
                    {
                        GLink.sharedInstance().executeHome();
                    }else
                    {
                        Application.OpenURL("http://cafe.naver.com/examplecafe");
                    }
                }
                break;

            case ButtonTag.FriendPotion:
                // Uses plain PlayerPrefs rather than EncryptedPlayerPrefs. An empty "share" value,
                // which Unity also returns for a missing key, runs FriendLink; anything else calls
                // ShareUrl.
                if(PlayerPrefs.GetString("share") == string.Empty)//처음인지 아닌경우
                {
                    GameManager.gm.FriendLink();
                }else
                {
                    GPGSMng.GetInstance.ShareUrl();
                }
                break;
                
            #region Relics
            /// <summary> 유물판매         </summary>
            case ButtonTag.RelicsSell://
                // getObject's name holds the one-based relic pick; "0" means nothing is left to
                // sell, and a sale sets it back to "0" so a second tap returns early. The cost is
                // rebirth_sell_ston[pick-1] plus rebirth_cnt_sell_ston[total processed count];
                // entries of 50 and 20 give 70. The sale needs a positive stone count (field 4) of
                // at least that sum.
                if(getObject.name == "0")
                {
                    return;
                }
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                int pickNum = int.Parse(getObject.name);
                int rltype = etcNumber;
                int counsum = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
                int relicProssCnt = GameDatabase.GetInstance().rDataReturn.mRelicsProssAllCount;
                int relicSell = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_sell_ston")[pickNum - 1]);
                int relicSellCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_cnt_sell_ston")[relicProssCnt]);
                int stonCounsume = relicSell + relicSellCnt;
                if(counsum > 0 && stonCounsume <= counsum)
                {
                    GameManager.gm.ReliceSellSuccess(rltype, pickNum, stonCounsume, counsum);
                    getObject.name = "0";
                }
                break;

            /// <summary> 클라우드 세이브불러오기    </summary>
            case ButtonTag.CloudSaveErr://
                // Signs out of the game services before quitting.
                GPGSMng.GetInstance.LogoutGPGS();
                Application.Quit();
                break;
            #endregion



            /// <summary> Just Reward 메일 보상 이펙트 </summary>
            case ButtonTag.JuvenReward://
                // etcString names the money display to refresh, with true as the second argument,
                // before the popup closes.
                GameManager.gm.MoneyViewRefresh(etcString, true);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            /// <summary> Share    </summary>
            case ButtonTag.SwordResultShare://
                // Shares only when mainShareOnOff in CsvData's e-data is 0; any other value leaves
                // the button inert.
                CsvData.ed shEd = CsvData.GetInstance().GetEdata();
                if(shEd.mainShareOnOff == 0)
                {
                    GameManager.gm.GPGSShareMessage();
                }
                break;

            #region Please
            /// <summary> Today Rewward Share 기여도 배당 </summary>
            case ButtonTag.ToDayRewardShare://
                GameManager.gm.ToDayShare();
                break;

            /// <summary> CuponTapOpen </summary>
            case ButtonTag.CuponTapOpen:
                GameManager.gm.CuponTapOpen();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            /// <summary> CuponEnter </summary>
            case ButtonTag.CuponEnter:
                // getObject must carry a UILabel. Its text is sent as typed, with no local check
                // of length or emptiness.
                UILabel pInput = getObject.GetComponent<UILabel>();
                string couponnum = pInput.text;

                NetworkManager.Instance.CouponCheckSender(couponnum);
                break;

            /// <summary> popUpSuccess_coupon 부가 쿠폰 </summary>
            case ButtonTag.pCuponSuccess:
                break;

            /// <summary> popUpSuccess_coupon 주 쿠폰 </summary>
            case ButtonTag.sCuponSuccess:
                break;
            
            /// <summary> NGUITools Gameobject SetActiveFalse </summary>
            case ButtonTag.NGUIToolsFalse:
                GameManager.gm.POPUP_TapList_CLOSE(getObject);
                break;
            #endregion
            /// <summary> Equip Skill Evo Buy</summary>
            case ButtonTag.Skill1Evo1:
                // Skill1Evo1 and Skill1Evo2 write "1" or "2" into field 29 of userData0, and the
                // Skill2 tags write into field 30. All four then refresh the same three views,
                // with MainKangtaGrigiButtonImage(2), and close.
                GameDatabase.GetInstance().DictionarySetData("userData0", 29, "1");
                GameManager.gm.MainKangtaGrigiButtonImage(2);
                GameManager.equipInit_skill.EquipTapSkillRefresh();
                GameManager.gm.ViewInfoRefresh();

                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;
            case ButtonTag.Skill1Evo2:

                GameDatabase.GetInstance().DictionarySetData("userData0", 29, "2");
                GameManager.gm.MainKangtaGrigiButtonImage(2);
                GameManager.equipInit_skill.EquipTapSkillRefresh();
                GameManager.gm.ViewInfoRefresh();

                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;
            case ButtonTag.Skill2Evo1:
                GameDatabase.GetInstance().DictionarySetData("userData0", 30, "1");
                GameManager.gm.MainKangtaGrigiButtonImage(2);
                GameManager.equipInit_skill.EquipTapSkillRefresh();
                GameManager.gm.ViewInfoRefresh();

                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;
            case ButtonTag.Skill2Evo2:
                GameDatabase.GetInstance().DictionarySetData("userData0", 30, "2");
                GameManager.gm.MainKangtaGrigiButtonImage(2);
                GameManager.equipInit_skill.EquipTapSkillRefresh();
                GameManager.gm.ViewInfoRefresh();

                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;
            /// <summary> Tutorial </summary>
            case ButtonTag.OptionTutorial:
                if(!GameManager.gm.GpgsState())
                {
                    return;
                }
                GameManager.gm.Tutorial();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                
                break;

            #region AdsStation
            /// <summary> Ads Stations       </summary>
            case ButtonTag.Ston_Stations://Tnk
                // Ston_Stations passes etcString to its offer list, while Potion_Stations opens
                // its list with no argument.
                GPGSMng.GetInstance.tnkFactory.TnkAdOpenAdList(etcString);
                break;

            case ButtonTag.Potion_Stations://Igaworks popcorn
                GPGSMng.GetInstance.igawarks_adPOPcorn.PopCornAdOpenAdList();
                break;

            case ButtonTag.BossKillVideoRewardBox:
                // An etcNumber of 1 or less only closes the popup. A larger value goes to
                // BossKillReward with true, after Object_explosion is hidden. Both paths zero
                // etcNumber, so a second tap takes the close-only branch.
                if(etcNumber <= 1)
                {
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                    etcNumber = 0;
                    return;
                }
                NGUITools.SetActive(GameManager.gm.Object_explosion, false);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                GameManager.gm.BossKillReward(etcNumber, true);
                etcNumber = 0;
                break;
            #endregion

            case ButtonTag.AppVersitonStore:
                Application.OpenURL(GPGSMng.storeUrl);
                break;

            /// <summary> 유물 재료 제작 </summary>
            case ButtonTag.MakingHighSton:
                if(etcNumber != -1)
                {
                    GameManager.making_popup.mhs_init.MakingHighStonResult(etcNumber);
                    GameManager.gm.HighStonButtonRef();
                }
                break;

            case ButtonTag.MakingHighStonCloseTap:
                // Field 6 of userData0 picks the refresh: 0 or 1 refresh "ston" with false, 2
                // refreshes "h1ston" with true, and 3 or other values refresh nothing. The effect
                // enable, the result refresh and the close then run in every case.
                int metarial2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
                switch(metarial2)
                {
                    case 0:
                    case 1:
                        GameManager.gm.MoneyViewRefresh("ston", false);
                        break;
                    case 2:
                        GameManager.gm.MoneyViewRefresh("h1ston", true);
                        break;
                    case 3:
                        break;
                }
                GameManager.making_popup.mhs_init.ase_setEffect_h1ston.enabled = true;

                GameManager.making_popup.mhs_init.MakingHighResultStonRef();

                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            /// <summary> 제조 품 구매 </summary>
            case ButtonTag.BuyMakingDesign:
                // First stage, when etcString is "confirm": the numbers are copied onto
                // notic_ok_button, its etcString is blanked so that its own BuyMakingDesign press
                // takes the second branch, and the price confirmation is shown.
                if(etcString == "confirm")
                {
                    GameManager.gm.BuyConfirmPurchaseInfoReset();
                    GameManager.notic_ok_button.etcNumber = etcNumber;
                    GameManager.notic_ok_button.etcNumber2 = etcNumber2;
                    GameManager.notic_ok_button.etcString = string.Empty;
                    GameManager.gm.ConsumeBuyDesignConfirm(etcNumber2);// 구매가격
                }else if(etcNumber != -1 || etcNumber2 != -1)
                {
                    // Second stage: etcNumber2 is passed as the first PSD_Counsume amount, design
                    // etcNumber is recorded, its userData12 entry is sent with AuroraInsertSender,
                    // and the potion display refreshes before the close.
                    GameDatabase.GetInstance().gInfoValue.PSD_Counsume(etcNumber2, 0, 0, 0, true);
                    GameManager.gm.MakingMetarialBuy("design", etcNumber, etcNumber2);  

                    string exAurora = GameDatabase.GetInstance().DictionaryGetData("userData12", etcNumber);
                    NetworkManager.Instance.AuroraInsertSender(etcNumber, exAurora, 0);

                    GameManager.gm.MoneyViewRefresh("potion", false);   

                    GameManager.gm.POPUP_CLOSE(getObject, 0);                                  
                }
                break;

            case ButtonTag.BossDungeonInKeyCheck:
                GameManager.gm.DungeonInKeyCheckPopUp();
                break;

            /// <summary> 보스던전 </summary>
            case ButtonTag.BossDungeonIn:
                // Entry is refused offline and whenever gType is BossDungeon, GamePause,
                // GameTypeChangeWait or DayDungeon. Only other states move the player from the
                // normal map into the boss dungeon.
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                if(GameManager.gm.gType == GameType.BossDungeon || GameManager.gm.gType == GameType.GamePause || GameManager.gm.gType == GameType.GameTypeChangeWait)
                {
                    return;
                }
                if(GameManager.gm.gType == GameType.DayDungeon)
                {
                    return;
                }
                if(GameManager.gm.gType == GameType.BossDungeon)
                {
                    return;
                }
                
                GameManager.gm.OutBasicGameInBossDungeonMapMonsterSetting();
                break;
            
            case ButtonTag.BossDungeonRewardClose:
                GameManager.gm.BossDungeonPlayReward();
                break;

            case ButtonTag.BossDungeonEndClose:
                // Restores the normal map and monsters, the counterpart of the setup BossDungeonIn
                // calls, before closing.
                GameManager.gm.OutBossDungeonInBasicGameMapMonsterSetting();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            case ButtonTag.BossDungeon24GetKey:
                GameManager.gm.GetKeyCompleate();
                break;

            /// <summary> 네트워크 에러 </summary>
            case ButtonTag.NetworkError:
                // NetworkError and HackNext both quit the application.
                Application.Quit();
                break;
            // The intro network error hides its popup and calls AppStart again.
            case ButtonTag.IntroNetworkError:
                NGUITools.SetActive(getObject, false);
                GPGSMng.GetInstance.AppStart();
                break;
            case ButtonTag.HackNext:
                Application.Quit();
                break;
            case ButtonTag.IntroSignup:
            // 닉네임 체크
            // 가입
            
                string ftuid = NetworkManager.Instance.UserId();
                string duname = GPGSMng.GetInstance.label_signUserNick.text;
                string dreid = GPGSMng.GetInstance.label_signRecomNick.text;

                Debug.Log(ftuid + ", " + duname + ", " + dreid);
                // Validation order: an empty nickname gives IntroSignFail(19), a length outside 2
                // to 8 characters gives 20, and an empty user id gives 21. Each stops the press,
                // so a 1-character or 9-character name gets 20. The recommender nickname dreid may
                // be empty.
                if(duname == string.Empty)
                {
                    GameDatabase.GetInstance().IntroSignFail(19);
                    return;
                }
                if(duname.Length < 2 || duname.Length > 8)
                {
                    GameDatabase.GetInstance().IntroSignFail(20);
                    return;
                }
                if(ftuid == string.Empty)
                {
                    GameDatabase.GetInstance().IntroSignFail(21);
                    return;
                }
                //로딩 못끄니까 꺼주고 버튼을 비활석화 시킴 
                this.GetComponent<BoxCollider>().enabled = false;
                // The collider was disabled just before this send so the button cannot fire a
                // second sign-up; nothing in this method enables it again.
                NetworkManager.Instance.SignUpSender(ftuid, duname, dreid);
                NGUITools.SetActive(getObject, false);
                
                break;
            case ButtonTag.QuestAllGet:
                break;


            /// <summary> Mail         </summary>
            #region Mail
            case ButtonTag.MailTapOpen://
                // Opens only when the mail object is not already active, so a second tap does not
                // reopen it. Main_QuestTapOpen uses the same guard.
                if(!GameManager.gm.mailObject().activeSelf)
                {
                    GameManager.gm.POPUP_TapList_CLOSE(null);
                    GameManager.gm.MailTapOpen();
                }
                break;//MailTapOpen

            case ButtonTag.MailGetRewardPopUp://
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                GameManager.gm.MailGetRewardPopUp(etcNumber, etcNumber2);
                break;//MailGetRewardPopUp

            case ButtonTag.MailGetReward://
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                GameManager.gm.MailGetRewardSender(etcNumber);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//MailGetReward
            #endregion

            case ButtonTag.RecommenderPopUp://
                GameManager.gm.RecommenderPopUp();

                break;//RecommenderPopUp
                
            case ButtonTag.RecommenderSender://
                // Same as CuponEnter: the UILabel on getObject supplies the recommender text,
                // which is sent unchecked.
                UILabel label = getObject.GetComponent<UILabel>();
                string inputText = label.text;
                
                NetworkManager.Instance.IntroducerSender(inputText);
                break;//RecommenderSender
            
            case ButtonTag.IntroRollClose://
                // In "Intro" the next scene loads through SceneLoad and the popup hides; in "Game"
                // it closes through POPUP_CLOSE; in any other scene nothing happens.
                Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                if(scene.name == "Intro")
                {
                    // 정상적인 로비 도달
                    GPGSMng.GetInstance.SceneLoad();

                    NGUITools.SetActive(getObject, false);
                }else
                {
                    Scene popScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                    if(popScene.name == "Game")
                    {
                        GameManager.gm.POPUP_CLOSE(getObject, 0);
                    }
                }
                break;


            /// <summary> Main TapButton      </summary>
            #region Button

            case ButtonTag.Main_MakingTapOpen:
                // TapLockCheck(name, "pop") gates the making, costume, jewelry, dungeon and city
                // tabs. When it returns false the tab stays closed.
                if(GameManager.gm.TapLockCheck("making", "pop"))
                {
                    GameManager.gm.MakingTap();
                }
                break;
            case ButtonTag.Main_EquipTapOpen:
                GameManager.gm.EquipTapOpen();
                break;//Main_EquipTapOpen

            case ButtonTag.Main_QuestTapOpen://
                if(!GameManager.popup_quest.activeSelf)
                {
                    GameManager.gm.POPUP_TapList_CLOSE(null);
                    GameManager.gm.QuestListTapOpen();
                }
                break;//Main_QuestTapOpen

            case ButtonTag.Main_RelicTapOpen://
                break;//Main_RelicTapOpen

            case ButtonTag.Main_AdsTapOpen://
                GameManager.gm.ADSVideoTapOpen();
                break;//Main_AdsTapOpen

            case ButtonTag.Main_KHCRoomTapOpen://
                if(GameManager.gm.TapLockCheck("costume", "pop"))
                {
                    GameManager.gm.KHCRoomListTapOpen();
                }
                break;//Main_KHCRoomTapOpen

            case ButtonTag.Main_PlayerDetaiLTapOpen://
                GameManager.gm.POPUP_TapList_CLOSE(null);
                GameManager.gm.PlayerDetailPopUpOpen();
                break;//Main_PlayerDetaiLTapOpen

            case ButtonTag.Main_OptionTapOpen://
                GameManager.gm.OptionTapOpen();
                break;//Main_OptionTapOpen
            #endregion

            /// <summary>Equip Family EquipMent Jewelri</summary>    
            #region Equip Family EquipMent Jewelri Button
            /// <summary>
            /// 추천 가문 전체강화
            /// </summary>
            case ButtonTag.FamilyAllUp://
                GameManager.equipInit_family.FamilyAll();
                break;//FamilyAllUp

            /// <summary>
            /// 배치된 가문 전체강화
            /// </summary>
            case ButtonTag.FamilyDeployedAllUp:
                GameManager.equipInit_family.FamilyDeployedAll();
                break;

            /// <summary>
            /// 장비 전체강화
            /// </summary>
            case ButtonTag.EquipmentAllUp:
                GameManager.equipInit_equip.EquipmentAllUp();
                break;

            /// <summary>        
            /// 장신구 탭 열기
            /// </summary>
            case ButtonTag.JewelryTapOpen://
                // The extend check runs even when the lock check fails. getObject closes only when
                // obj_Jewelry_Extend exists and is active.
                if(GameManager.gm.TapLockCheck("jewelry", "pop"))
                {
                    GameManager.gm.POPUP_TapList_CLOSE(GameManager.equipTapObject);
                    GameManager.gm.JewelryTapOpen();
                }
                if(GameManager.obj_Jewelry_Extend != null)
                {
                    if(GameManager.obj_Jewelry_Extend.activeSelf)
                    {
                        GameManager.gm.POPUP_CLOSE(getObject, 0);
                    }
                }
                break;//JewelryTapOpen

            case ButtonTag.JewelryTapOpenInvenExpend:
                GameManager.gm.JewelryTapOpenExpendStart(getObject);
                break;
#endregion

            case ButtonTag.DiamondBuyTapMove://
                // Random.Range(0, 100) returns 0 to 99, so values 0 to 49 open EmergencyDiaPurch
                // and 50 to 99 open purchase list 3, half the time each. The prompt closes either
                // way.
                if(UnityEngine.Random.Range(0, 100) < 50)
                {
                    GameManager.gm.EmergencyDiaPurch();
                }else
                {
                    GameManager.gm.InAppPotionStonPopUpList(3);
                }
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//DiamondBuyTapMove

            case ButtonTag.JewelrySlotChange:
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                // The prompt closes before the vacate starts.
                GameManager.gm.POPUP_CLOSE(getObject, 0);

                NewJewelryDataBase.SwordJewelryVacateStart();
                break;//JewelrySlotChange

            /// <summary>
            /// add hole dia or heart 
            /// </summary>
            case ButtonTag.JewelryAddHoleDia://
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                // Hides the hole-add buttons, calls SwordHoleAdd with 1 and the slot in etcNumber,
                // then zeroes etcNumber. JewelryAddHole passes 0, 0 instead.
                NGUITools.SetActive(GameManager.Sword_HoleAdd.button_root, false);
                NewJewelryDataBase.SwordHoleAdd(1, etcNumber);
                etcNumber = 0;//받는 위치 초기화
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//JewelryAddHoleDia

            case ButtonTag.JewelryAddHole:
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                NGUITools.SetActive(GameManager.Sword_HoleAdd.button_root, false);
                NewJewelryDataBase.SwordHoleAdd(0, 0);                
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//JewelryAddHole


            /// <summary>
            /// 합성 완료 버튼
            /// </summary>
            case ButtonTag.JewelryComni://
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                // Index and level come from jryCombInit, and etcNumber is the third argument,
                // reset to 0 after the call.
                int tempIdx = GameManager.jryCombInit.SelectIdx;
                int tempLv = GameManager.jryCombInit.SelectLv;
                int tempCnt = GameManager.jryCombInit.SelectCnt;
                NewJewelryDataBase.JewelryCombination(tempIdx, tempLv, etcNumber);    
                etcNumber = 0;
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//JewelryComni

            case ButtonTag.JewelryPurchase://
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }

                NewJewelryDataBase.JewelryBuyFinsh();
                
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//JewelryPurchase

            /// <summary>
            /// 장신구 새로고침
            /// </summary>
            case ButtonTag.JewelryStonRefresh:
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;                
                }
                // While m_JryRefreshTime is above 0, a refresh needs at least 100 stones in field
                // 4. With fewer, notice 104 offers StonBuyTapMove and the popup stays open;
                // otherwise mode 2 runs. At 0 or below, mode 1 runs.
                if(NetworkManager.Instance.m_JryRefreshTime > 0)
                {
                    int ston = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));

                    if(ston < 100)
                    {
                        GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove, false, false);
                        return;
                    }
                    GameManager.jryPurchaseInit.JewelryListShake(2);
                }else
                {
                    GameManager.jryPurchaseInit.JewelryListShake(1);
                }
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            case ButtonTag.JewelryListTapMove:
                GameManager.gm.JewelryTap(0);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//JewelryListTapMove

            /// <summary>
            /// 일일 던전
            /// </summary>
            case ButtonTag.DayCurrentDungeonTap://
                if(GameManager.gm.TapLockCheck("dungeon","pop"))
                {
                    GameManager.gm.DungeonTapOpen();
                }
                break;//DayCurrentDungeonTap

            case ButtonTag.DayDungeonInFree://
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                // Stores the one-based level, etcNumber + 1, before any check.
                GameManager.day_DglevelInit.DayDg_LvNumber = (etcNumber + 1);
                int temType = GameManager.day_DglevelInit.DayDg_Type;
                // getInNum is the first character of ((etcNumber + 1) * 0.1 - 0.1) as text, so it
                // reads the tens of etcNumber. For example, 3 gives 0.3 and index 0, while 12
                // gives 1.2 and index 1.
                float getLv = ((etcNumber + 1) * 0.1f) - 0.1f;
                char[] ch = getLv.ToString().ToCharArray();
                int getInNum = int.Parse(ch[0].ToString());
                
                
                // With entries left, an inventory that cannot take one item of that type and index
                // shows notice 521 naming the jewelry from "jewelry_<type>", still offering
                // DayDungeonInStart. Otherwise notice 145 shows the level and the dungeon name
                // from DayCurrendDataText under "day_data<type>". With no entries left,
                // DayDungeonInNotic runs unless etcNumber is -1.
                if(GameDatabase.GetInstance().gInfoValue.DayDungeonInCount() > 0)
                {
                    GameManager.StringBuilderRemove();
                    string getTxtData = GameManager.sb.Append("jewelry_").Append(temType).ToString();
                    string useName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(getTxtData)[getInNum];
                    bool invenOk = NewJewelryDataBase.InJewelryInventoryCount(temType, getInNum, 1);
                    if(!invenOk)
                    {
                        string[] getString = new string[] {useName};
                        GameManager.gm.NotiTextPopUp(521, getString, ButtonTag.DayDungeonInStart, false, false);
                        return;
                    }
                    string[] notiTxt = new string[] {"", ""};
                    notiTxt[0] = (etcNumber + 1) + "";
                    GameManager.StringBuilderRemove();
                    string day_data = GameManager.sb.Append("day_data").Append(GameManager.day_DglevelInit.DayDg_Type).ToString();
                    notiTxt[1] = GameDatabase.GetInstance().gInfoValue.DayCurrendDataText[0].Obj[day_data].Obj["name"].Str;
                    GameManager.gm.NotiTextPopUp(145, notiTxt, ButtonTag.DayDungeonInStart, true, false);
                }else if(etcNumber != -1)
                {
                    GameManager.gm.DayDungeonInNotic();
                }
                break;//

            /// <summary>
            /// 일일 던전 입장
            /// </summary>
            case ButtonTag.DayDungeonInStart://
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                string m_1 = string.Empty;
                string m_2 = string.Empty;
                bool notic = false;
                // Entry is refused during BossDungeon or GamePause with notice 137, and during a
                // sword-dungeon boss update or attack with notice 136. Each refusal offers
                // TapCloseButton.
                if(GameManager.gm.gType == GameType.BossDungeon || GameManager.gm.gType == GameType.GamePause)
                {
                    GameManager.gm.NotiTextPopUp(137, null, ButtonTag.TapCloseButton, false, false);
                    return;
                }
                if(GameManager.gm.gType == GameType.SwordDungeon)
                {
                    if(GameManager.gm.mBossUpdate || GameManager.gm.mBossAttackStart)
                    {
                        GameManager.gm.NotiTextPopUp(136, null, ButtonTag.TapCloseButton, false, false);
                        return;
                    }
                }
                
                if(GameDatabase.GetInstance().gInfoValue.DayDungeonInCount() > 0)
                {
                    GameManager.gm.LoadingOpen("null");
                    // The overlay opens before the request. The id sent is DayDg_Type + 1, so type
                    // 0 is sent as 1.
                    NetworkManager.Instance.DayDungeonIn(GameManager.day_DglevelInit.DayDg_Type + 1);
                }else if(etcNumber != -1)
                {
                    GameManager.gm.DayDungeonInNotic();
                }
                break;//

            case ButtonTag.DayDungeonInPotion://
                GameManager.gm.DayDungeonStart("potion");
                GameManager.gm.POPUP_TapList_CLOSE(GameManager.tap_dg_list);
                break;

            case ButtonTag.DayDungeonResultClose://
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                GameManager.gm.DayDungeonEndAction();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//DayDungeonResultClose

            case ButtonTag.DayDungeonQuitNoti://
                GameManager.gm.DayDungeonFailNoti();
                break;//

            case ButtonTag.DayDungeonQuit://
                GameManager.gm.DayDungeonFail(113);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//

            case ButtonTag.AddHoleMaking:
                GameManager.Sword_HoleAdd.ItemInfoPop(etcNumber);
                break;

            case ButtonTag.SwordJryAddTutoPop:
                GameManager.Jry_Sword_Init.SwordJry_init.NotiPopUp();
                break;

            case ButtonTag.DayDgPastStage:
                GameManager.day_DglevelInit.PastNextStage(-1);
                break;

            case ButtonTag.DayDgNextStage:
                GameManager.day_DglevelInit.PastNextStage(1);
                break;

            case ButtonTag.JewelryBoxOpenSlotAdd:
                // Order: the making popup closes, the jewelry tab is created and opened, page 0 is
                // selected, and then the prompt closes.
                GameManager.gm.POPUP_TapList_CLOSE(GameManager.making_popup.gameObject);
                GameManager.gm.JewelryTapCreate();
                GameManager.gm.POPUP_TapList_OPEN(GameManager.JryTap);
                GameManager.gm.JewelryTap(0);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            /// <summary> 환생 룰렛 </summary>
            #region Roulette
                case ButtonTag.JuvenRoulette://
                    GameManager.gm.RouletteTap();
                    break;

                case ButtonTag.JuvenRouletteStartNoti://
                    // The price index is rouletteStartCnt capped at 1: the first spin reads
                    // roulette_price[0] and every later spin roulette_price[1], passed through
                    // DecodeString. A price above field 44 of userData0 shows notice 73. The first
                    // spin shows notice 156 with the price; later spins show notice 157 with
                    // DecoRouletteX and the price.
                    int rubyCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));

                    int rCnt = NetworkManager.Instance.DecoRouletteX;

                    int resetCompare = GameManager._roulette.rouletteStartCnt;

                    if(rCnt <= 1)
                    {
                        rCnt = 0;
                    }
                    if(resetCompare > 1)
                    {
                        resetCompare = 1;//초과하면 1번으로 고정
                    }

                    string priceStr = GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("roulette_price")[resetCompare]);
                    
                    if(int.Parse(priceStr) > rubyCnt)
                    {
                        GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false, false);
                        return;
                    }

                    string[] getTXt = new string[] {priceStr, string.Empty};

                    int tapNum = 156;
                    if(GameManager._roulette.rouletteStartCnt == 0)
                    {
                        tapNum = 156;
                    }else
                    {
                        tapNum = 157;
                        getTXt[0] = NetworkManager.Instance.DecoRouletteX + "";
                        getTXt[1] = priceStr;
                    }

                    GameManager.gm.NotiTextPopUp(tapNum, getTXt, ButtonTag.JuvenRouletteStart, true, false);
                    break;

                case ButtonTag.JuvenRouletteStart://
                    GameManager._roulette.SetRoulette();
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                    break;

                case ButtonTag.JuvenRouletteClose://
                    // A DecoRouletteX of 1 or less closes at once. With exactly one spin started,
                    // notice 155 asks first, and its JuvenRouletteTapClose closes both the
                    // roulette and the notice. Other counts close directly.
                    if(NetworkManager.Instance.DecoRouletteX <= 1)
                    {
                        GameManager.gm.POPUP_CLOSE(getObject, 0);
                    }else if(GameManager._roulette.rouletteStartCnt == 1)
                    {
                        GameManager.gm.NotiTextPopUp(155, null, ButtonTag.JuvenRouletteTapClose, true, false);
                    }else
                    {
                        GameManager.gm.POPUP_CLOSE(getObject, 0);
                    }
                    
                    break;

                case ButtonTag.JuvenRouletteTapClose://
                    GameManager.gm.POPUP_CLOSE(GameManager._roulette.gameObject, 0);
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                    break;

                case ButtonTag.JuvenRouletteNone://해당 키 없음
                    GameManager.gm.NotiTextPopUp(159, null, ButtonTag.PopUpCloseNoAction, true, false);
                    break;
            #endregion

            case ButtonTag.CityTapOpen://
                if(GameManager.gm.TapLockCheck("city", "pop"))
                {
                    GameManager.gm.CityNotiCancel();
                    GameManager.gm.CityTapIn();
                }
                break;//CityTapOpen

            case ButtonTag.DgSwordLevelUpNoti://
                GameManager.dungeon_SwordMng.LevelUpNoti();
                break;//

            case ButtonTag.DgSwordMaterialInfo://
                GameManager.dungeon_SwordMng.MaterialInfo(etcNumber);
                break;//

            case ButtonTag.DgSwordUpTuto://
                GameManager.dungeon_SwordMng.TutoNoti();
                break;//

            case ButtonTag.InAppSuccRewardClose:
                // etcNumber 0 also grants FirstDiamond200; every value closes the popup.
                switch(etcNumber)
                {
                    case 0://최초 결제 200다이아
                        GameManager.gm.FirstDiamond200();
                        break;
                }
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            case ButtonTag.IntroRollTutoNoti://
                // Activates getObject rather than closing it.
                NGUITools.SetActive(getObject, true);
                break;//IntroRollTutoNoti

            case ButtonTag.CityInstantCreate://
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                GameManager.CityMng.CityInstantCreate();
                break;//CityInstantCreate

            case ButtonTag.FirstUserReward1://
                GameManager.gm.FirstUserReward();
                break;//FirstUserReward1

            case ButtonTag.FirstUserReward2:
                GameManager.gm.FirstUserRewardClose();
                break;

            case ButtonTag.TapTutoPopUp:
                GameManager.gm.TapUnLockPopUpNoti(etcNumber, "tuto");
                break;

            case ButtonTag.CityBuildingList:
                // The building list opens before the prompt closes.
                GameManager.gm.POPUP_OPEN(GameManager.CityMng.buildingNoFloorCreateList);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            case ButtonTag.TimeScaleBuff_Video:
                GameManager.gm.tsBuff.BuffTimeScaleVideoOnOff();
                break;

            /// <summary> 다이아 화력 버프 </summary>
            case ButtonTag.TimeScaleBuff_Dia:
                GameManager.gm.tsBuff.BuffTimeScaleDiaOnOff();
                break;

            case ButtonTag.RecoveryConfirmPopUp:
                GameManager.gm.RecoveryConfirmPopUp();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            case ButtonTag.ChoCostumeLevelUpClose:
                GameManager.gm.mCostumeTapInfo.cbt.ChoCostumeAddAbility();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;
            case ButtonTag.TapArrowMaking:
                GameManager.gm.mCostumeTapInfo.cbt.CostumeButtonTapChange(CostumeTag.TapArrowMaking);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            case ButtonTag.IOS_GameCenterLoginFail:
                break;
            case ButtonTag.IOS_GuestLogin:
                GPGSMng.GetInstance.Login_IosGuest();
                
                NGUITools.SetActive(getObject, false);
                break;

            case ButtonTag.IOS_NoUpdateNextGame:
                GPGSMng.GetInstance.LoginTry();
                NGUITools.SetActive(getObject, false);
                break;
            
            case ButtonTag.InAppMaterialBoxBuyNoti:
                // etcNumber is the box grade, 0 to 4, indexing getR; each entry is an NGUI color
                // tag followed by the grade letter, from C for 0 to SS for 4. The grade is also
                // staged on notic_ok_button so the InAppMaterialBoxBuy confirm opens the same one.
                string[] getR = new string[]{"[FFFFFFFF]C", "[43EA43FF]B", "[00CEFFFF]A", "[FFFF00FF]S", "[FF6400FF]SS"};
                string[] getS = new string[] {InAppData.GetInstance().MaterialBuyDiaCount(etcNumber) + "", getR[etcNumber]};
                GameManager.notic_ok_button.etcNumber = etcNumber;
                GameManager.gm.NotiTextPopUp(444, getS, ButtonTag.InAppMaterialBoxBuy, true, false);
                break;
            
            case ButtonTag.InAppMaterialBoxBuy:
                if(!NetworkManager.Instance.InternetReachability())
                {
                    return;
                }
                // -1 means no grade is staged. Otherwise the popup closes and the box opens with
                // "random". MakingTap_MatBoxOpen opens boxes with a "mat_box_<n>" key instead.
                if(etcNumber != -1)
                {
                    GameManager.gm.POPUP_CLOSE(getObject, 0);
                    InAppData.GetInstance().MaterialBoxOpen(etcNumber, "random");
                }
                break;

            case ButtonTag.TapDestroy:
                // Destroys getObject outright instead of hiding it through POPUP_CLOSE; Unity
                // removes it at the end of the frame.
                Destroy(getObject);
                break;

            /// <summary>
            /// 스토리 모드 시작
            /// </summary>
            case ButtonTag.MeterStoryOpen:
                if(!GameManager.gm.GpgsState())
                {
                    return;
                }
                GameManager.gm.MeterStoryOpen(0, true);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;

            case ButtonTag.ChoSkillEvoLevelUp:
                break;

            case ButtonTag.MakingTap_MatBoxOpen:
                GameManager.StringBuilderRemove();
                // For example, etcNumber 2 builds "mat_box_2".
                string gct = GameManager.sb.Append("mat_box_").Append(etcNumber).ToString();
                InAppData.GetInstance().MaterialBoxOpen(etcNumber, gct);
                break;

            case ButtonTag.MakingTap_DiaBoxOpen:
                GameManager.gm.DiaBoxOpen("dia_box");
                break;
            case ButtonTag.StotyChoiceView:
                //etcNumber 선택한 스토리에 대한값
                GameManager.gm.OptionMeterStoryChoiceView(etcNumber);
                break;
            
            /// <summary> 일일 퀘스트 </summary>
            #region Day_Qeust
            case ButtonTag.DayQuestReward:
                ToDayQuestClass.DayQuestReward(etcNumber);
                break;

            case ButtonTag.QuestTap_quest:
                // QuestTap_quest and QuestTap_day_quest each show one quest page and hide the
                // other.
                NGUITools.SetActive(GameManager.popup_questInit.gameObject, true);
                NGUITools.SetActive(GameManager.popup_day_questInit.gameObject, false);
                break;
            case ButtonTag.QuestTap_day_quest:
                NGUITools.SetActive(GameManager.popup_day_questInit.gameObject, true);
                NGUITools.SetActive(GameManager.popup_questInit.gameObject, false);
                break;
            // Selects the daily page before opening the quest popup, so it appears on that page.
            case ButtonTag.MainViewDayQuestOptn:
                NGUITools.SetActive(GameManager.popup_questInit.gameObject, false);
                NGUITools.SetActive(GameManager.popup_day_questInit.gameObject, true);
                GameManager.gm.POPUP_TapList_OPEN(GameManager.popup_quest.gameObject);
                break;
            #endregion

            #region ATS
            case ButtonTag.Roll:
                break;

            #endregion

            case ButtonTag.MagicFingerProduct:

            break;
            case ButtonTag.MindFingerProduct:

            break;
            case ButtonTag.MagicFingerDiaBuy://
                // MagicFingerBuyDia maps the key in etcString to an array holding the price at [0]
                // and the period at [1]. Below the price, notice 73 shows and nothing is spent.
                // Otherwise the overlay opens, the diamonds are deducted locally before the
                // "magic" period is sent, and etcString is cleared.
                int[] magicBuyArray = GameDatabase.GetInstance().MagicFingerBuyDia(etcString);
                int magicDia = magicBuyArray[0];
                int mgdia = GameDatabase.GetInstance().gInfoValue.DiamondAll();
                if(magicDia > mgdia)
                {
                    GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, true, false);
                    return;
                }
                GameManager.gm.LoadingOpen("null");
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, magicDia, 0, true);
                int magicTime = magicBuyArray[1];
                NetworkManager.Instance.FingerPeriodBuySender("magic", magicTime);
                etcString = string.Empty;

                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//

            // Mirror of MagicFingerDiaBuy using MindFingerBuyDia and "mind".
            case ButtonTag.MindFingerDiaBuy://
                int[] mindtBuyArray = GameDatabase.GetInstance().MindFingerBuyDia(etcString);
                int mindtDia = mindtBuyArray[0];
                int mdia = GameDatabase.GetInstance().gInfoValue.DiamondAll();
                if(mindtDia > mdia)
                {
                    GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, true, false);
                    return;
                }
                GameManager.gm.LoadingOpen("null");
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, mindtDia, 0, true);
                int mindtTime = mindtBuyArray[1];
                NetworkManager.Instance.FingerPeriodBuySender("mind", mindtTime);
                etcString = string.Empty;

                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//

            case ButtonTag.BossCollectionOpen://
                GameManager.gm.TapBossCollection();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//

            /// <summary>
            /// 다이아 100개 사용
            /// </summary>
            case ButtonTag.DiaUsePshs_buy_noti:
                // Needs 100 in DiamondAll. It stages etcString2 as the OK button's etcString and
                // copies both numbers. Notice 481 shows "100", this button's etcString and
                // etcNumber, with DiaUsePshs_buy as the confirm tag.
                int stack = GameDatabase.GetInstance().gInfoValue.DiamondAll();
                if(stack >= 100)
                {
                    GameManager.notic_ok_button.etcString = etcString2;
                    GameManager.notic_ok_button.etcNumber = etcNumber;
                    GameManager.notic_ok_button.etcNumber2 = etcNumber2;
                    string[] notTxt = new string[] {"100", etcString.ToString(), etcNumber.ToString() + ""};
                    GameManager.gm.NotiTextPopUp(481, notTxt, ButtonTag.DiaUsePshs_buy, true, false);
                }else
                {
                    GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false, false);
                }
                break;

            case ButtonTag.DiaUsePshs_buy://
                // Uses the staged etcString and etcNumber2. The item is granted before the 100
                // diamonds are deducted, and GameManager.notic_ok_button.etcString is cleared
                // afterwards.
                string eString = etcString;
                int eNum = etcNumber2;
                GameManager.gm.DiamondUseItemBuy(eString, eNum);                    
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, 100, 0, true);

                GameManager.notic_ok_button.etcString = string.Empty;
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//

            case ButtonTag.DiaUseRebirthErr://
                // Shows etcString and etcString2 in notice 482, closed by CloseOkOneButton.
                string[] remainTxt = new string[]{etcString, etcString2};
                GameManager.gm.NotiTextPopUp(482, remainTxt, ButtonTag.CloseOkOneButton, false, false);
                break;//

            case ButtonTag.DiaUseNoDia://
                GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false, false);
                break;//

            case ButtonTag.FiverOnOff://
                GameManager.optionTap.FiverOnOffMode(true);
                break;

            /// <summary>
            /// 일일 무료
            /// </summary>
            case ButtonTag.FamilyRaffle_Free://
                GameManager.equipInit_family.Raffle1("free");
                break;

            case ButtonTag.FamilyRaffle_ps_Noti://
                // The label depends on mi_f_raffle1 against rfl_chng_hs_1: below it, etc_string
                // entry 15; at or above it, entry 392. Notice 505 shows the two Raffle1_prc values
                // around that label, and its confirm FamilyRaffle1 is the "cash" draw.
                string mstr = GameDatabase.EtcStringLoad("etc_string", 15);
                int ctn = NetworkManager.Instance.mi_f_raffle1;
                if(ctn < FamilyClass.rfl_chng_hs_1)
                {
                    mstr = GameDatabase.EtcStringLoad("etc_string", 15);
                }else if(ctn >= FamilyClass.rfl_chng_hs_1)
                {
                    mstr = GameDatabase.EtcStringLoad("etc_string", 392);
                }
                int psr = FamilyClass.Raffle1_prc()[0];
                int tsr = FamilyClass.Raffle1_prc()[1];
                string[] pracTap = new string[]{psr.ToString(), mstr, tsr.ToString()}; 
                GameManager.gm.NotiTextPopUp(505, pracTap, ButtonTag.FamilyRaffle1, true, false);
                break;

            case ButtonTag.FamilyRaffle_dia_Noti://
                // Shows Raffle2_prc in notice 506, whose confirm FamilyRaffle2 is the "cash" draw
                // of Raffle2.
                string[] pracDia = new string[]{FamilyClass.Raffle2_prc().ToString()}; 
                GameManager.gm.NotiTextPopUp(506, pracDia, ButtonTag.FamilyRaffle2, true, false);
                break;

            case ButtonTag.FamilyRaffle1://
                // Raffle1 and Raffle2 take the payment mode as a string: "free", "cash" or
                // "ticket", depending on the tag.
                GameManager.equipInit_family.Raffle1("cash");
                break;

            case ButtonTag.FamilyRaffle2://
                GameManager.equipInit_family.Raffle2("cash");
                break;

            case ButtonTag.FamilyRaffle_Ticket_b://
                GameManager.equipInit_family.Raffle1("ticket");
                break;

            case ButtonTag.FamilyRaffle_Ticket_p://
                GameManager.equipInit_family.Raffle2("ticket");
                break;

            /// <summary>
            /// 가문 머니 상승
            /// </summary>
            case ButtonTag.FamilyMoneyUp://
                // Calls UpMoneyLevel for family etcNumber with etcNumber2 and mode "one", then
                // refreshes that same family's entry.
                FamilyClass.UpMoneyLevel(etcNumber, etcNumber2, "one");
                GameManager.equipInit_family.RefreshInit(etcNumber);
                break;

            case ButtonTag.FamilyFieldSetGet://
                GameManager.equipInit_family.SetFieldFamily(etcNumber, getObject);
                break;

            case ButtonTag.FamilyDetail://
                // etcString is cleared after use, so a repeat tap passes an empty string.
                GameManager.equipInit_family.DetailInfoView(etcNumber, etcString);
                etcString = string.Empty;
                break;

            case ButtonTag.FamilySortRating_Init://
                GameManager.equipInit_family.SortRatingInit();
                break;

            case ButtonTag.FamilySortWear_Init://
                GameManager.equipInit_family.SortWearInit();
                break;
            
            case ButtonTag.FamilyDetailChangeInfo://
                GameManager.equipInit_family.DetailChangeInfo(etcNumber);
                break;

            /// <summary>
            /// 가문 도움말 노티
            /// </summary>
            case ButtonTag.FamilyHelpNotic://
                GameManager.gm.FamilyHelpNotic();
                break;

            case ButtonTag.TotalRankOpen://
                GameManager.gm.RankDataList();
                break; 

            case ButtonTag.Rank1Notice://
                GameManager.gm.RankNotice();
                break;

            case ButtonTag.MaterialBook://
                GameManager.gm.MaterialBook();
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//

            /// <summary>
            /// 서버 로그 아웃
            /// </summary>
            case ButtonTag.LogOut:
                // The "logout" overlay opens before LogOut(true) is sent, and the popup closes
                // right after.
                GameManager.gm.LoadingOpen("logout");
                NetworkManager.Instance.LogOut(true);
                GameManager.gm.POPUP_CLOSE(getObject, 0);
                break;//

            case ButtonTag.OptionRollBook://
                CsvData.ed edata = CsvData.GetInstance().GetEdata();
                // mSvTime seconds are added to the base time parsed here, nine hours after the
                // Unix epoch start. The date is formatted as year-month-day without zero padding,
                // so month 3 is "3". When it equals roll_combo_date, the cached temp_roll_book is
                // shown; otherwise the list is requested from the server.
                System.DateTime gtStart = System.DateTime.Parse("1970-01-01 09:00:00");
                System.DateTime getTm = gtStart.AddSeconds(NetworkManager.Instance.mSvTime);
                string forRollBook = getTm.Year + "-" + getTm.Month + "-" + getTm.Day;
                if(forRollBook == edata.roll_combo_date)
                {
                    Boomlagoon.JSON.JSONObject get_roll_book = NetworkManager.Instance.temp_roll_book;
                    GameObject instantiateObj = Instantiate(GameDatabase.LoadPrefab(NetworkManager.Instance.loadPrefRoll));
                    // The popup is parented under swordUIBoxPopUpParent and placed 60 units above
                    // its origin, with unit scale and no rotation. It is opened before SetData
                    // runs on it.
                    instantiateObj.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
                    instantiateObj.transform.localPosition = new Vector3(0, 60, 0);
                    instantiateObj.transform.localScale = Vector3.one;
                    instantiateObj.transform.localEulerAngles = Vector3.zero;
                    GameManager.gm.POPUP_OPEN(instantiateObj);
                    instantiateObj.GetComponent<IntroRollBook>().SetData(get_roll_book);
                }else
                {
                    NetworkManager.Instance.RollBookListSender();
                }
                break;

            case ButtonTag.OptionLanguage:
                // Instantiates a new language popup on each press, parented like the roll book but
                // at the origin. Unlike the talk list, it is not cached.
                GameObject instantiateLanguageObj = Instantiate(GameDatabase.LoadResourcesPrefab("popup_language"));
                instantiateLanguageObj.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
                instantiateLanguageObj.transform.localPosition = Vector3.zero;
                instantiateLanguageObj.transform.localScale = Vector3.one;
                instantiateLanguageObj.transform.localEulerAngles = Vector3.zero;
                GameManager.gm.POPUP_OPEN(instantiateLanguageObj);
                break;
        }
    }


}
