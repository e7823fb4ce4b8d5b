/*
 * Plays animation clips on the object named "Karakter telo" and, only when MenuScript.soundOn is
 * set, sounds on other named objects. Every target is looked up with GameObject.Find at call time,
 * so those objects must be present in the scene.
 */
using UnityEngine;
using System.Collections;

public class KarakterAnimacije : MonoBehaviour {
	public void PlayIdle(){
		GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter idle 1");
	}

	public void PlayAchivementsIdle(){
		GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter achievements idle");
		if (MenuScript.soundOn) {
			GameObject.Find ("KarakterRazmislja").GetComponent<AudioSource> ().Play ();	
		}
	}

	public void PlayOptionsIdle(){
		GameObject.Find("Karakter telo").GetComponent<Animation>().Play("Karakter options facebook");
		if(MenuScript.soundOn){
			// Started by string name so that stopHm's StopCoroutine with the same string can stop
			// the sound, which repeats every three seconds.
			StartCoroutine("FaceWithDeley");	
		}
	}

	public void stopHm(){
		StopCoroutine ("FaceWithDeley");
	}

	IEnumerator FaceWithDeley(){
		while (true) {
			GameObject.Find ("KarakterPlayDugme").GetComponent<AudioSource> ().Play ();
			yield return new WaitForSeconds (3f);
		}
	}

	public void banerIdle(){
		// With a speed of zero or below for "Dolaze kolica", the idle clip does not start.
		if (transform.GetComponent<Animation> ()["Dolaze kolica"].speed > 0) {
			transform.GetComponent<Animation> ().Play("Baner idle");
		}
	}
}
