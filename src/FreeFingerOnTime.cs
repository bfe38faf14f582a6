/*
 * Shows and runs a per-second countdown for one of two timed finger boosts, chosen by fm_number 15
 * or 16. OnEnable picks the starting seconds from the network period, a stored video-reward
 * remainder, or a default of 600, and arms Update. Update ticks about once a second, formats the
 * label, and saves the remainder back to EncryptedPlayerPrefs. It then hands off to
 * FingerTimeOver, which clears the boost and hides this object.
 */
using UnityEngine;

public class FreeFingerOnTime : MonoBehaviour
{
    private const string dayStr = "D-";

    /// <summary>
    /// Selects which boost this countdown tracks; only 15 and 16 are handled, and it is also the
    /// index used for the userData0 lookup.
    /// </summary>
    public int fm_number;

    /// <summary>
    /// Remaining seconds, lowered by one per tick; fractions are truncated when displayed and
    /// saved.
    /// </summary>
    public float fm_time;

    [SerializeField]
    private UILabel delayTime;

    /// <summary>
    /// Gates Update; OnEnable sets it when a countdown should run.
    /// </summary>
    private bool b_update;

    /// <summary>
    /// Time.time of the last tick; it starts at 0, so the first tick comes once Time.time exceeds
    /// 1.
    /// </summary>
    private float m_lastTime;

    private void Start()
    {
    }

    private void OnEnable()
    {
        if (this.fm_number != 15 && this.fm_number != 16)
        {
            return;
        }
        // int.Parse throws if the stored entry is not an integer; a value of 1 means no countdown
        // is shown.
        int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", this.fm_number));
        bool flag = false;
        bool flag2 = false;
        switch (this.fm_number)
        {
            case 15:
            {
                flag = NetworkManager.Instance.m_period_magicfinger;
                this.fm_time = NetworkManager.Instance.m_period_magicTotalSecond;
                // A stored video-reward remainder is used only when no network period is active; a
                // positive value both supplies the time and marks the countdown as valid.
                if (!flag)
                {
                    flag2 = (EncryptedPlayerPrefs.GetInt("VideoFreeMagicFinger") > 0);
                    if (flag2)
                    {
                        this.fm_time = (float)EncryptedPlayerPrefs.GetInt("VideoFreeMagicFinger");
                    }
                }
                break;
            }
            case 16:
            {
                flag = NetworkManager.Instance.m_period_mindfinger;
                this.fm_time = NetworkManager.Instance.m_period_mindTotalSecond;
                if (!flag)
                {
                    flag2 = (EncryptedPlayerPrefs.GetInt("VideoFreeMindFinger") > 0);
                    if (flag2)
                    {
                        this.fm_time = (float)EncryptedPlayerPrefs.GetInt("VideoFreeMindFinger");
                    }
                }
                break;
            }
        }
        if (num == 1)
        {
            this.delayTime.text = string.Empty;
            this.b_update = false;
            return;
        }
        // With neither source, the countdown starts from 600 seconds, shown as 00:10:00.
        if (!flag && !flag2)
        {
            this.fm_time = 600f;
        }
        this.b_update = true;
    }

    private void Update()
    {
        if (!this.b_update)
        {
            return;
        }
        float time = Time.time;
        if (time - this.m_lastTime > 1f)
        {
            if (GameDatabase.GetInstance().DictionaryGetData("userData0", this.fm_number) == "1")
            {
                this.b_update = true;
                this.FingerTimeOver();
            }
            else
            {
                if (this.fm_time < 86400f)
                {
                    // Example: 3725 seconds gives hours 1, minutes 2, seconds 5, shown as
                    // 01:02:05.
                    int num = (int)(this.fm_time % 3600f / 60f);
                    int num2 = (int)(this.fm_time % 60f);
                    int num3 = (int)(this.fm_time / 3600f);
                    this.delayTime.text = string.Format("{0:00}:{1:00}:{2:00}", num3, num, num2);
                }
                else
                {
                    // At a day or more only whole days show, e.g. 90000 seconds gives D-1.
                    int num4 = (int)this.fm_time / 86400;
                    GameManager.StringBuilderRemove();
                    this.delayTime.text = GameManager.sb.Append("D-").Append(num4).ToString();
                }
                // The check comes after the label update, so the end is reached one tick after
                // zero; the decrement and save below still run on that tick.
                if (this.fm_time < 0f)
                {
                    this.b_update = false;
                    this.FingerTimeOver();
                }
                // Saving the remainder each tick lets OnEnable resume it later from the same key.
                this.fm_time -= 1f;
                switch (this.fm_number)
                {
                    case 15:
                    {
                        EncryptedPlayerPrefs.SetInt("VideoFreeMagicFinger", (int)this.fm_time);
                        break;
                    }
                    case 16:
                    {
                        EncryptedPlayerPrefs.SetInt("VideoFreeMindFinger", (int)this.fm_time);
                        break;
                    }
                }
            }
            // Under 2.5 seconds late, the next tick is set one second after the last to keep the
            // cadence; longer gaps resync to now. Adding timeScale - 1 stretches the interval,
            // e.g. at timeScale 2 the next tick needs about 2 seconds of Time.time.
            this.m_lastTime = (time - this.m_lastTime < 2.5f ? this.m_lastTime + 1f : time) + (Time.timeScale - 1f);
        }
    }

    /// <summary>
    /// If the database entry is 1 the component is only disabled; otherwise the boost flag is
    /// cleared, the network period flag too if it was set, the stored remainder is zeroed and the
    /// object deactivated.
    /// </summary>
    private void FingerTimeOver()
    {
        this.delayTime.text = string.Empty;
        int num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", this.fm_number));
        if (num == 1)
        {
            base.enabled = false;
            return;
        }
        switch (this.fm_number)
        {
            case 15:
            {
                if (NetworkManager.Instance.m_period_magicfinger)
                {
                    GameDatabase.GetInstance().gInfoValue.MagicFinger = false;
                    NetworkManager.Instance.m_period_magicfinger = false;
                }
                else
                {
                    GameDatabase.GetInstance().gInfoValue.MagicFinger = false;
                    GameManager.gm.mg_finger_tchSpr.alpha = 0f;
                }
                EncryptedPlayerPrefs.SetInt("VideoFreeMagicFinger", 0);
                break;
            }
            case 16:
            {
                if (NetworkManager.Instance.m_period_mindfinger)
                {
                    GameDatabase.GetInstance().gInfoValue.MindFinger = false;
                    NetworkManager.Instance.m_period_mindfinger = false;
                }
                else
                {
                    GameDatabase.GetInstance().gInfoValue.MindFinger = false;
                }
                EncryptedPlayerPrefs.SetInt("VideoFreeMindFinger", 0);
                break;
            }
        }
        NGUITools.SetActive(base.gameObject, false);
    }
}
