/*
 * Awake fixes the object's name; ReciveJar parses its string as an int and sends it to AnimInApp
 * on "Main Camera".
 */
using UnityEngine;

public class GetJarReciverManager : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
		name = "GetJarReciverManager";
	}

	public void ReciveJar (string messageJar)
	{
		Debug.Log ("********************************** OriginalJar - " + messageJar + "********************************** ");
	
		GameObject.Find ("Main Camera").SendMessage ("AnimInApp", int.Parse (messageJar));

	}

}
