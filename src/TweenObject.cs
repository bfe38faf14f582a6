/*
 * Restarts configured position, scale and alpha tweens from fixed start and end values and can
 * hide the object after a delay. Objects with an empty type restart on enable; others wait for a
 * call to EnableStart.
 */
using UnityEngine;

public class TweenObject : MonoBehaviour
{
	public string type = string.Empty;

	public TweenPosition[] tp;

	public Vector3[] tp_v3;

	public float tp_du_time;

	public TweenScale[] ts;

	public Vector3[] ts_v3;

	public float ts_du_time;

	public TweenAlpha[] ta;

	public float[] ta_v3;

	public float ta_du_time;

	public float setfalse_time;

	private void OnEnable()
	{
		if (this.type == string.Empty)
		{
			this.EnableStart();
		}
	}

	public void EnableStart()
	{
		if (this.tp.Length > 0)
		{
			for (int i = 0; i < this.tp.Length; i++)
			{
				this.tp[i].duration = this.tp_du_time;
				this.tp[i].ResetToBeginning();
				// Index 0 of each value array is the start and index 1 the end, so each array
				// needs two entries whenever its tween list is not empty.
				this.tp[i].from = this.tp_v3[0];
				this.tp[i].to = this.tp_v3[1];
				this.tp[i].enabled = true;
			}
		}
		if (this.ts.Length > 0)
		{
			for (int j = 0; j < this.ts.Length; j++)
			{
				this.ts[j].duration = this.ts_du_time;
				this.ts[j].ResetToBeginning();
				this.ts[j].from = this.ts_v3[0];
				this.ts[j].to = this.ts_v3[1];
				this.ts[j].enabled = true;
			}
		}
		if (this.ta.Length > 0)
		{
			for (int k = 0; k < this.ta.Length; k++)
			{
				this.ta[k].duration = this.ta_du_time;
				this.ta[k].ResetToBeginning();
				this.ta[k].from = this.ta_v3[0];
				this.ta[k].to = this.ta_v3[1];
				this.ta[k].enabled = true;
			}
		}
		// A positive setfalse_time deactivates the object that many seconds after the tweens
		// start.
		if (this.setfalse_time > 0f)
		{
			base.Invoke("ObjFalse", this.setfalse_time);
		}
	}

	private void ObjFalse()
	{
		NGUITools.SetActive(base.gameObject, false);
	}
}
