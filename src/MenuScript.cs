/*
 * Builds the main menu when the scene starts and answers its taps and messages afterwards. Awake
 * loads or creates the saved profile and the achievement counters in PlayerPrefs, and marks each
 * achievement badge done or not by its threshold. It then fills the texts through setTexts, opens
 * a due coin gift through GetTime, works out the player's shown rank and the rivals' scores, and
 * swaps fonts and label positions for languages that need another font. The remaining methods
 * handle the button press look, the shop curtain swap, purchases, the rate prompt, the banner,
 * quitting, starting a race and Facebook login results. Many fields are static, so they keep their
 * values across scene loads within a run and are read again by the next menu start.
 */
using UnityEngine;
using System.Text;
using System.Collections;

public partial class MenuScript : MonoBehaviour
{
	/// <summary>
	/// One counter per achievement, 18 slots. Awake reads them from PlayerPrefs only while this is
	/// null, so that happens once per run; later menu starts reuse the values in memory.
	/// </summary>
	public static int[] achievments;
	public static bool soundOn = true;
	public static bool musicOn = true;
	/// <summary>
	/// The player's shown rank. Leaderboard rows P1 to P6 show pozicija - 3 through pozicija + 2,
	/// with the player in P4.
	/// </summary>
	public static int pozicija;
	public static string[] namesList;
	/// <summary>
	/// The five rivals' scores as strings, parallel to firstNames. When Awake reads them back from
	/// "prvi" it re-sorts them from highest to lowest and moves the names along.
	/// </summary>
	public static string[] firstList;
	/// <summary>
	/// Five level strings worked out from the player's level in Awake: two levels above, one above
	/// twice, equal, and one below.
	/// </summary>
	public static string[] levelList;
	public static string[] firstNames;
	/// <summary>
	/// Read and cleared by timeToPlayBanner, so the banner rolls in once for each time this is set.
	/// </summary>
	public static bool doShow;
	// Awake adds one before LoadMenu reads it, so the first menu of a run reads 0 and is counted for
	// the rate prompt, and later menus of the same run are not.
	public static int rater = -1;
	public bool menuClickable = true;
	public Material matOn;
	public Material matOff;
	public Font otherFont;
	public Font otherFont2;
	// The language order of the Options arrows. The last three (above index 12) have sprite flags.
	static string[] nizJezika = { "_ar", "_zh", "_ko", "_it", "_pt", "_es", "_en", "_en2", "_de", "_fr", "_ru", "_swe", "_jp", "_srb", "_tur", "_po" };
	/// <summary>
	/// Index of the chosen language in nizJezika. Array.IndexOf gives -1 for a code that is not in
	/// the list.
	/// </summary>
	private int izabraniJezikInt;
	private MeshFilter IzabraniJezik;
	private SpriteRenderer IzabraniJezik2;
	/// <summary>
	/// The 23 text objects whose font and position change with the language. Each index lines up
	/// with labelTexts.
	/// </summary>
	private GameObject[] switchFontReference;
	/// <summary>
	/// The text for each slot of switchFontReference. The slots stay empty until setTexts fills
	/// them from the language file.
	/// </summary>
	private string[] labelTexts;
	private string[] addLanguages;
	/// <summary>
	/// Six help tips, copied by setTexts from entries 4 to 9 of the menu texts.
	/// </summary>
	private string[] pomocText;
	/// <summary>
	/// The word for a finished achievement, set by setTexts. The previous value is kept there so
	/// badges already showing it can be updated.
	/// </summary>
	private string compleated;
	private bool normalFont;
	private GameObject helpHolder;
	private GameObject achHelpHolder;
	private GameObject intro;
	private string clickedOn = string.Empty;
	private string clicker = string.Empty;
	private TextMesh coinsText;
	private TextMesh coinsText2;
	private TextMesh PlayerName;
	private ParticleSystem coinspartikli;
	private TouchScreenKeyboard keyBoard;
	// Screen width over height, as CameraScript measures it; swipe deltas are divided by it.
	private float aspectRatio = (float)Screen.width / Screen.height;
	private float force, StartX, EndX, timeClicked;
	private bool clicked, moved, NotClickable, stopEverything, stopAch;
	private bool profilAktivan, inAppAktivan, outLeaderboard;
	private bool onlyRate, playingAdds, outAdd, hiding, quitApp, noConnectionShown;
	private bool loading, loadingDontMove, waitForCheck, fistMenuSc;
	private bool coinsbuy, noSaloni;
	private int pticicaClick;
	private string iTunesLink = string.Empty;
	/// <summary>
	/// Scale of the last pressed button. AnimateButton restores it on release, so a press and its
	/// release must be on the same button.
	/// </summary>
	private Vector3 scaleSave;
	private void Awake ()
	{
		// While the "claim" key is stored, the gift holder reopens on each menu start. GetTime
		// below opens it the same way when a new gift becomes due.
		if (PlayerPrefs.HasKey ("claim")) {
			GameObject.Find ("Claimholder").GetComponent<Collider> ().enabled = true;
			
			GameObject.Find ("Claimholder").GetComponent<Animation> () ["claim"].speed = 1;
			GameObject.Find ("Claimholder").GetComponent<Animation> () ["claim"].normalizedTime = 0.0f;
			GameObject.Find ("Claimholder").GetComponent<Animation> ().Play ("claim");
			GameObject.Find ("poklon1").GetComponent<Animation> ().Play ();
			
			
		}
		rater += 1;
		coinspartikli = GameObject.Find ("coins partikli").GetComponent<ParticleSystem> ();
		coinsText = GameObject.Find ("coinsText").GetComponent<TextMesh> ();
		coinsText2 = GameObject.Find ("coinsText2").GetComponent<TextMesh> ();
		// An empty language code falls back to English before the index lookup below.
		if (JeziciAnimacije.izabraniJezik == string.Empty) {
			JeziciAnimacije.izabraniJezik = "_en";
		}
		izabraniJezikInt = System.Array.IndexOf (nizJezika, JeziciAnimacije.izabraniJezik);
		pomocText = new string[6];
		// Slots 0 to 3 are menu labels, and 4 to 19 are the texts of Achievements0 to
		// Achievements15 (slot = achievement + 4). Slot 20 is the player's name, and 21 and 22 are
		// two more labels.
		switchFontReference = new GameObject[23];
		switchFontReference [0] = GameObject.Find ("InvertoryText");
		switchFontReference [1] = GameObject.Find ("optionsText");
		switchFontReference [2] = GameObject.Find ("language");
		switchFontReference [3] = GameObject.Find ("login");
		switchFontReference [4] = GameObject.Find ("Achievements0").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [5] = GameObject.Find ("Achievements1").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [6] = GameObject.Find ("Achievements2").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [7] = GameObject.Find ("Achievements3").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [8] = GameObject.Find ("Achievements4").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [9] = GameObject.Find ("Achievements5").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [10] = GameObject.Find ("Achievements6").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [11] = GameObject.Find ("Achievements7").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [12] = GameObject.Find ("Achievements8").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [13] = GameObject.Find ("Achievements9").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [14] = GameObject.Find ("Achievements10").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [15] = GameObject.Find ("Achievements11").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [16] = GameObject.Find ("Achievements12").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [17] = GameObject.Find ("Achievements13").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [18] = GameObject.Find ("Achievements14").transform.GetChild (0).GetChild (0).gameObject;
		switchFontReference [19] = GameObject.Find ("Achievements15").transform.GetChild (0).GetChild (0).gameObject;
		
		switchFontReference [20] = GameObject.Find ("PlayerName");
		switchFontReference [21] = GameObject.Find ("moreText");
		switchFontReference [22] = GameObject.Find ("privacyPolicyText");
		
		// Every slot starts empty. setTexts, called later in Awake, writes the real words.
		labelTexts = new string[23];
		labelTexts [0] = string.Empty;
		labelTexts [1] = string.Empty;
		labelTexts [2] = string.Empty;
		labelTexts [3] = string.Empty;
		labelTexts [4] = string.Empty;
		labelTexts [5] = string.Empty;
		labelTexts [6] = string.Empty;
		labelTexts [7] = string.Empty;
		labelTexts [8] = string.Empty;
		labelTexts [9] = string.Empty;
		labelTexts [10] = string.Empty;
		labelTexts [11] = string.Empty;
		labelTexts [12] = string.Empty;
		labelTexts [13] = string.Empty;
		labelTexts [14] = string.Empty;
		labelTexts [15] = string.Empty;
		labelTexts [16] = string.Empty;
		labelTexts [17] = string.Empty;
		labelTexts [18] = string.Empty;
		labelTexts [19] = string.Empty;
		labelTexts [20] = string.Empty;
		labelTexts [21] = string.Empty;
		labelTexts [22] = string.Empty;
		
		// Allocated with five slots; Awake writes none of them.
		addLanguages = new string[5];
		
		// Languages that use the other font get their labels moved down. Slots 0 to 3 and 21 to 22
		// move by 0.7, the achievement texts by 0.4, and the name by 0.28, with the name also
		// drawn in black.
		if (JeziciAnimacije.izabraniJezik == "_jp" || JeziciAnimacije.izabraniJezik == "_ru" || JeziciAnimacije.izabraniJezik == "_ru" || JeziciAnimacije.izabraniJezik == "_ar" || JeziciAnimacije.izabraniJezik == "_zh" || JeziciAnimacije.izabraniJezik == "_ko") {
			normalFont = false;
			
			for (int i = 0; i < 4; i++) {
				Vector3 pos = switchFontReference [i].transform.position;
				pos.y -= 0.7f;
				switchFontReference [i].transform.position = pos;
			}
			
			// switchFontReference.Length - 3 is 20, so this loop covers only the achievement texts
			// (slots 4 to 19) and stops before the name slot.
			for (int i = 4; i < switchFontReference.Length - 3; i++) {
				Vector3 pos = switchFontReference [i].transform.position;
				pos.y -= 0.4f;
				switchFontReference [i].transform.position = pos;
			}
			
			// Slots 21 and 22 get the same 0.7 drop as the first four labels.
			for (int i = 21; i < 23; i++) {
				Vector3 pos = switchFontReference [i].transform.position;
				pos.y -= 0.7f;
				switchFontReference [i].transform.position = pos;
			}
			
			Vector3 posPlayer = switchFontReference [20].transform.position;
			posPlayer.y -= 0.28f;
			switchFontReference [20].transform.position = posPlayer;

			switchFontReference [20].GetComponent<TextMesh> ().color = new Color32 (0, 0, 0, 255);
		} else {
			normalFont = true;
		}
		
		// achievments is static, so only the first menu start of a run reads the saved counters;
		// later starts keep what memory already holds.
		if (achievments == null) {
			achievments = new int[18];
			
			if (PlayerPrefs.HasKey ("achievements")) {
				// Saved as numbers joined by '|'. Each part is parsed in order into the next slot,
				// and a slot with no saved part stays 0.
				string[] temp = PlayerPrefs.GetString ("achievements").Split ('|');
				
				int counter = 0;
				
				foreach (string d in temp) {
					achievments [counter] = int.Parse (d);
					counter++;
				}
			} else {
				// With no saved counters, every slot starts at 0. The string form is written
				// further down in Awake under the same key.
				for (int a = 0; a < 18; ++a) {
					achievments [a] = 0;
				}
				PlayerPrefs.SetInt ("achievements", 1);
			}
		}
		
		// Each threshold is the count at which that achievement is shown as done. An unmet
		// achievement shows the label text from labelTexts, with index = achievement + 4
		// to match switchFontReference.
		if (achievments [0] >= 1)
		{
			// At this point labelTexts is still empty and compleated has not been set by this
			// Awake. setTexts below rewrites these achievement texts.
			GameObject.Find ("Achievements0").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements0").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements0").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements0").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements0").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements0").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [4];
		}

		if (achievments [1] >= 2)
		{
			GameObject.Find ("Achievements1").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements1").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements1").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements1").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements1").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements1").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [5];
		}
		
		if (achievments [2] >= 4) {
			GameObject.Find ("Achievements2").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements2").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements2").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements2").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements2").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements2").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [6];
		}
		
		if (achievments [3] >= 7) {
			GameObject.Find ("Achievements3").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements3").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements3").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements3").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements3").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements3").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [7];
		}
		
		if (achievments [4] >= 50) {
			GameObject.Find ("Achievements4").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements4").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements4").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements4").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements4").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements4").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [8];
		}
		
		if (achievments [5] >= 5) {
			GameObject.Find ("Achievements5").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements5").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements5").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements5").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements5").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements5").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [9];
		}
		
		if (achievments [6] >= 5) {
			GameObject.Find ("Achievements6").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements6").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements6").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements6").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements6").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements6").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [10];
		}

		if (achievments [7] >= 5) {
			GameObject.Find ("Achievements7").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements7").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements7").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements7").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements7").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements7").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [11];
		}

		if (achievments [8] >= 1) {
			GameObject.Find ("Achievements8").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements8").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements8").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements8").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements8").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements8").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [12];
		}

		if (achievments [9] >= 5) {
			GameObject.Find ("Achievements9").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements9").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements9").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements9").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements9").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements9").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [13];
		}

		// Counter 10 needs one million, far more than the others. At 999999 the badge still shows
		// the plain label.
		if (achievments [10] >= 1000000) {
			GameObject.Find ("Achievements10").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements10").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements10").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements10").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements10").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements10").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [14];
		}

		if (achievments [11] >= 1) {
			GameObject.Find ("Achievements11").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements11").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements11").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements11").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements11").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements11").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [15];
		}

		if (achievments [12] >= 1) {
			GameObject.Find ("Achievements12").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements12").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements12").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements12").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements12").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements12").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [16];
		}

		if (achievments [13] >= 5) {
			GameObject.Find ("Achievements13").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements13").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements13").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements13").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements13").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements13").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [17];
		}

		if (achievments [14] >= 20) {
			GameObject.Find ("Achievements14").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements14").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements14").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements14").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements14").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements14").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [18];
		}

		if (achievments [15] >= 1) {
			GameObject.Find ("Achievements15").GetComponent<Renderer> ().material = matOn;
			GameObject.Find ("Achievements15").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("Achievements15").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
		} else {
			GameObject.Find ("Achievements15").GetComponent<Renderer> ().material = matOff;
			GameObject.Find ("Achievements15").transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
						GameObject.Find ("Achievements15").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = labelTexts [19];
		}
		
		// Joins all 18 counters, including slots 16 and 17 that have no badge here, back into
		// "achievements". For example, 18 zeros give "0|0|…|0" with 17 bars and no trailing bar.
		string achiev = string.Empty;
		
		int k;
		
		for (k = 0; k < achievments.Length - 1; k++) {
			achiev += achievments [k].ToString () + '|';
		}
		
		achiev += achievments [k].ToString ();
		
		PlayerPrefs.SetString ("achievements", achiev);
		PlayerPrefs.Save ();
		
		// The "PlayerInfo" key only marks that a profile has been created; its value is not read
		// here.
		if (PlayerPrefs.HasKey ("PlayerInfo")) {
			PlayerInfo.totalExpiriance = PlayerPrefs.GetInt ("totalExpiriance");
			PlayerInfo.expiriance = PlayerPrefs.GetInt ("expiriance");
			PlayerInfo.gamesWon = PlayerPrefs.GetInt ("gamesWon");
			PlayerInfo.level = PlayerPrefs.GetInt ("level");
			PlayerInfo.removeQuestion = PlayerPrefs.GetInt ("removeQuestion");
			PlayerInfo.slowDowns = PlayerPrefs.GetInt ("slowDowns");
			PlayerInfo.stops = PlayerPrefs.GetInt ("stops");
			PlayerInfo.speedUps = PlayerPrefs.GetInt ("speedUps");
			PlayerInfo.answeredQuestions = PlayerPrefs.GetInt ("answeredQuestions");
			PlayerInfo.name = PlayerPrefs.GetString ("name");
			PlayerInfo.fBookId = PlayerPrefs.GetString ("fBookId");
			PlayerInfo.shortcuts = PlayerPrefs.GetInt ("shortcuts");
			PlayerInfo.tokens = PlayerPrefs.GetInt ("tokens");
			PlayerInfo.energy = PlayerPrefs.GetInt ("energy");
			PlayerInfo.prevLevelExp = PlayerPrefs.GetInt ("prevLevelExp");
			
			PlayerInfo.coins = PlayerPrefs.GetInt ("coins");
			
			// Flags are stored as 1 or 0 and turned back into bools here.
			PlayerInfo.unlimitedEnergy = PlayerPrefs.GetInt ("unlimitedEnergy") == 1 ? true : false;
			PlayerInfo.removeAdds = PlayerPrefs.GetInt ("removeAdds") == 1 ? true : false;
		} else {
			// A new profile starts at level 1 with 5 tokens, 25 energy, 1000 coins and no
			// power-ups. Each value is also written to PlayerPrefs.
			PlayerInfo.prevLevelExp = 0;
			PlayerPrefs.SetInt ("prevLevelExp", 0);
			PlayerInfo.expiriance = 0;
			PlayerPrefs.SetInt ("expiriance", 0);
			PlayerInfo.gamesWon = 0;
			PlayerPrefs.SetInt ("gamesWon", 0);
			PlayerInfo.shortcuts = 0;
			PlayerPrefs.SetInt ("shortcuts", 0);
			PlayerInfo.unlimitedEnergy = false;
			PlayerPrefs.SetInt ("unlimitedEnergy", PlayerInfo.unlimitedEnergy ? 1 : 0);
			PlayerInfo.tokens = 5;
			PlayerPrefs.SetInt ("tokens", 5);
			PlayerInfo.level = 1;
			PlayerPrefs.SetInt ("level", 1);
			PlayerInfo.removeQuestion = 0;
			PlayerPrefs.SetInt ("removeQuestion", 0);
			PlayerInfo.slowDowns = 0;
			PlayerPrefs.SetInt ("slowDowns", 0);
			PlayerInfo.stops = 0;
			PlayerPrefs.SetInt ("stops", 0);
			PlayerInfo.speedUps = 0;
			PlayerPrefs.SetInt ("speedUps", 0);
			PlayerInfo.totalExpiriance = 0;
			PlayerPrefs.SetInt ("totalExpiriance", 0);
			// The integer Random.Range leaves out its maximum, so the name gets a number from
			// 50000 to 89999.
			PlayerInfo.name = "User" + Random.Range (50000, 90000);
			PlayerPrefs.SetString ("name", PlayerInfo.name);
			PlayerInfo.answeredQuestions = 0;
			PlayerPrefs.SetInt ("answeredQuestions", 0);
			PlayerInfo.energy = 25;
			PlayerPrefs.SetInt ("energy", PlayerInfo.energy);
			PlayerInfo.fBookId = string.Empty;
			PlayerPrefs.SetString ("fBookId", string.Empty);
			
			PlayerInfo.coins = 1000;
			PlayerPrefs.SetInt ("coins", PlayerInfo.coins);
			
			PlayerInfo.removeAdds = false;
			PlayerPrefs.SetInt ("removeAdds", PlayerInfo.removeAdds ? 1 : 0);
			
			// Marks the profile as created, so the next start takes the loading branch above.
			PlayerPrefs.SetString ("PlayerInfo", "0");
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					Debug.Log ("erpush");
				}
			}
		}
		
		setTexts ();
		
		// Both coin counters show the same total.
		coinsText2.text = coinsText.text = PlayerInfo.coins.ToString ();
		
		// Runs after the profile and texts are ready, because an opened gift shows on top of the
		// finished menu.
		GetTime ();
		
		
		
		// "imenaUzmi" marks the rival table as seeded. The first time, the rank is drawn from the
		// same band used for level 1 below.
		if (!PlayerPrefs.HasKey ("imenaUzmi")) {
			// Gives a rank from 39543 to 44285; the upper bound is left out.
			pozicija = Random.Range (39543, 44286);
			
			PlayerPrefs.SetInt ("pozicija", pozicija);
			
			firstNames = new string[5];
			
			firstList = new string[5];
			
			PlayerPrefs.SetInt ("imenaUzmi", 1);
			
			PlayerPrefs.SetInt ("lastlevel", PlayerInfo.level);
			
			firstNames [0] = "Marvin";
			firstNames [1] = "Katerina";
			firstNames [2] = "Nasim";
			
			firstNames [3] = "Kitty";
			firstNames [4] = "Uacihuatl";
			
			// Both add values come out 0, so at level 1 the seeded scores are 141, 140, 140, 140
			// and 139, already from highest to lowest.
			int add2 = Random.Range (0, 1);
			int add1 = Random.Range (add2, add2 + 1);
			
			firstList [0] = ((140 + Random.Range (add1, add1 + 1) + PlayerInfo.level) + string.Empty);
			firstList [1] = ((140 + add1) + string.Empty);
			firstList [2] = ((140 + add2) + string.Empty);
			
			firstList [3] = ((140 + add2) + string.Empty);
			firstList [4] = ((139 + add2) + string.Empty);
			
			// "prvi" holds entries of the form name^score joined by '|' with no trailing bar. The
			// split further down reads exactly this format.
			string t = string.Empty;
			
			for (int i = 0; i < 4; i++) {
				t += firstNames [i] + '^' + firstList [i] + '|';
			}
			
			t += firstNames [4] + '^' + firstList [4];
			
			PlayerPrefs.SetString ("prvi", t);
			
			PlayerPrefs.Save ();
		} else {
			firstNames = new string[5];
			
			firstList = new string[5];
			
			// The saved rank is the starting point; a band for the current level can replace it
			// below.
			pozicija = PlayerPrefs.GetInt ("pozicija");
			
			// Level gain since the last menu visit. "lastlevel" is written again near the end of
			// this method, so a second visit without levelling gives zero here. Example: stored 3,
			// now 5, so levelsGained is 2 and the position drops by 600.
			int levelsGained = PlayerInfo.level - PlayerPrefs.GetInt ("lastlevel");
			
			pozicija -= levelsGained * 300;
			
			// A menu start without a level gain still moves the rank up by 0 to 19 places.
			if (levelsGained == 0) {
				pozicija -= Random.Range (0, 20);
			}
			
			// For a level that has a band here, the rank is replaced by a random value inside that
			// band. Levels with no band (23, 25, 27, 28…) keep the value computed above. Example:
			// at level 23 with a stored 7200 and one level gained, the rank becomes 6900.
			if (PlayerInfo.level == 1) {
				pozicija = Random.Range (39543, 44286);
			}
			if (PlayerInfo.level == 2) {
				pozicija = Random.Range (35543, 39286);
			}
			if (PlayerInfo.level == 3) {
				pozicija = Random.Range (32543, 35286);
			}
			if (PlayerInfo.level == 4) {
				pozicija = Random.Range (29543, 32286);
			}
			if (PlayerInfo.level == 5) {
				pozicija = Random.Range (26543, 29286);
			}
			if (PlayerInfo.level == 6) {
				pozicija = Random.Range (24543, 26286);
			}
			if (PlayerInfo.level == 7) {
				pozicija = Random.Range (22543, 24286);
			}
			if (PlayerInfo.level == 8) {
				pozicija = Random.Range (21543, 22286);
			}
			if (PlayerInfo.level == 9) {
				pozicija = Random.Range (20543, 21286);
			}
			if (PlayerInfo.level == 10) {
				pozicija = Random.Range (18543, 20286);
			}
			if (PlayerInfo.level == 11) {
				pozicija = Random.Range (17543, 18286);
			}
			if (PlayerInfo.level == 12) {
				pozicija = Random.Range (15743, 17586);
			}
			if (PlayerInfo.level == 13) {
				pozicija = Random.Range (14643, 15786);
			}
			if (PlayerInfo.level == 14) {
				pozicija = Random.Range (13443, 14686);
			}
			if (PlayerInfo.level == 15) {
				pozicija = Random.Range (12443, 13486);
			}
			if (PlayerInfo.level == 16) {
				pozicija = Random.Range (11543, 12486);
			}
			if (PlayerInfo.level == 17) {
				pozicija = Random.Range (10843, 11586);
			}
			if (PlayerInfo.level == 18) {
				pozicija = Random.Range (10043, 10886);
			}
			if (PlayerInfo.level == 19) {
				pozicija = Random.Range (9343, 10086);
			}
			if (PlayerInfo.level == 20) {
				pozicija = Random.Range (8500, 9300);
			}
			if (PlayerInfo.level == 21) {
				pozicija = Random.Range (7700, 8500);
			}
			if (PlayerInfo.level == 22) {
				pozicija = Random.Range (7000, 7700);
			}
			if (PlayerInfo.level == 24) {
				pozicija = Random.Range (6300, 7000);
			}
			if (PlayerInfo.level == 26) {
				pozicija = Random.Range (5700, 6300);
			}
			if (PlayerInfo.level == 29) {
				pozicija = Random.Range (5143, 5700);
			}
			if (PlayerInfo.level == 32) {
				pozicija = Random.Range (4500, 5186);
			}
			if (PlayerInfo.level == 35) {
				pozicija = Random.Range (3700, 4550);
			}
			if (PlayerInfo.level == 39) {
				pozicija = Random.Range (3000, 3700);
			}
			if (PlayerInfo.level == 44) {
				pozicija = Random.Range (2400, 3000);
			}
			if (PlayerInfo.level == 49) {
				pozicija = Random.Range (1800, 2500);
			}
			if (PlayerInfo.level == 54) {
				pozicija = Random.Range (1400, 2000);
			}
			if (PlayerInfo.level == 60) {
				pozicija = Random.Range (1150, 1500);
			}
			if (PlayerInfo.level == 66) {
				pozicija = Random.Range (900, 1200);
			}
			if (PlayerInfo.level == 72) {
				pozicija = Random.Range (750, 900);
			}
			if (PlayerInfo.level == 79) {
				pozicija = Random.Range (600, 800);
			}
			if (PlayerInfo.level == 87) {
				pozicija = Random.Range (450, 650);
			}
			if (PlayerInfo.level == 93) {
				pozicija = Random.Range (300, 500);
			}
			if (PlayerInfo.level == 97) {
				pozicija = Random.Range (100, 340);
			}
			if (PlayerInfo.level == 100) {
				// At level 100 the rank is drawn from 6 to 149.
				pozicija = Random.Range (6, 150);
			}
			
			// Saved so the next menu start begins from this rank.
			PlayerPrefs.SetInt ("pozicija", pozicija);

			string[] splitArray = PlayerPrefs.GetString ("prvi").Split ('|');
			
			string[] splitArray2 = new string[2];
			
			// Exactly five entries are read back, and each must have the form name^score.
			for (int i = 0; i < 5; i++) {
				splitArray2 = splitArray [i].Split ('^');
				
				firstNames [i] = splitArray2 [0];
				firstList [i] = splitArray2 [1];
			}
			
			// Random.Range(0, 1) with ints always returns 0, so each rival only gains levelsGained
			// / 2, rounded down: a gain of 3 levels adds 1.
			firstList [0] = (int.Parse (firstList [0]) + Random.Range (0, 1) + levelsGained / 2).ToString ();
			firstList [1] = (int.Parse (firstList [1]) + Random.Range (0, 1) + levelsGained / 2).ToString ();
			firstList [2] = (int.Parse (firstList [2]) + Random.Range (0, 1) + levelsGained / 2).ToString ();
			firstList [3] = (int.Parse (firstList [3]) + Random.Range (0, 1) + levelsGained / 2).ToString ();
			firstList [4] = (int.Parse (firstList [4]) + Random.Range (0, 1) + levelsGained / 2).ToString ();
			
			bool swap = true;
			
			string tempString1;
			string tempString2;
			
			// A bubble sort from highest to lowest score that swaps each name along with its
			// score. It stops after a pass with no swaps. Because the test is strict, equal scores
			// keep their order. Example: scores 140 then 142 swap to 142 then 140.
			for (int i = 1; i <= firstList.Length - 1 && swap; ++i) {
				swap = false;
				for (int j = 0; j < firstList.Length - 1; j++) {
					if (int.Parse (firstList [j + 1]) > int.Parse (firstList [j])) {
						tempString1 = firstList [j];
						firstList [j] = firstList [j + 1];
						firstList [j + 1] = tempString1;
						
						tempString2 = firstNames [j];
						firstNames [j] = firstNames [j + 1];
						firstNames [j + 1] = tempString2;
						
						swap = true;
					}
				}
			}
		}
		
		// Names for the four rows around the player. Indexes 0 to 4 are read, and 0 to 3 are shown
		// here.
		namesList = GetComponent<XMLParser> ().retunrNamesTexts ();
		
		levelList = new string[5];
		
		// Example: at level 5 the list is 7, 6, 6, 5, 4. The last entry is clamped, so it never
		// goes below 0.
		levelList [0] = (PlayerInfo.level + 2) + string.Empty;
		levelList [1] = (PlayerInfo.level + 1) + string.Empty;
		levelList [2] = (PlayerInfo.level + 1) + string.Empty;
		levelList [3] = (PlayerInfo.level) + string.Empty;
		levelList [4] = (Mathf.Clamp (PlayerInfo.level - 1, 0, 50000)) + string.Empty;
		
		// All six rows show the player's own level.
		GameObject.Find ("P1").transform.Find ("level").GetComponent<TextMesh> ().text = "[" + PlayerInfo.level + "]";
		GameObject.Find ("P1").transform.Find ("name").GetComponent<TextMesh> ().text = namesList [0];
		GameObject.Find ("P1").transform.Find ("Poz").GetComponent<TextMesh> ().text = (pozicija - 3) + ".";
		
		GameObject.Find ("P2").transform.Find ("level").GetComponent<TextMesh> ().text = "[" + PlayerInfo.level + "]";
		GameObject.Find ("P2").transform.Find ("name").GetComponent<TextMesh> ().text = namesList [1];
		GameObject.Find ("P2").transform.Find ("Poz").GetComponent<TextMesh> ().text = (pozicija - 2) + ".";
		
		GameObject.Find ("P3").transform.Find ("level").GetComponent<TextMesh> ().text = "[" + PlayerInfo.level + "]";
		GameObject.Find ("P3").transform.Find ("name").GetComponent<TextMesh> ().text = namesList [2];	
		GameObject.Find ("P3").transform.Find ("Poz").GetComponent<TextMesh> ().text = (pozicija - 1) + ".";
		
		GameObject.Find ("P4").transform.Find ("level").GetComponent<TextMesh> ().text = "[" + PlayerInfo.level + "]";
		GameObject.Find ("P4").transform.Find ("name").GetComponent<TextMesh> ().text = PlayerInfo.name;	
		GameObject.Find ("P4").transform.Find ("Poz").GetComponent<TextMesh> ().text = (pozicija) + ".";
		
		GameObject.Find ("P5").transform.Find ("level").GetComponent<TextMesh> ().text = "[" + PlayerInfo.level + "]";
		GameObject.Find ("P5").transform.Find ("name").GetComponent<TextMesh> ().text = namesList [3];	
		GameObject.Find ("P5").transform.Find ("Poz").GetComponent<TextMesh> ().text = (pozicija + 1) + ".";
		
		GameObject.Find ("P6").transform.Find ("level").GetComponent<TextMesh> ().text = "[" + PlayerInfo.level + "]";
		GameObject.Find ("P6").transform.Find ("name").GetComponent<TextMesh> ().text = namesList [4];	
		GameObject.Find ("P6").transform.Find ("Poz").GetComponent<TextMesh> ().text = (pozicija + 2) + ".";		
		
		// The shown level is the larger of the rival's score and the player's level, plus 2, as
		// long as the gap stays within 100. Example: score 141 at level 5 gives [143], and at
		// level 150 gives 141 + 9 + 2 = [152].
		GameObject.Find ("MimiLevel").GetComponent<TextMesh> ().text = "[" + (int.Parse (firstList [0]) + Mathf.Clamp (PlayerInfo.level - int.Parse (firstList [0]), 0, 100) + 2) + "]";
		GameObject.Find ("Mimi").GetComponent<TextMesh> ().text = firstNames [0];
		
		GameObject.Find ("SaleLevel").GetComponent<TextMesh> ().text = "[" + (int.Parse (firstList [1]) + Mathf.Clamp (PlayerInfo.level - int.Parse (firstList [1]), 0, 100) + 2) + "]";
		GameObject.Find ("Sale").GetComponent<TextMesh> ().text = firstNames [1];
		
		GameObject.Find ("IlijaLevel").GetComponent<TextMesh> ().text = "[" + (int.Parse (firstList [2]) + Mathf.Clamp (PlayerInfo.level - int.Parse (firstList [2]), 0, 100) + 2) + "]";
		GameObject.Find ("Ilija").GetComponent<TextMesh> ().text = firstNames [2];
		
		// Once energy is unlimited, the energy offer is removed from the menu.
		if (PlayerInfo.unlimitedEnergy) {
			GameObject.Find ("Inapp Energija2").SetActive (false);
		}
		
		PlayerPrefs.Save ();
		
		PlayerName = GameObject.Find ("PlayerName").GetComponent<TextMesh> ();
		
		// Without a Facebook id the name can be tapped to rename; a Facebook name stays as it is.
		if (PlayerInfo.fBookId == string.Empty) {
			PlayerName.GetComponent<Collider> ().enabled = true;
		}
		
		if (PlayerInfo.fBookId != string.Empty) {
			PlayerName.GetComponent<Collider> ().enabled = false;
		}
		
		helpHolder = GameObject.Find ("HelpTextHolder");
		achHelpHolder = GameObject.Find ("achTextHolder");
		
		intro = GameObject.Find ("Intro");
		
		if (JeziciAnimacije.izabraniJezik == null) {
			JeziciAnimacije.izabraniJezik = "_en";
		}
		
		// Puts otherFont on all 23 labels, then otherFont2 on the name and inventory texts. The
		// second step comes after the loop, so it overrides the loop for those two.
		if (JeziciAnimacije.izabraniJezik == "_jp" || JeziciAnimacije.izabraniJezik == "_ru" || JeziciAnimacije.izabraniJezik == "_ar" || JeziciAnimacije.izabraniJezik == "_zh" || JeziciAnimacije.izabraniJezik == "_ko") {
			for (int i = 0; i < switchFontReference.Length; i++) {
				switchFontReference [i].GetComponent<Renderer> ().material = otherFont.material;
				switchFontReference [i].GetComponent<TextMesh> ().font = otherFont;
			}
			
			GameObject.Find ("PlayerName").GetComponent<TextMesh> ().font = otherFont2;
			GameObject.Find ("PlayerName").GetComponent<Renderer> ().material = otherFont2.material;
			GameObject.Find ("PlayerName").GetComponent<TextMesh> ().characterSize = 0.1f;
			GameObject.Find ("InvertoryText").GetComponent<TextMesh> ().font = otherFont2;
			GameObject.Find ("InvertoryText").GetComponent<Renderer> ().material = otherFont2.material;
			GameObject.Find ("InvertoryText").GetComponent<TextMesh> ().characterSize = 0.1f;
			
		}
		
		IzabraniJezik = GameObject.Find ("IzabraniJezik").GetComponent<MeshFilter> ();
		IzabraniJezik2 = GameObject.Find ("IzabraniJezik2").GetComponent<SpriteRenderer> ();
		
		// Most languages show their flag as a mesh, while _srb, _tur and _po use a sprite. In both
		// cases the flag is copied from the scene object named after the language code.
		if (JeziciAnimacije.izabraniJezik != "_srb" && JeziciAnimacije.izabraniJezik != "_tur" && JeziciAnimacije.izabraniJezik != "_po") {
			IzabraniJezik.GetComponent<Renderer> ().enabled = true;
			IzabraniJezik2.GetComponent<Renderer> ().enabled = false;
			IzabraniJezik.mesh = GameObject.Find (JeziciAnimacije.izabraniJezik).GetComponent<MeshFilter> ().mesh;
		} else {
			IzabraniJezik2.GetComponent<Renderer> ().enabled = true;
			IzabraniJezik.GetComponent<Renderer> ().enabled = false;
			IzabraniJezik2.sprite = GameObject.Find (JeziciAnimacije.izabraniJezik).GetComponent<SpriteRenderer> ().sprite;
		}
		
		// The pictures appear at levels 2, 4, 6 and 8; nothing here hides them again.
		if (PlayerInfo.level >= 2) {
			GameObject.Find ("Slika1").GetComponent<Renderer> ().enabled = true;
		}
		if (PlayerInfo.level >= 4) {
			GameObject.Find ("Slika2").GetComponent<Renderer> ().enabled = true;
		}
		if (PlayerInfo.level >= 6) {
			GameObject.Find ("Slika3").GetComponent<Renderer> ().enabled = true;
		}
		if (PlayerInfo.level >= 8) {
			GameObject.Find ("Slika4").GetComponent<Renderer> ().enabled = true;
		}
		
		
		PlayerPrefs.SetInt ("lastlevel", PlayerInfo.level);
		
		// Any exception from the Java call is caught and ignored, so the rest of Awake still runs.
		try {
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("chartboostOpali");
					Debug.Log ("chartboostOpali...");
				}
			}
		} catch (System.Exception) {
			
		}
		
		fistMenuSc = true;
		
		// Every TextMesh in the scene gets ReorderTexts. DontRequireReceiver lets objects without
		// that method skip it without an error.
		TextMesh[] textMeshArr = FindObjectsOfType (typeof(TextMesh)) as TextMesh[];
		foreach (TextMesh textMesh in textMeshArr) {	
			textMesh.BroadcastMessage ("ReorderTexts", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Fills the menu's texts for the chosen language from its "Tekst za Geografiju" file: the labels,
	/// the achievement descriptions (a badge that shows the old word for "completed" gets the new
	/// one), the help tips and the rate prompt; PlayerName (slot 20) shows the player's name.
	/// </summary>
	void setTexts ()
	{
		string[] texts = GetComponent<XMLParser> ().retunrMenuTexts ();
		// Layout of the menu texts: entries 4 to 9 are help tips, 12 to 27 achievement labels, 28
		// to 31 menu labels, 32 the completed word, 33 the rate prompt, and 34 to 35 two more
		// labels. At least 36 entries are needed.
		for (int i = 0; i < 6; i++) {
			pomocText [i] = texts [4 + i];
		}
		for (int i = 0; i < 4; i++) {
			labelTexts [i] = texts [28 + i];
		}
		for (int i = 4; i < 20; i++) {
			// texts[8 + i] maps slot 4 to entry 12 and slot 19 to entry 27.
			labelTexts [i] = texts [8 + i];
		}
		labelTexts [20] = PlayerInfo.name;
		labelTexts [21] = texts [34];
		labelTexts [22] = texts [35];
		// The previous word is kept so badges already showing it can be recognised below.
		string oldCompleated = compleated;
		compleated = texts [32];
		for (int i = 0; i < switchFontReference.Length; i++) {
			TextMesh label = switchFontReference [i].GetComponent<TextMesh> ();
			// Only achievement slots are compared. Every other slot always gets its label text.
			if (i >= 4 && i < 20 && label.text == oldCompleated) {
				label.text = compleated;
			} else {
				label.text = labelTexts [i];
			}
		}
		// The rate prompt is wrapped with the same helper that Manager uses, at a limit of 13.
		GameObject.Find ("rateappText").GetComponent<TextMesh> ().text = NapraviTekstPitanja (texts [33], 13);
	}

	/// <summary>
	/// Offers the extra-coins gift that a pause in a race scheduled (Manager.OnApplicationPause keeps
	/// its time in "GetPast"): once the web time has passed it, the "claim" key is set and the
	/// Claimholder opens, and the schedule is cleared with today as the last gift day.
	/// </summary>
	void GetTime ()
	{
		string past = PlayerPrefs.GetString ("GetPast", "0");
		// A stored "0" means no gift is scheduled. Otherwise the stored value is a tick count, and
		// the gift waits until the web date reaches it.
		if (past == "0" || JeziciAnimacije.currentDate.Ticks < long.Parse (past)) {
			return;
		}
		// Clearing the schedule first means a later call finds "0" and does not open the gift a
		// second time.
		PlayerPrefs.SetString ("GetPast", "0");
		PlayerPrefs.DeleteKey ("WaitForIt");
		// Today's date is saved as separate day, month and year numbers.
		PlayerPrefs.SetInt ("checkExtraCoinsDan", JeziciAnimacije.currentDate.Day);
		PlayerPrefs.SetInt ("checkExtraCoinsMesec", JeziciAnimacije.currentDate.Month);
		PlayerPrefs.SetInt ("checkExtraCoinsGodina", JeziciAnimacije.currentDate.Year);
		PlayerPrefs.SetInt ("claim", 1);
		PlayerPrefs.Save ();
		GameObject.Find ("Claimholder").GetComponent<Collider> ().enabled = true;
		GameObject.Find ("Claimholder").GetComponent<Animation> () ["claim"].speed = 1;
		GameObject.Find ("Claimholder").GetComponent<Animation> () ["claim"].normalizedTime = 0.0f;
		GameObject.Find ("Claimholder").GetComponent<Animation> ().Play ("claim");
		GameObject.Find ("poklon1").GetComponent<Animation> ().Play ();
	}

	/// <summary>
	/// Returns the name of the first collider hit within 200 units, or empty.
	/// </summary>
	string RaycastFunct (Vector3 v)
	{
		Ray ray = Camera.main.ScreenPointToRay (v + Vector3.forward * 10f);
		RaycastHit hit;
		// Only the first hit within 200 units counts, and the name of its transform is returned.
		if (Physics.Raycast (ray, out hit, 200f)) {
			return hit.transform.name;
		}
		return string.Empty;
	}

	/// <summary>
	/// Onoff 1 presses the button (click sound, 92% scale) and any other value restores it, as in
	/// Manager; "Leaderbord pozadina" is never scaled.
	/// </summary>
	void AnimateButton (GameObject btn, int Onoff)
	{
		if (btn.name != "Leaderbord pozadina") {
			if (Onoff == 1) {
				if (soundOn) {
					GameObject.Find ("clickSound").GetComponent<AudioSource> ().Play ();
				}
				// The scale is taken at the moment of the press. Example: a scale of (1,1,1)
				// becomes (0.92,0.92,0.92) until release.
				scaleSave = btn.transform.localScale;
				btn.transform.localScale = scaleSave * 0.92f;
			} else {
				btn.transform.localScale = scaleSave;
			}
		}
	}

	/// <summary>
	/// Forwards to Manager, so menu texts and race texts are wrapped the same way.
	/// </summary>
	string NapraviTekstPitanja (string originalniTekst, int granica)
	{
		return Manager.NapraviTekstPitanja (originalniTekst, granica);
	}

	/// <summary>
	/// Drops the shop's curtain and swaps its buttons between the items and the coin packs (coinsbuy
	/// tells which are shown), as Manager does; noSaloni blocks another swap until this one ends.
	/// </summary>
	IEnumerator saloniAnim ()
	{
		// Raised for the whole clip, about 0.85 seconds in total.
		noSaloni = true;
		yield return new WaitForSeconds (0.1f);
		GameObject.Find ("saloni kolica3").GetComponent<Animation> () ["zavesa spusta"].normalizedTime = 0;
		GameObject.Find ("saloni kolica3").GetComponent<Animation> () ["zavesa spusta"].speed = 1;
		GameObject.Find ("saloni kolica3").GetComponent<Animation> ().Play ("zavesa spusta");
		// The buttons are swapped 0.35 seconds after the curtain starts to drop.
		yield return new WaitForSeconds (0.35f);
		foreach (string b in new string[] { "buy coins1", "buy coins2", "buy coins3", "buy coins4" }) {
			// When coinsbuy is false the coin packs become shown and the item buttons hidden.
			// After the flip below, true means the coin packs are showing.
			GameObject.Find (b).GetComponent<Collider> ().enabled = !coinsbuy;
			GameObject.Find (b).GetComponent<Renderer> ().enabled = !coinsbuy;
		}
		foreach (string b in new string[] { "buy ?", "buy energy", "buy shortcut", "buy slow", "buy stop", "buy token", "buy turbo" }) {
			GameObject.Find (b).GetComponent<Collider> ().enabled = coinsbuy;
			GameObject.Find (b).GetComponent<Renderer> ().enabled = coinsbuy;
		}
		coinsbuy = !coinsbuy;
		// The flag stays raised 0.4 seconds longer, until the curtain has finished.
		yield return new WaitForSeconds (0.4f);
		noSaloni = false;
	}

	/// <summary>
	/// Adds coins earned outside the shop (a GetJar offer, a rewarded video).
	/// </summary>
	void AnimInApp (int kolko)
	{
		// Five coin particles and the coin sound go with each grant.
		coinspartikli.Emit (5);
		if (soundOn) {
			GameObject.Find ("coinsZvuk").GetComponent<AudioSource> ().Play ();
		}
		PlayerInfo.coins += kolko;
		// The coin total is set in PlayerPrefs but not saved to disk here; the "mega" case saves
		// right after calling this.
		PlayerPrefs.SetInt ("coins", PlayerInfo.coins);
		coinsText2.text = coinsText.text = PlayerInfo.coins.ToString ();
	}

	/// <summary>
	/// Grants a purchase as Manager does in a race: "Removeads", the coin pack "mega", or a menu
	/// package (GeoQuiz3D-Big, -Traps and -Helps give power-ups, GeoQuiz3D-Energy unlimited energy).
	/// </summary>
	void AnimInApp (string what)
	{
		switch (what) {
		// "Removeads" and "mega" return early, so they skip the power-up writes, the win sound and
		// the purchase report below.
		case "Removeads":
			PlayerInfo.removeAdds = true;
			PlayerPrefs.SetInt ("removeAdds", 1);
			PlayerPrefs.Save ();
			return;
		case "mega":
			AnimInApp (1200);
			PlayerPrefs.Save ();
			return;
		// The energy package falls through to the shared block below, which writes all six
		// power-up counts, plays the sound and reports the purchase.
		case "GeoQuiz3D-Energy":
			PlayerInfo.energy = 25;
			PlayerInfo.unlimitedEnergy = true;
			PlayerPrefs.SetInt ("energy", 25);
			PlayerPrefs.SetInt ("unlimitedEnergy", 1);
			GameObject.Find ("EnergyLeftText").GetComponent<TextMesh> ().text = "25/25";
			GameObject.Find ("Inapp Energija2").SetActive (false);
			break;
		case "GeoQuiz3D-Traps":
			PlayerInfo.shortcuts += 5;
			PlayerInfo.slowDowns += 5;
			PlayerInfo.stops += 5;
			PlayerInfo.tokens += 5;
			break;
		case "GeoQuiz3D-Helps":
			PlayerInfo.shortcuts += 2;
			PlayerInfo.removeQuestion += 2;
			PlayerInfo.speedUps += 2;
			PlayerInfo.tokens += 2;
			break;
		case "GeoQuiz3D-Big":
			PlayerInfo.shortcuts += 10;
			PlayerInfo.slowDowns += 10;
			PlayerInfo.stops += 10;
			PlayerInfo.removeQuestion += 10;
			PlayerInfo.speedUps += 10;
			PlayerInfo.tokens += 10;
			break;
		// An unknown id changes nothing.
		default:
			return;
		}
		// All six counts are written, including those the chosen package left unchanged.
		PlayerPrefs.SetInt ("shortcuts", PlayerInfo.shortcuts);
		PlayerPrefs.SetInt ("slowDowns", PlayerInfo.slowDowns);
		PlayerPrefs.SetInt ("stops", PlayerInfo.stops);
		PlayerPrefs.SetInt ("removeQuestion", PlayerInfo.removeQuestion);
		PlayerPrefs.SetInt ("speedUps", PlayerInfo.speedUps);
		PlayerPrefs.SetInt ("tokens", PlayerInfo.tokens);
		PlayerPrefs.Save ();
		if (soundOn) {
			GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();
		}
		// The report joins the id and the player's level; a package bought at level 7 is reported
		// with the suffix "_7".
		AndroidExtension.CallMethod ("BoughtInApp", what + "_" + PlayerInfo.level);
	}

	/// <summary>
	/// Sent by LoadMenu when it opens the rate prompt: Update then takes only the prompt's taps.
	/// </summary>
	void OnRate ()
	{
		onlyRate = true;
	}

	/// <summary>
	/// Opens the rate prompt ("moreApps"), as LoadMenu does on every fifth counted start.
	/// </summary>
	void RateApp ()
	{
		GameObject.Find ("RateApp").GetComponent<Animation> () ["LogOff"].normalizedTime = 0;
		GameObject.Find ("RateApp").GetComponent<Animation> () ["LogOff"].speed = 1;
		GameObject.Find ("RateApp").GetComponent<Animation> ().Play ("LogOff");
		OnRate ();
	}

	/// <summary>
	/// Sent by LoadMenu on each menu start. After a race that showed ads (Manager sets doShow unless
	/// the ads were removed) the cross-promotion banner rolls in once and takes the taps until closed.
	/// </summary>
	void timeToPlayBanner ()
	{
		if (!doShow) {
			return;
		}
		// Cleared straight away, so the banner shows only once for each time doShow is set.
		doShow = false;
		iTunesLink = "https://quizgame.example/";
		// Both flags stay raised until stopZezancija clears them.
		playingAdds = true;
		outAdd = true;
		GameObject.Find ("Baner").GetComponent<Animation> () ["Dolaze kolica"].speed = 1;
		GameObject.Find ("Baner").GetComponent<Animation> () ["Dolaze kolica"].normalizedTime = 0;
		GameObject.Find ("Baner").GetComponent<Animation> ().Play ("Dolaze kolica");
	}

	/// <summary>
	/// Rolls the banner back out and gives the menu its taps again.
	/// </summary>
	void stopZezancija ()
	{
		playingAdds = false;
		outAdd = false;
		// Starting at the end with a negative speed plays the roll-in clip backwards.
		GameObject.Find ("Baner").GetComponent<Animation> () ["Dolaze kolica"].speed = -1;
		GameObject.Find ("Baner").GetComponent<Animation> () ["Dolaze kolica"].normalizedTime = 1;
		GameObject.Find ("Baner").GetComponent<Animation> ().Play ("Dolaze kolica");
	}

	/// <summary>
	/// Invoked by name after the quit dialog has saved the progress.
	/// </summary>
	void quitt ()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Started by name from the play button. Turns the planet back to y = 0, then zooms into it; the
	/// clip's event (LoadMenu.LoadPlayFunction) loads the race.
	/// </summary>
	IEnumerator ReversePlanetAndPlay ()
	{
		if (soundOn) {
			GameObject.Find ("startGame").GetComponent<AudioSource> ().Play ();
		}
		// Raised before the turn begins and not cleared here.
		loadingDontMove = true;
		// Each frame moves the Euler angles toward zero and waits for the end of the frame. The
		// zoom starts only once y is within 0.5 of zero.
		while (intro.transform.eulerAngles.y > 0.5f || intro.transform.eulerAngles.y < -0.5f) {
			intro.transform.eulerAngles = Vector3.RotateTowards (intro.transform.eulerAngles, Vector3.zero, 4f, 10f);
			yield return new WaitForEndOfFrame ();
		}
		intro.GetComponent<Animation> () ["ZoomPlanet"].normalizedTime = 0;
		intro.GetComponent<Animation> () ["ZoomPlanet"].speed = 1;
		intro.GetComponent<Animation> ().Play ("ZoomPlanet");
	}

	/// <summary>
	/// Called by FacebookManager once a login in the menu has succeeded (it sets the name itself):
	/// unlocks and saves achievement 12 and shows its badge as done.
	/// </summary>
	public void LogedIn ()
	{
		loading = false;
		// "AutoLogin" is stored as 1.
		PlayerPrefs.SetInt ("AutoLogin", 1);
		achievments [12] = 1;
		// Saved in the same '|'-joined format that Awake writes and reads.
		PlayerPrefs.SetString ("achievements", string.Join ("|", achievments));
		PlayerPrefs.Save ();
		GameObject.Find ("Achievements12").GetComponent<Renderer> ().material = matOn;
		GameObject.Find ("Achievements12").transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("Achievements12").transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = compleated;
	}

	/// <summary>
	/// Called by FacebookManager when a login in the menu has failed: its no-connection notice
	/// stays up until OK or back closes it.
	/// </summary>
	public void NoConnection ()
	{
		noConnectionShown = true;
	}
}
