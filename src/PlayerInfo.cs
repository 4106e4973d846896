/*
 * Stores player progress and settings in PlayerPrefs under string keys. Per-level stars, best
 * times and collect counts are keyed by location prefix and level index, and the open and finished
 * checks read them back. LevelSystem turns the stored experience into a level and in-level
 * progress through a threshold table. Static wraps each setting in a property backed by a key.
 * Shop saves a UTC timestamp shifted by offsets that UpdateDeltaTime sets and lastDateTime
 * removes.
 */
using UnityEngine;

[System.Serializable]
public static class PlayerInfo
{

    public static Sprite photo;

    /// <summary>
    /// Missing keys read as 0, so an unplayed level has no stars.
    /// </summary>
    public static int StarCount(Location loc, int level)
    {
        string key = "locations/" + loc.prefix + "/" + level + "/starCount";
        return GetInt(key, 0);
    }

    /// <summary>
    /// Keeps the highest count: with 2 stored, k = 1 leaves 2 and k = 3 writes 3.
    /// </summary>
    public static void SetStarCountIfMore(Location loc, int level, int k)
    {
        string key = "locations/" + loc.prefix + "/" + level + "/starCount";
        int star = GetInt(key, 0);
        if (star < k)
        {
            SetInt(key, k);
        }
    }

    public static float GetBestTime(Location loc, int level)
    {
        string key = "locations/" + loc.prefix + "/" + level + "/timeLevel";
        return GetFloat(key, 0);
    }

    public static void SetBestTimeIfFaster(Location loc, int level, float time)
    {
        string key = "locations/" + loc.prefix + "/" + level + "/timeLevel";
        float s = GetFloat(key, 0);
        // A stored 0 means no time yet, so the first finish is always written; after that only a
        // smaller time replaces it.
        if (s == 0 || s > time)
        {
            SetFloat(key, time);
        }
    }

    public static int GetCountCollect(Location loc, int level)
    {
        string key = "locations/" + loc.prefix + "/" + level + "/countCollect";
        return GetInt(key, 0);
    }

    //добьавляет к кол-ву собранных и пересчитывает
    public static int AddCountCollect(Location loc, int level, int k)
    {
        // A missing key counts as 0, and the new total is returned: with 5 stored and k = 3, it
        // writes and returns 8.
        string key = "locations/" + loc.prefix + "/" + level + "/countCollect";
        int s = GetCountCollect(loc, level) + k;
        SetInt(key, s);
        return s;
    }

    /// <summary>
    /// Level n &gt; 0 opens once level n - 1 has a best time above 0; stars play no part.
    /// </summary>
    public static bool OpennedLevel(Location loc, int level)
    {
        if (level == 0)
        {
            return true;
        }
        else
        {
            return GetBestTime(loc, level - 1) > 0;
        }
    }

    /// <summary>
    /// A level counts as finished when it has at least one star; only levels 0 to countMax - 1 are
    /// checked.
    /// </summary>
    public static int AlreadyFinishedLevelsInLocation(Location loc)
    {
        int finished = 0;
        for (int i = 0; i < loc.countMax; i++)
        {
            if (StarCount(loc, i) > 0)
            {
                finished++;
            }
        }
        return finished;
    }

    /// <summary>
    /// Sums the finished levels over every location in Locations.list.
    /// </summary>
    public static int AllFinishedLevels()
    {
        int s = 0;
        foreach (var loc in Locations.list)
        {
            s += AlreadyFinishedLevelsInLocation(loc);
        }
        return s;
    }

