public enum GameType
{
	BasicGame,
	Basic = BasicGame,
	Base = BasicGame,
	Normal = BasicGame,
	StartRoom = BasicGame,
	DayDungeon,
	BossDungeon,
	SwordDungeon,
	DefaultDungeon,
	MapStory,
	GamePause,
	GameTypeChangeWait
}
