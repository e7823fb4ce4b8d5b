/*
 * Drives every touch and key interaction of the main menu scene, once per frame. Input is taken by
 * name: a press stores the name of the object hit by RaycastFunct in clickedOn, and a release only
 * counts as a click when it hits the same name. Popups (rate prompt, ad banner, quit dialog,
 * no-connection notice) each take all input while their flag is set. Otherwise the main menu runs:
 * camera panning, help tooltips, Escape handling, and a long chain of button handlers. These
 * handlers change PlayerInfo counters, save them through PlayerPrefs, and open or close menus by
 * playing Animation clips forward or backward.
 */
using UnityEngine;
using Facebook;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine.UI;

public partial class MenuScript : MonoBehaviour {
	/// <summary>
	/// Update acts as a modal state machine: the first true flag among onlyRate, playingAdds,
	/// quitApp and noConnectionShown takes every input for the frame, and the main menu runs only when
	/// none is set.
	/// </summary>
	void Update (){
		// Rate prompt: the press records the hit object's name, and the release acts only if it
		// lands on that same name. Dragging off a button therefore cancels the tap.
		if (onlyRate){
			if(Input.GetMouseButtonDown(0)){
				clickedOn = RaycastFunct(Input.mousePosition);
				Debug.Log(clickedOn);	
			}
			if(Input.GetMouseButtonUp(0)){
			    string releasedOn = RaycastFunct(Input.mousePosition);
				Debug.Log(releasedOn);
				// Only the two prompt buttons react; a matching release anywhere else leaves
				// onlyRate set, so the prompt keeps all input.
				if(releasedOn == clickedOn){
					if(releasedOn == "Rate dugme"){
						onlyRate = false;
						// The "rate" key is written as 1 before the store page opens, so it is
						// already stored if the app loses focus. "No2" closes the prompt without
						// writing it.
						PlayerPrefs.SetInt("rate", 1);
						// Setting normalizedTime to 1 and speed to -1 before Play runs the
						// "LogOff" clip backward from its end. This is how the prompt slides out,
						// and the same pattern closes the other panels below.
						GameObject.Find("RateApp").GetComponent<Animation>()["LogOff"].normalizedTime = 1;
						GameObject.Find("RateApp").GetComponent<Animation>()["LogOff"].speed = -1;
						GameObject.Find("RateApp").GetComponent<Animation>().Play("LogOff");
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.Geography.Quiz.Game");
					}else if(releasedOn == "No2"){
						onlyRate = false;
						GameObject.Find("RateApp").GetComponent<Animation>()["LogOff"].normalizedTime = 1;
						GameObject.Find("RateApp").GetComponent<Animation>()["LogOff"].speed = -1;
						GameObject.Find("RateApp").GetComponent<Animation>().Play("LogOff");
					}
				}
			}
		} else if (playingAdds){
			// Banner input is read only while outAdd is set and hiding is false, so taps during
			// the banner's hide phase are ignored.
			if (outAdd){
				if(Input.GetMouseButtonDown(0) && !hiding){
					clickedOn = RaycastFunct(Input.mousePosition);
				}
				if(Input.GetMouseButtonUp(0) && !hiding){
					
					string releasedOn = RaycastFunct(Input.mousePosition);
					// Tapping "BANER" opens iTunesLink and then calls stopZezancija. "No3" only
					// calls stopZezancija.
					if(releasedOn == clickedOn){
						if(releasedOn == "BANER"){
							Application.OpenURL(iTunesLink);
							stopZezancija();
						}else if (releasedOn == "No3"){
							stopZezancija();
						}
					}
				}
			}
		}
		else if (quitApp){
			// With the quit dialog open, Escape confirms just as "Yes" does. It saves energy and
			// the minute, hour, year, day and month of JeziciAnimacije.currentDate, flushes
			// PlayerPrefs, then calls quitt after 0.3 seconds.
			if (Input.GetKeyUp(KeyCode.Escape)){
				PlayerPrefs.SetInt("energy", PlayerInfo.energy);
				PlayerPrefs.SetInt("minutes", JeziciAnimacije.currentDate.Minute);
				PlayerPrefs.SetInt("hours", JeziciAnimacije.currentDate.Hour);
				PlayerPrefs.SetInt("year", JeziciAnimacije.currentDate.Year);
				PlayerPrefs.SetInt("day", JeziciAnimacije.currentDate.Day);
				PlayerPrefs.SetInt("month", JeziciAnimacije.currentDate.Month);
				PlayerPrefs.Save();
				Invoke("quitt",0.3f);	
			}
			// AnimateButton with 1 gives the pressed look. It applies only to "Yes" and "No",
			// which are looked up by the same name.
			if(Input.GetMouseButtonDown(0)){
				clickedOn = RaycastFunct(Input.mousePosition);
				if(clickedOn == "Yes" || clickedOn == "No"){
				     AnimateButton(GameObject.Find(clickedOn), 1);
				}
			}
			if(Input.GetMouseButtonUp(0)){
			    string releasedOn = RaycastFunct(Input.mousePosition);
				// The released look (2) is keyed on clickedOn rather than releasedOn. A button
				// pressed and then dragged off still returns to normal.
				if(clickedOn == "Yes" || clickedOn == "No"){
				     AnimateButton(GameObject.Find(clickedOn), 2);
				}				
				if(releasedOn == clickedOn){
					if(releasedOn == "Yes"){
						PlayerPrefs.SetInt("energy", PlayerInfo.energy);
						PlayerPrefs.SetInt("minutes", JeziciAnimacije.currentDate.Minute);
						PlayerPrefs.SetInt("hours", JeziciAnimacije.currentDate.Hour);
						PlayerPrefs.SetInt("year", JeziciAnimacije.currentDate.Year);
						PlayerPrefs.SetInt("day", JeziciAnimacije.currentDate.Day);
						PlayerPrefs.SetInt("month", JeziciAnimacije.currentDate.Month);
						PlayerPrefs.Save();
						Invoke("quitt",0.3f);	
					}else if(releasedOn == "No"){
						// "No" clears quitApp and plays the dialog's "LogOff" clip backward. The
						// main menu takes input again from the next frame.
						quitApp = false;
						GameObject.Find("Disconect ikone").GetComponent<Animation>()["LogOff"].speed = -1;
						GameObject.Find("Disconect ikone").GetComponent<Animation>()["LogOff"].normalizedTime = 1;
						GameObject.Find("Disconect ikone").GetComponent<Animation>().Play("LogOff");	
					}
				}			
			}
		}
		else if (noConnectionShown){
			// Escape dismisses the no-connection notice by playing "NoConnection" backward from
			// its end.
			if (Input.GetKeyUp(KeyCode.Escape)){
				noConnectionShown = false;
				GameObject.Find("nointernet").GetComponent<Animation>()["NoConnection"].speed = -1;
				GameObject.Find("nointernet").GetComponent<Animation>()["NoConnection"].normalizedTime = 1;
				GameObject.Find("nointernet").GetComponent<Animation>().Play("NoConnection");
			}
			// Only "OK" gets the pressed and released animation.
			if(Input.GetMouseButtonDown(0)){
				clickedOn = RaycastFunct(Input.mousePosition);
				if(clickedOn == "OK"){
				     AnimateButton(GameObject.Find("OK"), 1);
				}
			}
			if(Input.GetMouseButtonUp(0)){
			    string releasedOn = RaycastFunct(Input.mousePosition);
				if(clickedOn == "OK"){
				     AnimateButton(GameObject.Find("OK"), 2);
				}			
				// Any release matching the press closes the notice, including one on an object
				// other than "OK" or on no object at all.
				if(releasedOn == clickedOn){
					noConnectionShown = false;
					GameObject.Find("nointernet").GetComponent<Animation>()["NoConnection"].speed = -1;
					GameObject.Find("nointernet").GetComponent<Animation>()["NoConnection"].normalizedTime = 1;
					GameObject.Find("nointernet").GetComponent<Animation>().Play("NoConnection");					
				}			
			}
		}else if(!loading && !GameObject.Find("Intro").GetComponent<Animation>().IsPlaying("Intro")){
			// The main menu runs only after loading has ended and the "Intro" clip has finished.
			// Intro turns about the Y axis at 5 degrees per second unless loadingDontMove is set.
			if (!loadingDontMove){
				intro.transform.Rotate(0,Time.deltaTime * 5,0);	
			}
			// While the on-screen keyboard is open, its text is copied every frame to the name
			// label, PlayerInfo.name and the "name" pref. The player's name is therefore saved as
			// it is typed.
			if(keyBoard != null){
				if(keyBoard.active){
					// Names are cut to 8 characters; for example, "Hello World" becomes "Hello
					// Wo".
					if(keyBoard.text.Length > 8){
						PlayerName.text = keyBoard.text.Substring(0,8);
						PlayerInfo.name = keyBoard.text.Substring(0,8);		
					}else{
						PlayerName.text = keyBoard.text;
						PlayerInfo.name =  keyBoard.text;
					}
					PlayerPrefs.SetString("name", PlayerInfo.name);
				} 
				// Cancelling only drops the keyboard reference. Text copied in earlier frames
				// stays saved.
				if (keyBoard.wasCanceled){
					keyBoard = null;
				} 	
			} 
			// stopEverything is set while a help tooltip is shown. The menu is then skipped, and
			// the final else branch closes the tooltip on the next release.
			if(!stopEverything && menuClickable){
				// Panning works only when NotClickable is set, which the achievements button does,
				// and once the camera's move-in clip has finished.
				if (NotClickable && !Camera.main.GetComponent<Animation>().IsPlaying("Meni kamera achievements ka")){
						if(Input.GetMouseButtonDown(0)){
							// A new press sets clicked, so the drag branch below follows this
							// finger. It also clears moved so the gesture starts as a tap.
							moved = false;
							clicked = true;
							// Panning reads horizontal finger movement only.
							StartX = EndX = Input.mousePosition.x;
						}else if(Input.GetMouseButtonUp(0)){
							// Release zeroes the anchor but not force, so the camera keeps gliding
							// and slows down.
							StartX = EndX = 0;
						}else if(Input.GetMouseButton(0) && clicked){
							EndX = Input.mousePosition.x;
							// Each frame's finger delta becomes force, scaled by aspectRatio. For
							// example, a 20 px move to the left with aspectRatio 2 gives force 10.
							// StartX then moves up to EndX, so the next frame measures only new
							// movement.
							force = (StartX - EndX)  / aspectRatio;
							StartX = EndX;
							// Any real movement resets timeClicked and marks the gesture as moved.
							if(force != 0){
								timeClicked = 0;
								moved = true;
							}
						}
						// The camera moves by half the force only while the checked X position
						// stays between 89 and 106. Force then decays by 0.92 each frame, so 10
						// becomes 9.2, then 8.464, as the glide fades out.
						if (Camera.main.transform.position.x - force * 0.5f < 106){
							if(Camera.main.transform.position.x - force * 0.5f > 89){
								Camera.main.transform.Translate(force * 0.5f, 0, 0);
								force *= 0.92f;	
							}else{
								// Past the lower bound, finger tracking stops and a small fixed
								// force of 0.1 pushes the camera back. Past the upper bound,
								// below, the force is -0.1.
								clicked = false;
								force = 0.1f;
								Camera.main.transform.Translate(force * 0.5f, 0, 0);
							}
						}else{
							clicked = false;
							force = -0.1f;
							Camera.main.transform.Translate(force * 0.5f, 0, 0);
						}
				}
				// Presses on help buttons open a tooltip at once, with no release needed. The text
				// indexes are: Slow 0, Stop 1, Turbo 2, Pitanje 3, Casino 4, Kompas 5.
				if(Input.GetMouseButtonDown(0)){
					clickedOn = RaycastFunct(Input.mousePosition);
						if(clickedOn == "DugmeHelpCasino"){
							if(soundOn){
								GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
							}
							// Setting stopEverything sends the following frames to the closing
							// branch at the bottom. The next release then hides this tooltip.
							stopEverything = true;									
							helpHolder.GetComponentInChildren<TextMesh>().text = pomocText[4];
							// ReorderTexts is broadcast after the new text is set, so receivers
							// see the current text. DontRequireReceiver keeps the call from
							// logging an error when nothing handles it.
							helpHolder.BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
							helpHolder.transform.position = GameObject.Find(clickedOn).transform.position;
							helpHolder.GetComponent<Animation>()["HelpHolder"].speed = 1;
							helpHolder.GetComponent<Animation>()["HelpHolder"].normalizedTime = 0;
							helpHolder.GetComponent<Animation>().Play("HelpHolder");
						}else if(clickedOn == "DugmeHelpKompas"){
							if(soundOn){
								GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
							}
							stopEverything = true;									
							helpHolder.GetComponentInChildren<TextMesh>().text = pomocText[5];
							helpHolder.BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
							helpHolder.transform.position = GameObject.Find(clickedOn).transform.position;
							helpHolder.GetComponent<Animation>()["HelpHolder"].speed = 1;
							helpHolder.GetComponent<Animation>()["HelpHolder"].normalizedTime = 0;
							helpHolder.GetComponent<Animation>().Play("HelpHolder");
						}else if(clickedOn == "DugmeHelpPitanje"){
							if(soundOn){
								GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
							}
							stopEverything = true;									
							helpHolder.GetComponentInChildren<TextMesh>().text = pomocText[3];
							helpHolder.BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
							helpHolder.transform.position = GameObject.Find(clickedOn).transform.position;
							helpHolder.GetComponent<Animation>()["HelpHolder"].speed = 1;
							helpHolder.GetComponent<Animation>()["HelpHolder"].normalizedTime = 0;
							helpHolder.GetComponent<Animation>().Play("HelpHolder");
						}else if(clickedOn == "DugmeHelpTurbo"){
							if(soundOn){
								GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
							}
							stopEverything = true;									
							helpHolder.GetComponentInChildren<TextMesh>().text = pomocText[2];
							helpHolder.BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
							helpHolder.transform.position = GameObject.Find(clickedOn).transform.position;
							helpHolder.GetComponent<Animation>()["HelpHolder"].speed = 1;
							helpHolder.GetComponent<Animation>()["HelpHolder"].normalizedTime = 0;
							helpHolder.GetComponent<Animation>().Play("HelpHolder");
						}else if(clickedOn == "DugmeHelpStop"){
							if(soundOn){
								GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
							}
							stopEverything = true;									
							helpHolder.GetComponentInChildren<TextMesh>().text = pomocText[1];
							helpHolder.BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
							helpHolder.transform.position = GameObject.Find(clickedOn).transform.position;
							helpHolder.GetComponent<Animation>()["HelpHolder"].speed = 1;
							helpHolder.GetComponent<Animation>()["HelpHolder"].normalizedTime = 0;
							helpHolder.GetComponent<Animation>().Play("HelpHolder");
						}else if(clickedOn == "DugmeHelpSlow"){
							if(soundOn){
								GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
							}
							stopEverything = true;									
							helpHolder.GetComponentInChildren<TextMesh>().text = pomocText[0];
							helpHolder.BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
							helpHolder.transform.position = GameObject.Find(clickedOn).transform.position;
							helpHolder.GetComponent<Animation>()["HelpHolder"].speed = 1;
							helpHolder.GetComponent<Animation>()["HelpHolder"].normalizedTime = 0;
							helpHolder.GetComponent<Animation>().Play("HelpHolder");
						}else if(clickedOn.Contains("Achievements")){
							if(soundOn){
								GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
							}
							// stopAch tells the closing branch to hide achHelpHolder rather than
							// helpHolder.
							stopAch = true;
							stopEverything = true;									
							// The text after the 's' must be an integer, or int.Parse throws.
							int achievementIndex = int.Parse(clickedOn.Split(new char[]{'s'})[1]);
							achHelpHolder.GetComponentInChildren<TextMesh>().text = NapraviTekstPitanja(labelTexts[4 + achievementIndex], 13);
							// This tooltip sits 3 units nearer on Z than its icon. Its text is
							// wrapped by NapraviTekstPitanja with a width argument of 13.
							achHelpHolder.transform.position =  GameObject.Find(clickedOn).transform.position - new Vector3(0,0,3);
							achHelpHolder.GetComponent<Animation>()["HelpHolder"].speed = 1;
							achHelpHolder.GetComponent<Animation>()["HelpHolder"].normalizedTime = 0;
							achHelpHolder.GetComponent<Animation>().Play("HelpHolder");
						}else if(clickedOn != string.Empty){
							AnimateButton(GameObject.Find(clickedOn), 1);
						}
				}
				// Escape closes the topmost layer first: the shop, then the profile. Only when
				// neither is open does it show the quit dialog.
				if (Input.GetKeyUp(KeyCode.Escape)){
						if (inAppAktivan){
							// Stopping the clip first lets the reverse run from the end no matter
							// where the slide-in was.
							GameObject.Find("Inapp kolca").GetComponent<Animation>().Stop();
							GameObject.Find("Inapp kolca").GetComponent<Animation>()["Inapp Dolazi"].normalizedTime = 1;	
					    	GameObject.Find("Inapp kolca").GetComponent<Animation>()["Inapp Dolazi"].speed = -1;	
							GameObject.Find("Inapp kolca").GetComponent<Animation>().Play("Inapp Dolazi");
						    inAppAktivan = false;
						}else if (profilAktivan){
							profilAktivan = false;																			
							GameObject.Find("Meni profil").GetComponent<Animation>()["Meni profil se zatvara"].normalizedTime = 0;
							GameObject.Find("Meni profil").GetComponent<Animation>()["Meni profil se zatvara"].speed = 1;
							GameObject.Find("Meni profil").GetComponent<Animation>().Play("Meni profil se zatvara");
							if (soundOn){
								GameObject.Find("closeProfile").GetComponent<AudioSource>().Play();
							}
							GameObject.Find("Meni profil").GetComponent<Animation>().Play("Meni profil se zatvara");
							GameObject.Find("Inapp dugme").transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
							// An open leaderboard folds back at double speed (-2) on layer 64, so
							// it plays over the profile closing clip.
							if (outLeaderboard){
								GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].layer = 64;
								GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].speed = -2;
								GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].normalizedTime = 1;
								GameObject.Find("Meni profil").GetComponent<Animation>().Play("leaderBoard");
								outLeaderboard = false;
							}
						}else{
							// From the next frame, quitApp routes all input to the quit dialog
							// branch.
							quitApp = true;
							GameObject.Find("Disconect ikone").GetComponent<Animation>()["LogOff"].speed = 1;
							GameObject.Find("Disconect ikone").GetComponent<Animation>()["LogOff"].normalizedTime = 0;
							GameObject.Find("Disconect ikone").GetComponent<Animation>().Play("LogOff");			
						}
				}
				if(Input.GetMouseButtonUp(0)){
					// The pressed object gets its released look before the target is checked, so a
					// cancelled tap still restores it.
					if(clickedOn != string.Empty){
				     	AnimateButton(GameObject.Find(clickedOn), 2);
					}
					string releasedOn = RaycastFunct(Input.mousePosition);
					// With the shop open, a release on anything outside its button list becomes
					// "1". The equality check below then passes only if the pressed name was also
					// "1".
					if (inAppAktivan){
						if (releasedOn != "Dugme back inapp" && releasedOn != "buy ?" && releasedOn != "buy coins dugme" && releasedOn != "Restore" && releasedOn != "Remove ads"
						&& releasedOn != "buy coins1" && releasedOn != "buy coins2" && releasedOn != "buy coins3" && releasedOn != "buy coins4" && releasedOn != "buy energy" && releasedOn != "buy shortcut" 
						&& releasedOn != "buy slow" && releasedOn != "buy stop" && releasedOn != "buy token" && releasedOn != "buy turbo"
						){
							releasedOn = "1";
						}
					}else if (profilAktivan){
						// With the profile open, only its own buttons and any "DugmeHelp" button
						// keep their names.
						if (releasedOn != "Dugme leaderboard" && releasedOn != "Leaderbord pozadina" && releasedOn != "Dugme back profil" && releasedOn != "Inapp dugme" && releasedOn != "PlayerName" && !(releasedOn.Contains("DugmeHelp"))){
							releasedOn = "1";
						}
					}
					// Each accepted click is appended to clicker. Clearing clickedOn means a later
					// release with no new press cannot repeat this click or animate a button
					// again.
					if(releasedOn == clickedOn){
						clicker += releasedOn;
						clickedOn = string.Empty;							

						// "Plane75" clears the click history in clicker and closes the "facenotif"
						// panel by setting its IsOpen Animator flag to false.
						if(releasedOn == "Plane75"){
							clicker = string.Empty;
							GameObject.Find("facenotif").GetComponent<Animator>().SetBool("IsOpen", false);
						}
					
					
						// Facebook login through FacebookManager is skipped while loading is true.
						if(releasedOn == "Dugme face"){
							if(!loading){
								GameObject.Find("FacebookManager").GetComponent<FacebookManager>().UserLogin();
							}
						}

						// This second Facebook button starts login only when the Facebook SDK
						// reports no logged-in user.
						if(releasedOn == "Dugme face2"){
							if(!FB.IsLoggedIn){
								GameObject.Find("FacebookManager").GetComponent<FacebookManager>().UserLogin();
							}else{
								using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
									 using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
									 }
								}
							}
						}
						
