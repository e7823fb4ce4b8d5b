/*
 * Runs one quiz round and the energy economy around it. setPitanje spends one energy unless
 * unlimited energy is on or an opponent stop is pending. It then asks parserRef for a question at
 * the current difficulty, places the answers, and starts CountDown; CountDown ends by starting
 * MovePitanje. A pending stop skips the question and starts MovePitanje directly, and zero energy
 * opens the buy-energy panel instead of a round. EnergyTimer ticks every second, saves energy and
 * a running clock to PlayerPrefs, and adds one energy every 120 ticks up to 25.
 * NapraviTekstPitanja wraps text into lines; AnimateButton shrinks a pressed button and restores
 * it from the shared scaleSave field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/*
	Ova klasa manager je zamisljena tako da upravlja glavnim tokom igre i pitanjima koja dolaze
	U njoj se nalaze funkcije i promenljive za upravljanjem rejtinga izmedju nas i protivnika
	kao i mare metode koje su vezane za ostale klase radi preusmeravanja drugih metoda.

*/

public partial class Manager : MonoBehaviour
{

	/// <summary>
	/// Coroutine for one round; the branch is chosen by energy first, then by the opponent stop
	/// flags ply2stop, ply3stop and ply4stop, which this method resets once read.
	/// </summary>
	IEnumerator setPitanje()
	{
		Debug.Log(playingAdds + "%%" + hiding);
		GameObject.Find("holderPauza").transform.parent = null;

		transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 1;
		transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 0;

		GameObject.Find("Dugmici pozicija igraca").GetComponent<Animation>().enabled = true;

		player1Maker.transform.parent.GetComponent<Animation>().Play("igracianimOdlaze");
		transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 40;
		transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 50;
		transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontStyle = FontStyle.BoldAndItalic;
		transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontStyle = FontStyle.Normal;



		// With zero energy the round never starts and the else branch shows the purchase panel.
		if (PlayerInfo.energy > 0)
		{
			// Energy is charged only when no opponent stop is pending, so a round that is stopped
			// costs nothing.
			if (!ply2stop && !ply3stop && !ply4stop)
			{

				if (!PlayerInfo.unlimitedEnergy)
				{
					// Energy is above zero here, so the clamp to 0..25 simply yields energy minus
					// one.
					PlayerInfo.energy = Mathf.Clamp(PlayerInfo.energy - 1, 0, 25);
					EnergyLeftText.text = PlayerInfo.energy + "/25";
					GameObject.Find("energyText").GetComponent<TextMesh>().text = PlayerInfo.energy + "/25";
					// The bar and holder scale by energy/25, so 10 energy gives a scale of 0.4.
					GameObject.Find("EnergyBar").transform.localScale = new Vector3(PlayerInfo.energy / 25f, 1, 1);
					GameObject.Find("EnergyBar").transform.GetChild(0).GetComponent<Renderer>().material.mainTextureScale = new Vector2(PlayerInfo.energy / 25f, 1);

					EnergyHolder.localScale = new Vector3(1, PlayerInfo.energy / 25f, 1);

					// Stores the same date keys that EnergyTimer writes each second, together with
					// the reduced energy.
					PlayerPrefs.SetInt("minutes", JeziciAnimacije.currentDate.Minute);
					PlayerPrefs.SetInt("hours", JeziciAnimacije.currentDate.Hour);
					PlayerPrefs.SetInt("year", JeziciAnimacije.currentDate.Year);
					PlayerPrefs.SetInt("day", JeziciAnimacije.currentDate.Day);
					PlayerPrefs.SetInt("month", JeziciAnimacije.currentDate.Month);

					PlayerPrefs.Save();
				}
				//Play u gornjem levom uglu se vraca playPitanja
				if(!firstquestion)
				{
					dugmePauza.transform.parent.GetComponent<Animation>().enabled = true;
					// Resetting speed and normalizedTime before Play makes the clip start from its
					// beginning, even if it last ran in reverse.
					dugmePauza.transform.parent.GetComponent<Animation>()["dugmePauzaOdlazi"].speed = 1;
					dugmePauza.transform.parent.GetComponent<Animation>()["dugmePauzaOdlazi"].normalizedTime = 0;
					dugmePauza.transform.parent.GetComponent<Animation>().Play("dugmePauzaOdlazi");

					if (!PlayerInfo.unlimitedEnergy)
					{
						GameObject.Find("Karakter telo").GetComponent<Animation>()["Karakter uzima energiju"].layer = 9;
						GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter uzima energiju");
						if (MenuScript.soundOn)
						{
							GameObject.Find("batterySound").GetComponent<AudioSource>().Play();
						}
						PlayerPrefs.SetInt("energy", PlayerInfo.energy);

						MunjiceMinus.Play();
						PlayerPrefs.Save();
						// The 0.9 second wait happens only when energy was actually taken and its
						// animation played.
						yield return new WaitForSeconds(0.9f);//Cekamo da se zavrsi animacija karaktera
					}
				}
			}

			//Kada zeljimo da pocnemo igru play dugme biva istisnuto prilikom prikazivanja pitanja
			//taj ulazak dugmeta se ovde radi
			if (!firstquestion)
			{
				// Starting at normalizedTime 1 with speed -2 plays the big play button clip
				// backwards at double speed.
				ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].normalizedTime = 1;
				ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].speed = -2;
				ContinueButton.GetComponent<Animation>().Play("VelikoPlayDugme");
			}
			firstquestion = false;

