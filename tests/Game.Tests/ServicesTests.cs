using System;
using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;

/// <summary>The outside services through their stand-ins: sign-in, billing, the phone's GetJar offer,
/// and the time server with the extra-coins gift it dates.</summary>
public class ServicesTests : RaceRun
{
    [Fact]
    public void FacebookLoginPutsTheSignedInNameOnTheProfile()
    {
        // The name is set before ToMenu so the sign-in answers with it, and the finally block
        // clears it so later tests see no name.
        Environment.SetEnvironmentVariable("FACEBOOK_FIRST_NAME", "Mila");
        try
        {
            ToMenu();
            Engine.Tap("Dugme face");
            Assert.Equal("Mila", PlayerInfo.name);
            Assert.Equal("Mila", PlayerPrefs.GetString("name"));
            Assert.Equal("Mila", Text("PlayerName"));
            // Slot 12 of achievments is the one a sign-in sets; the failed-login test checks that
            // it stays 0.
            Assert.Equal(1, MenuScript.achievments[12]);
            Assert.Equal(1, PlayerPrefs.GetInt("AutoLogin"));
        }
        finally { Environment.SetEnvironmentVariable("FACEBOOK_FIRST_NAME", null); }
    }

    [Fact]
    public void AFailedLoginShowsNoConnectionAndKeepsTheName()
    {
        Environment.SetEnvironmentVariable("FACEBOOK_LOGIN", "fail");
        try
        {
            ToMenu();
            string name = PlayerInfo.name;
            Engine.Tap("Dugme face");
            Assert.True(GameObject.Find("nointernet").GetComponent<Animation>().IsPlaying("NoConnection"));
            Assert.Equal(name, PlayerInfo.name);
            Assert.Equal(0, MenuScript.achievments[12]);
            // Waiting a second lets NoConnection finish before OK is tapped; OK then plays it
            // backward, which shows as a speed of -1.
            Engine.Run(1);
            Engine.Tap("OK");
            Assert.Equal(-1, GameObject.Find("nointernet").GetComponent<Animation>()["NoConnection"].speed);
        }
        finally { Environment.SetEnvironmentVariable("FACEBOOK_LOGIN", null); }
    }

    [Fact]
    public void PurchasesGrantNothingUnpaidAndTheirGoodsWhenPaid()
    {
        ToMenu();
        Engine.Tap("Inapp dugme");
        // The 1.5 seconds let the panel finish opening before the next tap.
        Engine.Run(1.5f);
        Engine.Tap("Remove ads");
        Engine.Tap("buy coins dugme");
        Engine.Run(1.5f);
        // Unpaid, the tap changes nothing: coins stay at the starting 1000, and Remove ads above
        // left removeAdds false.
        Engine.Tap("buy coins4");
        Assert.Equal(1000, PlayerInfo.coins);
        Assert.False(PlayerInfo.removeAdds);
        BillingStandIn.Paid = true;
        try
        {
            Engine.Tap("buy coins4");
            Engine.Tap("Remove ads");
        }
        finally { BillingStandIn.Paid = false; }
        // 2200 - 1000 means one paid tap on buy coins4 grants 1200 coins, and the total is saved
        // as well as held in PlayerInfo.
        Assert.Equal(2200, PlayerInfo.coins);
        Assert.Equal(2200, PlayerPrefs.GetInt("coins"));
        Assert.True(PlayerInfo.removeAdds);
        Assert.Equal(1, PlayerPrefs.GetInt("removeAdds"));
    }

    [Fact]
    public void TheGetJarOfferAsksThePhoneAndItsAnswerAddsCoins()
    {
        ToMenu();
        Engine.Tap("Inapp dugme");
        Engine.Run(1.5f);
        Engine.Tap("buy coins dugme");
        Engine.Run(1.5f);
        Engine.Tap("buy coins1");
        Assert.Contains("android: GetJar()", Engine.Screen.Lines);
        // Sending ReciveJar with "25" plays the phone's answer: 1000 + 25 gives the 1025 shown in
        // coinsText and saved.
        GameObject.Find("GetJarReciverManager").SendMessage("ReciveJar", "25");
        Assert.Equal(1025, PlayerInfo.coins);
        Assert.Equal("1025", Text("coinsText"));
        Assert.Equal(1025, PlayerPrefs.GetInt("coins"));

        Engine.Tap("Dugme back inapp");   // back to the items, then out
        Engine.Run(1);
        Engine.Tap("Dugme back inapp");
        Engine.Run(1.5f);
        ToRaceFromMenu();
        // Because PlayOn's predicate is never true, it plays on until the shop stop. Buying from
        // the race shop must ask the phone again, so two GetJar lines are expected.
        Assert.Equal("shop", PlayOn(() => false, "shop"));
        Engine.Run(1.2f);
        Engine.Tap("buy coins dugme");
        Engine.Run(1.5f);
        Engine.Tap("buy coins1");
        Assert.Equal(2, Engine.Screen.Lines.Count(l => l == "android: GetJar()"));
    }

