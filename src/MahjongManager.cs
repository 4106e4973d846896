/*
 * Runs one level: Awake builds the tiles match table from AllFields.field and loads its sprites,
 * and Start loads the map, hands it to mapManager, fits the layout between the four edge markers
 * and sets the target time. Update advances the clock and drains the score bar through AddPoints,
 * which turns bar overflow into a score multiplier. Minus2 scores one point per call and then
 * either finishes the level, with stars, coins, events, a delayed dialog and CheckAchieves, or
 * opens the no-moves dialog whose shuffle result ShuffleOrExit later reads from shuffleBtn.
 */
using UnityEngine;
using System.Collections.Generic;

public class MahjongManager : MonoBehaviour
{
    public const float MAX_SCALE = 2.5f;

    /// <summary>
    /// Treated as 1-based: saved per-level results use levelChoosed - 1.
    /// </summary>
    public static int levelChoosed;
    public DibMap map;
    public DibMapManager mapManager;
    public Transform leftEdge;
    public Transform rightEdge;
    public Transform topEdge;
    public Transform botEdge;

    /// <summary>
    /// Written by UpdateMinScale: the largest scale at which the layout fits, at most MAX_SCALE.
    /// </summary>
    [HideInInspector]
    public float minScale; 

    public ExperienceLine expLine;
    public GameTime timeText;

    /// <summary>
    /// multi is the score multiplier, expa the running score and leftXray the bar fill whose
    /// overflow changes multi.
    /// </summary>
    [HideInInspector]
    public int multi;
    [HideInInspector]
    public int expa;
    [HideInInspector]
    public float leftXray;

    /// <summary>
    /// Bar drain per second in Update; at 0.01 a full bar empties in 100 seconds.
    /// </summary>
    [HideInInspector]
    public float speed = 0.01f;
    [HideInInspector]
    public float gameTime;
    /// <summary>
    /// Target in seconds from Start: finishing within it earns the second star, within two thirds
    /// of it the third.
    /// </summary>
    [HideInInspector]
    public float times;
    [HideInInspector]
    public bool pause;
    /// <summary>
    /// Set by a paid shuffle; either this or podskazival blocks the WithoutHelp achievement.
    /// </summary>
    [HideInInspector]
    public bool peremeshival;
    [HideInInspector]
    public bool podskazival;

    public WinPopap winPopap;
    public static WinPopap staticWinPopap;
    public AlphaCloser noMoves;
    public LangItem noMovesDescr;
    public LangItem btnShuffleOrExit;

    public AlphaCloser rateUs;
    public AlphaCloser newLvl;
    public AlphaCloser shadow;
    public AlphaCloser shop;
    public GameObject fullVersionPopap;
    /// <summary>
    /// Coins paid by the last win, set in Minus2.
    /// </summary>
    public static int moneyForLevel;

    /// <summary>
    /// Zero-pads the level to three digits for event names: 7 gives 007, 42 gives 042, 123 stays
    /// 123.
    /// </summary>
    public static string levelEvent
    {
        get
        {
            string cur = string.Empty;
            if (levelChoosed < 100) cur += "0";
            if (levelChoosed < 10) cur += "0";

            cur += levelChoosed.ToString();
            return cur;
        }
    }



	[HideInInspector]
	public Sprite[] tileSprites;

	/// <summary>
	/// With type true, count consecutive sprites starting at from share one id; with type false,
	/// the entry is the single sprite at from.
	/// </summary>
	public class EntryTile
	{
		public bool type;
		public int from;
		public int count;
	}

	/// <summary>
	/// Indexed by Dib.id; rebuilt in Awake and UpdateTileSprites.
	/// </summary>
	public EntryTile[] tiles;
	
    /// <summary>
    /// The values are stored either way; the bar is redrawn only when the score option is on.
    /// </summary>
    public void SetExp(int exp, int mul)
    {
        multi = mul;
        expa = exp;
        if (PlayerInfo.Static.showScore)
        {
            expLine.SetExp(expa, multi);
            expLine.SetPercents(leftXray);
        }
    }

