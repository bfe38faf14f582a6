/*
 * After InitOn zeroes the panel's alpha, each frame adds deltaTime / fadeTime, reaching 1 after
 * fadeTime seconds.
 */
using UnityEngine;

// 패널을 투명에서 서서히 보이게 한다
public class UIPanelAlpha : MonoBehaviour
{
	public float fadeTime = 0.3f;

	UIPanel panel;

	public void InitOn()
	{
		panel = GetComponent<UIPanel>();
		panel.alpha = 0f;
	}

	void Update()
	{
		if (panel == null || panel.alpha >= 1f)
			return;
		panel.alpha = Mathf.Clamp(panel.alpha + Time.deltaTime / fadeTime, 0f, 1f);
	}
}
