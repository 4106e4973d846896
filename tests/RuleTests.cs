/*
 * Checks the rules beneath the player flows, calling game classes directly where it can: tile
 * links and freedom, level data and dealing, move detection, scoring and combo, win rewards and
 * kept bests, the experience table, the hourly check against server time, texts in every language,
 * the Continue target and achievements. Tile builds loose tiles, and Kinds counts active tiles per
 * id so that deals and shuffles can be compared. Coin checks start from a balance of 200.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the jobs rest on: the board, scoring, a win's results, levels, time, texts, the
/// Continue choice and achievements.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Builds a loose tile at a position, active unless told otherwise, for link tests that need no
    /// board.
    /// </summary>
    static Dib Tile(float x, float y, float z, bool active = true)
    {
        return new Dib(new Vector3(x, y, z)) { active = active };
    }

    [Fact]
    public void AddCloses_LinksSidesAndTops_FreeNeedsNoTopAndAnOpenSide()
    {
        // The right tile and the top tile at z + 1 are linked, and top records dib below it. The
        // far tile is accepted but joins neither list, and an overlapping tile on the same layer
        // is refused.
        Dib dib = Tile(0, 0, 0), right = Tile(1, 0.5f, 0), far = Tile(2, 0, 0), top = Tile(0.5f, 0.5f, 1);
        Assert.True(dib.AddCloses(right));
        Assert.True(dib.AddCloses(far));
        Assert.True(dib.AddCloses(top));
        Assert.Equal(new[] { right }, dib.right);
        Assert.Equal(new[] { top }, dib.top);
        Assert.Equal(new[] { dib }, top.bot);
        Assert.False(dib.AddCloses(Tile(0.5f, 0, 0)));

        // A tile is free only when no active tile covers it and at least one side has no active
        // neighbour. With both sides active it is blocked, and deactivating the right tile frees
        // it.
        Assert.False(dib.free);
        top.active = false;
        Assert.True(dib.free);
        dib.left.Add(Tile(-1, 0, 0));
        Assert.False(dib.free);
        right.active = false;
        Assert.True(dib.free);
    }

    /// <summary>
    /// Maps each id to its count of active tiles, leaving out removed tiles.
    /// </summary>
    static Dictionary<int, int> Kinds(DibMap map)
    {
        return map.dibs.Where(d => d.active).GroupBy(d => d.id).ToDictionary(g => g.Key, g => g.Count());
    }

    [Fact]
    public void Levels_LoadGrowAndDealClearableBoards_ShuffleKeepsKinds()
    {
        MahjongManager m = Game(1);
        // Level 1's first tile is at (-1.5, 1, 0), and InitMap refuses a one-tile map.
        Assert.Equal(new Vector3(-1.5f, 1, 0), Levels.LoadLevel(1).dibs[0].pos);
        DibMap odd = new DibMap();
        odd.dibs.Add(Tile(0, 0, 0));
        Assert.False(odd.InitMap(m));

        int previous = 0;
        DibMap map = null;
        // Each of levels 1 to 15 has at least two more tiles than the one before and never over
        // 144. Every kind comes in an even count, and levels 1 to 5 deal a safe pair. Level 15
        // ends at 144.
        for (int level = 1; level <= 15; level++)
        {
            map = Levels.LoadLevel(level);
            Assert.InRange(map.dibs.Count, previous + 2, 144);
            previous = map.dibs.Count;
            Assert.True(map.InitMap(m));
            Assert.All(Kinds(map).Values, count => Assert.Equal(0, count % 2));
            Assert.True(level > 5 || Program.SafePair(map) != null);
        }
        Assert.Equal(144, map.dibs.Count);

        // Twenty pairs are removed first, so the shuffle works on a partly cleared board and must
        // keep each kind's count.
        for (int i = 0; i < 20; i++)
        {
            DibMapManager.Para para = map.FindAvaliblePara();
            para.one.active = para.two.active = false;
        }
        Dictionary<int, int> kinds = Kinds(map);
        Assert.True(map.Shuffle(m.tiles));
        Assert.Equal(kinds.OrderBy(k => k.Key), Kinds(map).OrderBy(k => k.Key));
    }

    [Fact]
    public void HasNoMoves_OnlyWhenNoTwoFreeTilesMatch()
    {
        MahjongManager m = Game(1);
        Assert.False(m.HasNoMoves);
        int id = 0;
        // Each free tile gets its own id and every blocked tile gets 0, so no two free tiles
        // match. An empty map also counts as having no moves.
        foreach (Dib d in m.map.dibs)
            d.id = d.free ? id++ : 0;
        Assert.True(m.HasNoMoves);
        m.map = new DibMap();
        Assert.True(m.HasNoMoves);
    }

    [Fact]
    public void AddPoints_ComboFillRaisesAndLowersTheMultiplier()
    {
        MahjongManager m = Game(1);
        m.Pause(true);
        // Points are multiplied after the fill moves. Fill past 1 raises the multiplier and keeps
        // the rest: 1.3 gives X2 with fill 0.3, so 1 point scores 2. Fill below 0 lowers it: -0.5
        // gives X1 with fill 0.8. At X1, -2 leaves the fill at 0, and 3 points take the score from
        // 2 to 5.
        m.AddPoints(1, 1.3f);
        Assert.Equal(2, m.multi);
        Assert.Equal(0.3, m.leftXray, 3);
        Assert.Equal(2, m.expa);
        m.AddPoints(0, -0.5f);
        Assert.Equal(1, m.multi);
        Assert.Equal(0.8, m.leftXray, 3);
        m.AddPoints(3, -2f);
        Assert.Equal(0, m.leftXray);
        Assert.Equal(5, m.expa);
        Assert.Equal("X1", m.expLine.x.text);
        Assert.Equal("Score: 5", m.expLine.exp.text);
    }

    [Fact]
    public void Win_StarsByTimeAndCoinsByScore_KeepTheBest()
    {
        MahjongManager m = Game(1);
        // Finishing in 0.9 of the target gives two stars and (score - 8) / 4 + 10 coins on top of
        // 200. The challenge times read 00:32 and 00:21.
        WinFast(m, m.times * 0.9f);
        Assert.Equal(new[] { true, true, false }, m.winPopap.stars.Select(s => s.gameObject.activeSelf));
        Assert.Equal((m.expa - 8) / 4 + 10, MahjongManager.moneyForLevel);
        Assert.Equal(200 + MahjongManager.moneyForLevel, SoomlaManager.balance);
        Assert.Equal(new[] { "00:32", "00:21" }, m.winPopap.timeChallenge.Select(t => t.text));
        float best = m.gameTime;

        m = Game(1);
        // A slower win shows one star, but the stored stars and best time keep the earlier values.
        // The collect count reads 2 after two wins.
        WinFast(m, m.times + 1);
        Assert.Equal(new[] { true, false, false }, m.winPopap.stars.Select(s => s.gameObject.activeSelf));
        Assert.Equal(2, PlayerInfo.StarCount(Locations.list[0], 0));
        Assert.Equal(best, PlayerInfo.GetBestTime(Locations.list[0], 0));
        Assert.Equal(2, PlayerInfo.GetCountCollect(Locations.list[0], 1));
    }

    [Fact]
    public void Win_LastLevelOpensTheNextLocation_RateUsOnEveryFifthWhenOnline()
    {
        // Garden levels 1 to 4 are given stars before level 15 is won.
        Location garden = new Location { prefix = "garden", countMax = 15 };
        for (int i = 0; i < 4; i++)
            PlayerInfo.SetStarCountIfMore(garden, i, 1);
        MahjongManager m = Game(15);
        string printed = Printed(() =>
        {
            WinFast(m);
            Host.RunSeconds(1.1f);
        });
        Assert.Contains("FINNISHED_FIRST_LVL_00GARDEN_015", printed);
        Assert.Contains("OPENED_01MOUNTAINS", printed);
        Assert.Contains("RATEUS_DIALOG_1", printed);
        Assert.True(m.rateUs.gameObject.activeSelf);
        Assert.False(m.winPopap.gameObject.activeSelf);
        Host.Click(GameObject.Find("To Rate").GetComponent<Button>());
        Assert.True(m.winPopap.gameObject.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("rateUsCalled"));

        PlayerPrefs.SetInt("rateUsCalled", 0);
        // With the counter reset and no network, the finish event has no FIRST, nothing is opened
        // and the win window shows directly.
        Host.SetInternetReachability(NetworkReachability.NotReachable);
        m = Game(15);
        printed = Printed(() =>
        {
            WinFast(m);
            Host.RunSeconds(1.1f);
        });
        Assert.Contains("FINNISHED_LVL_00GARDEN_015", printed);
        Assert.DoesNotContain("OPENED_", printed);
        Assert.True(m.winPopap.gameObject.activeSelf);

        // After a level-up, the New Level window's button makes the same choice.
        Host.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
        // Experience of 99 turns the win into a level-up, so rate-us appears only after Ok.
        PlayerInfo.Static.exp = 99;
        m = Game(15);
        WinFast(m);
        Host.RunSeconds(1.1f);
        Host.Click(Button("Ok"));
        Assert.True(m.rateUs.gameObject.activeSelf);
        Assert.False(m.winPopap.gameObject.activeSelf);
    }

    [Fact]
    public void NoMoves_OffersExitWhenNoShuffleExists()
    {
        MahjongManager m = Game(1);
        // Only one stack of two different kinds stays after the outer pair goes, so no shuffle can
        // help. The window offers Exit, which goes to the menu without charging coins.
        Dib top = At(m, -0.5f, 0.5f, 1), below = At(m, -0.5f, 1, 0), p1 = At(m, -1.5f, -1, 0), p2 = At(m, 1.5f, 1, 0);
        Dib[] kept = { top, below, p1, p2 };
        foreach (Dib d in m.map.dibs.Except(kept))
            d.Kill(m);
        top.id = 0;
        below.id = 1;
        p1.id = p2.id = 2;
        Program.Tap(p1);
        Program.Tap(p2);
        Assert.True(m.noMoves.gameObject.activeSelf);
        Assert.Equal(Texts.GetText(WhatText.ExitOrRestart), TextOf(m.noMovesDescr));
        Assert.Equal(Texts.GetText(WhatText.Exit), TextOf(m.btnShuffleOrExit));
        Host.RunSeconds(0.5f);
        Host.Click(m.btnShuffleOrExit.transform.parent.GetComponent<Button>());
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(200, SoomlaManager.balance);
    }

    [Fact]
    public void LevelSystem_LevelsByTableOfExperience()
    {
        // Level 2 starts at 100 experience and level 3 at 600.
        int[] exps = { 0, 99, 100, 599, 600 };
        int[] levels = { 1, 1, 2, 2, 3 };
        for (int i = 0; i < exps.Length; i++)
        {
            PlayerInfo.Static.exp = exps[i];
            Assert.Equal(levels[i], PlayerInfo.LevelSystem.getLevel);
        }
        // At 650 the player is 50 into level 3, which needs 1000. Setting int.MaxValue stores
        // MAX_EXP instead.
        PlayerInfo.Static.exp = 650;
        Assert.Equal(50, PlayerInfo.LevelSystem.getLocalExp);
        Assert.Equal(1000, PlayerInfo.LevelSystem.getNeedExp);
        PlayerInfo.Static.exp = int.MaxValue;
        Assert.Equal(PlayerInfo.LevelSystem.MAX_EXP, PlayerInfo.Static.exp);
    }

    /// <summary>
    /// Builds a JSON reply whose time field is written as month name, day, year and clock, in the
    /// invariant culture, for UpdateDeltaTime.
    /// </summary>
    static string ServerTime(DateTime time)
    {
        return "{\"time\":\"" + time.ToString("MMMM d, yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "\"}";
    }

    [Fact]
    public void Shop_FreeCoinsReadyAnHourAfterTheLastByServerTime()
    {
        int left;
        // With no claim saved, the coins are ready. Saving a claim at server time makes them wait
        // between 3590 and 3600 seconds.
        Assert.True(PlayerInfo.Shop.GetTimeIfLess(out left));
        PlayerInfo.Shop.UpdateDeltaTime(ServerTime(DateTime.UtcNow));
        PlayerInfo.Shop.SaveLastTime();
        Assert.False(PlayerInfo.Shop.GetTimeIfLess(out left));
        Assert.InRange(left, 3590, 3600);

        // A server two hours ahead makes them ready, and lastDateTime reads two hours behind the
        // local clock, within 5 seconds.
        PlayerInfo.Shop.UpdateDeltaTime(ServerTime(DateTime.UtcNow.AddHours(2)));
        Assert.True(PlayerInfo.Shop.GetTimeIfLess(out left));
        Assert.InRange((DateTime.UtcNow.AddHours(-2) - PlayerInfo.Shop.lastDateTime).TotalSeconds, -5, 5);

        PlayerInfo.Shop.UpdateDeltaTime(ServerTime(DateTime.UtcNow));
        // Out-of-range saved parts roll over instead of failing: second 61 carries into the next
        // minute and on past the year end. The second check shows that zero month and day also
        // yield a real date.
        int[] last = { 2026, 12, 31, 23, 59, 61 };
        string[] keys = { "lastYear", "lastMonth", "lastDay", "lastHour", "lastMinute", "lastSecond" };
        for (int i = 0; i < keys.Length; i++)
            PlayerPrefs.SetInt(keys[i], last[i]);
        Assert.InRange((PlayerInfo.Shop.lastDateTime - new DateTime(2027, 1, 1, 0, 0, 1)).TotalSeconds, -5, 5);
        PlayerPrefs.SetInt("lastMonth", 0);
        PlayerPrefs.SetInt("lastDay", 0);
        Assert.InRange((PlayerInfo.Shop.lastDateTime - new DateTime(2025, 12, 1, 0, 0, 1)).TotalSeconds, -5, 5);
    }

    [Fact]
    public void Texts_EveryTextInBothLanguages()
    {
        // Every WhatText needs a non-empty text in every Language. The Continue text from the last
        // language looped must differ from the English one.
        foreach (Language language in Enum.GetValues(typeof(Language)))
        {
            PlayerInfo.Static.language = language;
            foreach (WhatText what in Enum.GetValues(typeof(WhatText)))
                Assert.False(string.IsNullOrEmpty(Texts.GetText(what)), language + " " + what);
        }
        string russian = Texts.GetText(WhatText.Continue);
        PlayerInfo.Static.language = Language.English;
        Assert.NotEqual(russian, Texts.GetText(WhatText.Continue));
    }

    [Fact]
    public void Continue_OpensTheLevelAfterTheLastWon()
    {
        // With nothing won, Continue opens garden level 1. With levels 1 to 3 timed it opens 4,
        // and with 1 to 14 it opens 15.
        Menu();
        Host.Click(Button("Continue"));
        Assert.Same(Locations.list[0], Location.choosed);
        Assert.Equal(1, MahjongManager.levelChoosed);
        Host.RunFrame();

        Location garden = new Location { prefix = "garden", countMax = 15 };
        for (int i = 0; i < 3; i++)
            PlayerInfo.SetBestTimeIfFaster(garden, i, 30);
        Menu();
        Host.Click(Button("Continue"));
        Assert.Equal(4, MahjongManager.levelChoosed);
        Host.RunFrame();

        for (int i = 3; i < 14; i++)
            PlayerInfo.SetBestTimeIfFaster(garden, i, 30);
        Menu();
        Host.Click(Button("Continue"));
        Assert.Equal(15, MahjongManager.levelChoosed);
    }

    [Fact]
    public void CheckAchieves_EarnsEachWhoseConditionHoldsOnce()
    {
        MahjongManager m = Game(1);
        // Five collected levels, 100 seconds, the times 1, 2, 3, 4 and 8, errors made and a hint
        // used earn exactly the five listed achievements. Each is saved as 1, five toasts appear,
        // and the logo shows the last one.
        PlayerInfo.Static.collectedLevels = 5;
        m.gameTime = 100;
        m.mapManager.times.AddRange(new float[] { 1, 2, 3, 4, 8 });
        m.mapManager.withoutErrors = false;
        m.podskazival = true;
        m.SendMessage("CheckAchieves");

        WhatText[] earned = { WhatText.CollectPole, WhatText.Collect5Levels, WhatText.CollectFor180Sec, WhatText.CollectFor120Sec, WhatText.Strike5in7 };
        for (WhatText what = WhatText.CollectPole; what <= WhatText.FirstSteps; what++)
            Assert.Equal(earned.Contains(what) ? 1 : 0, PlayerPrefs.GetInt("achieves/" + what));
        Assert.Equal(5, Toasts(20).Count);
        Assert.Equal("Strike5in7", InfoTopManager.inst.logo.sprite.name);

        // The message is cleared, so the second call must add no toasts and earn nothing again.
        InfoTopManager.inst.message.text = string.Empty;
        m.SendMessage("CheckAchieves");
        Assert.Empty(Toasts(5));
    }
}
