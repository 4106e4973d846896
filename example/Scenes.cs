/*
 * Builds every scene in code and registers each builder with SceneManager under its name and build
 * index, so loading a scene runs its builder. Small helpers create objects with their components,
 * size UI rects and make buttons and fading windows. The builders then fill the fields that link
 * components, such as a window's shadow, a regulator's manager or a loader's prefab. Register must
 * run first, because it stores the time server's address that BuildMenu hands to the TimeUpdater.
 * Each builder ends by adding a Loading object whose overlay shows only in Levels.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects the way the scene would hold them, with the fields a scene sets.
/// Build indices: 0 Start, 1 SplashScene, 2 Menu, 3 Game, 4 Levels.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The time server's address, the setting that TimeUpdater's url gets in the Menu.
    /// </summary>
    public static string timeUrl;

    /// <summary>
    /// Must be called before any scene is loaded by name, since loading looks up the builders
    /// registered here.
    /// </summary>
    public static void Register(string url)
    {
        timeUrl = url;
        SceneManager.RegisterScene("Start", 0, BuildStart);
        // SplashScene holds nothing but a Loading object with its overlay hidden.
        SceneManager.RegisterScene("SplashScene", 1, () => Loading(false));
        SceneManager.RegisterScene("Menu", 2, BuildMenu);
        SceneManager.RegisterScene("Game", 3, BuildGame);
        SceneManager.RegisterScene("Levels", 4, BuildLevels);
    }

    /// <summary>
    /// Creates the object with all listed components at once; a null parent leaves it at the scene
    /// root.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Makes an object holding a single component and returns that component rather than the
    /// object.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent, typeof(T)).GetComponent<T>();
    }

    static RectTransform Sized(GameObject go, float width, float height)
    {
        // The cast expects a RectTransform; an object with a plain Transform throws here.
        RectTransform rect = (RectTransform)go.transform;
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    static LangItem Lang(string name, Transform parent, WhatText what)
    {
        // LangItem shows its text on the Text beside it, so Text is listed before it in the
        // components.
        LangItem item = Obj(name, parent, typeof(Text), typeof(LangItem)).GetComponent<LangItem>();
        item.whatIsThis = what;
        return item;
    }

    static Button Btn(string name, Transform parent, UnityEngine.Events.UnityAction click)
    {
        Button button = Obj(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        // The button's own Image becomes its target graphic. A null click adds no listener, which
        // lets callers attach a method of a component added afterwards.
        button.targetGraphic = button.GetComponent<Image>();
        if (click != null)
            button.onClick.AddListener(click);
        return button;
    }

    // A setting's two arrows, named after it so that each scene finds the one meant.
    static void Arrows(string name, Transform parent, UnityEngine.Events.UnityAction previous, UnityEngine.Events.UnityAction next)
    {
        // Names such as "Score Previous" and "Score Next" keep one setting's arrows apart from
        // another's under the same parent.
        Btn(name + " Previous", parent, previous);
        Btn(name + " Next", parent, next);
    }

    static RectTransform Fill(Transform slider)
    {
        return Sized(Obj("Fill", slider, typeof(Image)), 220, 20);
    }

    // A window that fades, closed at the start, with its own input block.
    static AlphaCloser Window(string name, Transform windows, Transform blocks)
    {
        // The input block is a separate object under the blocks container, not a child of the
        // window. Both the block and the window start inactive.
        AlphaCloser window = Obj(name, windows, typeof(Image), typeof(AlphaCloser)).GetComponent<AlphaCloser>();
        window.block = Obj(name + " Block", blocks);
        window.block.SetActive(false);
        window.gameObject.SetActive(false);
        return window;
    }

    static void Open(AlphaCloser window, AlphaCloser shadow)
    {
        // The window and the shadow open together over the same 0.2 seconds.
        window.Open(0.2f);
        shadow.Open(0.2f);
    }

    static void Loading(bool shown)
    {
        Loading loading = Add<Loading>("Loading", null);
        // The overlay is a child of the Loading object. Only Levels passes true, which is why
        // Program waits for the Overlay to vanish there.
        loading.overlay = Obj("Overlay", loading.transform, typeof(Image));
        loading.overlay.SetActive(shown);
    }

    static AudioClip Clip(string name, float seconds)
    {
        // Samples are seconds times 44100 in one channel: 0.5 seconds gives 22050 samples, and 60
        // seconds gives 2646000.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static AnimationClip Anim(float seconds)
    {
        // Only the length is set, so the clip carries timing alone and no curves.
        return new AnimationClip { length = seconds };
    }

    static void BuildStart()
    {
        // The Sounds object's own AudioSource becomes the music source. Each named sound gets a
        // child source, 60 seconds long for "fon music" and 0.5 seconds for the rest.
        GameObject sounds = Obj("Sounds", null, typeof(AudioSource), typeof(Sounds), typeof(SoundManager));
        string[] names = { "fon music", "accept", "2 accept", "fail", "other", "close", "menu" };
        foreach (string name in names)
            Add<AudioSource>(name, sounds.transform).clip = Clip(name, name == "fon music" ? 60f : 0.5f);
        SoundManager manager = sounds.GetComponent<SoundManager>();
        manager.musicSource = sounds.GetComponent<AudioSource>();
        manager.playlist = new[] { Clip("track 1", 90f), Clip("track 2", 120f), Clip("track 3", 100f) };

        InfoTopManager info = Obj("InfoTop", null, typeof(Animation), typeof(InfoTopManager)).GetComponent<InfoTopManager>();
        info.message = Add<Text>("Message", info.transform);
        info.logo = Add<Image>("Logo", info.transform);
        // InfoTop plays 0.5-second Open and Close clips and keeps a message up for showTime, 2
        // seconds. Program reads its message text after the level.
        info.animate = info.GetComponent<Animation>();
        info.animate.AddClip(Anim(0.5f), "Open");
        info.animate.AddClip(Anim(0.5f), "Close");
        info.showTime = 2f;

        Obj("TimeInGame", null, typeof(TimeInGameCollecter));
        Obj("MyDebug", null, typeof(MyDebug));
        Obj("Splash", null, typeof(LoadingSplash));
        Loading(false);
    }

    static void BuildMenu()
    {
        Locations locations = Add<Locations>("Locations", null);
        // Three locations, each with a count, a prefix and two local names.
        locations.allLocations = new[]
        {
            new Location { countMax = 15, prefix = "garden", locals = new[] { "Garden", "Сад" } },
            new Location { countMax = 15, prefix = "mountains", locals = new[] { "Mountains", "Горы" } },
            new Location { countMax = 0, prefix = "sea", locals = new[] { "Sea", "Море" } },
        };

        Transform canvas = Sized(Obj("Canvas", null, typeof(SoundPlay), typeof(ShowBanners)), 1280, 720);
        canvas.GetComponent<ShowBanners>().show = true;
        Transform blocks = Obj("Blocks", canvas).transform;
        // The Coins text hangs on the SoomlaManager's test field, which Program prints as the coin
        // count.
        Obj("Soomla", canvas, typeof(InitSoomla), typeof(SoomlaManager)).GetComponent<SoomlaManager>().test = Add<Text>("Coins", canvas);
        Image background = Add<Image>("Background", canvas);

        // The main panel and the locations panel; Escape goes back from the second to the first.
        AlphaCloser main = Obj("Main", canvas, typeof(AlphaCloser)).GetComponent<AlphaCloser>();
        // Main is built directly rather than through Window, so it stays active at the start while
        // the locations panel starts closed.
        main.block = Obj("Main Block", blocks);
        main.block.SetActive(false);
        AlphaCloser panel = Window("Locations Panel", canvas, blocks);
        // LoadLastLevel is added after the button exists, so its Load listener is attached
        // separately.
        LoadLastLevel last = Btn("Continue", main.transform, null).gameObject.AddComponent<LoadLastLevel>();
        last.GetComponent<Button>().onClick.AddListener(last.Load);
        Lang("Text", last.transform, WhatText.Continue);
        // Play swaps panels, closing main and opening the locations panel over 0.2 seconds each.
        Btn("Play", main.transform, () => { main.Close(0.2f); panel.Open(0.2f); });

        ScrollRect scroll = Obj("Scroll", panel.transform, typeof(ScrollRect)).GetComponent<ScrollRect>();
        Sized(scroll.gameObject, 1000, 400);
        GameObject content = Obj("Content", Obj("Viewport", scroll.transform).transform, typeof(LocationLoader));
        // The content is 1500 wide inside a 1000-wide scroll, leaving room to scroll sideways.
        scroll.content = Sized(content, 1500, 400);
        Add<BackGroundScrolling>("Scrolling Background", canvas).scroll = scroll;

        // The location window is built at the root, then passed to Host.Prefab and stored as the
        // LocationLoader's prefab. Program later reads each location window's title, stars and
        // logo button.
        LocationWindow window = Obj("Location", null, typeof(LocationWindow)).GetComponent<LocationWindow>();
        window.title = Add<Text>("Title", window.transform);
        window.logo = Btn("Logo", window.transform, window.Choose).image;
        window.stars = Add<Text>("Stars", window.transform);
        window.popap = Add<Image>("Popup", window.transform);
        window.block = Obj("Block", window.transform);
        // The star image, the stars text and the logo are listed in hideColorObjects.
        window.hideColorObjects = new Graphic[] { Add<Image>("Star", window.transform), window.stars, window.logo };
        content.GetComponent<LocationLoader>().prefabLocation = Host.Prefab(window.gameObject);

        Transform windows = Obj("Windows", canvas).transform;
        AlphaCloser shadow = Window("Shadow", windows, blocks);
        // EscapeShadow gets the windows container and no blockers.
        EscapeShadow escape = shadow.gameObject.AddComponent<EscapeShadow>();
        escape.windows = windows;
        escape.blockers = new GameObject[0];
        content.GetComponent<LocationLoader>().shadow = shadow;
        // EscapeLevels closes the panel and reopens main, with the shadow listed as its blocker.
        EscapeLevels back = Add<EscapeLevels>("Escape", canvas);
        back.blockers = new[] { shadow.gameObject };
        back.close = panel;
        back.open = main;

        AlphaCloser settings = Window("Settings", windows, blocks);
        settings.gameObject.AddComponent<SetVisibleObjectSDK>();
        Btn("Settings Button", main.transform, () => Open(settings, shadow));
        GameObject fullVersion = Obj("Full Version", windows, typeof(Image));
        fullVersion.SetActive(false);
        // One item button, turned into a prefab, is shared by the dibs list and the backgrounds
        // list.
        ItemContent item = Btn("Item", null, null).gameObject.AddComponent<ItemContent>();
        item.image = item.GetComponent<Image>();
        item.GetComponent<Button>().onClick.AddListener(item.ChooseThis);
        GameObject itemPrefab = Host.Prefab(item.gameObject);
        LogoContent logo = List("Dibs", settings.transform, fullVersion, typeof(LogoContent)).GetComponent<LogoContent>();
        logo.prefabItem = itemPrefab;
        logo.toggleGroup = logo.GetComponent<MyToggleGroup>();
        // The content sits under Viewport under the scroll, so parent.parent is the scroll object,
        // which holds NormalizePositionSettings.
        logo.np = logo.transform.parent.parent.GetComponent<NormalizePositionSettings>();
        BackgroundContent backgrounds = List("Backgrounds", settings.transform, fullVersion, typeof(BackgroundContent)).GetComponent<BackgroundContent>();
        backgrounds.prefabItem = itemPrefab;
        backgrounds.toggleGroup = backgrounds.GetComponent<MyToggleGroup>();
        backgrounds.np = backgrounds.transform.parent.parent.GetComponent<NormalizePositionSettings>();
        // The backgrounds list gets the menu's Background image as bgUI.
        backgrounds.bgUI = background;
        ShowFreeDibsRegulator freeDibs = Add<ShowFreeDibsRegulator>("Free Dibs", settings.transform);
        freeDibs.text = Lang("Value", settings.transform, WhatText.TurnedOn);
        // Each regulator gets a Value text set to TurnedOn, and its arrows call Previous and Next.
        Arrows("Free Dibs", settings.transform, freeDibs.Previous, freeDibs.Next);
        ShowScoreRegulator score = Add<ShowScoreRegulator>("Score", settings.transform);
        score.text = Lang("Value", settings.transform, WhatText.TurnedOn);
        Arrows("Score", settings.transform, score.Previous, score.Next);
        ShowTimeRegulator time = Add<ShowTimeRegulator>("Time", settings.transform);
        time.text = Lang("Value", settings.transform, WhatText.TurnedOn);
        Arrows("Time", settings.transform, time.Previous, time.Next);
        LanguageRegulator language = Add<LanguageRegulator>("Language", settings.transform);
        Arrows("Language", settings.transform, language.PreviousLanguage, language.NextLanguage);
        Lang("Language Value", settings.transform, WhatText.LanguageValue);
        MusicRegulator music = Obj("Music", settings.transform, typeof(Slider), typeof(MusicRegulator)).GetComponent<MusicRegulator>();
        music.fill = Fill(music.transform);
        // Moving a slider calls its regulator's SetVolume with the new value.
        music.GetComponent<Slider>().onValueChanged.AddListener(music.SetVolume);
        SoundRegulator sound = Obj("Sound", settings.transform, typeof(Slider), typeof(SoundRegulator)).GetComponent<SoundRegulator>();
        sound.fill = Fill(sound.transform);
        sound.GetComponent<Slider>().onValueChanged.AddListener(sound.SetVolume);
        MutingMusic mute = Btn("Mute", settings.transform, null).gameObject.AddComponent<MutingMusic>();
        mute.GetComponent<Button>().onClick.AddListener(mute.Click);
        // The four mute sprites are bare named sprites, one for each on, off and pressed state.
        mute.on1 = new Sprite { name = "Sound On" };
        mute.on2 = new Sprite { name = "Sound On Pressed" };
        mute.off1 = new Sprite { name = "Sound Off" };
        mute.off2 = new Sprite { name = "Sound Off Pressed" };

        AlphaCloser statistics = Window("Statistics", windows, blocks);
        Add<StatisticsLoadInfo>("Info", statistics.transform).text = Add<Text>("Text", statistics.transform);
        Btn("Statistics Button", main.transform, () => Open(statistics, shadow));
        AlphaCloser help = Window("Help", windows, blocks);
        Obj("Text", help.transform, typeof(Text), typeof(HelpText));
        Btn("Help Button", main.transform, () => Open(help, shadow));

        // Free coins: the hourly window, or an error window when offline.
        AlphaCloser free = Window("Free Coins", windows, blocks);
        // The TimeUpdater gets the address stored by Register, the Free Coins window to show, and
        // the Hourly button, which calls TakeMoney.
        TimeUpdater updater = Add<TimeUpdater>("Time Updater", canvas);
        updater.url = timeUrl;
        updater.popap = free.gameObject;
        updater.hourlyMoney = Btn("Hourly", free.transform, updater.TakeMoney);
        AlphaCloser failed = Window("Error", windows, blocks);
        // The Free button calls FreePopap. LoadingTimeForMoney holds the updater and the Error
        // window, whose title and description are both set to Error.
        LoadingTimeForMoney money = Add<LoadingTimeForMoney>("Free Coins Button", canvas);
        money.timeUpdater = updater;
        money.failedObject = failed.gameObject;
        money.title = Lang("Title", failed.transform, WhatText.Error);
        money.descr = Lang("Description", failed.transform, WhatText.Error);
        Btn("Free", main.transform, money.FreePopap);

        CostsTexts costs = Add<CostsTexts>("Costs", canvas);
        costs.back = Add<Text>("Back", costs.transform);
        costs.shuffle = Add<Text>("Shuffle", costs.transform);
        costs.avalible = Add<Text>("Avalible", costs.transform);
        // The More Games button tracks the event name MORE_GAMES when clicked.
        GA_TrackButtonUI moreGames = Btn("More Games", canvas, null).gameObject.AddComponent<GA_TrackButtonUI>();
        moreGames.GetComponent<Button>().onClick.AddListener(() => moreGames.Track("MORE_GAMES"));
        Loading(false);
    }

    // A settings list: a scroll whose content holds the items and the toggle group.
    static GameObject List(string name, Transform parent, GameObject fullVersion, Type list)
    {
        // The scroll is 600 by 150 and its content 1050 by 150. The content holds both the toggle
        // group and the list component of the given type.
        GameObject scroll = Obj(name, parent, typeof(ScrollRect), typeof(NormalizePositionSettings));
        Sized(scroll, 600, 150);
        GameObject content = Obj("Content", Obj("Viewport", scroll.transform).transform, typeof(MyToggleGroup), list);
        scroll.GetComponent<ScrollRect>().content = Sized(content, 1050, 150);
        MyToggleGroup group = content.GetComponent<MyToggleGroup>();
        // The ToggleRect is placed under the given parent, not inside the scroll, so each List
        // call adds one more toggle beside it.
        group.tog = Add<ToggleRect>("Toggle", parent);
        group.getFullVersion = fullVersion;
        return content;
    }

    static void BuildLevels()
    {
        RectTransform canvas = Sized(Obj("Canvas", null), 1280, 720);
        LevelsLoader loader = Add<LevelsLoader>("Levels Loader", canvas);
        loader.canvas = canvas;
        loader.background = Add<Image>("Background", canvas);
        loader.backgroundSprite = Resources.Load<Sprite>("graphics/background_game");

        // The contents are 2560 wide, two pages of the 1280-wide scroll, and the snap component on
        // the scroll is handed to the loader.
        GameObject scroll = Obj("Scroll", canvas, typeof(ScrollRect), typeof(ScrollRectSnap));
        Sized(scroll, 1280, 720);
        loader.parentForContents = Sized(Obj("Contents", scroll.transform), 2560, 720);
        scroll.GetComponent<ScrollRect>().content = loader.parentForContents;
        loader.snapManager = scroll.GetComponent<ScrollRectSnap>();
        // Each page is a grid of 150 by 150 cells with a constraint count of 5.
        for (int page = 0; page < 2; page++)
        {
            LevelsContent levels = Obj("Content " + page, loader.parentForContents, typeof(GridLayoutGroup), typeof(LayoutElement), typeof(LevelsContent)).GetComponent<LevelsContent>();
            levels.grid = levels.GetComponent<GridLayoutGroup>();
            levels.grid.cellSize = new Vector2(150, 150);
            levels.grid.constraintCount = 5;
            levels.layout = levels.GetComponent<LayoutElement>();
        }
        // All 15 level slots go on the first page, three rows of five, while the second page is
        // left empty here. Program reads them from GetChild(0).
        for (int i = 0; i < 15; i++)
        {
            LevelBehaviour slot = Btn("Level " + (i + 1), loader.parentForContents.GetChild(0), null).gameObject.AddComponent<LevelBehaviour>();
            slot.GetComponent<Button>().onClick.AddListener(slot.LoadThisLevel);
            slot.lockedObject = Obj("Locked", slot.transform, typeof(Image));
            slot.starContent = Obj("Stars", slot.transform);
            slot.noStar = Resources.Load<Sprite>("graphics/menu/levels/no_star");
            // Each slot has a Locked object, a stars container with three star images, and a
            // no_star sprite loaded from Resources.
            slot.stars = new[] { Add<Image>("Star 1", slot.starContent.transform), Add<Image>("Star 2", slot.starContent.transform), Add<Image>("Star 3", slot.starContent.transform) };
        }

        // The page text is what Program prints as the Levels page.
        PagesScrolling pages = Add<PagesScrolling>("Pages", canvas);
        pages.snapRect = loader.snapManager;
        pages.pages = Add<Text>("Page", canvas);
        loader.pageButtons = pages;
        Loading(true);
    }

    static void BuildGame()
    {
        Camera camera = Add<Camera>("Main Camera", null);
        // The camera sits at z -10, behind the board at z 0.
        camera.transform.position = new Vector3(0, 0, -10);
        Obj("Background", null, typeof(Image), typeof(BackgroundChangeOnLoad));

        MahjongManager manager = Add<MahjongManager>("Mahjong", null);
        // The manager and the map manager hold references to each other. The tile prefab comes
        // from Dib.
        DibMapManager mapManager = Add<DibMapManager>("DibMapManager", manager.transform);
        manager.mapManager = mapManager;
        mapManager.manager = manager;
        mapManager.prefabDib = Host.Prefab(Dib());
        // The edges mark x from -8 to 8 and y from -4.5 to 4, a 16 by 8.5 area.
        manager.leftEdge = Obj("Left Edge", null).transform;
        manager.leftEdge.position = new Vector3(-8, 0, 0);
        manager.rightEdge = Obj("Right Edge", null).transform;
        manager.rightEdge.position = new Vector3(8, 0, 0);
        manager.topEdge = Obj("Top Edge", null).transform;
        manager.topEdge.position = new Vector3(0, 4, 0);
        manager.botEdge = Obj("Bottom Edge", null).transform;
        manager.botEdge.position = new Vector3(0, -4.5f, 0);
        Add<Zoomer>("Zoomer", null).manager = manager;

        Transform canvas = Sized(Obj("Canvas", null, typeof(SoundPlay)), 1280, 720);
        Transform blocks = Obj("Blocks", canvas).transform;
        Obj("Soomla", canvas, typeof(SoomlaManager)).GetComponent<SoomlaManager>().test = Add<Text>("Coins", canvas);
        manager.expLine = Add<ExperienceLine>("Experience", canvas);
        manager.expLine.x = Add<Text>("X", manager.expLine.transform);
        manager.expLine.exp = Add<Text>("Exp", manager.expLine.transform);
        // The Exp and X texts are what Program prints after each move; the fill is 200 by 20.
        manager.expLine.fillObject = Sized(Obj("Fill", manager.expLine.transform, typeof(Image)), 200, 20);
        manager.timeText = Add<GameTime>("Time", canvas);
        manager.timeText.text = Add<Text>("Text", manager.timeText.transform);
        // razdelitel is set to ":" on the timer whose Text Program prints as the game time.
        manager.timeText.razdelitel = ":";

        // The bonus buttons sit on a panel whose animator the bonuses button flips.
        Animator bonuses = Add<Animator>("Bonuses", canvas);
        OpenBonuses openBonuses = Btn("Bonuses Button", canvas, null).gameObject.AddComponent<OpenBonuses>();
        openBonuses.animator = bonuses;
        openBonuses.GetComponent<Button>().onClick.AddListener(openBonuses.Click);
        CostsTexts costs = Add<CostsTexts>("Costs", canvas);
        // Each bonus button also gets a Text that CostsTexts fills. The buttons call BackStep,
        // ShowAvalible and ShuffleMoney on their panel, which the Bonuses Button's animator flips.
        costs.back = Btn("Back Step", bonuses.transform, mapManager.BackStep).gameObject.AddComponent<Text>();
        costs.avalible = Btn("Avalible", bonuses.transform, mapManager.ShowAvalible).gameObject.AddComponent<Text>();
        costs.shuffle = Btn("Shuffle", bonuses.transform, manager.ShuffleMoney).gameObject.AddComponent<Text>();

        Transform windows = Obj("Windows", canvas).transform;
        // One shadow is shared by the win window and the settings, and its EscapeShadow also knows
        // the manager.
        manager.shadow = Window("Shadow", windows, blocks);
        EscapeShadow escape = manager.shadow.gameObject.AddComponent<EscapeShadow>();
        escape.windows = windows;
        escape.blockers = new GameObject[0];
        escape.mahjongManager = manager;

        AlphaCloser win = Window("Win", windows, blocks);
        // WinPopap lives on the Win window and fades that window together with the shared shadow.
        manager.winPopap = win.gameObject.AddComponent<WinPopap>();
        WinPopap popap = manager.winPopap;
        popap.alphaWindow = win;
        popap.alphaShadow = manager.shadow;
        // Three star images; Program counts the level's stars from which of these are active.
        popap.stars = new[] { Add<Image>("Star 1", win.transform), Add<Image>("Star 2", win.transform), Add<Image>("Star 3", win.transform) };
        popap.timeChallenge = new[] { Add<Text>("Two Stars", win.transform), Add<Text>("Three Stars", win.transform) };
        popap.title = Lang("Title", win.transform, WhatText.Win);
        popap.plusMoney = Add<Text>("Money", win.transform);
        popap.gameTime = Add<Text>("Time", win.transform);
        popap.next = Btn("Next", win.transform, popap.ButtonNextLevel);
        Btn("Restart", win.transform, popap.ButtonResetLevel);
        Btn("Menu", win.transform, popap.ButtonBack);
        GameObject bot = Obj("Bottom", win.transform);
        popap.botDescription = Lang("Description", bot.transform, WhatText.WatchVideoForDoubleInfo);
        // The Multimoney button's label is a LangItem set to Watch, and it calls the manager's
        // Multimoney.
        popap.botButton = Lang("Text", Btn("Multimoney", bot.transform, manager.Multimoney).transform, WhatText.Watch);
        escape.winPopap = win.gameObject;

        // The No Moves window offers Shuffle Or Exit, through the manager, and Restart, through
        // the win popup's reset.
        manager.noMoves = Window("No Moves", windows, blocks);
        manager.noMovesDescr = Lang("Description", manager.noMoves.transform, WhatText.HasNoSteps);
        manager.btnShuffleOrExit = Lang("Text", Btn("Shuffle Or Exit", manager.noMoves.transform, manager.ShuffleOrExit).transform, WhatText.Shuffle);
        Btn("Restart", manager.noMoves.transform, popap.ButtonResetLevel);

        manager.rateUs = Window("Rate Us", windows, blocks);
        // RateUsManager gets both the Win window and its own Rate Us window, with To Rate and
        // Later buttons.
        RateUsManager rate = manager.rateUs.gameObject.AddComponent<RateUsManager>();
        rate.win = win.gameObject;
        rate.rateUs = manager.rateUs.gameObject;
        Btn("To Rate", manager.rateUs.transform, rate.ToRate);
        Btn("Later", manager.rateUs.transform, rate.Later);

        manager.newLvl = Window("New Level", windows, blocks);
        Add<Text>("Description", Obj("Content", manager.newLvl.transform).transform);
        // Ok closes the New Level window first, then calls WinOrRateUs.
        Btn("Ok", manager.newLvl.transform, () =>
        {
            manager.newLvl.Close(0.2f);
            manager.WinOrRateUs();
        });
        manager.shop = Window("Shop", windows, blocks);
        manager.fullVersionPopap = Obj("Full Version", windows, typeof(Image));
        manager.fullVersionPopap.SetActive(false);

        AlphaCloser settings = Window("Settings", windows, blocks);
        ShowFreeDibsRegulator free = Add<ShowFreeDibsRegulator>("Free Dibs", settings.transform);
        // In Game each regulator also gets the manager, and its Value text sits under the
        // regulator itself.
        free.manager = manager;
        free.text = Lang("Value", free.transform, WhatText.TurnedOn);
        Arrows("Free Dibs", settings.transform, free.Previous, free.Next);
        ShowScoreRegulator score = Add<ShowScoreRegulator>("Score", settings.transform);
        score.manager = manager;
        score.text = Lang("Value", score.transform, WhatText.TurnedOn);
        Arrows("Score", settings.transform, score.Previous, score.Next);
        ShowTimeRegulator time = Add<ShowTimeRegulator>("Time", settings.transform);
        time.manager = manager;
        time.text = Lang("Value", time.transform, WhatText.TurnedOn);
        Arrows("Time", settings.transform, time.Previous, time.Next);

        // A panel of buttons that the menu button opens; Escape closes it while its blocker shows.
        AnimationBTNS buttons = Obj("Buttons", canvas, typeof(Animation), typeof(AnimationBTNS)).GetComponent<AnimationBTNS>();
        // Both button-panel clips last 0.3 seconds. The Menu Button plays the open clip and shows
        // the blocker, which starts hidden.
        buttons.GetComponent<Animation>().AddClip(Anim(0.3f), "BTNS Open");
        buttons.GetComponent<Animation>().AddClip(Anim(0.3f), "BTNS Close");
        buttons.blocker = Obj("Buttons Blocker", canvas, typeof(Image));
        buttons.blocker.SetActive(false);
        Btn("Menu Button", canvas, () =>
        {
            buttons.Animate("BTNS Open");
            buttons.blocker.SetActive(true);
        });
        // The settings button lives inside the animated panel and opens settings with the game's
        // shared shadow.
        Btn("Settings Button", buttons.transform, () => Open(settings, manager.shadow));
        Loading(false);
    }

    // The tile: its face, its shadow, the particle burst and the body that takes taps.
    static GameObject Dib()
    {
        // The tile prefab is tagged "Dib". Its BoxCollider2D is stored as the body, which
        // Program.Tap casts back to find where to click.
        GameObject dib = new GameObject("Dib", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animation), typeof(DibBehaviour));
        dib.tag = "Dib";
        dib.GetComponent<Animation>().AddClip(Anim(0.3f), "Dib Destroying");
        DibBehaviour behaviour = dib.GetComponent<DibBehaviour>();
        behaviour.shadow = Add<SpriteRenderer>("shadow", dib.transform);
        behaviour.particle = Add<ParticleSystem>("particle", dib.transform);
        // The particle burst lasts 0.5 seconds and starts inactive, as does the 0.3-second Dib
        // Destroying clip until it is played.
        behaviour.particle.startLifetime = 0.5f;
        behaviour.particle.gameObject.SetActive(false);
        behaviour.body = dib.GetComponent<BoxCollider2D>();
        return dib;
    }
}
