/*
 * Drives the game with no player. Main starts a local time server, registers the scene builders
 * with its address, then loads and clicks through the Start, Menu, Levels and Game scenes,
 * printing what each one shows. RunUntil is the only waiting step: it advances frames until a
 * condition holds or game time runs out. During play, SafePair searches ahead for a pair that
 * keeps the board clearable, and Tap clicks each tile once it stops moving; this repeats until the
 * win window shows or no tiles remain.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part (scenes, frames, the player's taps) and plays level 1 of the
/// first location, printing what the game shows.
/// </summary>
public static class Program
{
    public static TimeServer StartTimeServer()
    {
        // Port 0 lets the system pick a free port. The listener is stopped again so the TimeServer
        // can bind that same port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        TimeServer server = new TimeServer(port);
        server.Start();
        return server;
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the given game seconds.
    /// </summary>
    public static bool RunUntil(Func<bool> done, float seconds = 10f)
    {
        // Time.time only moves as frames run, so the limit is in game seconds: called at 3 with
        // the default 10, frames run until 13.
        float end = Time.time + seconds;
        while (!done() && Time.time < end)
            Host.RunFrame();
        // The condition is checked once more so the result tells whether it holds now, not whether
        // time ran out. A condition with side effects therefore runs one extra time.
        return done();
    }

    /// <summary>
    /// A pair of free matching tiles after which the board can still be cleared, as a player who
    /// looks ahead picks one; null when there is none. Boards found stuck are not tried again.
    /// </summary>
    public static DibMapManager.Para SafePair(DibMap map, HashSet<string> stuck = null)
    {
        // One set is shared by the whole recursion, so a board proven stuck in one branch is
        // skipped in every other branch.
        stuck = stuck ?? new HashSet<string>();
        // The key has one character per tile in map.dibs order, 1 for active: four tiles with the
        // second removed give 1011.
        string board = string.Concat(map.dibs.ConvertAll(d => d.active ? "1" : "0"));
        List<Dib> free = map.dibs.FindAll(d => d.active && d.free);
        // A board already in the set skips the search and returns null at once.
        for (int i = 0; i < free.Count && !stuck.Contains(board); i++)
            for (int j = i + 1; j < free.Count; j++)
                if (free[i].Raven(free[j]))
                {
                    // The pair is removed only for the look-ahead and put back right after, so the
                    // caller's map is unchanged whatever the result.
                    free[i].active = free[j].active = false;
                    // An empty board counts as cleared; otherwise the remaining tiles must
                    // themselves have a safe pair.
                    bool clears = map.getActiveCount == 0 || SafePair(map, stuck) != null;
                    free[i].active = free[j].active = true;
                    if (clears)
                        return new DibMapManager.Para(free[i], free[j]);
                }
        // Reached when no matching pair leads to a clear board, including when there are no free
        // pairs at all.
        stuck.Add(board);
        return null;
    }

    /// <summary>
    /// Taps the middle of a tile's face, where its body takes taps, once the board stands still.
    /// </summary>
    public static void Tap(Dib dib)
    {
        BoxCollider2D body = (BoxCollider2D)dib.body;
        // Starting one unit off in x and y makes the first check fail (distance about 1.41), so at
        // least one frame runs before the tile counts as still.
        Vector3 before = body.transform.position + Vector3.one;
        RunUntil(() =>
        {
            bool still = Vector2.Distance(before, body.transform.position) < 0.001f;
            before = body.transform.position;
            return still;
        }, 2f);
        // The collider offset is scaled by the grandparent's scale to reach the face: offset (0.1,
        // 0.2) at scale 0.5 moves the point by (0.05, 0.1).
        Vector3 scale = body.transform.parent.parent.localScale;
        Vector3 face = body.transform.position + new Vector3(body.offset.x * scale.x, body.offset.y * scale.y, 0);
        Host.Click(Camera.main.WorldToScreenPoint(face));
    }

    static void Main()
    {
        TimeServer server = StartTimeServer();
        Scenes.Register(server.url);
        SceneManager.LoadScene("Start");
        // Main never loads SplashScene itself; it waits for the running Start scene to switch to
        // it.
        RunUntil(() => SceneManager.GetActiveScene().name == "SplashScene");
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);

        SceneManager.LoadScene("Menu");
        // One frame lets the new scene's objects start before their texts are read.
        Host.RunFrame();
        Console.WriteLine("Scene: Menu, coins " + UnityEngine.Object.FindObjectOfType<SoomlaManager>().test.text);
        Host.Click(GameObject.Find("Play").GetComponent<Button>());
        Host.RunFrame();
        foreach (Location location in Locations.list)
            Console.WriteLine("Location " + location.window.title.text + ": stars " + location.window.stars.text
                + (location.window.logo.GetComponent<Button>().interactable ? ", open" : ", locked"));

        Host.Click(Locations.list[0].window.logo.GetComponent<Button>());
        // BuildLevels shows the Overlay, and GameObject.Find finds only active objects, so this
        // waits until the loading overlay is gone.
        RunUntil(() => SceneManager.GetActiveScene().name == "Levels" && GameObject.Find("Overlay") == null);
        Console.WriteLine("Scene: Levels, page " + UnityEngine.Object.FindObjectOfType<PagesScrolling>().pages.text);
        LevelBehaviour[] slots = UnityEngine.Object.FindObjectOfType<LevelsLoader>().parentForContents.GetChild(0).GetComponentsInChildren<LevelBehaviour>();
        foreach (LevelBehaviour slot in slots)
            Console.WriteLine("Level " + (slot.level.number + 1) + (slot.locked ? ": locked" : ": open, stars " + slot.level.stars));

        Host.Click(slots[0].GetComponent<Button>());
        RunUntil(() => SceneManager.GetActiveScene().name == "Game");
        Host.RunFrame();
        MahjongManager manager = UnityEngine.Object.FindObjectOfType<MahjongManager>();
        Console.WriteLine("Scene: Game, level " + MahjongManager.levelChoosed + ", tiles " + manager.map.getActiveCount);
        while (!manager.winPopap.gameObject.activeSelf && manager.map.getActiveCount > 0)
        {
            // Picks wait for the map manager's animation time to run out, so no pair is chosen
            // while tiles are still moving.
            RunUntil(() => manager.mapManager.animTime <= 0);
            DibMapManager.Para para = SafePair(manager.map);
            Tap(para.one);
            Tap(para.two);
            Console.WriteLine("Tiles left " + manager.map.getActiveCount + ", " + manager.expLine.exp.text + " " + manager.expLine.x.text + ", time " + manager.timeText.text.text);
        }

        string shown = string.Empty;
        // The condition never holds, so this always runs the full 30 game seconds, printing each
        // new non-empty message once.
        RunUntil(() =>
        {
            string message = InfoTopManager.inst.message.text;
            if (message != shown && message.Length > 0)
                Console.WriteLine(shown = message);
            return false;
        }, 30f);
        WinPopap popap = manager.winPopap;
        // Stars are counted from the shown star objects: stars[1] hidden gives 1, stars[1] shown
        // with stars[2] hidden gives 2, and both shown give 3.
        Console.WriteLine(popap.title.GetComponent<Text>().text + ": stars " + (popap.stars[1].gameObject.activeSelf ? popap.stars[2].gameObject.activeSelf ? 3 : 2 : 1)
            + ", time " + popap.gameTime.text + ", coins " + popap.plusMoney.text + ", balance " + SoomlaManager.balance);

        popap.ButtonBack();
        Host.RunFrame();
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + ", coins " + UnityEngine.Object.FindObjectOfType<SoomlaManager>().test.text);
        Host.Quit();
        server.Stop();
    }
}