    [Fact]
    public void BootTakesTodayFromTheTimeServerAndWithoutItGoesOn()
    {
        using (var server = new TimeServer(0))
        {
            // Pointing HTTP_PROXY at the local server lets the boot's date request be answered;
            // the second boot below runs without it.
            Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + server.Port);
            Boot();
            Engine.Run(1.5f);
            Assert.Equal(DateTime.Now.Date, JeziciAnimacije.currentDate.Date);
            Assert.False(JeziciAnimacije.cantFindConnection);
        }
        Environment.SetEnvironmentVariable("HTTP_PROXY", null);
        Boot();
        Engine.Run(1.5f);
        Assert.True(JeziciAnimacije.cantFindConnection);
        // With no server the date keeps its default value and cantFindConnection is set instead.
        Assert.Equal(default(DateTime), JeziciAnimacije.currentDate);
    }

    [Fact]
    public void TheExtraCoinsGiftOpensOnceItsTimeHasPassedAndPaysOnce()
    {
        // GetPast an hour ago with WaitForIt 1 marks the gift as due. Reaching the menu opens
        // Claimholder, resets GetPast to "0" and deletes WaitForIt.
        PlayerPrefs.SetString("GetPast", DateTime.Now.AddHours(-1).Ticks.ToString());
        PlayerPrefs.SetInt("WaitForIt", 1);
        PlayerPrefs.Save();
        using var server = new TimeServer(0);
        Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + server.Port);
        Boot();
        Engine.Run(1.5f);
        Engine.Tap("Dugme veliko play");
        Engine.RunUntil(() => Application.loadedLevelName == "Menu" && !GameObject.Find("Intro").GetComponent<Animation>().isPlaying, 10);
        Assert.True(GameObject.Find("Claimholder").GetComponent<Collider>().enabled);
        Assert.Equal("0", PlayerPrefs.GetString("GetPast"));
        Assert.False(PlayerPrefs.HasKey("WaitForIt"));
        Engine.Tap("Claimholder");
        // The second tap must pay nothing: 1000 + 50 = 1050, and the claim key is gone afterwards.
        Engine.Tap("Claimholder");
        Assert.Equal(1050, PlayerInfo.coins);
        Assert.False(PlayerPrefs.HasKey("claim"));
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("checkExtraCoinsDan"));
    }

    [Fact]
    public void SharingTheQuestionLogsInFirstThenSharesForTwoTokens()
    {
        ToRace();
        Assert.Equal("share", PlayOn(() => false, "share"));
        int tokens = PlayerInfo.tokens;
        Engine.Run(1.2f);
        Engine.Tap("faceShare");
        Assert.Contains("facebook: login (public_profile)", Engine.Screen.Lines);
        // The shared link must carry pitanje[2] of the current question.
        Assert.Contains(Engine.Screen.Lines, l => l.StartsWith("facebook: share https://quizgame.example/") && l.Contains(manager.pitanje[2]));
        Assert.Equal(tokens + 2, PlayerPrefs.GetInt("tokens"));
        // The share panel closing plays rateApp backward at speed -1.
        Assert.Equal(-1, GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].speed);
    }

    [Fact]
    public void SharingTheScoreOnTheEndCardGivesTwoTokens()
    {
        ToRace();
        Assert.Equal("end", PlayOn(() => false, "end", "casino"));
        Assert.True(Engine.RunUntil(() => !GameObject.Find("KRAJ kartica").GetComponent<Animation>().isPlaying, 20));
        Engine.Tap("KRAJ kartica");
        Engine.Run(1);
        int tokens = PlayerInfo.tokens;
        Engine.Tap("Dugme face");
        Assert.Contains("facebook: login (public_profile)", Engine.Screen.Lines);
        Assert.Equal(tokens + 2, PlayerPrefs.GetInt("tokens"));
        // The collider is disabled after sharing, so the button cannot be tapped again for more
        // tokens.
        Assert.False(GameObject.Find("Dugme face").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void PausingARaceSchedulesTheRemindersAndResumingCreditsTheMinutesAway()
    {
        using var server = new TimeServer(0);
        Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + server.Port);
        ToMenu();
        PlayerInfo.energy = 20;
        ToRaceFromMenu();
        Engine.SendToAll("OnApplicationPause", true);
        // Energy is 19 after the race entry, below full, so the full-energy reminder is scheduled.
        // The coin reminder waits 10800 seconds, the same three hours written to GetPast.
        Assert.Contains("android: sendNotification(\"Your energy is full. You can Play Now!\", 720, 1)", Engine.Screen.Lines);
        Assert.Contains("android: sendNotification(\"Your 50 extra coins are ready!\", 10800, 3)", Engine.Screen.Lines);
        Assert.Equal(1, PlayerPrefs.GetInt("WaitForIt"));
        Assert.Equal(JeziciAnimacije.currentDate.AddHours(3).Ticks.ToString(), PlayerPrefs.GetString("GetPast"));
        DateTime away = DateTime.Now.AddMinutes(-10);
        // The saved pause time is moved ten minutes back, so the resume credits 5 energy: 19 + 5 =
        // 24, one for every two minutes away.
        foreach (var (key, value) in new[] { ("year", away.Year), ("month", away.Month), ("day", away.Day), ("hours", away.Hour), ("minutes", away.Minute) })
            PlayerPrefs.SetInt(key, value);
        Engine.SendToAll("OnApplicationPause", false);
        Engine.Run(0.5f);
        Assert.Equal(19 + 5, PlayerInfo.energy);
        Assert.Equal("24/25", Text("energyText"));
        Assert.Equal(24, PlayerPrefs.GetInt("energy"));

        Environment.SetEnvironmentVariable("HTTP_PROXY", null);   // offline: the time away is unknown
        Engine.SendToAll("OnApplicationPause", true);
        Engine.SendToAll("OnApplicationPause", false);
        Engine.Run(0.5f);
        // An unchanged 24 shows that the offline resume credited nothing.
        Assert.Equal(24, PlayerPrefs.GetInt("energy"));
    }
}
