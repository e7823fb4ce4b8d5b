/*
 * Drives the menu scene as a player would. Each test reaches the menu through ToMenu, taps scene
 * objects by name, runs game time with Engine.Run, and then checks the static PlayerInfo and
 * MenuScript fields, the saved PlayerPrefs keys, TextMesh texts and animation states. That state
 * is static, so the tests rely on GameRun giving each one its own preferences file and on parallel
 * runs being off. Tests that need a saved value at boot, such as the rate count or the language,
 * write and save it before ToMenu. Dispose fails any test that left errors on the screen.
 */
using System;
using EngineStandIn;
using UnityEngine;
using Xunit;

/// <summary>The menu's jobs, tapped as a player taps them.</summary>
public class MenuTests : GameRun
{
    /// <summary>
    /// Tests read both whether a clip plays and its speed. A speed of 1 is the clip running
    /// forward, and -1 is the same clip played back to close what it opened.
    /// </summary>
    static Animation Clips(string name) { return GameObject.Find(name).GetComponent<Animation>(); }
    /// <summary>
    /// Tests compare by index (6, 9, 12, 15), so they hold in any language. It is called after the
    /// taps, so a language change is already in the texts it returns.
    /// </summary>
    static string[] MenuTexts() { return GameObject.Find("Main Camera").GetComponent<XMLParser>().retunrMenuTexts(); }

    [Fact]
    public void ProfileOpensWithTheInventoryAndTheLeaderboardToggles()
    {
        ToMenu();
        // Stops is set only once the menu is up, so the "3" below can only come from the profile
        // reading PlayerInfo when it opens.
        PlayerInfo.stops = 3;
        Engine.Tap("Dugme profil");
        Assert.Equal("3", Text("stopNum"));
        Assert.Equal("5", Text("tokenNum"));
        Assert.True(Clips("Meni profil").IsPlaying("Meni profil se otvara"));
        // Each Run(1) lets the clip started by the previous tap play out before the next tap
        // lands.
        Engine.Run(1);
        Engine.Tap("Dugme leaderboard");
        // The leaderboard uses one clip both ways: the first tap plays it at speed 1 and the
        // second at -1.
        Assert.Equal(1, Clips("Meni profil")["leaderBoard"].speed);
        Engine.Run(1);
        Engine.Tap("Dugme leaderboard");
        Assert.Equal(-1, Clips("Meni profil")["leaderBoard"].speed);
        Engine.Run(1);
        Engine.Tap("Dugme back profil");
        Assert.True(Clips("Meni profil").IsPlaying("Meni profil se zatvara"));
        Engine.Run(1);
        Engine.Tap("Dugme profil");
        // Engine.Back is the device's back key, and it must close the profile the same way its
        // back button does.
        Engine.Back();
        Assert.True(Clips("Meni profil").IsPlaying("Meni profil se zatvara"));
    }

    [Fact]
    public void AchievementsAndHelpButtonsShowTheirTipsInTheChosenLanguage()
    {
        ToMenu();
        Engine.Tap("Dugme achievments");
        Assert.True(Camera.main.GetComponent<Animation>().IsPlaying("Meni kamera achievements ka"));
        Engine.Run(1.5f);
        // The tip comes on a press held for half a second, not on a tap. Line breaks and outer
        // spaces are stripped before comparing, so how the holder wraps the text does not matter.
        Engine.Hold("Achievements3", 0.5f);
        Assert.Equal(MenuTexts()[15], Text("achTextHolder").Replace("\n", "").Trim());
        Engine.Tap("Dugme back");
        Assert.True(Camera.main.GetComponent<Animation>().IsPlaying("Meni kamera achievemnts od"));
        Engine.Run(1.5f);
        Engine.Tap("DugmeHelpTurbo");
        // Both help buttons write into the same holder, so the second tap replaces the first: text
        // 6 for one and text 9 for the other.
        Assert.Equal(MenuTexts()[6], Text("HelpTextHolder"));
        Engine.Tap("DugmeHelpKompas");
        Assert.Equal(MenuTexts()[9], Text("HelpTextHolder"));
    }

