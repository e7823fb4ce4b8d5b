/*
 * Moves between the Menu and Play levels. It pauses an intro or zoom clip by setting its speed to
 * 0, then a coroutine checks Application.loadedLevelName each frame and restores the speed once
 * the target level is loaded. LoadMenuFunction2 plays the menu's arrival effects, sets the static
 * gotovoUcitavanje flag and advances a launch counter that can open a rating prompt.
 */
using UnityEngine;
using System.Collections;

public class LoadMenu : MonoBehaviour {
	public static bool gotovoUcitavanje=false;

	// Use this for initialization
	void Start () {
	
	}
	
	public void LoadMenuFunction(){
		Application.LoadLevelAsync("Menu");
		transform.Find("Camera").GetComponent<Camera>().clearFlags=CameraClearFlags.Color;
		}

	public void LoadPlayFunction(){
		// Freezes the zoom clip so that it resumes only after waitForPlay sees Play loaded.
		GetComponent<Animation> () ["ZoomPlanet"].speed = 0f;
		StartCoroutine ("waitForPlay");

	}

	public void LoadMenuFunction2(){
		gotovoUcitavanje = true;
		// Rewinding to time 0 at speed 1 makes the clip restart forward even if it was left paused
		// or finished.
		GameObject.Find ("Dugme veliko play").GetComponent<Animation> () ["VelikoPlayDugme"].normalizedTime = 0;
		GameObject.Find ("Dugme veliko play").GetComponent<Animation> () ["VelikoPlayDugme"].speed = 1;
		GameObject.Find ("Dugme veliko play").GetComponent<Animation> ().Play ();
		Camera.main.SendMessage ("timeToPlayBanner",SendMessageOptions.DontRequireReceiver);

		// Counting happens only while the "rate" key is absent and MenuScript.rater is 0.
		if (!PlayerPrefs.HasKey ("rate") && MenuScript.rater == 0) {
			PlayerPrefs.SetInt ("rateNum", PlayerPrefs.GetInt ("rateNum") + 1);
			Debug.Log ("RAteNMUER:" + PlayerPrefs.GetInt ("rateNum"));
			// Example: counts 1 to 4 do nothing. At 5 the counter resets to 0 and the prompt
			// plays. With PlayerInfo.removeAdds true, the counter keeps rising without a reset.
			if (PlayerPrefs.GetInt ("rateNum") >= 5 && !PlayerInfo.removeAdds) {
				PlayerPrefs.SetInt ("rateNum", 0);

				GameObject.Find ("RateApp").GetComponent<Animation> () ["LogOff"].normalizedTime = 0;
				GameObject.Find ("RateApp").GetComponent<Animation> () ["LogOff"].speed = 1;
				Camera.main.transform.SendMessage ("OnRate", SendMessageOptions.DontRequireReceiver);
				GameObject.Find ("RateApp").GetComponent<Animation> ().Play ("LogOff");
			}
		}


		if(MenuScript.soundOn){
			GameObject.Find ("PlayDugme").GetComponent<AudioSource> ().Play ();
		}

		GameObject.Find ("Dugme veliko play").transform.GetChild(0).GetComponent<ParticleSystem>().Play();

		// Once "firstFace" is stored, later calls skip this block, so the notification opens only
		// once.
		if (!PlayerPrefs.HasKey ("firstFace")) {
			PlayerPrefs.SetInt ("firstFace", 1);
			GameObject.Find ("facenotif").GetComponent<Animator> ().SetBool ("IsOpen", true);

			if(MenuScript.soundOn){
				GameObject.Find ("PlayDugme").GetComponent<AudioSource> ().Play ();
			}
		}


	}

	public void LoadPauseToLoad(){
		// In Menu, Intro is left running. Elsewhere it is frozen until waitForMenu restores it.
		if (Application.loadedLevelName != "Menu") {
			GetComponent<Animation> () ["Intro"].speed = 0f;
		} 
		StartCoroutine ("waitForMenu");

	
	}

	IEnumerator waitForPlay(){
		Application.LoadLevelAsync("Play");

		// Waits one frame per pass until the async load has made Play the loaded level.
		while(Application.loadedLevelName!="Play"){
			yield return null;
		}
		GetComponent<Animation> () ["ZoomPlanet"].speed = 1f;



	}

	IEnumerator waitForMenu(){
		while(Application.loadedLevelName!="Menu"){
			yield return null;
		}
		GetComponent<Animation> () ["Intro"].speed = 1f;
		GetComponent<Animation> () ["Vraca se u meni"].speed = 1f;
		yield return null;



	}


	public void LoadMenuFunction3(){
		// Intro and the return clip are frozen here, and waitForMenu resumes them after Menu
		// loads.
		Camera.main.enabled = false;
		GetComponent<Animation> () ["Intro"].speed = 0f;
		GetComponent<Animation> () ["Vraca se u meni"].speed = 0f;
		StartCoroutine ("waitForMenu");
		Application.LoadLevel("Menu");
		transform.Find("Camera").GetComponent<Camera>().clearFlags=CameraClearFlags.Color;

		try{
			// Calls HideAdMob on the current Android activity. The empty catch swallows any
			// exception, so the menu load goes on regardless.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo =jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo.Call ("HideAdMob");
				}

			}
		}catch(System.Exception){
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
