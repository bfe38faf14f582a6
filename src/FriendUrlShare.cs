/*
 * Drives a friend-invite button whose label shows either the invite text or a countdown to a Unix
 * timestamp stored as a string under the "share" PlayerPrefs key. OnEnable and ShareSetData read
 * that key, and ShareRefresh recomputes the remaining time every 0.1 seconds, clearing the key and
 * falling back to the invite text once it passes.
 */
using System;
using System.Collections;
using UnityEngine;

public class FriendUrlShare : MonoBehaviour
{
    [SerializeField]
    private UILabel text;

    [SerializeField]
    private UILabel reward_count;

    [SerializeField]
    private UISprite spr_icon;

    [SerializeField]
    private UISprite spr_bg;

    [SerializeField]
    private GameObject eff;

    /// <summary>
    /// Target Unix time in seconds parsed from the share key; 0 when unset.
    /// </summary>
    private long SaveShareTime;

    public void ShareSetData()
    {
        int num = 0;
        // Any non-empty value counts as a pending countdown; long.Parse throws if it is not a
        // number.
        if (PlayerPrefs.GetString("share") == string.Empty)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        if (num < 1)
        {
            this.text.text = "친구초대";
        }
        else
        {
            if (PlayerPrefs.GetString("share") != string.Empty)
            {
                this.SaveShareTime = long.Parse(PlayerPrefs.GetString("share"));
            }
            base.StartCoroutine(this.ShareRefresh());
        }
    }

    private void OnEnable()
    {
        if (PlayerPrefs.GetString("share") != string.Empty)
        {
            this.SaveShareTime = long.Parse(PlayerPrefs.GetString("share"));
        }
        else
        {
            this.SaveShareTime = 0L;
        }
        // A missing or past timestamp clears the key, so ShareSetData then takes its invite-text
        // branch.
        if (this.SaveShareTime > Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(DateTime.Now))
        {
            this.text.text = "친구초대";
            base.StartCoroutine(this.ShareRefresh());
        }
        else
        {
            PlayerPrefs.SetString("share", string.Empty);
            this.ShareSetData();
        }
    }

    private IEnumerator ShareRefresh()
    {
        yield return new WaitForSeconds(0.1f);
        long mf_time = this.SaveShareTime - Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(DateTime.Now);
        if (mf_time < 0L)
        {
            PlayerPrefs.SetString("share", string.Empty);
            this.ShareSetData();
            yield break;
        }
        int hour = (int)(mf_time / 3600L);
        int minute = (int)(mf_time % 3600L / 60L);
        int second = (int)(mf_time % 60L);
        this.text.text = string.Format("{0:00} : {1:00} : {2:00}", hour, minute, second);
        // Each pass starts a fresh coroutine instead of looping, so refreshing goes on until the
        // remaining time is negative. Example: 3725 seconds left shows 01 : 02 : 05.
        base.StartCoroutine(this.ShareRefresh());
        yield break;
    }
}
