/*
 * Hides the winner name and text on "KRAJ kartica" and shows the pickReward and shareFace
 * renderers, changing what the card displays.
 */
using UnityEngine;

public class flipkartica : MonoBehaviour {

    public void flipKartice()
    {
        GameObject.Find("KRAJ kartica").transform.Find("winnerName").GetComponent<Renderer>().enabled = false;
        GameObject.Find("KRAJ kartica").transform.Find("winnertext").GetComponent<Renderer>().enabled = false;
        GameObject.Find("pickReward").GetComponent<Renderer>().enabled = true;
        GameObject.Find("shareFace").GetComponent<Renderer>().enabled = true;
    }
}