    /// <summary>
    /// Fill above 1 raises multi one step per whole unit; fill below 0 lowers it down to 1 and then
    /// clamps at 0. The points use the new multi: with multi 2, fill 0.9 and AddPoints(1, 0.14),
    /// the fill reaches 1.04, multi becomes 3, the fill 0.04 and expa grows by 3.
    /// </summary>
    public void AddPoints(int points, float howMuch)
    {
        leftXray += howMuch;

        while (leftXray < 0)
        {
            if (multi > 1)
            {
                multi--;
                leftXray += 1;
            }
            else
                leftXray = 0;
        }

        while (leftXray > 1)
        {
            multi++;
            leftXray -= 1;
        }

        SetExp(expa + (points * multi), multi);
    }

    void OnDestroy()
    {
        // Clearing the static field stops it from pointing at this scene's popup once the object
        // is gone.
        staticWinPopap = null;

        map = null;
        mapManager = null;
        leftEdge = rightEdge = topEdge = botEdge = null;
        expLine = null;
        timeText = null;
        winPopap = null;
        noMoves = null;
        noMovesDescr = btnShuffleOrExit = null;

        rateUs = newLvl = shadow = shop = null;
        tileSprites = null;
        tiles = null;
        
    }

    public bool TheEnd { get { return map.getActiveCount == 0; } }

