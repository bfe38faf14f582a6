// Stand-in for NGUI's UIWidget (blank scene): keeps color, alpha, depth and size; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public virtual void MakePixelPerfect() { }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}
