/*
 * Runs player 4's computer-driven turn as a coroutine on the shared Manager. It first reads slow
 * and stop flags left by earlier turns. It may roll a speed boost, then picks a random move
 * distance from the raceRoll band, the players' points, pokusaj and the level, and plays the path
 * animation until its callback reports completion. It then joins the other movers at the
 * waitForOthers countdown and waits for waitForContinue. Last, it may cast a slow or stop on
 * another player by setting shared flags such as slowee, stopee and ply4stop, which the next turns
 * read at their start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.SceneManagement;

public partial class Manager : MonoBehaviour
{
    IEnumerator WaitForPlayer4()
    {
        // Stays false here and is passed unchanged to the path animation call.
        bool speedLocal = false;

        // True means this move's distance is halved further down, and reverseSlow4 is raised.
        bool slowDown = false;

        // A slow set on an earlier turn halves this move, unless player 4 cast it itself.
        if (slowee && !skipSlow4)
            slowDown = true;

        // A second slow flag with the same rule: skipSlow4 exempts player 4 from either one.
        if (slowee2)
            if (!skipSlow4)
                slowDown = true;


        // The exemption covers a single turn only, so it is reset as soon as it has been read.
        skipSlow4 = false;

        // When stopped, the turn skips its whole move but still clears flags and counts off in
        // waitForOthers, so the other movers are not held up.
        bool stopped = false;

        // A pending stop hits player index 3 when it is first in order, or when index 0 is first
        // and index 3 is second.
        if ((order[0] == 3 && stopee) || (order[0] == 0 && order[1] == 3 && stopee))
        {
            stopped = true;
            reverseStop4 = true;
        }

        // Nothing is rolled until playAll clears, so the move never starts while that flag is set.
        while (playAll)
            yield return null;

        // Caps speedNumber4. In every raceRoll band the cap is Random.Range(0, 2 + bonus) with an
        // exclusive top, where the bonus is 1 at level 5, 2 at level 10 and otherwise 0. That
        // gives 0–1 normally, 0–2 at level 5 and 0–3 at level 10. A roll of 0 blocks any boost
        // this turn.
        int maxSpeedBoosts = 0;

        if ((raceRoll >= 30 && raceRoll < 40) || (raceRoll >= 50 && raceRoll < 60))
            maxSpeedBoosts = UnityEngine.Random.Range(0, 2 + (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10) ? 2 : 0));
        else if ((raceRoll >= 10 && raceRoll < 20) || (raceRoll >= 40 && raceRoll < 50))
            maxSpeedBoosts = UnityEngine.Random.Range(0, 2 + (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10) ? 2 : 0));
        else
            maxSpeedBoosts = UnityEngine.Random.Range(0, 2 + (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10) ? 2 : 0));

        // A stopped player cannot pick up a speed boost.
        if (!stopped)
        {
            // The base chance is 1 in 10, rising to 2 in 10 at level 5 and 3 in 10 at level 10. It
            // also needs the per-game count to be under this turn's rolled cap, and more than 3
            // questions played.
            if ((UnityEngine.Random.Range(0, 10) < 1 + (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10) ? 2 : 0)) && (speedNumber4 < maxSpeedBoosts) && questionsInAGame > 3)
            {
                speedNumber4++;
                // Read below to multiply the distance by 1.5, and cleared after the turn ends.
                speed4 = true;

                player4Icon.GetComponent<Renderer>().material = IkonaSpeed;
                player4Icon.GetComponent<Renderer>().enabled = true;
                player4Icon.Play();

                player4Maker.transform.Find("speed").GetComponent<Renderer>().enabled = true;

                // Shows only the child named "speed" on player4Mock and hides every other child,
                // so the mock plays just the matching effect.
                for (int a = 0; a < player4Mock.childCount; a++)
                {
                    if (player4Mock.GetChild(a).name == "speed")
                    {
                        player4Mock.GetChild(a).GetComponent<Renderer>().enabled = true;
                    }
                    else
                    {
                        player4Mock.GetChild(a).GetComponent<Renderer>().enabled = false;
                    }
                }

                player4Mock.GetComponent<Animation>().Play();
            }
        }

        bool wait = true;

        // A stopped turn clears wait at once, so the wait loop further down never runs for it.
        if (stopped)
        {
            reverseStop4 = true;
            wait = false;
        }
        else
        {
            // Builds the clip name from AuticScript's current state plus " Move". It is skipped
            // while "Kraj Animacija" is playing, so that clip is not cut off.
            if (!player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
                player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player4.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " Move"); 

            int distance;

            // There is a 20% chance of a flat 300. That branch skips the FirstGame reduction
            // applied further down in the else.
            if (UnityEngine.Random.Range(0, 100) < 20)
            {
                distance = 300;
            }
            else
            {
                if ((raceRoll >= 30 && raceRoll < 40) || (raceRoll >= 50 && raceRoll < 60)) // dovoljno da doda ako ispere
                {
                    if (UnityEngine.Random.Range(0, 10) < 6) // za ispere, sansa u neku ruku
                        distance = UnityEngine.Random.Range(250, 300);
                    else // kada nije u radijusu ispere
                        distance = UnityEngine.Random.Range(150, 230);

                    // Example: with 1000 points at index 0 and 1600 at index 1, 1500 < 1600 holds,
                    // so a 260 roll becomes 130 by integer division.
                    if (GetCurrentPoints(0) + 500 < GetCurrentPoints(1)) // ako nije sto let naprateno u odnosu na 2og
                        distance /= 2;
                }

                else if ((raceRoll >= 10 && raceRoll < 20) || (raceRoll >= 40 && raceRoll < 50))
                {
                    if (GetCurrentPoints(0) > GetCurrentPoints(2))
                    {
                        // The result is moveBy plus -50 to 79, clamped to 200–300. Example: moveBy
                        // 180 with a roll of -20 gives 160, which is raised to 200.
                        distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-50, 80), 200, 300);

                        // On the pokusaj value 4, 50 is added and the floor rises to 220. Example:
                        // 280 becomes 330, which is clamped to 300.
                        if (pokusaj == 4)
                            distance = Mathf.Clamp(distance + 50, 220, 300);
                    }
                    else
                    {
                        // When index 0 does not lead index 2, the upper spread is narrower (-50 to
                        // 59) and there is no pokusaj bonus.
                        distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-50, 60), 200, 300);
                    }
                }
                else
                {
                    if (GetCurrentPoints(0) > GetCurrentPoints(2))
                    {
                        // Widest spread, -40 to 139, used when player index 0 is ahead of index 2
                        // outside the bands above.
                        distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-40, 140), 200, 300);

                        if (pokusaj == 4)
                            distance = Mathf.Clamp(distance + 50, 220, 300);
                    }
                    else
                    {
                        // Same fallback shape as the other band: -50 to 99, clamped to 200–300,
                        // with no pokusaj bonus.
                        distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-50, 100), 200, 300);
                    }
                }

                // Until the "FirstGame" preference key exists, rolled moves are cut to 85% and
                // truncated. Example: 260 becomes 221.
                if (!PlayerPrefs.HasKey("FirstGame"))
                    distance = (int)(distance * .85f);
            }

           

            // The slow is applied before the boost, and both truncate. Example: 251 / 2 = 125,
            // then 125 × 1.5 = 187.5, which becomes 187.
            if (slowDown)
            {
                distance /= 2;
                reverseSlow4 = true;
            }

            if (speed4)
                distance = (int)(distance * 1.5f);

            // Records the final distance, after every modifier, in ply4Add.
            ply4Add = distance;

            // The path clip's normalizedTime times 4080 is the car's position in the same units as
            // distance. If this move would pass 4080, the camera is told to look at the end before
            // the move plays.
            if (whatAnimation4 == "Animacija Putanje")
            {
                if (player4.GetComponent<Animation>()[whatAnimation4].normalizedTime * 4080 + distance > 4080)
                    cameraScriptRef.LookAtEnd();
            }

            // The move runs as its own coroutine. Its completion callback clears wait, and the
            // loop below yields one frame at a time until that happens.
            StartCoroutine(player4.GetComponent<Animation>().Play(whatAnimation4, distance, totalFrames4, true, speedLocal, what =>
            {
                wait = false;
            }, 4));

            while (wait)
                yield return null;
        }

        // Pending slows and stops are consumed here after player 4 has moved or been stopped, so
        // each one affects only the turns that run before this point.
        slowee = stopee = false;
        sloweeBot = false;

        slowee2 = false;

        // Returns the car model to its " idle" clip after the move, again leaving "Kraj Animacija"
        // untouched.
        if (!player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
            player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player4.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " idle");

        // waitForOthers is a shared countdown. This turn counts itself off, then yields until the
        // count reaches zero.
        waitForOthers--;
        while (waitForOthers > 0)
            yield return null;


        // After all movers finish, the turn still waits for waitForContinue and then half a second
        // before any power-up effects.
        while (!waitForContinue)
            yield return null;

        yield return new WaitForSeconds(0.5f);

        // The boost lasts one move: the flag, the icon and the maker's "speed" renderer are all
        // cleared here.
        if (speed4)
        {
            speed4 = false;
            player4Icon.Stop();
            player4Icon.GetComponent<Renderer>().enabled = false;

            player4Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
        }

        // Casting a slow needs both player 1 (whatAnimation) and player 4 on "Animacija Putanje",
        // and slowPl4 still available.
        if (whatAnimation == "Animacija Putanje")
        {
            if (whatAnimation4 == "Animacija Putanje")
            {
                if (slowPl4)
                {
                    // Positions are truncated to ints before comparing. Example: player 1 at 0.5
                    // gives 2040, and player 4 at 0.4 gives 1632, plus 300 is 1932, so the slow is
                    // eligible.
                    if ((int)(player1.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f) > (int)(player4.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f) + 300)
                    {
                        // Random.Range(0, 10) > 5 passes for 6–9, a 40% chance.
                        if (UnityEngine.Random.Range(0, 10) > 5)
                        {
                            // slowee and slowee2 slow the other players on their next moves.
                            // skipSlow4 keeps player 4 from being slowed by its own cast. Clearing
                            // slowPl4 makes this a one-time use until that flag is set again.
                            slowee = true;
                            reverseSlow1 = reverseSlow2 = reverseSlow3 = false;
                            skipSlow4 = true;
                            sloweeBot = true;
                            slowPl4 = false;
                            ply4Slow = true;

                            for (int c = 0; c < player4Mock.childCount; c++)
                            {
                                if (player4Mock.GetChild(c).name == "slow")
                                {
                                    player4Mock.GetChild(c).GetComponent<Renderer>().enabled = true;
                                }
                                else
                                {
                                    player4Mock.GetChild(c).GetComponent<Renderer>().enabled = false;
                                }
                            }

                            player4Mock.GetComponent<Animation>().Play();

                            player1Icon.GetComponent<Renderer>().material = IkonaSlow;
                            player1Icon.GetComponent<Renderer>().enabled = true;
                            player1Icon.Play();

                            // Shown only the first time a slow or stop is cast. It hides the
                            // tutorial arrows, moves the text panel, swaps in tutorijali[4], and
                            // restarts "Tutorial pojavljuje" from the start at normal speed.
                            if (FirstSlow)
                            {
                                FirstSlow = false;
                                stopTutorialSlow = true;

                                GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
                                GameObject.Find("Tutorial text").transform.parent.localPosition = new Vector3(0, 0, 6.92f);
                                GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = false;
                                GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = false;
                                GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = false;

                                GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[4];

                                GameObject.Find("Tutorial text").GetComponent<Animation>().Stop();

                                GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);

                                GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = 1;
                                GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 0;
                                GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");
                            }

                            // Every player except 4 gets the slow marker and icon, matching the
                            // flags set above.
                            player2Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;
                            player3Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;
                            player1Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;

                            player2Icon.GetComponent<Renderer>().material = IkonaSlow;
                            player2Icon.GetComponent<Renderer>().enabled = true;
                            player2Icon.Play();

                            player3Icon.GetComponent<Renderer>().material = IkonaSlow;
                            player3Icon.GetComponent<Renderer>().enabled = true;
                            player3Icon.Play();
                            slowee2 = true;
                        }
                    }
                }
            }

            if (whatAnimation4 == "Animacija Putanje")
            {
                if (stopPl4)
                {
                    // This path stops player 1, and only when index 0 is first in order and player
                    // 1 is more than 800 units ahead of player 4.
                    if (order[0] == 0)
                    {
                        if ((int)(player1.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f) > (int)(player4.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f) + 800)
                        {
                            // Random.Range(0, 10) > 3 passes for 4–9, a 60% chance.
                            if (UnityEngine.Random.Range(0, 10) > 3)
                            {
                                // The stop on player 1 goes through ply4stop rather than stopee,
                                // and "Loading start 1" is replayed from its start.
                                stopPl4 = false;
                                ply4stop = true;

                                for (int n = 0; n < player4Mock.childCount; n++)
                                {
                                    if (player4Mock.GetChild(n).name == "stop")
                                    {
                                        player4Mock.GetChild(n).GetComponent<Renderer>().enabled = true;
                                    }
                                    else
                                    {
                                        player4Mock.GetChild(n).GetComponent<Renderer>().enabled = false;
                                    }
                                }

                                player4Mock.GetComponent<Animation>().Play();

                                player1Icon.GetComponent<Renderer>().material = IkonaStop;

                                GameObject.Find("Loading").GetComponent<Animation>().Stop();
                                GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 0;
                                GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = 1;
                                GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");

                                player1Icon.GetComponent<Renderer>().enabled = true;
                                player1Icon.Play();

                                if (FirstSlow)
                                {
                                    FirstSlow = false;
                                    stopTutorialSlow = true;

                                    GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
                                    GameObject.Find("Tutorial text").transform.parent.localPosition = new Vector3(0, 0, 6.92f);
                                    GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = false;
                                    GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = false;
                                    GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = false;

                                    GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[4];

                                    GameObject.Find("Tutorial text").GetComponent<Animation>().Stop();

                                    GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);

                                    GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = 1;
                                    GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 0;
                                    GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");
                                }
                            }
                        }
                    }
                }
            }
        }

        if (whatAnimation2 == "Animacija Putanje")
        {
            if (whatAnimation4 == "Animacija Putanje")
            {
                if (stopPl4)
                {
                    // Targets player 2 only when index 1 is first in order, under the same
                    // 800-unit lead and 60% roll.
                    if (order[0] == 1)
                    {
                        if ((int)(player2.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f) > (int)(player4.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f) + 800)
                        {
                            if (UnityEngine.Random.Range(0, 10) > 3)
                            {
                                // This sets the shared stopee that the other turns check at their
                                // start.
                                stopee = true;                               

                                for (int t = 0; t < player4Mock.childCount; t++)
                                {
                                    if (player4Mock.GetChild(t).name == "stop")
                                    {
                                        player4Mock.GetChild(t).GetComponent<Renderer>().enabled = true;
                                    }
                                    else
                                    {
                                        player4Mock.GetChild(t).GetComponent<Renderer>().enabled = false;
                                    }
                                }

                                player4Mock.GetComponent<Animation>().Play();

                                player2Icon.GetComponent<Renderer>().material = IkonaStop;
                                player2Icon.GetComponent<Renderer>().enabled = true;
                                player2Icon.Play();

                                player2Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
                            }
                        }
                    }
                }
            }
        }

        if (whatAnimation3 == "Animacija Putanje")
        {
            if (whatAnimation4 == "Animacija Putanje")
            {
                if (stopPl4)
                {
                    // Targets player 3 only when index 2 is first in order, under the same
                    // 800-unit lead and 60% roll.
                    if (order[0] == 2)
                    {
                        if ((int)(player3.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f) > (int)(player4.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f) + 800)
                        {
                            if (UnityEngine.Random.Range(0, 10) > 3)
                            {
                                stopee = true;

                                for (int x = 0; x < player4Mock.childCount; x++)
                                {
                                    if (player4Mock.GetChild(x).name == "stop")
                                    {
                                        player4Mock.GetChild(x).GetComponent<Renderer>().enabled = true;
                                    }
                                    else
                                    {
                                        player4Mock.GetChild(x).GetComponent<Renderer>().enabled = false;
                                    }
                                }

                                player4Mock.GetComponent<Animation>().Play();

                                player3Icon.GetComponent<Renderer>().material = IkonaStop;
                                player3Icon.GetComponent<Renderer>().enabled = true;
                                player3Icon.Play();

                                player3Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
                            }
                        }
                    }
                }
            }
        }

        // Random.Range(0, 100) > 95 passes for 96–99, a 4% chance. It also needs more than 4
        // questions played.
        if (UnityEngine.Random.Range(0, 100) > 95 && questionsInAGame > 4)
        {
            // Player 4 never casts this stop on itself, so it is skipped whenever index 3 leads
            // the order.
            if (order[0] != 3)
            {
                // This surprise stop is gated on stopPl4 and skips the path and distance checks.
                if (stopPl4)
                {                   
                    for (int v = 0; v < player4Mock.childCount; v++)
                    {
                        if (player4Mock.GetChild(v).name == "stop")
                        {
                            player4Mock.GetChild(v).GetComponent<Renderer>().enabled = true;
                        }
                        else
                        {
                            player4Mock.GetChild(v).GetComponent<Renderer>().enabled = false;
                        }
                    }

                    player4Mock.GetComponent<Animation>().Play();

                    // The target is whoever leads order[0]. Player 1 takes the ply4stop path with
                    // the tutorial check, while players 2 and 3 go through stopee.
                    if (order[0] == 0)
                    {
                        // Only this branch clears stopPl4. The index 1 and 2 branches leave it
                        // set.
                        stopPl4 = false;
                        ply4stop = true;                    

                        player1Icon.GetComponent<Renderer>().material = IkonaStop;

                        GameObject.Find("Loading").GetComponent<Animation>().Stop();
                        GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 0;
                        GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = 1;
                        GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");

                        player1Icon.GetComponent<Renderer>().enabled = true;
                        player1Icon.Play();

                        if (FirstSlow)
                        {
                            FirstSlow = false;
                            stopTutorialSlow = true;

                            GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
                            GameObject.Find("Tutorial text").transform.parent.localPosition = new Vector3(0, 0, 6.92f);
                            GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = false;
                            GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = false;
                            GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = false;

                            GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[4];

                            GameObject.Find("Tutorial text").GetComponent<Animation>().Stop();

                            GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);

                            GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = 1;
                            GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 0;
                            GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");
                        }

                        player1Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
                    }

                    if (order[0] == 1)
                    {
                        player2Icon.GetComponent<Renderer>().material = IkonaStop;
                        player2Icon.GetComponent<Renderer>().enabled = true;
                        player2Icon.Play();
                        stopee = true;

                        player2Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
                    }

                    if (order[0] == 2)
                    {
                        player3Icon.GetComponent<Renderer>().material = IkonaStop;
                        player3Icon.GetComponent<Renderer>().enabled = true;
                        player3Icon.Play();
                        stopee = true;

                        player3Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
                    }
                }
            }
        }
    }
}
