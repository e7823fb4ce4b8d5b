/*
 * Handles the game's ad icon timing, saving and restoring state when the app is paused, energy
 * refill from server time, and the scripted lobby lead-in before a race. When the app is paused,
 * OnApplicationPause saves energy, the current date, level and achievements to PlayerPrefs and
 * asks the Android activity to schedule local notifications. On resume, it times out any open
 * question and starts GetTime, which credits energy for the minutes spent away.
 * WaitForPlayersCoroutine shows the opponents arriving and runs a 3-2-1-Go countdown, then hands
 * control to the setPitanje and KarakterAnimator coroutines. ShowAds and stopZezancija play the
 * icon animation forward and backward, and Invoke timers then set the ad flags.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public partial class Manager : MonoBehaviour {

	private bool playAll=true;
	private int appearAt=5;
	private bool postOnce=false;
	private bool dontHide=false;
	private float tezina = 1;
	private string odgovori = string.Empty;
	private int speedNumber2;
	private int speedNumber3;
	private int speedNumber4;
	public Material powerOn;
	public Material powerOff;
	private bool endOnNextClick=false;
	private bool buyEnergy;
	private bool outLeaderboard=false;
	private bool idle = true;
	private TextMesh TimerText;
	private bool pauzirano;
	public Font PitanjaFont;
	public Font JosJedanFont;
	/// <summary>
	/// Scaled on Y by energy/25 in GetTime, so 25 energy is full height and 0 collapses it.
	/// </summary>
	private Transform EnergyHolder;
	private Material IkonaStop; 
	private Material IkonaSlow  ;
	private Material IkonaSpeed ;
	private ParticleSystem player1Icon;
	private ParticleSystem player2Icon;
	private ParticleSystem player3Icon;
	private ParticleSystem player4Icon;
	private TextMesh coinsText;
	private TextMesh coinsText2;
	private TextMesh coinsText3;
	private TextMesh coinsText4;
	private ParticleSystem coinspartikli;
	private ParticleSystem coinspartikli2;
	private ParticleSystem coinspartikli3;
	private ParticleSystem coinspartikli4;
	private GameObject helpHolder;
	private bool disconectBool = false;
	private bool stopEverything;
	public string[] pitanje;
	private GameObject dugmePauza;
	private string whatAnimation = "Animacija Putanje";
	private string whatAnimation2= "Animacija Putanje";
	private string whatAnimation3 = "Animacija Putanje";
	private string whatAnimation4 = "Animacija Putanje";
	private MeshFilter whatIsWon;
	private bool reverseProfilStuff;
	private bool speed2 = false;
	private bool speed3 = false;
	private bool speed4 = false;
	private bool slowPl2 = true;
	private bool slowPl3 = true;
	private bool slowPl4= true;
	private bool stopPl2 = true;
	private bool stopPl3 = true;
	private bool stopPl4 = true;
	private bool noHelp = true;
	private bool firstquestion=true;
	private bool firstquestion2=true;
	private bool reverseSlow1=false;
	private bool reverseStop1=false;
	private bool reverseSlow2=false;
	private bool reverseStop2 =false;
	private bool reverseSlow3= false;
	private bool reverseStop3 =false;
	private bool reverseSlow4= false;
	private bool reverseStop4 =false;
	private bool skipSlow2=false;
	private bool skipSlow3=false;
	private bool skipSlow4=false;
	public MeshFilter stop;
	public MeshFilter speed;
	public MeshFilter slow;
	public MeshFilter token;
	public MeshFilter remov;
	public MeshFilter shortcut;
	public MeshFilter coins;
	private GameObject Aparat;
	private int pokusaj;
	private float totalFrames = 4080;
	private float totalFrames2 = 4080;
	private float totalFrames3 = 4080;
	private float totalFrames4 = 4080;
	private bool shareQuestion =false;
	private bool AparatOut = false;
	private bool InAppOut = false;
	private GameObject inAppHolder;
	private bool kraj = false;
	private string[] tutorijali;
	private bool winnerBool;
	private int counterUnload=0;
	public int tacanOdgovor;
	private int pozTime=0;
	private int pozTime2=0;
	private int pozTime3=0;
	private int pozTime4=0;
	/// <summary>
	/// Zeroed on resume when a question was open, so the countdown reads as expired at once.
	/// </summary>
	private float leftToPlay=0;
	private float leftToPlay2=0;
	private float leftToPlay3=0;
	private float leftToPlay4=0;
	private float timeIdle=0;
	private string iconLink = string.Empty;
	private string iTunesLink = string.Empty;
	private bool flipKartice = false;
	/// <summary>
	/// Starts at 15; set to 0 on resume when a question was waiting, along with the timer text.
	/// </summary>
	private int timerTextInt=15;
	private string kojaPrecica;
	private string dodatniTekst = "Regular";
	private bool SwapWait=true;
	private int waitForOthers =4;
	/// <summary>
	/// True while a question waits for an answer; OnApplicationPause uses it on resume to force
	/// that question to end as unanswered.
	/// </summary>
	private bool clickAble=false;
	private XMLParser parserRef;
	private TextMesh timer;
	private TextMesh ScoreText;
	private GameObject zvezdice;
	private int scoreOnLevel = 0;
	private bool NotClickable=false;
	private GameObject clickedOn;
	private GameObject clickedOn2;
	private GameObject clickedOn3;
	private GameObject clickedOnAdds;
	private GameObject player1;
	private GameObject player2;
	private GameObject player3;
	private GameObject player4;
	private GameObject player1Maker;
	private GameObject player2Maker;
	private GameObject player3Maker;
	private GameObject player4Maker;
	private int ply1Pos=0;
	private int ply2Pos=0;
	private int ply3Pos=0;
	private int ply4Pos=0;
	private int ply1Add;
	private int ply2Add ;
	private int ply3Add;
	private int ply4Add ;
	private Transform player2Mock;
	private Transform player3Mock;
	private Transform player4Mock;
	private float energyTimer = 120;
	private ParticleSystem GramofonSystem;
	private int[] order;
	/// <summary>
	/// Set true on pause and cleared on resume, so it is only true while the app is in the
	/// background.
	/// </summary>
	private bool paused=false;
	private CameraScript cameraScriptRef;
	private GameObject GamePlayTorba;
	private bool speed1;
	private int Removee;
	private bool slowee ;
	private bool slowee2 = false;
	private bool stopee  = false;
	private bool ply2Slow=false;
	private bool ply3Slow=false;
	private bool ply4Slow=false;
	private bool ply2stop=false;
	private bool ply3stop=false;
	private bool ply4stop=false;
	private bool buySmall=false;
	private GameObject ContinueButton;
	private ParticleSystem speedZvezdice1;
	private ParticleSystem speedZvezdice2;
	private ParticleSystem speedZvezdice3;
	private ParticleSystem speedZvezdice4;
	private TextMesh expiriance;
	private bool profilOut=false;
	private int answersInARow=0;
	private int questionsInAGame=0;
	private int kazinoNumber = 0;
	private TextMesh EnergyLeftText;
	private ParticleSystem MunjicePlus;
	private ParticleSystem MunjiceMinus;
	private GameObject[] changeFontReference;
	private string[] addLanguages;
	public Font otherFont;
	private string[] tekstovi;
	private bool stopToPost = false;
	private bool clickOnPower;
	private bool postQuestionAfterLogin = false;
	/// <summary>
	/// True only for the 0.6 s window between stopZezancija starting the reverse icon animation and
	/// dddd clearing the flags.
	/// </summary>
	private bool hiding=false;
	/// <summary>
	/// Set by d2 one second after the icon starts appearing, and cleared by dddd once the icon has
	/// hidden.
	/// </summary>
	private bool outAdd;
	private bool oneAdd;
	/// <summary>
	/// True from ShowAds until the icon is hidden; WaitForPlayersCoroutine then skips the
	/// character's waiting clip so it does not restart the one ShowAds began.
	/// </summary>
	private bool playingAdds=false;
	private bool waitEn2=false;
	private int raceRoll;
	private bool playTutorial = false;
	private bool FirstSlow=false;
	private int moveBy;
	private float VremeIzmedju =0f;
	private TextMesh GamePlayTorbaPomoc2x;
	private TextMesh GamePlayTorbaPomocPitanje;
	private TextMesh GamePlayTorbaSlow;
	private TextMesh GamePlayTorbaStop;
	private GameObject VozRegular;
	private GameObject VozBrzi;
	private GameObject VozSpori;
	private GameObject AutoBrzi;
	private GameObject AutoSpori;
	private GameObject AutoRegular;
	private GameObject AvionBrzi;
	private GameObject AvionSpori;
	private GameObject AvionRegular;
	private GameObject BrodBrzi;
	private GameObject BrodSpori;
	private GameObject BrodRegular;
	private bool waitForContinue=false;
	private bool waitForSort=false;
	private int num2SpeedCount=0;
	private int num3SpeedCount=0;
	private int num4SpeedCount=0;
	private bool stopTutorialSlow = false;
	private bool sloweeBot =false;
	private bool rejtuj = false;
	private bool playTacno=false;
	private bool playNetacno = false;
	private bool playPobeda = false;
	private bool playPitanja = false;
	private bool removerTutorijal=false;
	private Material save;
	private Vector3 scaleSave;
	private bool playContinue=false;
	private bool lose=false;
	private bool loading=false;
	private float deltaVreme;
	private bool minimizingInApp;
	private float lastTime = 0;
	private float lastCoinTime = 0;
	private float coinEffectTime = 0f;
	private float lastUpdateTime = 0f;
	private float menuOpenTime = 0f;
	private bool cancelShare = false;
	private bool spinning=false;
	private float startAparatX;
	private float EndAparatX;
	private float timeAparatX;
	private ParticleSystem newLevelParticle;
	private bool PitanjeZaPrecicu;
	private int pl2Shortcuts =0;
	private int pl3Shortcuts =0;
	private int pl4Shortcuts =0;
	private string imePobednika=string.Empty;
	private bool endCardShown = false;
	private bool coinsbuy = false;
	private bool noSaloni = false;
	private bool saloni2 = false;

	/// <summary>
	/// Stores the store address in iTunesLink and starts ShowAds by name, so the coroutine can also
	/// be stopped by name; the cs argument is not read.
	/// </summary>
	public void ShowAd(string cs){

		iTunesLink = "https://play.google.com/store/apps/details?id=com.Defender3";
		StartCoroutine ("ShowAds");
	
	}

	/// <summary>
	/// After a one-second delay, restarts the character's waiting clip from frame zero, marks an ad
	/// as playing, and plays the icon appear clip forward; d2 follows one second later.
	/// </summary>
	IEnumerator ShowAds(){

		Debug.Log ("ShowAds___________________________________________________________________________");
		yield return new WaitForSeconds (1);
		GameObject.Find ("Karakter telo").GetComponent<Animation> () ["Karakter ceka igrace"].speed = 1;
		GameObject.Find ("Karakter telo").GetComponent<Animation> () ["Karakter ceka igrace"].normalizedTime = 0;
		GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter ceka igrace");
		playingAdds = true;
		GameObject.Find ("IKONA").GetComponent<Animation> () ["ikona animacija izlazi u igri"].speed = 1f;
		GameObject.Find ("IKONA").GetComponent<Animation> () ["ikona animacija izlazi u igri"].normalizedTime = 0f;
		GameObject.Find ("IKONA").GetComponent<Animation> ().Play ("ikona animacija izlazi u igri");
		Invoke ("d2", 1f);
	}

	/// <summary>
	/// Hides the icon by playing its appear clip backward, starting at normalizedTime 1 with speed
	/// -1. Stop comes first so Play starts the clip again from the new time instead of continuing
	/// the old state. The dddd call scheduled here clears all ad flags 0.6 s later.
	/// </summary>
	void stopZezancija(){

		Invoke ("dddd", 0.6f);
		hiding = true;
	
		GameObject.Find ("IKONA").GetComponent<Animation> ().Stop ();
	
		GameObject.Find ("IKONA").GetComponent<Animation> () ["ikona animacija izlazi u igri"].speed = -1f;
		GameObject.Find ("IKONA").GetComponent<Animation> () ["ikona animacija izlazi u igri"].normalizedTime = 1f;
		GameObject.Find ("IKONA").GetComponent<Animation> ().Play ("ikona animacija izlazi u igri");
	
	
		playingAdds = false;
	
	
	}

	/// <summary>
	/// End of the hide sequence: clears every ad flag, so a new ShowAd can begin from a clean
	/// state.
	/// </summary>
	void dddd(){
	
		playingAdds = false;
		hiding=false;
		outAdd = false;

	}

	void d2(){
	
		outAdd = true;
	
	}

	/// <summary>
	/// pauseStatus true means the app went to the background and state is saved; false means it
	/// came back and time-based updates are run.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {

		if (pauseStatus) {

			Debug.Log(JeziciAnimacije.currentDate);

			paused=true;

			// The energy value and the pause time are written together so GetTime can later work
			// out how long the app was away.
			PlayerPrefs.SetInt("energy",PlayerInfo.energy);

			PlayerPrefs.SetInt("minutes",JeziciAnimacije.currentDate.Minute);
			PlayerPrefs.SetInt("hours",JeziciAnimacije.currentDate.Hour);
			PlayerPrefs.SetInt("year",JeziciAnimacije.currentDate.Year);
			PlayerPrefs.SetInt("day",JeziciAnimacije.currentDate.Day);
			PlayerPrefs.SetInt("month",JeziciAnimacije.currentDate.Month);

			PlayerPrefs.Save();

			int chDan = 0;
			int chMon = 0;
			int chGod = 0;

			// The extra-coin offer is armed only when GetPast holds "0" and no earlier offer is
			// waiting. It also needs the last stored check date to differ from today.
			if(PlayerPrefs.HasKey("GetPast")  && !PlayerPrefs.HasKey("WaitForIt") && PlayerPrefs.GetString("GetPast")=="0") {

				chDan = PlayerPrefs.GetInt("checkExtraCoinsDan");
				chMon=  PlayerPrefs.GetInt("checkExtraCoinsMesec");
				chGod = PlayerPrefs.GetInt("checkExtraCoinsGodina");


				if(chGod!=JeziciAnimacije.currentDate.Year || chMon!=JeziciAnimacije.currentDate.Month || chDan!=JeziciAnimacije.currentDate.Day) {
				    
					// WaitForIt blocks the offer from being armed again until something clears it.
					PlayerPrefs.SetInt("WaitForIt",1);

					
					// Both calls go through the Android activity and are wrapped in try/catch. A
					// platform without that activity or method then skips the notifications but
					// still saves. The delay in the second call, 60*60*3, matches the three hours
					// added to GetPast below.
					try{
					using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
						using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
							jo.Call("sendNotification","You will get 50 extra coins in 3 hours!",5,2);
							jo.Call("sendNotification","Your 50 extra coins are ready!",60*60*3,3);
						}
					}
					}catch(System.Exception){

					}
					
					// GetPast stores the tick count of now plus three hours, so the string is no
					// longer "0" and the check above fails on later pauses.
					PlayerPrefs.SetString("GetPast",JeziciAnimacije.currentDate.AddHours(3).Ticks.ToString());
					Debug.Log ("Woot");
					parserRef.saveLists();
					PlayerPrefs.Save();
				}



			}


			// Energy refills at one unit per 120 seconds up to 25, so the delay is
			// 120*(25-energy). For example, energy 20 gives 600 seconds. Energy of 24 or 25
			// schedules nothing.
			if(PlayerInfo.energy<24){

				Debug.Log ("launch" + (120*(25-PlayerInfo.energy)));
				try{
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
						jo.Call("sendNotification","Your energy is full. You can Play Now!",120*(25-PlayerInfo.energy),1);
					}
				}
				}catch(System.Exception){

					
					
				}
			}

			// Joins the achievement values with "|" and leaves no trailing separator: [1,0,1]
			// becomes "1|0|1". The last element is added after the loop.
			string tekstSave = string.Empty;
			int i;
			for(i=0;i<MenuScript.achievments.Length-1; i++){
				tekstSave = tekstSave + MenuScript.achievments[i].ToString()+ "|";
			}
			tekstSave = tekstSave + MenuScript.achievments[i].ToString();
			
			PlayerPrefs.SetString ("achievements", tekstSave);
			PlayerPrefs.SetInt ("level",PlayerInfo.level);
			PlayerPrefs.SetInt ("prevLevelExp", PlayerInfo.prevLevelExp);
			PlayerPrefs.SetInt ("expiriance", PlayerInfo.expiriance);
			PlayerPrefs.SetInt ("totalExpiriance", PlayerInfo.totalExpiriance);
			PlayerPrefs.Save ();



		} else {


			Debug.Log(JeziciAnimacije.currentDate);

			// Counts resumes until a "rate" key exists; GetInt returns 0 for a missing rateNum, so
			// the first resume stores 1.
			if(!PlayerPrefs.HasKey("rate")){
			PlayerPrefs.SetInt("rateNum",PlayerPrefs.GetInt("rateNum")+1);
				Debug.Log ("RAteNMUER:" + PlayerPrefs.GetInt("rateNum"));
			}


			paused=false;
			// A question left open while away is ended as if its time ran out. The attempt count
			// is set to 4 and the timer to 0, MovePitanje moves on, CountDown is stopped, and the
			// question still counts toward questionsInAGame.
			if(clickAble){
				pokusaj=4;
				timer.text="0";
				timerTextInt=0;
				StartCoroutine("MovePitanje");
				StopCoroutine("CountDown");
				questionsInAGame++;
			}

			paused=pauseStatus;
			paused =false;

			// Runs on every resume, whether or not a question was open, to credit energy from
			// server time.
			StartCoroutine (GetTime ());

		}
	}
	public void WaitForPlayers(){
		
	
		
		StartCoroutine ("WaitForPlayersCoroutine");
		
		
	}
	
	/// <summary>
	/// The three opponent names come from parserRef and fill slots 2 to 4; slot 1 is the local
	/// player's name. Each arrival waits a random 0.4–1.5 s, so the order stays fixed but the
	/// timing varies.
	/// </summary>
	IEnumerator WaitForPlayersCoroutine(){
		string[] imena = parserRef.retunr3Names ();
		GamePlayTorba.GetComponent<Animation> ().enabled = true;
		GamePlayTorba.GetComponent<Animation> ().Play ("torbaanimacija");
		if(!playingAdds){
		GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter ceka igrace");}
		if (MenuScript.soundOn) {
			GameObject.Find ("KarakterCekaIgrace").GetComponent<AudioSource> ().Play ();
		}
		GameObject.Find ("Player1Name").GetComponent<TextMesh> ().text = PlayerInfo.name;
		GameObject.Find ("Player2Name").GetComponent<TextMesh> ().text = imena[0];
		GameObject.Find ("Player3Name").GetComponent<TextMesh> ().text = imena[1];
		GameObject.Find ("Player4Name").GetComponent<TextMesh> ().text = imena[2];


		player1Maker.GetComponent<Animation> ().Play ("Igrac1 doso");
		if (MenuScript.soundOn) {
			GameObject.Find ("Igracprvi").GetComponent<AudioSource> ().Play ();
		}
		GameObject.Find ("Player1Name").GetComponent<Renderer> ().enabled = true;
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.4f,1.5f));
		string arrivalClip="Igrac2 doso";
		if (MenuScript.soundOn) {
			GameObject.Find ("Igracdrugi").GetComponent<AudioSource> ().Play ();
		}
		player2Maker.GetComponent<Animation> ().Play (arrivalClip);
		
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.4f,1.5f));
		arrivalClip="Igrac3 doso";
		if (MenuScript.soundOn) {
			GameObject.Find ("Igractreci").GetComponent<AudioSource> ().Play ();
		}
		player3Maker.GetComponent<Animation> ().Play (arrivalClip);
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.4f,1.5f));

		
		
		arrivalClip="Igrac4 doso";
		if (MenuScript.soundOn) {
			GameObject.Find ("Igraccetvrti").GetComponent<AudioSource> ().Play ();
		}
		player4Maker.GetComponent<Animation> ().Play (arrivalClip);
		yield return new WaitForSeconds(2f);

		// Hides the loading overlay by playing its start clip backward, from normalizedTime 1 at
		// speed -1. The loop then waits until it finishes before the countdown starts.
		GameObject.Find("Loading").GetComponent<Animation>().Stop();
			GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime=1;
			GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed=-1;
			GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
	    while(GameObject.Find("Loading").GetComponent<Animation>().isPlaying){
			yield return null;
		
		
		}
		yield return new WaitForSeconds(.5f);
		if (MenuScript.soundOn) {
			GameObject.Find ("countDown").GetComponent<AudioSource> ().Play ();
		}
		// The countdown shows "3", "2", "1" and "Go" one second apart. The flag animation starts
		// together with "1".
		GameObject.Find ("startNumber").GetComponent<TextMesh> ().text = "3";
		GameObject.Find ("startNumber").GetComponent<Animation> ().Play ();
		
		yield return new WaitForSeconds(1f);
		GameObject.Find ("startNumber").GetComponent<TextMesh> ().text = "2";
		GameObject.Find ("startNumber").GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds(1f);
		GameObject.Find ("startNumber").GetComponent<TextMesh> ().text = "1";
		GameObject.Find ("startNumber").GetComponent<Animation> ().Play ();
		GameObject.Find ("zastava drska").GetComponent<Animation> ().Play ();
		
		yield return new WaitForSeconds(1f);
		GameObject.Find ("startNumber").GetComponent<TextMesh> ().text = "Go";
		GameObject.Find ("startNumber").GetComponent<Animation> ().Play ();
		if (MenuScript.soundOn) {
			GameObject.Find ("startFlag").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds(.7f);
		GameObject.Find ("raceTekst").GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds(1.2f);
		GameObject.Find ("startNumber").GetComponent<Renderer> ().enabled = false;
		
		

		
		// Both coroutines start only after the countdown is hidden, so questions never appear
		// during the lead-in.
		StartCoroutine ("setPitanje");
		StartCoroutine ("KarakterAnimator");
	}
	
	/// <summary>
	/// Handles a finished login that has no pending post. It cancels the CancelLogin call scheduled
	/// elsewhere, turns on AutoLogin, and hides the loading overlay by reversing its clip. It also
	/// sets achievement 12 and saves the achievement string in the same "|"-joined format used on
	/// pause.
	/// </summary>
	private void LogedInNoPost() {
		CancelInvoke("CancelLogin");
		PlayerPrefs.SetInt ("AutoLogin", 1);
		PlayerPrefs.Save ();
		loading = false;
		GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed=-1;
		GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime=1;
		GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
		MenuScript.achievments[12]=1;
		
		
		
		string tekstSave = string.Empty;
		int i;
		for(i=0;i<MenuScript.achievments.Length-1; i++){
			tekstSave = tekstSave + MenuScript.achievments[i].ToString()+ "|";
		}
		tekstSave = tekstSave + MenuScript.achievments[i].ToString();
		
		PlayerPrefs.SetString ("achievements", tekstSave);
		PlayerPrefs.Save ();
		
		
		stopToPost = false;
		
	}
	
	/// <summary>
	/// The server reply must be five "/"-separated integers in day/month/year/hour/minute order,
	/// the same order as the fDate indexes read below.
	/// </summary>
	IEnumerator GetTime(){
		int hours=0;
		int minutes=0;
		int month=0;
		int day=0;
		int year=0;

		string url =	"http://quiztime.example/content/3DGeoQuiz/index.php"; 

		WWW www = new WWW (url);

		yield return www;

		string[] fDate = www.text.Split('/');
		// Offline, or a reply that is not five numbers: the time away is unknown, so nothing is
		// credited and the energy stays as it was.
		if (!string.IsNullOrEmpty (www.error) || fDate.Length != 5 || !System.Array.TrueForAll (fDate, f => int.TryParse (f, out hours))) {
			JeziciAnimacije.cantFindConnection = true;
			yield break;
		}
		day=int.Parse(fDate[0]);
		month=int.Parse(fDate[1]);
		year=int.Parse(fDate[2]);
		hours=int.Parse(fDate[3]);
		minutes=int.Parse(fDate[4]);
 
		int dan= PlayerPrefs.GetInt("day");
		int mesec= PlayerPrefs.GetInt("month");
		int godina= PlayerPrefs.GetInt("year");
		int sat = PlayerPrefs.GetInt("hours");
		int minut= PlayerPrefs.GetInt("minutes");
		// Rebuilt from the five values OnApplicationPause stored, so it is accurate only to the
		// minute.
		System.DateTime pausedAt = new DateTime(godina,mesec,dan,sat,minut,0);

		JeziciAnimacije.currentDate = new DateTime(year,month,day,hours,minutes,0);
 		int razlika = 0;
		// The difference is taken in whichever direction is positive and capped at 50 minutes, so
		// server time behind the saved time still credits energy.
		if(JeziciAnimacije.currentDate>pausedAt){
			razlika = Mathf.Clamp((int)JeziciAnimacije.currentDate.Subtract(pausedAt).TotalMinutes,0,50);
		}else{
			razlika = Mathf.Clamp((int)pausedAt.Subtract(JeziciAnimacije.currentDate).TotalMinutes,0,50);
		}

		// One energy per two minutes, truncated: 37 minutes gives 18.5, which becomes 18. The
		// 50-minute cap means at most 25 is added, and the result is clamped to 0–25.
		float earnedEnergy = razlika/2f;
		Debug.Log ("+" + earnedEnergy + "energija");
		PlayerInfo.energy = Mathf.Clamp(PlayerInfo.energy+(int)earnedEnergy,0,25);
		PlayerPrefs.SetInt("energy",PlayerInfo.energy);
		PlayerPrefs.Save();
		GameObject.Find ("energyText").GetComponent<TextMesh> ().text = PlayerInfo.energy +"/25";
		EnergyLeftText.text=PlayerInfo.energy +"/25";
		GameObject.Find ("energyText").GetComponent<TextMesh> ().text = PlayerInfo.energy+"/25";
		// The bar's width and its child's texture tiling both use energy/25, so the texture is
		// cropped rather than squeezed as the bar shrinks.
		GameObject.Find ("EnergyBar").transform.localScale = new Vector3 (PlayerInfo.energy / 25f, 1, 1);
		GameObject.Find ("EnergyBar").transform.GetChild (0).GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (PlayerInfo.energy / 25f, 1);
		EnergyHolder.localScale = new Vector3 (1, PlayerInfo.energy / 25f, 1);

	
	
	}
	
	/// <summary>
	/// Emits one particle per frame with no exit condition, so the trail runs until the coroutine
	/// is stopped or the object is disabled. Zvezdice2 to Zvezdice4 do the same for the other
	/// players.
	/// </summary>
	IEnumerator Zvezdice1(){
		while (true) {
			
			speedZvezdice1.Emit(1);
			yield return new WaitForEndOfFrame();
		}
		
	}
	
	IEnumerator Zvezdice2(){
		while (true) {
			
			speedZvezdice2.Emit(1);
			yield return new WaitForEndOfFrame();
		}
		
	}
	
	IEnumerator Zvezdice3(){
		while (true) {
			
			speedZvezdice3.Emit(1);
			yield return new WaitForEndOfFrame();
		}
		
	}
	
	IEnumerator Zvezdice4(){
		
		while (true) {
			
			speedZvezdice4.Emit(1);
			yield return new WaitForEndOfFrame();
		}
		
		
	}
	


	
	/// <summary>
	/// Adds kolko coins, plays the coin effect and sound, and refreshes the coin labels.
	/// PlayerPrefs.SetInt only sets the value here; it is written to disk at a later Save.
	/// </summary>
	void AnimInApp(int kolko){
		
		coinspartikli.Emit (5);
		if (MenuScript.soundOn) {
			GameObject.Find ("coinsZvuk").GetComponent<AudioSource> ().Play ();
		}
		PlayerInfo.coins += kolko;
		PlayerPrefs.SetInt ("coins", PlayerInfo.coins);
		
		coinsText.text = PlayerInfo.coins.ToString();
		coinsText4.text = PlayerInfo.coins.ToString();
		coinsText3.text = PlayerInfo.coins.ToString();
		
		
	}


}
