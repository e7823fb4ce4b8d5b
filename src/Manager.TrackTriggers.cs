/*
 * Handles what happens when runners hit track triggers: shortcut crossroads, the casino machine,
 * and compass and token pickups. Precica stops a runner's main path animation and saves its
 * current frame (normalized time times 4080) and the frames left. For player 1 it then raises the
 * crossroads prompt. For players 2 to 4, a level-dependent roll decides whether the runner takes
 * the shortcut through its resumePitanje coroutine. Calling Precica with "EndPrecica" puts a
 * runner back on the main path at a fixed frame for each shortcut. Pickups raise PlayerInfo
 * counters and save them to PlayerPrefs straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Manager : MonoBehaviour{

	/// <summary>
	/// kojaPrecic is "Precica1" to "Precica4" or "EndPrecica". playernum 1 is the runner handled
	/// with prompts and menus, and 2 to 4 are the others. Any other playernum changes nothing.
	/// </summary>
	public void Precica(string kojaPrecic, int playernum){
		if(kojaPrecic != "EndPrecica"){
			if(playernum == 1){
				
				// Once kraj is set, player 1 gets no prompt. The other runners are not checked
				// against kraj.
				if(!kraj){
				if(shareQuestion){
			  
				shareQuestion = false;
				// Setting normalizedTime to 1 and speed to -1 plays rateApp backwards from its
				// end, which reverses the share prompt's entry.
				GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].normalizedTime= 1f;
				GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].speed = -1f;
				GameObject.Find("shareQuestion").GetComponent<Animation>().Play("rateApp");
				}
				
				AnimationExtensions.braker1 = true;
				// Odbaci and Prihvati are placed next to the given shortcut's crossroads. An
				// unknown name leaves them where they were.
				switch(kojaPrecic){
					case "Precica1":
						GameObject.Find("Odbaci").transform.localPosition = new Vector3(-6.53f, 2.76f, 0f);
						GameObject.Find("Prihvati").transform.localPosition = new Vector3(-5.6574f, 0.777252f, 0f);
					break;
					case "Precica2":
						GameObject.Find("Odbaci").transform.localPosition = new Vector3(-3.564f, -0.369903f, 0f);
						GameObject.Find("Prihvati").transform.localPosition = new Vector3(-1.3229f, 0.035f, 0f);
					break;
					case "Precica3":						
						GameObject.Find("Odbaci").transform.localPosition = new Vector3(-2.79f, 0.88f, 0f);
						GameObject.Find("Prihvati").transform.localPosition = new Vector3(-1.8229f, 3.91252f, 0f);
					break;
					case "Precica4":
						GameObject.Find("Odbaci").transform.localPosition = new Vector3(-6.0743f, 0.1984f, 0f);
						GameObject.Find("Prihvati").transform.localPosition = new Vector3(-3.4383f, 0.576858f, 0f);
					break;

				}
				if(profilOut){
					GameObject.Find("Meni profil").GetComponent<Animation>().Play("Meni profil se zatvara");
					profilOut = false;
					outLeaderboard = false;
				}
				
				kojaPrecica = kojaPrecic;
				PitanjeZaPrecicu = true;
				clickAble = false;
				// Saves the frame reached on the 4080-frame main path before stopping it. For
				// example, normalizedTime 0.25 gives frame 1020.
				pozTime = (int)(player1.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f);
				player1.GetComponent<Animation>().Stop();
				// The string overload is needed here, because StopCoroutine(string) only stops
				// coroutines that were started with StartCoroutine(string).
				StopCoroutine("MovePitanje");
				StopCoroutine("setPitanje");
				StopCoroutine("resumePitanje");
				leftToPlay = Mathf.Abs(AnimationExtensions.leftFrames1);
				// With zero or fewer shortcuts, the counter shows "50@" instead of the number.
				GameObject.Find("BrojPrecica").GetComponent<TextMesh>().text = PlayerInfo.shortcuts <= 0 ? "50@" : PlayerInfo.shortcuts.ToString();
				GameObject.Find("Raskrsnica").GetComponent<Animation>().Play("Raskrsnica se dize");

				// On the first shortcut during the tutorial, the three earlier arrows are hidden
				// and the fourth is shown. Tutorial text 3 is set and its intro animation is
				// replayed from the start.
				if(playTutorial && kojaPrecica == "Precica1"){
					clickOnPower = true;
					GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
					GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = false;
					GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = false;
					GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = true;
					GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[3];
					GameObject.Find("Tutorial text").transform.parent.Translate(-1f, 1f, 0f);
					GameObject.Find("Tutorial text").GetComponent<Animation>().Stop();
					GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
					GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = 1f;
      				GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 0f;
					GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");
				}
				}
				
			}
			if(playernum == 2){
					// The chance out of 100 is 20, plus the level when the level is a multiple of
					// 5. Level 10 gives 30, level 7 gives 20, and level 0 counts as a multiple and
					// adds nothing. The cap lets pl2Shortcuts reach 1, or 2 at level 5, or 3 at
					// level 10.
					int randPrecica = Random.Range(0,100);
					if(randPrecica < 20 + (PlayerInfo.level%5 == 0 ? PlayerInfo.level : 0)){
						if(pl2Shortcuts < 1 + (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10 ? 2 : 0))){
							pl2Shortcuts++;

						StopCoroutine("WaitForPlayer2");

					pozTime2 = (int)(player2.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f);
					player2.GetComponent<Animation>().Stop();

					leftToPlay2 = AnimationExtensions.leftFrames2;

					whatAnimation2 = kojaPrecic;

					// totalFrames2 holds the length of the chosen shortcut clip. An unknown name
					// keeps the previous value, but resumePitanje2 is still started.
					switch(whatAnimation2){
						case "Precica1":
							totalFrames2 = 216f;
							break;
						case "Precica2":
							totalFrames2 = 315f;
							break;
						case "Precica3":
							totalFrames2 = 528f;
							break;
						case "Precica4":
							totalFrames2 = 110f;
							break;
					}

					StartCoroutine("resumePitanje2", whatAnimation2);
					}
					
				}
			}
			if(playernum == 3){
					int randPrecica = Random.Range(0,100);
					// Unlike players 2 and 4, the bonus applies only at levels 5 and 10. At level
					// 15 this chance stays 20, while theirs is 35.
					if(randPrecica < 20 + (PlayerInfo.level == 5 || PlayerInfo.level == 10 ? PlayerInfo.level : 0)){
						if(pl3Shortcuts < 1 + (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10 ? 2 : 0)) ){
							pl3Shortcuts++;

						StopCoroutine("WaitForPlayer3");

						pozTime3 = (int)(player3.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f);
						player3.GetComponent<Animation>().Stop();
						leftToPlay3 = AnimationExtensions.leftFrames3;

						whatAnimation3 = kojaPrecic;
						switch(whatAnimation3){
						case "Precica1":
							totalFrames3 = 216f;
							break;
						case "Precica2":
							totalFrames3 = 315f;
							break;
						case "Precica3":
							totalFrames3 = 528f;
							break;
						case "Precica4":
							totalFrames3 = 110f;
							break;
					}

					StartCoroutine("resumePitanje3", whatAnimation3);
					}
					
				}
			}
			if(playernum == 4){
					int randPrecica = Random.Range(0,100);
					if(randPrecica < 20 + (PlayerInfo.level%5 == 0 ? PlayerInfo.level : 0)){
						if(pl4Shortcuts < 1 + (PlayerInfo.level == 5 ? 1 : (PlayerInfo.level == 10 ? 2 : 0)) ){
							pl4Shortcuts++;
						StopCoroutine("WaitForPlayer4");

					pozTime4 = (int)(player4.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f);
					player4.GetComponent<Animation>().Stop();
					leftToPlay4 = AnimationExtensions.leftFrames4;

					whatAnimation4 = kojaPrecic;

					switch(whatAnimation4){
						case "Precica1":
							totalFrames4 = 216f;
							break;
						case "Precica2":
							totalFrames4 = 315f;
							break;
						case "Precica3":
							totalFrames4 = 528f;
							break;
						case "Precica4":
							totalFrames4 = 110f;
							break;
					}

					StartCoroutine("resumePitanje4", whatAnimation4);
					}
			}
				
			}
		}else{
		// Player 1 is returned only if it is on a shortcut. A repeated EndPrecica for a runner
		// already on Animacija Putanje is ignored.
		if(playernum == 1){
			if(whatAnimation != "Animacija Putanje"){
			StopCoroutine("resumePitanje");
			StopCoroutine("MovePitanje");
			StopCoroutine("setPitanje");
			int pozicija = 0;
			// Each shortcut rejoins the 4080-frame main path at a fixed frame. For example, ending
			// Precica2 resumes at frame 1895. An unrecognized clip name leaves pozicija at 0, the
			// start of the path. For Precica4, player 1 uses 3612 while players 2 to 4 use 3610.
			switch(whatAnimation){
				case "Precica1":
					pozicija = 1008;
					break;
				case "Precica2":
					pozicija = 1895;
					break;
				case "Precica3":
					pozicija = 2714;
					break;
				case "Precica4":
					pozicija = 3612;
					break;
			}
			totalFrames = 4080f;
			leftToPlay = Mathf.Abs(AnimationExtensions.leftFrames1);
			pozTime = pozicija;
			whatAnimation = "Animacija Putanje";
			StartCoroutine("resumePitanje", "Animacija Putanje");
		
			}
		}
		if(playernum == 2){
			// Works like player 1's return, except that only WaitForPlayer2 is stopped before
			// resumePitanje2 is started again on the main path.
			if(whatAnimation2 != "Animacija Putanje"){
			StopCoroutine("WaitForPlayer2");		
			int pozicija = 0;
			switch(whatAnimation2){
				case "Precica1":
					pozicija = 1008;
					break;
				case "Precica2":
					pozicija = 1895;
					break;
				case "Precica3":
					pozicija = 2714;
					break;
				case "Precica4":
					pozicija = 3610;
					break;
			}
			totalFrames2 = 4080f;
			leftToPlay2 = Mathf.Abs(AnimationExtensions.leftFrames2);
			pozTime2 = pozicija;
			whatAnimation2 = "Animacija Putanje";
			StartCoroutine("resumePitanje2", "Animacija Putanje");
		
			}
		}
		if(playernum == 3){
			if(whatAnimation3 != "Animacija Putanje"){
			StopCoroutine("WaitForPlayer3");
			int pozicija = 0;
			switch(whatAnimation3){
				case "Precica1":
					pozicija = 1008;
					break;
				case "Precica2":
					pozicija = 1895;
					break;
				case "Precica3":
					pozicija = 2714;
					break;
				case "Precica4":
					pozicija = 3610;
					break;
			}
			totalFrames3 = 4080f;
			leftToPlay3 = Mathf.Abs(AnimationExtensions.leftFrames3);
			pozTime3 = pozicija;
			whatAnimation3 = "Animacija Putanje";
			StartCoroutine("resumePitanje3", "Animacija Putanje");
		
			}
		}
		if(playernum == 4){
			if(whatAnimation4 != "Animacija Putanje"){
			StopCoroutine("WaitForPlayer4");
			int pozicija = 0;
			switch(whatAnimation4){
				case "Precica1":
					pozicija = 1008;
					break;
				case "Precica2":
					pozicija = 1895;
					break;
				case "Precica3":
					pozicija = 2714;
					break;
				case "Precica4":
					pozicija = 3610;
					break;
			}
			totalFrames4 = 4080f;
			leftToPlay4 = Mathf.Abs(AnimationExtensions.leftFrames4);
			pozTime4 = pozicija;
			whatAnimation4 = "Animacija Putanje";
			StartCoroutine("resumePitanje4", "Animacija Putanje");
		
			}
		}
			}
	}

	 private void CasinoTriggered(){
        
        // With no tokens, the trigger changes nothing: no flag is set and no animation is stopped.
        if(PlayerInfo.tokens > 0){
        	AparatOut = true;
        	if(profilOut){
					GameObject.Find("Meni profil").GetComponent<Animation>().Play("Meni profil se zatvara");
					profilOut = false;
					outLeaderboard = false;
				}
        AnimationExtensions.braker1 = true;
         clickAble = false;
         // Player 1 is frozen the same way Precica freezes it: pozTime and leftToPlay are saved
         // before the animation and its coroutines stop.
         pozTime = (int)(player1.GetComponent<Animation>()["Animacija Putanje"].normalizedTime * 4080f);
         leftToPlay = Mathf.Abs(AnimationExtensions.leftFrames1);
         player1.GetComponent<Animation>().Stop();
                StopCoroutine("MovePitanje");
                StopCoroutine("setPitanje");
                StopCoroutine("resumePitanje");
                GameObject.Find("BrojPrecica").GetComponent<TextMesh>().text = PlayerInfo.shortcuts <= 0 ? "50@" : PlayerInfo.shortcuts.ToString();
           
                // The Animation component is enabled before AparatUlazi is played.
                GameObject.Find("Kazino aparat nov").GetComponent<Animation>().enabled = true;
                GameObject.Find("Kazino aparat nov").GetComponent<Animation>().Play("AparatUlazi");
        }
         
    }

    /// <summary>
    /// Gives one shortcut and saves it under "shortcuts" at once, so the count survives a restart.
    /// skupioZeton takes the same mesh as Dugme shortcuts.
    /// </summary>
    void KompasPickUp(Transform kompas){
    	kompas.GetComponent<Animation>().Play();
    	PlayerInfo.shortcuts++;
    	PlayerPrefs.SetInt("shortcuts", PlayerInfo.shortcuts);
    	GameObject.Find("BrojPrecica").GetComponent<TextMesh>().text = PlayerInfo.shortcuts <= 0 ? "50@" : PlayerInfo.shortcuts.ToString();
        GameObject.Find("skupioZeton").transform.GetComponent<MeshFilter>().mesh = GameObject.Find("Dugme shortcuts").transform.GetComponent<MeshFilter>().mesh;
        // The pickup reaction is skipped while Bacio turbo is playing or playingAdds is set.
        // Otherwise Play would cut that clip off.
        if(!GameObject.Find("Karakter telo").GetComponent<Animation>().IsPlaying("Bacio turbo") && !playingAdds){
     		GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter Pokupio nesto");   
    	}
    	if(MenuScript.soundOn)
			GameObject.Find("KarakterPokupiNesto").GetComponent<AudioSource>().Play();
    } 

    /// <summary>
    /// Only plays the pickup's own animation. Unlike KompasPickUp, no counter changes.
    /// </summary>
    void KompasDisapear(Transform kompas){
    	kompas.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Token version of KompasPickUp. The count is saved under "tokens", and no on-screen counter
    /// is refreshed here.
    /// </summary>
    void ZetonPickUp(Transform zeton){
    	zeton.GetComponent<Animation>().Play();
    	PlayerInfo.tokens++;  
    	GameObject.Find("skupioZeton").transform.GetComponent<MeshFilter>().mesh = GameObject.Find("Dugme token").transform.GetComponent<MeshFilter>().mesh;   
    	if(!GameObject.Find("Karakter telo").GetComponent<Animation>().IsPlaying("Bacio turbo") && !playingAdds){
     		GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter Pokupio nesto");   
    	}
    	PlayerPrefs.SetInt("tokens", PlayerInfo.tokens);
    	if(MenuScript.soundOn)
			GameObject.Find("KarakterPokupiNesto").GetComponent<AudioSource>().Play();
    }
	/// <summary>
	/// Plays the token's animation without changing PlayerInfo.tokens.
	/// </summary>
	void ZetonDisapear(Transform zeton){
    	zeton.GetComponent<Animation>().Play();
    }
}