    #region my functions
    private static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    private static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Inverted encoding: a stored 0 reads as true and anything else as false; a missing key
    /// returns the given default.
    /// </summary>
    private static bool GetBool(string key, bool defaultValue = false)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 0 : 1) == 0;
    }

    /// <summary>
    /// Writes 0 for true and a non-zero value for false, to match GetBool.
    /// </summary>
    private static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 0 : 228);
    }

    private static float GetFloat(string key, float defaultValue = 0)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    private static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }
    #endregion //my functions

    /// <summary>
    /// Each table entry is the experience one level takes; indices past the end of the table reuse
    /// the last entry.
    /// </summary>
    public static class LevelSystem
    {
        public static int getLevel
        {
            get
            {
                int exp = 0;
                int level = 0;
                int _exp = Static.exp;

                // Adds thresholds until the sum exceeds the experience: 0 gives level 1, 100
                // reaches 600 and gives 2, and 600 gives 3.
                while (exp <= _exp)
                {
                    int i = level;
                    if (i >= table.Length)
                        i = table.Length - 1;

                    exp += table[i];
                    level++;
                }
                return level;
            }
        }

        public static int getLocalExp
        {
            get
            {
                int exp = 0;
                int level = 0;
                int _exp = Static.exp;
                int i = 0;
                while (exp <= _exp)
                {
                    i = level;
                    if (i >= table.Length)
                        i = table.Length - 1;

                    exp += table[i];
                    level++;
                }
                // Takes back the last threshold to get the level's starting total: 350 stops at
                // 600 with i = 1, leaving 100, so 250 is returned.
                exp -= table[i];
                // At level 99 the whole last threshold is returned, which equals getNeedExp there,
                // so progress reads as full.
                if (level == 99)
                    return table[table.Length - 1];
                else
                    return _exp - exp;
            }
        }

        /// <summary>
        /// Divisor for getLocalExp: with 350 experience the level is 2 and this returns 500.
        /// </summary>
        public static int getNeedExp
        {
            get
            {
                int i = getLevel - 1;
                if (i >= table.Length)
                    i = table.Length - 1;

                return table[i];
            }
        }

        //статичные значения

        public static int getMaxExp
        {
            // Sums indices 0 to 97, which is 98 entries, with indices from 69 on reusing the last
            // entry.
            get
            {
                int exp = 0;
                for (int i = 0, j = 99 - 1; i < j; i++)
                {
                    int k = i;
                    if (k >= table.Length)
                        k = table.Length - 1;

                    exp += table[k];
                }
                return exp;
            }
        }

        /// <summary>
        /// Entry i is the experience needed to go from level i + 1 to level i + 2.
        /// </summary>
        private static readonly int[] table = new int[]
        {
        100,     //1
        500,     //2
        1000,    //3
        2000,    //4
        4000,    //5
        7000,    //6
        9000,   //7
        11000,   //8
        12000,  //9
        13000,  //10
        14000,  //11
        15000,  //12
        16000,  //13
        18000,  //14
        20000,  //15
        22000,  //16
        24000,  //17
        26000,  //18
        28000,  //19
        30000,  //20
        32000,  //21
        34000,  //22
        37000,  //23
        40000,  //24
        43000,  //25
        46000,  //26
        49000,  //27
        52000,  //28
        55000,  //29
        60000,  //30
        80000,  //31
        100000, //32
        120000, //33
        150000, //34
        200000, //35
        250000, //36
        300000, //37
        350000, //38
        400000, //39
        450000, //40
        500000, //41
        600000, //42
        700000, //43
        800000, //44
        900000, //45
        1000000,//46
        1100000,//47
        1200000,//48
        1300000,//49
        1400000,//50
        1500000,//51
        1700000,//52
        1900000,//53
        2000000,//54
        2200000,//55
        2400000,//56
        2500000,//57
        2700000,//58
        3000000,//59
        3300000,//60
        3600000,//61
        4000000,//62
        4400000,//63
        4400000,//64
        4800000,//65
        5300000,//66
        5800000,//67
        6000000,//68
        6100000 //69
        };

        /// <summary>
        /// Cap applied by the Static.exp setter.
        /// </summary>
        public const int MAX_EXP = 257120600;
    }

    /// <summary>
    /// Shop constants, an in-memory coins count, and an hourly timer over a saved UTC timestamp.
    /// </summary>
    public static class Shop
    {
        public const int COST_BACK = 10;
        public const int COST_SHUFFLE = 30;
        public const int COST_AVALIBLE = 20;
        public const int FREE_HOUR = 20;
        public const int FREE_VIDEO = 30;
        public const int FIRST_MONEY = 200;

        public static int coins;

        /// <summary>
        /// Returns true when an hour has passed since lastDateTime, judged field by field. Any
        /// later year, month or day counts, as does an hour field more than one ahead; otherwise
        /// lastSecond gets the seconds left.
        /// </summary>
        public static bool GetTimeIfLess(out int lastSecond)
        {
            lastSecond = 0;
            var a = lastDateTime;
            var b = System.DateTime.Now.ToUniversalTime();

            if (a.Year < b.Year)
            {
                return true;
            }
            if (a.Month < b.Month)
            {
                return true;
            }
            if (a.Day < b.Day)
            {
                return true;
            }
            if (a.Hour + 1 < b.Hour)
            {
                return true;
            }

            int aT = a.Hour * 3600 + a.Minute * 60 + a.Second;
            int bT = b.Hour * 3600 + b.Minute * 60 + b.Second;
            // With a saved time of 10:00:00 and a current time of 10:30:00, this gives 36000 +
            // 3600 - 37800 = 1800, so it returns false with 1800; at 11:00:00 t is 0 and it
            // returns true.
            int t = aT + 3600 - bT;
            if (t < 1)
            {
                return true;
            }
            //лишь бы сравнивать с небольшим числом
            lastSecond = t;
            return false;
        }

        /// <summary>
        /// Each UTC field is saved with its DeltaTime offset added. Fields may be out of range,
        /// since lastDateTime subtracts the offsets and normalises.
        /// </summary>
        public static void SaveLastTime()
        {
            var lastDate = System.DateTime.Now.ToUniversalTime();
            int y = lastDate.Year + DeltaTime.year;
            PlayerPrefs.SetInt("lastYear", y);
            int m = lastDate.Month + DeltaTime.month;
            PlayerPrefs.SetInt("lastMonth", m);
            int d = lastDate.Day + DeltaTime.day;
            PlayerPrefs.SetInt("lastDay", d);
            int h = lastDate.Hour + DeltaTime.hour;
            PlayerPrefs.SetInt("lastHour", h);
            int mi = lastDate.Minute + DeltaTime.minute;
            PlayerPrefs.SetInt("lastMinute", mi);
            int s = lastDate.Second + DeltaTime.second;
            PlayerPrefs.SetInt("lastSecond", s);
        }

        /// <summary>
        /// Missing keys fall back to fixed defaults. After the offsets held now are subtracted,
        /// borrowing and then carrying bring each field into range for the DateTime constructor.
        /// </summary>
        public static System.DateTime lastDateTime
        {
            get
            {
                int y = PlayerPrefs.GetInt("lastYear", 1999) - DeltaTime.year;
                int m = PlayerPrefs.GetInt("lastMonth", 1) - DeltaTime.month;
                int d = PlayerPrefs.GetInt("lastDay", 1) - DeltaTime.day;
                int h = PlayerPrefs.GetInt("lastHour", 12) - DeltaTime.hour;
                int mi = PlayerPrefs.GetInt("lastMinute", 1) - DeltaTime.minute;
                int s = PlayerPrefs.GetInt("lastSecond", 1) - DeltaTime.second;

                while (s < 0)
                {
                    s += 60;
                    mi--;
                }
                while (mi < 0)
                {
                    mi += 60;
                    h--;
                }
                while (h < 0)
                {
                    h += 24;
                    d--;
                }
                // Day 0 of month 3 becomes the last day of month 2; the month wraps first so
                // DaysInMonth gets a value from 1 to 12.
                while (d < 1)
                {
                    m--;
                    while (m < 1)
                    {
                        m += 12;
                        y--;
                    }

                    d += System.DateTime.DaysInMonth(y, m);
                }
                while (m < 1)
                {
                    m += 12;
                    y--;
                }
                // Carrying runs upward from seconds, and an overflowing day rolls into the next
                // month and year.
                while (s > 59)
                {
                    s -= 60;
                    mi++;
                }
                while (mi > 59)
                {
                    mi -= 60;
                    h++;
                }
                while (h > 23)
                {
                    h -= 24;
                    d++;
                }
                while (d > System.DateTime.DaysInMonth(y, m))
                {
                    d -= System.DateTime.DaysInMonth(y, m);
                    m++;
                    while (m > 12)
                    {
                        m -= 12;
                        y++;
                    }
                }
                while (m > 12)
                {
                    m -= 12;
                    y++;
                }
                return new System.DateTime(y, m, d, h, mi, s);
            }
        }

        /// <summary>
        /// Index i names month i + 1.
        /// </summary>
        private static string[] months = new string[]
        {
        "January",
        "February", "March", "April", "May", "June", "July", "August",
        "September", "October", "November", "December"
        };

        /// <summary>
        /// Stores per-field offsets between a parsed time and the current UTC time, for use by
        /// SaveLastTime and lastDateTime.
        /// </summary>
        public static void UpdateDeltaTime(string time)
        {
            // The time text is the fourth piece between double quotes, so at least three quotes
            // must come before it.
            string[] split = time.Split('"');
            // Read as month name, day, comma, year, hour:minute:second. The comma and space leave
            // an empty piece at index 2, so the year is at index 3.
            split = split[3].Split(' ', ',', ':');
            int month = 1;
            // Starting at 1 skips January, which still ends with the default month 1.
            for (int i = 1; i < 12; i++)
            {
                if (split[0] == months[i])
                {
                    month = i + 1;
                    break;
                }
            }
            // int.Parse throws if any piece is not a number.
            int day = int.Parse(split[1]);
            int year = int.Parse(split[3]);
            int hour = int.Parse(split[4]);
            int minute = int.Parse(split[5]);
            int second = int.Parse(split[6]);


            var now = System.DateTime.Now.ToUniversalTime();

            DeltaTime.year = year - now.Year;
            DeltaTime.month = month - now.Month;
            DeltaTime.day = day - now.Day;
            DeltaTime.hour = hour - now.Hour;
            DeltaTime.minute = minute - now.Minute;
            DeltaTime.second = second - now.Second;
        }

        /// <summary>
        /// Held only in memory; all are 0 until UpdateDeltaTime runs.
        /// </summary>
        private static class DeltaTime
        {
            public static int year;
            public static int month;
            public static int day;
            public static int hour;
            public static int minute;
            public static int second;

            public static string toString
            {
                get
                {
                    return "" + year + "-" + month + "-" + day + " " + hour + ":" + minute + ":" + second;
                }
            }
        }
    }

    public static class Static
    {
        public static int numDibs
        {
            get { return GetInt("numDibs"); }
            set { SetInt("numDibs", value); }
        }
        public static bool randomDibs
        {
            get { return GetBool("RandomDibs"); }
            set { SetBool("RandomDibs", value); }
        }
        public static int exp
        {
            get { return GetInt("experience"); }
            set
            {
                // Clamped only from above; a missing key reads as 0, which getLevel turns into
                // level 1.
                if (value > LevelSystem.MAX_EXP)
                    SetInt("experience", LevelSystem.MAX_EXP);
                else
                    SetInt("experience", value);
            }
        }

        public static int numBackground
        {
            get { return GetInt("numBackground"); }
            set { SetInt("numBackground", value); }
        }
        public static bool randomBackground
        {
            get { return GetBool("RandomBackground"); }
            set { SetBool("RandomBackground", value); }
        }

        public static float musicVolume
        {
            get { return GetFloat("musicVolume", 1); }
            set { SetFloat("musicVolume", value); }
        }

        public static float soundVolume
        {
            get { return GetFloat("soundVolume", 1); }
            set { SetFloat("soundVolume", value); }
        }
        /// <summary>
        /// A missing key gives 0, which is cast to Language.
        /// </summary>
        public static Language language
        {
            get { return (Language)GetInt("language"); }
            set { SetInt("language", (int)value); }
        }
        public static bool showFreeDibs
        {
            get { return GetBool("showFreeDibs", true); }
            set { SetBool("showFreeDibs", value); }
        }
        public static bool showTime
        {
            get { return GetBool("showTime", true); }
            set { SetBool("showTime", value); }
        }
        /// <summary>
        /// Stored under the key showScoreDibs, which differs from the property name.
        /// </summary>
        public static bool showScore
        {
            get { return GetBool("showScoreDibs", true); }
            set { SetBool("showScoreDibs", value); }
        }

        public static int collectedLevels
        {
            get { return GetInt("collectedLevels"); }
            set { SetInt("collectedLevels", value); }
        }

        public static float timeInGame
        {
            get { return GetFloat("timeInGame"); }
            set { SetFloat("timeInGame", value); }
        }

        /// <summary>
        /// Stored as 1 for true, unlike the GetBool settings, and the setter also applies the mute
        /// through Sounds.SetMute.
        /// </summary>
        public static bool mutedSound
        {
            get { return PlayerPrefs.GetInt("MutedMusic") == 1; }
            set
            {
                PlayerPrefs.SetInt("MutedMusic", value ? 1 : 0);
                Sounds.SetMute(value);
            }
        }
    }
}
