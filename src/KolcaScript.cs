/*
 * Sets this object's mesh and movement clip from the vehicle state reported by the AuticScript on
 * its grandparent, which also holds the meshes.
 */
using UnityEngine;

public class KolcaScript : MonoBehaviour {
	private AuticScript autoParent;

	void Start(){
		// Cached in Start, so calling setCar or ChangeMesh before Start runs would find autoParent
		// null.
		autoParent = transform.parent.parent.GetComponent<AuticScript> ();
		// Layer 7 gives this clip priority over clips on lower layers when they play together.
		transform.GetComponent<Animation> () ["Promena Vozila"].layer = 7;
	}

	public void setCar(){
		transform.GetComponent<MeshFilter>().mesh = autoParent.auto;
	}

	public void ChangeMesh(){
		// Each of the four state strings picks one mesh and one clip. Any other state leaves the
		// mesh and the animation unchanged.
		if (autoParent.GetCurrentState () == "Avionce") {
			transform.GetComponent<MeshFilter>().mesh = autoParent.avion;
			transform.GetComponent<Animation> ().Play ("Avionce Move");
		}

		if (autoParent.GetCurrentState () == "Kola") {
			transform.GetComponent<MeshFilter>().mesh = autoParent.auto;
			transform.GetComponent<Animation> ().Play ("Kola Move");
		}

		if (autoParent.GetCurrentState () == "Brodic") {
			transform.GetComponent<MeshFilter>().mesh = autoParent.brod;
			transform.GetComponent<Animation> ().Play ("Brodic Move");
		}

		if (autoParent.GetCurrentState () == "Voz") {
			transform.GetComponent<MeshFilter>().mesh = autoParent.voz;
			transform.GetComponent<Animation> ().Play ("Voz Move");
		}
	}
}
