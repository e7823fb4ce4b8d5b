/*
 * Runs race rankings and the computer-controlled second racer's turn for a four-racer board game,
 * using Unity coroutines and shared Manager flags. GetCurrentPoints turns each racer's animation
 * clip and progress into one comparable track position. SortPlayers uses those positions to
 * bubble-sort the shared order array, where index 0 is the leader, and SwapPosition animates each
 * rank-marker exchange, reporting back through SwapWait. WaitForPlayer2 picks and plays the second
 * racer's move and stores it in ply2Add for the next sort. It then waits for the other racers and
 * may spend its slow or stop abilities on whoever is ahead.
 */
using System;
using System.Xml.XPath;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Manager : MonoBehaviour {
	/// <summary>
	/// Shortens player 1's trail to the time since the previous call plus half a second, so older
	/// trail points fade, then restores a 30 second trail after 0.7 seconds. The first call only
	/// records the time, because VremeIzmedju is still 0.
	/// </summary>
	IEnumerator EndTrail() {
		if (VremeIzmedju != 0) {
			player1.transform.GetChild (0).GetChild (0).GetComponentInChildren<TrailRenderer> ().time = Time.time - VremeIzmedju + 0.5f;
			yield return new WaitForSeconds (0.7f);
			player1.transform.GetChild (0).GetChild (0).GetComponentInChildren<TrailRenderer> ().time = 30f;
		}
		// Stored after the wait, so the next call measures from the end of this one.
		VremeIzmedju = Time.time;
	}
    /// <summary>
    /// Bubble-sorts racer indices by descending GetCurrentPoints, one animated swap at a time.
    /// Example with points 100, 300, 200, 50 for order 0,1,2,3: the passes give 1,0,2,3, then
    /// 1,2,0,3, and the final pass changes nothing. The comparison is strict, so tied racers keep
    /// their relative order.
    /// </summary>
    IEnumerator SortPlayers() {
        // Arrays are reference types, so newOrder is the same array as order, and each swap
        // changes order immediately.
        int[] newOrder = order;
        for (int i = 0; i < 3; i++) {
            // Walks from the last slot down to i+1, so after pass i the highest remaining score
            // has risen to slot i.
            for (int j = 3; j > i; j--) {
                if (GetCurrentPoints(newOrder[j]) > GetCurrentPoints(newOrder[j - 1])) {

                    // Started before SwapWait is set, but SwapPosition always yields at least once
                    // before clearing SwapWait. The true set on the next lines therefore cannot
                    // overwrite its false.
                    StartCoroutine(SwapPosition(newOrder[j], newOrder[j - 1], j));
                    int swap = newOrder[j];
                    newOrder[j] = newOrder[j - 1];
                    newOrder[j - 1] = swap;
                    SwapWait = true;
                    while (SwapWait) yield return null;

                }
            }
        }
        // Each racer's position is advanced by the distance stored during its turn, only after all
        // rank swaps have finished animating.
        ply1Pos += ply1Add;
        ply2Pos += ply2Add;
        ply3Pos += ply3Add;
        ply4Pos += ply4Add;
        order = newOrder;
        yield return null;
        // Cleared last, after one more frame, so code waiting on waitForSort sees the new order
        // and positions together.
        waitForSort = false;
    }

    /// <summary>
    /// Returns a racer's progress as one number. The main clip "Animacija Putanje" spans 0 to 4080,
    /// and each Precica clip maps onto its own fixed range. For example, Precica2 at normalizedTime
    /// 0.5 gives 0.5 * 315 + 1390 = 1547.5. An index outside 0 to 3 returns -1.
    /// </summary>
    float GetCurrentPoints(int which) { // 0-3 just names for the players
        string currentState = "";
        GameObject currentPlayer = null;
        switch (which) {
            case 0:
                currentState = whatAnimation;
                currentPlayer = player1;
                break;
            case 1:
                currentState = whatAnimation2;
                currentPlayer = player2;
                break;
            case 2:
                currentState = whatAnimation3;
                currentPlayer = player3;
                break;
            case 3:
                currentState = whatAnimation4;
                currentPlayer = player4;
                break;
            default:
                return -1f;
        }
        // The clip name stored in the matching whatAnimation field selects the formula. Any name
        // that is not a Precica clip falls through to the main path clip.
        if (currentState == "Precica1") return currentPlayer.GetComponent<Animation>()["Precica1"].normalizedTime * 216f + 550f;
        else if (currentState == "Precica2") return currentPlayer.GetComponent<Animation>()["Precica2"].normalizedTime * 315f + 1390f;
        else if (currentState == "Precica3") return currentPlayer.GetComponent<Animation>()["Precica3"].normalizedTime * 528f + 1990f;
        else if (currentState == "Precica4") return currentPlayer.GetComponent<Animation>()["Precica4"].normalizedTime * 110f + 3280f;
        else return currentPlayer.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f;
    }

	/// <summary>
	/// Animates two rank markers trading places. Racer a rises from slot c, and racer b drops from
	/// slot c - 1. Clip names use 1-based slot numbers: with c = 2, a plays "3 ide gore" and b
	/// plays "2 ide dole".
	/// </summary>
	IEnumerator SwapPosition(int a, int b, int c) {
		switch (a) {
			case 0:
				player1Maker.GetComponent<Animation> ().Play ((c + 1) + " ide gore");
				break;
			case 1:
				player2Maker.GetComponent<Animation> ().Play ((c + 1) + " ide gore");
				break;
			case 2:
				player3Maker.GetComponent<Animation> ().Play ((c + 1) + " ide gore");
				break;
			case 3:
				player4Maker.GetComponent<Animation> ().Play ((c + 1) + " ide gore");
				break;
		}
		// Only the descending marker's clip is waited on, so both clips are expected to finish
		// together.
		switch (b) {
			case 0:
				player1Maker.GetComponent<Animation> ().Play (c + " ide dole");
				while (player1Maker.GetComponent<Animation> ().isPlaying) yield return null;
				break;
			case 1:
				player2Maker.GetComponent<Animation> ().Play (c + " ide dole");
				while (player2Maker.GetComponent<Animation> ().isPlaying) yield return null;
				break;
			case 2:
				player3Maker.GetComponent<Animation> ().Play (c + " ide dole");
				while (player3Maker.GetComponent<Animation> ().isPlaying) yield return null;
				break;
			case 3:
				player4Maker.GetComponent<Animation> ().Play (c + " ide dole");
				while (player4Maker.GetComponent<Animation> ().isPlaying) yield return null;

				break;
		}
		// This yield guarantees at least one frame passes before SwapWait is cleared, even when b
		// is not 0 to 3.
		yield return null;
		SwapWait = false;
	}
	/// <summary>
	/// Plays one turn for the racer at index 1, whose objects are player2, player2Maker,
	/// player2Mock and player2Icon.
	/// </summary>
	IEnumerator WaitForPlayer2() {
        // Always false here, and passed unchanged to the move animation.
        bool speedLocal = false;

        bool slowDown = false;
        // The slow state is copied before the wait below, because slowee is cleared after this
        // player's move. A slow this player cast itself (skipSlow2) does not halve its own move.
        if (slowee && !skipSlow2) {
            slowDown = true;
        }
        // The self-cast exemption is used up on the first turn after casting.
        if (slowee2 && skipSlow2) {
            skipSlow2 = false;
        }

        bool stopped = false;
        // && binds tighter than ||, so the turn is skipped when stopee is set and this racer
        // leads, or is second behind racer 0.
        if (order[0] == 1 && stopee || order[0] == 0 && order[1] == 1 && stopee) {
            stopped = true;
            reverseStop2 = true;
        }

        while (playAll ) yield return null;

        // Every branch below draws the same way: a cap from 0 to 1 normally, 0 to 2 at level 5,
        // and 0 to 3 at level 10. Random.Range with int arguments excludes the upper bound. The
        // cap is redrawn each turn, so it can be 0 and block a boost.
        int maxSpeedBoosts = 0;
        if (raceRoll < 20)
            maxSpeedBoosts = UnityEngine.Random.Range(0, 2 + (PlayerInfo.level == 5 ? 1 : PlayerInfo.level == 10 ? 2 : 0));
        if (raceRoll >= 20 && raceRoll < 40)
            maxSpeedBoosts = UnityEngine.Random.Range(0, 2 + (PlayerInfo.level == 5 ? 1 : PlayerInfo.level == 10 ? 2 : 0));
        else
            maxSpeedBoosts = UnityEngine.Random.Range(0, 2 + (PlayerInfo.level == 5 ? 1 : PlayerInfo.level == 10 ? 2 : 0));
        if (!stopped) {
		// Boost chance is 10%, 20% at level 5 or 30% at level 10. It only triggers after more than
		// three questions and while fewer boosts than the cap have been used.
		if (UnityEngine.Random.Range (0, 10) < 1 + (PlayerInfo.level == 5 ? 1 : PlayerInfo.level == 10 ? 2 : 0) 
                            && speedNumber2 < maxSpeedBoosts && questionsInAGame > 3) {
            speedNumber2++;
            speed2 = true;
            player2Icon.GetComponent<Renderer>().material = IkonaSpeed;
            player2Icon.GetComponent<Renderer>().enabled = true;
            player2Icon.Play();
            player2Maker.transform.Find("speed").GetComponent<Renderer>().enabled = true;
            // Shows only the mock's "speed" child and hides its other children.
            for(int i = 0; i < player2Mock.childCount; i++) {
                if (player2Mock.GetChild(i).name == "speed")
                    player2Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else player2Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player2Mock.GetComponent<Animation>().Play();

        }
        }
        bool wait = true;
        // A stopped racer skips its move entirely and consumes stopee.
        if (stopped) {
            wait = false;
            stopee = false;
        }
        else {
        // The car's "Move" clip, named after the AuticScript state, is not started while "Kraj
        // Animacija" is playing.
        if (!player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
            player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player2.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() +" Move");
        int distance;

        // There is a 20% chance of a flat 300. That branch skips every adjustment below until the
        // slow and speed steps.
        if (UnityEngine.Random.Range(0, 100) < 20)
            distance = 300;
        else {
	            // For raceRoll below 20 the move is mostly random: 250 to 299 with 60% odds,
	            // otherwise 150 to 229. It is halved when this racer is more than 500 points ahead
	            // of racer 0.
	            if (raceRoll < 20) {
	                if (UnityEngine.Random.Range(0, 10) < 6)
	                    distance = UnityEngine.Random.Range(250, 300);
	                else
	                    distance = UnityEngine.Random.Range(150, 230);
	                if (GetCurrentPoints(0) + 500 < GetCurrentPoints(1)) distance /= 2;
	            }
	            else if (raceRoll >= 20 && raceRoll < 40) {
	                // For raceRoll 20 to 39, the move follows moveBy with a random offset and is
	                // clamped to 200 to 300. When racer 0 is ahead, the offset can be larger, and
	                // on pokusaj 4 the move gets 50 more with a floor of 220.
	                if (GetCurrentPoints(0) > GetCurrentPoints(1)) {
	                    distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-50, 80), 200, 300);
	                    if (pokusaj == 4)
	                        distance = Mathf.Clamp(distance + 50, 220, 300);
	                }
	                else
	                    distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-50, 60), 200, 300);
	            }
	            else if (GetCurrentPoints(0) > GetCurrentPoints(1)) {
	                // For higher rolls the offset range is wider. Example: moveBy 250 and an
	                // offset of 60 give 310, which is clamped to 300.
	                distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-40, 140), 200, 300);
	                if (pokusaj == 4)
	                    distance = Mathf.Clamp(distance + 50, 220, 300);
	            }
	            else
	                distance = Mathf.Clamp(moveBy + UnityEngine.Random.Range(-50, 100), 200, 300);

	            // Without the "FirstGame" preference key, the move is cut to 85%, truncated. For
	            // example, 300 becomes 255.
	            if (!PlayerPrefs.HasKey("FirstGame"))
	                distance = (int)(distance * 0.85f);
	        }

        // Slow is applied before speed, and both truncate. Example: 255 halves to 127, then a
        // boost gives 190.
        if (slowDown) {
                    distance = distance / 2;
                    reverseSlow2 = true;
                }
        if (speed2) {
            distance = (int)(distance * 1.5f);
        }
        // SortPlayers adds this to ply2Pos once ranks are re-sorted.
        ply2Add = distance;

				// If the move would carry the racer past 4080 on the main path, the camera is told
				// to look at the end.
				if (whatAnimation2 == "Animacija Putanje" && player2.GetComponent<Animation>()[whatAnimation2].normalizedTime * 4080 + distance > 4080f)
            			cameraScriptRef.LookAtEnd();

			// The callback clears wait when the move finishes, which releases the loop below.
			StartCoroutine(player2.GetComponent<Animation>().Play(whatAnimation2, distance, totalFrames2, true, speedLocal, delegate (bool what) {
                wait = false;
            },2));
            while (wait) yield return null;
        }
        // Slow and stop states are cleared after the move, so each affects exactly one turn.
        slowee2 = false;
        sloweeBot = false;
        slowee = stopee = false;
        if (!player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
            player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player2.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " idle");
        // Each racer decrements the shared counter and then waits until all others have finished
        // moving and waitForContinue is set.
        waitForOthers--;
        while (waitForOthers > 0) yield return null;

        while (!waitForContinue) yield return null;
        yield return new WaitForSeconds(0.5f);

        // The speed boost lasts only this turn's move.
        if (speed2) {
            speed2 = false;
            player2Icon.Stop();
            player2Icon.GetComponent<Renderer>().enabled = false;
            player2Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
        }
        // Slow ability: both racers are on the main path, slowPl2 is unused, racer 0 is more than
        // 300 ahead, and Random.Range(0, 10) > 2 gives 70% odds. It marks every other racer as
        // slowed for the next turn.
        if (whatAnimation == "Animacija Putanje" && whatAnimation2 == "Animacija Putanje" && slowPl2 && (int)(player1.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) > (int)(player2.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) + 300 && UnityEngine.Random.Range(0, 10) > 2) {
            slowee = true;
            // Exempts this racer from its own slow on its next turn.
            skipSlow2 = true;
            sloweeBot = true;
            slowPl2 = false;
            ply2Slow = true;
            for(int i = 0; i < player2Mock.childCount; i++) {
                if (player2Mock.GetChild(i).name == "slow")
                    player2Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else player2Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player2Mock.GetComponent<Animation>().Play();


            player1Icon.GetComponent<Renderer>().material = IkonaSlow;
            player1Icon.GetComponent<Renderer>().enabled = true;
            player1Icon.Play();
            player4Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;
            player3Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;
            player1Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;
            player3Icon.GetComponent<Renderer>().material = IkonaSlow;
            player3Icon.GetComponent<Renderer>().enabled = true;
            player3Icon.Play();
            player4Icon.GetComponent<Renderer>().material = IkonaSlow;
            player4Icon.GetComponent<Renderer>().enabled = true;
            player4Icon.Play();
                    slowee2 = true;
                    // The first slow or stop cast in a game hides the tutorial arrows, shows
                    // tutorijali[4] and restarts "Tutorial pojavljuje" from the start.
                    if (FirstSlow) {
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
        // Stop on racer 0 needs racer 0 leading and more than 800 ahead, with 60% odds. It uses
        // ply2stop and the "Loading start 1" clip rather than stopee.
        if (whatAnimation == "Animacija Putanje" && whatAnimation2 == "Animacija Putanje" && stopPl2 && order[0] == 0 && (int)(player1.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) > (int)(player2.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) + 800 && UnityEngine.Random.Range(0, 10) > 3) {
            stopPl2 = false;
            ply2stop = true;
            for(int i = 0; i < player2Mock.childCount; i++) {
                if (player2Mock.GetChild(i).name == "stop")
                    player2Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else player2Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player2Mock.GetComponent<Animation>().Play();

            player1Icon.GetComponent<Renderer>().material = IkonaStop;
            player1Icon.GetComponent<Renderer>().enabled = true;
            player1Icon.Play();
            GameObject.Find("Loading").GetComponent<Animation>().Stop();
            GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 0;
            GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = 1;
            GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
            if (FirstSlow) {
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
        // Random.Range(0, 100) > 95 accepts 96 to 99, so about 4% per turn. It requires more than
        // four questions, this racer not leading and the stop ability still held, and it targets
        // the current leader.
        if (UnityEngine.Random.Range(0, 100) > 95 && questionsInAGame > 4 && order[0] != 1 && stopPl2) {
            for (int i= 0; i < player2Mock.childCount; ++i) {
                if (player2Mock.GetChild(i).name == "stop")
                    player2Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else player2Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player2Mock.GetComponent<Animation>().Play();
            // When racer 0 leads, the stop is consumed here and flagged through ply2stop, as in
            // the block above.
            if (order[0] == 0) {
                stopPl2 = false;
                ply2stop = true;
                player1Icon.GetComponent<Renderer>().material = IkonaStop;
                GameObject.Find("Loading").GetComponent<Animation>().Stop();
                GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 0;
                GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = 1;
                GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
                player1Icon.GetComponent<Renderer>().enabled = true;
                player1Icon.Play();
                player1Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
                if (FirstSlow) {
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
            if (order[0] == 1) {
                player2Icon.GetComponent<Renderer>().material = IkonaStop;
                player2Icon.GetComponent<Renderer>().enabled = true;
                stopee = true;
                player2Icon.Play();
                player2Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
            }
            // For racers 2 and 3, the stop is flagged through stopee, and only the target's icon
            // and marker are shown.
            if (order[0] == 2) {
                player3Icon.GetComponent<Renderer>().material = IkonaStop;
                player3Icon.GetComponent<Renderer>().enabled = true;
                player3Icon.Play();
                stopee = true;
                player3Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
            }
            if (order[0] == 3) {
                player4Icon.GetComponent<Renderer>().material = IkonaStop;
                player4Icon.GetComponent<Renderer>().enabled = true;
                player4Icon.Play();
                stopee = true;
                player4Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
            }
        }
        // Stop on racer 2 when it leads by more than 800 on the main path, with 60% odds. It sets
        // stopee and shows the target's stop icon and marker.
        if (whatAnimation3 == "Animacija Putanje" && whatAnimation2 == "Animacija Putanje" && stopPl2 && order[0] == 2 && (int)(player3.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) > (int)(player2.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) + 800 && UnityEngine.Random.Range(0, 10) > 3) {
            stopee = true;
            for(int i = 0; i < player2Mock.childCount; ++i) {
                if (player2Mock.GetChild(i).name == "stop")
                    player2Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else player2Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player2Mock.GetComponent<Animation>().Play();

            player3Icon.GetComponent<Renderer>().material = IkonaStop;
            player3Icon.GetComponent<Renderer>().enabled = true;
            player3Icon.Play();
            player3Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
        }

        // Stop on racer 3 under the same 800-point gap and 60% odds as racer 2.
        if (whatAnimation4 == "Animacija Putanje" && whatAnimation2 == "Animacija Putanje" && stopPl2 && order[0] == 3 && (int)(player4.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) > (int)(player2.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080) + 800 && UnityEngine.Random.Range(0, 10) > 3) {
            stopee = true;
            for (int i = 0; i < player2Mock.childCount; ++i) {
                if (player2Mock.GetChild(i).name == "stop")
                    player2Mock.GetChild(i).GetComponent<Renderer>().enabled = true;
                else player2Mock.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            player2Mock.GetComponent<Animation>().Play();

            player4Icon.GetComponent<Renderer>().material = IkonaStop;
            player4Icon.GetComponent<Renderer>().enabled = true;
            player4Icon.Play();
            player4Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
        }
    }
}