						// Opens an ASCII keyboard with autocorrect and multiline turned off,
						// prefilled with the current name. The keyboard block at the top of this
						// branch copies its text each frame.
						if(releasedOn == "PlayerName"){
							TouchScreenKeyboard.hideInput = false;
							keyBoard = TouchScreenKeyboard.Open(PlayerInfo.name,TouchScreenKeyboardType.ASCIICapable,false, false);
						}
						
						// Left steps back through the 16 language slots, 0 to 15, with
						// wrap-around; for example, from 0 the index goes to 15.
						if(releasedOn == "Dugme skrol Levo"){
							izabraniJezikInt --;
							if (izabraniJezikInt < 0){
								izabraniJezikInt = 15;
							}
							JeziciAnimacije.izabraniJezik =	nizJezika[izabraniJezikInt];
							// Slots 13 to 15 are shown as a sprite on IzabraniJezik2, and 0 to 12
							// as a mesh on IzabraniJezik. The two renderers are swapped so only
							// one is visible.
							if (izabraniJezikInt > 12){
							IzabraniJezik2.GetComponent<Renderer>().enabled = true;
							IzabraniJezik.GetComponent<Renderer>().enabled = false;
							IzabraniJezik2.gameObject.GetComponent<Animation>().Play();
							IzabraniJezik2.sprite = GameObject.Find(JeziciAnimacije.izabraniJezik).GetComponent<SpriteRenderer>().sprite;
							}else{
								IzabraniJezik.GetComponent<Renderer>().enabled = true;
								IzabraniJezik2.GetComponent<Renderer>().enabled = false;
								IzabraniJezik.gameObject.GetComponent<Animation>().Play();
								IzabraniJezik.mesh = GameObject.Find(JeziciAnimacije.izabraniJezik).GetComponent<MeshFilter>().mesh;
							}
							
							// setTexts reloads the menu strings for the new language, and the
							// choice is saved under "IzabraniJezik".
							setTexts();
							PlayerPrefs.SetString("IzabraniJezik", JeziciAnimacije.izabraniJezik);
							PlayerPrefs.Save();
						}
						// Right steps forward through the same slots, wrapping 15 back to 0.
						if(releasedOn == "Dugme skrol Desno"){
							izabraniJezikInt ++;
							if (izabraniJezikInt > 15){
								izabraniJezikInt =  0;
							}
							JeziciAnimacije.izabraniJezik =	nizJezika[izabraniJezikInt];
							if (izabraniJezikInt > 12){
							IzabraniJezik2.GetComponent<Renderer>().enabled = true;
							IzabraniJezik.GetComponent<Renderer>().enabled = false;
							IzabraniJezik2.gameObject.GetComponent<Animation>().Play();
							IzabraniJezik2.sprite = GameObject.Find(JeziciAnimacije.izabraniJezik).GetComponent<SpriteRenderer>().sprite;
							}else{
								IzabraniJezik2.GetComponent<Renderer>().enabled = false;
								IzabraniJezik.GetComponent<Renderer>().enabled = true;
								IzabraniJezik.gameObject.GetComponent<Animation>().Play();
								IzabraniJezik.mesh = GameObject.Find(JeziciAnimacije.izabraniJezik).GetComponent<MeshFilter>().mesh;
							}
							
							setTexts();
							PlayerPrefs.SetString("IzabraniJezik", JeziciAnimacije.izabraniJezik);
							PlayerPrefs.Save();
						}
						
						
						
