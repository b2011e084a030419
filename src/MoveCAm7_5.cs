/*
 * Ends a level with a cutscene once both linked buttons report alreadyActivated. On that step it
 * freezes both players and swaps the main camera for a movie camera instantiated in Start. It then
 * moves the movie camera 0.7 units per physics step toward a waypoint. Arrival starts a coroutine
 * chain: close the door, fade in the background sprite, play a shrug animation on both players,
 * fade the movie camera to black, and play this object's audio. Last, it saves destinationLevel
 * and hands it to the game manager with SesameEnd set to 2.
 */
using UnityEngine;
using System.Collections;

public class MoveCAm7_5 : MonoBehaviour {

	public GameObject Button01;
	public GameObject Button02;
	GameObject MovieCamera;
	GameObject MainCamera;
	Vector3 PosCheckPoint;
	public float speed;
	bool activation;
	bool switchCamera;
	public GameObject MovieCam;
	public int destinationLevel;
	public Camera MovieCamComp;
	public bool moveStart;
	public GameObject myDoor;
	public bool endMove = false;
	public GameObject CoordonneeWaypoint;
	public GameObject pA;
	public GameObject pB;
	Color myColor;
	public int frameNmbr;
	public GameObject MyBackGround;

	// Use this for initialization
	void Start () {

		moveStart = false;
		MainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		MovieCamera = Instantiate(this.MovieCam, MainCamera.transform.position , MainCamera.transform.rotation) as GameObject;
		MovieCamera.camera.active = false;
		
		
		MovieCamComp = MovieCamera.GetComponent<Camera> ();
		MovieCamComp.orthographicSize = 16;
		switchCamera = true;
		endMove = true;
		myColor = MyBackGround.gameObject.GetComponent<SpriteRenderer>().color;
		myColor.a = 0f;
		MyBackGround.gameObject.GetComponent<SpriteRenderer>().color = myColor;
	}
	
	void FixedUpdate () {
		if (pA == null || pB == null) {
			pA = GameObject.FindGameObjectWithTag ("pA");
			pB = GameObject.FindGameObjectWithTag ("pB");
		}
		if (Button01.GetComponent<Scr_Buttons>().alreadyActivated == true && Button02.GetComponent<Scr_Buttons>().alreadyActivated == true  && switchCamera == true)
		{
			pA.GetComponent<Character> ().onMovie = true;
			pB.GetComponent<Character> ().onMovie = true;
			pA.GetComponent<Character> ().yAxisValueForAnimation = 0;
			pB.GetComponent<Character> ().yAxisValueForAnimation = 0;
			pA.GetComponent<Character> ().speed = 0;
			pB.GetComponent<Character> ().speed = 0;
			MovieCamera.transform.position = MainCamera.transform.position;
			MainCamera.camera.active = false;
			MovieCamera.camera.active = true;
			// Clearing switchCamera makes the swap happen once; moveStart lets the next block
			// start moving the camera on this same step.
			switchCamera = false;
			moveStart = true;
		}
				if (Button01.GetComponent<Scr_Buttons>().alreadyActivated == true && Button02.GetComponent<Scr_Buttons>().alreadyActivated == true && moveStart == true && endMove == true)
				{
			MovieCamera.transform.position = Vector3.MoveTowards (MovieCamera.transform.position, CoordonneeWaypoint.transform.position, 0.7f);
			if(MovieCamera.transform.position == CoordonneeWaypoint.transform.position){
				// MoveTowards lands exactly on the waypoint, and clearing endMove here starts
				// CloseDoor only once.
				endMove = false;
				StartCoroutine("CloseDoor");
			}
		}
		
		
	}


	IEnumerator CloseDoor()
	{
		myDoor.GetComponent<Scr_Exit> ().Deactivate ();
		yield return new WaitForSeconds (2);
		StartCoroutine ("Alpha");
	}

	IEnumerator Alpha()
	{
		// Alpha rises from 1/frameNmbr to 1, one step per 0.15 s; frameNmbr 10 takes ten steps,
		// 1.5 s.
		for(float i= 1; i<=frameNmbr; i++){
			myColor.a = i/frameNmbr;
			MyBackGround.gameObject.GetComponent<SpriteRenderer>().color = myColor;
			yield return new WaitForSeconds (0.15f);
		}
		yield return new WaitForSeconds (0.5f);
		pA.GetComponent <Animator> ().Play ("Schrug");
		pB.GetComponent <Animator> ().Play ("Schrug");
		yield return new WaitForSeconds (1f);
		MovieCamera.GetComponent <CameraFade> ().StartFade(Color.black, 5);
		yield return new WaitForSeconds (2);
		gameObject.GetComponent<AudioSource>().Play ();
		yield return new WaitForSeconds (2);
		PlayerPrefs.SetInt ("LevelSave", destinationLevel);
		Scr_GameManager.Instance().LevelToLoad = destinationLevel;
		Scr_GameManager.Instance().SesameEnd = 2;
		
	}
}
