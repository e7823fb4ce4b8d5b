/*
 * Places its parent at one of two fixed positions depending on whether the "Inapp Dolazi" clip
 * runs forward or in reverse, and after a forward run switches to the "Inapp Idle" clip and plays
 * "zavesa spusta" on "saloni kolica3" from its midpoint.
 */
using UnityEngine;
using System.Collections;

public class IdleCica : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    public void Otvaranje()
    {
        // Positive speed means forward: the energy fill holder is collapsed and the parent moves
        // in, at a z that differs for Menu.
        if (this.GetComponent<Animation>()["Inapp Dolazi"].speed > 0)
        {
            GameObject.Find("fillEnergyHolder").transform.localScale = Vector3.zero;
            if(Application.loadedLevelName=="Menu")
            {
                this.transform.parent.position = new Vector3(76.96434f, 198.6888f, -13.82921f); 
            }else
            {
                this.transform.parent.position = new Vector3(76.96434f, 198.6888f, -38.63802f); 
            }
         
        }
        else
        {
            this.transform.parent.position = new Vector3(180.21687f,197.349f,-13.82921f);
        }
    }
    public void Zatvaranje()
    {
       this.transform.parent.position = new Vector3(180.21687f, 197.349f, -13.82921f);
    }
    void PlayAnim()
    {
		// Objects whose name contains "nergi" never start the idle.
		if (!this.name.Contains("nergi") && this.GetComponent<Animation>()["Inapp Dolazi"].speed > 0)
        {
            this.transform.GetComponent<Animation>().Play("Inapp Idle");
            StartCoroutine(saloniAnim());
        }
    }
	IEnumerator saloniAnim()
	{
		yield return new WaitForSeconds(0.1f);
		

		GameObject.Find("saloni kolica3").GetComponent<Animation>()["zavesa spusta"].normalizedTime = 0.5f;
		GameObject.Find("saloni kolica3").GetComponent<Animation>()["zavesa spusta"].speed = 1f;
		GameObject.Find("saloni kolica3").GetComponent<Animation>().Play("zavesa spusta");
		
		yield return new WaitForSeconds(0.1f);
	}
}
