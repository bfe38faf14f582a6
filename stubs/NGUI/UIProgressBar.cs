// Stand-in for NGUI's UIProgressBar (blank scene): keeps its value, clamped to 0..1.
public class UIProgressBar : UIWidgetContainer
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = System.Math.Clamp(value, 0f, 1f); }
	}
}