			// In tutorial mode, the first question also shows the second tutorial text and arrows.
			// With questionsInAGame at zero or below, the power-up bag is not activated.
			if (playTutorial)
			{
				if (questionsInAGame == 1)
				{
					GameObject.Find("Tutorial text").transform.parent.localPosition = new Vector3(0, 0, 6.92f);
					GameObject.Find("Tutorial strelica").GetComponent<Renderer>().enabled = false;
					GameObject.Find("Tutorial strelica2").GetComponent<Renderer>().enabled = true;
					GameObject.Find("Tutorial strelica3").GetComponent<Renderer>().enabled = true;
					GameObject.Find("Tutorial strelica4").GetComponent<Renderer>().enabled = false;

					GameObject.Find("tutorialplayTekst").GetComponent<TextMesh>().text = tutorijali[1];
					// Setting removerTutorijal stops CountDown from counting down until other code
					// clears it.
					removerTutorijal = true;
					GameObject.Find("tutorialplayTekst").BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
					GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = 1f;
					GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 0;
					GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");


					// Marks that CountDown must hide the tutorial text when it finishes.
					clickOnPower = true;

					GamePlayTorba.GetComponent<Animation>().Play("gamePlayTorbaZeleno");
					GamePlayTorba.transform.Find("Dugme pomoc 2x").GetComponent<Renderer>().material = powerOn;
					GamePlayTorba.transform.Find("Dugme pomoc pitanje").GetComponent<Renderer>().material = powerOn;
					GamePlayTorba.transform.Find("Dugme pomoc 2x").Find("Bljesak kruzni").GetComponent<ParticleSystem>().Play();
					GamePlayTorba.transform.Find("Dugme pomoc pitanje").Find("Bljesak kruzni").GetComponent<ParticleSystem>().Play();

					GamePlayTorba.GetComponent<Animation>().enabled = true;
				}
				else if (questionsInAGame > 1)
				{
					GamePlayTorba.GetComponent<Animation>().Play("gamePlayTorbaZeleno");
					GamePlayTorba.transform.Find("Dugme pomoc 2x").GetComponent<Renderer>().material = powerOn;
					GamePlayTorba.transform.Find("Dugme pomoc pitanje").GetComponent<Renderer>().material = powerOn;
					GamePlayTorba.transform.Find("Dugme pomoc 2x").Find("Bljesak kruzni").GetComponent<ParticleSystem>().Play();
					GamePlayTorba.transform.Find("Dugme pomoc pitanje").Find("Bljesak kruzni").GetComponent<ParticleSystem>().Play();
					GamePlayTorba.GetComponent<Animation>().enabled = true;
				}
			}
			else
			{
				GamePlayTorba.GetComponent<Animation>().Play("gamePlayTorbaZeleno");
				GamePlayTorba.transform.Find("Dugme pomoc 2x").GetComponent<Renderer>().material = powerOn;
				GamePlayTorba.transform.Find("Dugme pomoc pitanje").GetComponent<Renderer>().material = powerOn;
				GamePlayTorba.transform.Find("Dugme pomoc 2x").Find("Bljesak kruzni").GetComponent<ParticleSystem>().Play();
				GamePlayTorba.transform.Find("Dugme pomoc pitanje").Find("Bljesak kruzni").GetComponent<ParticleSystem>().Play();
				GamePlayTorba.GetComponent<Animation>().enabled = true;
			}

