/// <summary>
/// Eight names share value 0 with BasicGame, so they compare equal; DayDungeon follows as 1.
/// </summary>
public enum GameType
{
	BasicGame,
	Basic = BasicGame,
	Base = BasicGame,
	Normal = BasicGame,
	StartRoom = BasicGame,
	MapStory = BasicGame,
	SwordDungeon = BasicGame,
	DefaultDungeon = BasicGame,
	DayDungeon,
	BossDungeon,
	GamePause,
	GameTypeChangeWait
}
