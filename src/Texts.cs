/// <summary>
/// Gives the interface text for a key in the current language; any language other than Russian
/// reads English. Both tables follow the WhatText order line by line, so a new key needs a line at
/// the same place in each.
/// </summary>
public static class Texts
{
    public static string GetText(WhatText what)
    {
        string[] table = PlayerInfo.Static.language == Language.Russian ? russian : english;
        return table[(int)what];
    }

    private static readonly string[] english =
    {
        "English", // LanguageValue
        "Show time", // ShowTime
        "Highlight free tiles", // ShowFreeDibs
        "Show score", // ShowScore
        "On", // TurnedOn
        "Off", // TurnedOff
        "Continue", // Continue
        "Levels", // Levels
        "Network game", // LANGame
        "Training", // TrainingLevels
        "Settings", // Settings
        "Backgrounds", // Backgounds
        "Tiles", // Dibs
        "Music", // Music
        "Sound", // Sound
        "Language", // Language
        "Guest", // Guest
        "Close", // Close
        "Play as guest", // PlayAsGuest
        "Signed in as", // LoginInAs
        "Player profile", // PlayerProfile
        "Beginner", // Beginner
        "Victory!", // Win
        "Boards", // Poles
        "Start again", // StartAgain
        "Next", // Next
        "Level complete", // CollectPole
        "No help needed", // WithoutHelp
        "5 levels cleared", // Collect5Levels
        "10 levels cleared", // Collect10Levels
        "50 levels cleared", // Collect50Levels
        "100 levels cleared", // Collect100Levels
        "Under 3 minutes", // CollectFor180Sec
        "Under 2 minutes", // CollectFor120Sec
        "Under 1 minute", // CollectFor60Sec
        "5 pairs in 7 seconds", // Strike5in7
        "10 pairs in 14 seconds", // Strike10in14
        "15 pairs in 21 seconds", // Strike15in21
        "Flawless", // WithoutErrors
        "First steps", // FirstSteps
        "Exit", // Exit
        "Newcomer", // NotIntellectPlayer
        "Player", // Player
        "Seasoned player", // PlayedPlayer
        "Casual player", // EasyPlayer
        "Good player", // GoodPlayer
        "Great player", // VeryGoodPlayer
        "Master", // Master
        "Grandmaster", // GrandMaster
        "Godlike", // GodLike
        "Unstoppable", // DominationPlayer
        "Junior master", // EasyMaster
        "Senior master", // HardMaster
        "Hardcore player", // HardPlayer
        "Player statistics", // PlayerStatistics
        "Game", // Game
        "Boards cleared", // CollectedPoles
        "Levels completed", // OpenedLevels
        "Time in game", // TimeInGame
        "Recent achievements", // LastAchieves
        "Achievements", // Achieves
        "No moves left", // HasNoSteps
        "Achievement unlocked", // AchieveComplited
        "Yes", // Yes
        "No", // No
        "Are you sure you want to exit?", // AreYouShureYouWantToExit
        "Quit game", // QuitGame
        "Help", // Help
        "Home", // Home
        "Exit game", // ExitGameTitle
        "Exit to menu", // ExitMenuTitle
        "Exit to levels", // ExitLevelsTitle
        "Restart", // Restart
        "Start this game again?", // BeginGameAgain
        "Score", // Score
        "Rate us", // RateUs
        "Rate", // ToRate
        "Later", // Later
        "If you enjoy the game, please take a moment to rate it. Thank you!", // IfLikeRateUs
        "Shop", // Shop
        "Buy", // Buy
        "Free", // Free
        "Coins", // Coins
        "Free coins", // FreeCoins
        "Update", // Update
        "No internet connection. Please check your connection and try again.", // InternetAccessError
        "Downloading...", // Downloading
        "No ads", // NoADS
        "Removes all ads from the game.", // NoADSDescription
        "Error", // Error
        "No more moves. Shuffle the tiles or start again?", // ShuffleOrRestart
        "No more moves and no shuffle is possible. Exit or start again?", // ExitOrRestart
        "Shuffle", // Shuffle
        "Coming soon", // ComingSoon
        "Design", // Design
        "Bonuses", // Bonuses
        "Undo", // BackStepItem
        "Hint", // AvalibleStepItem
        "Shuffle", // ShuffleItem
        "Boosters", // Strengthenings
        "Come back every hour to collect free coins!", // CoinsTakeEveryHourInfo
        "Watch a short video to get free coins.", // CoinsTakeForVideoInfo
        "Watch", // Watch
        "Level up!", // YouLevelUp
        "Watch a video to double your coins!", // WatchVideoForDoubleInfo
        "Congratulations! Your coins have been doubled.", // CongrYouHaveDouble
        "Congratulations!", // Congratulations
        "You have reached level ", // YourLevelUp1
        "!", // YourLevelUp2
        "New game", // NewGame
        "More games", // MoreGames
        "A new version of the game is out, with even more boards. Download it now?", // DownloadNewVersionInfo
        "Download", // DownloadButton
        "No, thanks", // NoThankYou
        "Full version", // FullVersion
        "More levels are waiting in the new version of the game. Download it now?", // DownloadNewVersionInfoLevels
    };

