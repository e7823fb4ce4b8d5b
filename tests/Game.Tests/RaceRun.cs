using System;
using EngineStandIn;
using UnityEngine;
using Xunit;

/// <summary>A race as a player drives it: from the menu's play button, answering, continuing.</summary>
public abstract class RaceRun : GameRun
{
    protected Manager manager;

    /// <summary>From a new menu into the race, until the first question's answers come in. The race's
    /// randomness is seeded once the menu is up, so a test sees the same race every run. (The tutorial
    /// key is set after the boot: set before it, it would land in the previous test's preferences.)</summary>
    protected Manager ToRace(bool tutorialSeen = true, int seed = 1)
    {
        ToPlay(tutorialSeen, seed);
        Assert.True(AnswersIn(30));
        return manager;
    }

    /// <summary>From a new menu until the race scene has loaded (the racers are still coming in).</summary>
    protected Manager ToPlay(bool tutorialSeen = true, int seed = 1)
    {
        ToMenu();
        return ToPlayFromMenu(tutorialSeen, seed);
    }

    /// <summary>From the menu already up (a test may have set the profile there) into the race.</summary>
    protected Manager ToRaceFromMenu(bool tutorialSeen = true, int seed = 1)
    {
        ToPlayFromMenu(tutorialSeen, seed);
        Assert.True(AnswersIn(30));
        return manager;
    }

    Manager ToPlayFromMenu(bool tutorialSeen, int seed)
    {
        if (tutorialSeen) PlayerPrefs.SetInt("Tutorial", 1);
        Engine.Seed(seed);
        Engine.Tap("Dugme veliko play");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Play", 10));
        return manager = Engine.Script<Manager>("Main Camera");
    }

    protected static Animation Clips(string name) { return GameObject.Find(name).GetComponent<Animation>(); }

    static Animation Panel(int i) { return Clips("Odgovor " + i); }

    /// <summary>Whether the clip plays forward (something coming in).</summary>
    protected static bool Up(string name, string clip) { var a = Clips(name); return a.IsPlaying(clip) && a[clip].speed > 0; }

    /// <summary>Waits until the four answers of a new question are on screen.</summary>
    protected static bool AnswersIn(float seconds)
    {
        return Engine.RunUntil(() => Panel(4).IsPlaying("Odgovori dolaze"), seconds);
    }

    protected void AnswerRight() { Engine.Tap("odgovor " + (manager.tacanOdgovor + 1)); }

    protected void AnswerWrong() { Engine.Tap("odgovor " + ((manager.tacanOdgovor + 1) % 4 + 1)); }

    /// <summary>Waits for the continue button to come in after the racers moved.</summary>
    protected static bool ContinueIn(float seconds)
    {
        var clip = GameObject.Find("Dugme veliko play").GetComponent<Animation>();
        return Engine.RunUntil(() => clip.IsPlaying("VelikoPlayDugme") && clip["VelikoPlayDugme"].speed > 0, seconds)
            && Engine.RunUntil(() => !clip.isPlaying, seconds);
    }

    /// <summary>The path carriers of the player and the three rivals.</summary>
    protected static readonly string[] Racers = { "Nosi animaciju Putanje", "Nosi animaciju Putanje2", "Nosi animaciju Putanje3", "Nosi animaciju Putanje4" };

    /// <summary>The player's place on the main path, in the path clip's 4080 frames.</summary>
    protected static float PathFrame(string racer = "Nosi animaciju Putanje") { return Clips(racer)["Animacija Putanje"].normalizedTime * 4080; }

    /// <summary>What the race asks of the player now: "answers", "continue", "crossroads", "casino",
    /// "shop", "share", "end" (the end card came in), or null while it runs by itself.</summary>
    protected static string Prompt()
    {
        var answers = Panel(4);
        if (answers.IsPlaying("Odgovori dolaze") && answers["Odgovori dolaze"].time < 0.3f) return "answers";
        if (Up("Dugme veliko play", "VelikoPlayDugme")) return "continue";
        if (Up("Raskrsnica", "Raskrsnica se dize")) return "crossroads";
        if (Up("Kazino aparat nov", "AparatUlazi")) return "casino";
        if (Up("Inapp kolca", "Inapp Dolazi")) return "shop";
        if (Up("shareQuestion", "rateApp")) return "share";
        if (Clips("KRAJ kartica").IsPlaying("KRAJ")) return "end";
        return null;
    }

    /// <summary>Plays on as a player who answers right at once, continues, and turns down every offer
    /// (shortcut, casino, shop, share), until the condition holds ("done") or one of the prompts to stop
    /// at comes up (that prompt is returned, unhandled). At the end card it takes the first gift and
    /// goes back to the menu. Returns null when nothing happened for a minute of game time.</summary>
    protected string PlayOn(Func<bool> done, params string[] stopAt)
    {
        for (int step = 0; step < 300; step++)
        {
            string prompt = null;
            if (!Engine.RunUntil(() => done() || (prompt = Prompt()) != null, 60)) return null;
            if (done()) return "done";
            if (Array.IndexOf(stopAt, prompt) >= 0) return prompt;
            switch (prompt)
            {
                case "answers": Engine.Run(0.3f); AnswerRight(); break;
                case "continue": ContinueIn(5); Engine.Tap("Dugme veliko play"); break;
                case "crossroads": Engine.Run(1.2f); Engine.Tap("Odbaci"); break;
                case "casino": Engine.Run(1.2f); Engine.Tap("Aparat back"); break;
                case "shop": Engine.Run(1.2f); Engine.Tap("Dugme back inapp"); break;
                case "share": Engine.Run(1.2f); Engine.Tap("dontShare"); break;
                case "end": LeaveEndCard(); break;
            }
            Engine.Run(0.2f);
        }
        return null;
    }

    /// <summary>At the end card: waits until it is in, flips it, takes the first gift, and taps on until
    /// the menu loads.</summary>
    protected void LeaveEndCard()
    {
        Assert.True(Engine.RunUntil(() => !Clips("KRAJ kartica").isPlaying, 20));
        Engine.Tap("KRAJ kartica");
        Engine.Run(3);
        Engine.Tap("poklon1");
        Engine.Run(4);
        Engine.Tap("KRAJ kartica");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Menu", 20));
    }
}
