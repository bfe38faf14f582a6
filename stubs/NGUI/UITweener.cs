// Stand-in for NGUI's UITweener (blank scene): runs on the frame loop (Time.deltaTime) while enabled; Once stops at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	float mFactor;
	float mDirection = 1f;
	float mWait = -1f;

	protected abstract void OnUpdate(float factor);

	public void ResetToBeginning()
	{
		mDirection = 1f;
		mFactor = 0f;
		mWait = -1f;
		OnUpdate(0f);
	}

	/// <summary>
	/// Uses scaled Time.deltaTime, so Time.timeScale changes these tweens; NGUI's default
	/// (ignoreTimeScale) runs them on real time.
	/// </summary>
	void Update()
	{
		if (mWait < 0f) mWait = delay;
		if (mWait > 0f)
		{
			mWait -= Time.deltaTime;
			return;
		}
		mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;
		if (style == Style.Loop && mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		}
		mFactor = System.Math.Clamp(mFactor, 0f, 1f);
		OnUpdate(mFactor);
		if (style == Style.Once && mFactor >= 1f) enabled = false;
	}
}
