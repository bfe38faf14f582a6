// Stand-in for NGUI's UISprite (blank scene): keeps its atlas and sprite name (atlas is a property, so no blank atlas object is made per sprite).
public class UISprite : UIBasicSprite
{
	public UIAtlas atlas { get; set; }
	public string spriteName;
}
