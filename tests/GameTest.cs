using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh from the Start scene the example builds, with no saved values.
/// </summary>
public abstract class GameTest
{
    static TimeServer server;

    protected GameTest()
    {
        if (server == null)
        {
            server = Program.StartTimeServer();
            Scenes.Register(server.url);
        }
        Scenes.timeUrl = server.url;
        Host.DestroyAll();
        PlayerPrefs.DeleteAll();
        Host.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
        SceneManager.LoadScene("Start");
        Host.RunFrame();
    }

    protected static T Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static Button Button(string name)
    {
        return GameObject.Find(name).GetComponent<Button>();
    }

    protected static string TextOf(Component c)
    {
        return c.GetComponent<Text>().text;
    }

    protected static void Menu()
    {
        SceneManager.LoadScene("Menu");
        Host.RunFrame();
    }

    protected static MahjongManager Game(int level, int location = 0)
    {
        Menu();
        Location.choosed = Locations.list[location];
        MahjongManager.levelChoosed = level;
        Application.LoadLevel("Game");
        Host.RunFrame();
        return Find<MahjongManager>();
    }

    protected static void RemovePair(MahjongManager m)
    {
        Program.RunUntil(() => m.mapManager.animTime <= 0);
        DibMapManager.Para para = Program.SafePair(m.map);
        Program.Tap(para.one);
        Program.Tap(para.two);
    }

    /// <summary>
    /// Clears the board down to one free pair, then takes that pair as the player would, at the
    /// given game time when one is given.
    /// </summary>
    protected static void WinFast(MahjongManager m, float time = -1)
    {
        DibMapManager.Para last = m.map.FindAvaliblePara();
        foreach (Dib d in m.map.dibs)
            if (d != last.one && d != last.two)
                d.Kill(m);
        Program.Tap(last.one);
        if (time >= 0)
            m.gameTime = time;
        Program.Tap(last.two);
    }

    protected static Dib At(MahjongManager m, float x, float y, float z)
    {
        return m.map.dibs.Find(d => d.pos.x == x && d.pos.y == y && d.pos.z == z);
    }

    /// <summary>
    /// What the game printed while the action ran: its analytics events among it.
    /// </summary>
    protected static string Printed(Action action)
    {
        StringWriter writer = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }

    /// <summary>
    /// The toasts shown over the given game seconds, in order.
    /// </summary>
    protected static List<string> Toasts(float seconds)
    {
        List<string> shown = new List<string>();
        Program.RunUntil(() =>
        {
            string text = InfoTopManager.inst.message.text;
            if (text.Length > 0 && (shown.Count == 0 || shown[shown.Count - 1] != text))
                shown.Add(text);
            return false;
        }, seconds);
        return shown;
    }

    /// <summary>
    /// Runs frames while a web request is under way, up to five seconds of real time.
    /// </summary>
    protected static bool WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Host.RunFrame();
            Thread.Sleep(10);
        }
        return done();
    }
}
