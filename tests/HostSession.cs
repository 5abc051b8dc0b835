using System;
using System.IO;
using Play;
using UnityEngine;
using UnityStandIn;

/// <summary>
/// One host kept open between batches of commands, so that a test can look at the scene between them;
/// each batch returns what it printed.
/// </summary>
public sealed class HostSession : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly Host host;

    public HostSession(string game, int seed = 0, string platform = null)
    {
        Console.SetOut(output);
        try { host = new Host(game, seed, platform); }
        catch { Console.SetOut(console); throw; }
    }

    /// <summary>What the scene's first frame printed.</summary>
    public string Opening => output.ToString();

    public string Run(string commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in commands.Split('\n')) host.Execute(line);
        return output.ToString().Substring(start);
    }

    /// <summary>The first active object of that name, or null.</summary>
    public static GameObject Find(string name) => Host.Find(name);

    /// <summary>The text that the active object of that name shows.</summary>
    public static string TextOf(string name)
    {
        GameObject go = Find(name);
        Assert(go != null, "no active object " + name);
        return Host.TextOf(go);
    }

    public static bool IsActive(string name) => Find(name) != null;

    /// <summary>Builds a game with one panel saved hidden, so its scripts start only once it is shown, and runs a frame.</summary>
    public static void BuildWithHidden(string game, string panel)
    {
        Engine.Reset(0);
        Engine.BeginScene();
        Host.Games[game]();
        Find(panel).SetActive(false);
        Engine.EndScene();
        Engine.Frame(Host.FrameTime);
    }

    static void Assert(bool condition, string message) { if (!condition) throw new InvalidOperationException(message); }

    public void Dispose() => Console.SetOut(console);
}
