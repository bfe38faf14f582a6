// Stand-in for NGUI's UIPanel (blank scene): keeps its alpha.
public class UIPanel : UIRect
{
}