			//Postavljamo pitanje
			pitanje = parserRef.returnQuestion((int)tezina);

			// Each image type plays its own opening sound; sounds play only while
			// MenuScript.soundOn is set.
			if (pitanje[0] == "_flag")
			{
				if (MenuScript.soundOn)
				{
					GameObject.Find("openFlag").GetComponent<AudioSource>().Play();
				}
			}
			if (pitanje[0] == "_landmark")
			{
				if (MenuScript.soundOn)
				{
					GameObject.Find("openPicture").GetComponent<AudioSource>().Play();
				}
			}
			if (pitanje[0] == "_teritory")
			{
				if (MenuScript.soundOn)
				{
					GameObject.Find("openMap").GetComponent<AudioSource>().Play();
				}
			}

			//Cekamo da se uguraju igraci u pravom ritmu
			yield return new WaitForSeconds(1.13f);

			// The three waiting coroutines are started by name, so they can be stopped later by
			// the same string.
			waitForOthers = 4;
			StartCoroutine("WaitForPlayer2");
			StartCoroutine("WaitForPlayer3");
			StartCoroutine("WaitForPlayer4");

			playPitanja = true;

			//Provera da li ima igraca koji su stali
			bool stopPlayer = false;
			// Each stop flag is consumed here, so it affects only this round; any one of them
			// suppresses the question.
			if (ply2stop)
			{
				ply2stop = false;
				stopPlayer = true;//Ukoliko ima stopira se prikaz pitanja
			}
			if (ply3stop)
			{
				ply3stop = false;
				stopPlayer = true;
			}
			if (ply4stop)
			{
				ply4stop = false;
				stopPlayer = true;
			}
			if (!stopPlayer)
			{//Nema igraca

				// Random.Range with int bounds returns 0 to 3. The correct answer goes to that
				// slot and the others follow cyclically; for example, with 2, pitanje[3] goes to
				// slot 3, pitanje[4] to slot 0 and pitanje[5] to slot 1.
				tacanOdgovor = Random.Range(0, 4);

				transform.Find("Odgovor").GetChild(tacanOdgovor).GetChild(0).Find("pitanje").GetComponent<TextMesh>().text = NapraviTekstPitanja(pitanje[2], 26);
				transform.Find("Odgovor").GetChild((tacanOdgovor + 1) % 4).GetChild(0).Find("pitanje").GetComponent<TextMesh>().text = NapraviTekstPitanja(pitanje[3], 26);
				transform.Find("Odgovor").GetChild((tacanOdgovor + 2) % 4).GetChild(0).Find("pitanje").GetComponent<TextMesh>().text = NapraviTekstPitanja(pitanje[4], 26);
				transform.Find("Odgovor").GetChild((tacanOdgovor + 3) % 4).GetChild(0).Find("pitanje").GetComponent<TextMesh>().text = NapraviTekstPitanja(pitanje[5], 26);

				if (pitanje[0] == "_flag")
				{//Namestamo tip pitanja
					// Image questions load a texture from a Resources folder named after the type
					// tag, using pitanje[6] as the file name.
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje zastava pozadina").GetChild(0).GetChild(0).transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("_flag/" + pitanje[6]) as Texture;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje zastava pozadina").GetComponent<Animation>()["Pitanje zastava izlazi"].speed = 1;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje zastava pozadina").GetComponent<Animation>()["Pitanje zastava izlazi"].normalizedTime = 0;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje zastava pozadina").GetComponent<Animation>().Play("Pitanje zastava izlazi");


					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje zastava pozadina").GetChild(0).GetComponent<Animation>().Play();

				}
				else
					if (pitanje[0] == "_landmark")
				{
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje slika pozadina").GetChild(0).transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("_landmark/" + pitanje[6]) as Texture;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje slika pozadina").GetComponent<Animation>()["Pitanje slika izlazi"].speed = 1;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje slika pozadina").GetComponent<Animation>()["Pitanje slika izlazi"].normalizedTime = 0;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje slika pozadina").GetComponent<Animation>().Play("Pitanje slika izlazi");

				}
				else
						if (pitanje[0] == "_teritory")
				{
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje teritorija pozadina").GetChild(0).transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("_teritory/" + pitanje[6]) as Texture;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje teritorija pozadina").GetComponent<Animation>()["Pitanje teritorija izlazi"].speed = 1;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje teritorija pozadina").GetComponent<Animation>()["Pitanje teritorija izlazi"].normalizedTime = 0;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje teritorija pozadina").GetComponent<Animation>().Play("Pitanje teritorija izlazi");
				}
				else
					{

					// Text questions wrap at 23 characters by default, 20 for _ru, and 12 for _jp
					// or _zh, where NapraviTekstPitanja also breaks per character.
					int wrapWidth = 23;
					if (JeziciAnimacije.izabraniJezik == "_ru")
					{
						wrapWidth = 20;
					}
					if (JeziciAnimacije.izabraniJezik == "_jp" || JeziciAnimacije.izabraniJezik == "_zh")
					{
						wrapWidth = 12;
					}
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje jezik pozadina").GetComponentInChildren<TextMesh>().text = NapraviTekstPitanja(pitanje[1], wrapWidth);


					if (MenuScript.soundOn)
					{
						GameObject.Find("openBook").GetComponent<AudioSource>().Play();
					}
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje jezik pozadina").GetComponent<Animation>()["Pitanje knjiga izlazi"].speed = 1;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje jezik pozadina").GetComponent<Animation>()["Pitanje knjiga izlazi"].normalizedTime = 0;
					transform.Find("Pitanja nosi").GetChild(0).Find("Pitanje jezik pozadina").GetComponent<Animation>().Play("Pitanje knjiga izlazi");
				}






				transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 1;
				// Asks every child that has a ReorderTexts method to lay out its text again;
				// DontRequireReceiver keeps children without that method from raising an error.
				gameObject.BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
				transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 0;

				// After 1.1 seconds the four answer boxes enter 0.1 seconds apart, about 1.5
				// seconds in total.
				yield return new WaitForSeconds(1f);


				yield return new WaitForSeconds(0.1f);
				transform.Find("Odgovor").GetChild(0).GetComponent<Animation>().Play("Odgovori dolaze");
				yield return new WaitForSeconds(0.1f);
				transform.Find("Odgovor").GetChild(1).GetComponent<Animation>().Play("Odgovori dolaze");
				yield return new WaitForSeconds(0.1f);
				transform.Find("Odgovor").GetChild(2).GetComponent<Animation>().Play("Odgovori dolaze");
				yield return new WaitForSeconds(0.1f);
				transform.Find("Odgovor").GetChild(3).GetComponent<Animation>().Play("Odgovori dolaze");
				// The countdown starts and clicks are accepted only after all answers have
				// entered.
				StartCoroutine("CountDown");

				clickAble = true;

				transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 1;
				transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 0;

				yield return new WaitForSeconds(0.4f);
			}
			else
			{//Ukoliko ima stopera ne pokrecemo pitanje

				// Stop branch: shows the stop icon and the loading animation for player 1.
				// CountDown is not started and clickAble is not set, so the question is dropped
				// through MovePitanje.
				player1Icon.GetComponent<Renderer>().material = IkonaStop;
				GameObject.Find("Loading").GetComponent<Animation>().Stop();
				GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].normalizedTime = 0;
				GameObject.Find("Loading").GetComponent<Animation>()["Loading start 1"].speed = 1;
				GameObject.Find("Loading").GetComponent<Animation>().Play("Loading start 1");
				player1Icon.GetComponent<Renderer>().enabled = true;
				player1Icon.Play();
				player1Maker.transform.Find("stop").GetComponent<Renderer>().enabled = true;
				reverseStop1 = true;


				//Pitanje se otpusta tako da ispadne
				dontHide = true;
				stopPlayer = false;
				StartCoroutine("MovePitanje");

			}

		}
		else
		{

			// No energy: reverses the play button and opens the small buy panel with only the
			// energy item visible and clickable.
			ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].normalizedTime = 1;
			ContinueButton.GetComponent<Animation>()["VelikoPlayDugme"].speed = -2;
			ContinueButton.GetComponent<Animation>().Play("VelikoPlayDugme");

			buyEnergy = true;
			rejtuj = false;
			buySmall = true;
			GameObject.Find("buy energy2").GetComponent<Renderer>().enabled = true;
			GameObject.Find("buy energy2").GetComponent<Collider>().enabled = true;

			GameObject.Find("buy stop2").GetComponent<Renderer>().enabled = false;
			GameObject.Find("buy stop2").GetComponent<Collider>().enabled = false;
			GameObject.Find("buy shortcut2").GetComponent<Renderer>().enabled = false;
			GameObject.Find("buy shortcut2").GetComponent<Collider>().enabled = false;
			GameObject.Find("buy slow2").GetComponent<Renderer>().enabled = false;
			GameObject.Find("buy slow2").GetComponent<Collider>().enabled = false;

			GameObject.Find("Plane 1").GetComponent<Animation>()["SmallBuy 1"].speed = 1;
			GameObject.Find("Plane 1").GetComponent<Animation>()["SmallBuy 1"].normalizedTime = 0;
			GameObject.Find("Plane 1").GetComponent<Animation>().Play("SmallBuy 1");

			int recharge = PlayerInfo.energy; //Proverava koliko moze da se napuni energija
			Mathf.Clamp(PlayerInfo.coins / 2, 0, 25);
			PlayerInfo.coins -= (PlayerInfo.energy - recharge) * 2; // Proverava koliko moze da se pokupi iz banke
			// Shows the coin price of the largest refill the coins can pay for, at 2 coins per
			// energy and at most 25 energy; for example, 31 coins gives 31/2 = 15 energy and shows
			// 30.
			coinsText2.text = (Mathf.Clamp(PlayerInfo.coins / 2, 0, 25) * 2).ToString();
		}


		// The font-size toggles on the first answer text are repeated at the end of every branch.
		transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 1;
		transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 0;
		transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 1;
		transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 0;
	}
	/* Tajemir za energiju koji broji do igraca od 2 minuta */


	IEnumerator EnergyTimer()
	{
		// Endless loop, so it runs until the coroutine is stopped or its object is destroyed.
		while (true)
		{

			yield return new WaitForSeconds(1f);

			// The stored clock moves forward one second per tick rather than being read from the
			// device, and is saved every tick.
			JeziciAnimacije.currentDate = JeziciAnimacije.currentDate.AddSeconds(1);

			PlayerPrefs.SetInt("energy", PlayerInfo.energy);
			PlayerPrefs.SetInt("energy", PlayerInfo.energy);
			PlayerPrefs.SetInt("minutes", JeziciAnimacije.currentDate.Minute);
			PlayerPrefs.SetInt("hours", JeziciAnimacije.currentDate.Hour);
			PlayerPrefs.SetInt("year", JeziciAnimacije.currentDate.Year);
			PlayerPrefs.SetInt("day", JeziciAnimacije.currentDate.Day);
			PlayerPrefs.SetInt("month", JeziciAnimacije.currentDate.Month);

			PlayerPrefs.Save();


			// Refilling runs only below 25; at full energy energyTimer is not decremented and
			// keeps its value.
			if (PlayerInfo.energy < 25)
			{//Ukoliko igrac ima manje od 25 poziva funkciju da povecava igracu energiju svaka 2 minuta
				TimerText.GetComponent<Animation>().Play();
				// When the counter reaches zero, one energy is granted (unless energy is
				// unlimited) and the counter is reset to 120. Because it drops by one per
				// one-second tick, that is about two minutes per energy.
				if (energyTimer <= 0)
				{
					if (!PlayerInfo.unlimitedEnergy)
					{
						PlayerInfo.energy = Mathf.Clamp(PlayerInfo.energy + 1, 0, 25);
						MunjicePlus.Play();
					}
					EnergyLeftText.text = PlayerInfo.energy + "/25";
					GameObject.Find("energyText").GetComponent<TextMesh>().text = PlayerInfo.energy + "/25";
					GameObject.Find("EnergyBar").transform.localScale = new Vector3(PlayerInfo.energy / 25f, 1, 1);
					GameObject.Find("EnergyBar").transform.GetChild(0).GetComponent<Renderer>().material.mainTextureScale = new Vector2(PlayerInfo.energy / 25f, 1);

					EnergyHolder.localScale = new Vector3(1, PlayerInfo.energy / 25f, 1);

					energyTimer = 120;
				}
				// Formats the counter as m:ss; for example, 75 shows "1:15" and 65 shows "1:05",
				// because a remainder below 10 gets a leading zero.
				TimerText.text = "" + (int)energyTimer / 60 + ":" + (energyTimer % 60 < 10 ? "0" + (energyTimer % 60) : "" + (energyTimer % 60));
				energyTimer--;
			}
			else
			{//Igrac je pun
				TimerText.text = "max";
		}

		}
	}

	/// <summary>
	/// 21-second answer countdown. While removerTutorijal is set the number is not decremented,
	/// so the loop waits without end until something clears that flag.
	/// </summary>
	IEnumerator CountDown()
	{

		// The pre-decrement shows 20 on the first tick, so the display runs from 20 down to 0 over
		// 21 one-second ticks.
		timerTextInt = 21;
		timer.text = "21";
		//Muzika za pitanje krece loop ova
		if (MenuScript.soundOn)
		{
			GameObject.Find("counddownQuestion").GetComponent<AudioSource>().Play();
		}

		while (timerTextInt > 0)
		{
			// While the tutorial flag is set, the number stays put and the loop keeps waiting in
			// one-second steps.
			if (!removerTutorijal)
			{
				timer.text = "" + --timerTextInt;
				timer.transform.GetComponent<Animation>().Play();
			}

			yield return new WaitForSeconds(1);

			// Every tick that ends on an even number toggles the first answer's font size.
			if (timerTextInt % 2 == 0)
			{
				transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 1;
				transform.Find("Odgovor").GetChild(0).GetChild(0).Find("pitanje").GetComponent<TextMesh>().fontSize = 0;
			}
		}
		// pokusaj is set to 4 whenever the countdown runs out.
		pokusaj = 4;

		// Only when the tutorial hint was shown, its appear clip is played backwards from the end
		// to hide it, and the flag is cleared.
		if (clickOnPower)
		{
			clickOnPower = false;
			GameObject.Find("Tutorial text").GetComponent<Animation>().Stop();
			GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].speed = -1f;
			GameObject.Find("Tutorial text").GetComponent<Animation>()["Tutorial pojavljuje"].normalizedTime = 1;
			GameObject.Find("Tutorial text").GetComponent<Animation>().Play("Tutorial pojavljuje");
		}

		//Kada se zavrsi muzika za pitanje prestaje loop
		
		if (MenuScript.soundOn)
		{
			GameObject.Find("counddownQuestion").GetComponent<AudioSource>().Stop();
		}

		//Sklanja odgovore i pitanja preusmerava na rejtinge
		StartCoroutine("MovePitanje");
	}

	
	/// <summary>
	/// Onoff equal to 1 is a press: it plays the click sound, saves the current scale in scaleSave
	/// and shrinks the button to 92 percent. Any other value restores the saved scale. The
	/// leaderboard background is never scaled. Because scaleSave is a single field, a press must be
	/// followed by a release of the same button before another press, or the saved scale is
	/// overwritten.
	/// </summary>
	private void AnimateButton(GameObject btn, int Onoff)
	{
		//Manipulacija veliksoti dugmeta
		if (btn.name != "Leaderbord pozadina")
		{
			if (Onoff == 1)
			{
				if (MenuScript.soundOn)
				{
					GameObject.Find("clickSound").GetComponent<AudioSource>().Play();
				}
				scaleSave = btn.transform.localScale;
				btn.transform.localScale = scaleSave * 0.92f;
			}
			else
			{
				btn.transform.localScale = scaleSave;
			}
		}

	}
	/*Informacije preuzete sa stanka prema kojima se treba da se iskoci na dve linije*/
	internal static string NapraviTekstPitanja(string originalniTekst, int granica)
	{
		//Pre svega granicu postavljamo tako da je kucicu tekst kao dva puta višlje
		//kucica ima 26 slova u jednoj liniji i to odgovara broju 26

		//Prazani su privremeni stringovi
		string tekstPomocni = string.Empty;
		// tekstPomocni builds the current line and tekstStabilni collects the finished lines
		// joined by newlines.
		string tekstStabilni = string.Empty;
		//Proverava ukoliko je tekst krac od definisane granice(26 slova),
		//moze da stane u jednu liniju
		if (originalniTekst.Length < granica)
		{
			// Text shorter than granica is returned unchanged, without wrapping or trailing
			// spaces.
			return originalniTekst;
		}
		//Proverava da li je prvi put kucice
		bool prviPut = true;
		//Deli tekst na pojedinacne reci
		string[] tekstRec = originalniTekst.Split(' ');

		// For _jp and _zh each character counts as a word, and no space is added after it.
		if (JeziciAnimacije.izabraniJezik == "_jp" || JeziciAnimacije.izabraniJezik == "_zh")
		{
			tekstRec = new string[originalniTekst.Length];
			for (int z = 0; z < originalniTekst.Length; z++)
			{
				tekstRec[z] = originalniTekst[z] + "";
			}
		}

		//Vrti kroz reci iz recenice
		for (int i = 0; i < tekstRec.Length;)
		{
			//Proverava da li reci nisu prazne, obavezna provera
			if (tekstRec.Length > i)
			{
				//Proverava da li je rec duza od granice
				if (tekstRec[i].Length >= granica)
				{
					// A word at least granica long takes a line of its own and is never split.
					tekstPomocni += tekstRec[i++] + (JeziciAnimacije.izabraniJezik != "_jp" && JeziciAnimacije.izabraniJezik != "_zh" ? " " : string.Empty);
				}
				else
				{
					//Hvata reci dokle god rec stane u red
					//Proveravamo da se nismo upisali rec preko granice
					while (tekstPomocni.Length + tekstRec[i].Length < granica)
					{
						tekstPomocni += tekstRec[i++] + (JeziciAnimacije.izabraniJezik != "_jp" && JeziciAnimacije.izabraniJezik != "_zh" ? " " : string.Empty);
						// Stops at the end of the word list, so a short last line is still closed
						// below.
						if (i >= tekstRec.Length)
						{
							break;
						} //Ovde se zavrsava petlja zbog toga što smo se nasli na granici recenice
					}
				}
				//Ako nije prvi put ubaci Nova recenica
				if (prviPut)
				{ //Ovde pocinje srandarda o novoj recenici ili se nastavlja prethodna
					// The first line is taken as is; later lines are prefixed with a newline, so
					// the result has no leading break.
					tekstStabilni = tekstPomocni;
					prviPut = false;
				}
				else
				{
					tekstStabilni += '\n' + tekstPomocni;
				}
				tekstPomocni = string.Empty;
			}
		}
		// In space-separated languages each line keeps the trailing space added after its last
		// word.
		return tekstStabilni;
	}
}
