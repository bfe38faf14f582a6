/// <summary>
/// STOP is the default; Scroll_Mapping scrolls the road only while MOVE.
/// </summary>
public enum MoveState
{
	STOP,
	MOVE
}
