/*
 * Runs one player's move after a question is answered, as a Unity coroutine in the partial Manager
 * class. It hides the helper buttons, answers and question panel, then turns pokusaj, timerTextInt
 * and the speed1 and plyNSlow flags into a step count, moveBy. It plays the player's path
 * animation by that many steps and waits for its completion callback. It then waits on shared
 * fields (shareQuestion, waitForOthers, waitForContinue, the plyNstop flags), starts SortPlayers,
 * and either waits for the continue button or restarts setPitanje when a stop flag is raised.
 * Last, it clears the per-player slow and stop markers and resets round flags such as dontHide and
 * playAll.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public partial class Manager : MonoBehaviour {

    private IEnumerator MovePitanje()
    {
        rejtuj = false;

        // When speed1 is set, its icon and the "speed" marker are shown for the whole move. They
        // are hidden again only after the move animation has finished, before speed1 itself is
        // cleared.
        if (speed1)
        {
            player1Icon.GetComponent<Renderer>().material = IkonaSpeed;
            player1Icon.GetComponent<Renderer>().enabled = true;

            player1Icon.Play();
            player1Maker.transform.Find("speed").GetComponent<Renderer>().enabled = true;


        }

        // Hides the two helper buttons and their first two children, so they cannot be seen while
        // the move plays.
        GamePlayTorba.transform.Find("Dugme pomoc 2x").GetComponent<Renderer>().enabled = false;
        GamePlayTorba.transform.Find("Dugme pomoc pitanje").GetComponent<Renderer>().enabled = false;
        GamePlayTorba.transform.Find("Dugme pomoc 2x").GetChild(0).GetComponent<Renderer>().enabled = false;
        GamePlayTorba.transform.Find("Dugme pomoc pitanje").GetChild(0).GetComponent<Renderer>().enabled = false;
        GamePlayTorba.transform.Find("Dugme pomoc 2x").GetChild(1).GetComponent<Renderer>().enabled = false;
        GamePlayTorba.transform.Find("Dugme pomoc pitanje").GetChild(1).GetComponent<Renderer>().enabled = false;



        cameraScriptRef.FollowPlayerYes();
        // Stopping by string only affects a CountDown coroutine that was started by its string
        // name.
        StopCoroutine("CountDown");

        timer.transform.GetComponent<Renderer> () .enabled = false;

        // Removee is reset to 0 here, and nothing else in this routine reads or writes it.
        Removee = 0;

        yield return new WaitForSeconds(0.5f);

        // Turns on the player-position buttons animation and plays "igracianim" on the marker's
        // parent, half a second after the panels start closing.
        GameObject.Find("Dugmici pozicija igraca").GetComponent<Animation>().enabled = true;
        player1Maker.transform.parent.GetComponent<Animation>().Play("igracianim");

        clickAble = false;

        // This local is captured by the completion delegate passed to Play further down. The
        // routine later polls it, so it must be set before that call.
        bool wait = true;

        // dontHide skips the whole panel-hiding block. It is set back to false at the end of the
        // routine, so the skip lasts for a single call.
        if (dontHide == false)
        {


            // The zvezdice animation only plays when timerTextInt is nonzero.
            if (timerTextInt != 0)
            {

                zvezdice.GetComponent<Animation>().enabled = true;
                zvezdice.GetComponent<Animation>().Play();


            }
           
          

            // odgovori holds answer digits as characters. Each answer slot whose digit is missing
            // plays "Odgovori odlaze". For example, with odgovori "13", slots 2 and 4 leave.
            if (odgovori.Contains("1") == false)
                this.transform.Find("Odgovor").GetChild(0).GetComponent<Animation>().Play("Odgovori odlaze");

            if (odgovori.Contains("2") == false)
                this.transform.Find("Odgovor").GetChild(1).GetComponent<Animation>().Play("Odgovori odlaze");

            if (odgovori.Contains("3") == false)
                this.transform.Find("Odgovor").GetChild(2).GetComponent<Animation>().Play("Odgovori odlaze");

            // Only the fourth slot adds a 0.1 second pause, and only when that slot is leaving.
            if (odgovori.Contains("4") == false)
            {
                this.transform.Find("Odgovor").GetChild(3).GetComponent<Animation>().Play("Odgovori odlaze");
                yield return new WaitForSeconds(0.1f);

            }



          


            // Cleared once the leave animations have started, so the next question starts with an
            // empty set.
            odgovori = string.Empty;

            timer.transform.GetComponent<Renderer>().enabled = false;

            // pitanje[0] picks which question panel to close. "_flag", "_landmark" and "_teritory"
            // each have their own branch, and any other value, "_city" and "_language" among them,
            // falls through to the book panel.
            if (pitanje[0] == "_flag")
            {
                if (MenuScript.soundOn)
                    GameObject.Find("closeFlag").GetComponent<AudioSource>().Play();
                // With speed -1 and normalizedTime 1, the clip plays backwards from its end. The
                // same three steps are repeated in each branch.
                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje zastava pozadina").GetComponent<Animation>()["Pitanje zastava izlazi"].speed = -1;
                
                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje zastava pozadina").GetComponent<Animation>()["Pitanje zastava izlazi"].normalizedTime = 1;
                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje zastava pozadina").GetComponent<Animation>().Play("Pitanje zastava izlazi");
            }
            else if (pitanje[0] == "_landmark")
            {
                if (MenuScript.soundOn)
                    GameObject.Find("closePicture").GetComponent<AudioSource>().Play();

                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje slika pozadina").GetComponent<Animation>()["Pitanje slika izlazi"].speed = -1;

                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje slika pozadina").GetComponent<Animation>()["Pitanje slika izlazi"].normalizedTime = 1;
                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje slika pozadina").GetComponent<Animation>().Play("Pitanje slika izlazi");
            }
            else if (pitanje[0] == "_teritory")
            {
                if (MenuScript.soundOn)
                    GameObject.Find("closeMap").GetComponent<AudioSource>().Play();
                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje teritorija pozadina").GetComponent<Animation>()["Pitanje teritorija izlazi"].speed = -1;

                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje teritorija pozadina").GetComponent<Animation>()["Pitanje teritorija izlazi"].normalizedTime = 1;
                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje teritorija pozadina").GetComponent<Animation>().Play("Pitanje teritorija izlazi");
            }
            else
            {
                if (MenuScript.soundOn)
                    GameObject.Find("closeBook").GetComponent<AudioSource>().Play();

                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje jezik pozadina").GetComponent<Animation>()["Pitanje knjiga izlazi"].speed = -1;

                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje jezik pozadina").GetComponent<Animation>()["Pitanje knjiga izlazi"].normalizedTime = 1;
                this.transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje jezik pozadina").GetComponent<Animation>().Play("Pitanje knjiga izlazi");
            }
        }

        // Random.Range with ints excludes the maximum, so this waits either 1 or 2 whole seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1,3));

        // playAll stays false for the move. It is set back to true at the end of the routine, or
        // earlier in the stop branch.
        playAll = false;

        // Guarded so that zero never becomes a divisor. For example, pokusaj 2 adds 0.1 and
        // pokusaj 1 adds 0.2, and the result is then clamped to the range 0 to 4.
        if (pokusaj != 0)
            tezina += 0.2f / pokusaj;


        tezina = Mathf.Clamp(tezina, 0, 4);

        moveBy = 0;

        dodatniTekst = "Regular";

        // EndTrail is started by its string name, so StopCoroutine("EndTrail") can stop it.
        StartCoroutine("EndTrail");



        // pokusaj 0 means no distance, so the path animation is still called but with moveBy 0.
        if (pokusaj == 0)
        {
            moveBy = 0;

         

        }
        else
        {
            // The base of 300 drops by 60 for each attempt after the first, and is then scaled by
            // 0.7 + 0.015 × timerTextInt. For example, pokusaj 1 with timerTextInt 10 gives 300 ×
            // 0.85 = 255, and pokusaj 2 with timerTextInt 0 gives 240 × 0.7 = 168.
            moveBy = (int)((300 - (pokusaj > 1 ? 60 * (pokusaj - 1) : 0)) * (0.7f + timerTextInt * (60.0f / 4000f)));
        }

        // Speed multiplies after the base is computed. For example, 255 × 1.5 = 382.5, which
        // truncates to 382.
        if (speed1)
        {
            dodatniTekst = "Fast";
            moveBy = (int)(moveBy * 1.5f);

        }
   
        // Only the first raised slow flag among ply2Slow, ply3Slow and ply4Slow applies, so moveBy
        // is halved at most once, with integer division (382 becomes 191). The inner pokusaj > 0
        // checks always hold here. reverseSlow1 tells the cleanup at the end to hide the slow icon
        // and marker.
        if (pokusaj > 0)
        {
            if (ply2Slow)
            {
                dodatniTekst = "Slow";
                moveBy /= 2;
                ply2Slow = false;

                if (pokusaj > 0)
                {
                    player1Icon.GetComponent<Renderer>().material = IkonaSlow;
                    player1Icon.GetComponent<Renderer>().enabled = true;
                    player1Icon.Play();


                }

                player1Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;


                reverseSlow1 = true;

            }
            else if (ply3Slow)
            {
                dodatniTekst = "Slow";
                moveBy /= 2;
                ply3Slow = false;
                if (pokusaj > 0)
                {
                    player1Icon.GetComponent<Renderer>().material = IkonaSlow;
                    player1Icon.GetComponent<Renderer>().enabled = true;
                    player1Icon.Play();


                }

                reverseSlow1 = true;


                player1Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;

            }
            else if (ply4Slow)
            {
                dodatniTekst = "Slow";
                moveBy /= 2;
                ply4Slow = false;
                if (pokusaj > 0)
                {
                    player1Icon.GetComponent<Renderer>().material = IkonaSlow;
                    player1Icon.GetComponent<Renderer>().enabled = true;
                    player1Icon.Play();


                }

                reverseSlow1 = true;


                player1Maker.transform.Find("slow").GetComponent<Renderer>().enabled = true;


            }
        }
        // All three slow flags are cleared even when pokusaj is 0, so a pending slow is dropped
        // rather than carried over to the next move.
        ply2Slow = ply3Slow = ply4Slow = false;

        // achievments[10] gains moveBy × 10 until it reaches 1000000. The array is written to
        // PlayerPrefs only on the call that crosses that value, because the outer check blocks any
        // further additions.
        if (MenuScript.achievments[10] < 1000000)
        {
            MenuScript.achievments[10] += moveBy * 10;
            if (MenuScript.achievments[10] >= 1000000)
            {
                // Joins every entry with '|' and stores the result under the key "achievements".
                // Save writes it to disk at once.
                string ach = string.Empty;
                int i = 0;
                // The loop stops before the last element, so i ends on the last index. That
                // element is then appended without a trailing separator, for example "3|0|7".
                for (i = 0; i < MenuScript.achievments.Length - 1; i++)
                {
                    ach += MenuScript.achievments[i].ToString() + "|";
                }
                ach += MenuScript.achievments[i].ToString();


                PlayerPrefs.SetString("achievements", ach);
                PlayerPrefs.Save();

            }
        }


        if (MenuScript.soundOn)
        {

            
            // The sound object is found by name, as the vehicle's current state followed by
            // dodatniTekst ("Regular", "Fast" or "Slow"). The same object is looked up again later
            // to play "SoundAnimOutV".
            GameObject.Find(player1.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + dodatniTekst).GetComponent<Animation>().Play("SoundAnimInV");
            GameObject.Find(player1.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + dodatniTekst).GetComponent<AudioSource>().Play();

        }

        cameraScriptRef.FollowPlayerYes();

        // Projects the position after the move. For example, normalizedTime 0.95 gives 0.95 × 4080
        // + 255 = 4131, which is over 4080, so the camera turns to the end. The "Precica4" check
        // adds 3280 to a 110-step scale, in the same way.
        if (whatAnimation == "Animacija Putanje" && player1.GetComponent<Animation>()[whatAnimation].normalizedTime * 4080 + moveBy > 4080)
            cameraScriptRef.LookAtEnd();


        if (whatAnimation == "Precica4" && player1.GetComponent<Animation>()[whatAnimation].normalizedTime * 110 + moveBy + 3280 > 4080)
            cameraScriptRef.LookAtEnd();

		// Starts the path animation with moveBy steps out of totalFrames. Its callback clears
		// wait, which the loop below waits on.
		StartCoroutine (player1.GetComponent<Animation> ().Play (whatAnimation, moveBy, totalFrames, true, speed1, delegate(bool what) {
			wait = false;
		}, 1));
      
       

        // Keeps this move's step count in ply1Add after the animation has been started.
        ply1Add = moveBy;

        

        // The " Move" clip is only started when "Kraj Animacija" is not playing, so that clip is
        // never cut off. The " idle" switch further down uses the same guard.
        if (player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija") == false)
            player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player1.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " Move");

        shareQuestion = false;

        // Offers the share prompt at most once, while postOnce is false. It needs a first-try
        // answer, tezina above 2.5 after this move's increase, and a "_city" or "_language"
        // question.
        if (postOnce == false && pokusaj == 1 && tezina > 2.50f)
        {
            if (pitanje[0] == "_city" || pitanje[0] == "_language")
            {
                postOnce = true;
                shareQuestion = true;
                GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].normalizedTime = 0;
                GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].speed = 1;
                GameObject.Find("shareQuestion").GetComponent<Animation>().Play("rateApp");

            }
        }

        // pokusaj is reset only after moveBy, tezina and the share check have all read it.
        pokusaj = 0;


        // Holds the routine while the share prompt is up, before it waits for the move to finish.
        while (shareQuestion == true)
        {
            yield return null;
        }
        while (wait)
        {
            yield return null;
        }

        // Marks this player's move as done. The wait further down continues once waitForOthers
        // reaches zero, and the counter is set back to 4 after that.
        waitForOthers--;




        // The "Bacio turbo" animation is stopped only when playingAdds is false.
        if (GameObject.Find("Karakter telo").GetComponent<Animation>().IsPlaying("Bacio turbo"))
        {
            if(playingAdds == false)
                GameObject.Find("Karakter telo").GetComponent<Animation>().Stop();
            if (playingAdds == false)
                GameObject.Find("Karakter telo").GetComponent<Animation>().Stop();

        }


        cameraScriptRef.FollowPlayerNo();
        GameObject.Find(player1.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + dodatniTekst).GetComponent<Animation>().Play("SoundAnimOutV");
        yield return new WaitForSeconds(0.4f);
        // Unless kraj is set, all twelve vehicle engine sounds are stopped, whichever one was
        // playing.
        if (kraj == false)
        {
            VozRegular.GetComponent<AudioSource>().Stop();
            VozBrzi.GetComponent<AudioSource>().Stop();
            VozSpori.GetComponent<AudioSource>().Stop();
            AutoRegular.GetComponent<AudioSource>().Stop();
            AutoBrzi.GetComponent<AudioSource>().Stop();
            AutoSpori.GetComponent<AudioSource>().Stop();
            AvionRegular.GetComponent<AudioSource>().Stop();
            AvionBrzi.GetComponent<AudioSource>().Stop();
            AvionSpori.GetComponent<AudioSource>().Stop();
            BrodRegular.GetComponent<AudioSource>().Stop();
            BrodBrzi.GetComponent<AudioSource>().Stop();
            BrodSpori.GetComponent<AudioSource>().Stop();
        }

        if (speed1)
        {
            player1Icon.Stop();
            player1Icon.GetComponent<Renderer>().enabled = false;
            player1Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
        }

        // When questionsInAGame equals appearAt, the shop animations are played and all three coin
        // labels are set from PlayerInfo.coins. InAppOut records that this has happened.
        if (questionsInAGame == appearAt)
        {

            GameObject.Find("Prodavac telo").GetComponent<Animation>().Play("Prodavac idle");
            GameObject.Find("saloni kolica3").GetComponent<Animation>()["zavesa spusta"].normalizedTime = 0.5f;
            GameObject.Find("saloni kolica3").GetComponent<Animation>()["zavesa spusta"].speed = 0;
            GameObject.Find("saloni kolica3").GetComponent<Animation>().Play("zavesa spusta");
            GameObject.Find("Inapp kolca").GetComponent<Animation>()["Inapp Dolazi"].normalizedTime = 0;
            GameObject.Find("Inapp kolca").GetComponent<Animation>()["Inapp Dolazi"].speed = 1;
            GameObject.Find("Inapp kolca").GetComponent<Animation>().Play("Inapp Dolazi");
           
            coinsText.text = coinsText4.text = coinsText3.text = PlayerInfo.coins.ToString();
            InAppOut = true;

        }

        // Cleared only after the speed icon was hidden above, since that hiding checks speed1.
        speed1 = false;

        if (player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija") == false)
            player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player1.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " idle");


        // Runs Resources.UnloadUnusedAssets on every fourth call. After a reset the counter counts
        // 1, 2, 3, 4, and 4 is the first value over 3.
        counterUnload++;

        if(counterUnload>3)
        {
            Resources.UnloadUnusedAssets();
            counterUnload = 0;
        }
        while (waitForOthers > 0)
        {
            yield return null;
        }
        



      

        if (player1Icon.isPlaying)
        {

            Debug.Log(player1Icon.GetComponent<Renderer>().material.name);
            // Unity adds " (Instance)" to the name of a material reached through .material. A
            // match means the stop icon is still showing, so it is stopped and the "Loading start
            // 1" clip is played backwards from its end.
            if (player1Icon.GetComponent<Renderer>().material.name == "stop ikona (Instance)")
            {
                player1Icon.Stop();
                GameObject.Find("Loading").GetComponent<Animation>().Stop();
                GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 1;
                GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = -1;
                GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
            }



        }


        yield return new WaitForSeconds(1.4f);

        // waitForSort is set before SortPlayers starts, as a flag for that coroutine.
        waitForSort = true;
        StartCoroutine("SortPlayers");



        GameObject.Find(player1.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + dodatniTekst).GetComponent<Animation>().Play("SoundAnimOutV");

        yield return new WaitForSeconds(0.4f);
        if (kraj == false)
        {
            VozRegular.GetComponent<AudioSource>().Stop();
            VozBrzi.GetComponent<AudioSource>().Stop();
            VozSpori.GetComponent<AudioSource>().Stop();
            AutoRegular.GetComponent<AudioSource>().Stop();
            AutoBrzi.GetComponent<AudioSource>().Stop();
            AutoSpori.GetComponent<AudioSource>().Stop();
            AvionRegular.GetComponent<AudioSource>().Stop();
            AvionBrzi.GetComponent<AudioSource>().Stop();
            AvionSpori.GetComponent<AudioSource>().Stop();
            BrodRegular.GetComponent<AudioSource>().Stop();
            BrodBrzi.GetComponent<AudioSource>().Stop();
            BrodSpori.GetComponent<AudioSource>().Stop();
        }


        // Resets the shared counter for the next round. Each move then counts it down.
        waitForOthers = 4;

        // The "stop" markers of all four players are always hidden, but a "slow" marker is hidden
        // only when that player's reverseSlow flag is set.
        if (reverseSlow4)
        {
            player4Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;

        }


        player4Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;

        if (reverseSlow3)
        {
            player3Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;

        }


        player2Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
        player1Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;

        if (reverseSlow1)
        {
            player1Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;

        }



        if (reverseSlow2)
        {

            player2Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
        }

        player3Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;



        // Rewinds the continue button clip to play forwards. It is only played inside the branch
        // below.
        ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].normalizedTime = 0;
        Debug.Log("Continue");

        ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].speed = 1;

        // On the first question of a tutorial game, shows tutorijali[0] with the first arrow.
        // ReorderTexts is broadcast with RequireReceiver, so Unity logs an error if nothing
        // receives it.
        if (playTutorial == true && questionsInAGame < 2)
        {
            GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Tutorial text").transform.parent.localPosition = new Vector3(0, 0, 6.92f);
            GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = true;
            GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = false;
            GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = false;
            GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[0];
            GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts", SendMessageOptions.RequireReceiver);
            GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = 1;
            GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 0;
            GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");

        }

        // Enables the position particles of the other three players and the pause button before
        // the continue step.
        player4.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Play();
        player3.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Play();
        player2.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Play();
        dugmePauza.transform.parent.GetComponent<Animation>().enabled = true;
        dugmePauza.transform.parent.GetComponent<Animation>().Play("dugmePauza");
        dugmePauza.transform.GetComponent<Collider>().enabled = true;

        // The continue button is offered only when no stop flag is raised. Otherwise the whole
        // wait is skipped and the routine goes straight to cleanup.
        if (ply2stop == false && ply3stop == false && ply4stop == false)
        {
            waitForContinue = true;
            ContinueButton.GetComponent<Animation>().Play("VelikoPlayDugme");
            playContinue = true;

            // Lights the stop and slow power buttons except during the first two tutorial
            // questions. At tutorial question 2 it also shows tutorijali[2] and sets clickOnPower.
            if ((playTutorial == true && questionsInAGame > 1) || playTutorial == false)
            {
                if (playTutorial == true && questionsInAGame == 2)
                {
                    GameObject.Find("Tutorial text").transform.parent.localPosition = new Vector3(0, 0, 6.92f);
                    GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[2];
                    GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts", SendMessageOptions.RequireReceiver);
                    GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = 1;
                    GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 0;
                    GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");
                    clickOnPower = true;

                }
                GamePlayTorba.transform.Find("Dugme stop").GetComponent<Renderer>().material = powerOn;
                GamePlayTorba.transform.Find("Dugme Slow").GetComponent<Renderer>().material = powerOn;





                GamePlayTorba.transform.Find("Dugme stop").Find("Bljesak kruzni").GetComponent<ParticleSystem>().Play();
                GamePlayTorba.transform.Find("Dugme Slow").Find("Bljesak kruzni").GetComponent<ParticleSystem>().Play();

                GamePlayTorba.GetComponent<Animation>().enabled = true;
                GamePlayTorba.GetComponent<Animation>().Play("gamePlayTorbaCrveno");
            }

            // Waits until waitForContinue is cleared or a player's stop flag is raised, whichever
            // comes first.
            while (waitForContinue && (ply2stop == false && ply3stop == false && ply4stop == false))
            {


                yield return null;
            }

            // A stop arriving during the wait rewinds the continue button at double speed,
            // disables its collider and withdraws any open share prompt. It also hides the power
            // buttons if energy remains, then restarts setPitanje.
            if (ply2stop || ply3stop || ply4stop)
            {

                Debug.Log(2);
                ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].normalizedTime = 1;
                ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].speed = -2;
                waitForContinue = false;
                ContinueButton.GetComponent<Animation>().Play("VelikoPlayDugme");
                ContinueButton.GetComponent<Collider>().enabled = false;
                if (shareQuestion == true)
                {

                    shareQuestion = false;

                    GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].normalizedTime = 1;
                    GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].speed = -1;
                    GameObject.Find("shareQuestion").GetComponent<Animation>().Play("rateApp");

                }

                player4.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Stop();
                player3.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Stop();
                player2.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Stop();
                Debug.Log(3);
                dugmePauza.transform.GetComponent<Collider>().enabled = false;
                if (PlayerInfo.energy > 0)
                {
                    GamePlayTorba.transform.Find("Dugme Slow").GetComponent<Renderer>().enabled = false;
                    GamePlayTorba.transform.Find("Dugme Slow").GetChild(0).GetComponent<Renderer>().enabled = false;
                    GamePlayTorba.transform.Find("Dugme Slow").GetChild(1).GetComponent<Renderer>().enabled = false;
                    GamePlayTorba.transform.Find("Dugme stop").GetComponent<Renderer>().enabled = false;
                    GamePlayTorba.transform.Find("Dugme stop").GetChild(0).GetComponent<Renderer>().enabled = false;
                    GamePlayTorba.transform.Find("Dugme stop").GetChild(1).GetComponent<Renderer>().enabled = false;
                }
                // Stopping before starting, both by string name, keeps a second setPitanje from
                // running alongside one that is already running.
                StopCoroutine("setPitanje");
                StartCoroutine("setPitanje");
                playAll = true;
                waitForContinue = false;



            }

        }


        // Each player's reverse flag is cleared once, and their icon is stopped and hidden, so the
        // next round starts without leftover slow or stop effects.
        if (reverseStop1)
        {
            reverseStop1 = false;

            player1Icon.Stop();

            player1Icon.GetComponent<Renderer>().enabled = false;

            player1Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
        }



        if (reverseSlow1)
        {
            reverseSlow1 = false;

            player1Icon.Stop();

            player1Icon.GetComponent<Renderer>().enabled = false;

            player1Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
        }



        if (reverseStop2)
        {
            reverseStop2 = false;

            player2Icon.Stop();

            player2Icon.GetComponent<Renderer>().enabled = false;

            player2Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
        }



        if (reverseSlow2)
        {
            reverseSlow2 = false;

            player2Icon.Stop();

            player2Icon.GetComponent<Renderer>().enabled = false;

            if (reverseSlow2)
            {
                player2Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
            }
        }


        if (reverseStop3)
        {
            reverseStop3 = false;

            player3Icon.Stop();

            player3Icon.GetComponent<Renderer>().enabled = false;

            player3Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
        }



        if (reverseSlow3)
        {
            player3Icon.Stop();

            player3Icon.GetComponent<Renderer>().enabled = false;
            reverseSlow3 = false;
            if (reverseSlow3)
            {
                player3Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
            }
        }



        if (reverseStop4)
        {
            reverseStop4 = false;

            player4Icon.Stop();

            player4Icon.GetComponent<Renderer>().enabled = false;

            player4Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
        }



        if (reverseSlow4)
        {
            reverseSlow4 = false;

            player4Icon.Stop();

            player4Icon.GetComponent<Renderer>().enabled = false;

            if (reverseSlow4)
            {
                player4Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
            }
        }

        // dontHide and playAll are restored here, at the end of the move.
        dontHide = false;
        playAll = true;

        this.transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 1;
        this.transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 0;

        // Enables the Kraj collider again as the routine's last step.
        GameObject.Find("Kraj").GetComponent<Collider>().enabled = true;
    }
}
