/*
 * Orbits the camera rig around its pivot in one of two modes. When following, LateUpdate eases the
 * rig's rotation toward the follow object's rotation and its first child toward a fixed local
 * offset. Otherwise, mouse drags turn the rig with decaying momentum and a clamped pitch. Follow
 * targets are changed by sending "RecivMsg" with a Transform to the follow object. At start, a
 * coroutine waits for the intro animation before switching cameras and asking Manager to wait for
 * players.
 */
using UnityEngine;
using System.Collections;

public class CameraScript : MonoBehaviour {

	bool followPlayer = true;
	bool sceneIsReady = true;
	public GameObject follow;
	public GameObject plejer;
	float timer;
	bool zoomToPlace;
	public GameObject zoomToWhere;
	public GameObject atmosfera;

	float forceX, forceY, StartX, StartY, EndX, EndY,aspectRatio;
	Vector3 defView;
	bool deselectOnClick;
	bool followerYesNo;



	bool dualPinch;

	void Start () {
		sceneIsReady = true;
		defView = new Vector3(0f,0f,9.62f);
		// Computed once; later window resizes do not update it. Drag deltas are divided by it.
		aspectRatio = (float)Screen.width / Screen.height;
		StartCoroutine("WaitForPlayers2");
	}

	/// <summary>
	/// Polls once per frame until the "Intro" animation stops. It then enables the rig's camera,
	/// disables the intro camera and the sky renderer, and waits 0.2 s before calling
	/// Manager.WaitForPlayers and hiding the loading picture.
	/// </summary>
	IEnumerator WaitForPlayers2(){
		sceneIsReady = true;
		while(GameObject.Find("Intro").GetComponent<Animation>().isPlaying)
		{
			yield return null;

		}
		//Poziva se kada je animacija zavrsena
		Time.timeScale=1;
		transform.GetChild(0).GetChild(0).GetComponent<Camera>().tag="MainCamera";
		transform.GetChild(0).GetChild(0).GetComponent<Camera>().enabled=true;
		GameObject.Find("Intro").transform.Find("Camera").GetComponent<Camera>().enabled=false;
		GameObject.Find("Plavo nebo").GetComponent<Renderer>().enabled=false;
		yield return new WaitForSeconds(0.2f);

		GameObject.Find("Main Camera").GetComponent<Manager>().WaitForPlayers();
		GameObject.Find("loadingPicture").GetComponent<Renderer>().enabled=false;
	}
	public void FollowPlayerYes()
	{
		followPlayer = true;
		if(followPlayer)
		{
			zoomToWhere.transform.position= Vector3.zero;
			follow.SendMessage("RecivMsg",zoomToWhere.transform);
		}
	}
	public void FollowPlayerNo()
	{
		followPlayer = false;
	}
	public void LookAtEnd()
	{
		followPlayer=true;
		follow.SendMessage("RecivMsg",GameObject.Find("Kraj").transform);
	}

	/// <summary>
	/// Arms deselectOnClick, so the next mouse press drops this target and sends the origin-placed
	/// zoomToWhere instead.
	/// </summary>
	public void FollowSomePlayer(Transform t){

		followPlayer = true;
		deselectOnClick=true;
		follow.SendMessage("RecivMsg",t);
	}

	void funk2(){
		followPlayer = true;
	}
	/// <summary>
	/// Each frame moves 20% of the remaining distance and 12% of the remaining rotation. The
	/// approach is exponential and tied to frame rate, not to time.
	/// </summary>
	void LateUpdate() {
		if(followPlayer){
			transform.GetChild(0).localPosition = Vector3.Lerp(transform.GetChild(0).localPosition,defView,0.2f);
			transform.rotation = Quaternion.Slerp(transform.rotation,follow.transform.rotation,0.12f);
		}

	}

	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			if(deselectOnClick)
			{
				deselectOnClick=false;
				followPlayer = false;
				zoomToWhere.transform.position= Vector3.zero;
				follow.SendMessage("RecivMsg",zoomToWhere.transform);
			}
			if(Input.mousePosition.x<Screen.width*0.1f && Input.mousePosition.y>Screen.height*0.9f)
			{
			}
		}
		

		// While following, the free-orbit code below is skipped entirely, so drag forces stay
		// frozen until following ends.
		if(followPlayer){
			return;
		}


		if(Input.touchCount==0 && dualPinch)
		{
			dualPinch = false;
		}


//---------------------------------------------------------------------------------------------//
		//									Tap
		//---------------------------------------------------------------------------------------------//
		if (Input.GetMouseButtonDown(0))
		{
			forceX = forceY = 0f;
			StartY = EndY = Input.mousePosition.y;
			StartX = EndX = Input.mousePosition.x;
		} else  if (Input.GetMouseButtonUp(0))
		{
			StartX =StartY = EndX = EndY = 0f;
			if(timer ==0)
			{

				timer = Time.time;
				zoomToPlace=false;
			} else if (timer+0.6f>=Time.time)
			{
				timer=0;
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition+Vector3.forward*10);
				
				if (Physics.Raycast(ray, out hit, 100.0f) && hit.transform.name == "Object02")
				{
				}
			} else 
			{
				zoomToPlace=false;
			}

			if(timer+0.7f<Time.time)
			{
				timer=0;
			}
		}else if (Input.GetMouseButton(0) && !zoomToPlace)
		{
			
			EndY = Input.mousePosition.y;
			// Pixel delta since the last frame, scaled by aspect ratio. For example, at 1920×1080
			// (ratio about 1.78), a 178-pixel vertical drag gives forceY of about 100, which
			// rotates the rig 5 degrees that frame.
			forceY = (StartY - EndY)/aspectRatio;
			StartY = EndY;
			EndX = Input.mousePosition.x;
			forceX = (StartX - EndX)/aspectRatio;
			StartX = EndX;
		}
		// Euler x is reported in 0–360. Pitch from 0 to 90 may not pass 65 when forceY is
		// negative, and values of 90 and above (upward tilt) may not drop below 310 when forceY is
		// positive. Together these clamp pitch to roughly -50 to 65 degrees.
		if(transform.rotation.eulerAngles.x <90f)
		{
			if(transform.rotation.eulerAngles.x >65 && forceY <0)
			{
				forceY=0;
			}
		}
		else
		{
			if(transform.rotation.eulerAngles.x <310 && forceY >0)
			{
				forceY=0;
			}
		}
		if(!zoomToPlace)
		{
			// Roll is zeroed before and after the local Rotate so that pitch and yaw never add up
			// into a tilt. The forces then decay by 10% per frame, giving momentum after release.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,0);
			transform.Rotate (-forceY/20,-forceX/20,0);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,0);
			forceY = forceY*0.9f;
			forceX = forceX*0.9f;
		}
		else
		{
				transform.rotation = Quaternion.Slerp(transform.rotation,follow.transform.rotation,0.12f);
			
		}
	}
}
