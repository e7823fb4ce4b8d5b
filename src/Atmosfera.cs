using UnityEngine;

/// <summary>
/// Empty component; attaching it adds no behaviour yet.
/// </summary>
public class Atmosfera : MonoBehaviour {


	// Use this for initialization
	void Awake () {

	}
	
	// Update is called once per frame
	void Update () {
	}
}
