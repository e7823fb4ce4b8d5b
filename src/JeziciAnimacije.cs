/*
 * Drives a start-screen carousel of sixteen language flags and then hands off to the menu. Awake
 * lowers texture quality on low-memory devices, writes default preferences, creates the persistent
 * helper objects and starts a time request. Start poses each flag's "JezikPrvi" animation, frozen
 * at an offset, so the stored language sits at the centre (normalized time 0.5). Update turns
 * taps, holds and drags into frame shifts that are passed to an Animation.Play extension for every
 * flag, then snaps the flag nearest 0.5 to the centre and records it in izabraniJezik. The play
 * button saves the centred flag's name and runs ReversePlanetAndPlay; from then on startedStop
 * makes Update ignore all input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The component must sit on the object whose children are the named flags, because every flag
/// lookup goes through transform.Find; the nearest-flag search instead scans the Animation
/// components under the object named "Jezici".
/// </summary>
public class JeziciAnimacije : MonoBehaviour
{
    /// <summary>
    /// LineUp is set while an arrow button is held past 0.7 s and tells the release handler to
    /// snap. ScrollZone stays true only while a drag that began on the ScrollZone collider has not
    /// been ended.
    /// </summary>
    bool                LineUp, ScrollZone;
    /// <summary>
    /// Suffix of the chosen language, matching a flag child's name; other classes read it through
    /// the static field. It defaults to "_en" and becomes empty when play finds no centred flag.
    /// </summary>
    public static string izabraniJezik = "_en";
    /// <summary>
    /// Screen pixels per world unit, set in Start; it converts horizontal drag distance into force.
    /// </summary>
    float               pixelsPerUnit;
    /// <summary>
    /// StartX and EndX are the pointer x positions of the previous and current frame during a drag.
    /// force accumulates drag distance in world units; above 0.4 it is fed back as a frame shift
    /// and decays each frame.
    /// </summary>
    float               StartX, EndX, force;
    /// <summary>
    /// Name of the object hit at press; hold and release actions fire only while the pointer is
    /// still over that same object.
    /// </summary>
    string              clickedOn = string.Empty;
    GameObject          intro;
    /// <summary>
    /// Set once the play sequence begins; it stops the intro's idle spin so ReversePlanetAndPlay
    /// can rotate the intro back.
    /// </summary>
    bool                loadingDontMove;
    /// <summary>
    /// True after any scroll step. It means a snap to the nearest flag is due once dragging has
    /// ended and force has faded.
    /// </summary>
    bool                scrollPosition;
    /// <summary>
    /// Filled by GetTime from the server reply; it keeps its default value if the request fails.
    /// </summary>
    public static DateTime currentDate;
    public GameObject soundsHolder;
    Material            save;

    /// <summary>
    /// Set by the play button; once it is true, Update ignores all input and motion.
    /// </summary>
    Boolean startedStop;

    /// <summary>
    /// Set when the time request returns an error.
    /// </summary>
    public static bool cantFindConnection;

    void Awake()
    {
        // Devices that report under 650 MB of memory get textures at half resolution, because
        // masterTextureLimit 1 drops the top mip level.
        if(SystemInfo.systemMemorySize < 650)
        {
            QualitySettings.masterTextureLimit = 1;
        }
        Application.targetFrameRate = 60;

        // Each default is written only when its key is absent, so values saved by earlier runs
        // survive. The three coin keys share one check on the first key.
        if(!PlayerPrefs.HasKey("checkExtraCoinsDan"))
        {
            PlayerPrefs.SetInt("checkExtraCoinsDan", 0);
            PlayerPrefs.SetInt("checkExtraCoinsMesec", 0);
            PlayerPrefs.SetInt("checkExtraCoinsGodina", 0);
        }
        if(!PlayerPrefs.HasKey("GetPast"))
        {
            PlayerPrefs.SetString("GetPast", "0");
        }
        if(!PlayerPrefs.HasKey("rateNum"))
        {
            PlayerPrefs.SetString("rateNum", "1");
        }
        // The lookup uses the clone's generated name, so a scene reload finds the persistent copy
        // and does not create another.
        if(GameObject.Find("StartUpGameObject(Clone)") == null)
        {
            DontDestroyOnLoad(Instantiate(Resources.Load("StartUpGameObject") as GameObject));
        }
        if(GameObject.Find("StartUpGameObject(Clone)") == null)
        {
            GameObject tapjoySample = Instantiate(Resources.Load("TapjoySample") as GameObject);
            tapjoySample.name = "TapjoySample";
            DontDestroyOnLoad(tapjoySample);
        }
        // The values are stored as 1 or 0. A missing key means a first launch, so both flags
        // default to on and are persisted.
        if(PlayerPrefs.HasKey("music"))
        {
            MenuScript.musicOn = (PlayerPrefs.GetInt("music") == 1) ? true : false;
        }
        else
        {
            MenuScript.musicOn = true;
            PlayerPrefs.SetInt("music", 1);
        }
        if(PlayerPrefs.HasKey("sound"))
        {
            MenuScript.soundOn = (PlayerPrefs.GetInt("sound") == 1) ? true : false;
        }
        else
        {
            MenuScript.soundOn = true;
            PlayerPrefs.SetInt("sound", 1);
        }
        // Cached because Update rotates it every frame and ReversePlanetAndPlay unwinds it.
        intro = GameObject.Find("Intro");
        // Started by name; it runs alongside the rest of startup and reports back only through the
        // static fields.
        StartCoroutine("GetTime");

        // Found by name, so the copy spawned from the inspector prefab is named "SoundsHolder"
        // (not "...(Clone)"); a later load finds it and makes no second copy.
        if(GameObject.Find("SoundsHolder") == null)
        {
            GameObject sounds = Instantiate(soundsHolder);
            sounds.name = "SoundsHolder";
            DontDestroyOnLoad(sounds);
        }
    }
    
    void Start()
    {
        // An orthographic camera's view height is twice orthographicSize, so a 1920-pixel-high
        // screen with size 5 gives 192 pixels per unit.
        pixelsPerUnit = Screen.height / (Camera.main.orthographicSize * 2f);
        // Keeps the object named PLANETA alive across scene loads.
        DontDestroyOnLoad(GameObject.Find("PLANETA"));

        // preomer is the spacing between neighbouring flags in frames of a clip treated as 260
        // frames long (130 * 2), with frame 130 (normalized 0.5) as the centre. Norm is the saved
        // language's offset from the centre as a fraction of the clip.
        float preomer = 16.25f;
        float Norm    = 0f;
        // Without a saved key, or with an unmatched value such as an empty string, Norm stays 0
        // and English is centred.
        if(PlayerPrefs.HasKey("IzabraniJezik"))
        {
            izabraniJezik = PlayerPrefs.GetString("IzabraniJezik");
            // Each case matches that flag's slot below, from -7 spacings (_po) to +8 (_tur)
            // relative to English; subtracting Norm puts that flag exactly at 0.5.
            switch(izabraniJezik)
            {
                case "_ar":
                    Norm = -preomer * 6f / (130f * 2f);
                    break;

                case "_es":
                    Norm = -preomer / (130f * 2f);
                    break;

                case "_it":
                    Norm = -preomer * 3f / (130f * 2f);
                    break;

                case "_fr":
                    Norm = preomer * 3f / (130f * 2f);
                    break;

                case "_en":
                    Norm = 0f;
                    break;

                case "_de":
                    Norm = preomer * 2f / (130f * 2f);
                    break;

                case "_pt":
                    Norm = -preomer * 2f / (130f * 2f);
                    break;

                case "_ru":
                    Norm = preomer * 4f / (130f * 2f);
                    break;

                case "_swe":
                    Norm = preomer * 5f / (130f * 2f);
                    break;

                case "_zh":
                    Norm = -preomer * 5f / (130f * 2f);
                    break;

                case "_en2":
                    Norm = preomer / (130f * 2f);
                    break;

                case "_ko":
                    Norm = -preomer * 4f / (130f * 2f);
                    break;

                case "_jp":
                    Norm = preomer * 6f / (130f * 2f);
                    break;

                case "_srb":
                    Norm = preomer * 7f / (130f * 2f);
                    break;

                case "_po":
                    Norm = -preomer * 7f / (130f * 2f);
                    break;

                case "_tur":
                    Norm = preomer * 8f / (130f * 2f);
                    break;
            }
        }
        // Each flag's time is (130 + slot * preomer) / 260 - Norm. With _fr saved, Norm = 48.75 /
        // 260 = 0.1875, so _fr gets 178.75 / 260 - 0.1875 = 0.5. Speed 0 freezes the clip, and
        // Play makes the frozen pose show.
        transform.Find("_ar").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f - preomer * 6f) / (130f * 2f)) - Norm;
        transform.Find("_ar").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_ar").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_es").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f - preomer) / (130f * 2f)) - Norm;
        transform.Find("_es").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_es").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_it").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f - preomer * 3f) / (130f * 2f)) - Norm;
        transform.Find("_it").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_it").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_fr").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f + preomer * 3f) / (130f * 2f)) - Norm;
        transform.Find("_fr").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_fr").GetComponent<Animation>().Play("JezikPrvi");

        // 0.5 is 130 / 260, the slot-zero case of the same formula.
        transform.Find("_en").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = 0.5f - Norm;
        transform.Find("_en").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_en").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_de").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f + preomer * 2f) / (130f * 2f)) - Norm;
        transform.Find("_de").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_de").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_pt").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f - preomer * 2f) / (130f * 2f)) - Norm;
        transform.Find("_pt").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_pt").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_ru").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f + preomer * 4f) / (130f * 2f)) - Norm;
        transform.Find("_ru").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_ru").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_swe").GetComponent<Animation>()["JezikPrvi"].normalizedTime = ((130f + preomer * 5f) / (130f * 2f)) - Norm;
        transform.Find("_swe").GetComponent<Animation>()["JezikPrvi"].speed          = 0f;
        transform.Find("_swe").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_zh").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f - preomer * 5f) / (130f * 2f)) - Norm;
        transform.Find("_zh").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_zh").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_en2").GetComponent<Animation>()["JezikPrvi"].normalizedTime = ((130f + preomer) / (130f * 2f)) - Norm;
        transform.Find("_en2").GetComponent<Animation>()["JezikPrvi"].speed          = 0f;
        transform.Find("_en2").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_ko").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f - preomer * 4f) / (130f * 2f)) - Norm;
        transform.Find("_ko").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_ko").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_jp").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f + preomer * 6f) / (130f * 2f)) - Norm;
        transform.Find("_jp").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_jp").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_srb").GetComponent<Animation>()["JezikPrvi"].normalizedTime = ((130f + preomer * 7f) / (130f * 2f)) - Norm;
        transform.Find("_srb").GetComponent<Animation>()["JezikPrvi"].speed          = 0f;
        transform.Find("_srb").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_po").GetComponent<Animation>()["JezikPrvi"].normalizedTime  = ((130f - preomer * 7f) / (130f * 2f)) - Norm;
        transform.Find("_po").GetComponent<Animation>()["JezikPrvi"].speed           = 0f;
        transform.Find("_po").GetComponent<Animation>().Play("JezikPrvi");

        transform.Find("_tur").GetComponent<Animation>()["JezikPrvi"].normalizedTime = ((130f + preomer * 8f) / (130f * 2f)) - Norm;
        transform.Find("_tur").GetComponent<Animation>()["JezikPrvi"].speed          = 0f;
        transform.Find("_tur").GetComponent<Animation>().Play("JezikPrvi");
    }

    IEnumerator GetTime()
    {

        int hours = 0, minutes = 0, month = 0, day = 0, year = 0;

        string url = "http://timeserver.example/content/3DGeoQuiz/index.php";

        // WWW starts the request at once; the one-second wait below only delays the wait for
        // completion.
        WWW www = new WWW(url);

        yield return new WaitForSeconds(1f);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            // The reply is read as day/month/year/hours/minutes separated by slashes. Fewer than
            // five parts, a non-numeric part or an impossible date throws here, which ends the
            // coroutine with currentDate unchanged and cantFindConnection still false.
            string[] parts = www.text.Split('/');
            day = int.Parse(parts[0]);
            month = int.Parse(parts[1]);
            year = int.Parse(parts[2]);

            hours = int.Parse(parts[3]);
            minutes = int.Parse(parts[4]);

            currentDate = new DateTime(year, month, day, hours, minutes, 0);
        }
        else
        {
            cantFindConnection = true;
        }

        yield break;
    }
    /// <summary>
    /// Returns the name of the first collider hit within 200 units along the camera ray through a
    /// screen point, or an empty string when nothing is hit. Callers compare these names with
    /// clickedOn to tell which control is under the pointer.
    /// </summary>
    string RaycastFunct(Vector3 v)
    {
        Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward * 10f);
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit, 200f))
        {
            return hit.transform.name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Holds the original scale of one pressed button. A press must be followed by its release
    /// before another press, or the shrunk scale would overwrite it.
    /// </summary>
    Vector3 scaleSave;
    /// <summary>
    /// A press (1) shrinks the button by 20% (scale 1 becomes 0.8) and stops the particle system on
    /// its only child; any other value restores the saved scale and restarts the particles. Buttons
    /// with zero or several children skip the particle step.
    /// </summary>
    void AnimateButton(GameObject btn, int Onoff)
    {
        if(Onoff == 1)
        {
            scaleSave = btn.transform.localScale;
            btn.transform.localScale = scaleSave * 0.8f;

            if(btn.transform.childCount == 1)
            {
                btn.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            }
            
        }
        else
        {
            btn.transform.localScale = scaleSave;


            if(btn.transform.childCount == 1)
            {
                btn.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            }
        }
    }

    /// <summary>
    /// Time.time at the last press; a hold counts as long when more than 0.7 s has passed since
    /// then. It is reset to 0 after a short release.
    /// </summary>
    float holdingScrool;
    
    void Update()
    {
		// Everything below stops once play has been pressed.
		if(startedStop == false)
		{
			if(loadingDontMove == false)
			{
				intro.transform.Rotate(0, Time.deltaTime * 5f, 0);
			}
			// On press, remember the time and the target, give visual and sound feedback, and
			// begin drag tracking if the press landed on the scroll zone.
			if(Input.GetMouseButtonDown(0))
			{
                holdingScrool = Time.time;

                clickedOn = RaycastFunct(Input.mousePosition);

                if(clickedOn != string.Empty)
                {
                    if(MenuScript.soundOn)
                    {
                        if(clickedOn == "Dugme veliko play")
                        {
                            GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
                        }
                    }
                    // Finds the pressed object again by the hit collider's name, so clickable
                    // objects need unique names.
                    AnimateButton(GameObject.Find(clickedOn), 1);
                }

				if(clickedOn == "ScrollZone")
				{
					ScrollZone = true;
					// Both ends start at the press point, so the first held frame adds no force.
					StartX     = Input.mousePosition.x;
					EndX       = Input.mousePosition.x;
				}
			}
			if(Input.GetMouseButton(0))
			{
				string s = RaycastFunct(Input.mousePosition);

				// While the pointer is off the pressed object nothing here runs and StartX keeps
				// its last value. Returning to the zone therefore adds the whole distance moved in
				// the meantime in a single frame.
				if(s == clickedOn)
				{
                    // Clears every saved preference on each frame the control is held, including
                    // the saved language and the music and sound flags.
                    if(s == "deleteall")
                    {
                        PlayerPrefs.DeleteAll();
                    }
					if(s == "ScrollZone" && ScrollZone == true)
					{
						EndX = Input.mousePosition.x;
						// Dragging left gives positive force: at 192 pixels per unit, moving 96
						// pixels left in one frame adds 0.5. StartX then advances, so each frame
						// adds only its own movement.
						force += (StartX - EndX) / pixelsPerUnit;

						StartX = EndX;
					}
					else
					{
						ScrollZone = false;
					}
                    // After 0.7 s of holding an arrow, every frame shifts all flags by 3 frames
                    // (right arrow) or -3 (left) and sets LineUp so the release snaps. Each flag
                    // gets identical arguments.
                    if(holdingScrool + 0.7f < Time.time)
                    {
                        if(s == "Dugme skrolDesno")
                        {
                            LineUp = true;

                            StartCoroutine(transform.Find("_ar").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_zh").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_swe").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_ru").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));

                            StartCoroutine(transform.Find("_pt").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_de").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_en").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_es").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_it").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_fr").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));

                            StartCoroutine(transform.Find("_en2").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_ko").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_jp").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_srb").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_po").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));
                            StartCoroutine(transform.Find("_tur").GetComponent<Animation>().Play("JezikPrvi", 3, 130f * 2f));

                        }
                        if(s == "Dugme skrolLevo")
                        {
                            LineUp = true;

                            StartCoroutine(transform.Find("_ar").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_zh").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_swe").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_ru").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));

                            StartCoroutine(transform.Find("_pt").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_de").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_en").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_es").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_it").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_fr").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));

                            StartCoroutine(transform.Find("_en2").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_ko").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_jp").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_srb").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_po").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                            StartCoroutine(transform.Find("_tur").GetComponent<Animation>().Play("JezikPrvi", -3, 130f * 2f));
                        }
                    }
				}
			}
			// On release, end the drag and restore the pressed button, then branch on whether the
			// press was long.
			if(Input.GetMouseButtonUp(0))
			{
				StartX     = 0;
				EndX       = 0;
				ScrollZone = false;

                if(clickedOn != string.Empty)
                {
                    AnimateButton(GameObject.Find(clickedOn), 2);
                }

                // A long release matters only after an arrow hold; a long press on play or any
                // other control does nothing here.
                if(holdingScrool + 0.7f < Time.time)
                {
                    if(LineUp)
                    {
                        string   nearestFlag = string.Empty;
                        float    Min = 10f;

                        // Picks the flag whose time is closest to 0.5. Min starts at 10, far above
                        // the distance of any time between 0 and 1, and on ties the earlier child
                        // wins because the comparison is strict.
                        foreach(Animation g in GameObject.Find("Jezici").GetComponentsInChildren<Animation>())
                        {
                            if(Mathf.Abs(g["JezikPrvi"].normalizedTime - 0.5f) < Min)
                            {
                                nearestFlag = g.name;
                                Min = Mathf.Abs(g["JezikPrvi"].normalizedTime - 0.5f);
                            }
                        }
                        izabraniJezik = nearestFlag;
                        // Frames from the nearest flag to the centre, truncated toward zero. A
                        // time of 0.55 gives 130 - 143 = -13, so every flag moves 13 frames back.
                        int framesToCentre = (int)(130f - (GameObject.Find(nearestFlag).GetComponent<Animation>()["JezikPrvi"].normalizedTime * 130f * 2f));
                        StartCoroutine(transform.Find("_ar").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_zh").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_swe").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_ru").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));

                        StartCoroutine(transform.Find("_pt").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_de").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_en").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_es").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_it").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_fr").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));

                        StartCoroutine(transform.Find("_en2").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_ko").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_jp").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_srb").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_po").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
                        StartCoroutine(transform.Find("_tur").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));

                        if(MenuScript.soundOn)
                        {
                            GameObject.Find("chooseFlag").GetComponent<AudioSource>().Play();
                        }
                        LineUp = false;
                    }
                }
				else
				{
					// Short release: clear the hold state; the tap acts only if the pointer is
					// released over the object it pressed.
					holdingScrool = 0;
					LineUp = false;

			        string s = RaycastFunct(Input.mousePosition);
			        // One tap moves every flag by exactly one spacing of preomer frames.
			        float preomer = 16.25f;
					if(s == clickedOn)
					{
						if(s == "Dugme skrolDesno")
						{
							if(MenuScript.soundOn)
							{
								GameObject.Find("chooseFlag").GetComponent<AudioSource>().Play();
							}

							StartCoroutine(transform.Find("_ar").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_zh").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_swe").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_ru").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));

							StartCoroutine(transform.Find("_pt").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_de").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_en").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_es").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_it").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_fr").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));

							StartCoroutine(transform.Find("_en2").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_ko").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_jp").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_srb").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_po").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							StartCoroutine(transform.Find("_tur").GetComponent<Animation>().Play("JezikPrvi", preomer, 130f * 2f));
							
							
							// ScrollZone was already cleared on release, so unless force is above
							// 0.4 the snap branch at the end of Update runs in this same call.
							scrollPosition = true;
						}

						if(s == "Dugme skrolLevo")
						{
							if(MenuScript.soundOn)
							{
								GameObject.Find("chooseFlag").GetComponent<AudioSource>().Play();
							}

							StartCoroutine(transform.Find("_ar").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_zh").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_swe").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_ru").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));

							StartCoroutine(transform.Find("_pt").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_de").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_en").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_es").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_it").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_fr").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));

							StartCoroutine(transform.Find("_en2").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_ko").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_jp").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_srb").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_po").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));
							StartCoroutine(transform.Find("_tur").GetComponent<Animation>().Play("JezikPrvi", -preomer, 130f * 2f));

							scrollPosition = true;
						}

						if(s == "Dugme veliko play")
                        {
							// Freezes all further Update handling before the transition starts.
							startedStop = true;
							izabraniJezik = string.Empty;

                            if(MenuScript.musicOn)
                            {
                                GameObject.Find("menuMusic").GetComponent<AudioSource>().Play();
                            }
							foreach(Animation g in GameObject.Find("Jezici").GetComponentsInChildren<Animation>())
							{
								// Accepts a flag whose time lies between 0.48 and 0.51 (frames
								// 124.8 to 132.6 of 260), and the first match wins. If no flag is
								// that close, an empty string is saved, and the next Start then
								// centres English.
								if(g["JezikPrvi"].normalizedTime >= 0.48f && g["JezikPrvi"].normalizedTime <= 0.51f)
								{
									izabraniJezik = g.name;
									break;
								}
							}

							PlayerPrefs.SetString("IzabraniJezik", izabraniJezik);
							// Save writes the preference to storage now instead of waiting for the
							// application to quit.
							PlayerPrefs.Save();

							StartCoroutine("ReversePlanetAndPlay");
						}
					}
				}
			}

			// Coasting: while force exceeds 0.4 in size, every frame shifts all flags by -force
			// frames, replays the chooser sound and cuts force by 8%. Starting from 2, force falls
			// to 0.4 or below after 20 frames, since 0.92^20 is about 0.19. This also runs during
			// a drag.
			if(Mathf.Abs(force) > 0.4f)
			{
				scrollPosition = true;

				if(MenuScript.soundOn)
				{
					GameObject.Find("chooseFlag").GetComponent<AudioSource>().Play();
				}

				StartCoroutine(transform.Find("_ar").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_zh").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_swe").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_ru").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));

				StartCoroutine(transform.Find("_pt").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_de").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_en").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_es").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_it").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_fr").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));

				StartCoroutine(transform.Find("_en2").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_ko").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_jp").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_srb").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_po").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));
				StartCoroutine(transform.Find("_tur").GetComponent<Animation>().Play("JezikPrvi", -force, 130f * 2f));

				force = force * 0.92f;
			}
			else if(ScrollZone == false && scrollPosition == true)
			{
				string   nearestFlag = string.Empty;
				float    Min = 10f;

				foreach(Animation g in GameObject.Find("Jezici").GetComponentsInChildren<Animation>())
				{
					if(Mathf.Abs(g["JezikPrvi"].normalizedTime - 0.5f) < Min)
					{
						nearestFlag = g.name;
						Min = Mathf.Abs(g["JezikPrvi"].normalizedTime - 0.5f);
					}
				}

				izabraniJezik = nearestFlag;
				int framesToCentre = (int)(130f - GameObject.Find(nearestFlag).GetComponent<Animation>()["JezikPrvi"].normalizedTime * 130f * 2f);
				StartCoroutine(transform.Find("_ar").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_zh").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_swe").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_ru").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));

				StartCoroutine(transform.Find("_pt").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_de").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_en").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_es").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_it").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_fr").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));

				StartCoroutine(transform.Find("_en2").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_ko").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_jp").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_srb").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_po").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));
				StartCoroutine(transform.Find("_tur").GetComponent<Animation>().Play("JezikPrvi", framesToCentre, 130f * 2f));

				// Clearing scrollPosition makes the snap run once per scroll.
				scrollPosition = false;
				
				if(MenuScript.soundOn)
				{
					GameObject.Find("chooseFlag").GetComponent<AudioSource>().Play();
				}

				// Drops the leftover force below the threshold, so coasting cannot resume from it.
				force = 0;
			}
		}

    }
	/// <summary>
	/// Runs after play: stops the idle spin, turns the intro back to zero rotation one step per
	/// frame, then starts the transition animations on the camera, the intro, the flag and the
	/// logo.
	/// </summary>
	IEnumerator ReversePlanetAndPlay()
	{
        if(MenuScript.soundOn)
        {
            GameObject.Find("startGame").GetComponent<AudioSource>().Play();
        }
		loadingDontMove = true;

		// eulerAngles reports y between 0 and 360, so the loop runs until y is at most 0.5. Each
		// pass steps the Euler angles toward zero, treated as a plain vector, and waits for the
		// end of the frame.
		while(intro.transform.eulerAngles.y > 0.5f || intro.transform.eulerAngles.y < -0.5f)
		{
			intro.transform.eulerAngles = Vector3.RotateTowards(intro.transform.eulerAngles, Vector3.zero, 4f, 10f);


			yield return new WaitForEndOfFrame();
		}
		// After the turn, the astronaut's animation stops and the transition clips all start in
		// the same frame.
		GameObject.Find("Intro astronaut").GetComponent<Animation>().Stop();
		Camera.main.GetComponent<Animation>().Play("IntroToMenu");
		GameObject.Find("Intro").GetComponent<Animation>().Play("Intro");
		GameObject.Find("zastava drska").GetComponent<Animation>().Play();
		GameObject.Find("Meni logo").GetComponent<Animation>().Play();
    }
}
