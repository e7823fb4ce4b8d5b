/*
 * Plays seeded races end to end through RaceRun. A test enters with ToRace or ToRaceFromMenu,
 * reads the question (pitanje) and the right answer's index (tacanOdgovor) from the Manager on the
 * race camera, taps answers and power-ups, and lets PlayOn drive the race up to the prompt it
 * wants. Racer moves are checked in frames of the 4080-frame path clip through PathFrame, while
 * money, energy and experience are checked through PlayerPrefs and on-screen texts. Each seed
 * fixes one race, so ranges and rival indices such as player 2's short band hold only for the seed
 * given. The static helpers at the end map question types to saved list keys, load XML resources
 * and turn text into one line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using EngineStandIn;
using UnityEngine;
using Xunit;

/// <summary>The race's jobs, played as a player plays them (each race is seeded, so it is the same
/// race every run).</summary>
public class RaceTests : RaceRun
{
    [Fact]
    public void StartNamesThreeRivalsCountsDownAndAsksTheFirstQuestion()
    {
        ToPlay();
        var shown = new List<string>();
        // Collects each new, non-empty countdown text in order, skipping repeats of the last one,
        // until the answers come in. AnswersIn(0) adds no time of its own, so the outer 30 s is
        // the only limit.
        Assert.True(Engine.RunUntil(() =>
        {
            string n = Text("startNumber");
            if (n != "" && shown.LastOrDefault() != n) shown.Add(n);
            return AnswersIn(0);
        }, 30));
        Assert.Equal(new[] { "3", "2", "1", "Go" }, shown);
        // Rival names must come from the NameList resource and all three must differ, while slot 1
        // shows the player's own name.
        var names = Xml("XMLs/NameList").Select(n => n.InnerText).ToList();
        var rivals = new[] { Text("Player2Name"), Text("Player3Name"), Text("Player4Name") };
        Assert.All(rivals, r => Assert.Contains(r, names));
        Assert.Equal(3, rivals.Distinct().Count());
        Assert.Equal(PlayerInfo.name, Text("Player1Name"));
    }

    [Fact]
    public void AQuestionSpendsEnergyShowsItsAnswersAndTimesOutWithoutPayUntilTheRaceIsLost()
    {
        ToRace();
        // A question spends one point of the starting 25 and saves 24.
        Assert.Equal("24/25", Text("energyText"));
        Assert.Equal(24, PlayerPrefs.GetInt("energy"));
        int right = manager.tacanOdgovor + 1;
        // pitanje[2] is the right answer, and the rest follow on the next panels, wrapping after
        // 4. With the right answer on panel 3, texts 2, 3, 4 and 5 go to panels 3, 4, 1 and 2.
        for (int k = 0; k < 4; k++) Assert.Equal(OneLine(manager.pitanje[2 + k]), AnswerText((right - 1 + k) % 4 + 1));
        // With no tap, the timer runs to 0, every panel leaves and continue comes in. No coins are
        // paid and nothing counts as answered.
        Assert.True(Engine.RunUntil(() => Text("Timer") == "0", 25));
        Assert.True(Engine.RunUntil(() => Enumerable.Range(1, 4).All(i => Clips("Odgovor " + i).IsPlaying("Odgovori odlaze")), 3));
        Assert.True(ContinueIn(30));
        Assert.Equal(1000, PlayerInfo.coins);
        Assert.Equal(0, PlayerPrefs.GetInt("answeredQuestions"));

        Engine.Tap("Dugme veliko play");
        while (PlayOn(() => false, "answers", "end") == "answers") Engine.Run(22);
        Assert.Equal("+20exp", Text("Exp"));
        // A lost race gives 20 experience and counts no win, so the level stays 1.
        Assert.Equal(new[] { 20, 20, 1, 0 }, new[] { "expiriance", "totalExpiriance", "level", "gamesWon" }.Select(k => PlayerPrefs.GetInt(k)));
    }

    [Fact]
    public void RightAnswersPayByTheTryAndMoveEveryRacer()
    {
        ToRace();
        Engine.Run(0.3f);
        AnswerRight();
        // A right first try gives +10 experience and counts the answer at once. Coins come only
        // after the racers have moved.
        Assert.Equal("+10exp", Text("Exp"));
        Assert.Equal(1, PlayerPrefs.GetInt("answeredQuestions"));
        Engine.Run(0.6f);
        Engine.Tap("Dugme veliko play");   // not in yet
        // Energy still reads 24/25, so the early tap did not start a new question.
        Assert.Equal("24/25", Text("energyText"));
        Assert.True(ContinueIn(30));
        // A right first try pays 3 coins, 1000 to 1003.
        Assert.Equal(1003, PlayerPrefs.GetInt("coins"));
        Assert.Equal("1003", Text("coinsText"));
        Assert.Equal(10, PlayerPrefs.GetInt("expiriance"));
        Assert.All(Racers.Where(r => r != Racers[1]), r => Assert.InRange(PathFrame(r), 150, 300));
        Assert.InRange(PathFrame(Racers[1]), 100, 150);   // this race's band of short moves is player 2's

        Engine.Tap("Dugme veliko play");
        Assert.True(AnswersIn(10));
        Engine.Run(1.2f);
        Assert.True(GameObject.Find("Timer").GetComponent<Renderer>().enabled);
        // The wrong panel is the one after the right one, wrapping: a right answer on panel 4
        // gives (3+1)%4+1 = 1.
        int wrong = (manager.tacanOdgovor + 1) % 4 + 1;
        AnswerWrong();
        // A wrong panel leaves and counts nothing, so a second tap on it does nothing.
        Assert.True(Clips("Odgovor " + wrong).IsPlaying("Odgovori odlaze"));
        Assert.Equal(1, PlayerInfo.answeredQuestions);
        AnswerWrong();   // gone: no second try
        AnswerRight();
        // A right answer after a miss gives half: +5 experience and 2 coins (1003 to 1005), with
        // experience going from 10 to 15.
        Assert.Equal("+5exp", Text("Exp"));
        Assert.True(ContinueIn(30));
        Assert.Equal(1005, PlayerPrefs.GetInt("coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("answeredQuestions"));
        Assert.Equal(15, PlayerPrefs.GetInt("expiriance"));
    }

    [Fact]
    public void TurboAndRemoveDuringAQuestionUseTheStockThenCoins()
    {
        ToMenu();
        // Stocks are set with the menu up, before the race starts, so the race's bag reads them.
        PlayerInfo.speedUps = PlayerInfo.removeQuestion = 1;
        ToRaceFromMenu();
        // A button shows its stock while there is some, and its price with "@" once the stock is
        // 0.
        Assert.Equal("1", Label("Dugme pomoc 2x"));
        Engine.Run(0.3f);
        Engine.Tap("Dugme pomoc 2x");
        Assert.Equal(0, PlayerPrefs.GetInt("speedUps"));
        Assert.Equal("40@", Label("Dugme pomoc 2x"));
        Engine.Tap("Dugme pomoc pitanje");
        Assert.Equal(0, PlayerPrefs.GetInt("removeQuestion"));
        Assert.Equal("10@", Label("Dugme pomoc pitanje"));
        // The second removal has no stock left, so it costs 10 coins (1000 to 990). It takes away
        // two panels, never the right one.
        Engine.Tap("Dugme pomoc pitanje");
        Assert.Equal(990, PlayerPrefs.GetInt("coins"));
        var gone = Enumerable.Range(1, 4).Where(i => Clips("Odgovor " + i).IsPlaying("Odgovori odlaze")).ToList();
        Assert.Equal(2, gone.Count);
        Assert.DoesNotContain(manager.tacanOdgovor + 1, gone);
        AnswerRight();
        Assert.True(ContinueIn(30));
        Assert.InRange(PathFrame(), 400, 450);   // half as far again as a plain first-try answer
        Engine.Tap("Dugme veliko play");
        Assert.True(AnswersIn(10));
        Engine.Tap("Dugme pomoc 2x");
        // The answer paid 3 (993), and the next turbo, with no stock, costs 40, which gives 953.
        Assert.Equal(990 + 3 - 40, PlayerPrefs.GetInt("coins"));
        Assert.Equal("953", Text("coinsText"));
    }

    [Fact]
    public void SlowAndStopWhileWaitingHoldBackTheRivals()
    {
        ToMenu();
        PlayerInfo.slowDowns = 1;
        ToRaceFromMenu();
        Engine.Run(0.3f);
        AnswerRight();
        Assert.True(ContinueIn(30));
        // Positions are taken once continue is in, so the next round's moves can be measured from
        // them.
        float[] before = Racers.Select(r => PathFrame(r)).ToArray();
        // The slow uses the stock and its label turns to the price 30. The stop has no stock and
        // costs 50, 1003 to 953.
        Engine.Tap("Dugme Slow");
        Assert.Equal(0, PlayerPrefs.GetInt("slowDowns"));
        Assert.Equal("30@", Label("Dugme Slow"));
        Engine.Tap("Dugme stop");
        Assert.Equal(1003 - 50, PlayerPrefs.GetInt("coins"));
        Assert.Equal("50@", Label("Dugme stop"));
        Engine.Tap("Dugme veliko play");
        // The first call stops at the next question without answering. The second call answers it
        // and returns once continue comes in after the move.
        Assert.Equal("answers", PlayOn(() => false, "answers"));
        Assert.Equal("continue", PlayOn(() => false, "continue"));
        float[] moved = Enumerable.Range(1, 3).Select(i => PathFrame(Racers[i]) - before[i]).ToArray();
        Assert.Equal(1, moved.Count(m => m == 0));                            // the rival nearest the lead stands
        Assert.All(moved.Where(m => m != 0), m => Assert.InRange(m, 40, 150));  // the others go half way
    }

    [Theory]
    [InlineData(1, 1)]    // the race's roll (raceRoll) falls in player 2's band
    [InlineData(37, 2)]   // player 3's
    [InlineData(30, 3)]   // player 4's
    public void EachRollGivesOneRivalItsBandOfShortMoves(int seed, int rival)
    {
        // The seed fixes the race's roll. The roll picks the rival that moves only 100 to 150
        // frames on the first right answer, while the rest move 150 to 300.
        ToRace(seed: seed);
        Engine.Run(0.3f);
        AnswerRight();
        Assert.True(ContinueIn(30));
        Assert.All(Racers.Where(r => r != Racers[rival]), r => Assert.InRange(PathFrame(r), 150, 300));
        Assert.InRange(PathFrame(Racers[rival]), 100, 150);
    }

    [Fact]
    public void ARivalsSlowHalvesTheOthersNextMoveButNotItsOwn()
    {
        const int caster = 2;   // player 3 slows the others in this race
        ToMenu();
        PlayerPrefs.SetInt("FirstGame", 1);
        // Nine turbos in stock let every round use one without spending coins.
        PlayerInfo.speedUps = 9;
        ToRaceFromMenu(seed: 18);
        float[] moved;
        do
        {
            float[] before = Racers.Select(r => PathFrame(r)).ToArray();
            Engine.Run(0.3f);
            Engine.Tap("Dugme pomoc 2x");   // the player pulls ahead until a rival slows the others
            AnswerRight();
            Assert.Equal("continue", PlayOn(() => false, "continue"));
            moved = Enumerable.Range(0, 4).Select(i => PathFrame(Racers[i]) - before[i]).ToArray();
            ContinueIn(5);
            Engine.Tap("Dugme veliko play");
            Assert.Equal("answers", PlayOn(() => false, "answers"));
        } while (moved[0] > 300);
        // In that round the caster moves a full 200 to 300 frames, while the other two rivals are
        // halved to 50 to 150.
        Assert.InRange(moved[caster], 200, 300);
        Assert.All(Enumerable.Range(1, 3).Where(i => i != caster), i => Assert.InRange(moved[i], 50, 150));
    }

    [Fact]
    public void ShortcutsCostCoinsOrACompassAndRejoinTheMainPath()
    {
        ToRace();
        var player = Clips(Racers[0]);
        Assert.Equal("crossroads", PlayOn(() => false, "crossroads"));
        // With no shortcut in stock, the crossroads offers one for 50 coins.
        Assert.Equal("50@", Text("BrojPrecica"));
        int coins = PlayerInfo.coins;
        Engine.Run(1.2f);
        Engine.Tap("Prihvati");
        Assert.True(Clips("Raskrsnica").IsPlaying("Raskrsnica se spusta"));
        Assert.Equal(coins - 50, PlayerPrefs.GetInt("coins"));
        // The player's carrier switches to the shortcut clip and, when that clip ends, goes back
        // to the main path at frames 1008 to 1015.
        Assert.True(Engine.RunUntil(() => player.IsPlaying("Precica1") && player["Precica1"].normalizedTime > 0, 3));
        Assert.Equal("done", PlayOn(() => player.IsPlaying("Animacija Putanje")));
        Assert.InRange(PathFrame(), 1008, 1015);
        Assert.Equal("crossroads", PlayOn(() => false, "crossroads"));   // the compass at 1300 comes first
        // One compass picked up shows as stock 1. Accepting uses it: the stock drops to 0, coins
        // stay unchanged and the second shortcut clip plays.
        Assert.Equal(1, PlayerPrefs.GetInt("shortcuts"));
        Assert.Equal("1", Text("BrojPrecica"));
        coins = PlayerInfo.coins;
        Engine.Run(1.2f);
        Engine.Tap("Prihvati");
        Assert.Equal(0, PlayerPrefs.GetInt("shortcuts"));
        Assert.Equal(coins, PlayerInfo.coins);
        Assert.True(Engine.RunUntil(() => player.IsPlaying("Precica2"), 3));
    }

    [Fact]
    public void TheShownTokenIsPickedUpCountedAndSaved()
    {
        ToRace(seed: 2);
        var holder = GameObject.Find("zetonHolder").transform;
        // With seed 2, only the first of the three token holders has its collider on, so the
        // others cannot be picked up.
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => holder.GetChild(i).GetComponent<Collider>().enabled));
        // Picking the token up raises tokens from 5 to 6 and saves them.
        Assert.Equal("done", PlayOn(() => PlayerInfo.tokens == 6));
        Assert.InRange(PathFrame(), 1050, 1055);   // where the shown token lies
        Assert.Equal(6, PlayerPrefs.GetInt("tokens"));
    }

    [Fact]
    public void TheCasinoOpensForAProfileThatPassedItAndTheWheelSpendsATokenForAPrize()
    {
        ToMenu();
        // "kazino" is saved as 0 with the menu up. In the winning test, where the key is only set
        // during the race, the casino does not open.
        PlayerPrefs.SetInt("kazino", 0);
        ToRaceFromMenu();
        Assert.Equal("casino", PlayOn(() => false, "casino"));
        Engine.Run(1.2f);
        int tokens = PlayerInfo.tokens, shortcuts = PlayerInfo.shortcuts;
        Engine.Tap("Wheel Centar");
        // The spin takes a token on screen at once, and saves it together with the prize once the
        // spin is over.
        Assert.Equal((tokens - 1).ToString(), Text("ZetonTeks"));
        Engine.Run(4);   // the spin and its prize take 3.6 s
        Assert.Equal(tokens - 1, PlayerPrefs.GetInt("tokens"));
        Assert.Equal(shortcuts + 1, PlayerPrefs.GetInt("shortcuts"));   // the first spin ever gives a shortcut
        Assert.Equal((shortcuts + 1).ToString(), Text("BrojPrecica"));
        Engine.Tap("Aparat back");
        Assert.True(Clips("Kazino aparat nov").IsPlaying("AparatIzlazi"));
        Assert.Equal("done", PlayOn(() => PathFrame() > 3000));   // the race goes on
    }

    [Fact]
    public void EnergyComesBackEveryTwoMinutesAndIsBoughtBackWhenEmpty()
    {
        ToMenu();
        PlayerInfo.energy = 1;
        ToRaceFromMenu();
        // The race start spends the last point, 1 to 0.
        Assert.Equal("0/25", Text("energyText"));
        Engine.Run(0.3f);
        AnswerRight();
        Assert.Equal("continue", PlayOn(() => false, "continue"));
        ContinueIn(5);
        Engine.Tap("Dugme veliko play");
        Assert.True(Engine.RunUntil(() => Up("Plane 1", "SmallBuy 1"), 3));   // the small shop instead of a question
        Assert.True(GameObject.Find("buy energy2").GetComponent<Renderer>().enabled);
        Assert.False(AnswersIn(3));

        // Records each new timer text with the game time it appeared, so the moment the count runs
        // out can be found.
        var countdown = new List<(float at, string text)>();
        Assert.True(Engine.RunUntil(() =>
        {
            if (countdown.LastOrDefault().text != Text("TimerText")) countdown.Add((Time.time, Text("TimerText")));
            return PlayerInfo.energy == 1;
        }, 130));
        Assert.Equal("1/25", Text("energyText"));
        // Every shown text is minutes and seconds below 3:00.
        Assert.All(countdown, c => Assert.Matches("^[0-2]:[0-5][0-9]$", c.text));
        // A precision of 0 compares whole seconds.
        Assert.Equal(65, Time.time - countdown.Single(c => c.text == "1:05").at, 0);   // the point comes as the count runs out
        Assert.Equal("2:00", Text("TimerText"));   // and the next two minutes begin

        PlayerInfo.coins = 30;
        Engine.Tap("buy energy2");   // 2 coins a point, on top of the point the player has
        // 30 coins buy 15 points at 2 each: 1 + 15 = 16, and coins drop to 0.
        Assert.Equal(16, PlayerInfo.energy);
        Assert.Equal("16/25", Text("energyText"));
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal(16, PlayerPrefs.GetInt("energy"));
        Assert.Equal("answers", PlayOn(() => false, "answers"));
        // The next question spends one point, 16 to 15.
        Assert.Equal("15/25", Text("energyText"));
    }

    [Fact]
    public void TheRaceShopFillsTheEnergyAtTwoCoinsAMissingPoint()
    {
        ToRace();
        Assert.Equal("shop", PlayOn(() => false, "shop"));
        Engine.Run(1.2f);
        // Energy is set after the shop is up: 5 missing points at 2 coins cost 10.
        PlayerInfo.energy = 20;
        int coins = PlayerInfo.coins;
        Engine.Tap("buy energy");
        Assert.Equal(25, PlayerPrefs.GetInt("energy"));
        Assert.Equal(coins - 10, PlayerPrefs.GetInt("coins"));
        Assert.Equal("25/25", Text("energyText"));
    }

    [Fact]
    public void BackOrTheProfileButtonPausesWithTheSettingsAndBackGoesOn()
    {
        ToRace();
        Engine.Run(0.3f);
        AnswerRight();
        Assert.True(ContinueIn(30));
        var cont = GameObject.Find("Dugme veliko play");
        // Back during the race opens the profile as a pause and turns off continue's collider. The
        // profile shows the token count just as the menu's does.
        Engine.Back();
        Assert.True(Clips("Meni profil").IsPlaying("Meni profil se otvara"));
        Assert.False(cont.GetComponent<Collider>().enabled);
        Assert.Equal("5", Text("tokenNum"));
        Engine.Run(1);
        // The settings toggles work as they do in the menu and save to the same keys.
        Engine.Tap("Dugme muzika");
        Engine.Tap("Dugme sound");
        Assert.False(MenuScript.musicOn);
        Assert.False(MenuScript.soundOn);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Engine.Back();
        Assert.True(Clips("Meni profil").IsPlaying("Meni profil se zatvara"));
        Assert.True(ContinueIn(3));

        // The second profile button also pauses, this time hiding continue's renderer until "Dugme
        // back profil" shows it again.
        Engine.Tap("Dugme profil2");
        Assert.True(Clips("Meni profil").IsPlaying("Meni profil se otvara"));
        Assert.False(cont.GetComponent<Renderer>().enabled);
        Engine.Run(1);
        Engine.Tap("Dugme back profil");
        Assert.True(cont.GetComponent<Renderer>().enabled);
        Assert.True(ContinueIn(3));
        Engine.Tap("Dugme veliko play");
        Assert.True(AnswersIn(10));
    }

    [Fact]
    public void TappingARivalsMarkerTurnsTheCameraToThatRival()
    {
        ToRace();
        Engine.Run(0.3f);
        AnswerRight();
        Assert.True(ContinueIn(30));
        Engine.Tap("Plane64");
        var follow = Engine.Script<FollowScript>("Follow");
        // The tapped marker makes the follow camera zoom and aim at the first child of Racers[1]'s
        // carrier.
        Assert.True(follow.zooming);
        Assert.Same(GameObject.Find(Racers[1]).transform.GetChild(0), follow.zoom);
    }

    [Fact]
    public void LeavingTheFirstRaceSavesProgressAndItsAskedQuestionsCarryOver()
    {
        ToRace(tutorialSeen: false);
        Engine.Run(0.3f);
        AnswerRight();
        Assert.True(ContinueIn(30));
        Engine.Back();
        Engine.Run(1);
        // A first race, with the tutorial not seen, is left through back, "Dugme main" and "Yes".
        Engine.Tap("Dugme main");
        Engine.Run(1);
        Engine.Tap("Yes");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Menu", 20));
        // What was earned is saved on leaving: 1003 coins, 1 answer, 10 experience and 24 energy.
        Assert.Equal(new[] { 1003, 1, 10, 24 }, new[] { "coins", "answeredQuestions", "expiriance", "energy" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(1, PlayerPrefs.GetInt("arList"));
        var saved = QuestionLists.ToDictionary(k => k, k => PlayerPrefs.GetString(k));
        // Each list key holds ids joined by "|", for example "4|17|9".
        Assert.All(saved.Values, v => Assert.Matches(@"^\d+(\|\d+)*$", v));

        // Restart saves the preferences, and ToRace boots again on the same file, so the lists are
        // read back from what was saved.
        Restart();
        ToRace(seed: 2);
        // The list the asked question came from is "easy" plus the list name for its type: "_flag"
        // gives "easyFlagsList".
        string asked = "easy" + ListOf[manager.pitanje[0]];
        // saveLists writes the current lists into the preferences so they can be compared with the
        // earlier ones.
        Engine.Script<XMLParser>("Main Camera").saveLists();
        foreach (string key in QuestionLists.Where(k => k != asked)) Assert.Equal(saved[key], PlayerPrefs.GetString(key));
        var before = saved[asked].Split('|');
        var after = PlayerPrefs.GetString(asked).Split('|');
        Assert.Equal(before.Length - 1, after.Length);   // only the question just asked is gone
        Assert.Subset(before.ToHashSet(), after.ToHashSet());
    }

    [Fact]
    public void AllRightAnswersWinTheRaceWithCoinsExperienceAndAGift()
    {
        ToRace();
        Assert.Equal("end", PlayOn(() => false, "end", "casino"));   // the first pass by the casino only notes it
        Assert.True(PlayerPrefs.HasKey("kazino"));
        Assert.Equal("+200exp", Text("Exp"));
        Assert.Equal(PlayerInfo.name, Text("winnerName"));
        Assert.True(GameObject.Find("winnerName").GetComponent<Renderer>().enabled);
        int answered = PlayerInfo.answeredQuestions;
        // Each answer paid 3 coins and the win paid 30. With 40 answers that is 1000 + 120 + 30 =
        // 1150.
        Assert.Equal(1000 + 3 * answered + 30, PlayerInfo.coins);
        // The total is 10 per first-try answer plus 200 for the win.
        Assert.Equal(10 * answered + 200, PlayerInfo.totalExpiriance);
        Assert.Equal(new[] { 2, 50, 300 }, new[] { PlayerInfo.level, PlayerInfo.prevLevelExp, PlayerInfo.expiriance });   // 300 is level 2's full bar, not above it
        Assert.Equal(1, MenuScript.achievments[0]);

        // The gift choice stays hidden until the card is in and tapped, and that tap hides the
        // winner's name.
        Assert.True(Engine.RunUntil(() => !Clips("KRAJ kartica").isPlaying, 20));
        Assert.False(GameObject.Find("pickReward").GetComponent<Renderer>().enabled);
        Engine.Tap("KRAJ kartica");
        Engine.Run(1);
        Assert.True(GameObject.Find("pickReward").GetComponent<Renderer>().enabled);
        Assert.False(GameObject.Find("winnerName").GetComponent<Renderer>().enabled);
        int stock = Stock();
        // The first gift adds exactly one item across the six stocks.
        Engine.Tap("poklon1");
        Assert.Equal(stock + 1, Stock());
        Engine.Run(2);
        Engine.Tap("KRAJ kartica");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Menu", 20));
        Engine.Run(1);
        // Once the menu loads, the win, coins, level, experience and stock are all saved, and the
        // first achievement comes first in the "achievements" string.
        Assert.Equal(new[] { 1, PlayerInfo.coins, 2, 300, stock + 1 },
            new[] { PlayerPrefs.GetInt("gamesWon"), PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("expiriance"), SavedStock() });
        Assert.StartsWith("1|", PlayerPrefs.GetString("achievements"));
    }

    [Fact]
    public void TheFirstRaceTeachesEachStepInTurn()
    {
        ToRace(tutorialSeen: false);
        var file = Xml("XMLs/geoquiz_en/Tekst za Geografiju").Select(n => n.InnerText).ToList();
        // The steps are texts 41 and 43 to 46 of that file, read by index and made into one line.
        string[] steps = new[] { 41, 43, 44, 45, 46 }.Select(i => OneLine(file[i])).ToArray();
        Engine.Run(0.3f);
        AnswerRight();
        Assert.Equal("continue", PlayOn(() => false, "continue"));
        // Step 0 comes with the first continue, its clip playing forward.
        Assert.Equal(steps[0], Tutorial());
        Assert.True(Up("Tutorial text", "Tutorial pojavljuje"));

        ContinueIn(5);
        Engine.Tap("Dugme veliko play");
        Assert.Equal("answers", PlayOn(() => false, "answers"));
        Assert.Equal(steps[1], Tutorial());
        Engine.Run(2);
        Assert.Equal("21", Text("Timer"));   // the clock and the answers wait for a power-up
        // This tap is ignored, and the answer count stays 1 until the removal power-up is used.
        AnswerRight();
        Assert.Equal(1, PlayerInfo.answeredQuestions);
        Engine.Tap("Dugme pomoc pitanje");
        AnswerRight();
        Assert.Equal(2, PlayerInfo.answeredQuestions);

        Assert.Equal("crossroads", PlayOn(() => false, "crossroads"));
        Assert.Equal(steps[3], Tutorial());
        Engine.Run(1.2f);
        Engine.Tap("Odbaci");   // the first shortcut is taken
        // Declining does nothing here; only accepting lowers the crossroads.
        Assert.False(Clips("Raskrsnica").IsPlaying("Raskrsnica se spusta"));
        Engine.Tap("Prihvati");
        Assert.True(Clips("Raskrsnica").IsPlaying("Raskrsnica se spusta"));

        Assert.Equal("continue", PlayOn(() => false, "continue"));
        // Step 2 shows only after the crossroads, at the next continue.
        Assert.Equal(steps[2], Tutorial());
        ContinueIn(5);
        Engine.Tap("Dugme veliko play");   // continuing waits for a slow or a stop
        Assert.False(AnswersIn(4));
        Engine.Tap("Dugme Slow");
        Engine.Tap("Dugme veliko play");
        Assert.Equal("done", PlayOn(() => Tutorial() == steps[4]));   // until a rival uses one on the player
    }

    [Fact]
    public void ArabicMenuAndRaceTextsAreTurnedAround()
    {
        // The language is saved before the boot, so the menu starts in "_ar".
        PlayerPrefs.SetString("IzabraniJezik", "_ar");
        PlayerPrefs.Save();
        ToMenu();
        var parser = GameObject.Find("Main Camera").GetComponent<XMLParser>();
        // In this language texts are shown with their characters reversed, so "abc" shows as
        // "cba".
        Assert.Equal(new string(parser.retunrMenuTexts()[28].Reverse().ToArray()), Text("InvertoryText"));
        ToRaceFromMenu();
        Assert.Equal(new string(parser.retunrGameTexts()[16].Reverse().ToArray()), Text("raceTekst"));
        // The right answer's panel shows pitanje[2] reversed as well.
        Assert.Equal(new string(OneLine(manager.pitanje[2]).Reverse().ToArray()), AnswerText(manager.tacanOdgovor + 1));
    }

    [Fact]
    public void AQuestionTypeNeverComesThreeTimesInARow()
    {
        ToRace();
        var parser = Engine.Script<XMLParser>("Main Camera");
        // Draws 300 questions from the parser and keeps each one's type, its element 0.
        var types = Enumerable.Range(0, 300).Select(_ => parser.returnQuestion(1)[0]).ToList();
        // Finds the first index whose type matches the two before it. FirstOrDefault gives 0 when
        // there is none, and 0 is never a match because the range starts at 2.
        int third = Enumerable.Range(2, types.Count - 2).FirstOrDefault(i => types[i] == types[i - 1] && types[i] == types[i - 2]);
        Assert.True(third == 0, "question " + third + " is the third " + types[third] + " in a row");
    }

    /// <summary>
    /// Maps a question's type, pitanje[0], to the suffix of its saved list key.
    /// </summary>
    static readonly Dictionary<string, string> ListOf = new Dictionary<string, string>
    {
        ["_city"] = "CityList", ["_landmark"] = "LandmarksList", ["_flag"] = "FlagsList",
        ["_teritory"] = "TeritoryList", ["_language"] = "LanguageList", ["_dopuna"] = "DopunaList",
    };

    static IEnumerable<string> QuestionLists
    {
        // 3 levels × 6 types gives 18 keys, such as "easyCityList" or "hardDopunaList".
        get { return from d in new[] { "easy", "medium", "hard" } from t in ListOf.Values select d + t; }
    }

    static IEnumerable<XmlNode> Xml(string resource)
    {
        // Parses a text resource and returns the children of its first node, one node per entry.
        var doc = new XmlDocument();
        doc.LoadXml(Resources.Load(resource).ToString());
        return doc.FirstChild.ChildNodes.Cast<XmlNode>();
    }

    /// <summary>
    /// Turns each run of whitespace, line breaks included, into one space and trims, so "a\n  b "
    /// becomes "a b".
    /// </summary>
    static string OneLine(string text) { return Regex.Replace(text, @"\s+", " ").Trim(); }

    /// <summary>
    /// Made one line so that line breaks on screen do not affect the comparison with the file's
    /// steps.
    /// </summary>
    static string Tutorial() { return OneLine(Text("tutorialplayTekst")); }

    /// <summary>
    /// Sum of the six stocks in memory, so one gift shows as exactly +1.
    /// </summary>
    static int Stock() { return PlayerInfo.removeQuestion + PlayerInfo.shortcuts + PlayerInfo.slowDowns + PlayerInfo.speedUps + PlayerInfo.stops + PlayerInfo.tokens; }

    /// <summary>
    /// The same sum read from the saved keys, to check that the gift was saved.
    /// </summary>
    static int SavedStock() { return new[] { "removeQuestion", "shortcuts", "slowDowns", "speedUps", "stops", "tokens" }.Sum(k => PlayerPrefs.GetInt(k)); }

    /// <summary>The count or price a power-up button in the race's bag shows.</summary>
    static string Label(string button) { return GameObject.Find("Gameplay torba").transform.Find(button).GetComponent<TextMesh>().text; }

    /// <summary>The answer on a panel, as one line.</summary>
    static string AnswerText(int panel) { return OneLine(GameObject.Find("odgovor " + panel).transform.Find("pitanje").GetComponent<TextMesh>().text); }
}
