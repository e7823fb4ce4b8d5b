/*
 * Runs the end of a race and the screens after it. TheEnd does its work once per race, guarded by
 * kraj and then winnerBool. It plays the shared closing animations, then branches on whether the
 * winner string is "auto1". The win branch adds 200 exp and updates the win counters and
 * achievement slots. Any other winner adds 20 exp and shows that opponent's name. Both branches
 * save progress to PlayerPrefs, notify the Android activity, and Invoke krajanimacija three
 * seconds later to play the end card and fill the ranking rows from the MenuScript lists.
 */
using System;
using System.Linq;
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;
using UnityEngine.SceneManagement;

public partial class Manager : MonoBehaviour
{

	/// <summary>
	/// Only the exact string "auto1" counts as the player's win; every other value, including null
	/// or an unknown name, takes the loss branch.
	/// </summary>
	void TheEnd(string winner)
	{
		// This runs before the kraj guard, so the "Tutorial" key is written the first time any
		// race ends, even on a repeated call.
		if (!PlayerPrefs.HasKey("Tutorial"))
		{
			PlayerPrefs.SetInt("Tutorial", 1);
			PlayerPrefs.Save();
		}
		// kraj is set before any other work, so a second call to TheEnd only reaches the Tutorial
		// check above.
		if (!kraj)
		{
			kraj = true;
			if (shareQuestion)
			{
				shareQuestion = false;

				// Putting normalizedTime at 1 and speed at -1 plays "rateApp" backwards from its
				// last frame, reversing the panel's entry animation.
				GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].normalizedTime = 1;
				GameObject.Find("shareQuestion").GetComponent<Animation>()["rateApp"].speed = -1;
				GameObject.Find("shareQuestion").GetComponent<Animation>().Play("rateApp");
			}
			PlayerPrefs.SetInt("FirstGame", 1);
			if (MenuScript.soundOn)
				GameObject.Find("endGame").GetComponent<AudioSource>().Play();

			GameObject.Find("poklon2").GetComponent<Animation>().Play("Poklon kraj idle");
			GameObject.Find("poklon1").GetComponent<Animation>().Play("Poklon kraj idle");
			GameObject.Find("poklon3").GetComponent<Animation>().Play("Poklon kraj idle");
			dugmePauza.GetComponent<Animation>().enabled = true;
			GameObject.Find("Dugmici pozicija igraca").GetComponent<Animation>().enabled = true;
			GamePlayTorba.GetComponent<Animation>().enabled = true;
			dugmePauza.transform.parent.GetComponent<Animation>().enabled = true;
			// Speed and time are reset before playing, so the clip runs forward from its first
			// frame even if it was reversed or left midway earlier.
			dugmePauza.transform.parent.GetComponent<Animation>()["dugmePauzaOdlazi"].speed = 1f;
			dugmePauza.transform.parent.GetComponent<Animation>()["dugmePauzaOdlazi"].normalizedTime = 0;
			dugmePauza.transform.parent.GetComponent<Animation>().Play("dugmePauzaOdlazi");
			GameObject.Find("Dugmici pozicija igraca").GetComponent<Animation>().enabled = true;
			GameObject.Find("Dugmici pozicija igraca").GetComponent<Animation>().Play("igracianimOdlaze");
			GamePlayTorba.GetComponent<Animation>().Play("torbaanimacijaOdlazi");

			// This is a second one-shot guard inside the kraj block; a later race needs both flags
			// cleared before the results are applied again.
			if (!winnerBool)
			{
				winnerBool = true;


				if (winner == "auto1")
				{

					if (MenuScript.soundOn)
						GameObject.Find("coinsZvuk").GetComponent<AudioSource>().Play();
					GameObject.Find("Karakter za bodovanje2").GetComponent<Animation>().Play();
					// This schedules 30 shootCoins calls 0.05 s apart, from 0.25 s (i = 0) to 0.2
					// + 0.05 * 30 = 1.7 s (i = 29).
					for (int i = 0; i < 30; i++)
					{
						Invoke("shootCoins", (0.2f + 0.05f * (i + 1)));
					}
					PlayerPrefs.SetInt("coins", PlayerInfo.coins);
					PlayerPrefs.Save();

					// Any exception from the Android bridge is caught and ignored, so the end
					// sequence goes on when the call cannot be made.
					try
					{
						using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
						using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
							activity.Call("GamesWon");
					}
					catch (Exception) { }


					GameObject.Find("KRAJ kartica").transform.Find("winnerName").GetComponent<Renderer>().enabled=true;
					GameObject.Find("KRAJ kartica").transform.Find("winnerName").GetComponent<TextMesh>().text = PlayerInfo.name;

					if (noHelp)
					{
						// The unlock is saved by joining every slot with "|". The last slot is
						// added after the loop so there is no trailing bar: {1,0,3} becomes
						// "1|0|3".
						if (MenuScript.achievments[8] == 0)
						{
							MenuScript.achievments[8] = 1;
							string tempAchiev = string.Empty;
							int ach = 0;
							for (ach = 0; ach < MenuScript.achievments.Length - 1; ach++)
								tempAchiev += MenuScript.achievments[ach] + "|";
							tempAchiev += MenuScript.achievments[ach];
							PlayerPrefs.SetString("achievements", tempAchiev);
							PlayerPrefs.Save();
						}
					}

					// The condition uses <=, so a win with exactly 10 questions still unlocks slot
					// 11.
					if (questionsInAGame <= 10)
					{
						if (MenuScript.achievments[11] == 0)
						{
							MenuScript.achievments[11] = 1;
							string tempAchiev = string.Empty;
							int ach = 0;
							for (ach = 0; ach < MenuScript.achievments.Length - 1; ach++)
								tempAchiev += MenuScript.achievments[ach] + "|";
							tempAchiev += MenuScript.achievments[ach];
							PlayerPrefs.SetString("achievements", tempAchiev);
							PlayerPrefs.Save();
						}
					}

					kraj = true;
					if (PlayerInfo.gamesWon == 0)
						MenuScript.achievments[0] = 1;

					// Slots 13 and 14 both hold the running win count. The joined string is
					// rebuilt and saved only when the count equals 5 or 20 exactly.
					PlayerInfo.gamesWon++;
					MenuScript.achievments[13] = PlayerInfo.gamesWon;
					if (MenuScript.achievments[13] == 5)
					{
						string tempAchiev = string.Empty;
						int ach = 0;
						for (ach = 0; ach < MenuScript.achievments.Length - 1; ach++)
							tempAchiev += MenuScript.achievments[ach] + "|";
						tempAchiev += MenuScript.achievments[ach];
						PlayerPrefs.SetString("achievements", tempAchiev);
						PlayerPrefs.Save();
					}

					MenuScript.achievments[14] = PlayerInfo.gamesWon;
					if (MenuScript.achievments[14] == 20)
					{
						string tempAchiev = string.Empty;
						int ach = 0;
						for (ach = 0; ach < MenuScript.achievments.Length - 1; ach++)
							tempAchiev += MenuScript.achievments[ach] + "|";
						tempAchiev += MenuScript.achievments[ach];
						PlayerPrefs.SetString("achievements", tempAchiev);
						PlayerPrefs.Save();
					}

					PlayerPrefs.SetInt("gamesWon", PlayerInfo.gamesWon);
					PlayerPrefs.Save();


					GameObject.Find("LevelText").GetComponent<TextMesh>().text = tekstovi[5] + ": " + PlayerInfo.level;
					// The exp needed for the current level is 50 at level 1, otherwise
					// prevLevelExp + (level - 1) * 50 + 200. At level 2 with prevLevelExp 50 that
					// is 50 + 50 + 200 = 300. These labels are filled before the +200 below, so
					// they show the progress from before this race.
					GameObject.Find("expText").GetComponent<TextMesh>().text = "Exp:" + PlayerInfo.expiriance + "/" + (PlayerInfo.level == 1 ? 50 : (PlayerInfo.prevLevelExp + (PlayerInfo.level - 1) * 50 + 200));
					GameObject.Find("gamesText").GetComponent<TextMesh>().text = tekstovi[6] + ": " + PlayerInfo.gamesWon;
					GameObject.Find("ExpBar").transform.localScale = new Vector3(((float)PlayerInfo.expiriance) / ((float)(PlayerInfo.level == 1 ? 50 : (PlayerInfo.prevLevelExp + (PlayerInfo.level - 1) * 50 + 200))), 1, 1);
					GameObject.Find("barr").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector3(((float)PlayerInfo.expiriance) / ((float)(PlayerInfo.level == 1 ? 50 : (PlayerInfo.prevLevelExp + (PlayerInfo.level - 1) * 50 + 200))), 1, 1);
					// DontRequireReceiver lets the broadcast pass silently when no child has a
					// ReorderTexts method.
					GameObject.Find("gamesText").BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);
					GameObject.Find("LevelText").BroadcastMessage("ReorderTexts", SendMessageOptions.DontRequireReceiver);


					// StopCoroutine by name stops only coroutines that were started with the same
					// string name.
					StopCoroutine("setPitanje");
					StopCoroutine("MovePitanje");
					StopCoroutine("resumePitanje");
					ScoreText.text = scoreOnLevel.ToString();

					PlayerInfo.totalExpiriance += 200;
					PlayerInfo.expiriance += 200;
					expiriance.text = "+200exp";
					expiriance.transform.GetComponent<Animation>().Play();

					// The comparison is strict, so landing exactly on the threshold does not level
					// up. At most one level is gained per race, and the extra exp carries over.
					// Level 1 with 40 exp: 240 > 50, so exp becomes 190, prevLevelExp 50, level 2
					// (next threshold 300).
					if (PlayerInfo.expiriance > (PlayerInfo.level == 1 ? 50 : (PlayerInfo.prevLevelExp + (PlayerInfo.level - 1) * 50 + 200)))
					{
						PlayerInfo.expiriance -= (PlayerInfo.level == 1 ? 50 : (PlayerInfo.prevLevelExp + (PlayerInfo.level - 1) * 50 + 200));
						PlayerInfo.prevLevelExp = PlayerInfo.level == 1 ? 50 : (PlayerInfo.prevLevelExp + (PlayerInfo.level - 1) * 50 + 200);
						PlayerInfo.level++;
						MenuScript.achievments[1] = PlayerInfo.level;
						MenuScript.achievments[2] = PlayerInfo.level;
						MenuScript.achievments[3] = PlayerInfo.level;
						MenuScript.achievments[16] = PlayerInfo.level;
						{

							// Slot 17 is assigned before the Android call, so it is set even when
							// the bridge throws.
							try
							{
								MenuScript.achievments[17] = PlayerInfo.level;
								using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
								using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
									jo.Call("LevelUp", "LevelUp_" + PlayerInfo.level);
							}
							catch (Exception) { }
						}
					}
					// These keys are written whether or not a level was gained, so exp from a race
					// without a level-up is kept too.
					PlayerPrefs.SetInt("level", PlayerInfo.level);
					PlayerPrefs.SetInt("prevLevelExp", PlayerInfo.prevLevelExp);
					PlayerPrefs.SetInt("expiriance", PlayerInfo.expiriance);
					PlayerPrefs.SetInt("totalExpiriance", PlayerInfo.totalExpiriance);
					PlayerPrefs.Save();


					zvezdice.GetComponent<Animation>().enabled = true;
					zvezdice.GetComponent<Animation>().Play();
					// krajanimacija runs 3 s later and shows the end card once the star and
					// character animations have played.
					Invoke("krajanimacija", 3f);
					StopCoroutine("KarakterAnimator");
					Debug.Log("StopKarakterAnimator");
					// The victory pose is skipped while playingAdds is set; the victory sound
					// below still plays.
					if (!playingAdds)
						GameObject.Find("Karakter telo").GetComponent<Animation>().Play("karakter pobeda");
					if (MenuScript.soundOn)
						GameObject.Find("KarakterPobeda").GetComponent<AudioSource>().Play();

					// The clip is looked up on the first child three levels down, so player1 must
					// keep that hierarchy with an Animation component.
					player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Stop();
					player1.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play("Kraj Animacija");

				}
				else
				{
					// A loss during a shortcut question resumes the 4080-frame path animation from its saved place
					// and lowers the crossing, so the track finishes playing.
					if (PitanjeZaPrecicu)
					{
						totalFrames = 4080;
						StartCoroutine("resumePitanje", "Animacija Putanje");
						GameObject.Find("Raskrsnica").GetComponent<Animation>().Play("Raskrsnica se spusta");
					}

					try
					{

						using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
						using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
							activity.Call("GamesLost");
					}
					catch (Exception) { }

					if (MenuScript.soundOn)
						GameObject.Find("endGame").GetComponent<AudioSource>().Play();
					// lose marks this race as lost; kraj is set again here, as in the win branch.
					lose = true;

					kraj = true;


					StopCoroutine("setPitanje");
					StopCoroutine("MovePitanje");
					StopCoroutine("resumePitanje");

					PlayerInfo.totalExpiriance += 20;
					PlayerInfo.expiriance += 20;
					expiriance.text = "+20exp";
					expiriance.transform.GetComponent<Animation>().Play();
					// This uses the same threshold rule as a win, but with 20 exp. Level 1 with 35
					// exp gives 55 > 50, so exp becomes 5 and level becomes 2.
					if (PlayerInfo.expiriance > (PlayerInfo.level == 1 ? 50 : (PlayerInfo.prevLevelExp + (PlayerInfo.level - 1) * 50 + 200)))
					{
						PlayerInfo.expiriance -= (PlayerInfo.level == 1 ? 50 : (PlayerInfo.prevLevelExp + (PlayerInfo.level - 1) * 50 + 200));
						PlayerInfo.prevLevelExp = PlayerInfo.level == 1 ? 50 : (PlayerInfo.prevLevelExp + (PlayerInfo.level - 1) * 50 + 200);
						PlayerInfo.level++;
						if (MenuScript.soundOn)
							GameObject.Find("coinsZvuk").GetComponent<AudioSource>().Play();

						for (int i = 0; i < 5; i++)
						{
							// The five coin bursts are only 0.005 s apart, from 0.205 s to 0.225
							// s, so they fire almost together.
							Invoke("shootCoins", (0.2f + 0.005f * (i + 1)));
						}
						MenuScript.achievments[1] = PlayerInfo.level;
						MenuScript.achievments[2] = PlayerInfo.level;
						MenuScript.achievments[3] = PlayerInfo.level;
						MenuScript.achievments[16] = PlayerInfo.level;
						MenuScript.achievments[17] = PlayerInfo.level;

					}
					// Progress is saved whether or not a level was gained.
					PlayerPrefs.SetInt("coins", PlayerInfo.coins);
					PlayerPrefs.SetInt("level", PlayerInfo.level);
					PlayerPrefs.SetInt("prevLevelExp", PlayerInfo.prevLevelExp);
					PlayerPrefs.SetInt("expiriance", PlayerInfo.expiriance);
					PlayerPrefs.SetInt("totalExpiriance", PlayerInfo.totalExpiriance);
					PlayerPrefs.Save();
					// A lost race clears the score label, while a win shows scoreOnLevel.
					ScoreText.text = string.Empty;
					zvezdice.GetComponent<Animation>().Play();
					Invoke("krajanimacija", 3f);
					StopCoroutine("KarakterAnimator");
					Debug.Log("StopKarakterAnimator");
					if (!playingAdds)
						GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Izgubio");
					if (MenuScript.soundOn)
						GameObject.Find("KarakterIzgubio").GetComponent<AudioSource>().Play();

					if (winner == "player2")
					{
						GameObject.Find("p2plane").GetComponent<Renderer>().enabled = true;
						imePobednika = GameObject.Find("Player2Name").GetComponent<TextMesh>().text;
						player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Stop();
						player2.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play("Kraj Animacija");
					}
					if (winner == "player3")
					{
						GameObject.Find("p3plane").GetComponent<Renderer>().enabled = true;
						imePobednika = GameObject.Find("Player3Name").GetComponent<TextMesh>().text;
						player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Stop();
						player3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play("Kraj Animacija");
					}
					if (winner == "player4")
					{
						GameObject.Find("p4plane").GetComponent<Renderer>().enabled = true;
						imePobednika = GameObject.Find("Player4Name").GetComponent<TextMesh>().text;
						player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Stop();
						player4.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>().Play("Kraj Animacija");
					}
					GameObject.Find("KRAJ kartica").transform.Find("winnerName").GetComponent<Renderer>().enabled=true;
					GameObject.Find("KRAJ kartica").transform.Find("winnerName").GetComponent<TextMesh>().text = imePobednika;
				}
			}
		}
	}

	/// <summary>
	/// This casts from the "Main Camera" through screen point v, up to 200 units, and returns the
	/// first object hit, or null when nothing is hit.
	/// </summary>
	private GameObject RaycastFunct(Vector3 v)
	{
		Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward * 10);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 200))
		{
			// While profilOut is set, only the listed button names, or any name containing
			// "DugmeHelp", are returned; any other hit returns null as if nothing was touched.
			if (profilOut)
			{
				if (hit.transform.gameObject.name == "Dugme muzika" || hit.transform.gameObject.name == "Dugme sound" || hit.transform.gameObject.name == "Dugme main" || hit.transform.gameObject.name == "Dugme back profil"
					|| hit.transform.gameObject.name == "Dugme leaderboard" || hit.transform.gameObject.name == "Leaderbord pozadina" || hit.transform.gameObject.name=="Inapp dugme" || hit.transform.gameObject.name.Contains("DugmeHelp"))
					return hit.transform.gameObject;
				else
					return null;
			}
			return hit.transform.gameObject;
		}
		return null;
	}

	/// <summary>
	/// The player always sits in row P42, numbered MenuScript.pozicija, with rows above and below
	/// numbered around it. For pozicija 10 the rows read 7. through 12. namesList entries 0 to 4
	/// fill the other five rows in order, and every row shows the player's level.
	/// </summary>
	void krajanimacija()
	{
		GameObject.Find("KRAJ kartica").GetComponent<Animation>().Play("KRAJ");
		endCardShown = true;

		MenuScript.namesList = GetComponent<XMLParser>().retunrNamesTexts();

		// levelList is built as offsets from the player's level, with the last entry clamped at 0.
		// Level 5 gives "7", "6", "6", "5", "4"; level 1 gives "3", "2", "2", "1", "0".
		MenuScript.levelList[0] = (PlayerInfo.level + 2) + string.Empty;
		MenuScript.levelList[1] = (PlayerInfo.level + 1) + string.Empty;
		MenuScript.levelList[2] = (PlayerInfo.level + 1) + string.Empty;
		MenuScript.levelList[3] = (PlayerInfo.level) + string.Empty;
		MenuScript.levelList[4] = (Mathf.Clamp((PlayerInfo.level - 1), 0, 50000)) + string.Empty;


		GameObject.Find("P12").transform.Find("level").GetComponent<TextMesh>().text = "[" + PlayerInfo.level + "]";
		GameObject.Find("P12").transform.Find("name").GetComponent<TextMesh>().text = MenuScript.namesList[0];
		GameObject.Find("P12").transform.Find("Poz").GetComponent<TextMesh>().text = ((MenuScript.pozicija - 3) + ".");
		GameObject.Find("P22").transform.Find("level").GetComponent<TextMesh>().text = "[" + PlayerInfo.level + "]";
		GameObject.Find("P22").transform.Find("name").GetComponent<TextMesh>().text = MenuScript.namesList[1];
		GameObject.Find("P22").transform.Find("Poz").GetComponent<TextMesh>().text = ((MenuScript.pozicija - 2) + ".");
		GameObject.Find("P32").transform.Find("level").GetComponent<TextMesh>().text = "[" + PlayerInfo.level + "]";
		GameObject.Find("P32").transform.Find("name").GetComponent<TextMesh>().text = MenuScript.namesList[2];
		GameObject.Find("P32").transform.Find("Poz").GetComponent<TextMesh>().text = ((MenuScript.pozicija - 1) + ".");
		GameObject.Find("P42").transform.Find("level").GetComponent<TextMesh>().text = "[" + PlayerInfo.level + "]";
		GameObject.Find("P42").transform.Find("name").GetComponent<TextMesh>().text = PlayerInfo.name;
		GameObject.Find("P42").transform.Find("Poz").GetComponent<TextMesh>().text = ((MenuScript.pozicija) + ".");
		GameObject.Find("P52").transform.Find("level").GetComponent<TextMesh>().text = "[" + PlayerInfo.level + "]";
		GameObject.Find("P52").transform.Find("name").GetComponent<TextMesh>().text = MenuScript.namesList[3];
		GameObject.Find("P52").transform.Find("Poz").GetComponent<TextMesh>().text = ((MenuScript.pozicija + 1) + ".");
		GameObject.Find("P62").transform.Find("level").GetComponent<TextMesh>().text = "[" + PlayerInfo.level + "]";
		GameObject.Find("P62").transform.Find("name").GetComponent<TextMesh>().text = MenuScript.namesList[4];
		GameObject.Find("P62").transform.Find("Poz").GetComponent<TextMesh>().text = ((MenuScript.pozicija + 2) + ".");

		// The shown level is firstList[i] + clamp(level - firstList[i], 0, 100) + 2, i.e. the
		// larger of the two plus 2, capped at 100 above firstList[i]. For firstList "8": level 5
		// gives 10 and level 12 gives 14. int.Parse throws if an entry is not a number.
		GameObject.Find("MimiLevel2").GetComponent<TextMesh>().text = "[" + (int.Parse(MenuScript.firstList[0]) + Mathf.Clamp(PlayerInfo.level - int.Parse(MenuScript.firstList[0]), 0, 100) + 2) + "]";
		GameObject.Find("Mimi2").GetComponent<TextMesh>().text = MenuScript.firstNames[0];
		GameObject.Find("SaleLevel2").GetComponent<TextMesh>().text = "[" + (int.Parse(MenuScript.firstList[1]) + Mathf.Clamp(PlayerInfo.level - int.Parse(MenuScript.firstList[1]), 0, 100) + 2) + "]";
		GameObject.Find("Sale2").GetComponent<TextMesh>().text = MenuScript.firstNames[1];
		GameObject.Find("IlijaLevel2").GetComponent<TextMesh>().text = "[" + (int.Parse(MenuScript.firstList[2]) + Mathf.Clamp(PlayerInfo.level - int.Parse(MenuScript.firstList[2]), 0, 100) + 2) + "]";
		GameObject.Find("Ilija2").GetComponent<TextMesh>().text = MenuScript.firstNames[2];
	}

	/// <summary>
	/// Speed 1 and time 0 make the leaderboard clip replay forward from its start, even after it
	/// was reversed or left midway.
	/// </summary>
	private void playLeaderboard()
	{

		GameObject.Find("Leaderbord pozadina2").GetComponent<Animation>()["LeaderboardAnimacija"].speed = 1;
		GameObject.Find("Leaderbord pozadina2").GetComponent<Animation>()["LeaderboardAnimacija"].normalizedTime = 0;
		GameObject.Find("Leaderbord pozadina2").GetComponent<Animation>().Play("LeaderboardAnimacija");
	}
}
