using System;
using EngineStandIn;
using UnityEngine;
using Xunit;

/// <summary>A race as a player drives it: from the menu's play button, answering, continuing.</summary>
public abstract class RaceRun : GameRun
{
    protected Manager manager;

    /// <summary>From a new menu into the race, until the first question's answers come in.</summary>
    protected Manager ToRace(bool tutorialSeen = true)
    {
        if (tutorialSeen) { PlayerPrefs.SetInt("Tutorial", 1); PlayerPrefs.Save(); }
        ToMenu();
        Engine.Tap("Dugme veliko play");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Play", 10));
        manager = Engine.Script<Manager>("Main Camera");
        Assert.True(AnswersIn(30));
        return manager;
    }

    static Animation Panel(int i) { return GameObject.Find("Odgovor " + i).GetComponent<Animation>(); }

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
}
