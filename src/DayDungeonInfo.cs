/// <summary>
/// Day dungeon kind; its one member, special, is set to 1.
/// </summary>
public enum DayDungeonInfo
{
	special = 1
}
