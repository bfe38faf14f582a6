// Stand-in for NGUI's UIBasicSprite (blank scene): common base of UISprite and UITexture.
public class UIBasicSprite : UIWidget
{
}