    private static readonly string[] russian =
    {
        "Русский", // LanguageValue
        "Показывать время", // ShowTime
        "Подсвечивать свободные фишки", // ShowFreeDibs
        "Показывать очки", // ShowScore
        "Вкл", // TurnedOn
        "Выкл", // TurnedOff
        "Продолжить", // Continue
        "Уровни", // Levels
        "Сетевая игра", // LANGame
        "Обучение", // TrainingLevels
        "Настройки", // Settings
        "Фоны", // Backgounds
        "Фишки", // Dibs
        "Музыка", // Music
        "Звук", // Sound
        "Язык", // Language
        "Гость", // Guest
        "Закрыть", // Close
        "Играть как гость", // PlayAsGuest
        "Вы вошли как", // LoginInAs
        "Профиль игрока", // PlayerProfile
        "Начинающий", // Beginner
        "Победа!", // Win
        "Раскладки", // Poles
        "Начать заново", // StartAgain
        "Далее", // Next
        "Уровень пройден", // CollectPole
        "Без подсказок", // WithoutHelp
        "5 уровней пройдено", // Collect5Levels
        "10 уровней пройдено", // Collect10Levels
        "50 уровней пройдено", // Collect50Levels
        "100 уровней пройдено", // Collect100Levels
        "Быстрее 3 минут", // CollectFor180Sec
        "Быстрее 2 минут", // CollectFor120Sec
        "Быстрее минуты", // CollectFor60Sec
        "5 пар за 7 секунд", // Strike5in7
        "10 пар за 14 секунд", // Strike10in14
        "15 пар за 21 секунду", // Strike15in21
        "Без ошибок", // WithoutErrors
        "Первые шаги", // FirstSteps
        "Выход", // Exit
        "Новичок", // NotIntellectPlayer
        "Игрок", // Player
        "Бывалый игрок", // PlayedPlayer
        "Любитель", // EasyPlayer
        "Хороший игрок", // GoodPlayer
        "Отличный игрок", // VeryGoodPlayer
        "Мастер", // Master
        "Гроссмейстер", // GrandMaster
        "Божественный", // GodLike
        "Неудержимый", // DominationPlayer
        "Младший мастер", // EasyMaster
        "Старший мастер", // HardMaster
        "Заядлый игрок", // HardPlayer
        "Статистика игрока", // PlayerStatistics
        "Игра", // Game
        "Собрано раскладок", // CollectedPoles
        "Пройдено уровней", // OpenedLevels
        "Время в игре", // TimeInGame
        "Последние достижения", // LastAchieves
        "Достижения", // Achieves
        "Ходов больше нет", // HasNoSteps
        "Достижение получено", // AchieveComplited
        "Да", // Yes
        "Нет", // No
        "Вы уверены, что хотите выйти?", // AreYouShureYouWantToExit
        "Выйти из игры", // QuitGame
        "Помощь", // Help
        "Главная", // Home
        "Выход из игры", // ExitGameTitle
        "Выход в меню", // ExitMenuTitle
        "Выход к уровням", // ExitLevelsTitle
        "Заново", // Restart
        "Начать эту игру заново?", // BeginGameAgain
        "Очки", // Score
        "Оцените нас", // RateUs
        "Оценить", // ToRate
        "Позже", // Later
        "Если вам нравится игра, пожалуйста, оцените её. Спасибо!", // IfLikeRateUs
        "Магазин", // Shop
        "Купить", // Buy
        "Бесплатно", // Free
        "Монеты", // Coins
        "Бесплатные монеты", // FreeCoins
        "Обновить", // Update
        "Нет подключения к интернету. Проверьте соединение и попробуйте ещё раз.", // InternetAccessError
        "Загрузка...", // Downloading
        "Без рекламы", // NoADS
        "Отключает всю рекламу в игре.", // NoADSDescription
        "Ошибка", // Error
        "Ходов больше нет. Перемешать фишки или начать заново?", // ShuffleOrRestart
        "Ходов больше нет, и перемешать фишки нельзя. Выйти или начать заново?", // ExitOrRestart
        "Перемешать", // Shuffle
        "Скоро", // ComingSoon
        "Оформление", // Design
        "Бонусы", // Bonuses
        "Отмена хода", // BackStepItem
        "Подсказка", // AvalibleStepItem
        "Перемешивание", // ShuffleItem
        "Усиления", // Strengthenings
        "Заходите каждый час за бесплатными монетами!", // CoinsTakeEveryHourInfo
        "Посмотрите короткое видео и получите бесплатные монеты.", // CoinsTakeForVideoInfo
        "Смотреть", // Watch
        "Новый уровень!", // YouLevelUp
        "Посмотрите видео, чтобы удвоить монеты!", // WatchVideoForDoubleInfo
        "Поздравляем! Ваши монеты удвоены.", // CongrYouHaveDouble
        "Поздравляем!", // Congratulations
        "Вы достигли уровня ", // YourLevelUp1
        "!", // YourLevelUp2
        "Новая игра", // NewGame
        "Другие игры", // MoreGames
        "Вышла новая версия игры, в ней ещё больше раскладок. Скачать её сейчас?", // DownloadNewVersionInfo
        "Скачать", // DownloadButton
        "Нет, спасибо", // NoThankYou
        "Полная версия", // FullVersion
        "Ещё больше уровней ждут вас в новой версии игры. Скачать её сейчас?", // DownloadNewVersionInfoLevels
    };
}
