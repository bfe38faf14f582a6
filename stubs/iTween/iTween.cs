// Stand-in for the iTween library (blank scene): MoveTo moves the target on the frame loop (linear), then sends "oncomplete".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none }

	Vector3 mFrom, mTo;
	float mTime, mDelay, mElapsed;
	bool mRunning;
	string mOnComplete;
	GameObject mOnCompleteTarget;
	object mOnCompleteParams;

	/// <summary>
	/// Only position, time, delay and the oncomplete keys are read, and the move is linear;
	/// iTween's other arguments, such as easetype, are ignored.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = target.GetComponent<iTween>();
		if (t == null) t = target.AddComponent<iTween>();
		t.mFrom = target.transform.position;
		t.mTo = args.ContainsKey("position") ? (Vector3)args["position"] : t.mFrom;
		t.mTime = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		t.mDelay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
		t.mOnComplete = args["oncomplete"] as string;
		t.mOnCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
		t.mOnCompleteParams = args["oncompleteparams"];
		t.mElapsed = 0f;
		t.mRunning = true;
		t.enabled = true;
	}

	void Update()
	{
		if (!mRunning) return;
		mElapsed += Time.deltaTime;
		float f = mTime > 0f ? System.Math.Clamp((mElapsed - mDelay) / mTime, 0f, 1f) : (mElapsed >= mDelay ? 1f : 0f);
		if (mElapsed < mDelay) return;
		transform.position = Vector3.Lerp(mFrom, mTo, f);
		if (f < 1f) return;
		mRunning = false;
		if (!string.IsNullOrEmpty(mOnComplete))
		{
			if (mOnCompleteParams != null) mOnCompleteTarget.SendMessage(mOnComplete, mOnCompleteParams);
			else mOnCompleteTarget.SendMessage(mOnComplete);
		}
	}
}
