/*
 * Drives whole player journeys through the game by scene and input. Each test opens a level or the
 * menu, feeds taps, clicks, touches, key releases and simulated seconds through Host and Program,
 * and then checks the board, score, coins, saved progress, printed event names and which windows
 * are active. The tests expect a fresh start, such as a 200-coin balance and a 16-tile level 1.
 * Many steps depend on earlier ones in the same test, such as the selection left by a previous
 * tap. Finger builds scripted touches and LayOut fixes child positions for the zoom and settings
 * tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, each driven from its start as a player would.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void PlayLevel_TapsRemoveFreeMatchingPairsOnly()
    {
        MahjongManager m = Game(1);
        Assert.Equal(16, m.map.getActiveCount);
        float scale = m.transform.localScale.x;
        Assert.Equal(m.minScale, scale);
        // m.left and m.right are local extents. Scaling them and adding the board position gives
        // world x, which must sit between the edge markers, with 0.01 slack on the side the fit
        // touches.
        Assert.InRange(m.transform.position.x + m.left * scale, m.leftEdge.position.x - 0.01f, m.rightEdge.position.x);
        Assert.InRange(m.transform.position.x + m.right * scale, m.leftEdge.position.x, m.rightEdge.position.x + 0.01f);

        Host.RunSeconds(1);
        Assert.True(m.gameTime > 1);
        // The timer shows the elapsed time against the level's target, which is 00:32 for level 1.
        Assert.Equal(GameTime.FloatTimeToString(m.gameTime) + " / 00:32", m.timeText.text.text);

        // The dealt board must already hold a removable pair before any ids are rewritten.
        Assert.NotNull(Program.SafePair(m.map));

        // Mirror tiles are made one kind, so the rest of the play is known.
        int kind = 0;
        // Grouping by absolute x puts each tile with its mirror across x = 0, and tiles on the
        // axis get a group of their own. Each group gets a fresh id, so every mirror pair is one
        // kind and later taps have a known outcome.
        foreach (IGrouping<Vector3, Dib> mirror in m.map.dibs.GroupBy(d => new Vector3(Mathf.Abs(d.pos.x), d.pos.y, d.pos.z)))
        {
            foreach (Dib d in mirror)
                d.id = kind;
            kind++;
        }
        // The two z = 1 tiles are mirrors, so tapping both removes them: the count goes from 16 to
        // 14 and the score to 1.
        Program.Tap(At(m, -0.5f, 0.5f, 1));
        Program.Tap(At(m, 0.5f, 0.5f, 1));
        Assert.Equal(14, m.map.getActiveCount);
        Assert.Equal("Score: 1", m.expLine.exp.text);

        // This bottom-layer tile isn't free yet, so tapping it selects nothing and prev stays
        // null.
        Dib blocked = At(m, -0.5f, 1, 0);
        Program.Tap(blocked);
        Assert.Null(m.mapManager.prev);
        // Removing the x = ±1.5 mirror pair takes the count to 12 and frees the tile that was
        // blocked. The next tap selects it, and tapping it again deselects it.
        Program.Tap(At(m, -1.5f, 1, 0));
        Program.Tap(At(m, 1.5f, 1, 0));
        Program.Tap(blocked);
        Assert.Same(blocked, m.mapManager.prev);
        Program.Tap(blocked);
        Assert.Null(m.mapManager.prev);

        // leftXray is read here so that the next tap's effect on it can be measured.
        float combo = m.leftXray;
        Program.Tap(blocked);
        // This tile is from another mirror group, so the pair doesn't match. The count stays at
        // 12, and the combo fill drops by between 0.045 and 0.06.
        Program.Tap(At(m, -1.5f, 0, 0));
        Assert.Equal(12, m.map.getActiveCount);
        Assert.InRange(m.leftXray, combo - 0.06f, combo - 0.045f);
    }

    /// <summary>
    /// Clearing the board and waiting over a second shows the win window with its third star. It
    /// also saves three stars, the best time and the experience, adds the level's coins to the
    /// starting 200, and prints the finish and star events.
    /// </summary>
    [Fact]
    public void WinLevel_SavesResultAndOffersNextRestartAndMenu()
    {
        MahjongManager m = Game(1);
        // The text printed while the block runs is collected, so event names can be checked.
        string printed = Printed(() =>
        {
            while (m.map.getActiveCount > 0)
                RemovePair(m);
            Host.RunSeconds(1.1f);
        });

        Assert.True(m.winPopap.gameObject.activeSelf);
        Assert.True(m.winPopap.stars[2].gameObject.activeSelf);
        Assert.Equal(3, PlayerInfo.StarCount(Locations.list[0], 0));
        Assert.Equal(m.gameTime, PlayerInfo.GetBestTime(Locations.list[0], 0));
        Assert.Equal(m.expa, PlayerInfo.Static.exp);
        Assert.Equal(200 + MahjongManager.moneyForLevel, SoomlaManager.balance);
        Assert.Equal("+" + MahjongManager.moneyForLevel, m.winPopap.plusMoney.text);
        Assert.Contains("FINNISHED_FIRST_LVL_00GARDEN_001", printed);
        Assert.Contains("STARS_LVL_00GARDEN_001_GET_3", printed);

        // Next loads level 2, which has 24 tiles. Its restart button prints a restart event for
        // 002 and keeps levelChoosed at 2, and Back returns to the Menu scene.
        Host.Click(m.winPopap.next);
        Host.RunFrame();
        Assert.Equal(24, Find<MahjongManager>().map.getActiveCount);
        Assert.Contains("RESTARTED_POPUP_LVL_00GARDEN_002", Printed(() => Find<MahjongManager>().winPopap.ButtonResetLevel()));
        Assert.Equal(2, MahjongManager.levelChoosed);
        Find<MahjongManager>().winPopap.ButtonBack();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NoMoves_OffersAPaidReshuffle()
    {
        MahjongManager m = Game(1);
        // Two stacks and an outer pair are kept. Each top tile shares a kind with the tile under
        // the other stack, so once the outer pair is gone no two free tiles match.
        Dib t1 = At(m, -0.5f, 0.5f, 1), b1 = At(m, -0.5f, 1, 0), t2 = At(m, 0.5f, -0.5f, 1), b2 = At(m, 0.5f, -1, 0);
        Dib p1 = At(m, -1.5f, -1, 0), p2 = At(m, 1.5f, 1, 0);
        Dib[] kept = { t1, b1, t2, b2, p1, p2 };
        foreach (Dib d in m.map.dibs.Except(kept))
            d.Kill(m);
        t1.id = b2.id = 0;
        t2.id = b1.id = 1;
        p1.id = p2.id = 2;

        Program.Tap(p1);
        Program.Tap(p2);
        Assert.True(m.noMoves.gameObject.activeSelf);
        Assert.Equal(Texts.GetText(WhatText.Shuffle), TextOf(m.btnShuffleOrExit));

        Host.RunSeconds(0.5f);
        // The label sits on a child of the button, so the click goes to the parent's Button. The
        // shuffle costs 30 coins (200 to 170) and leaves an available pair, and the window closes
        // half a second later.
        Host.Click(m.btnShuffleOrExit.transform.parent.GetComponent<Button>());
        Assert.Equal(170, SoomlaManager.balance);
        Assert.NotNull(m.map.FindAvaliblePara());
        Host.RunSeconds(0.5f);
        Assert.False(m.noMoves.gameObject.activeSelf);
    }

    [Fact]
    public void Bonuses_CostCoinsOrOpenTheShop()
    {
        // The undo (Back Step), hint (Avalible) and shuffle prices are 10, 20 and 30, so the
        // balance runs 200, 190, 170, 140.
        MahjongManager m = Game(1);
        RemovePair(m);
        Host.RunSeconds(1);
        // One tile of a known pair is selected first, so the undo also has to clear a live
        // selection.
        Dib picked = Program.SafePair(m.map).one;
        Program.Tap(picked);
        // The undo puts the removed pair back, so the count returns to 16 and the balance drops by
        // 10.
        Host.Click(Button("Back Step"));
        Assert.Equal(16, m.map.getActiveCount);
        Assert.Equal(190, SoomlaManager.balance);
        // The undo drops the selection, so the next two taps take a pair.
        RemovePair(m);
        Assert.Equal(14, m.map.getActiveCount);
        Assert.True(picked.gameObject.activeSelf);

        Host.RunSeconds(1);
        Host.Click(Button("Avalible"));
        Assert.Equal(170, SoomlaManager.balance);
        // The hint fills showPara with two tiles that satisfy Raven with each other, and it sets
        // podskazival.
        Assert.True(m.mapManager.showPara.one.Raven(m.mapManager.showPara.two));
        Assert.True(m.podskazival);

        Host.RunSeconds(1);
        Host.Click(Button("Shuffle"));
        Assert.Equal(140, SoomlaManager.balance);
        Assert.True(m.peremeshival);
        // The coin counter text follows the new balance.
        Assert.Equal("140", Find<SoomlaManager>().test.text);

        Host.RunSeconds(3);
        // At 5 coins, below the undo price of 10, the undo opens the shop and charges nothing.
        SoomlaManager.AddMoney(-135);
        Host.Click(Button("Back Step"));
        Assert.True(m.shop.gameObject.activeSelf);
        Assert.Equal(5, SoomlaManager.balance);

        // Each click on Bonuses Button flips the panel Animator's boom flag.
        Animator panel = GameObject.Find("Bonuses").GetComponent<Animator>();
        Host.Click(Button("Bonuses Button"));
        Assert.True(panel.GetBool("boom"));
        Host.Click(Button("Bonuses Button"));
        Assert.False(panel.GetBool("boom"));
    }

    /// <summary>
    /// Builds a touch in the Moved phase at screen point (x, y), used to script pinches and drags.
    /// </summary>
    static Touch Finger(float x, float y)
    {
        return new Touch { position = new Vector2(x, y), phase = TouchPhase.Moved };
    }

    [Fact]
    public void Zoomer_PinchZoomsAndDragPans()
    {
        MahjongManager m = Game(15);
        Host.RunSeconds(1);
        float scale = m.transform.localScale.x;
        // The two fingers move 20 px apart from each other per frame. Their gap grows from 80 to
        // 440 over ten frames, and the board scale must grow by more than 0.3.
        for (int i = 0; i < 10; i++)
        {
            Host.SetTouches(Finger(600 - i * 20, 360), Finger(680 + i * 20, 360));
            Host.RunFrame();
        }
        Assert.True(m.transform.localScale.x > scale + 0.3f);
        Assert.True(Zoomer.moved);

        // A mouse press and a frame separate the pinch from the drag. One finger then moves 10 px
        // right per frame from 640, and the board must follow it right.
        Host.PressMouse();
        Host.RunFrame();
        float x = m.transform.position.x;
        for (int i = 0; i < 10; i++)
        {
            Host.SetTouches(Finger(640 + i * 10, 360));
            Host.RunFrame();
        }
        Assert.True(m.transform.position.x > x);
        Assert.True(Zoomer.moved);
    }

    [Fact]
    public void Coins_FirstStartGives200AndPricesAreShown()
    {
        Menu();
        Assert.Equal("200", Find<SoomlaManager>().test.text);
        CostsTexts costs = Find<CostsTexts>();
        Assert.Equal(new[] { "10", "30", "20" }, new[] { costs.back.text, costs.shuffle.text, costs.avalible.text });

        SoomlaManager.AddMoney(-50);
        Menu();
        Assert.Equal("150", Find<SoomlaManager>().test.text);
    }

    [Fact]
    public void HourlyCoins_ComeThroughTheTimeServer()
    {
        Menu();
        TimeUpdater updater = Find<TimeUpdater>();
        Assert.False(updater.hourlyMoney.interactable);
        // The hourly button is disabled until WaitFor sees it turn interactable. Claiming it adds
        // 20 coins (200 to 220) and disables it again.
        Assert.True(WaitFor(() => updater.hourlyMoney.interactable));

        Host.Click(Button("Free"));
        Assert.True(updater.popap.activeSelf);
        Host.Click(updater.hourlyMoney);
        Assert.Equal(220, SoomlaManager.balance);
        Assert.False(updater.hourlyMoney.interactable);
        // A condition that never holds just lets time pass, and the button must still be off
        // afterwards.
        WaitFor(() => false);
        Assert.False(updater.hourlyMoney.interactable);

        // With no network, Free opens the Error window with the internet access text.
        Host.SetInternetReachability(NetworkReachability.NotReachable);
        Menu();
        Host.Click(Button("Free"));
        Assert.True(GameObject.Find("Error").activeSelf);
        Assert.Equal(Texts.GetText(WhatText.InternetAccessError), TextOf(GameObject.Find("Description").transform));
    }

    [Fact]
    public void Menu_ShowsLocationsStarsLocksAndContinues()
    {
        Menu();
        // With no progress, the last-level button reads New Game.
        Assert.Equal(Texts.GetText(WhatText.NewGame), TextOf(Find<LoadLastLevel>().transform.GetChild(0)));

        // These Location objects carry only a prefix and a count, and they are used as keys for
        // saved progress.
        Location garden = new Location { prefix = "garden", countMax = 15 }, mountains = new Location { prefix = "mountains", countMax = 15 };
        for (int i = 0; i < 15; i++)
        {
            PlayerInfo.SetStarCountIfMore(garden, i, 3);
            PlayerInfo.SetBestTimeIfFaster(garden, i, 30);
        }
        PlayerInfo.SetStarCountIfMore(mountains, 0, 2);
        PlayerInfo.SetBestTimeIfFaster(mountains, 0, 30);
        Menu();
        Assert.Equal(Texts.GetText(WhatText.Continue), TextOf(Find<LoadLastLevel>().transform.GetChild(0)));
        Host.Click(Button("Play"));
        Host.RunFrame();
        Location[] list = Locations.list;
        // Fifteen three-star garden levels give 45/45, and one two-star mountains level gives
        // 2/45. The third location reads Coming Soon and its logo can't be clicked. Continue opens
        // mountains level 2, the one after the last won level.
        Assert.Equal(new[] { "45/45", "2/45", Texts.GetText(WhatText.ComingSoon) }, list.Select(l => l.window.stars.text));
        Assert.Equal(new[] { true, true, false }, list.Select(l => l.window.logo.GetComponent<Button>().interactable));

        Host.Click(Button("Continue"));
        Host.RunFrame();
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Same(list[1], Location.choosed);
        Assert.Equal(2, MahjongManager.levelChoosed);
    }

    [Fact]
    public void LevelsScreen_ShowsSlotsPagesAndOpensALevel()
    {
        Location garden = new Location { prefix = "garden", countMax = 15 };
        PlayerInfo.SetStarCountIfMore(garden, 0, 2);
        PlayerInfo.SetBestTimeIfFaster(garden, 0, 30);
        Menu();
        Host.Click(Button("Play"));
        Host.RunFrame();
        Host.Click(Locations.list[0].window.logo.GetComponent<Button>());
        Host.RunFrame();
        Assert.Equal("Levels", SceneManager.GetActiveScene().name);
        // Overlay exists right after the scene change and is gone two frames later.
        Assert.NotNull(GameObject.Find("Overlay"));
        Host.RunFrame();
        Host.RunFrame();
        Assert.Null(GameObject.Find("Overlay"));

        LevelBehaviour[] slots = Find<LevelsLoader>().parentForContents.GetChild(0).GetComponentsInChildren<LevelBehaviour>();
        Assert.Equal(15, slots.Length);
        // With only garden level 1 won, levels 1 and 2 are open and the other 13 are locked. Slot
        // 1 has two stars, so only its third star shows noStar.
        Assert.Equal(new[] { false, false, true }, slots.Take(3).Select(s => s.locked));
        Assert.Equal(13, slots.Count(s => s.locked));
        Assert.NotSame(slots[0].noStar, slots[0].stars[1].sprite);
        Assert.Same(slots[0].noStar, slots[0].stars[2].sprite);

        PagesScrolling pages = Find<PagesScrolling>();
        Assert.Equal("1/2", pages.pages.text);
        pages.snapRect.GoToPage(1);
        Host.RunSeconds(1);
        Assert.Equal("2/2", pages.pages.text);

        // Tapping the second slot opens level 2, which has 24 tiles.
        Host.Click(slots[1].GetComponent<Button>());
        Program.RunUntil(() => SceneManager.GetActiveScene().name == "Game");
        Host.RunFrame();
        Assert.Equal(24, Find<MahjongManager>().map.getActiveCount);
    }

    /// <summary>
    /// Places children 150 units apart starting at x = 75, so the settings lists have known
    /// positions to scroll to.
    /// </summary>
    static void LayOut(Transform content)
    {
        for (int i = 0; i < content.childCount; i++)
            ((RectTransform)content.GetChild(i)).anchoredPosition = new Vector2(75 + 150 * i, 0);
    }

    [Fact]
    public void Settings_ListsTogglesVolumesMuteAndLanguage()
    {
        PlayerInfo.Static.numBackground = 3;
        Menu();
        Host.Click(Button("Settings Button"));
        BackgroundContent backgrounds = Find<BackgroundContent>();
        LogoContent dibs = Find<LogoContent>();
        // Each list has one child more than its item count.
        Assert.Equal(BackgroundContent.COUNT + 1, backgrounds.transform.childCount);
        Assert.Equal(AllFields.size + 1, dibs.transform.childCount);
        LayOut(backgrounds.transform);
        LayOut(dibs.transform);
        Host.RunSeconds(0.2f);
        // With background 3 saved, the backgrounds list scrolls to -150, the tile list sits at
        // 300, and the toggle group reports 4.
        Assert.Equal(-150f, ((RectTransform)backgrounds.transform).anchoredPosition.x);
        Assert.Equal(300f, ((RectTransform)dibs.transform).anchoredPosition.x);
        Assert.Equal(4, backgrounds.toggleGroup.number);

        // Clicking the second background opens Full Version and leaves the selection at 4.
        Host.Click(backgrounds.transform.GetChild(1).GetComponent<Button>());
        Assert.True(GameObject.Find("Full Version").activeSelf);
        Assert.Equal(4, backgrounds.toggleGroup.number);

        ShowFreeDibsRegulator free = Find<ShowFreeDibsRegulator>();
        // One click on either arrow of a setting flips it, so from the defaults these clicks turn
        // free-tile hints, score and time off.
        Host.Click(Button("Free Dibs Next"));
        Assert.False(PlayerInfo.Static.showFreeDibs);
        Assert.Equal(Texts.GetText(WhatText.TurnedOff), TextOf(free.text));
        Host.Click(Button("Score Previous"));
        Host.Click(Button("Time Next"));
        Assert.False(PlayerInfo.Static.showScore || PlayerInfo.Static.showTime);
        Assert.Equal(Texts.GetText(WhatText.TurnedOff), TextOf(Find<ShowScoreRegulator>().text));

        // Sliders write straight through: music volume goes to the music source and sound volume
        // to player info. Mute sets mutedSound and shows the off1 sprite.
        GameObject.Find("Music").GetComponent<Slider>().value = 0.3f;
        Assert.Equal(0.3f, Sounds.manager.musicSource.volume);
        GameObject.Find("Sound").GetComponent<Slider>().value = 0.25f;
        Assert.Equal(0.25f, PlayerInfo.Static.soundVolume);
        MutingMusic mute = Find<MutingMusic>();
        Host.Click(Button("Mute"));
        Assert.True(PlayerInfo.Static.mutedSound);
        Assert.Same(mute.off1, Button("Mute").image.sprite);

        string english = TextOf(GameObject.Find("Language Value").transform);
        // Next switches to Russian and relabels texts already on screen, and Previous brings back
        // the first label.
        Host.Click(Button("Language Next"));
        Assert.Equal(Language.Russian, PlayerInfo.Static.language);
        Assert.NotEqual(english, TextOf(GameObject.Find("Language Value").transform));
        Assert.Equal(Texts.GetText(WhatText.NewGame), TextOf(Find<LoadLastLevel>().transform.GetChild(0)));
        Host.Click(Button("Language Previous"));
        Assert.Equal(english, TextOf(GameObject.Find("Language Value").transform));

        MahjongManager m = Game(1);
        // The score line and timer start hidden in a game, as just set. Turning all three settings
        // back on in the game's own settings shows them at once.
        Assert.False(m.expLine.gameObject.activeSelf || m.timeText.gameObject.activeSelf);
        Host.Click(Button("Settings Button"));
        Host.Click(Button("Free Dibs Previous"));
        Host.Click(Button("Score Next"));
        Host.Click(Button("Time Previous"));
        Assert.True(PlayerInfo.Static.showFreeDibs && PlayerInfo.Static.showScore && PlayerInfo.Static.showTime);
        Assert.True(m.expLine.gameObject.activeSelf && m.timeText.gameObject.activeSelf);
        Assert.Equal(Texts.GetText(WhatText.TurnedOn), TextOf(Find<ShowTimeRegulator>().text));
    }

    [Fact]
    public void Statistics_CountTimeInGameAndHelpShowsRules()
    {
        Menu();
        // Two seconds in the menu are added to timeInGame, which is read on the next menu load.
        Host.RunSeconds(2);
        PlayerInfo.Static.collectedLevels = 3;
        Menu();
        Assert.InRange(PlayerInfo.Static.timeInGame, 2f, 2.2f);

        Host.Click(Button("Statistics Button"));
        string statistics = Find<StatisticsLoadInfo>().text.text;
        // The statistics text shows the collected levels and the total time. Escape closes it, and
        // the extra 1.5 seconds bring the total to between 3.5 and 3.8.
        Assert.Contains(Texts.GetText(WhatText.CollectedPoles) + ": 3", statistics);
        Assert.Contains(GameTime.FloatTimeToString(PlayerInfo.Static.timeInGame, true), statistics);
        Host.RunSeconds(1);
        Host.ReleaseKey(KeyCode.Escape);
        Host.RunSeconds(0.5f);
        Menu();
        Assert.InRange(PlayerInfo.Static.timeInGame, 3.5f, 3.8f);

        Host.Click(Button("Help Button"));
        // The help text is expected to mention 144 dibs.
        Assert.Contains("144 dibs", TextOf(Find<HelpText>()));
    }

    [Fact]
    public void Achievements_AndLevelUpAreToasted()
    {
        // Experience of 99, one below the level 2 mark of 100, makes this win a level-up. The
        // level-up window opens first, and Ok closes it to reveal the win window.
        PlayerInfo.Static.exp = 99;
        MahjongManager m = Game(1);
        WinFast(m);
        Host.RunSeconds(1.1f);
        Assert.True(m.newLvl.gameObject.activeSelf);
        // The description is the two level-up texts around the new level number, 2.
        Assert.Equal(Texts.GetText(WhatText.YourLevelUp1) + 2 + Texts.GetText(WhatText.YourLevelUp2), TextOf(m.newLvl.transform.FindChild("Content").FindChild("Description")));
        Host.Click(Button("Ok"));
        Host.RunSeconds(0.3f);
        Assert.False(m.newLvl.gameObject.activeSelf);
        Assert.True(m.winPopap.gameObject.activeSelf);

        // The toasts must include First Steps and the collect achievement. Escape then leaves for
        // the menu.
        List<string> toasts = Toasts(30);
        Assert.Contains(Texts.GetText(WhatText.AchieveComplited) + ": \"" + Texts.GetText(WhatText.FirstSteps) + "\"!", toasts);
        Assert.Contains(toasts, t => t.Contains(Texts.GetText(WhatText.CollectPole)));
        Host.ReleaseKey(KeyCode.Escape);
        Host.RunFrame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Escape_ClosesWindowsAndGoesBack_MusicFollowsScenes()
    {
        Menu();
        // The menu plays the main menu clip, and a game plays a clip from the playlist.
        Assert.Same(Sounds.mainMenuClip, Sounds.manager.musicSource.clip);
        Assert.True(Sounds.manager.musicSource.isPlaying);
        Host.Click(Button("Play"));
        Host.RunSeconds(0.5f);
        // Escape closes the locations panel. It is still active one frame later and gone after its
        // half second.
        Host.ReleaseKey(KeyCode.Escape);
        Host.RunFrame();
        Assert.True(GameObject.Find("Locations Panel").activeSelf);
        Host.RunSeconds(0.5f);
        Assert.Null(GameObject.Find("Locations Panel"));
        Assert.NotNull(GameObject.Find("Play"));

        MahjongManager m = Game(1);
        Assert.Contains(Sounds.manager.musicSource.clip, Sounds.manager.playlist);
        Host.Click(Button("Settings Button"));
        Host.RunFrame();
        Image face = GameObject.Find("Settings").GetComponent<Image>();
        // One frame after opening, the settings image is mid-fade, with alpha strictly between
        // 0.01 and 0.99, and the game is paused. Escape fades it out fully and unpauses.
        Assert.InRange(face.color.a, 0.01f, 0.99f);
        Assert.True(m.pause);
        Host.RunSeconds(0.5f);
        Host.ReleaseKey(KeyCode.Escape);
        Host.RunSeconds(0.5f);
        Assert.Null(GameObject.Find("Settings"));
        Assert.False(m.pause);
        Assert.Equal(1f, face.color.a);
        Host.Click(Button("Menu Button"));
        // Menu Button raises Buttons Blocker, and Escape removes it.
        Assert.True(GameObject.Find("Buttons Blocker").activeSelf);
        Host.ReleaseKey(KeyCode.Escape);
        Host.RunFrame();
        Assert.Null(GameObject.Find("Buttons Blocker"));

        RemovePair(m);
        // Removing a pair plays Accept2. After a win, Escape goes to the menu.
        Assert.True(Sounds.GetLastTime(Musics.Accept2) > 0);
        WinFast(m);
        Host.RunSeconds(1.5f);
        Host.ReleaseKey(KeyCode.Escape);
        Host.RunFrame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Splash_LoadingBannersAndAnalyticsButtons()
    {
        // The Start scene hands over to SplashScene within 1.2 seconds.
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        Host.RunSeconds(1.2f);
        Assert.Equal("SplashScene", SceneManager.GetActiveScene().name);

        Menu();
        // The menu shows a banner and More Games prints its event. Opening a location's levels
        // hides the banner one frame later.
        Assert.True(AdSDK.bannerVisible);
        Assert.Contains("Event: MORE_GAMES", Printed(() => Host.Click(Button("More Games"))));
        Host.Click(Button("Play"));
        Host.RunFrame();
        Host.Click(Locations.list[0].window.logo.GetComponent<Button>());
        Assert.NotNull(GameObject.Find("Overlay"));
        Host.RunFrame();
        Assert.False(AdSDK.bannerVisible);
    }
}
