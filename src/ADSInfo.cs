/*
 * Drives one NGUI scroll-list entry whose look and button action depend on the serialized ads_type
 * and fingerNumber. OnEnable schedules SetData a tenth of a second later, runs Finger for finger
 * numbers 15 and 16, and for ads_type 0, 1, 7, 8 or 9 starts ADsUpDate, which starts a fresh copy
 * of itself every second. SetData, ADsUpDate and AngelFingerTime read flags from GameDatabase's
 * "userData0" entries, NetworkManager period flags and EncryptedPlayerPrefs timers, then swap
 * sprite names, label texts from the "etc_string" table and the ButtonTag of a ButtonMng. Finger
 * and FingerDelayCorutin share SaveFingerDelay, a Unix-second target time, to run a countdown that
 * ends by arming the free finger button.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;
using System;

public class ADSInfo : cUIScrollListBase
{
    /// <summary>
    /// Picks the branch in both SetData and ADsUpDate; 0 and 1 fall into empty cases, so for them
    /// the once-a-second ADsUpDate loop runs without changing anything.
    /// </summary>
    [SerializeField]
    private int ads_type;

    [SerializeField]
    private UISprite bg;
    [SerializeField]
    private UISprite btnBg;
    [SerializeField]
    private UISprite btnBg2;
    /// <summary>
    /// reTime carries the short value text (x200 or an mm : ss countdown), while reTime2 carries
    /// the longer line taken from etc_string.
    /// </summary>
    public UILabel reTime;
    [SerializeField]
    private UILabel reTime2;

    [SerializeField]
    private UILabel fingerUseState;

    [SerializeField]
    private UISprite btnBg_icon;
    [SerializeField]
    private UISprite btnBg_icon2;

    [SerializeField]
    private ButtonMng bm;

    [SerializeField]
    private GameObject FINGER_BUY_BTN_r;

    /// <summary>
    /// Used both as the switch key in Finger (15 or 16) and as the "userData0" index Finger reads,
    /// so it must match the stored slot.
    /// </summary>
    [SerializeField]
    private int fingerNumber;
    /// <summary>
    /// EncryptedPlayerPrefs key holding the Unix timestamp at which the free finger wait ends; an
    /// empty string means no wait is pending.
    /// </summary>
    [SerializeField]
    private string fingerName;
    /// <summary>
    /// Index 0 shows the hh : mm : ss countdown and index 1 the message line, so the array needs at
    /// least two labels.
    /// </summary>
    [SerializeField]
    private UILabel[] text_Finger;
    [SerializeField]
    private UISprite bg_Finger;
    [SerializeField]
    private UISprite[] btn_bg_Finger;
    [SerializeField]
    private ButtonMng bmng_Finget;
    /// <summary>
    /// SaveFingerDelay is the target time parsed from prefs; NowFingerDelay is the time sampled
    /// when Finger runs. Both are Unix seconds.
    /// </summary>
    private long SaveFingerDelay;
    private long NowFingerDelay;

    [SerializeField]
    private UILabel video_Reward_Level;
    [SerializeField]
    private UISprite video_Level_Icon;
    [SerializeField]
    private UILabel video_Now_Level;
    [SerializeField]
    private UILabel video_Next_Level;
    [SerializeField]
    private UILabel video_bottom;

    [SerializeField]
    private UILabel video_time;
    [SerializeField]
    private UILabel[] video_reward_cuout;
    [SerializeField]
    private GameObject video_20Clear;

    /// <summary>
    /// Sets the look for ads_type 2 to 6 from stored flags; type 7 defers to AngelFingerTime. Every
    /// int.Parse here throws if the stored value is not a plain number.
    /// </summary>
    public void SetData()
    {
        switch ( ads_type )
        {
            case 7:
                AngelFingerTime();
                break;
            
            case 1:
                break;
            case 2:
                bool isActive_f = false;
                // The buy button stays visible when the finger is unused and no period is active,
                // or when a period is active; a stored 1 hides it. Example: value 0 with the flag
                // false takes the first branch; value 2 with the flag false matches no branch, so
                // isActive_f stays false and the button hides while bg keeps its previous sprite.
                int NomalMagicFinger = int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData0", 15 ) ); //usingfinger
                if( NomalMagicFinger == 0 && NetworkManager.Instance.m_period_magicfinger == false )
                {
                    isActive_f = true;
                    NGUITools.SetActive( FINGER_BUY_BTN_r.gameObject, true );
                    bg.spriteName = "POP-up-copy_46";
                }
                else if( NomalMagicFinger == 1 )
                {
                    isActive_f = false;
                    bg.spriteName = "POP-up-copy_45";
                }
                else if( NetworkManager.Instance.m_period_magicfinger == true )
                {
                    isActive_f = true;
                    bg.spriteName = "POP-up-copy_46";
                }
                
                if( isActive_f )
                {
                    NGUITools.SetActive( FINGER_BUY_BTN_r.gameObject, true );
                }
                else
                {
                    NGUITools.SetActive( FINGER_BUY_BTN_r.gameObject, false );
                }
                break;
            case 3:
                bool isActive_m = false;
                // Mirrors case 2, using slot 16 and the mind finger period flag.
                int MindFingerNu = int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData0", 16 ) ); // mindfinger
                if ( MindFingerNu == 0 && NetworkManager.Instance.m_period_mindfinger == false )
                {
                    isActive_m = true;
                    NGUITools.SetActive( FINGER_BUY_BTN_r.gameObject, true );
                    bg.spriteName = "POP-up-copy_46";
                }
                else if ( MindFingerNu == 1 )
                {
                    isActive_m = false;
                    bg.spriteName = "POP-up-copy_45";
                }
                else if( NetworkManager.Instance.m_period_mindfinger == true )
                {
                    isActive_m = true;
                    bg.spriteName = "POP-up-copy_46";
                }

                if ( isActive_m )
                {
                    NGUITools.SetActive( FINGER_BUY_BTN_r.gameObject, true );
                }
                else
                {
                    NGUITools.SetActive( FINGER_BUY_BTN_r.gameObject, false );
                }
                break;
            case 6:

                // A stored 1 in slot 35 switches to the done background and hides the buy button;
                // any other number shows it.
                if( int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData0", 35 ) ) == 1 )
                {
                    bg.spriteName = "POP-up-copy_45";
                    NGUITools.SetActive( FINGER_BUY_BTN_r.gameObject, false );
                }
                else
                {
                    bg.spriteName = "POP-up-copy_46";
                    NGUITools.SetActive( FINGER_BUY_BTN_r.gameObject, true );
                }

                break;
            case 4:
                
                // Slot 19 equal to 0 shows the potion icon, x200 and string 300; any other value
                // shows the "No" icon with strings 301 and 299. Replace turns literal backslash-n
                // pairs into real line breaks.
                if( int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData0", 19 ) ) == 0 )
                {
                    bg.spriteName = "POP-up-copy_46";
                    btnBg_icon.spriteName = "potion";
                    reTime.text = "x200";
                    reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[300].Replace("\\n", "\n");
                }
                else
                {
                    bg.spriteName = "POP-up-copy_45";
                    btnBg_icon.spriteName = "No";
                    reTime.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[301].Replace("\\n", "\n");
                    reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[299].Replace("\\n", "\n");
                }
                break;
            case 5:
                
                // Same layout as case 4, driven by slot 24 and strings 297, 298 and 299.
                if( int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData0", 24 ) ) == 0 )
                {
                    bg.spriteName = "POP-up-copy_46";
                    btnBg_icon.spriteName = "potion";
                    reTime.text = "x200";
                    reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[297].Replace("\\n", "\n");
                }
                else
                {
                    bg.spriteName = "POP-up-copy_45";
                    btnBg_icon.spriteName = "No";
                    reTime.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[298].Replace("\\n", "\n");
                    reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[299].Replace("\\n", "\n");
                }
                break;
        }
    }

    /// <summary>
    /// SetData is invoked by name, so renaming that method makes this call find nothing at runtime.
    /// Unity stops this object's coroutines when it is deactivated, so each enable starts the
    /// refresh loop again.
    /// </summary>
    void OnEnable()
    {
        Invoke( "SetData", 0.1f );

        if ( fingerNumber == 15 || fingerNumber == 16 )
        {
            Finger();
        }

        // Only these types get the once-a-second refresh; 2 to 6 are set once by SetData.
        if( ads_type == 0 || ads_type == 1 || ads_type == 7 || ads_type == 8 || ads_type == 9 )
        {
            StartCoroutine( ADsUpDate() );
        }
    }

    /// <summary>
    /// Chooses between countdown, ready and hidden states for the free finger button. With the
    /// stored slot at 0 and no active period, a saved future timestamp starts the countdown and a
    /// missing or past one calls FingerTimeSuccess; otherwise the saved timestamp is cleared and
    /// the button is hidden.
    /// </summary>
    public void Finger()
    {
        NowFingerDelay = GPGSMng.GetInstance.uADMng.DateTimeToUnixTimestamp( DateTime.Now );

        bool isActive = false;

        // Any other fingerNumber leaves isActive false.
        switch( fingerNumber )
        {
            case 15:
                isActive = NetworkManager.Instance.m_period_magicfinger;
                break;
            case 16:
                isActive = NetworkManager.Instance.m_period_mindfinger;
                break;
        }

        int usingFinger = int.Parse( GameDatabase.GetInstance().DictionaryGetData( "userData0", fingerNumber ) );
        if ( usingFinger == 0 && isActive == false )
        {
            // An empty prefs value is treated as 0, which is never later than now, and keeps
            // long.Parse from seeing an empty string.
            if ( EncryptedPlayerPrefs.GetString( fingerName ) == string.Empty )
            {
                SaveFingerDelay = 0;
            }
            else
            {
                SaveFingerDelay = long.Parse( EncryptedPlayerPrefs.GetString( fingerName ) );
            }
            // Example: a saved time 1000 seconds ahead gives tag None, hides the ready background
            // and starts FingerDelayCorutin; a saved time equal to now goes straight to
            // FingerTimeSuccess.
            if ( SaveFingerDelay > NowFingerDelay )
            {
                bmng_Finget.bt = ButtonTag.None;
                NGUITools.SetActive( btn_bg_Finger[0].gameObject, false );
                bg_Finger.spriteName = "POP-up-copy_46";
                text_Finger[1].text = string.Empty;
                StartCoroutine( FingerDelayCorutin() );
            }
            else
            {
                FingerTimeSuccess();
            }
            NGUITools.SetActive( bmng_Finget.gameObject, true );
        }
        else
        {
            //usingfinger
            if ( usingFinger == 1 )
            {
                bg_Finger.spriteName = "POP-up-copy_45";
            }
            else if(isActive == true)
            {
                bg_Finger.spriteName = "POP-up-copy_46";
            }

            // Clearing the key means that when Finger later finds the slot at 0 and no period, it
            // treats the wait as over.
            EncryptedPlayerPrefs.SetString( fingerName, string.Empty );
            text_Finger[1].text = string.Empty;
            NGUITools.SetActive( bmng_Finget.gameObject, false );
        }
    }

    /// <summary>
    /// Arms the button: resets the target time, sets the free tag for finger 15 or 16, shows the
    /// ready background, writes a zero display and message 302.
    /// </summary>
    private void FingerTimeSuccess()
    {
        SaveFingerDelay = 0;
        if( fingerNumber == 15 )
        {
            bmng_Finget.bt = ButtonTag.FreeMagicFinger;
        }
        else if( fingerNumber == 16 )
        {
            bmng_Finget.bt = ButtonTag.FreeMindFinger;
        }
        bg_Finger.spriteName = "POP-up-copy_46";
        NGUITools.SetActive( btn_bg_Finger[0].gameObject, true );
        text_Finger[0].text = string.Format( "{0:00} : {1:00} : {2:00}", "00", "00", "00" );
        text_Finger[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[302].Replace("\\n", "\n");
    }

    /// <summary>
    /// Drops any pending wait and cancels local notification 1 or 2, matching finger 15 or 16, then
    /// hides the free button.
    /// </summary>
    public void FreeFingerStopAndBuyStart()
    {
        EncryptedPlayerPrefs.SetString( fingerName, string.Empty );

        if ( fingerNumber == 15 )
        {
            LocalNotification.CancelNotification( 1 );
        }
        else if ( fingerNumber == 16 )
        {
            LocalNotification.CancelNotification( 2 );
        }
        NGUITools.SetActive( bmng_Finget.gameObject, false );
    }

    /// <summary>
    /// Each pass waits 0.1 seconds, recomputes the remaining seconds and starts a new copy of
    /// itself until the time runs out. Example: 3725 seconds left gives 1 hour, 3725 % 3600 / 60 =
    /// 2 minutes and 3725 % 60 = 5 seconds, shown as "01 : 02 : 05".
    /// </summary>
    IEnumerator FingerDelayCorutin()
    {
        yield return new WaitForSeconds(0.1f);
        long mf_time = SaveFingerDelay - GPGSMng.GetInstance.uADMng.DateTimeToUnixTimestamp( DateTime.Now );

        int hour = (int)( mf_time / 3600 );
        int minute = (int)( mf_time % 3600 / 60 );
        int second = (int)( mf_time % 60 );

        text_Finger[0].text = string.Format( "{0:00} : {1:00} : {2:00}", hour, minute, second );

        // At zero or below the loop stops; only ads_type 2 or 3 then arm the button, and other
        // types stop without calling FingerTimeSuccess.
        if ( mf_time <= 0 )
        {
            if ( ads_type == 2 )
            {
                bmng_Finget.bt = ButtonTag.FreeMagicFinger;
                FingerTimeSuccess();
            }
            else if ( ads_type == 3 )
            {
                bmng_Finget.bt = ButtonTag.FreeMindFinger;
                FingerTimeSuccess();
            }
            yield break;
        }
        StartCoroutine( FingerDelayCorutin() );
    }

    /// <summary>
    /// Refreshes the time-dependent entries, waits one second and starts a new copy of itself, so
    /// it keeps running until Unity stops the object's coroutines.
    /// </summary>
    private IEnumerator ADsUpDate()
    {
        switch( ads_type )
        {
            case 0:
                break;
            case 1:
                break;
            case 7:
                // Compares the raw string, so only an exact "0" in slot 35 triggers
                // AngelFingerTime here.
                if( GameDatabase.GetInstance().DictionaryGetData("userData0", 35 ) == "0" )
                {
                    AngelFingerTime();
                }
                break;
            case 8:
                // Remaining seconds are shown as minutes and seconds only; for example 125 gives
                // "02 : 05". A value of 0 or below shows the ready state with string 220.
                int videoTime = EncryptedPlayerPrefs.GetInt( "TIME_SCALE_VIDEO" );
                if( videoTime <= 0 )
                {
                    bg.spriteName = "POP-up-copy_46";
                    btnBg.spriteName = "main3_07";
                    reTime.text = string.Empty;
                    reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[220];
                }
                else
                {
                    bg.spriteName = "POP-up-copy_45";
                    btnBg.spriteName = "main-copy_61";
                    int minute = ( videoTime % 3600 / 60 );
                    int second = ( videoTime % 60 );
                    reTime.text = string.Format( "{0:00} : {1:00}", minute, second );
                    reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[207];
                }
                break;
            case 9:
                // The prefs timer only picks the background; the button sprite depends on whether
                // DiamondAll reports at least 10.
                int dideoTime = EncryptedPlayerPrefs.GetInt( "TIME_SCALE_DIA" );
                if ( dideoTime <= 0 )
                {
                    bg.spriteName = "POP-up-copy_46";
                }
                else
                {
                    bg.spriteName = "POP-up-copy_45";
                }
                
                int get_diaAll = GameDatabase.GetInstance().gInfoValue.DiamondAll();
                if( get_diaAll >= 10 )
                {
                    btnBg.spriteName = "main3_07";
                }
                else
                {
                    btnBg.spriteName = "main-copy_61";
                }

                break;
        }
        yield return new WaitForSeconds( 1.0f );
        StartCoroutine( ADsUpDate() );
    }

    /// <summary>
    /// With buff_angel_time above 0, the entry is disabled if AngelFinger is already on, set to ADS
    /// when an ad is ready, or grayed with string 303. With no time left, AngelFinger on or slot 35
    /// equal to "1" shows the running state; otherwise it shows the ADS-ready state.
    /// </summary>
    public void AngelFingerTime()
    {
        // Called from SetData and ADsUpDate, but does nothing unless ads_type is 7.
        if( ads_type != 7 )
        {
            return;
        }
        int time = EncryptedPlayerPrefs.GetInt("buff_angel_time");
        if ( time > 0 )
        {
            if ( GameDatabase.GetInstance().gInfoValue.AngelFinger )
            {
                bg.spriteName = "POP-up-copy_45";
                btnBg.spriteName = "main-copy_61";
                reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[220].Replace("\\n", "\n");
                reTime2.color = Color.white;
                bm.bt = ButtonTag.None;
            }
            else if ( GPGSMng.GetInstance.uADMng.VideoAdsCheck() || GPGSMng.GetInstance.gAdMob.AdMobFullAdIsReady() )
            {
                bg.spriteName = "POP-up-copy_46";
                btnBg.spriteName = "main3_07";
                reTime.text = string.Empty;
                reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[296].Replace("\\n", "\n");
                reTime2.color = Color.white;
                bm.bt = ButtonTag.ADS;
            }
            else
            {
                bg.spriteName = "POP-up-copy_34";
                btnBg.spriteName = "main-copy_61";
                reTime.text = string.Empty;                
                reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[303].Replace("\\n", "\n");
                reTime2.color = Color.gray;
                bm.bt = ButtonTag.None;
            }
        }
        else if( GameDatabase.GetInstance().gInfoValue.AngelFinger || GameDatabase.GetInstance().DictionaryGetData( "userData0", 35 ) == "1" )
        {
            // Copies whatever text GameManager's angel finger label shows at this moment.
            reTime.text = GameManager.gm.label_angelfinger.text;
            reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[295].Replace("\\n", "\n");
            reTime2.color = Color.white;
            bg.spriteName = "POP-up-copy_45";
            btnBg.spriteName = "main-copy_61";
            bm.bt = ButtonTag.None;
        }
        else 
        {
            bg.spriteName = "POP-up-copy_46";
            btnBg.spriteName = "main3_07";
            reTime.text = string.Empty;
            reTime2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData( "etc_string" )[296].Replace("\\n", "\n");
            reTime2.color = Color.white;
            bm.bt = ButtonTag.ADS;
        }      
    }
}
