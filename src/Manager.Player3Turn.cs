/*
 * Runs one turn of racer 3 as a coroutine on the partial Manager. It reads the slow and stop flags
 * left by earlier turns and waits out playAll. It may then grant a speed boost, works out a move
 * distance from raceRoll, scores and moveBy, and plays that distance on the path animation until
 * its callback fires. After that it clears the one-turn effect flags, joins the waitForOthers
 * barrier, and waits for waitForContinue and half a second. Last, it may cast its own slow or
 * stop, based on position gaps on the 4080-unit track and random rolls; the flags it sets are read
 * by later turns, including its own next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Manager : MonoBehaviour
{
    IEnumerator WaitForPlayer3()
    {
        // speedLocal never changes here; it is passed to the path animation's Play as false.
        bool speedLocal = false;
        bool slowDown = false;

            // A pending slow halves this racer's move below, unless skipSlow3 shows that racer 3
            // cast the slow itself, in which case only the others are slowed.
            if (slowee && !skipSlow3)
            {
            slowDown = true;
        }
        // A slow cast sets slowee, slowee2 and skipSlow3 together, so on the next turn the halving
        // above is skipped, skipSlow3 is reset here, and the rest are cleared after that move.
        if (slowee2 && skipSlow3)
        {
            skipSlow3 = false;
        }
        bool stopped = false;
        // A pending stop (stopee) hits this racer when order[0] is 2, or when order[0] is 0 and
        // order[1] is 2; the turn then makes no move and reverseStop3 is raised.
        if(order[0] == 2 && stopee)
        {
            stopped = reverseStop3 = true;
        }else if(order[0]==0 && order[1]==2 && stopee)
        {
            stopped = reverseStop3 = true;
        }
        while (playAll)
        {
            yield return null;
        }
        // maxSpeedBoosts caps how many speed boosts this racer may take. Random.Range with ints excludes
        // the upper bound: level 5 gives 0..2, level 10 gives 0..3, and other levels give 0..1.
        int maxSpeedBoosts = 0;
        if (raceRoll>=20 && raceRoll<30 || raceRoll>=40 && raceRoll<50)
        {
            maxSpeedBoosts = UnityEngine.Random.Range(0, 2 + (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10 ? 2 : 0)));
        }
        else if (raceRoll >= 00 && raceRoll < 10 || raceRoll >= 50 && raceRoll < 60)
        {
                maxSpeedBoosts = UnityEngine.Random.Range(0, 2 + (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10 ? 2 : 0)));

        }
        else
        {
            maxSpeedBoosts = UnityEngine.Random.Range(0, 2 + (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10 ? 2 : 0)));
        }

        // A stopped racer is never given a boost.
        if (!stopped)
        {
            // The roll passes when Random.Range(0,10) is below 1, 2 or 3, so there is a 10%, 20%
            // or 30% chance by level. It also needs speedNumber3 under maxSpeedBoosts and more than 3
            // questions played.
            if (UnityEngine.Random.Range(0,10)<(1+ (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10 ? 2 : 0))) && speedNumber3<maxSpeedBoosts && questionsInAGame > 3)
            {
    
                // speedNumber3 counts boosts so far against maxSpeedBoosts; speed3 makes this move
                // 1.5 times longer and is cleared after the post-move wait.
                speedNumber3++;
                speed3 = true;
                player3Icon.GetComponent<Renderer>().material = IkonaSpeed;
                player3Icon.GetComponent<Renderer>().enabled = true;
                player3Icon.Play();
                player3Maker.transform.Find("speed").GetComponent<Renderer>().enabled = true;
                // Only the player3Mock child named "speed" is shown and the rest hidden; the slow
                // and stop casts below use the same pattern with "slow" and "stop".
                for (int i = 0; i < player3Mock.childCount; i++)
                {
                    if (player3Mock.GetChild(i).name == "speed")
                        player3Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                    else
                        player3Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
                }
                player3Mock.GetComponent<Animation>().Play();
            }
        }
        bool wait = true;
        // With wait already false the loop after the move never runs, and flow goes straight to
        // clearing the flags.
        if (stopped)
        {
            reverseStop3 = true;
            wait = false;
        }
        else
        {
            // The model switches to the move clip built from AuticScript's current state, but not
            // while "Kraj Animacija" plays, so that clip is not cut off here.
            if (!player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
                player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player3.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " Move");
            int distance;
            // One move in five is a flat 300, which skips the band logic and the FirstGame
            // scaling; slow and speed still apply to it.
            if (UnityEngine.Random.Range(0, 100) < 20)
            {
                distance = 300;
            }
            else
            {


                // Int Random.Range excludes its top value: 60% of the time 250..299, otherwise
                // 150..229.
                if (raceRoll>=20 && raceRoll <30 || raceRoll>=40 && raceRoll<50)
                {
                    if (UnityEngine.Random.Range(0, 10) < 6)
                    {
                        distance = UnityEngine.Random.Range(250, 300);

                    }
                    else
                    {
                        distance = UnityEngine.Random.Range(150, 230);

                    }
                    // The move is halved when points(1) beats points(0) by more than 500, e.g. 260
                    // becomes 130.
                    if(GetCurrentPoints(0) + 500 < GetCurrentPoints(1))
                    {
                        distance /= 2;
                    }
                }
                else if (raceRoll>=00 && raceRoll<10 || raceRoll >= 50 && raceRoll < 60)
                {
                    // In this band the move follows moveBy plus noise, clamped to 200..300; e.g.
                    // moveBy 240 with a roll of -50 gives 190, which clamps to 200.
                    if (GetCurrentPoints(0) > GetCurrentPoints(2))
                    {
                        distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-50, 80), 200, 300);
                        // When pokusaj is 4 and points(0) leads, 50 is added with a floor of 220:
                        // 280 becomes 330 and clamps to 300.
                        if (pokusaj == 4)
                        {
                            distance = Mathf.Clamp(distance + 50, 220, 300);
                        }

                    }
                    else
                    { distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-50, 60), 200, 300); }



                }
                else if (GetCurrentPoints(0) > GetCurrentPoints(2))
                {
                    // The remaining raceRoll values use wider noise, -40..139, when points(0)
                    // exceeds points(2), with the same pokusaj bonus.
                    distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-40, 140), 200, 300);
                    if (pokusaj == 4)
                    {
                        distance = Mathf.Clamp(distance + 50, 220, 300);
                    }

                }
                else
                {
                    // Otherwise the noise is -50..99, still clamped to 200..300; e.g. moveBy 230
                    // with 90 gives 320, clamped to 300.
                    distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-50,100), 200, 300);
                }

                // Without the "FirstGame" key in PlayerPrefs the band distance drops to 85% and is
                // truncated, e.g. 300 becomes 255.
                if (!PlayerPrefs.HasKey("FirstGame"))
                    distance = (int)(distance* 0.85f);
            }
            // Slow is applied before speed, so both together on 300 give 150 and then 225.
            if (slowDown)
            {
                distance /= 2;
                reverseSlow3 = true;
            }
            if (speed3)
            {
                distance = (int)(distance * 1.5f);
            }
            // ply3Add stores the final distance after slow and speed.
            ply3Add = distance;
            // The track spans 4080 units of normalizedTime. If the current position plus distance
            // passes 4080, this move reaches the end, so the camera turns to the finish.
            if ((whatAnimation3=="Animacija Putanje") && (player3.GetComponent<Animation>()[whatAnimation3].normalizedTime * 4080f + distance) > 4080f)
            {
                cameraScriptRef.LookAtEnd();
            }
            // This Play returns an enumerator run as its own coroutine and takes the clip name,
            // distance, total frames and this racer's number 3; its callback is the only thing
            // here that clears wait.
            StartCoroutine(player3.GetComponent<Animation>().Play(whatAnimation3,distance, totalFrames3,true,speedLocal, (what) => {
                wait = false;
                return;

            }, 3));
            // The turn does not go on until that callback has fired.
            while (wait)
                yield return null;
        }
        // These flags are read at the start of a turn, so clearing them here ends slow and stop
        // effects after one move; flags set by this turn's casts below come after this point and
        // last into the next turn.
        sloweeBot = false;
        stopee = slowee = false;
        slowee2 = false;
        if (!player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
            player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player3.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " idle");

        // waitForOthers is shared, so decrementing it and then waiting for it to reach zero or
        // below makes a barrier: the turn holds until the counter is brought down to zero.
        waitForOthers--;
        while (waitForOthers > 0)
            yield return null;

        // After the barrier the turn waits for waitForContinue and a further half second before
        // ending the boost and trying casts.
        while (!waitForContinue)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        // The boost lasts for one move only; its icon and marker are hidden here.
        if (speed3)
        {
            speed3 = false;
            player3Icon.Stop();
            player3Icon.GetComponent<Renderer>().enabled = false;
            player3Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;

        }
        // Slow cast: player 1 and racer 3 both on the path clip, slowPl3 still unused, player 1
        // more than 600 units ahead, and Range(0,10) above 5, which is 4 of 10 values, so 40%.
        // E.g. positions 0.5 and 0.3 give 2040 against 1224 + 600 = 1824, so it qualifies.
        if (whatAnimation=="Animacija Putanje" && whatAnimation3 == "Animacija Putanje" && slowPl3 && (int)(player1.GetComponent<Animation>()["Animacija Putanje"].normalizedTime*4080) > (int)(player3.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080)+600  && UnityEngine.Random.Range(0, 10) > 5)
        {
            slowPl3 = false;
            ply3Slow = true;
            slowee = true;
            // The reverseSlow flags of the three targets are reset, while skipSlow3 spares racer 3
            // from its own slow on its next turn.
            reverseSlow1 = reverseSlow2 = reverseSlow4 = false;
            skipSlow3 = true;
            sloweeBot = true;
            for (int i = 0; i < player3Mock.childCount; i++)
            {
                if (player3Mock.GetChild(i).name == "slow")
                    player3Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else
                    player3Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player3Mock.GetComponent<Animation>().Play();
            // Slow icons and markers are shown on players 1, 2 and 4, the racers the slow is aimed
            // at.
            player2Icon.GetComponent<Renderer>().material = IkonaSlow;
            player2Icon.GetComponent<Renderer>().enabled = true;
            player2Icon.Play();
            player2Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;
            player4Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;
            player1Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;
            player4Icon.GetComponent<Renderer>().material = IkonaSlow;
            player4Icon.GetComponent<Renderer>().enabled = true;
            player4Icon.Play();
            player1Icon.GetComponent<Renderer>().material = IkonaSlow;
            player1Icon.GetComponent<Renderer>().enabled = true;
            player1Icon.Play();
            // The first slow or stop of the game switches the tutorial to tutorijali[4], hides its
            // arrows and replays "Tutorial pojavljuje" from the start at normal speed; the same
            // block repeats in the stop casts below.
            if (FirstSlow)
            {
                FirstSlow = false;
                stopTutorialSlow = true;
                GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Tutorial text").transform.parent.localPosition = new Vector3 (0, 0f, 6.92f);


                GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = false;
                GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[4];
                GameObject.Find("Tutorial text").GetComponent<Animation>().Stop();
                GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
                GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = 1f;
                GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 0;
                GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");
            }
            // slowee2 pairs with skipSlow3 so that the next turn resets skipSlow3.
            slowee2 = true;
            
        }
        // Stop cast on player 1: only when order[0] is 0, player 1 is more than 300 units ahead
        // and Range(0,10) is above 3, so 60%; it uses ply3stop rather than stopee and clears
        // stopPl3.
        if (whatAnimation == "Animacija Putanje" && whatAnimation3 == "Animacija Putanje" && stopPl3 && order[0] == 0 &&(int)(player1.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) > (int)(player3.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) + 300 && UnityEngine.Random.Range(0, 10) > 3)
        {
            stopPl3 = false;
            ply3stop = true;
            for (int i = 0; i < player3Mock.childCount; i++)
            {
                if (player3Mock.GetChild(i).name == "stop")
                    player3Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else
                    player3Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player3Mock.GetComponent<Animation>().Play();
            player1Icon.GetComponent<Renderer>().material = IkonaStop;
            // "Loading start 1" is stopped, rewound to 0 and set to speed 1 before playing, so it
            // starts over even if it was running.
            GameObject.Find("Loading").GetComponent<Animation>().Stop();
            GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 0;
            GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = 1f;
            GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
            player1Icon.GetComponent<Renderer>().enabled = true;
            player1Icon.Play();
            if (FirstSlow)
            {
                FirstSlow = false;
                stopTutorialSlow = true;
                GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Tutorial text").transform.parent.localPosition = new Vector3(0, 0f, 6.92f);


                GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = false;
                GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = false;
                GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[4];
                GameObject.Find("Tutorial text").GetComponent<Animation>().Stop();
                GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
                GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = 1f;
                GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 0;
                GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");
            }

        }

        // Random stop: Range(0,100) above 95 is 96..99, so 4%, after more than 4 questions, when
        // order[0] isn't 2 and stopPl3 still holds; the target follows order[0].
        if (UnityEngine.Random.Range(0,100) > 95 && questionsInAGame > 4 && order[0]!=2 && stopPl3)
        {
            for (int i = 0; i < player3Mock.childCount; i++)
            {
                if (player3Mock.GetChild(i).name == "stop")
                    player3Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else
                    player3Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player3Mock.GetComponent<Animation>().Play();
            // Target 0 is handled like the cast above, plus its "stop" marker.
            if (order[0] == 0)
            {
                stopPl3 = false;
                ply3stop = true;
                player1Icon.GetComponent<Renderer>().material = IkonaStop;
                GameObject.Find("Loading").GetComponent<Animation>().Stop();
                GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 0;
                GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = 1f;
                GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
                player1Icon.GetComponent<Renderer>().enabled = true;
                player1Icon.Play();
                if (FirstSlow)
                {
                    FirstSlow = false;
                    stopTutorialSlow = true;
                    GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("Tutorial text").transform.parent.localPosition = new Vector3(0, 0f, 6.92f);


                    GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[4];
                    GameObject.Find("Tutorial text").GetComponent<Animation>().Stop();
                    GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
                    GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = 1f;
                    GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 0;
                    GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");
                }
                player1Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
            }
            // Targets 1 and 3 are stopped through stopee, which the start of a turn reads, and
            // their stop icon and marker are shown.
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
            if (order[0] == 3)
            {
                player4Icon.GetComponent<Renderer>().material = IkonaStop;
                player4Icon.GetComponent<Renderer>().enabled = true;
                player4Icon.Play();
                stopee = true;
                player4Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
            }
        }

        // When order[0] is 1 and player 2 leads this racer by more than 800 units, there is a 60%
        // roll to stop player 2.
        if (whatAnimation2 == "Animacija Putanje" && whatAnimation3 == "Animacija Putanje" && stopPl3 && order[0] == 1 && (int)(player2.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) > (int)(player3.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) + 800 && UnityEngine.Random.Range(0, 10) > 3)
        {
            stopee = true;
            for (int i = 0; i < player3Mock.childCount; i++)
            {
                if (player3Mock.GetChild(i).name == "stop")
                    player3Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else
                    player3Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player3Mock.GetComponent<Animation>().Play();
            player2Icon.GetComponent<Renderer>().material = IkonaStop;
            player2Icon.GetComponent<Renderer>().enabled = true;
            player2Icon.Play();
            player2Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;

        }
        // Mirrors the player 2 case for player 4: order[0] is 3, player 4 leads by more than 800
        // units, and the roll passes 60% of the time.
        if (whatAnimation4 == "Animacija Putanje" && whatAnimation3 == "Animacija Putanje" && stopPl3 && order[0] == 3 && (int)(player4.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) > (int)(player3.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) + 800 && UnityEngine.Random.Range(0, 10) > 3)
        {
            stopee = true;
            for (int i = 0; i < player3Mock.childCount; i++)
            {
                if (player3Mock.GetChild(i).name == "stop")
                    player3Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else
                    player3Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player3Mock.GetComponent<Animation>().Play();
            player4Icon.GetComponent<Renderer>().material = IkonaStop;
            player4Icon.GetComponent<Renderer>().enabled = true;
            player4Icon.Play();
            player4Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
        }
    }
}