    /// <summary>
    /// False as soon as two different active free tiles share an id; true otherwise, including with
    /// fewer than two free tiles. Each free tile is compared with every other one, so the cost
    /// grows with the square of the tile count.
    /// </summary>
    public bool HasNoMoves
    {
        get
        {
            foreach (Dib d1 in map.dibs)
            {
                if (d1.active && d1.free)
                {
                    foreach (Dib d2 in map.dibs)
                    {
                        if (d1 != d2)
                        {
                            if (d2.active && d2.free)
                            {
                                if (d1.Raven(d2))
                                    return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
    }

    void Awake()
    {
        staticWinPopap = winPopap;

        // Random.Range with int bounds excludes the upper one, so numDibs falls in 0 .. size - 1.
        if (PlayerInfo.Static.randomDibs)
            PlayerInfo.Static.numDibs = Random.Range(0, AllFields.size);
        
        tileSprites = Resources.LoadAll<Sprite>("graphics/dibs/" + AllFields.name);

        // The first pass only counts, so the array has exactly the size the second pass fills: a
        // group entry 0..3 and a single entry 4..6 give 1 + 3 = 4 tiles, the group with from 0 and
        // count 4, then singles 4, 5 and 6.
        int count = 0;
        foreach (Entry ent in AllFields.field)
        {
            if (ent.type)
                count += 1;
            else
                count += ent.to - ent.from + 1;
        }
        
        tiles = new EntryTile[count];

        int cur = 0;
        foreach (Entry ent in AllFields.field)
        {
            if (ent.type) // -| Общая
            {
                tiles[cur] = new EntryTile();
                tiles[cur].type = ent.type;
                tiles[cur].from = ent.from;
                tiles[cur].count = ent.to - ent.from + 1;
                cur++;
            }
            else
            { // -| Отдельные
                for (int i = ent.from; i <= ent.to; i++)
                {
                    tiles[cur] = new EntryTile();
                    tiles[cur].type = ent.type;
                    tiles[cur].from = i;
                    tiles[cur].count = 1;
                    cur++;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the sprites and tiles the way Awake does, then releases assets nothing refers to
    /// any more, such as the previous sprite set.
    /// </summary>
    public void UpdateTileSprites()
    {
        tileSprites = Resources.LoadAll<Sprite>("graphics/dibs/" + AllFields.name);

        int count = 0;
        foreach (Entry ent in AllFields.field)
        {
            if (ent.type)
                count += 1;
            else
                count += ent.to - ent.from + 1;
        }

        tiles = new EntryTile[count];

        int cur = 0;
        foreach (Entry ent in AllFields.field)
        {
            if (ent.type) // -| Общая
            {
                tiles[cur] = new EntryTile();
                tiles[cur].type = ent.type;
                tiles[cur].from = ent.from;
                tiles[cur].count = ent.to - ent.from + 1;
                cur++;
            }
            else
            { // -| Отдельные
                for (int i = ent.from; i <= ent.to; i++)
                {
                    tiles[cur] = new EntryTile();
                    tiles[cur].type = ent.type;
                    tiles[cur].from = i;
                    tiles[cur].count = 1;
                    cur++;
                }
            }
        }

        Resources.UnloadUnusedAssets();
    }

    // Use this for initialization
	void Start ()
	{
        // Мультитач инициализация
        Input.multiTouchEnabled = true;

        // Загрузка уровня
        map = Levels.LoadLevel(levelChoosed);

        // Инициализация - прогрузка всех объектов, закрытие фишек
        if (map.InitMap(this))
        {
            // Tiles are set up, shown unpicked and fitted only when InitMap accepts the map;
            // otherwise a warning is logged and Start goes on with the same map.
            mapManager.InitMapDibs(map);
            mapManager.UnpickAllDibs(map, false);
            FullSizing();
        }
        else
            MyDebug.LogWarning("Плохая карта!");

        leftXray = 0;
        SetExp(0, 1);

        gameTime = 0;

		times = 0; //Сначала
        // Each block of 70 tiles costs one second more per tile than the one before, starting at
        // 2: 144 tiles give 70*2 + 70*3 + 4*4 = 366 seconds.
        int need = map.dibs.Count;
        int timesMul = 2;
        while (need > 0)
        {
            int cur = (need > 70 ? 70 : need);
            need -= cur;
            times += timesMul * cur;
            timesMul++;
        }

        timeText.timeStar = times;

        // Clock and score bar visibility follow the player's saved options.
        SetActiveTime(PlayerInfo.Static.showTime);
        SetActiveScore(PlayerInfo.Static.showScore);
        AdSDK.SendEvent("STARTED_LVL_" + Location.toAnalytics + "_" + levelEvent);
	}

    public void SetActiveTime(bool flag)
    {
        timeText.gameObject.SetActive(flag);
    }

    public void SetActiveScore(bool flag)
    {
        expLine.gameObject.SetActive(flag);
    }

    /// <summary>
    /// Bounds come from the colliders' local positions of the active tiles, so every tile needs a
    /// bound body. Each side is widened by half a tile face, and by the layer shift when its sign
    /// matches: left subtracts d_wz only when it is positive, right adds its magnitude only when it
    /// is negative; top and bot do the same with d_hz.
    /// </summary>
    public float left
    {
        get
        {
            float result = float.MaxValue;
            foreach (Dib dib in map.dibs)
            {
                if (dib.active)
                {
                    if (result > dib.body.transform.localPosition.x)
                    {
                        result = dib.body.transform.localPosition.x;
                    }
                }
            }

            result -= AllFields.d_w / 2f;
            if (AllFields.d_wz > 0)
                result -= AllFields.d_wz;

            return result;
        }
    }
    public float right
    {
        get
        {
            float result = float.MinValue;
            foreach (Dib dib in map.dibs)
            {
                if (dib.active)
                {
                    if (result < dib.body.transform.localPosition.x)
                    {
                        result = dib.body.transform.localPosition.x;
                    }
                }
            }

            result += AllFields.d_w / 2f;
            if (AllFields.d_wz < 0)
                result -= AllFields.d_wz;

            return result;
        }
    }
    public float top
    {
        get
        {
            float result = float.MinValue;
            foreach (Dib dib in map.dibs)
            {
                if (dib.active)
                {
                    if (result < dib.body.transform.localPosition.y)
                    {
                        result = dib.body.transform.localPosition.y;
                    }
                }
            }

            result += AllFields.d_h / 2f;
            if (AllFields.d_hz < 0)
                result -= AllFields.d_hz;

            return result;
        }
    }
    public float bot
    {
        get
        {
            float result = float.MaxValue;
            foreach (Dib dib in map.dibs)
            {
                if (dib.active)
                {
                    if (result > dib.body.transform.localPosition.y)
                    {
                        result = dib.body.transform.localPosition.y;
                    }
                }
            }

            result -= AllFields.d_h / 2f;
            if (AllFields.d_hz > 0)
                result -= AllFields.d_hz;

            return result;
        }
    }

    /// <summary>
    /// Picks the largest uniform scale at which the layout fits between the four edge markers,
    /// capped at MAX_SCALE.
    /// </summary>
    public void UpdateMinScale()
    {
        // Markers are read in world space and bounds in local space, so the ratio is the scale for
        // this transform: a 10 by 6 hall and a 5 by 4 layout give 2 and 1.5, and 1.5 is kept; a 2
        // by 2 layout gives 3, capped to 2.5.
        float hallHeight = topEdge.position.y - botEdge.position.y;
        float hallWidth = rightEdge.position.x - leftEdge.position.x;

        float dibsHeight = top - bot;
        float dibsWidth = right - left;

        float scaleX = hallWidth / dibsWidth;
        float scaleY = hallHeight / dibsHeight;

        if (scaleX > scaleY)
            scaleX = scaleY;
        else
            scaleY = scaleX;

        minScale = scaleX;

        if (minScale > MAX_SCALE)
            minScale = MAX_SCALE;
    }

    public void FullSizing()
    {
        // The scale must be known before centring, because Centrization multiplies the layout
        // centre by it.
        UpdateMinScale();
        transform.localScale = new Vector3(minScale, minScale, 1);
        Centrization(minScale);
    }

    public void Centrization(float scale)
    {
        float dibMapX = (left + right) / 2f;
        float dibMapY = (bot + top) / 2f;
        float neededX = (rightEdge.position.x + leftEdge.position.x) / 2f;
        float neededY = (topEdge.position.y + botEdge.position.y) / 2f;

        // Puts the scaled layout centre on the middle of the markers: markers centred at (0, 0),
        // layout centre (4, 3) and scale 1.5 move the object to (-6, -4.5).
        transform.position = new Vector3(neededX - dibMapX * scale, neededY - dibMapY * scale, 0);
    }

    void Update()
    {
        if (!pause)
        {
            // AddPoints with zero arguments only renormalises the bar, so a drained bar can drop
            // the multiplier by one.
            leftXray -= Time.deltaTime * speed;
            AddPoints(0, 0);
            gameTime += Time.deltaTime;
            if (PlayerInfo.Static.showTime)
                timeText.SetTime(gameTime);
        }
    }

    public void Pause(bool value)
    {
        pause = value;
    }

    void ShuffleAnimation()
    {
        foreach (Dib dib in map.dibs)
        {
            // SendMessage with default options expects a StartAnimationShuffle receiver on the
            // tile object.
            if (dib.active)
            dib.gameObject.SendMessage("StartAnimationShuffle", this);
        }
    }

    void TrackAnalyticsLevelEnd(int starCount)
    {
        // A saved best time of 0 marks a first completion. For the last level of a location,
        // Locations.list is walked to the current location, and the event names either the next
        // location or the end of all levels.
        if (PlayerInfo.GetBestTime(Location.choosed, levelChoosed - 1) == 0)
        {
            AdSDK.SendEvent("FINNISHED_FIRST_LVL_" + Location.toAnalytics + "_" + levelEvent);
            if (levelChoosed == Location.choosed.countMax)
            {
                for (int i = 0; ; i++)
                {
                    if (Locations.list[i] == Location.choosed)
                    {
                        if (i + 1 == Locations.list.Length)
                        {
                            AdSDK.SendEvent("FINNISHED_ALL_LVL");
                        }
                        else
                        {
                            AdSDK.SendEvent("OPENED_" + Locations.list[i + 1].toLocalAnalytics);
                        }
                        break;
                    }
                }

            }
        }
        else
        {
            AdSDK.SendEvent("FINNISHED_LVL_" + Location.toAnalytics + "_" + levelEvent);
        }
        AdSDK.SendEvent("STARS_LVL_" + Location.toAnalytics + "_" + levelEvent + "_GET_" + starCount);

        // Raises this level's completion counter; extra events fire at the 5th, 10th and 20th
        // completion.
        int cur = PlayerInfo.AddCountCollect(Location.choosed, levelChoosed, 1);
        if (cur == 5 || cur == 10 || cur == 20)
            AdSDK.SendEvent("FINNISHED_" + cur + "_TIMES_LVL_" + Location.toAnalytics + "_" + levelEvent);
    }

    void OpenRateUs()
    {
        rateUs.Open(0.2f);
        shadow.Open(0.2f);
    }

    void OpenNewLevel()
    {
        newLvl.Open(0.2f);
        shadow.Open(0.2f);
    }

    void OpenWinPopap()
    {
        winPopap.alphaWindow.Open(0.2f);
        winPopap.alphaShadow.Open(0.2f);
    }

    public void WinOrRateUs()
    {
        // Rate-us is offered on every fifth finished level, at most four times (a missing key
        // reads as 0), and only with network access.
        if (PlayerInfo.AllFinishedLevels() % 5 == 0 && PlayerPrefs.GetInt("rateUsCalled") < 4 && Application.internetReachability != NetworkReachability.NotReachable)
        {
            rateUs.gameObject.SetActive(true);
            PlayerPrefs.SetInt("rateUsCalled", PlayerPrefs.GetInt("rateUsCalled") + 1);
            AdSDK.SendEvent("RATEUS_DIALOG_" + PlayerPrefs.GetInt("rateUsCalled"));
        }
        else
            winPopap.gameObject.SetActive(true);
    }

    public void ShuffleMoney()
    {
        // Requests are ignored while a shuffle animation runs.
        if (mapManager.animTime > 0)
            return;

        if (SoomlaManager.balance >= PlayerInfo.Shop.COST_SHUFFLE)
        {
            // Coins are charged only when the shuffle succeeds. Undo history and the previous pick
            // are dropped, and animTime 2 blocks further shuffles while it stays above 0.
            if (map.Shuffle(tiles))
            {
                mapManager.history.Clear();//Undo
                ShuffleAnimation();
                mapManager.prev = null;
                mapManager.animTime = 2f;
                peremeshival = true;
                SoomlaManager.AddMoney(-PlayerInfo.Shop.COST_SHUFFLE);
                AdSDK.SendEvent("SHUFFLED_MONEY_LVL_" + Location.toAnalytics + "_" + levelEvent);
            }
        }
        else
        {
            shop.Open(0.2f);
            shadow.Open(0.2f);
        }
    }

    public void ShuffleOrExit()
    {
        // Cleared so ShuffleMoney's guard does not skip the request. When the shuffle tried in
        // Minus2 failed, shuffleBtn is false and the button loads the Menu scene instead.
        mapManager.animTime = 0;

        if (shuffleBtn)
        {
            ShuffleMoney();
            shadow.Close(0.3f);
            noMoves.Close(0.3f);
        } else
            Application.LoadLevel("Menu");
    }
		
    public void Multimoney()
    {
        // After the video, players with more than one collected level get the download button;
        // others see the bottom description hidden and the popup re-centred.
        if (winPopap.botButton.whatIsThis == WhatText.DownloadButton)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
            AdSDK.SendEvent("FULL_WIN");
        }
        else
        {
            AdSDK.forDouble = true;
            AdSDK.ShowVideo();

            if (PlayerInfo.Static.collectedLevels > 1)
            {
                winPopap.botButton.SetText(WhatText.DownloadButton);
                winPopap.botDescription.SetText(WhatText.DownloadNewVersionInfo);
            }
            else
            {
                RectTransform trans = winPopap.GetComponent<RectTransform>();
                trans.anchoredPosition = Vector2.zero;
                winPopap.botDescription.transform.parent.gameObject.SetActive(false);
            }
        }
    }

	public float Minus2()
	{
        // Each call fills 0.14 of the bar, so without drain eight calls raise the multiplier,
        // while seven reach only 0.98.
        AddPoints(1, 0.14f);
        if (TheEnd)
        {
            PlayerInfo.Static.collectedLevels++;
            // Each level gained between the two reads pays 10 to 50 coins, as Random.Range(1, 6)
            // yields 1 to 5.
            int startLevel = PlayerInfo.LevelSystem.getLevel;
            PlayerInfo.Static.exp += expa;
            int endLevel = PlayerInfo.LevelSystem.getLevel;
            bool b_level = false;

            while (startLevel < endLevel)
            {
                b_level = true;
                startLevel++;
                SoomlaManager.AddMoney(Random.Range(1, 6) * 10);
            }

            // Pausing stops the clock and the bar drain before the results are read; achievements
            // are checked a second later.
            pause = true;
            Invoke("CheckAchieves", 1f);

            winPopap.stars[0].gameObject.SetActive(true);
            winPopap.stars[1].gameObject.SetActive(gameTime <= times);
            winPopap.stars[2].gameObject.SetActive(gameTime <= times * 2 / 3);

            winPopap.timeChallenge[0].text = GameTime.FloatTimeToString(times, false);
            winPopap.timeChallenge[1].text = GameTime.FloatTimeToString(times * 2 / 3, false);
            int starCount = 1 + ((gameTime <= times * 2 / 3) ? 1 : 0) + ((gameTime <= times) ? 1 : 0);
            // Integer arithmetic: a score of 200 on 144 tiles with 3 stars gives (200 - 72) / 4 +
            // 15 = 47 coins.
            moneyForLevel = ((expa - (map.dibs.Count / 2)) / 4) + starCount * 5;
            SoomlaManager.AddMoney(moneyForLevel);

            // Sent before the best time is saved, as a best time of 0 marks a first completion.
            TrackAnalyticsLevelEnd(starCount);
            PlayerInfo.SetStarCountIfMore(Location.choosed, levelChoosed - 1, starCount);
            PlayerInfo.SetBestTimeIfFaster(Location.choosed, levelChoosed - 1, gameTime);

            winPopap.title.SetText(WhatText.Win);
            winPopap.gameTime.text = GameTime.FloatTimeToString(gameTime, false);
            winPopap.plusMoney.text = "+" + moneyForLevel;

            // Only one dialog follows, a second later through Invoke by method name: a level-up
            // notice first, else rate-us under the same rule as WinOrRateUs, else the win popup.
            if (b_level) //чекки
            {
                newLvl.transform.FindChild("Content").FindChild("Description").GetComponent<UnityEngine.UI.Text>().text 
                    = Texts.GetText(WhatText.YourLevelUp1) + endLevel + Texts.GetText(WhatText.YourLevelUp2);
                Invoke("OpenNewLevel", 1f);
            }
            else
                if (PlayerInfo.AllFinishedLevels() % 5 == 0 && PlayerPrefs.GetInt("rateUsCalled") < 4 && Application.internetReachability != NetworkReachability.NotReachable)
                {
                    Invoke("OpenRateUs", 1f);
                    PlayerPrefs.SetInt("rateUsCalled", PlayerPrefs.GetInt("rateUsCalled") + 1);
                    AdSDK.SendEvent("RATEUS_DIALOG_" + PlayerPrefs.GetInt("rateUsCalled"));
                }
                else
                    Invoke("OpenWinPopap", 1f);

            int collected = PlayerInfo.Static.collectedLevels;

            // Every second collected level shows a fullscreen ad and the full-version popup; every
            // tenth reports the balance without free coins.
            if (collected % 2 == 0)
            {
                AdSDK.ShowFullscreenIfReady();
            	fullVersionPopap.SetActive(true);
            }

            if (collected % 10 == 0)
            {
                int notFree = SoomlaManager.balanceWithoutFree;
                AdSDK.SendEvent("MONEY_NO_FREE_" + notFree + "_AFTER_" + collected);
            }

            // The bottom button offers a video when one is ready, otherwise the download button
            // from the second collected level on, otherwise it is hidden.
            if (AdSDK.stateVideo == AdSDK.State.Ready)
            {
                winPopap.botButton.SetText(WhatText.Watch);
                winPopap.botDescription.SetText(WhatText.WatchVideoForDoubleInfo);
            }
            else
            {
                if (collected >= 2)
                {
                    winPopap.botButton.SetText(WhatText.DownloadButton);
                    winPopap.botDescription.SetText(WhatText.DownloadNewVersionInfo);
                }
                else
                {
                    RectTransform trans = winPopap.GetComponent<RectTransform>();
                    trans.anchoredPosition = Vector2.zero;
                    winPopap.botDescription.transform.parent.gameObject.SetActive(false);
                }
            }
        }
        else
        {
    		// The shuffle is tried at once; its result decides the dialog text and, through
    		// shuffleBtn, what ShuffleOrExit does.
    		if (HasNoMoves)
            {
                AdSDK.SendEvent("NOMOVES_DIALOG");
                shuffleBtn = map.Shuffle(tiles); //Или кончились или нет

                if (shuffleBtn)
                {
                    mapManager.history.Clear();

                    noMovesDescr.SetText(WhatText.ShuffleOrRestart);
                    btnShuffleOrExit.SetText(WhatText.Shuffle);
                } else
                {
                    noMovesDescr.SetText(WhatText.ExitOrRestart);
                    btnShuffleOrExit.SetText(WhatText.Exit);
                }
                noMoves.Open(0.2f);
                shadow.Open(0.2f);
            }
            else
                UpdateMinScale();
        }
        return 0;
	}

    /// <summary>
    /// Written in Minus2's no-moves branch and read by ShuffleOrExit.
    /// </summary>
    private bool shuffleBtn;

    /// <summary>
    /// Runs a second after a win. Each achievement is earned once and kept under
    /// "achieves/&lt;Name&gt;".
    /// </summary>
    void CheckAchieves()
    {
        int levels = PlayerInfo.Static.collectedLevels;
        Achieve(WhatText.CollectPole, true);
        Achieve(WhatText.WithoutHelp, !podskazival && !peremeshival);
        Achieve(WhatText.Collect5Levels, levels >= 5);
        Achieve(WhatText.Collect10Levels, levels >= 10);
        Achieve(WhatText.Collect50Levels, levels >= 50);
        Achieve(WhatText.Collect100Levels, levels >= 100);
        // A 50-second win earns all three time achievements at once.
        Achieve(WhatText.CollectFor180Sec, gameTime <= 180);
        Achieve(WhatText.CollectFor120Sec, gameTime <= 120);
        Achieve(WhatText.CollectFor60Sec, gameTime <= 60);
        Achieve(WhatText.Strike5in7, Strike(5, 7));
        Achieve(WhatText.Strike10in14, Strike(10, 14));
        Achieve(WhatText.Strike15in21, Strike(15, 21));
        Achieve(WhatText.WithoutErrors, mapManager.withoutErrors);
        Achieve(WhatText.FirstSteps, PlayerInfo.LevelSystem.getLevel >= 2);
    }

    void Achieve(WhatText what, bool done)
    {
        string key = "achieves/" + what;
        // GetInt returns 0 for a missing key, so an achievement not yet stored counts as unearned;
        // once set to 1 it is not shown again.
        if (done && PlayerPrefs.GetInt(key) == 0)
        {
            PlayerPrefs.SetInt(key, 1);
            InfoTopManager.inst.ShowAchieve(what, what.ToString());
        }
    }

    /// <summary>
    /// True when some pairs matches in a row took at most seconds from the first to the last.
    /// </summary>
    bool Strike(int pairs, float seconds)
    {
        List<float> matches = mapManager.times;
        // Checks each window of pairs consecutive entries and returns false when there are fewer
        // entries. Times 10, 12, 13, 15, 16 with pairs 5 give 16 - 10 = 6, within 7 seconds.
        for (int i = pairs - 1; i < matches.Count; i++)
        {
            if (matches[i] - matches[i - pairs + 1] <= seconds)
                return true;
        }
        return false;
    }
}
