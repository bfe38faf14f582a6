// Stand-in for NGUI's AnimatedAlpha (blank scene): hands its alpha to the widget on the same object each frame.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;
	UIWidget mWidget;

	void OnEnable()
	{
		mWidget = GetComponent<UIWidget>();
		LateUpdate();
	}

	void LateUpdate()
	{
		if (mWidget != null) mWidget.alpha = alpha;
	}
}