						// The clip's direction depends on outLeaderboard before it flips: closed
						// plays forward from 0, and open plays backward from 1. The sound choice
						// uses that same old value.
						if(releasedOn == "Dugme leaderboard"){
							GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].speed = outLeaderboard == true ? -1 : 1;
							GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].layer = 64;
							GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].normalizedTime = outLeaderboard == true ? 1 : 0;
							GameObject.Find("Meni profil").GetComponent<Animation>().Play("leaderBoard");
							if(soundOn){
								if (!outLeaderboard){
								GameObject.Find("openBook").GetComponent<AudioSource>().Play();
								}else{
									GameObject.Find("closeProfile").GetComponent<AudioSource>().Play();
								}
							}
							outLeaderboard = !outLeaderboard;
							if(outLeaderboard){
								using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
									 using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
									
									 }
								}
							}
						}
						
						// Tapping the leaderboard background always folds the leaderboard closed.
						if (releasedOn == "Leaderbord pozadina"){
							outLeaderboard = false;
							if(soundOn){
							GameObject.Find("closeProfile").GetComponent<AudioSource>().Play();
							}
							GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].speed = -1;
							GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].layer = 64;
							GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].normalizedTime = 1;
							GameObject.Find("Meni profil").GetComponent<Animation>().Play("leaderBoard");
						}
						
						if(releasedOn == "Gameplay pticica"){
							GameObject.Find("Gameplay pticica").GetComponent<Animation>().Stop();
							GameObject.Find("Gameplay pticica").GetComponent<Animation>().Play("Pticica skok");
							pticicaClick ++;
							// A coin is given only when the tap count is exactly 5; later taps
							// push the count past 5 and add nothing.
							if (pticicaClick == 5){
								GameObject.Find("coins partikli ptica").GetComponent<ParticleSystem>().Emit(1);
								PlayerInfo.coins ++;
								PlayerPrefs.SetInt("coins", PlayerInfo.coins);
								coinsText2.text = coinsText.text = PlayerInfo.coins.ToString();
							}
						}
												
						// Energy is raised from 0 to 1 and saved before ReversePlanetAndPlay
						// starts, so a player with no energy can still start a game.
						if(releasedOn == "Dugme veliko play"){
							waitForCheck = true;
							if (PlayerInfo.energy == 0){
								PlayerPrefs.SetInt("energy", 1);
								PlayerInfo.energy = 1;
							}
							StartCoroutine("ReversePlanetAndPlay");
						}
						
						if(releasedOn == "Claimholder"){
							// The collider is turned off before the reward, so the gift gives its
							// 50 coins only once. Its "claim" pref is also removed.
							GameObject.Find("Claimholder").GetComponent<Collider>().enabled = false;
							PlayerPrefs.DeleteKey("claim");
							GameObject.Find("Claimholder").GetComponent<Animation>()["claim"].speed = -1;
							GameObject.Find("Claimholder").GetComponent<Animation>()["claim"].normalizedTime = 1;
							GameObject.Find("Claimholder").GetComponent<Animation>().Play("claim");
							GameObject.Find("poklon1").GetComponent<Animation>().Play("Poklon izabran");
							PlayerInfo.coins +=50;
							PlayerPrefs.SetInt("coins", PlayerInfo.coins);
							coinsText.text = coinsText2.text = PlayerInfo.coins.ToString();
							PlayerPrefs.Save();
						}
						
						// "moreApps" calls RateApp.
						if (releasedOn == "moreApps"){
							RateApp();
						}
						
						if(releasedOn == "privacyPolicy"){
							GameObject.Find("PrivacyPolicyPanel").GetComponent<PrivacyPolicyLoader>().EnablePanel();
						}

						// Opening the profile refreshes the six item counters from PlayerInfo.
						// Plane20Net is shown when JeziciAnimacije.cantFindConnection is true.
						if(releasedOn == "Dugme profil"){						
							if (!profilAktivan){
								if(soundOn){
									GameObject.Find("openProfile").GetComponent<AudioSource>().Play();
								}
								GameObject.Find("Inapp dugme").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
								profilAktivan = true;
								GameObject.Find("shortcutNum").GetComponent<TextMesh>().text = PlayerInfo.shortcuts.ToString();
								GameObject.Find("removeNum").GetComponent<TextMesh>().text = PlayerInfo.removeQuestion.ToString();
								GameObject.Find("slowNum").GetComponent<TextMesh>().text = PlayerInfo.slowDowns.ToString();
								GameObject.Find("speedNum").GetComponent<TextMesh>().text = PlayerInfo.speedUps.ToString();
								GameObject.Find("stopNum").GetComponent<TextMesh>().text = PlayerInfo.stops.ToString();
								GameObject.Find("tokenNum").GetComponent<TextMesh>().text = PlayerInfo.tokens.ToString();
								GameObject.Find("Plane20Net").GetComponent<Renderer>().enabled = JeziciAnimacije.cantFindConnection;
								// The "leaderBoard" clip is held at its start (speed 0, time 0) on
								// layer 7 while the profile opens, so the leaderboard stays folded
								// until its button is tapped.
								GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].layer = 7;
								GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].speed = 0;
								GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].normalizedTime = 0;
								GameObject.Find("Meni profil").GetComponent<Animation>().Play("leaderBoard");
								GameObject.Find("Meni profil").GetComponent<Animation>().Play("Meni profil se otvara");
							}
						}

						// The options view moves the camera, logo, Intro and character with four
						// clips started together.
						if(releasedOn == "Dugme setup"){
							Camera.main.GetComponent<Animation>().Play("Meni kamera options ide");
							GameObject.Find("Meni logo").GetComponent<Animation>().Play("Logo nestaje");
							GameObject.Find("Intro").GetComponent<Animation>().Play("Options ide");
							GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter options ka");
							if(soundOn){
								GameObject.Find("KarakterOptionsKa").GetComponent<AudioSource>().Play();
							}
						}
						
						// "Dugme back2" leaves the options view by starting the matching return
						// clips.
						if(releasedOn == "Dugme back2"){
							GameObject.Find("Meni logo").GetComponent<Animation>().Play("Logo pojavljivanje");
							Camera.main.GetComponent<Animation>().Play("Meni kamera options odlazi");
							GameObject.Find("Intro").GetComponent<Animation>().Play("Options odlazi");
							GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter options od");
							if(soundOn){
								GameObject.Find("KarakterOptionsOd").GetComponent<AudioSource>().Play();
							}
						}
						
						// Leaving achievements clears NotClickable, which turns off camera
						// panning.
						if(releasedOn == "Dugme back"){
							GameObject.Find("Meni logo").GetComponent<Animation>().Play("Logo pojavljivanje");
							NotClickable = false;
							Camera.main.GetComponent<Animation>().Play("Meni kamera achievemnts od");
							GameObject.Find("Intro").GetComponent<Animation>().Play("Achivments odlazi");
							GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter achievemnts od");
							if(soundOn){
								GameObject.Find("KarakterAchievemntsOd").GetComponent<AudioSource>().Play();
							}
						}
					
						// Entering achievements sets NotClickable. Panning starts once the
						// camera's move-in clip has finished.
						if(releasedOn == "Dugme achievments"){
							GameObject.Find("Meni logo").GetComponent<Animation>().Play("Logo nestaje");
							NotClickable = true;
							Camera.main.GetComponent<Animation>().Play("Meni kamera achievements ka");
							GameObject.Find("Intro").GetComponent<Animation>().Play("Achievements ide");
							GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter achievements ide");
							if(soundOn){
								GameObject.Find("KarakterAchievemntsKa").GetComponent<AudioSource>().Play();
							}
						}
						
						if(releasedOn == "Inapp dugme"){		
							// An open profile is closed first so it does not sit under the shop.
							// The same steps are used as in "Dugme back profil".
							if (profilAktivan){
								ZenvirixCMS.Instance.IsActionLoaded("Reward");
								profilAktivan = false;																			
								GameObject.Find("Meni profil").GetComponent<Animation>()["Meni profil se zatvara"].normalizedTime = 0;
								GameObject.Find("Meni profil").GetComponent<Animation>()["Meni profil se zatvara"].speed = 1;
								GameObject.Find("Meni profil").GetComponent<Animation>().Play("Meni profil se zatvara");
								GameObject.Find("Meni profil").GetComponent<Animation>().Play("Meni profil se zatvara");
								if (soundOn){
									GameObject.Find("closeProfile").GetComponent<AudioSource>().Play();
								}
								GameObject.Find("Inapp dugme").transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
							}
							// The "zavesa spusta" clip is frozen halfway (time 0.5, speed 0),
							// which holds its pose while the shop is open.
							GameObject.Find("saloni kolica3").GetComponent<Animation>()["zavesa spusta"].normalizedTime = .5f;	
					    	GameObject.Find("saloni kolica3").GetComponent<Animation>()["zavesa spusta"].speed = 0;
							GameObject.Find("saloni kolica3").GetComponent<Animation>().Play("zavesa spusta");
							GameObject.Find("Inapp kolca").GetComponent<Animation>()["Inapp Dolazi"].normalizedTime = 0;	
					    	GameObject.Find("Inapp kolca").GetComponent<Animation>()["Inapp Dolazi"].speed = 1;
							GameObject.Find("Inapp kolca").GetComponent<Animation>().Play("Inapp Dolazi");
						    inAppAktivan = true;
							// The call to the Android activity's ClickedOnInApp is wrapped in
							// try/catch. Any exception is discarded, and inAppAktivan is already
							// set.
							try{
								using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
							 		using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
									 jo.Call("ClickedOnInApp");
									}
								}							
							}catch (System.Exception){}
						}
						// Each in-app package button passes its own product key to AnimInApp.
						if(releasedOn == "Inapp paket veci"){
							using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
							 using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
									AnimInApp("GeoQuiz3D-Big");
							 }
							}
						}
						
						if (releasedOn == "Inapp Energija2"){
							using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
							 using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
							  	AnimInApp("GeoQuiz3D-Energy");
							 }
							}
						}
						
						if(releasedOn == "Inapp paket manji2"){
							using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
							 using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
									AnimInApp("GeoQuiz3D-Traps");
							 }
							}
						}
						
						if(releasedOn == "Inapp paket manji"){
							AnimInApp("GeoQuiz3D-Helps");
						}
						
						
						// Back from the shop runs saloniAnim when coinsbuy is set; otherwise it
						// slides the shop out backward. noSaloni blocks both.
						if(releasedOn == "Dugme back inapp" && !noSaloni){
							if (coinsbuy){
								StartCoroutine(saloniAnim());
							}else{
								GameObject.Find("Inapp kolca").GetComponent<Animation>().Stop();
								GameObject.Find("Inapp kolca").GetComponent<Animation>()["Inapp Dolazi"].normalizedTime = 1;	
					    		GameObject.Find("Inapp kolca").GetComponent<Animation>()["Inapp Dolazi"].speed = -1;	
								GameObject.Find("Inapp kolca").GetComponent<Animation>().Play("Inapp Dolazi");
						    	inAppAktivan = false;
							}
						}
						// "buy coins dugme" starts saloniAnim unless noSaloni is set.
						if(releasedOn == "buy coins dugme" && !noSaloni){
							StartCoroutine(saloniAnim());
						}
						// Buying with coins follows one pattern: check the price, deduct it, emit
						// coin particles, add one item, update both coin labels and the button's
						// count, then save. For example, 25 coins buying "buy ?" at 10 leaves 15
						// coins.
						if (releasedOn == "buy ?"){
							if (PlayerInfo.coins >= 10){
								PlayerInfo.coins -= 10;
								coinspartikli.Emit(5);
								if(soundOn){
									GameObject.Find("coinsZvuk").GetComponent<AudioSource>().Play();
								}
								PlayerInfo.removeQuestion ++;
								coinsText2.text = coinsText.text = PlayerInfo.coins.ToString();
								// The count is written into the pressed button's child TextMesh,
								// and its first child's animation plays.
								GameObject.Find(releasedOn).GetComponentInChildren<TextMesh>().text = PlayerInfo.removeQuestion.ToString();
								GameObject.Find(releasedOn).transform.GetChild(0).GetComponent<Animation>().Play();
								PlayerPrefs.SetInt("coins", PlayerInfo.coins);
								PlayerPrefs.SetInt("removeQuestion", PlayerInfo.removeQuestion);
								PlayerPrefs.Save();
							}else if (!noSaloni){
								StartCoroutine(saloniAnim());
							}
						}
						// A stop costs 50 coins.
						if (releasedOn == "buy stop"){
							if (PlayerInfo.coins >= 50){
								PlayerInfo.coins -= 50;
								coinspartikli.Emit(15);
								if(soundOn){
									GameObject.Find("coinsZvuk").GetComponent<AudioSource>().Play();
								}
								PlayerInfo.stops ++;
								coinsText2.text = coinsText.text = PlayerInfo.coins.ToString();
								GameObject.Find(releasedOn).GetComponentInChildren<TextMesh>().text = PlayerInfo.stops.ToString();
								GameObject.Find(releasedOn).transform.GetChild(0).GetComponent<Animation>().Play();
								PlayerPrefs.SetInt("coins", PlayerInfo.coins);
								PlayerPrefs.SetInt("stops", PlayerInfo.stops);
								PlayerPrefs.Save();
							}else if (!noSaloni){
								StartCoroutine(saloniAnim());
							}
						}
						// A slow-down costs 30 coins.
						if (releasedOn == "buy slow"){
							if (PlayerInfo.coins >= 30){
								PlayerInfo.coins -= 30;
								coinspartikli.Emit(10);
								if(soundOn){
									GameObject.Find("coinsZvuk").GetComponent<AudioSource>().Play();
								}
								PlayerInfo.slowDowns ++;
								coinsText2.text = coinsText.text = PlayerInfo.coins.ToString();
								GameObject.Find(releasedOn).GetComponentInChildren<TextMesh>().text = PlayerInfo.slowDowns.ToString();
								GameObject.Find(releasedOn).transform.GetChild(0).GetComponent<Animation>().Play();
								PlayerPrefs.SetInt("coins", PlayerInfo.coins);
								PlayerPrefs.SetInt("slowDowns", PlayerInfo.slowDowns);
								PlayerPrefs.Save();
							}else if (!noSaloni){
								StartCoroutine(saloniAnim());
							}
						}
						// A token costs 10 coins.
						if (releasedOn == "buy token"){
							if (PlayerInfo.coins >= 10){
								PlayerInfo.coins -= 10;
								coinspartikli.Emit(5);
								if(soundOn){
									GameObject.Find("coinsZvuk").GetComponent<AudioSource>().Play();
								}
								coinsText2.text = coinsText.text = PlayerInfo.coins.ToString();
								PlayerInfo.tokens ++;
								GameObject.Find(releasedOn).GetComponentInChildren<TextMesh>().text = PlayerInfo.tokens.ToString();
								GameObject.Find(releasedOn).transform.GetChild(0).GetComponent<Animation>().Play();
								PlayerPrefs.SetInt("coins", PlayerInfo.coins);
								PlayerPrefs.SetInt("tokens", PlayerInfo.tokens);
								PlayerPrefs.Save();
							}else if (!noSaloni){
								StartCoroutine(saloniAnim());
							}
						}
						// A speed-up (turbo) costs 40 coins.
						if (releasedOn == "buy turbo"){
							if (PlayerInfo.coins >= 40){
								PlayerInfo.coins -= 40;
								if(soundOn){
									GameObject.Find("coinsZvuk").GetComponent<AudioSource>().Play();
								}
								coinspartikli.Emit(10);
								coinsText2.text = coinsText.text = PlayerInfo.coins.ToString();
								PlayerInfo.speedUps ++;
								GameObject.Find(releasedOn).GetComponentInChildren<TextMesh>().text = PlayerInfo.speedUps.ToString();
								GameObject.Find(releasedOn).transform.GetChild(0).GetComponent<Animation>().Play();
								PlayerPrefs.SetInt("coins", PlayerInfo.coins);
								PlayerPrefs.SetInt("speedUps", PlayerInfo.speedUps);
								PlayerPrefs.Save();
							}else if (!noSaloni){
								StartCoroutine(saloniAnim());
							}
						}
						
						// Energy refill is offered only below 25 and costs 2 coins per missing point. It
						// always leaves the bar full at 25/25.
						if(releasedOn == "buy energy" && PlayerInfo.energy < 25){
							// For example, at energy 18 the refill costs (25 - 18) * 2 = 14 coins.
							// A player with 13 coins cannot afford it.
							if (PlayerInfo.coins >= (25 - PlayerInfo.energy) * 2){
								PlayerInfo.coins -= (25 - PlayerInfo.energy) * 2;
								coinsText2.text = coinsText.text = PlayerInfo.coins.ToString();
								PlayerInfo.energy = 25;
								GameObject.Find("fillEnergyHolder").GetComponent<Animation>().Play();
								coinspartikli.Emit(7);
								if(soundOn){
									GameObject.Find("coinsZvuk").GetComponent<AudioSource>().Play();
								}
								// The bar and its texture scale go back to 1, which is the
								// full-bar look.
								GameObject.Find("EnergyBar").transform.localScale = new Vector3(1,1,1);
								GameObject.Find("EnergyBar").transform.GetChild(0).GetComponent<Renderer>().material.mainTextureScale = new Vector2(1,1);
								PlayerInfo.energy = 25;
								GameObject.Find("EnergyLeftText").GetComponent<TextMesh>().text = "25/25";
								PlayerPrefs.SetInt("coins", PlayerInfo.coins);
								PlayerPrefs.SetInt("energy", PlayerInfo.energy);
								PlayerPrefs.Save();
							}else if (!noSaloni){
								StartCoroutine(saloniAnim());
							}
						}
						// A shortcut costs 50 coins.
						if (releasedOn == "buy shortcut"){
							if (PlayerInfo.coins >= 50){
								PlayerInfo.coins -= 50;
								coinspartikli.Emit(15);
								if(soundOn){
									GameObject.Find("coinsZvuk").GetComponent<AudioSource>().Play();
								}
								PlayerInfo.shortcuts ++;
								GameObject.Find(releasedOn).GetComponentInChildren<TextMesh>().text = PlayerInfo.shortcuts.ToString();
								GameObject.Find(releasedOn).transform.GetChild(0).GetComponent<Animation>().Play();
								coinsText2.text = coinsText.text = PlayerInfo.coins.ToString();
								PlayerPrefs.SetInt("coins", PlayerInfo.coins);
								PlayerPrefs.SetInt("shortcuts", PlayerInfo.shortcuts);
								PlayerPrefs.Save();
							}else if (!noSaloni){
								StartCoroutine(saloniAnim());
							}
						}
						
						// Ad removal and the "mega" pack send a "Buy" message to
						// "StartUpGameObject(Clone)" with their product key.
						if (releasedOn == "Remove ads"){
							Debug.Log("ressss");
							GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy", "Removeads");
						}
						
						// Each coin source button calls a different external offer or reward
						// provider.
						if (releasedOn == "buy coins1"){
							Debug.Log(1);
							AndroidExtension.CallMethod("GetJar");
						}
						
						if (releasedOn == "buy coins2"){
							TapjoyPlugin.ShowOffers();
						}
						
						if (releasedOn == "buy coins3"){
							ZenvirixCMS.Instance.StartCMSAction("Reward");
						}
						
						if (releasedOn == "buy coins4"){
							GameObject.Find("StartUpGameObject(Clone)").SendMessage("Buy","mega");
						}
						
						// Closing the profile also folds an open leaderboard at double speed, so
						// the next profile opening starts with it folded.
						if(releasedOn == "Dugme back profil" && profilAktivan){
							profilAktivan = false;																			
							GameObject.Find("Meni profil").GetComponent<Animation>()["Meni profil se zatvara"].normalizedTime = 0;
							GameObject.Find("Meni profil").GetComponent<Animation>()["Meni profil se zatvara"].speed = 1;
							GameObject.Find("Meni profil").GetComponent<Animation>().Play("Meni profil se zatvara");
							if(soundOn){
								GameObject.Find("closeProfile").GetComponent<AudioSource>().Play();
							}
							GameObject.Find("Meni profil").GetComponent<Animation>().Play("Meni profil se zatvara");
							GameObject.Find("Inapp dugme").transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
							if (outLeaderboard){
								GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].layer = 64;
								GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].speed = -2;
								GameObject.Find("Meni profil").GetComponent<Animation>()["leaderBoard"].normalizedTime = 1;
								GameObject.Find("Meni profil").GetComponent<Animation>().Play("leaderBoard");
								outLeaderboard = false;
							}
						}
						
						// The quit button saves the same energy and date keys as the quit dialog,
						// then calls quitt after 0.3 seconds.
						if(releasedOn == "Dugme quit"){
							PlayerPrefs.SetInt("energy", PlayerInfo.energy);
							PlayerPrefs.SetInt("minutes", JeziciAnimacije.currentDate.Minute);
							PlayerPrefs.SetInt("hours", JeziciAnimacije.currentDate.Hour);
							PlayerPrefs.SetInt("year", JeziciAnimacije.currentDate.Year);
							PlayerPrefs.SetInt("day", JeziciAnimacije.currentDate.Day);
							PlayerPrefs.SetInt("month", JeziciAnimacije.currentDate.Month);
							PlayerPrefs.Save();
							Invoke("quitt",0.3f);
						}
						if(releasedOn == "Dugme muzika"){
							// The gramophone shows the combined state. With music off it plays
							// "Gramofon zvuk" if sound is on, and stops along with the Notice
							// particles if not. The button mesh is swapped and "music" is saved as
							// 0 or 1.
							musicOn = !musicOn;
							if(!musicOn){
							GameObject.Find("menuMusic").GetComponent<AudioSource>().Stop();
							if(soundOn){
								GameObject.Find("Meni gramfon").GetComponent<Animation>().Play("Gramofon zvuk");
							}else{
								GameObject.Find("Meni gramfon").GetComponent<Animation>().Stop();
								GameObject.Find("Notice").GetComponent<ParticleSystem>().Stop();
							}
							GameObject.Find("Dugme muzika").GetComponent<MeshFilter>().mesh = GameObject.Find("Dugme muzika ne").GetComponent<MeshFilter>().mesh;
							PlayerPrefs.SetInt("music", 0);
							}else{
							GameObject.Find("menuMusic").GetComponent<AudioSource>().Play();
							if(!soundOn){
								GameObject.Find("Notice").GetComponent<ParticleSystem>().Play();
							}
							GameObject.Find("Meni gramfon").GetComponent<Animation>().Play("Gramofon muzika");
							GameObject.Find("Dugme muzika").GetComponent<MeshFilter>().mesh = GameObject.Find("Dugme muzika2").GetComponent<MeshFilter>().mesh;
							PlayerPrefs.SetInt("music", 1);
							}
						}
					
						if(releasedOn == "Dugme sound"){
							// Muting sound stops the gramophone only when music is off too.
							// Turning sound back on with music off restarts the "Gramofon zvuk"
							// pose and the Notice particles.
							soundOn = !soundOn;
							if(!soundOn){
								if(!musicOn){
									GameObject.Find("Meni gramfon").GetComponent<Animation>().Stop();
									GameObject.Find("Notice").GetComponent<ParticleSystem>().Stop();
								}
								GameObject.Find("Dugme sound").GetComponent<MeshFilter>().mesh = GameObject.Find("Dugme sound ne").GetComponent<MeshFilter>().mesh;
								PlayerPrefs.SetInt("sound", 0);
							}else{
								if(!musicOn){
									GameObject.Find("Meni gramfon").GetComponent<Animation>().Play("Gramofon zvuk");
									GameObject.Find("Notice").GetComponent<ParticleSystem>().Play();
								}
								GameObject.Find("Dugme sound").GetComponent<MeshFilter>().mesh = GameObject.Find("Dugme sound2").GetComponent<MeshFilter>().mesh;
								PlayerPrefs.SetInt("sound", 1);
							}
						}					
					}
				}
			}else if(Input.GetMouseButtonUp(0)){
				// Any release while a tooltip is open clears stopEverything and plays the open
				// tooltip's clip backward. stopAch picks which tooltip that is.
				stopEverything = false;
				if(stopAch){
					stopAch = false;
							achHelpHolder.GetComponent<Animation>()["HelpHolder"].speed = -1;
							achHelpHolder.GetComponent<Animation>()["HelpHolder"].normalizedTime = 1;
							achHelpHolder.GetComponent<Animation>().Play("HelpHolder");	
				}else{
						helpHolder.GetComponent<Animation>()["HelpHolder"].speed = -1;
						helpHolder.GetComponent<Animation>()["HelpHolder"].normalizedTime = 1;
						helpHolder.GetComponent<Animation>().Play("HelpHolder");
				}
			}
		}
	}
}
