/*
 * Turns this object each frame to face the first child of "Nosi animaciju Putanje", or the
 * transform given to RecivMsg; a transform at world origin switches back to the default target.
 */
using UnityEngine;

public class FollowScript : MonoBehaviour {

	public GameObject plejer;
    public Transform zoom;
    public bool zooming = false;

    void Start () {
		plejer = GameObject.Find("Nosi animaciju Putanje").transform.GetChild(0).gameObject;
	}
	
	void Update () {
        if (!zooming)
        {
            transform.LookAt(plejer.transform);
        }else
        {
            transform.LookAt(zoom);
        }
	}
    public void RecivMsg(Transform zoomTo)
    {
        if(zoomTo.position!=Vector3.zero)
        {
            zooming = true;
            zoom = zoomTo;
        }else
        {
            zooming = false;
        }
    }
}
