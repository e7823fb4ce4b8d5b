using System;
using System.Globalization;
using System.Linq;
using EngineStandIn;
using UnityEngine;

/// <summary>
/// The start: boots the game on the engine stand-in and reads a player's commands from standard input
/// (see README). After each command it prints the game's log lines, the visible texts that changed and
/// the clips that started. "dotnet run --project host -- --time-server PORT" runs the time server instead.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--time-server")
        {
            using var server = new TimeServer(int.Parse(args[1], CultureInfo.InvariantCulture));
            Console.WriteLine("time server on 127.0.0.1:" + server.Port + " (point HTTP_PROXY at it); Ctrl+C stops it");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
        Scenes.Boot();
        Engine.Run(0.5f);
        Print();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (!Command(line)) Console.WriteLine("commands: tap NAME | hold NAME SECONDS | back | type TEXT | wait SECONDS | pause | resume | jar AMOUNT | show NAME | quit");
            Print();
        }
        PlayerPrefs.Save();
        return 0;
    }

    static bool Command(string line)
    {
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim().Trim('"');
        switch (verb)
        {
            case "tap": Engine.Tap(rest); return true;
            case "hold":
                int cut = rest.LastIndexOf(' ');
                Engine.Hold(rest.Substring(0, cut).Trim().Trim('"'), float.Parse(rest.Substring(cut + 1), CultureInfo.InvariantCulture));
                return true;
            case "back": Engine.Back(); return true;
            case "type": Engine.Type(rest); return true;
            case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return true;
            case "pause": Engine.SendToAll("OnApplicationPause", true); return true;
            case "resume": Engine.SendToAll("OnApplicationPause", false); Engine.Step(); return true;
            case "jar": GameObject.Find("GetJarReciverManager").SendMessage("ReciveJar", rest); return true;
            case "show": Console.WriteLine(Show(rest)); return true;
            case "quit": Engine.QuitRequested = true; return true;
        }
        return false;
    }

    /// <summary>What a player could tell about one object: whether it is there, its text, whether it is
    /// drawn and tappable, and its clips that are playing.</summary>
    static string Show(string name)
    {
        var g = GameObject.Find(name);
        if (g == null) return name + ": not on screen";
        var mesh = Engine.Existing<TextMesh>(g);
        var ui = Engine.Existing<UnityEngine.UI.Text>(g);
        var gui = Engine.Existing<GUIText>(g);
        var clips = Engine.Existing<Animation>(g);
        var collider = Engine.Existing<Collider>(g);
        var renderer = Engine.Existing<Renderer>(g);
        return name + ": text \"" + (mesh != null ? mesh.text : ui != null ? ui.text : gui != null ? gui.text : "") + "\", drawn " + (renderer == null || renderer.enabled)
            + ", tappable " + (collider == null || collider.enabled) + ", playing [" + (clips == null ? "" : string.Join(", ", Engine.PlayingClips(clips))) + "]";
    }

    static void Print()
    {
        var (log, texts, clips) = Engine.Screen.Drain();
        foreach (var l in log) Console.WriteLine("  log: " + l);
        foreach (var t in texts) Console.WriteLine("  text " + t);
        if (clips.Count > 0) Console.WriteLine("  clips: " + string.Join(" | ", clips));
    }
}
