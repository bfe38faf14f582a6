public enum GameType
{
	BasicGame,
	Basic = BasicGame,
	Base = BasicGame,
	Normal = BasicGame,
	StartRoom = BasicGame,
	MapStory = BasicGame,
	DayDungeon,
	BossDungeon,
	SwordDungeon,
	DefaultDungeon,
	GamePause,
	GameTypeChangeWait
}
