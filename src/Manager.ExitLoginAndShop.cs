/*
 * Handles the menu-side flows of a game manager: tearing down a finished round, a native login,
 * posting after login, toggling the shop panel between coin packs and item buttons, and awarding
 * single coins. EndPlay rewinds players, icons, tokens and static animation counters so the next
 * round starts clean, then persists the date and achievements. FacebookLoginFunk checks
 * connectivity, calls a native Android method and schedules CancelLogin as a 5 s timeout; LogedIn
 * cancels that timeout, stores the returned identity and posts to the wall. Shop coroutines rely
 * on shared flags (coinsbuy, noSaloni, InAppOut), and shootCoins chains into Dodaj1 after a delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

/// <summary>
/// Glavna skripta za upravljanje
/// igrom
/// </summary>
public partial class Manager : MonoBehaviour {
/// <summary>
/// Endgame
/// </summary>
void EndPlay()
		{
		// Only when kraj is set are the lists saved and the leaderboard panel sent back: a speed
		// of -2 with normalizedTime 1 plays the clip backwards from its last frame at double
		// speed.
		if(kraj) {
		   parserRef.saveLists(); // save the latest userlist if there is one and exit menu
		   GameObject.Find("Leaderbord pozadina2").GetComponent<Animation>()["LeaderboardAnimacija"].speed = -2;
		   GameObject.Find("Leaderbord pozadina2").GetComponent<Animation>()["LeaderboardAnimacija"].normalizedTime = 1;
		   GameObject.Find("Leaderbord pozadina2").GetComponent<Animation>().Play("LeaderboardAnimacija");
		    }
		// whatSet runs here, before setCar and setWhat further down, so the same script sees the
		// pre-reset state first.
		player1.transform.GetChild(0).GetComponent<AuticScript>().whatSet();
		// Every vehicle sound source is stopped one by one, so a sound still playing from the
		// round cannot carry into the menu.
		VozRegular.GetComponent<AudioSource> ().Stop ();
		VozBrzi.GetComponent<AudioSource> ().Stop ();
		VozSpori.GetComponent<AudioSource> ().Stop ();
		AutoRegular.GetComponent<AudioSource> ().Stop ();
		AutoBrzi.GetComponent<AudioSource> ().Stop ();
		AutoSpori.GetComponent<AudioSource> ().Stop ();
		AvionRegular.GetComponent<AudioSource> ().Stop ();
		AvionBrzi.GetComponent<AudioSource> ().Stop ();
		AvionSpori.GetComponent<AudioSource> ().Stop ();
		BrodRegular.GetComponent<AudioSource> ().Stop ();
		BrodBrzi.GetComponent<AudioSource> ().Stop ();
		BrodSpori.GetComponent<AudioSource> ().Stop ();
		// Disabling this collider keeps the round's finish trigger from firing again while the
		// menu is shown.
		GameObject.Find("Kraj").GetComponent<Collider>().enabled = false;
		player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Stop();
		player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Stop();
		player3.transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<Animation> ().Stop ();
		player4.transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<Animation> ().Stop ();
		// A short trail time makes player1's trail shrink quickly instead of leaving a long streak
		// behind during the return to the menu.
		player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TrailRenderer>().time = 0.1f;
		player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<KolcaScript>().setCar();
		player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<KolcaScript>().setCar();
		player3.transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<KolcaScript> ().setCar ();
		player4.transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<KolcaScript> ().setCar ();
		player1.transform.GetChild(0).GetComponent<AuticScript>().setWhat(); // upisi poslednju stvar koju je kupio
		// Players 2 to 4 and the path carrier are hidden, while player1 stays visible.
		player3.transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<Renderer> ().enabled = false;
		GameObject.Find("Nosi animaciju Putanje").transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().enabled = false;
		player4.transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<Renderer> ().enabled = false;
		player2.transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<Renderer> ().enabled = false;
		GameObject.Find("Intro").transform.Find("Camera").GetComponent<Camera>().enabled = true;
		GameObject.Find("Intro").GetComponent<Animation>().Play("Vraca se u meni");
		// Each child under zetonHolder is both hidden and made non-colliding, so collected and
		// uncollected tokens alike stop reacting until the next round re-enables them.
		Transform zHolder = GameObject.Find ("zetonHolder").transform;
		for (int i = 0; i < zHolder.childCount; i++) {
			zHolder.GetChild (i).GetComponent<Renderer>().enabled = false;
			zHolder.GetChild (i).GetComponent<Collider>().enabled = false;
		}
		// These counters and flags are static, so they survive between rounds; without this reset
		// the next round would resume with the previous values for all four players.
		AnimationExtensions.leftFrames1 = 0;
		AnimationExtensions.leftFrames2 = 0;
		AnimationExtensions.leftFrames3 = 0;
		AnimationExtensions.leftFrames4 = 0;
		AnimationExtensions.braker1 = false;
		AnimationExtensions.braker2 = false;
		AnimationExtensions.braker3 = false;
		AnimationExtensions.braker4 = false;
		player1.GetComponent<Animation>().Stop();
		player2.GetComponent<Animation>().Stop();
		player3.GetComponent<Animation>().Stop();
		player4.GetComponent<Animation>().Stop();
		// The slow marker is hidden only for players whose reverseSlow flag is set, whereas stop
		// and speed markers are hidden for all four unconditionally.
		if(reverseSlow1)
			player1Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
		if(reverseSlow2)
			player2Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
		if(reverseSlow3)
			player3Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
		if(reverseSlow4)
			player4Maker.transform.Find("slow").GetComponent<Renderer>().enabled = false;
		player1Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
		player2Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
		player3Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
		player4Maker.transform.Find("stop").GetComponent<Renderer>().enabled = false;
		player1Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
		player2Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
		player3Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
		player4Maker.transform.Find("speed").GetComponent<Renderer>().enabled = false;
		#region ICONS
		// Each icon is stopped before its renderer is disabled.
		player1Icon.Stop();
		player1Icon.GetComponent<Renderer>().enabled = false;
		player2Icon.Stop();
		player2Icon.GetComponent<Renderer>().enabled = false;
		player3Icon.Stop();
		player3Icon.GetComponent<Renderer>().enabled = false;
		player4Icon.Stop();
		player4Icon.GetComponent<Renderer>().enabled = false;
		#endregion
		GameObject.Find("Meni logo").GetComponent<Animation>().Play();
		#region SETANJE PLAYERA
		// Setting normalizedTime 0 and speed 1, then Play followed by Stop, leaves each player
		// posed at the first frame of the path clip, because Unity rewinds an animation when it is
		// stopped.
		player1.GetComponent<Animation>()["Animacija Putanje"].normalizedTime = 0;
		player1.GetComponent<Animation>()["Animacija Putanje"].speed = 1f;
		player1.GetComponent<Animation>().Play("Animacija Putanje");
		player1.GetComponent<Animation>().Stop();
		player2.GetComponent<Animation>()["Animacija Putanje"].normalizedTime = 0;
		player2.GetComponent<Animation>()["Animacija Putanje"].speed = 1f;
		player2.GetComponent<Animation>().Play("Animacija Putanje");
		player2.GetComponent<Animation>().Stop();
		player3.GetComponent<Animation>()["Animacija Putanje"].normalizedTime = 0;
		player3.GetComponent<Animation>()["Animacija Putanje"].speed = 1f;
		player3.GetComponent<Animation>().Play("Animacija Putanje");
		player3.GetComponent<Animation>().Stop();
		player4.GetComponent<Animation>()["Animacija Putanje"].normalizedTime = 0;
		player4.GetComponent<Animation>()["Animacija Putanje"].speed = 1f;
		player4.GetComponent<Animation>().Play("Animacija Putanje");
		player4.GetComponent<Animation>().Stop();
		bool wait;
		// The four path coroutines are started together so all players move along the path in
		// parallel.
		StartCoroutine(AnimationExtensions.Play(player1.GetComponent<Animation>(), "Animacija Putanje", 0, 4080, true, false, (what) => wait = false, 1));
		StartCoroutine(AnimationExtensions.Play(player2.GetComponent<Animation>(), "Animacija Putanje", 0, 4080, true, false, (what) => wait = false, 1));
		StartCoroutine(AnimationExtensions.Play(player3.GetComponent<Animation>(), "Animacija Putanje", 0, 4080, true, false, (what) => wait = false, 1));
		StartCoroutine(AnimationExtensions.Play(player4.GetComponent<Animation>(), "Animacija Putanje", 0, 4080, true, false, (what) => wait = false, 1));
		#endregion
		player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play();
		player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play();
		player3.transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<Animation> ().Play ();
		player4.transform.GetChild(0).GetChild(0).GetChild (0).GetComponent<Animation> ().Play ();
		// The date is stored as five separate integers, so reading it back needs all five keys.
		PlayerPrefs.SetInt ("minutes", JeziciAnimacije.currentDate.Minute);
		PlayerPrefs.SetInt ("hours", JeziciAnimacije.currentDate.Hour);
		PlayerPrefs.SetInt ("year", JeziciAnimacije.currentDate.Year);
		PlayerPrefs.SetInt ("day", JeziciAnimacije.currentDate.Day);
		PlayerPrefs.SetInt ("month", JeziciAnimacije.currentDate.Month);
		PlayerPrefs.Save ();
		// Achievements are joined with '|' and no trailing separator: an array of 0,1,1 becomes
		// "0|1|1". The final index uses Length-1, so the array must have at least one element.
		string toSave = string.Empty;
		for (int i = 0; i < MenuScript.achievments.Length - 1; i++) {
			toSave += MenuScript.achievments [i] + "|";
		}
		toSave += MenuScript.achievments[MenuScript.achievments.Length-1];
		PlayerPrefs.SetString ("achievements", toSave);
		PlayerPrefs.Save ();
		// Time.timeScale goes back to 1 so any pause or slow-down from the round does not carry
		// into the menu.
		Time.timeScale = 1;
	}
	/// <summary>
	/// Reverses the loading animation from its end, hiding the indicator. Called directly when
	/// there is no connection, or by Invoke 5 s after the native login call if LogedIn has not
	/// cancelled it first.
	/// </summary>
	void CancelLogin()
	{
		loading = false;
		GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].speed = -1;
		GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].normalizedTime = 1;
		GameObject.Find ("Loading").GetComponent<Animation> ().Play ("Loading start 1");
		// ako posle 5s i dalje sedi na loadingu gasi isti
		stopToPost = false;
	}
	/// <summary>
	/// The 1 s wait happens after loading is set but before the indicator appears.
	/// </summary>
	IEnumerator FacebookLoginFunk()
	{
		// STARTUJE CVRCAK I KRE'E DA SE POVEZUJE NA FB
		loading = true;
		yield return new WaitForSeconds (1f);
		
		GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].speed = 1;
		GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].normalizedTime = 0;
		GameObject.Find ("Loading").GetComponent<Animation> ().Play ("Loading start 1");
		// A plain web request acts as the connectivity test: an empty or null error means the page
		// loaded and the native login is attempted.
		var www = new WWW ("https://www.facebook.com/");
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			JeziciAnimacije.cantFindConnection = false;
			// The current Android activity is fetched through UnityPlayer and its FacebookLogin
			// method is called; this path only works in an Android build, and both Java handles
			// are released by the using blocks.
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("FacebookLogin", "string2");
					loading = true;
					// Timeout: if nothing cancels this Invoke within 5 s, CancelLogin hides the
					// indicator.
					Invoke ("CancelLogin", 5); // ako posle 5s i dalje sedi na loadingu gasi isti
				}
			}
		} else {
			// Without a connection the indicator is hidden at once rather than after the timeout.
			JeziciAnimacije.cantFindConnection = true;
			CancelLogin ();
		}
	}
    public static int ugao = 0;
	/// <summary>
	/// Receives pName as "id|name"; at least one '|' is required, otherwise data[1] is out of
	/// range. Cancelling the pending CancelLogin first stops the timeout from hiding the indicator
	/// after a successful login.
	/// </summary>
	void LogedIn(string pName)
	{
		CancelInvoke ("CancelLogin");
		PlayerPrefs.SetInt ("AutoLogin", 1);
		PlayerPrefs.Save ();
		loading = false;
		GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].speed = -1;
		GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].normalizedTime = 1;
		GameObject.Find ("Loading").GetComponent<Animation> ().Play ("Loading start 1");
		// Achievement 12 is set on login and the whole array is re-serialized with the same join
		// as in EndPlay.
		MenuScript.achievments [12] = 1;
		string toSave = string.Empty;
		for (int i = 0; i < MenuScript.achievments.Length - 1; i++) {
			toSave += MenuScript.achievments [i] + "|";
		}
		toSave += MenuScript.achievments [MenuScript.achievments.Length-1];
		PlayerPrefs.SetString ("achievements", toSave);
		PlayerPrefs.Save ();
		string[] data = pName.Split (new char[]{ '|' });
		// Names longer than 9 characters are cut to 9: "ABCDEFGHIJK" becomes "ABCDEFGHI"; a
		// 9-character name is kept whole.
		if (data [1].Length > 9) {
			PlayerInfo.name=data [1].Substring (0, 9);
		} else {
			PlayerInfo.name = data [1];
		}
		PlayerInfo.fBookId = data [0];
		PlayerPrefs.SetString ("name", PlayerInfo.name);
		PlayerPrefs.SetString ("fBookId", PlayerInfo.fBookId);
		// With postQuestionAfterLogin set, a shuffled quiz question is posted. Otherwise a fixed promo text is
		// posted and postQuestionAfterLogin is cleared.
		if (postQuestionAfterLogin) {

	        // i is 0 to 3 and rotates answers pitanje[2] to pitanje[5] across A to D. Example i =
	        // 1: A = pitanje[4], B = pitanje[5], C = pitanje[2], D = pitanje[3].
	        int i = UnityEngine.Random.Range(0,4);
            string toPostF = pitanje [1] +
		        "A. " + pitanje [2 + (i+1)%4] +
				"   B. " + pitanje [2 + (i+2)%4] +
				"  C. " + pitanje [2 + (i+3)%4] +
				"  D. " + pitanje [2 + i+0];
			// The text goes to the native BragOnWall method through the current Android activity.
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("BragOnWall", toPostF);
				}
			}
			// The loading animation is replayed forward from its start while the post is in
			// progress.
			GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].normalizedTime = 0;
			GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].speed = 1;
			GameObject.Find ("Loading").GetComponent<Animation> ().Play ("Loading start 1");
			// stopToPost stays true until cleared; CancelLogin also clears it.
			stopToPost = true;
			// Both branches award 2 tokens, saved immediately, and schedule CancelPost 5 s later.
			PlayerInfo.tokens += 2; // svaki put kad post subp (toliko vredi)
			PlayerPrefs.SetInt ("tokens", PlayerInfo.tokens);
			PlayerPrefs.Save ();
			// postOnce is set only in the question branch.
			postOnce = true;
			Invoke ("CancelPost", 5);
		} else {
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("BragOnWall", "If you liked out previous version,  YOU WILL LOVE 3D version EVEN MORE! Our well-known Geography Quiz game that has achieved great worldwide success and reached the top of the iTunes app charts all over the world is available now in the 3D version! Try it out!");
				}
			}
			GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].normalizedTime = 0;
			GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].speed = 1;
			GameObject.Find ("Loading").GetComponent<Animation> ().Play ("Loading start 1");
			stopToPost = true;
			PlayerInfo.tokens += 2; // svaki put kad post subp (toliko vredi)
			PlayerPrefs.SetInt ("tokens", PlayerInfo.tokens);
			PlayerPrefs.Save ();
			Invoke ("CancelPost", 5);
			// Clearing the flag here means the next login posts the promo text again unless
			// something sets postQuestionAfterLogin before it.
			postQuestionAfterLogin = false;
		}

	}
	/// <summary>
	/// Opens the shop straight onto the coin packs, with no toggle and no noSaloni guard, unlike
	/// saloniAnim.
	/// </summary>
	IEnumerator saloniAnim2()
	{
		// The player-buttons animation is re-enabled only while the "buy shortcut2" renderer is
		// showing; the Play below runs either way.
		if (GameObject.Find ("buy shortcut2").GetComponent<Renderer> ().enabled)  // da se vratis zeton animacija
			GameObject.Find ("Dugmici pozicija igraca").GetComponent<Animation> ().enabled = true;
		GameObject.Find ("Dugmici pozicija igraca").GetComponent<Animation> ().Play ("igracianim");

		// A speed of 0 at normalizedTime 0.5 freezes the curtain at its halfway pose instead of
		// animating it.
		GameObject.Find ("saloni kolica3").GetComponent<Animation> () ["zavesa spusta"].normalizedTime = 0.5f;
		GameObject.Find ("saloni kolica3").GetComponent<Animation> () ["zavesa spusta"].speed = 0;
		GameObject.Find ("saloni kolica3").GetComponent<Animation> ().Play ("zavesa spusta");
		// InAppOut marks the in-app panel as shown; the panel's entry clip then plays from its
		// start.
		InAppOut = true;
		GameObject.Find ("Inapp kolca").GetComponent<Animation> () ["Inapp Dolazi"].normalizedTime = 0;
		GameObject.Find ("Inapp kolca").GetComponent<Animation> () ["Inapp Dolazi"].speed = 1;
		GameObject.Find ("Inapp kolca").GetComponent<Animation> ().Play ("Inapp Dolazi");
		// Coin packs get both collider and renderer enabled so they can be seen and tapped, while
		// every item button is hidden and made untappable.
		GameObject.Find ("buy coins1").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("buy coins2").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("buy coins3").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("buy coins4").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("buy coins1").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("buy coins2").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("buy coins3").GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("buy coins4").GetComponent<Renderer> ().enabled = true;

		GameObject.Find ("buy ?").GetComponent<Collider> ().enabled = false;
		GameObject.Find ("buy energy").GetComponent<Collider> ().enabled = false;
		GameObject.Find ("buy shortcut").GetComponent<Collider> ().enabled = false;
		GameObject.Find ("buy slow").GetComponent<Collider> ().enabled = false;
		GameObject.Find ("buy stop").GetComponent<Collider> ().enabled = false;
		GameObject.Find ("buy token").GetComponent<Collider> ().enabled = false;
		GameObject.Find ("buy turbo").GetComponent<Collider> ().enabled = false;
		GameObject.Find ("buy ?").GetComponent<Renderer> ().enabled = false;
		GameObject.Find ("buy energy").GetComponent<Renderer> ().enabled = false;
		GameObject.Find ("buy shortcut").GetComponent<Renderer> ().enabled = false;
		GameObject.Find ("buy slow").GetComponent<Renderer> ().enabled = false;
		GameObject.Find ("buy stop").GetComponent<Renderer> ().enabled = false;
		GameObject.Find ("buy token").GetComponent<Renderer> ().enabled = false;
		GameObject.Find ("buy turbo").GetComponent<Renderer> ().enabled = false;

		// The coroutine ends after this wait.
		yield return new WaitForSeconds (0.25f);
	}
	/// <summary>
	/// Toggles the shop between coin packs and item buttons each time it runs. noSaloni is true for
	/// the whole run, about 0.85 s of scaled time (0.1 + 0.1 + 0.25 + 0.4).
	/// </summary>
	IEnumerator saloniAnim()
	{
		Debug.Log ("COINS IN GAME");
	
		noSaloni = true;



		yield return new WaitForSeconds (0.1f);
		// The curtain clip restarts from 0 at normal speed before the contents are swapped.
		GameObject.Find ("saloni kolica3").GetComponent<Animation> () ["zavesa spusta"].normalizedTime = 0;
		GameObject.Find ("saloni kolica3").GetComponent<Animation> () ["zavesa spusta"].speed = 1;
		GameObject.Find ("saloni kolica3").GetComponent<Animation> ().Play ("zavesa spusta");
		
		yield return new WaitForSeconds (0.1f);
		yield return new WaitForSeconds (0.25f);
		// coinsbuy false shows coin packs and hides items; true does the reverse. Example:
		// starting false, the first run shows coins and sets it true, and the next run shows
		// items.
		if (!coinsbuy) {
			GameObject.Find ("buy coins1").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy coins2").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy coins3").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy coins4").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy coins1").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("buy coins2").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("buy coins3").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("buy coins4").GetComponent<Renderer> ().enabled = true;
	
			GameObject.Find ("buy ?").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy energy").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy shortcut").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy slow").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy stop").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy token").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy turbo").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy ?").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("buy energy").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("buy shortcut").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("buy slow").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("buy stop").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("buy token").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("buy turbo").GetComponent<Renderer> ().enabled = false;
		} else {
			GameObject.Find ("buy coins1").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy coins2").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy coins3").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy coins4").GetComponent<Collider> ().enabled = false;
			GameObject.Find ("buy coins1").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("buy coins2").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("buy coins3").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("buy coins4").GetComponent<Renderer> ().enabled = false;
	
			GameObject.Find ("buy ?").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy energy").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy shortcut").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy slow").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy stop").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy token").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy turbo").GetComponent<Collider> ().enabled = true;
			GameObject.Find ("buy ?").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("buy energy").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("buy shortcut").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("buy slow").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("buy stop").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("buy token").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("buy turbo").GetComponent<Renderer> ().enabled = true;
		}
		// Flipping after the swap makes consecutive runs alternate between the two views.
		coinsbuy = !coinsbuy;
		// noSaloni is cleared only after this extra 0.4 s, so the flag also covers the time after
		// the swap.
		yield return new WaitForSeconds (0.4f);
		noSaloni = false;
		
	}
	/// <summary>
	/// Plays "SmallBuy 1" backwards from its end: speed -1 with normalizedTime 1.
	/// </summary>
	void antT() // ANTICIPACIJA PRATECA PRI KUPOVINI ZETONA
	{
		GameObject.Find ("Plane 1").GetComponent<Animation> () ["SmallBuy 1"].speed = -1;
		GameObject.Find ("Plane 1").GetComponent<Animation> () ["SmallBuy 1"].normalizedTime = 1;
		GameObject.Find ("Plane 1").GetComponent<Animation> ().Play ("SmallBuy 1");
	}
	/// <summary>
	/// One particle is emitted, and the coin itself is added 0.8 s later by Dodaj1, so the count
	/// changes after the particle has had time to be seen.
	/// </summary>
	void shootCoins() // dodaje novcic u game
	{
		GameObject.Find ("Parice koje dobijas").GetComponent<ParticleSystem> ().Emit (1);
		Invoke ("Dodaj1", 0.8f); // sacekaj da stignes da pogledas 
	}
	/// <summary>
	/// Adds exactly one coin, saves it at once, and writes the same string to all three coin labels
	/// so they stay in step.
	/// </summary>
	void Dodaj1() // dodaje novcic u game
	{
		GameObject.Find ("Dugme shop").GetComponent<Animation> ().Play ("Novcic se dodaje");
		PlayerInfo.coins += 1;
		PlayerPrefs.SetInt ("coins", PlayerInfo.coins);
		PlayerPrefs.Save ();
		string toWrite = PlayerInfo.coins.ToString ();
		coinsText.text = toWrite;
		coinsText3.text = toWrite;
		coinsText4.text = toWrite;
	}
}
