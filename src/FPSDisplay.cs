/*
 * Shows frames per second as 1 / frame time, truncated; for example, 0.016 s shows 62.
 */
using UnityEngine;

// 프레임 표시
public class FPSDisplay : MonoBehaviour
{
	public bool fpsEnable;
	public UILabel lab_fps;

	void Update()
	{
		if (!fpsEnable || Time.deltaTime <= 0f)
			return;
		lab_fps.text = ((int)(1f / Time.deltaTime)).ToString();
	}
}
