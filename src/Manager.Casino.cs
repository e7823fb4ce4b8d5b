/*
 * Runs the slot-machine bonus round, the level-up step, the removal of one wrong answer and the
 * closing of the share prompt, all inside the Manager behaviour. PlayAparat is a coroutine that
 * spends one token, spins the wheel, picks a prize from a roll of 0 to 99, waits for the wheel to
 * settle before granting it, saves the new totals to PlayerPrefs, and sends the machine away once
 * kazinoNumber reaches 5 or tokens run out. Player counts live in static PlayerInfo fields and
 * achievement progress lives in the static MenuScript.achievments array. Several methods here
 * serialize that array to the "achievements" key, so a change to its layout affects all of them.
 * Scene objects are looked up by name on each use, so a renamed object makes GameObject.Find
 * return null and the following GetComponent call throw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook.Unity;
using System.Linq;
using UnityEngine.SceneManagement;

public partial class Manager : MonoBehaviour
{
	public void FacebookPosted (string nista)
	{
	}

	/// <summary>
	/// Closes whichever panel is open by running its opening animation backward: the share question
	/// at normal speed, otherwise the loading panel at double speed; either way cancelShare ends up
	/// true and stopToPost false.
	/// </summary>
	public void CancelPost ()
	{
		cancelShare = true;
		if (shareQuestion) {
			shareQuestion = false;
			// With normalizedTime at 1 and a negative speed, Play runs the clip from its last
			// frame back to its first.
			GameObject.Find ("shareQuestion").GetComponent<Animation> () ["rateApp"].normalizedTime = 1;
			GameObject.Find ("shareQuestion").GetComponent<Animation> () ["rateApp"].speed = -1;
			GameObject.Find ("shareQuestion").GetComponent<Animation> ().Play ("rateApp");
		} else {
			GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].normalizedTime = 1;
			GameObject.Find ("Loading").GetComponent<Animation> () ["Loading start 1"].speed = -2;
			GameObject.Find ("Loading").GetComponent<Animation> ().Play ("Loading start 1");
		}
		stopToPost = false;
	}

	/// <summary>
	/// Must be started with StartCoroutine; spinning stays true for the whole run, about 3.6
	/// seconds plus one frame, and is cleared only on the last line.
	/// </summary>
	IEnumerator PlayAparat ()
	{
		if (MenuScript.soundOn)
			GameObject.Find ("slotsRoll").GetComponent<AudioSource> ().Play ();
		spinning = true;
		// The token is spent before the first yield, on the same frame the coroutine starts, and
		// nothing here checks that tokens was above zero.
		PlayerInfo.tokens--;

		GameObject.Find ("ZetonTeks").GetComponent<TextMesh> ().text = PlayerInfo.tokens.ToString ();


		// Waits one frame before starting the SPIN clip and saving the reduced token count.
		yield return null;
		Aparat.transform.Find ("Holder Wheel").GetComponent<Animation> ().Play ("SPIN");
		PlayerPrefs.SetInt ("tokens", PlayerInfo.tokens);
		int randCasino = 0;
		// The integer overload of Random.Range excludes its upper bound, so the roll is 0 to 99
		// and each threshold below reads as a cumulative percentage.
		randCasino = Random.Range (0, 100);
		// On the first spin on this device the fristRoll key is missing, so a shortcut is always
		// awarded whatever the roll; unlike later spins, this path neither advances achievement
		// slot 4 nor rewrites the achievements string.
		if (!PlayerPrefs.HasKey ("fristRoll")) {
			PlayerPrefs.SetInt ("fristRoll", 1);
			Debug.Log ("shortcuts");
			// Each prize sets ugao to its own value and swaps the mesh shown by whatIsWon to that
			// prize's mesh.
			ugao = -40;
			whatIsWon.mesh = shortcut.mesh;
			if (MenuScript.soundOn)
				GameObject.Find ("KarakterSrecanKratko").GetComponent<AudioSource> ().Play ();

			// The two waits add up to 2.8 seconds; the reward is counted only after them, so a
			// coroutine stopped earlier keeps the spent token and grants nothing.
			yield return new WaitForSeconds (2.4f);
			if (MenuScript.soundOn)
				GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();

			yield return new WaitForSeconds (0.4f);
			Aparat.transform.Find ("Plane45").GetComponent<Animation> ().Play ("Aparat dobio");
			PlayerInfo.shortcuts++;
			// The happy animation is skipped while "Bacio turbo" plays or playingAdds is set; the
			// later branches check playingAdds only.
			if (!GameObject.Find ("Karakter telo").GetComponent<Animation> ().IsPlaying ("Bacio turbo") && !playingAdds)
				GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter srecan kratko");
			// A count of zero or less shows a fixed text instead of the number; the same pattern
			// is used for every item label below.
			GameObject.Find ("BrojPrecica").GetComponent<TextMesh> ().text = PlayerInfo.shortcuts <= 0 ? "50@" : PlayerInfo.shortcuts.ToString ();
			PlayerPrefs.SetInt ("shortcuts", PlayerInfo.shortcuts);
		} else {


			// Cumulative bands: 0-3 shortcut, 4-7 speed, 8-17 token, 18-21 stop, 22-25 slow, 26-37
			// remove, and 38-99 handled in the nested else. For example, a roll of 20 fails the
			// tests for 4, 8 and 18 and matches 22, giving a stop; moving any bound shifts the
			// odds of every later prize.
			if (randCasino < 4) {
				Debug.Log ("shortcuts");
				ugao = -40;
				whatIsWon.mesh = shortcut.mesh;
				yield return new WaitForSeconds (2.4f);
				if (MenuScript.soundOn)
					GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();
				yield return new WaitForSeconds (0.4f);
				Aparat.transform.Find ("Plane45").GetComponent<Animation> ().Play ("Aparat dobio");
				PlayerInfo.shortcuts++;
				if (!playingAdds)
					GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter srecan kratko");
				if (MenuScript.soundOn)
					GameObject.Find ("KarakterSrecanKratko").GetComponent<AudioSource> ().Play ();
				GameObject.Find ("BrojPrecica").GetComponent<TextMesh> ().text = PlayerInfo.shortcuts <= 0 ? "50@" : PlayerInfo.shortcuts.ToString ();
				PlayerPrefs.SetInt ("shortcuts", PlayerInfo.shortcuts);
				// Slot 4 counts prizes from non-first spins, and every branch of this chain
				// increments it before saving.
				MenuScript.achievments [4]++;


				string saveReady = string.Empty;
				int i2;
				// Joins the array with "|" separators: the loop stops one element short and leaves
				// i2 at Length - 1, so the last value is appended without a trailing pipe; for
				// example, [3, 0, 7] gives "3|0|7". An empty array would make the indexing after
				// the loop throw.
				for (i2 = 0; i2 < MenuScript.achievments.Length - 1; i2++)
					saveReady += MenuScript.achievments [i2].ToString () + "|";
				saveReady += MenuScript.achievments [i2].ToString ();
				PlayerPrefs.SetString ("achievements", saveReady);
				// Writes the preferences to disk at once rather than waiting for the application
				// to quit.
				PlayerPrefs.Save ();

			} else if (randCasino < 8) {
				Debug.Log ("speed");
				ugao = 80;
				whatIsWon.mesh = speed.mesh;
				yield return new WaitForSeconds (2.4f);
				if (MenuScript.soundOn)
					GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();
				yield return new WaitForSeconds (0.4f);
				Aparat.transform.Find ("Plane45").GetComponent<Animation> ().Play ("Aparat dobio");
				PlayerInfo.speedUps++;
				if (!playingAdds)
					GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter srecan kratko");
				if (MenuScript.soundOn)
					GameObject.Find ("KarakterSrecanKratko").GetComponent<AudioSource> ().Play ();
				// This prize updates the label kept in a field instead of finding the object by name.
				GamePlayTorbaPomoc2x.text = PlayerInfo.speedUps <= 0 ? "40@" : PlayerInfo.speedUps.ToString ();
				PlayerPrefs.SetInt ("speedUps", PlayerInfo.speedUps);
				MenuScript.achievments [4]++;
				string saveReady = string.Empty;
				int i2;
				for (i2 = 0; i2 < MenuScript.achievments.Length - 1; i2++)
					saveReady += MenuScript.achievments [i2].ToString () + "|";
				saveReady += MenuScript.achievments [i2].ToString ();
				PlayerPrefs.SetString ("achievements", saveReady);
				PlayerPrefs.Save ();
			} else if (randCasino < 18) {
				Debug.Log ("tokes");
				ugao = 120;
				whatIsWon.mesh = token.mesh;
				yield return new WaitForSeconds (2.4f);
				if (MenuScript.soundOn)
					GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();
				yield return new WaitForSeconds (0.4f);
				Aparat.transform.Find ("Plane45").GetComponent<Animation> ().Play ("Aparat dobio");
				// The single-token prize gives back the token this spin cost, so the player's
				// token total is unchanged.
				PlayerInfo.tokens++;
				if (!playingAdds)
					GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter srecan kratko");
				if (MenuScript.soundOn)
					GameObject.Find ("KarakterSrecanKratko").GetComponent<AudioSource> ().Play ();
				GameObject.Find ("ZetonTeks").GetComponent<TextMesh> ().text = PlayerInfo.tokens.ToString ();
				PlayerPrefs.SetInt ("tokens", PlayerInfo.tokens);
				MenuScript.achievments [4]++;
				string saveReady = string.Empty;
				int i2;
				for (i2 = 0; i2 < MenuScript.achievments.Length - 1; i2++)
					saveReady += MenuScript.achievments [i2].ToString () + "|";
				saveReady += MenuScript.achievments [i2].ToString ();
				PlayerPrefs.SetString ("achievements", saveReady);
				PlayerPrefs.Save ();
			} else if (randCasino < 22) {
				Debug.Log ("stops");
				whatIsWon.mesh = stop.mesh;
				ugao = -160;
				yield return new WaitForSeconds (2.4f);
				if (MenuScript.soundOn)
					GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();
				yield return new WaitForSeconds (0.4f);
				Aparat.transform.Find ("Plane45").GetComponent<Animation> ().Play ("Aparat dobio");
				PlayerInfo.stops++;
				if (!playingAdds)
					GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter srecan kratko");
				if (MenuScript.soundOn)
					GameObject.Find ("KarakterSrecanKratko").GetComponent<AudioSource> ().Play ();
				GamePlayTorbaStop.text = PlayerInfo.stops <= 0 ? "50@" : PlayerInfo.stops.ToString ();
				PlayerPrefs.SetInt ("stops", PlayerInfo.stops);
				MenuScript.achievments [4]++;
				string saveReady = string.Empty;
				int i2;
				for (i2 = 0; i2 < MenuScript.achievments.Length - 1; i2++)
					saveReady += MenuScript.achievments [i2].ToString () + "|";
				saveReady += MenuScript.achievments [i2].ToString ();
				PlayerPrefs.SetString ("achievements", saveReady);
				PlayerPrefs.Save ();
			} else if (randCasino < 26) {
				Debug.Log ("slows");
				whatIsWon.mesh = slow.mesh;
				ugao = 0;
				yield return new WaitForSeconds (2.4f);
				if (MenuScript.soundOn)
					GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();
				yield return new WaitForSeconds (0.4f);
				Aparat.transform.Find ("Plane45").GetComponent<Animation> ().Play ("Aparat dobio");
				PlayerInfo.slowDowns++;
				if (!playingAdds)
					GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter srecan kratko");
				if (MenuScript.soundOn)
					GameObject.Find ("KarakterSrecanKratko").GetComponent<AudioSource> ().Play ();
				GamePlayTorbaSlow.text = PlayerInfo.slowDowns <= 0 ? "30@" : PlayerInfo.slowDowns.ToString ();
				PlayerPrefs.SetInt ("slowDowns", PlayerInfo.slowDowns);
				MenuScript.achievments [4]++;
				string saveReady = string.Empty;
				int i2;
				for (i2 = 0; i2 < MenuScript.achievments.Length - 1; i2++)
					saveReady += MenuScript.achievments [i2].ToString () + "|";
				saveReady += MenuScript.achievments [i2].ToString ();
				PlayerPrefs.SetString ("achievements", saveReady);
				PlayerPrefs.Save ();
			} else if (randCasino < 38) {

				Debug.Log ("removes");
				ugao = -120;
				whatIsWon.mesh = remov.mesh;
				yield return new WaitForSeconds (2.4f);
				if (MenuScript.soundOn)
					GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();
				yield return new WaitForSeconds (0.4f);
				Aparat.transform.Find ("Plane45").GetComponent<Animation> ().Play ("Aparat dobio");
				PlayerInfo.removeQuestion++;
				if (!playingAdds)
					GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter srecan kratko");
				if (MenuScript.soundOn)
					GameObject.Find ("KarakterSrecanKratko").GetComponent<AudioSource> ().Play ();
				GamePlayTorbaPomocPitanje.text = PlayerInfo.removeQuestion <= 0 ? "10@" : PlayerInfo.removeQuestion.ToString ();
				PlayerPrefs.SetInt ("removeQuestion", PlayerInfo.removeQuestion);
				MenuScript.achievments [4]++;

				string saveReady = string.Empty;
				int i2;
				for (i2 = 0; i2 < MenuScript.achievments.Length - 1; i2++)
					saveReady += MenuScript.achievments [i2].ToString () + "|";
				saveReady += MenuScript.achievments [i2].ToString ();
				PlayerPrefs.SetString ("achievements", saveReady);
				PlayerPrefs.Save ();
			} else {
				// Splits the remaining 62 rolls: 38-72 gives 3 coins (35%), 73-82 gives 2 tokens
				// (10%), and 83-99 gives 6 coins (17%). The coin branches emit five coin particles
				// and do not play the "Aparat dobio" clip.
				if (randCasino < 73) {
					Debug.Log ("coins");
					ugao = 40;

					yield return new WaitForSeconds (2.4f);
					if (MenuScript.soundOn)
						GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();
					yield return new WaitForSeconds (0.4f);
					PlayerInfo.coins += 3;
					if (!playingAdds)
						GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter srecan kratko");
					if (MenuScript.soundOn)
						GameObject.Find ("KarakterSrecanKratko").GetComponent<AudioSource> ().Play ();
					GamePlayTorbaPomocPitanje.text = PlayerInfo.removeQuestion <= 0 ? "10@" : PlayerInfo.removeQuestion.ToString ();
					PlayerPrefs.SetInt ("coins", PlayerInfo.coins);
					coinsText.text = coinsText3.text = coinsText4.text = PlayerInfo.coins.ToString ();
					coinspartikli2.Emit (5);
					MenuScript.achievments [4]++;
					string saveReady = string.Empty;
					int i2;
					for (i2 = 0; i2 < MenuScript.achievments.Length - 1; i2++)
						saveReady += MenuScript.achievments [i2].ToString () + "|";
					saveReady += MenuScript.achievments [i2].ToString ();
					PlayerPrefs.SetString ("achievements", saveReady);
					PlayerPrefs.Save ();
				} else if (randCasino < 83) {
					Debug.Log ("token2");
					whatIsWon.mesh = token.mesh;
					ugao = -80;

					yield return new WaitForSeconds (2.4f);
					if (MenuScript.soundOn)
						GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();
					yield return new WaitForSeconds (0.4f);
					Aparat.transform.Find ("Plane45").GetComponent<Animation> ().Play ("Aparat dobio");
					// Two tokens minus the one spent leaves a net gain of one.
					PlayerInfo.tokens += 2;
					if (!playingAdds)
						GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter srecan kratko");
					if (MenuScript.soundOn)
						GameObject.Find ("KarakterSrecanKratko").GetComponent<AudioSource> ().Play ();
					GamePlayTorbaPomocPitanje.text = PlayerInfo.removeQuestion <= 0 ? "10@" : PlayerInfo.removeQuestion.ToString ();
					PlayerPrefs.SetInt ("tokens", PlayerInfo.tokens);
					coinsText.text = coinsText3.text = coinsText4.text = PlayerInfo.coins.ToString ();
					GameObject.Find ("ZetonTeks").GetComponent<TextMesh> ().text = PlayerInfo.tokens.ToString ();
					MenuScript.achievments [4]++;
					string saveReady = string.Empty;
					int i2;
					for (i2 = 0; i2 < MenuScript.achievments.Length - 1; i2++)
						saveReady += MenuScript.achievments [i2].ToString () + "|";
					saveReady += MenuScript.achievments [i2].ToString ();
					PlayerPrefs.SetString ("achievements", saveReady);
					PlayerPrefs.Save ();
				} else {
					Debug.Log ("coins2");
					ugao = 160;

					yield return new WaitForSeconds (2.4f);
					if (MenuScript.soundOn)
						GameObject.Find ("slotsWin").GetComponent<AudioSource> ().Play ();
					yield return new WaitForSeconds (0.4f);
					PlayerInfo.coins += 6;
					if (!playingAdds)
						GameObject.Find ("Karakter telo").GetComponent<Animation> ().Play ("Karakter srecan kratko");
					if (MenuScript.soundOn)
						GameObject.Find ("KarakterSrecanKratko").GetComponent<AudioSource> ().Play ();
					GamePlayTorbaPomocPitanje.text = PlayerInfo.removeQuestion <= 0 ? "10@" : PlayerInfo.removeQuestion.ToString ();
					PlayerPrefs.SetInt ("coins", PlayerInfo.coins);
					coinsText.text = coinsText3.text = coinsText4.text = PlayerInfo.coins.ToString ();
					coinspartikli2.Emit (5);
					MenuScript.achievments [4]++;
					string saveReady = string.Empty;
					int i2;
					for (i2 = 0; i2 < MenuScript.achievments.Length - 1; i2++)
						saveReady += MenuScript.achievments [i2].ToString () + "|";
					saveReady += MenuScript.achievments [i2].ToString ();
					PlayerPrefs.SetString ("achievements", saveReady);
					PlayerPrefs.Save ();
				}
			}
		}



		// The exit check runs 0.8 seconds after the reward; kazinoNumber is only read here, not
		// changed.
		yield return new WaitForSeconds (0.8f);
		if (kazinoNumber >= 5 || PlayerInfo.tokens <= 0) {

			GameObject kazino_aparat = GameObject.Find ("Kazino aparat nov");
			AparatOut = false;
			totalFrames = 4080f;
			// Starting the coroutine by its string name lets StopCoroutine with the same name stop
			// it later.
			StartCoroutine ("resumePitanje", "Animacija Putanje");
			kazino_aparat.GetComponent<Animation> ().enabled = true;
			kazino_aparat.GetComponent<Animation> ().Play ("AparatIzlazi");
		}
		// Cleared only after the exit check, so the machine is never idle while it is being sent
		// away.
		spinning = false;
	}

	/// <summary>
	/// Waits 0.6 seconds, then raises the level threshold and the level, reports the level-up to
	/// the Android activity, and copies the new level into five achievement slots without saving
	/// them.
	/// </summary>
	IEnumerator NewLevel ()
	{
		yield return new WaitForSeconds (0.6f);
		// The threshold grows by (level - 1) * 50 + 200 using the level before it is raised: from
		// level 1 it becomes 50, from level 2 it becomes 50 + 50 + 200 = 300, and from level 3 it
		// becomes 300 + 100 + 200 = 600.
		if (PlayerInfo.level == 1)
			PlayerInfo.prevLevelExp = 50;
		else PlayerInfo.prevLevelExp = PlayerInfo.prevLevelExp + ((PlayerInfo.level - 1) * 50) + 200;
		PlayerInfo.level++;
		// Calls the current activity's LevelUp method through JNI with the new level, for example
		// "LevelUp_3"; the using blocks dispose the Java references right after the call.
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
				currentActivity.Call ("LevelUp", "LevelUp_" + PlayerInfo.level);
			}
		}
		MenuScript.achievments [1] = MenuScript.achievments [2] = MenuScript.achievments [3] = MenuScript.achievments [16] = MenuScript.achievments [17] = PlayerInfo.level;

	}

	/// <summary>
	/// Advances achievement slot 6 toward 5, then hides one wrong answer that has not been hidden
	/// yet and records it in odgovori.
	/// </summary>
	private void RemoveQuestion ()
	{
		// The achievements string is saved only on the call that brings slot 6 to exactly 5;
		// earlier increments stay in memory until another save runs.
		if (MenuScript.achievments [6]<5){
			MenuScript.achievments [6]=	Mathf.Clamp (MenuScript.achievments [6] + 1, 0, 5);
		if (MenuScript.achievments [6]==5){
				string send = string.Empty;
				int i;
				for (i = 0; i < MenuScript.achievments.Length - 1; i++) {
					send += MenuScript.achievments [i].ToString () + "|";
				}
				send += MenuScript.achievments [i].ToString ();
				PlayerPrefs.SetString ("achievements", send);
				PlayerPrefs.Save ();
			}
		}

		// tacanOdgovor is a 0-based child index, while odgovori holds hidden answers as 1-based
		// digits, hence the j + 1. The pick steps forward cyclically, checking at most three
		// candidates; the fourth is taken unchecked. For example, with tacanOdgovor 2 and odgovori
		// "1", a roll of 0 is already hidden, so j moves to 1, which is kept.
		int j = Random.Range (0, 4);

		// At least one wrong answer must still be visible: then, if the first three candidates all
		// fail, the fourth is necessarily that answer.
		if (j == tacanOdgovor || odgovori.Contains ((j + 1).ToString ())) {
			j = (j + 1) % 4;
			if (j == tacanOdgovor || odgovori.Contains ((j + 1).ToString ())) {
				j = (j + 1) % 4;
				if (j == tacanOdgovor || odgovori.Contains ((j + 1).ToString ())) {
					j = (j + 1) % 4;
				}
			}
		}
		// Adds the hidden answer's 1-based digit to odgovori so that later calls skip it.
		odgovori += (j + 1).ToString ();
		// Children of "Odgovor" are taken in answer order, so j is used directly as the child
		// index.
		transform.Find ("Odgovor").GetChild (j).GetComponent<Animation> ().Play ("Odgovori odlaze");
	}
}
