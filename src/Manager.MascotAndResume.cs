/*
 * Drives the on-screen mascot and finishes each question's movement phase. KarakterAnimator is a
 * coroutine that never ends. It polls the flags playContinue, playPitanja, playTacno and
 * playNetacno, and turns each true one into a clip and sound on "Karakter telo". resumePitanje
 * moves player 1, and resumePitanje2 to 4 move the other players. Each of them decrements the
 * shared waitForOthers counter, and resumePitanje waits for that counter to reach zero before it
 * sorts players and shows the continue button. Setting playContinue there starts the mascot's
 * play-button reaction, and setting playAll when a player stop flag is raised holds the other
 * resume coroutines at their first loop.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public partial class Manager : MonoBehaviour {

 /// <summary>
 /// Runs for the life of the coroutine. A pass does nothing while the energy or turbo clip plays or
 /// while playingAdds is true. Otherwise playContinue takes priority over the idle reactions, and
 /// an idle timer nudges the player after five quiet seconds.
 /// </summary>
 IEnumerator KarakterAnimator()
 {
     // Marks that the five-second idle nudge has already fired. It is cleared only once the body
     // has no clip playing.
     bool idleGotov = false;
     playTacno = playNetacno = playPobeda = playPitanja = false;
     // Counts reactions started in the current pass. Any nonzero value resets the idle timer
     // below.
     int reactionCount = 0;
     while (true)
     {
         // A WaitForSeconds this short still lasts at least one frame, so the loop polls about
         // once per frame.
         yield return new WaitForSeconds(0.001f);


         // While either clip plays or playingAdds is true, the flags are left untouched, so they
         // stay pending until a later pass.
         if (!GameObject.Find("Karakter telo").GetComponent<Animation>().IsPlaying("Karakter uzima energiju") && !GameObject.Find("Karakter telo").GetComponent<Animation>().IsPlaying("Bacio turbo") && !playingAdds)
         {
             // The play-button reaction also clears pending think, correct and wrong reactions, so
             // none of them play after it. playPobeda is not touched here.
             if (playContinue && !playingAdds)
             {
                 reactionCount = 0;
                 playContinue = playTacno = playPitanja = playNetacno = false;
                 
                 if (!playingAdds)
                     GameObject.Find("Karakter telo").GetComponent<Animation>().Stop();
                 if (!playingAdds)
                     GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter za play dugme");
                 
                 if (MenuScript.soundOn)
                     GameObject.Find("KarakterPlayDugme").GetComponent<AudioSource>().Play();
             }
             else if (idle && !playingAdds)
             {

                 // The three reactions are checked in the order think, correct, wrong. More than
                 // one can start in the same pass, and each later one stops the clip that came
                 // before it.
                 if (playPitanja && !playingAdds)
                 {
                     reactionCount++;
                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Stop();
                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter razmislja");
                     if (MenuScript.soundOn)
                         GameObject.Find("KarakterRazmislja").GetComponent<AudioSource>().Play();
                     playPitanja = false;
                 }
                 // Plays the short happy clip, pauses 0.1 s, then plays "Karakter Srecan" three
                 // times, each after the previous one finishes, and returns to idle 1. Because the
                 // coroutine yields here, the whole loop pauses for the sequence. The flag is
                 // cleared only at its end. Sounds play only for the first two clips.
                 if (playTacno && !playingAdds)
                 {
                     reactionCount++;
                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Stop();
                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter srecan kratko");
                     if (MenuScript.soundOn)
                         GameObject.Find("KarakterSrecanKratko").GetComponent<AudioSource>().Play();
                     // isPlaying covers every clip on the component, so this wait ends only when
                     // nothing plays. If playingAdds skipped the Play call, the loop passes
                     // straight through.
                     while (GameObject.Find("Karakter telo").GetComponent<Animation>().isPlaying)
                     {
                         yield return null;
                     }
                     yield return new WaitForSeconds(0.1f);
                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter Srecan");
                     if (MenuScript.soundOn)
                         GameObject.Find("KarakterSrecan").GetComponent<AudioSource>().Play();
                     while (GameObject.Find("Karakter telo").GetComponent<Animation>().isPlaying)
                     {
                         yield return null;
                     }
                     yield return new WaitForSeconds(0.01f);
                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter Srecan");
                     while (GameObject.Find("Karakter telo").GetComponent<Animation>().isPlaying)
                     {
                         yield return null;
                     }
                     yield return new WaitForSeconds(0.01f);
                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter Srecan");
                     while (GameObject.Find("Karakter telo").GetComponent<Animation>().isPlaying)
                     {
                         yield return null;
                     }

                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter idle 1");
                     playTacno = false;
                 }
                 // The wrong-answer reaction starts a looping clip and does not wait. The clip
                 // keeps playing until another one replaces it, and while it plays the idle timer
                 // stays at zero.
                 if (playNetacno)
                 {
                     reactionCount++;
                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Stop();
                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter zbunjen loop");
                     if (MenuScript.soundOn)
                         GameObject.Find("KarakterZbunjenLoop").GetComponent<AudioSource>().Play();
                     playNetacno = false;
                 }

                 // A timeIdle of zero means the timer is not running. It starts only in a pass
                 // with no new reaction while neither the confused loop nor the thinking clip
                 // plays. Any other case resets it.
                 if (reactionCount == 0)
                 {
                     if (!GameObject.Find("Karakter telo").GetComponent<Animation>().IsPlaying("Karakter zbunjen loop") && !GameObject.Find("Karakter telo").GetComponent<Animation>().IsPlaying("Karakter razmislja"))
                     {
                         if (timeIdle == 0)
                             timeIdle = Time.time;
                     }
                     else
                     {
                         timeIdle = 0;
                     }
                 }
                 else
                     timeIdle = 0;
                 // Example: with timeIdle = 12.0, the nudge fires on the first pass where
                 // Time.time exceeds 17.0, as long as it hasn't fired yet and "Karakter Pokupio
                 // nesto" is not playing.
                 if (timeIdle != 0 && (timeIdle + 5) < Time.time && !idleGotov && !GameObject.Find("Karakter telo").GetComponent<Animation>().IsPlaying("Karakter Pokupio nesto"))
                 {
                     // Clearing timeIdle lets the next pass restart the timer. While
                     // waitForContinue stays true, the nudge therefore repeats about every five
                     // seconds once the previous clip has ended.
                     timeIdle = 0;
                     idleGotov = true;
                     // With sound off, the nudge is the "Karakter idle trenutak" clip instead of
                     // the play-button clip and its sound.
                     if (waitForContinue)
                     {
                         if (MenuScript.soundOn)
                         {
                             GameObject.Find("KarakterPlayDugme").GetComponent<AudioSource>().Play();
                             if (!playingAdds)
                                 GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter za play dugme");
                         }
                         else
                             if (!playingAdds)
                                 GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter idle trenutak");
                     }

                 }
                 reactionCount = 0;

                 // Whenever the body plays nothing, idle 1 is restarted. This keeps the idle clip
                 // going and clears idleGotov so a later nudge can fire.
                 if (!GameObject.Find("Karakter telo").GetComponent<Animation>().IsPlaying("Karakter Pokupio nesto") && !GameObject.Find("Karakter telo").GetComponent<Animation>().isPlaying)
                 {
                     idleGotov = false;
                     if (!playingAdds)
                         GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter idle 1");
                 }
                 yield return new WaitForSeconds(0.001f);
             }
         }

         // Adds a short wait plus one more frame to every pass, including passes skipped by the
         // check at the top.
         yield return new WaitForSeconds(0.001f);
         yield return null;
     }
 }

 /// <summary>
 /// Finishes player 2's move for this question once playAll is false. A clipName containing "Prec"
 /// replays the move with Play, while any other value resumes it from pozTime2 with PlayContinue.
 /// waitForOthers is decremented exactly once on either path, and resumePitanje waits for that
 /// counter to reach zero.
 /// </summary>
 IEnumerator resumePitanje2(string clipName)
    {

        // The move is held while playAll is true. resumePitanje sets that flag when a player stop
        // flag ends its continue wait.
        while (playAll)
            yield return null;
		if (clipName.Contains("Prec"))
        {
            bool wait = true;
            // StopCoroutine with a string stops coroutines on this behaviour that were started
            // under that same name, so WaitForPlayer2 is cancelled before the move begins.
            StopCoroutine("WaitForPlayer2");
            // The callback ignores its bool argument. It only releases the wait loop below when
            // the movement coroutine calls it.
            StartCoroutine(player2.GetComponent<Animation>().Play(whatAnimation2, leftToPlay2, totalFrames2, true, false, (bool what) => { wait = false; }, 2));
            while (wait)
                yield return null;

            // The model's Animation sits three GetChild(0) levels down. The idle clip name is
            // AuticScript's current state plus " idle", and it is skipped while "Kraj Animacija"
            // plays so that clip is not cut off.
            if (!player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
                player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player2.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " idle");
            waitForOthers -= 1;
        }
        else
        {
            bool wait = true;
            StopCoroutine("WaitForPlayer2");
            StartCoroutine(player2.GetComponent<Animation>().PlayContinue(whatAnimation2, pozTime2, leftToPlay2, totalFrames2, true, false, (bool what) => { wait = false; }, 2));
            while (wait)
                yield return null;

            if (!player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
                player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player2.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " idle");
            waitForOthers -= 1;
        }

        // The speed indicator is hidden only after the move has finished, so it stays visible
        // during movement.
        if (speed2)
        {
            speed2 = false;
            player2Icon.Stop();
            player2Icon.GetComponent<Renderer>().enabled = false;
            player2Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
        }
	}

    /// <summary>
    /// Same flow as resumePitanje2, but for player 3. It uses whatAnimation3, pozTime3,
    /// leftToPlay3, totalFrames3 and speed3, stops WaitForPlayer3, and passes 3 as the last
    /// argument.
    /// </summary>
    IEnumerator resumePitanje3(string clipName)
    {
        while (playAll)
            yield return null;
        if (clipName.Contains("Prec"))
        {
            bool wait = true;
            StopCoroutine("WaitForPlayer3");
            StartCoroutine(player3.GetComponent<Animation>().Play(whatAnimation3, leftToPlay3, totalFrames3, true, false, (bool what) => { wait = false; }, 3));
            while (wait)
                yield return null;

            if (!player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
                player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player3.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " idle");
            waitForOthers -= 1;
        }
        else
        {
            bool wait = true;
            StopCoroutine("WaitForPlayer3");
            StartCoroutine(player3.GetComponent<Animation>().PlayContinue(whatAnimation3, pozTime3, leftToPlay3, totalFrames3, true, false, (bool what) => { wait = false; }, 3));
            while (wait)
                yield return null;

            if (!player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
                player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player3.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " idle");
            waitForOthers -= 1;
        }

        if (speed3)
        {
            speed3 = false;
            player3Icon.Stop();
            player3Icon.GetComponent<Renderer>().enabled = false;
            player3Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
        }
    }

    /// <summary>
    /// Same flow as resumePitanje2, but for player 4. It uses whatAnimation4, pozTime4,
    /// leftToPlay4, totalFrames4 and speed4, stops WaitForPlayer4, and passes 4 as the last
    /// argument.
    /// </summary>
    IEnumerator resumePitanje4(string clipName)
    {
        while(playAll)
            yield return null;
        if (clipName.Contains("Prec"))
        {
            bool wait = true;
            StopCoroutine("WaitForPlayer4");
            StartCoroutine(player4.GetComponent<Animation>().Play(whatAnimation4, leftToPlay4, totalFrames4, true, false, (bool what) => { wait = false; }, 4));
            while (wait)
                yield return null;
            if (!player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
                player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player4.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " idle");
            waitForOthers -= 1;
        }
        else
        {
            bool wait = true;
            StopCoroutine("WaitForPlayer4");
            StartCoroutine(player4.GetComponent<Animation>().PlayContinue(whatAnimation4, pozTime4, leftToPlay4, totalFrames4, true, false, (bool what) => { wait = false; }, 4));
            while (wait)
                yield return null;
            
            if (!player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
                player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player4.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + " idle");
            waitForOthers -= 1;
        }

        if (speed4)
        {
            speed4 = false;
            player4Icon.Stop();
            player4Icon.GetComponent<Renderer>().enabled = false;
            player4Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
        }
    }

	/// <summary>
	/// Runs player 1's move, then the end-of-question sequence: wait for the other players, sort
	/// them, stop the audio, then either show the continue button and wait for it or, when a player
	/// stop flag is set, restart setPitanje.
	/// </summary>
	IEnumerator resumePitanje(string clipName){
		
		
		bool wait = true;
		PitanjeZaPrecicu = false;
		if (clipName.Contains("Prec") )
		{
            // Player 1 uses PlayP and passes speed1, unlike players 2 to 4, which pass false.
            StartCoroutine(player1.GetComponent<Animation>().PlayP(whatAnimation, leftToPlay, totalFrames, true, speed1, (bool what) => { wait = false; }, 1));
			
        }
        else
		{
            StartCoroutine(player1.GetComponent<Animation>().PlayContinue(whatAnimation, pozTime, leftToPlay, totalFrames, true, speed1, (bool what) => { wait = false; }, 1));
        }
		// pokusaj is reset as soon as the move starts, before it finishes.
		pokusaj = 0;
		
 		while (wait)
			yield return null;
		// This is player 1's share of waitForOthers. The counter reaches zero only after every
		// resume coroutine has decremented it.
		waitForOthers--;
        
		if (!player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().IsPlaying("Kraj Animacija"))
			player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play(player1.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState()+" idle");
        counterUnload++;
        // If the mascot is still in "Bacio turbo", stopping it here removes the condition that
        // keeps KarakterAnimator idle.
        if (GameObject.Find("Karakter telo").GetComponent<Animation>().IsPlaying("Bacio turbo"))
        {
            if(!playingAdds)
                GameObject.Find("Karakter telo").GetComponent<Animation>().Stop();
			
            if(!playingAdds)
                GameObject.Find("Karakter telo").GetComponent<Animation>().Stop();
        }
		
		// The shop appears only on the question where questionsInAGame equals appearAt exactly.
		if (questionsInAGame == appearAt)
		{
            GameObject.Find("Prodavac telo").GetComponent<Animation>().Play("Prodavac idle");
			
			GameObject.Find("Inapp kolca").GetComponent<Animation>()["Inapp Dolazi"].normalizedTime = 0;
			// Setting normalizedTime to 0.5 and speed to 0 before Play holds "zavesa spusta" at
			// its halfway pose instead of running it.
			GameObject.Find("saloni kolica3").GetComponent<Animation>()["zavesa spusta"].normalizedTime = 0.5f;
			GameObject.Find("saloni kolica3").GetComponent<Animation>()["zavesa spusta"].speed = 0;
            GameObject.Find("saloni kolica3").GetComponent<Animation>().Play("zavesa spusta");
			
			// The in-app clip is rewound to 0 above and played forward at normal speed.
			GameObject.Find("Inapp kolca").GetComponent<Animation>()["Inapp Dolazi"].speed = 1;
			GameObject.Find("Inapp kolca").GetComponent<Animation>().Play("Inapp Dolazi");

            coinsText3.text = coinsText4.text = coinsText.text = PlayerInfo.coins + "";
			InAppOut = true;
        }
		
		// counterUnload rises once per call, so the values run 1, 2, 3, 4. The fourth call unloads
		// unused assets and resets the counter, so this happens every fourth question.
		if (counterUnload > 3)
        {
            Resources.UnloadUnusedAssets();
            counterUnload = 0;
        }
        // A one-second pause comes before the speed1 indicator is hidden and Removee is reset.
        yield return new WaitForSeconds(1);
		if (speed1)
        {
			player1Icon.Stop();
            player1Icon.GetComponent<Renderer>().enabled = false;
            player1Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
        }
		speed1 = false;
		Removee = 0;
		// Blocks until players 2 to 4 have also decremented waitForOthers. The counter's starting
		// value is set outside this method.
		while (waitForOthers > 0)
            yield return null;
		cameraScriptRef.FollowPlayerNo();
		// waitForSort is set before SortPlayers starts, and this method never clears it. The flow
		// continues only once other code sets it false.
		waitForSort = true;
		StartCoroutine("SortPlayers");
        while (waitForSort)
            yield return null;
        // The target object's name is player 1's current state plus dodatniTekst.
        GameObject.Find(player1.transform.GetChild(0).GetComponent<AuticScript>().GetCurrentState() + dodatniTekst).GetComponent<Animation>().Play("SoundAnimOutV");
        
        yield return new WaitForSeconds(0.3f);
        // After 0.3 s, stops all twelve audio sources held in the Voz, Auto, Avion and Brod
        // fields.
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
        // The continue path runs only when no ply stop flag is set. Otherwise waitForContinue is
        // cleared, so the wait below is skipped.
        if (!ply2stop && !ply3stop && !ply4stop )
		{
            Debug.Log("dasdasd" + playTutorial + questionsInAGame);
            // This condition is false only on the first question of a tutorial, so the power
            // buttons stay unlit there.
            if ((playTutorial && questionsInAGame > 1) || !playTutorial)
            {
                // On the tutorial's second question, the panel is moved, arrows 2 and 3 are shown
                // with tutorijali[2] as the text, and "Tutorial pojavljuje" replays from its
                // start.
                if (playTutorial && questionsInAGame == 2)
                {
                    GameObject.Find("Tutorial text").transform.parent.localPosition = new Vector3(0, 0, 6.92f);
                   
                    GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[2];
                    GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts",SendMessageOptions.DontRequireReceiver);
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
            
            waitForContinue = true;
            // Rewinding to 0 with speed 1 plays the button's entry clip from the start. The stop
            // path below runs it in reverse.
            ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].normalizedTime = 0;
            Debug.Log("Continue");
            ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].speed = 1;
            ContinueButton.GetComponent<Animation>().Play("VelikoPlayDugme");

            player4.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Play();
            player3.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Play();
            player2.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Play();

            dugmePauza.transform.parent.GetComponent<Animation>().enabled = true;
            dugmePauza.transform.parent.GetComponent<Animation>().Play("dugmePauza");
            dugmePauza.transform.GetComponent<Collider>().enabled = true;

            if ((playTutorial && questionsInAGame > 1) || !playTutorial)
            {
                GamePlayTorba.transform.Find("Dugme stop").GetComponent<Renderer>().material = powerOn;
                GamePlayTorba.transform.Find("Dugme Slow").GetComponent<Renderer>().material = powerOn;
                GamePlayTorba.transform.Find("Dugme stop").Find("Bljesak kruzni").GetComponent<ParticleSystem>().Play();
                GamePlayTorba.transform.Find("Dugme Slow").Find("Bljesak kruzni").GetComponent<ParticleSystem>().Play();
                GamePlayTorba.GetComponent<Animation>().enabled = true;
                GamePlayTorba.GetComponent<Animation>().Play("gamePlayTorbaCrveno");
            }
            
            // Tells KarakterAnimator to play its play-button reaction. That coroutine clears the
            // flag itself.
            playContinue = true;

		}
		else
		waitForContinue = false;
        // The wait ends when waitForContinue is cleared outside this loop or when a ply stop flag
        // becomes true.
        while (waitForContinue && !ply2stop && !ply3stop && !ply4stop)
		{
			yield return null;
		}
        // The stop path runs whether the flag was set before or during the wait. With
        // normalizedTime 1 and speed -2, the continue clip plays backward from its end at double
        // speed, taking half its length.
        if (ply2stop || ply3stop || ply4stop)
        {
            ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].normalizedTime = 1;
            ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].speed = -2;
            waitForContinue = false;
            ContinueButton.GetComponent<Animation>().Play("VelikoPlayDugme");
			ContinueButton.GetComponent<Collider>().enabled = false;
			
			// The share prompt's "rateApp" clip is reversed the same way at speed -1, only when
			// shareQuestion was set.
			if (shareQuestion)
			{
				shareQuestion = false;
				GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].normalizedTime = 1;
 				GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].speed = -1;
 				GameObject.Find("shareQuestion").GetComponent<Animation>().Play("rateApp");
			}
			player4.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Stop();
            player3.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Stop();
            player2.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Stop();

			dugmePauza.transform.GetComponent<Collider>().enabled = false;
			// The power buttons and their first two children are hidden only when
			// PlayerInfo.energy is above zero.
			if (PlayerInfo.energy > 0)
			{
                
                GamePlayTorba.transform.Find("Dugme Slow").GetComponent<Renderer>().enabled = false;
                GamePlayTorba.transform.Find("Dugme Slow").GetChild(0).GetComponent<Renderer>().enabled = false;
                GamePlayTorba.transform.Find("Dugme Slow").GetChild(1).GetComponent<Renderer>().enabled = false;
                GamePlayTorba.transform.Find("Dugme stop").GetComponent<Renderer>().enabled = false;
                GamePlayTorba.transform.Find("Dugme stop").GetChild(0).GetComponent<Renderer>().enabled = false;
                GamePlayTorba.transform.Find("Dugme stop").GetChild(1).GetComponent<Renderer>().enabled = false;
            }
			// Stopping setPitanje by name before restarting it means only one copy runs. playAll
			// then holds resumePitanje2 to 4 at their first loop.
			StopCoroutine("setPitanje");
            StartCoroutine("setPitanje");
            playAll = true;
            waitForContinue = false;
        }

		// Each reverse flag is cleared and the player's icon is hidden. The slow variants also
		// hide that player's "slow" marker.
		if (reverseStop1)
		{
			reverseStop1 = false;
			player1Icon.Stop();
			player1Icon.GetComponent<Renderer>().enabled = false;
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
		}
		if (reverseSlow2)
		{
			reverseSlow2 = false;
			player2Icon.Stop();
			player2Icon.GetComponent<Renderer>().enabled = false;
			player2Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
		}
		if (reverseStop3)
		{
			reverseStop3 = false;
			player3Icon.Stop();
			player3Icon.GetComponent<Renderer>().enabled = false;
		}
		if (reverseSlow3)
		{
			reverseSlow3 = false;
			player3Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
			player3Icon.Stop();
			player3Icon.GetComponent<Renderer>().enabled = false;
		}
        if (reverseStop4)
        {
            reverseStop4 = false;
            player4Icon.Stop();
            player4Icon.GetComponent<Renderer>().enabled = false;
        }
        if (reverseSlow4)
        {
            reverseSlow4 = false;
            player4Icon.Stop();
            player4Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
            player4Icon.GetComponent<Renderer>().enabled = false;
        }
        // The "stop" markers of all four players are hidden whether or not any reverse flag was
        // set.
        player4Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
        player2Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
		player1Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
        player3Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;

    }

    /// <summary>
    /// Records Time.realtimeSinceStartup, which is not scaled by Time.timeScale, as the time of the
    /// last coin.
    /// </summary>
    void Emit()
	{
		lastCoinTime = Time.realtimeSinceStartup;
	}
}
