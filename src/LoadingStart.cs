/*
 * Plays "Loading" only while "Loading start 1" has positive speed.
 */
using UnityEngine;

public class LoadingStart : MonoBehaviour {
	public void PlayLoading(){
		if (GetComponent<Animation> () ["Loading start 1"].speed > 0) {
			GetComponent<Animation>().Play("Loading");
		}
	}
}
