// Stand-in for NGUI's UILabel (blank scene): keeps its text and effect settings; the host's "show" reads text.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	public string text = "";
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public bool applyGradient;
}
