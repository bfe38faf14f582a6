/*
 * Replays a set of NGUI scale, alpha and position tweens each time the object is enabled. Awake
 * copies the inspector style and duration into every tweener. OnEnable rewinds each tweener that
 * is not null, sets its from and to values and enables it, so the effect restarts on every
 * activation. When the scale or alpha group uses style Once, EndblaFalse is scheduled after onTime
 * seconds to switch this component off.
 */
using UnityEngine;

public class AttackSpriteEffect : MonoBehaviour {

    public UISprite sprite_etc;

    [SerializeField]
    private TweenScale[] ts;
    [SerializeField]
    private float turaTime_ts;
    [SerializeField]
    private Vector3[] vector3_ts;
    [SerializeField]
    private TweenAlpha[] ta;
    [SerializeField]
    private float turaTime_ta;
    [SerializeField]
    private TweenPosition[] tp;
    [SerializeField]
    private float turaTime_tp;
    [SerializeField]
    private Vector3[] vector3_tp;

    [SerializeField]
    private UITweener.Style UIT_style_ts;
    [SerializeField]
    private UITweener.Style UIT_style_ta;
    [SerializeField]
    private UITweener.Style UIT_style_tp;
    [SerializeField]
    private float onTime;

    private void Awake()
    {
        // Awake runs once before the first OnEnable, so durations are set only here, while styles
        // are applied again on every enable.
        for (int i = 0; i < ts.Length; i++)
        {
            ts[i].style = UIT_style_ts;
            ts[i].duration = turaTime_ts;
        }
        for (int i = 0; i < ta.Length; i++)
        {
            ta[i].style = UIT_style_ta;
            ta[i].duration = turaTime_ta;
        }
        for (int i = 0; i < tp.Length; i++)
        {
            tp[i].style = UIT_style_tp;
            tp[i].duration = turaTime_tp;
        }
    }

    private void OnEnable()
    {
        for (int i = 0 ; i < ts.Length ; i++)
        {
            if (ts[i] != null)
            {
                ts[i].style = UIT_style_ts;
                // Rewinding first makes a reused tweener play again from the start instead of
                // staying at its finished state.
                ts[i].ResetToBeginning();
                // vector3_ts needs at least two entries: index 0 is the start scale and index 1
                // the end scale.
                ts[i].from = vector3_ts[0];
                ts[i].to = vector3_ts[1];
                ts[i].enabled = true;
                // Only the last element schedules the disable, so each group adds at most one
                // Invoke; if both scale and alpha use Once, EndblaFalse runs twice, which only
                // sets enabled to false again.
                if (i == ts.Length - 1)
                {
                    if (UIT_style_ts == UITweener.Style.Once)
                    {
                        Invoke("EndblaFalse", onTime);
                    }
                }
            }
        }
        for (int i = 0; i < ta.Length; i++)
        {
            if (ta[i] != null)
            {
                ta[i].style = UIT_style_ta;
                ta[i].ResetToBeginning();
                // The alpha range is fixed here, so every alpha tweener fades in from 0 to 1
                // whatever its inspector values are.
                ta[i].from = 0f;
                ta[i].to = 1f;
                ta[i].enabled = true;
                if (i == ta.Length - 1)
                {
                    if (UIT_style_ta == UITweener.Style.Once)
                    {
                        Invoke("EndblaFalse", onTime);
                    }
                }
            }
        }
        // Position tweens never schedule EndblaFalse, even when their style is Once.
        for (int i = 0; i < tp.Length; i++)
        {
            if (tp[i] != null)
            {
                tp[i].style = UIT_style_tp;
                tp[i].ResetToBeginning();
                tp[i].from = vector3_tp[0];
                tp[i].to = vector3_tp[1];
                tp[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke, so renaming this method silently stops the scheduled call.
    /// </summary>
    private void EndblaFalse()
    {
        enabled = false;
    }
}
