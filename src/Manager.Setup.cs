/*
 * Prepares the game scene in two Unity lifecycle steps that share state through the partial
 * Manager class and static settings classes. Awake calls ShowAdMob on the Android activity,
 * records the first run, and caches scene objects found by name. It also loads the text table and
 * applies per-language texts, positions and fonts. Start runs after every Awake, so it can use
 * those cached references to fill the energy, inventory, profile and sound UI from PlayerInfo and
 * PlayerPrefs. It then starts the energy coroutine and the four player animations. Each lookup
 * depends on an active object with the exact name used here.
 */
using UnityEngine;

public partial class Manager : MonoBehaviour {

	void Awake(){


		// Any exception from the Java call is caught and ignored, so setup still runs when there
		// is no Android activity, as in the editor.
		try{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					jo.Call("ShowAdMob");
				}
			}
		}
		catch(System.Exception){
		}
		// MenuScript.doShow is set to true and then cleared only when PlayerInfo.removeAdds is
		// set.
		MenuScript.doShow=true;
		if(PlayerInfo.removeAdds)
		{
			MenuScript.doShow=false;
		}
		// The integer overload of Random.Range excludes its upper bound, so appearAt is 5, 6 or 7.
		appearAt=Random.Range(5,8);
		// The absent "Tutorial" key marks a first run. Writing and saving it at once means later
		// launches skip the tutorial and the first slow-down even if the game quits early.
		if(!PlayerPrefs.HasKey("Tutorial")){
			playTutorial=true;
			FirstSlow=true;
			PlayerPrefs.SetInt("Tutorial",1);
			PlayerPrefs.Save();
		}

		// GameObject.Find returns null for missing or inactive objects, and the GetComponent call
		// that follows would then throw and stop the rest of Awake.
		coinspartikli4=GameObject.Find("coins partikli4").GetComponent<ParticleSystem>();
		coinspartikli3=GameObject.Find("coins partikli3").GetComponent<ParticleSystem>();
		coinspartikli2=GameObject.Find("coins partikli2").GetComponent<ParticleSystem>();
		coinspartikli=GameObject.Find("coins partikli").GetComponent<ParticleSystem>();
		coinsText=GameObject.Find("coinsText").GetComponent<TextMesh>();
		coinsText2=GameObject.Find("coinsText2").GetComponent<TextMesh>();
		coinsText3=GameObject.Find("coinsText3").GetComponent<TextMesh>();
		coinsText4=GameObject.Find("coinsText4").GetComponent<TextMesh>();
		// All four coin labels show the same starting value, PlayerInfo.coins.
		coinsText.text=coinsText2.text=coinsText4.text=coinsText3.text=PlayerInfo.coins.ToString();
		pl2Shortcuts=pl3Shortcuts=pl4Shortcuts=0;
		// Setting the speed to 1 and the normalized time to 0 before Play restarts the menu music
		// animation from its beginning.
		GameObject.Find("menuMusic").GetComponent<Animation>()["SoundAnim 1"].speed=1;
		GameObject.Find("menuMusic").GetComponent<Animation>()["SoundAnim 1"].normalizedTime=0;
		GameObject.Find("menuMusic").GetComponent<Animation>().Play("SoundAnim 1");
		GamePlayTorba=GameObject.Find("Gameplay torba");
		// Each inventory button label is the TextMesh found under the named child of "Gameplay
		// torba". Start writes counts into these four fields, so they must be set here first.
		GamePlayTorbaPomoc2x=GamePlayTorba.transform.Find("Dugme pomoc 2x").GetComponentInChildren<TextMesh>();
		GamePlayTorbaPomocPitanje=GamePlayTorba.transform.Find("Dugme pomoc pitanje").GetComponentInChildren<TextMesh>();
		GamePlayTorbaSlow=GamePlayTorba.transform.Find("Dugme Slow").GetComponentInChildren<TextMesh>();
		GamePlayTorbaStop=GamePlayTorba.transform.Find("Dugme stop").GetComponentInChildren<TextMesh>();
		
		VozRegular=GameObject.Find("VozRegular");
		VozBrzi=GameObject.Find("VozFast");
		VozSpori=GameObject.Find("VozSlow");
		AutoBrzi=GameObject.Find("KolaFast");
		AutoSpori=GameObject.Find("KolaSlow");
		AutoRegular=GameObject.Find("KolaRegular");
		AvionBrzi=GameObject.Find("AvionceFast");
		AvionSpori=GameObject.Find("AvionceSlow");
		AvionRegular=GameObject.Find("AvionceRegular");
		BrodBrzi=GameObject.Find("BrodicFast");
		BrodSpori=GameObject.Find("BrodicSlow");
		BrodRegular=GameObject.Find("BrodicRegular");
		dugmePauza=GameObject.Find("Dugme pauza");
	
	

		parserRef=GetComponent<XMLParser>();
		// The code reads tekstovi indices 0 through 26, so the table returned here needs at least
		// 27 entries.
		tekstovi=parserRef.retunrGameTexts();
		changeFontReference=new GameObject[3];
		changeFontReference[0]=GameObject.Find("mainText");
		changeFontReference[1]=GameObject.Find("PlayerName");
		changeFontReference[2]=GameObject.Find("InvertoryText");
		// addLanguages holds copies of the first sixteen entries of the text table, indices 0 to
		// 15.
		addLanguages=new string[16];
		addLanguages[0]=tekstovi[0];
		addLanguages[1]=tekstovi[1];
		addLanguages[2]=tekstovi[2];
		addLanguages[3]=tekstovi[3];
		addLanguages[4]=tekstovi[4];
		addLanguages[5]=tekstovi[5];
		addLanguages[6]=tekstovi[6];
		addLanguages[7]=tekstovi[7];
		addLanguages[8]=tekstovi[8];
		addLanguages[9]=tekstovi[9];
		addLanguages[10]=tekstovi[10];
		addLanguages[11]=tekstovi[11];
		addLanguages[12]=tekstovi[12];
		addLanguages[13]=tekstovi[13];
		addLanguages[14]=tekstovi[14];
		addLanguages[15]=tekstovi[15];
		// The second argument to NapraviTekstPitanja is 13 for most languages and 8 for "_jp" and
		// "_zh". Several calls below also treat "_ko" as a case for 8.
		GameObject.Find("removeText").GetComponent<TextMesh>().text=NapraviTekstPitanja(tekstovi[14],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh") ? 13 : 8);
		GameObject.Find("raceTekst").GetComponent<TextMesh>().text=tekstovi[16];
		GameObject.Find("pickReward").GetComponent<TextMesh>().text=NapraviTekstPitanja(tekstovi[17],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh" && JeziciAnimacije.izabraniJezik!="_ko") ? 17 : 8);
		GameObject.Find("shareFace").GetComponent<TextMesh>().text=NapraviTekstPitanja(tekstovi[18],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh" && JeziciAnimacije.izabraniJezik!="_ko") ? 17 : 8);
		GameObject.Find("New Text33").GetComponent<TextMesh>().text=NapraviTekstPitanja(tekstovi[19],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh" && JeziciAnimacije.izabraniJezik!="_ko") ? 17 : 8);
		// This label uses 20 where the nearby labels use 17. Japanese, Chinese and Korean still
		// get 8.
		GameObject.Find("ZetonTeks2").GetComponent<TextMesh>().text=NapraviTekstPitanja(tekstovi[20],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh" && JeziciAnimacije.izabraniJezik!="_ko") ? 20 : 8);
		GameObject.Find("KRAJ kartica").transform.Find("winnertext").GetComponent<TextMesh>().text=tekstovi[3];
		// tutorijali gets five entries taken from tekstovi 21 and 23 to 26. Index 22 goes to the
		// rate-app label instead.
		tutorijali=new string[5];
		GameObject.Find("rateappText").GetComponent<TextMesh>().text=NapraviTekstPitanja(tekstovi[22],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh" && JeziciAnimacije.izabraniJezik!="_ko") ? 13 : 8);
		tutorijali[0]=NapraviTekstPitanja(tekstovi[21],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh" && JeziciAnimacije.izabraniJezik!="_ko") ? 20 : 8);
		tutorijali[1]=NapraviTekstPitanja(tekstovi[23],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh" && JeziciAnimacije.izabraniJezik!="_ko") ? 20 : 8);
		tutorijali[2]=NapraviTekstPitanja(tekstovi[24],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh" && JeziciAnimacije.izabraniJezik!="_ko") ? 20 : 8);
		tutorijali[3]=NapraviTekstPitanja(tekstovi[25],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh" && JeziciAnimacije.izabraniJezik!="_ko") ? 20 : 8);
		tutorijali[4]=NapraviTekstPitanja(tekstovi[26],(JeziciAnimacije.izabraniJezik!="_jp" && JeziciAnimacije.izabraniJezik!="_zh" && JeziciAnimacije.izabraniJezik!="_ko") ? 20 : 8);
		GameObject mainText=GameObject.Find("mainText");
		GameObject playerNameText=GameObject.Find("PlayerName");
		mainText.GetComponent<TextMesh>().text=tekstovi[1];
		
		// For Japanese, Russian, Arabic, Chinese and Korean, mainText moves down 0.68 and
		// PlayerName moves down 0.35 in local units. Both also turn opaque black.
		if(JeziciAnimacije.izabraniJezik=="_jp" || JeziciAnimacije.izabraniJezik=="_ru" || JeziciAnimacije.izabraniJezik=="_ru"
		   || JeziciAnimacije.izabraniJezik=="_ar" || JeziciAnimacije.izabraniJezik=="_zh" || JeziciAnimacije.izabraniJezik=="_ko")
		{
			Vector3 r=mainText.transform.localPosition;
			r.y-=0.68f;
			mainText.transform.localPosition=r;
			mainText.GetComponent<TextMesh>().color=new Color32(0,0,0,255);
			Vector3 re=playerNameText.transform.localPosition;
			re.y-=0.35f;
			playerNameText.transform.localPosition=re;
			playerNameText.GetComponent<TextMesh>().color=new Color32(0,0,0,255);
		}
		// A TextMesh draws with its renderer's material, so each font swap assigns the font's own
		// material as well. Without that, the glyphs would sample the wrong texture.
		if(JeziciAnimacije.izabraniJezik=="_jp" || JeziciAnimacije.izabraniJezik=="_ar" || JeziciAnimacije.izabraniJezik=="_zh" || JeziciAnimacije.izabraniJezik=="_ko" ||
		   JeziciAnimacije.izabraniJezik=="_ru")
		{
			for(int i=0;i<changeFontReference.Length;i++)
			{
				// Null entries are skipped because Find returns null when one of the three labels
				// is missing or inactive.
				if(changeFontReference[i]!=null)
				{
					changeFontReference[i].GetComponent<Renderer>().material=otherFont.material;
					changeFontReference[i].GetComponent<TextMesh>().font=otherFont;
					
					
				}
				
				
			}
			// These assignments run after the loop, so PlayerName and InvertoryText end up with
			// PitanjaFont. Only mainText keeps otherFont from the loop.
			GameObject.Find("ZetonTeks2").GetComponent<TextMesh>().font=PitanjaFont;
			GameObject.Find("ZetonTeks2").GetComponent<Renderer>().material=PitanjaFont.material;
			GameObject.Find("raceTekst").GetComponent<TextMesh>().font=otherFont;
			GameObject.Find("raceTekst").GetComponent<Renderer>().material=otherFont.material;
			GameObject.Find("PlayerName").GetComponent<TextMesh>().font=PitanjaFont;
			GameObject.Find("PlayerName").GetComponent<Renderer>().material=PitanjaFont.material;
			GameObject.Find("InvertoryText").GetComponent<TextMesh>().font=PitanjaFont;
			GameObject.Find("InvertoryText").GetComponent<Renderer>().material=PitanjaFont.material;
			
		}
		MunjicePlus=GameObject.Find("Munjice+").GetComponent<ParticleSystem>();
		MunjiceMinus=GameObject.Find("Munjice-").GetComponent<ParticleSystem>();
		GramofonSystem=GameObject.Find("Notice").GetComponent<ParticleSystem>();
		EnergyLeftText=GameObject.Find("EnergyLeftText").GetComponent<TextMesh>();
		helpHolder=GameObject.Find("HelpTextHolder");
		TimerText=GameObject.Find("TimerText").GetComponent<TextMesh>();
		EnergyHolder=GameObject.Find("energyHolder").transform;
		player1Icon=GameObject.Find("Ikone zamke").GetComponent<ParticleSystem>();
		// Resources.Load with "as Material" gives null when the asset is missing or is not a
		// Material.
		IkonaSlow=Resources.Load("slow ikona") as Material;
		IkonaStop=Resources.Load("stop ikona") as Material;
		IkonaSpeed=Resources.Load("turbo ikona") as Material;
		// kazinoNumber starts at zero each time the scene loads.
		kazinoNumber=0;
		inAppHolder=GameObject.Find("Inapp kolca");
		Aparat=GameObject.Find("Kazino aparat nov");
		// whatIsWon is the MeshFilter at Aparat/Plane45/Dugme stop, so its mesh can be read or
		// replaced later.
		whatIsWon=Aparat.transform.Find("Plane45").Find("Dugme stop").GetComponent<MeshFilter>();
		ContinueButton=GameObject.Find("Dugme veliko play");
		expiriance=GameObject.Find("Exp").GetComponent<TextMesh>();
		
		player1=GameObject.Find("Nosi animaciju Putanje");
		// raceRoll is an integer from 0 to 59.
		raceRoll=Random.Range(0,60);
		player2=GameObject.Find("Nosi animaciju Putanje2");
		player3=GameObject.Find("Nosi animaciju Putanje3");
		player4=GameObject.Find("Nosi animaciju Putanje4");
		player2Maker=GameObject.Find("Plane64");
		player3Maker=GameObject.Find("Plane65");
		player4Maker=GameObject.Find("Plane66");
		// The Mock transforms are not taken in name order: player3Mock uses Plane71 and
		// player4Mock uses Plane70.
		player2Mock=GameObject.Find("Plane69").transform;
		player3Mock=GameObject.Find("Plane71").transform;
		player4Mock=GameObject.Find("Plane70").transform;
		player2Icon=GameObject.Find("Ikone zamke2").GetComponent<ParticleSystem>();
		player3Icon=GameObject.Find("Ikone zamke3").GetComponent<ParticleSystem>();
		player4Icon=GameObject.Find("Ikone zamke4").GetComponent<ParticleSystem>();
		
		
		cameraScriptRef=GameObject.Find("par1").GetComponent<CameraScript>();
		player1Maker=GameObject.Find("Plane11");
		zvezdice=GameObject.Find("Karakter za bodovanje");
		
		ScoreText=GameObject.Find("Score").GetComponent<TextMesh>();
		timer=GameObject.Find("Timer").GetComponent<TextMesh>();
		// Each player's particle system is looked up three levels down its first-child chain.
		// GetComponentInChildren checks that object itself before its descendants.
		speedZvezdice1=player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponentInChildren<ParticleSystem>();
		speedZvezdice2=player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponentInChildren<ParticleSystem>();
		speedZvezdice3=player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponentInChildren<ParticleSystem>();
		speedZvezdice4=player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponentInChildren<ParticleSystem>();
		
		
	}
	// Use this for initialization
	void Start () {
		// The integer ranges exclude the upper bound, so num2SpeedCount is 0 to 2 and
		// num3SpeedCount and num4SpeedCount are 0 or 1.
		num2SpeedCount=Random.Range(0,3);
		num3SpeedCount=Random.Range(0,2);
		num4SpeedCount=Random.Range(0,2);
		speedNumber4=speedNumber3=speedNumber2=0;
		if(PlayerInfo.unlimitedEnergy)
		{
			GameObject.Find("Inapp Energija2").SetActive(false);
		}
		if(PlayerInfo.unlimitedEnergy)
		{
			GameObject.Find("Inapp Energija").SetActive(false);
		}
		// The unload runs as an asynchronous operation that is not awaited, so setup continues at
		// once.
		Resources.UnloadUnusedAssets();
		Transform zetonHolder=GameObject.Find("zetonHolder").transform;
		// Every token under zetonHolder is hidden and made non-collidable. Then exactly one random
		// token is shown again.
		for(int i=0;i<zetonHolder.childCount;i++)
		{
			zetonHolder.GetChild(i).GetComponent<Renderer>().enabled=false;
			zetonHolder.GetChild(i).GetComponent<Collider>().enabled=false;
		}
		
		// Random.Range(0, childCount) picks any child index. With no children, GetChild would
		// throw, so zetonHolder needs at least one child.
		int randomZb=Random.Range(0,zetonHolder.childCount);
		zetonHolder.GetChild(randomZb).GetComponent<Renderer>().enabled=true;
		zetonHolder.GetChild(randomZb).GetComponent<Collider>().enabled=true;
		
		// Energy is shown against a maximum of 25. For example, energy 10 scales the bar and its
		// texture to 10/25f = 0.4, and the f suffix keeps the division from truncating to 0.
		EnergyLeftText.text=PlayerInfo.energy+"/25";
		if(!PlayerInfo.unlimitedEnergy)
		{
			GameObject.Find("energyText").GetComponent<TextMesh>().text=PlayerInfo.energy+"/25";
			GameObject.Find("EnergyBar").transform.localScale=new Vector3(PlayerInfo.energy/25f,1,1);
			GameObject.Find("EnergyBar").transform.GetChild(0).GetComponent<Renderer>().material.mainTextureScale=new Vector2(PlayerInfo.energy/25f,1) ;
			EnergyHolder.localScale=new Vector3(1,PlayerInfo.energy/25f,1);
			GameObject.Find("energyText").GetComponent<TextMesh>().text=PlayerInfo.energy+"/25";
			
		}
		else
		{
			// With unlimited energy, the bar, its texture scale and the holder are all set to full
			// size.
			GameObject.Find("energyText").GetComponent<TextMesh>().text="max";
			GameObject.Find("EnergyBar").transform.localScale=new Vector3(1,1,1);
			GameObject.Find("EnergyBar").transform.GetChild(0).GetComponent<Renderer>().material.mainTextureScale=new Vector2(1,1) ;
			EnergyHolder.localScale=new Vector3(1,1	,1);
			GameObject.Find("energyText").GetComponent<TextMesh>().text=PlayerInfo.energy+"/25";
		}
		skipSlow2=skipSlow3=skipSlow4=false;
		noHelp=true;
		newLevelParticle=GameObject.Find("newLevelParticle").GetComponent<ParticleSystem>();
		// A stored "music" value of 1 means on, and any other value means off. When off, the menu
		// music stops and the button takes the mesh of "Dugme muzika ne".
		if(PlayerPrefs.HasKey("music"))
		{
			MenuScript.musicOn=PlayerPrefs.GetInt("music")==1? true: false;
			if(!MenuScript.musicOn)
			{
				GameObject.Find("menuMusic").GetComponent<AudioSource>().Stop();
				GameObject.Find("Dugme muzika").GetComponent<MeshFilter>().mesh=GameObject.Find("Dugme muzika ne").GetComponent<MeshFilter>().mesh;
				
			}
			else
			{
				
			}
		}
		else
		{
			// With no saved setting, music defaults to on and 1 is written. Nothing here calls
			// PlayerPrefs.Save.
			MenuScript.musicOn=true;
			PlayerPrefs.SetInt("music",1);
		}
		if(PlayerPrefs.HasKey("sound"))
		{
			// The sound setting follows the same rule as music. When it is off, only the button
			// mesh changes, to the one from "Dugme sound ne".
			MenuScript.soundOn=PlayerPrefs.GetInt("sound")==1? true: false;
			if(!MenuScript.soundOn)
			{
				
				GameObject.Find("Dugme sound").GetComponent<MeshFilter>().mesh=GameObject.Find("Dugme sound ne").GetComponent<MeshFilter>().mesh;
				if(!MenuScript.musicOn)
				{
					
				}
				else
				{
					
				}
			}
			else
			{
				
				
			}
		}
		else
		{
			MenuScript.soundOn=true;
			PlayerPrefs.SetInt("sound",1);
		}
		winnerBool=false;
		
		// An item count of zero or less shows the fixed text in quotes on the button, and a
		// positive count shows the number itself.
		GamePlayTorbaPomoc2x.text=PlayerInfo.speedUps<=0? "40@":PlayerInfo.speedUps.ToString();
		GamePlayTorbaPomocPitanje.text=PlayerInfo.removeQuestion<=0? "10@":PlayerInfo.removeQuestion.ToString();
		GamePlayTorbaSlow.text=PlayerInfo.slowDowns<=0? "30@":PlayerInfo.slowDowns.ToString();
		GamePlayTorbaStop.text=PlayerInfo.stops<=0? "50@":PlayerInfo.stops.ToString();
		// order starts as {0, 1, 2, 3}, one slot per player.
		order=new int[4];
		for(int i=0 ;i<4;i++)
		{
			order[i]=i;
		}
		ply1Pos= ply2Pos=ply3Pos= ply4Pos=ply1Add= ply2Add=ply3Add= ply4Add=0;
		// Playing the closing animation at normalized time 1 with speed 0 holds its last frame, so
		// the profile menu starts closed.
		GameObject.Find("Meni profil").GetComponent<Animation>()["Meni profil se zatvara"].normalizedTime=1;
		GameObject.Find("Meni profil").GetComponent<Animation>()["Meni profil se zatvara"].speed=0f;
		GameObject.Find("Meni profil").GetComponent<Animation>().Play("Meni profil se zatvara");
		GameObject.Find("PlayerName").GetComponent<TextMesh>().text=PlayerInfo.name;
		GameObject.Find("InvertoryText").GetComponent<TextMesh>().text="Invertory";
		GameObject.Find("LevelText").GetComponent<TextMesh>().text=NapraviTekstPitanja(tekstovi[5]+": "+PlayerInfo.level,9);
		// The experience needed is 50 at level 1, and otherwise prevLevelExp + (level - 1) * 50 +
		// 200. For example, level 3 with prevLevelExp 300 needs 300 + 100 + 200 = 600.
		GameObject.Find("expText").GetComponent<TextMesh>().text="Exp:"+PlayerInfo.expiriance+"/"+(PlayerInfo.level==1? 50 :PlayerInfo.prevLevelExp+(PlayerInfo.level-1)*50+200);
		GameObject.Find("gamesText").GetComponent<TextMesh>().text=tekstovi[6]+": "+PlayerInfo.gamesWon;
		GameObject.Find("questionsText").GetComponent<TextMesh>().text=tekstovi[7]+": "+PlayerInfo.answeredQuestions;
		// The float literals make this a fractional ratio. For example, 150 experience out of 600
		// scales the bar to 0.25.
		GameObject.Find("ExpBar").transform.localScale=new Vector3(PlayerInfo.expiriance/(PlayerInfo.level==1? 50f :PlayerInfo.prevLevelExp+(PlayerInfo.level-1)*50f+200f),1,1);
		GameObject.Find("barr").transform.GetComponent<Renderer>().material.mainTextureScale= new Vector3(PlayerInfo.expiriance/(PlayerInfo.level==1? 50f :PlayerInfo.prevLevelExp+(PlayerInfo.level-1)*50f+200f),1);
		
		flipKartice=false;
		
		// ScreenToWorldPoint uses the z value as the distance from this object's Camera. The bag
		// goes to the bottom-right corner at 70 units, and the position and character holders go
		// to the top-left and bottom-left corners at 30 units.
		GameObject.Find("holderTorba").transform.position=GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width,0,70));
		GameObject.Find("HolderPozicije").transform.position=GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0,Screen.height,30));
		GameObject.Find("KarakterHolder").transform.position=GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0,0,30));
		GameObject.Find("Nosi animaciju Putanje").transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().enabled=true;
		player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().enabled=true;
		player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().enabled=true;
		// TrailRenderer.time is in seconds, so player 1's trail keeps 30 seconds of history. Only
		// player 1's trail is enabled.
		player1.transform.GetChild(0).GetChild(0).GetComponentInChildren<TrailRenderer>().time=30;
		GameObject.Find("Nosi animaciju Putanje").transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TrailRenderer>().enabled=true;
		player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Renderer>().enabled=true;
		
		
		
		// The "Pozicija" particles are stopped for players 2 to 4. Player 1's are left as they
		// are.
		player4.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Stop();
		player3.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Stop();
		player2.transform.GetChild(0).GetChild(0).GetChild(0).Find("Pozicija").GetComponent<ParticleSystem>().Stop();
		
		GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime=0;
		GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed=1;
		GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
		
		GameObject.Find("ZetonTeks").GetComponent<TextMesh>().text=PlayerInfo.tokens.ToString();
		// The coroutine is started by its string name, so the same string can stop it with
		// StopCoroutine.
		StartCoroutine("EnergyTimer");
		
		
		// All four players start the same whatAnimation through the Play coroutine with identical
		// arguments and an empty callback.
		StartCoroutine(player1.GetComponent<Animation>().Play(whatAnimation,0,4080,true,true,(what)=>{ },1));
		StartCoroutine(player2.GetComponent<Animation>().Play(whatAnimation,0,4080,true,true,(what)=>{ },1));
		StartCoroutine(player3.GetComponent<Animation>().Play(whatAnimation,0,4080,true,true,(what)=>{ },1));
		StartCoroutine(player4.GetComponent<Animation>().Play(whatAnimation,0,4080,true,true,(what)=>{ },1));
		
	
		if(PlayerInfo.unlimitedEnergy)
		{
			GameObject.Find("Nova Energija").SetActive(false);
		}
		
		// Each TextMesh's GameObject and all of its descendants get ReorderTexts. A nested label
		// is reached once for itself and once for each TextMesh above it, and DontRequireReceiver
		// stops errors for objects without that method.
		TextMesh[] textMeshes = FindObjectsOfType(typeof(TextMesh)) as TextMesh[];
		foreach (TextMesh textMesh in textMeshes) {
			textMesh.BroadcastMessage("ReorderTexts",SendMessageOptions.DontRequireReceiver);
		}
	}
}
