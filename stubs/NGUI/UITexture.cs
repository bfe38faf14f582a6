// Stand-in for NGUI's UITexture (blank scene): keeps its texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}
