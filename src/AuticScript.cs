/*
 * Drives the music, vehicle sounds and game events of one moving object whenever its trigger
 * collider touches a named scene object. OnTriggerEnter dispatches on the other collider's name.
 * Region colliders crossfade between two theme objects. Pickups, shortcuts, the finish and the
 * casino send messages to, or call, the Manager on "Main Camera". Vehicle colliders swap which
 * group of engine sounds plays. Whether this object's parent is "Nosi animaciju Putanje", or the
 * digit in the parent's name, decides the player-specific behaviour. The static whatmusic and the
 * instance field what hold the current theme and the current vehicle between calls.
 */
using UnityEngine;

public class AuticScript : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares it. It holds the name of the theme object last switched to,
	/// and changes only by assignment in this class.
	/// </summary>
	public static string whatmusic="menuMusic";

	public Mesh avion, auto ,brod, voz; 
	public string name;
	/// <summary>
	/// Prefix of the current vehicle's three sound objects (prefix + "Regular", "Fast" or "Slow").
	/// Start resets it to "Kola", overriding any inspector value.
	/// </summary>
	public string what="Kola";


		// Use this for initialization
	void Start () {
		what="Kola";
	}
	
	public string GetCurrentState(){
		return what;
	}

	public void setWhat(){
		what= "Kola";
	}

	/// <summary>
	/// Crossfades back to the menu theme. SAmerikaTheme2's "SoundAnim" plays forward from its
	/// start, while menuMusic's plays reversed from its end. This is the mirror of the pair used
	/// when entering "SAmerika11".
	/// </summary>
	public void whatSet(){
		GameObject.Find("SAmerikaTheme2").GetComponent<Animation>()["SoundAnim"].speed=1.0f;
		GameObject.Find("SAmerikaTheme2").GetComponent<Animation>()["SoundAnim"].normalizedTime=0f;
		GameObject.Find("SAmerikaTheme2").GetComponent<Animation>().Play("SoundAnim");
		GameObject.Find("menuMusic").GetComponent<Animation>()["SoundAnim"].speed=-1.0f;
		GameObject.Find("menuMusic").GetComponent<Animation>()["SoundAnim"].normalizedTime=1f;
		GameObject.Find("menuMusic").GetComponent<Animation>().Play("SoundAnim");
		whatmusic="menuMusic";
		// The fade animations run even when music is off; only starting the menu AudioSource
		// depends on MenuScript.musicOn.
		if(MenuScript.musicOn) GameObject.Find("menuMusic").GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// The checks below are separate ifs rather than else-ifs, so each one whose name test matches
	/// runs in order for the same contact. Parent name "Nosi animaciju Putanje" marks the object
	/// that owns music and pickups; other parents are told apart by digits in their names.
	/// </summary>
	void OnTriggerEnter(Collider collision){
		if(collision.transform.name == "JAmerika" && transform.parent.name=="Nosi animaciju Putanje")
		{
			// Crossfade pattern used by every region. The outgoing theme's "SoundAnim" plays
			// forward from normalizedTime 0 at speed 1. The incoming theme's clip plays backwards
			// from normalizedTime 1 at speed -1, and its AudioSource is started.
			if(MenuScript.musicOn){
				GameObject.Find("menuMusic").GetComponent<Animation>()["SoundAnim"].speed=1.0f;
				GameObject.Find("menuMusic").GetComponent<Animation>()["SoundAnim"].normalizedTime=0f;
				GameObject.Find("menuMusic").GetComponent<Animation>().Play("SoundAnim");
				GameObject.Find("JAmerikaTheme").GetComponent<Animation>()["SoundAnim"].speed=-1.0f;
				GameObject.Find("JAmerikaTheme").GetComponent<Animation>()["SoundAnim"].normalizedTime=1f;
				GameObject.Find("JAmerikaTheme").GetComponent<Animation>().Play("SoundAnim");
				GameObject.Find("JAmerikaTheme").GetComponent<AudioSource>().Play();
			}
			// whatmusic is updated even when music is off, so it still names the theme for this
			// region if music is turned on later.
			whatmusic="JAmerikaTheme";
		}
		if(collision.transform.name == "SAmerika11" && transform.parent.name =="Nosi animaciju Putanje")
		{
			if(MenuScript.musicOn){
				GameObject.Find("AfrikaTheme").GetComponent<Animation>()["SoundAnim"].speed=1.0f;
				GameObject.Find("AfrikaTheme").GetComponent<Animation>()["SoundAnim"].normalizedTime=0f;
				GameObject.Find("AfrikaTheme").GetComponent<Animation>().Play("SoundAnim");
				GameObject.Find("SAmerikaTheme2").GetComponent<Animation>()["SoundAnim"].speed=-1.0f;
				GameObject.Find("SAmerikaTheme2").GetComponent<Animation>()["SoundAnim"].normalizedTime=1f;
				GameObject.Find("SAmerikaTheme2").GetComponent<Animation>().Play("SoundAnim");
				GameObject.Find("SAmerikaTheme2").GetComponent<AudioSource>().Play();
			}
			whatmusic="SAmerikaTheme2";
		}
		if(collision.transform.name == "Azija" && transform.parent.name =="Nosi animaciju Putanje")
		{
			if(MenuScript.musicOn){
				GameObject.Find("JAmerikaTheme").GetComponent<Animation>()["SoundAnim"].speed=1.0f;
				GameObject.Find("JAmerikaTheme").GetComponent<Animation>()["SoundAnim"].normalizedTime=0f;
				GameObject.Find("JAmerikaTheme").GetComponent<Animation>().Play("SoundAnim");
				GameObject.Find("AzijaTheme").GetComponent<Animation>()["SoundAnim"].speed=-1.0f;
				GameObject.Find("AzijaTheme").GetComponent<Animation>()["SoundAnim"].normalizedTime=1f;
				GameObject.Find("AzijaTheme").GetComponent<Animation>().Play("SoundAnim");
				GameObject.Find("AzijaTheme").GetComponent<AudioSource>().Play();
			}
			whatmusic="AzijaTheme";
		}
		if(collision.transform.name == "Evropa" && transform.parent.name =="Nosi animaciju Putanje")
		{
			if(MenuScript.musicOn){
				GameObject.Find("AzijaTheme").GetComponent<Animation>()["SoundAnim"].speed=1.0f;
				GameObject.Find("AzijaTheme").GetComponent<Animation>()["SoundAnim"].normalizedTime=0f;
				GameObject.Find("AzijaTheme").GetComponent<Animation>().Play("SoundAnim");
				GameObject.Find("EvropaTheme").GetComponent<Animation>()["SoundAnim"].speed=-1.0f;
				GameObject.Find("EvropaTheme").GetComponent<Animation>()["SoundAnim"].normalizedTime=1f;
				GameObject.Find("EvropaTheme").GetComponent<Animation>().Play("SoundAnim");
				GameObject.Find("EvropaTheme").GetComponent<AudioSource>().Play();
			}
			whatmusic="EvropaTheme";
		}
		if(collision.transform.name == "Afrika" && transform.parent.name =="Nosi animaciju Putanje")
		{
			if(MenuScript.musicOn){
				GameObject.Find("EvropaTheme").GetComponent<Animation>()["SoundAnim"].speed=1.0f;
				GameObject.Find("EvropaTheme").GetComponent<Animation>()["SoundAnim"].normalizedTime=0f;
				GameObject.Find("EvropaTheme").GetComponent<Animation>().Play("SoundAnim");
				GameObject.Find("AfrikaTheme").GetComponent<Animation>()["SoundAnim"].speed=-1.0f;
				GameObject.Find("AfrikaTheme").GetComponent<Animation>()["SoundAnim"].normalizedTime=1f;
				GameObject.Find("AfrikaTheme").GetComponent<Animation>().Play("SoundAnim");
				GameObject.Find("AfrikaTheme").GetComponent<AudioSource>().Play();
			}
			whatmusic="AfrikaTheme";
		}

		// The path-parented object sends the pickup message and any other object sends the
		// disappear message. DontRequireReceiver means no error is raised if "Main Camera" has no
		// matching method.
		if(collision.transform.name=="Kompas 3d"){
			if (transform.parent.name == "Nosi animaciju Putanje") {
				GameObject.Find ("Main Camera").SendMessage ("KompasPickUp", collision.transform, SendMessageOptions.DontRequireReceiver);
			} else {
				GameObject.Find ("Main Camera").SendMessage ("KompasDisapear", collision.transform, SendMessageOptions.DontRequireReceiver);
			}
		}

		if(collision.transform.name=="Zeton 3d"){
			if (transform.parent.name == "Nosi animaciju Putanje") {
				GameObject.Find ("Main Camera").SendMessage ("ZetonPickUp", collision.transform, SendMessageOptions.DontRequireReceiver);
			} else {
				GameObject.Find ("Main Camera").SendMessage ("ZetonDisapear", collision.transform, SendMessageOptions.DontRequireReceiver);
			}
		}
		// Fires only while the loaded level is "Play". The finish animation needs this object to
		// have a first child that itself has a first child carrying an Animation.
		if(collision.transform.name=="Kraj" && Application.loadedLevelName == "Play"){
			transform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("Kraj Animacija");
			if(transform.parent.name=="Nosi animaciju Putanje") {
				GameObject.Find("AvionceRegular").GetComponent<Animation>().Play("SoundAnimOutV");
				GameObject.Find("AvionceFast").GetComponent<Animation>().Play("SoundAnimOutV");
				GameObject.Find("AvionceSlow").GetComponent<Animation>().Play("SoundAnimOutV");
				GameObject.Find("Main Camera").SendMessage("TheEnd","auto1",SendMessageOptions.DontRequireReceiver);
				// The three Avionce sources get the "SoundAnimOutV" clip now, and their audio is
				// stopped one second later by StopSound.
				Invoke("StopSound", 1f);
			}
			else
			{
				// These checks are independent, so a parent name containing several of the digits
				// 2, 3 and 4 sends one TheEnd message for each.
				if (transform.parent.name.Contains("2"))
				{
					GameObject.Find("Main Camera").SendMessage("TheEnd", "player2", SendMessageOptions.DontRequireReceiver);

				}
				if (transform.parent.name.Contains("3"))
				{
					GameObject.Find("Main Camera").SendMessage("TheEnd", "player3", SendMessageOptions.DontRequireReceiver);

				}
				if (transform.parent.name.Contains("4"))
				{
					GameObject.Find("Main Camera").SendMessage("TheEnd", "player4", SendMessageOptions.DontRequireReceiver);

				}
			}

		}
		if (collision.transform.name == "Casino" && transform.parent.name == "Nosi animaciju Putanje")
		{
			// PlayerPrefs persists between sessions. The very first casino contact only creates
			// "kazino" with value 0 and sends nothing; every later contact, in this session or
			// another, sends CasinoTriggered.
			if (PlayerPrefs.HasKey("kazino"))
				GameObject.Find("Main Camera").SendMessage("CasinoTriggered", SendMessageOptions.DontRequireReceiver);
			else
				PlayerPrefs.SetInt("kazino", 0);
				
		}

		// player starts at 1, and each later digit match overwrites it. For example, a parent
		// named "Player 23" ends with player = 3. Unlike the other checks, this one runs for any
		// parent.
		if (collision.transform.name.Contains("Precica"))
		{
			int player = 1;

			if (transform.parent.name.Contains("2"))
			{
				player = 2;

			}
			if (transform.parent.name.Contains("3"))
			{
				player = 3;

			}
			if (transform.parent.name.Contains("4"))
			{
				player = 4;

			}
			// Calls Manager directly rather than by message, so "Main Camera" must carry a
			// Manager. The full collider name, such as one containing "Precica", is passed
			// through.
			GameObject.Find("Main Camera").GetComponent<Manager>().Precica(collision.transform.name, player);

		}
		if(collision.transform.name=="Kraj" && Application.loadedLevelName == "Play" && transform.parent.name=="Nosi animaciju Putanje"){
			transform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("Kraj Animacija");
			GameObject.Find("Main Camera").SendMessage("TheEnd","auto1",SendMessageOptions.DontRequireReceiver);
			Invoke("StopSound", 1f);
		}
		// Vehicle switch. The speed variant currently heard is kept. action starts as "Regular",
		// becomes "Fast" if the old vehicle's Fast source is playing, then "Slow" if its Slow
		// source is. For example, what = "Kola" with KolaSlow playing fades out all three Kola
		// objects, then fades in and plays AvionceSlow.
		if(collision.transform.name=="Avionce"){
			if(transform.parent.name=="Nosi animaciju Putanje")
			{
				string action = "Regular";
				// Slow is checked after Fast, so Slow wins when both sources are playing.
				if(GameObject.Find(what+"Fast").GetComponent<AudioSource>().isPlaying){action="Fast";}
				if(GameObject.Find(what+"Slow").GetComponent<AudioSource>().isPlaying){action="Slow";}
				GameObject.Find(what+"Regular").GetComponent<Animation>().Play("SoundAnimOutV");
				GameObject.Find(what+"Fast").GetComponent<Animation>().Play("SoundAnimOutV");
				GameObject.Find(what+"Slow").GetComponent<Animation>().Play("SoundAnimOutV");
				what= "Avionce";
				if(MenuScript.soundOn)
				{
					GameObject.Find(what+action).GetComponent<Animation>().Play("SoundAnimInV");
					GameObject.Find(what+action).GetComponent<AudioSource>().Play();
				}
			}
			// Set again outside the branch so that non-path objects also track their vehicle.
			// Every object plays "Promena Vozila", but only the path object plays the PlayDugme
			// sound.
			what = "Avionce";
			transform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("Promena Vozila");
			if(transform.parent.name=="Nosi animaciju Putanje" && MenuScript.soundOn){GameObject.Find("PlayDugme").GetComponent<AudioSource>().Play();}
		}

		// Same sequence as the Avionce block, with "Kola" as the new prefix.
		if(collision.transform.name=="Kola")
		{
			if(transform.parent.name=="Nosi animaciju Putanje")
			{
			string action = "Regular";
			if(GameObject.Find(what+"Fast").GetComponent<AudioSource>().isPlaying){action="Fast";}
			if(GameObject.Find(what+"Slow").GetComponent<AudioSource>().isPlaying){action="Slow";}
			GameObject.Find(what+"Regular").GetComponent<Animation>().Play("SoundAnimOutV");
			GameObject.Find(what+"Fast").GetComponent<Animation>().Play("SoundAnimOutV");
			GameObject.Find(what+"Slow").GetComponent<Animation>().Play("SoundAnimOutV");
			what = "Kola";
			if(MenuScript.soundOn)
			{
				GameObject.Find(what+action).GetComponent<Animation>().Play("SoundAnimInV");
				GameObject.Find(what+action).GetComponent<AudioSource>().Play();
			}
			}
			what = "Kola";
			transform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("Promena Vozila");
			if(transform.parent.name=="Nosi animaciju Putanje" && MenuScript.soundOn){GameObject.Find("PlayDugme").GetComponent<AudioSource>().Play();}
		}
		if(collision.transform.name=="Voz"){
			if(transform.parent.name=="Nosi animaciju Putanje")
			{
				string action = "Regular";
				if(GameObject.Find(what+"Fast").GetComponent<AudioSource>().isPlaying){action="Fast";}
				if(GameObject.Find(what+"Slow").GetComponent<AudioSource>().isPlaying){action="Slow";}
				GameObject.Find(what+"Regular").GetComponent<Animation>().Play("SoundAnimOutV");
				GameObject.Find(what+"Fast").GetComponent<Animation>().Play("SoundAnimOutV");
				GameObject.Find(what+"Slow").GetComponent<Animation>().Play("SoundAnimOutV");
				what= "Voz";
				if(MenuScript.soundOn)
				{
					GameObject.Find(what+action).GetComponent<Animation>().Play("SoundAnimInV");
					GameObject.Find(what+action).GetComponent<AudioSource>().Play();
				}
			}
			what = "Voz";
			transform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("Promena Vozila");
			if(transform.parent.name=="Nosi animaciju Putanje" && MenuScript.soundOn){GameObject.Find("PlayDugme").GetComponent<AudioSource>().Play();}
		}
		if(collision.transform.name=="Brodic"){
			if(transform.parent.name=="Nosi animaciju Putanje")
			{
				string action = "Regular";
				if(GameObject.Find(what+"Fast").GetComponent<AudioSource>().isPlaying){action="Fast";}
				if(GameObject.Find(what+"Slow").GetComponent<AudioSource>().isPlaying){action="Slow";}
				GameObject.Find(what+"Regular").GetComponent<Animation>().Play("SoundAnimOutV");
				GameObject.Find(what+"Fast").GetComponent<Animation>().Play("SoundAnimOutV");
				GameObject.Find(what+"Slow").GetComponent<Animation>().Play("SoundAnimOutV");
				what= "Brodic";
				if(MenuScript.soundOn)
				{
					GameObject.Find(what+action).GetComponent<Animation>().Play("SoundAnimInV");
					GameObject.Find(what+action).GetComponent<AudioSource>().Play();
				}
			}
			what = "Brodic";
			transform.GetChild(0).GetChild(0).GetComponent<Animation>().Play("Promena Vozila");
			if(transform.parent.name=="Nosi animaciju Putanje" && MenuScript.soundOn){GameObject.Find("PlayDugme").GetComponent<AudioSource>().Play();}
		}
	}

	/// <summary>
	/// Stops only the Avionce sources, whatever vehicle what names when this runs.
	/// </summary>
	private void StopSound(){
		GameObject.Find("AvionceRegular").GetComponent<AudioSource>().Stop();
		GameObject.Find("AvionceFast").GetComponent<AudioSource>().Stop();
		GameObject.Find("AvionceSlow").GetComponent<AudioSource>().Stop();
	}


	void Update(){
	}
}