    [Fact]
    public void RenamingKeepsTheFirstEightLetters()
    {
        ToMenu();
        Engine.Tap("PlayerName");
        // "Magellanic" has 10 letters and only the first 8, "Magellan", are kept. The same cut
        // name goes to PlayerInfo, the saved "name" key and the label.
        Engine.Type("Magellanic");
        Assert.Equal("Magellan", PlayerInfo.name);
        Assert.Equal("Magellan", PlayerPrefs.GetString("name"));
        Assert.Equal("Magellan", Text("PlayerName"));
    }

    [Fact]
    public void OptionsArrowsChangeTheLanguageTextsAndFlagAndSaveIt()
    {
        ToMenu(betweenFlags: true);   // no language: English
        Engine.Tap("Dugme setup");
        Engine.Run(1);
        // Each arrow tap both sets the static choice and saves it, with no confirm step. Two taps
        // right land on "_de".
        Engine.Tap("Dugme skrol Desno");
        Engine.Tap("Dugme skrol Desno");
        Assert.Equal("_de", JeziciAnimacije.izabraniJezik);
        Assert.Equal("_de", PlayerPrefs.GetString("IzabraniJezik"));
        // The labels change at once, with no restart: achievement 0's title becomes menu text 12
        // of the new language.
        Assert.Equal("Inventar", Text("InvertoryText"));
        Assert.Equal(MenuTexts()[12], GameObject.Find("Achievements0").transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text);
        Assert.True(GameObject.Find("IzabraniJezik").GetComponent<Renderer>().enabled);
        // Nine taps left from "_de" reach "_po". The flag then shows on "IzabraniJezik2", and
        // "IzabraniJezik" is hidden.
        for (int i = 0; i < 9; i++) Engine.Tap("Dugme skrol Levo");
        Assert.Equal("_po", JeziciAnimacije.izabraniJezik);
        Assert.True(GameObject.Find("IzabraniJezik2").GetComponent<Renderer>().enabled);
        Assert.False(GameObject.Find("IzabraniJezik").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void MusicAndSoundButtonsFlipTheSettings()
    {
        ToMenu();
        // Each tap flips one flag and saves it at once as 1 or 0. A second tap on music brings
        // back both the flag and the saved 1, while sound stays off.
        Engine.Tap("Dugme muzika");
        Assert.False(MenuScript.musicOn);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Engine.Tap("Dugme sound");
        Assert.False(MenuScript.soundOn);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Engine.Tap("Dugme muzika");
        Assert.True(MenuScript.musicOn);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
    }

    [Fact]
    public void ShopSellsPowerUpsAndEnergyForCoinsAndOpensTheCoinPacksWhenShort()
    {
        ToMenu();
        Engine.Tap("Inapp dugme");
        Engine.Run(1.5f);
        // With 1000 coins the coin packs' collider is off, so they take no taps while the player
        // can still pay.
        Assert.False(GameObject.Find("buy coins1").GetComponent<Collider>().enabled);
        // The prices in order are 10, 10, 30, 40, 50 and 50, which is 190 in all, so 1000 drops to
        // 810. Each buy adds one to its count, and tokens go from 5 to 6.
        foreach (string item in new[] { "buy ?", "buy token", "buy slow", "buy turbo", "buy stop", "buy shortcut" }) Engine.Tap(item);
        Assert.Equal(1000 - 10 - 10 - 30 - 40 - 50 - 50, PlayerInfo.coins);
        Assert.Equal("810", Text("coinsText"));
        Assert.Equal(new[] { 1, 6, 1, 1, 1, 1 }, new[] { PlayerInfo.removeQuestion, PlayerInfo.tokens, PlayerInfo.slowDowns, PlayerInfo.speedUps, PlayerInfo.stops, PlayerInfo.shortcuts });
        Assert.Equal(810, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("shortcuts"));
        // Energy 20 of 25 is 5 points short. At 2 coins a point that costs 10, so coins go from
        // 810 to 800 and energy fills to 25.
        PlayerInfo.energy = 20;
        Engine.Tap("buy energy");
        Assert.Equal(800, PlayerInfo.coins);
        Assert.Equal("800", Text("coinsText"));
        Assert.Equal(25, PlayerPrefs.GetInt("energy"));
        // With 20 coins and energy 10, filling 15 points would cost 30, which is more than the
        // player holds. Nothing is bought, the energy button's collider goes off and the coin
        // packs' collider comes on.
        PlayerInfo.coins = 20;
        PlayerInfo.energy = 10;
        Engine.Tap("buy energy");
        Engine.Run(1);
        Assert.Equal(20, PlayerInfo.coins);
        Assert.Equal(10, PlayerInfo.energy);
        Assert.True(GameObject.Find("buy coins1").GetComponent<Collider>().enabled);
        Assert.False(GameObject.Find("buy energy").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void PackagesGiveWhatTheyHold()
    {
        ToMenu();
        Engine.Tap("Inapp paket veci");
        // The first package adds 10 to each power-up and 10 tokens, taking tokens from 5 to 15.
        Assert.Equal(new[] { 10, 10, 10, 10, 10, 15 }, new[] { PlayerInfo.shortcuts, PlayerInfo.slowDowns, PlayerInfo.stops, PlayerInfo.removeQuestion, PlayerInfo.speedUps, PlayerInfo.tokens });
        Engine.Tap("Inapp paket manji");
        // This one adds 2 each to shortcuts, question removal, turbo and tokens: 10+2=12 and
        // 15+2=17.
        Assert.Equal(new[] { 12, 12, 12, 17 }, new[] { PlayerInfo.shortcuts, PlayerInfo.removeQuestion, PlayerInfo.speedUps, PlayerInfo.tokens });
        Engine.Tap("Inapp paket manji2");
        // This one adds 5 each to shortcuts, slows, stops and tokens: 12+5=17, 10+5=15 and
        // 17+5=22. The saved token count follows.
        Assert.Equal(new[] { 17, 15, 15, 22 }, new[] { PlayerInfo.shortcuts, PlayerInfo.slowDowns, PlayerInfo.stops, PlayerInfo.tokens });
        Assert.Equal(22, PlayerPrefs.GetInt("tokens"));
        // Unlimited energy is bought once: its flag is saved as 1 and its object is removed, so
        // Find returns null.
        Engine.Tap("Inapp Energija2");
        Assert.True(PlayerInfo.unlimitedEnergy);
        Assert.Equal(1, PlayerPrefs.GetInt("unlimitedEnergy"));
        Assert.Null(GameObject.Find("Inapp Energija2"));
    }

    [Fact]
    public void ARateIsAskedOnTheFifthCountedStartAndRecorded()
    {
        // The start count is saved before the boot. The boot reads 4 and counts this start as the
        // fifth, and the fifth start asks for a rating.
        PlayerPrefs.SetInt("rateNum", 4);
        PlayerPrefs.Save();
        ToMenu();
        Assert.True(Clips("RateApp").IsPlaying("LogOff") || Clips("RateApp")["LogOff"].speed == 1);
        Engine.Tap("Dugme profil");
        // While the rate prompt is up, the menu takes no taps.
        Assert.False(Clips("Meni profil").IsPlaying("Meni profil se otvara"));
        // Rating saves "rate" as 1, writes an open-url line to the screen log and plays the
        // prompt's clip back. After that the profile opens again.
        Engine.Tap("Rate dugme");
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        Assert.Contains(Engine.Screen.Lines, l => l.StartsWith("open url: https://play.google.com/store/apps/details?id=com.Geography.Quiz.Game"));
        Assert.Equal(-1, Clips("RateApp")["LogOff"].speed);
        Engine.Tap("Dugme profil");
        Assert.True(Clips("Meni profil").IsPlaying("Meni profil se otvara"));
    }

    [Fact]
    public void PrivacyPolicyShowsTheFileAndBlocksTheMenuUntilClosed()
    {
        var menu = ToMenu();
        Engine.Tap("privacyPolicy");
        var loader = GameObject.Find("PrivacyPolicyPanel").GetComponent<PrivacyPolicyLoader>();
        // The panel is shown through its alpha, and its text, link and mail fields are filled in
        // from the loaded policy.
        Assert.Equal(1, loader.privacyPanel.alpha);
        Assert.Contains("stores your game progress", loader.privacyPolicyText.text);
        Assert.Equal("https://quizgame.example/privacy", loader.privacyPolicyLink.text);
        Assert.Equal("privacy@quizgame.example", loader.privacyPolicyEmail.text);
        // The menu stays blocked until "Policy close" sets menuClickable back to true.
        Engine.Tap("Dugme profil");
        Assert.False(Clips("Meni profil").IsPlaying("Meni profil se otvara"));
        Engine.Tap("Policy close");
        Assert.True(menu.menuClickable);
        Engine.Tap("Dugme profil");
        Assert.True(Clips("Meni profil").IsPlaying("Meni profil se otvara"));
    }

    [Fact]
    public void TheFifthTapOnTheBirdPaysACoinAndBackAsksBeforeQuitting()
    {
        ToMenu();
        // Six taps give one coin, 1000 to 1001: only the fifth tap pays, and the sixth does not
        // pay again.
        for (int i = 0; i < 6; i++) Engine.Tap("Gameplay pticica");
        Assert.Equal(1001, PlayerInfo.coins);
        // Back on the menu raises the quit question instead of quitting. "No" plays it back at -1,
        // and no quit is requested.
        Engine.Back();
        Assert.Equal(1, Clips("Disconect ikone")["LogOff"].speed);
        Engine.Tap("No");
        Assert.Equal(-1, Clips("Disconect ikone")["LogOff"].speed);
        Assert.False(Engine.QuitRequested);
        Engine.Back();
        // Energy is changed just before "Yes", so the file can only hold 7 if quitting saves the
        // preferences. The 0.5 s run lets the quit go through.
        PlayerInfo.energy = 7;
        Engine.Tap("Yes");
        Engine.Run(0.5f);
        Assert.True(Engine.QuitRequested);
        // The file stores each key as a type and a value.
        Assert.Contains("\"energy\":[\"int\",7]", System.IO.File.ReadAllText(prefsFile));
    }

    [Fact]
    public void AfterARaceTheBannerRollsInOnceAndTakesTheTapsUntilClosed()
    {
        Boot();
        // Set before play is tapped, so the menu loads as it does after a race.
        MenuScript.doShow = true;
        Engine.Tap("Dugme veliko play");
        Engine.RunUntil(() => Application.loadedLevelName == "Menu", 5);
        // Two seconds let the banner roll in at speed 1, and while it is in, the menu takes no
        // taps.
        Engine.Run(2);
        Assert.Equal(1, Clips("Baner")["Dolaze kolica"].speed);
        Engine.Tap("Dugme profil");
        Assert.False(Clips("Meni profil").IsPlaying("Meni profil se otvara"));
        // Tapping the banner writes an open-url line, sends the banner back at -1, frees the menu
        // and clears doShow, so the banner shows only once.
        Engine.Tap("BANER");
        Assert.Contains("open url: https://quizgame.example/", Engine.Screen.Lines);
        Assert.Equal(-1, Clips("Baner")["Dolaze kolica"].speed);
        Engine.Tap("Dugme profil");
        Assert.True(Clips("Meni profil").IsPlaying("Meni profil se otvara"));
        Assert.False(MenuScript.doShow);
    }

    [Fact]
    public void PlayWithNoEnergyLeftStillStartsTheRaceWithOne()
    {
        ToMenu();
        PlayerInfo.energy = 0;
        // With no energy left, the play tap itself saves 1 point so the race can start.
        Engine.Tap("Dugme veliko play");
        Assert.Equal(1, PlayerPrefs.GetInt("energy"));
        Assert.True(Engine.RunUntil(() => GameObject.Find("Intro").GetComponent<Animation>().IsPlaying("ZoomPlanet"), 5));
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Play", 5));
        // The first question spends that point within 30 s, bringing energy back to 0.
        Assert.True(Engine.RunUntil(() => PlayerInfo.energy == 0, 30));
    }
}
