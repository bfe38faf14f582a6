/*
 * Plays an NGUI scale tween from small to full size on enable; Close plays it in reverse and
 * deactivates the object after 0.2 seconds.
 */
using UnityEngine;

public class TweenScalePopUp : MonoBehaviour {
    public TweenScale tweenscale;
    public Vector3 from = new Vector3(0.1f, 0.1f, 1);
    public Vector3 to = new Vector3(1, 1, 1);

    void OnEnable () {
        this.tweenscale.from = this.from;
        this.tweenscale.to = this.to;
        this.tweenscale.ResetToBeginning();
        this.tweenscale.enabled = true;
    }

    public void Close()
    {
        // Swapping from and to runs the same tween backwards, shrinking toward the start size.
        this.tweenscale.from = this.to;
        this.tweenscale.to = this.from;
        this.tweenscale.ResetToBeginning();
        this.tweenscale.enabled = true;
        Invoke("SetAtvFalse", 0.2f);
    }

    void SetAtvFalse()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

}
