/*
 * Runs the boot scene through the test engine's taps, holds and timed runs, then checks
 * PlayerPrefs, PlayerInfo and the TextMesh contents on screen. Place reads a flag's position on
 * the language carousel as the normalized time of its JezikPrvi animation, so the centre slot is
 * 0.5 and neighbouring slots are 0.0625 apart.
 */
using System.Linq;
using System.Text.RegularExpressions;
using EngineStandIn;
using UnityEngine;
using Xunit;

/// <summary>The start: first run, choosing a language on the carousel, the first menu, a restart.</summary>
public class BootTests : GameRun
{
    static float Place(string flag) { return GameObject.Find(flag).GetComponent<Animation>()["JezikPrvi"].normalizedTime; }

    [Fact]
    public void FirstStartWritesTheFirstRunKeysAndCentresEnglish()
    {
        Boot();
        Assert.Equal(0, PlayerPrefs.GetInt("checkExtraCoinsDan"));
        Assert.Equal("0", PlayerPrefs.GetString("GetPast"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0.5f, Place("_en"), 3);
        // _es starts one slot left of centre: 0.5 - 0.0625 = 0.4375.
        Assert.Equal(0.5f - 0.0625f, Place("_es"), 3);
    }

    [Fact]
    public void TappingRightMovesEveryFlagOneSlotAndTheCentredOneIsChosen()
    {
        Boot();
        Engine.Tap("Dugme skrolDesno");
        Engine.Run(2);
        // One tap right shifts each flag by one slot. _es goes from 0.4375 to about 0.5, and _en
        // from 0.5 to about 0.5625, so the ranges leave some tolerance.
        Assert.InRange(Place("_es"), 0.48f, 0.51f);
        Assert.InRange(Place("_en"), 0.55f, 0.575f);
    }

    [Fact]
    public void HoldingLeftScrollsOnAndSnapsAFlagToTheCentreOnRelease()
    {
        Boot();
        Engine.Hold("Dugme skrolLevo", 2);
        // The two seconds after release give the flags time to snap; whichever flag ends up
        // centred is read from izabraniJezik.
        Engine.Run(2);
        string centred = JeziciAnimacije.izabraniJezik;
        Assert.NotEqual("_en", centred);
        Assert.InRange(Place(centred), 0.48f, 0.51f);
    }

    [Fact]
    public void ConfirmingSavesTheLanguageAndTheMenuShowsANewProfile()
    {
        Boot();
        Engine.Tap("Dugme skrolDesno");
        Engine.Run(2);
        Engine.Tap("Dugme veliko play");
        Assert.Equal("_es", PlayerPrefs.GetString("IzabraniJezik"));
        // RunUntil reports whether the Menu scene loaded within 5 seconds.
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Menu", 5));
        Engine.Run(2);
        Assert.Equal(1000, PlayerInfo.coins);
        Assert.Equal(25, PlayerInfo.energy);
        Assert.Equal(5, PlayerInfo.tokens);
        Assert.Equal(1, PlayerInfo.level);
        // A new profile name is User plus five digits whose first is 5 to 8, such as User51234.
        Assert.Matches(new Regex("^User[5-8][0-9]{4}$"), PlayerInfo.name);
        Assert.Equal("1000", Text("coinsText"));
        Assert.Equal(PlayerInfo.name, Text("PlayerName"));
        Assert.Equal(PlayerInfo.name, GameObject.Find("P4").transform.Find("name").GetComponent<TextMesh>().text);
        // Rival rows must show names that appear as element text in the NameList XML, hence the >
        // and < around each one.
        string names = Resources.Load("XMLs/NameList").ToString();
        foreach (string row in new[] { "P1", "P2", "P3", "P5", "P6" })
            Assert.Contains(">" + GameObject.Find(row).transform.Find("name").GetComponent<TextMesh>().text + "<", names);
        // Spanish was chosen, so the inventory label is in Spanish.
        Assert.Equal("Inventario", Text("InvertoryText"));
        Assert.True(GameObject.Find("IzabraniJezik").GetComponent<Renderer>().enabled);
        Assert.False(GameObject.Find("IzabraniJezik2").GetComponent<Renderer>().enabled);
        Assert.False(GameObject.Find("Slika1").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void ARestartBringsBackTheProfileAndTheLanguage()
    {
        ToMenu();
        string name = PlayerInfo.name;
        Engine.Tap("Inapp dugme");
        Engine.Run(1.5f);
        // One token costs 10 coins, so 1000 coins become 990 and 5 tokens become 6; the restart
        // must keep these values.
        Engine.Tap("buy token");
        Restart();
        Boot();
        Assert.Equal(0.5f, Place("_en"), 3);
        Engine.Tap("Dugme veliko play");
        Engine.RunUntil(() => Application.loadedLevelName == "Menu", 5);
        Engine.Run(2);
        Assert.Equal(name, PlayerInfo.name);
        Assert.Equal(990, PlayerInfo.coins);
        Assert.Equal(6, PlayerInfo.tokens);
        Assert.Equal("990", Text("coinsText"));
    }
}
