/*
 * Declares shared identifiers: sound slots, text entries and languages as enums, string keys as
 * constants, and static sprites and counters. Sounds uses Musics values 0 to 6 as indices into its
 * source array, in the same order as the child names it looks up. Reordering those members changes
 * which source each value plays. The two sprite fields are loaded from Resources by static
 * initializers, before the static fields are first used.
 */
using UnityEngine;
public enum Musics
{
	/// <summary>
	/// Each of the first seven values matches the slot that Sounds.Start fills at the same
	/// position, from "fon music" through "menu".
	/// </summary>
	Music,
	Accept,
	Accept2,
	Fail,
	Other,
	Close,
	MainMenu,
	Win,
	Lose,
}
public enum WhatText
{
	LanguageValue,
	ShowTime,
	ShowFreeDibs,
	ShowScore,
	TurnedOn,
	TurnedOff,
	Continue,
	Levels,
	LANGame,
	TrainingLevels,
	Settings,
	Backgounds,
	Dibs,
	Music,
	Sound,
	Language,
	Guest,
	Close,
	PlayAsGuest,
	LoginInAs,
	PlayerProfile,
	Beginner,
	Win,
	Poles,
	StartAgain,
	Next,
	CollectPole,
	WithoutHelp,
	Collect5Levels,
	Collect10Levels,
	Collect50Levels,
	Collect100Levels,
	CollectFor180Sec,
	CollectFor120Sec,
	CollectFor60Sec,
	Strike5in7,
	Strike10in14,
	Strike15in21,
	WithoutErrors,
	FirstSteps,
	Exit,
	NotIntellectPlayer,
	Player,
	PlayedPlayer,
	EasyPlayer,
	GoodPlayer,
	VeryGoodPlayer,
	Master,
	GrandMaster,
	GodLike,
	DominationPlayer,
	EasyMaster,
	HardMaster,
	HardPlayer,
	PlayerStatistics,
	Game,
	CollectedPoles,
	OpenedLevels,
	TimeInGame,
	LastAchieves,
	Achieves,
	HasNoSteps,
	AchieveComplited,
	Yes,
	No,
	AreYouShureYouWantToExit,
	QuitGame,
	Help,
	Home,
	ExitGameTitle,
	ExitMenuTitle,
	ExitLevelsTitle,
	Restart,
	BeginGameAgain,
	Score,
	RateUs,
	ToRate,
	Later,
	IfLikeRateUs,
	Shop,
	Buy,
	Free,
	Coins,
	FreeCoins,
	Update,
	InternetAccessError,
	Downloading,
	NoADS,
	NoADSDescription,
	Error,
	ShuffleOrRestart,
	ExitOrRestart,
	Shuffle,
	ComingSoon,
	Design,
	Bonuses,
	BackStepItem,
	AvalibleStepItem,
	ShuffleItem,
	Strengthenings,
	CoinsTakeEveryHourInfo,
	CoinsTakeForVideoInfo,
	Watch,
	YouLevelUp,
	WatchVideoForDoubleInfo,
	CongrYouHaveDouble,
	Congratulations,
	YourLevelUp1,
	YourLevelUp2,
	NewGame,
	MoreGames,
	DownloadNewVersionInfo,
	DownloadButton,
	NoThankYou,
	FullVersion,
	DownloadNewVersionInfoLevels,
}
public enum Language
{
	English,
	Russian,
}
public static class StaticValue
{
	/// <summary>
	/// Each constant's text is the key itself. Editing the text makes it a different key for any
	/// code that reads or writes under it.
	/// </summary>
	public const string DIBS_KEY = "numDibs";
	public const string BG_KEY = "numBackground";
	public const string MUSIC_KEY = "musicVolume";
	public const string SOUND_KEY = "soundVolume";
	public const string LANG_KEY = "language";
	public const string SHOW_DIBS_KEY = "showFreeDibs";
	public const string SHOW_SCORE_KEY = "showScoreDibs";
	public const string SHOW_TIME_KEY = "showTime";
	public const string LAST_LOCATION_KEY = "lastLocation";
	public const string LAST_LEVEL_KEY = "lastLevel";
	public const string STAR_COUNT_KEY = "starCount";
	public const string LEVELS_KEY = "levels";
	public const string LOCATIONS_KEY = "locations";
	public const string EXP_KEY = "experience";
	public const string TIME_KEY = "timeLevel";
	public const string TIME_IN_GAME_KEY = "timeInGame";
	public const string COLLECTED_LVLS_KEY = "collectedLevels";
	public const string COUNT_COLLECT_KEY = "countCollect";

	/// <summary>
	/// Loads every sprite under the achieves resource path into one array. Its order is whatever
	/// Resources.LoadAll returns.
	/// </summary>
	public static Sprite[] achieves = 
	Resources.LoadAll<Sprite>("graphics/achieves");
	/// <summary>
	/// Stays null if no sprite exists at this path.
	/// </summary>
	public static Sprite MONEY_SPRITE = 
		Resources.Load<Sprite>("graphics/money");

	/// <summary>
	/// Both counters start at zero. As static fields they keep their values for the life of the
	/// application.
	/// </summary>
	public static int countWinFullScreeen = 0;
	public static int countLevelsFullScreen = 0;
}
