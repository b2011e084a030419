/*
 * Replaces the main camera with an instantiated movie camera at size 16 and moves it in one of two
 * modes set by TriggerFin. It either follows the players' vertical midpoint or heads toward
 * CoordonneeWaypoint, both by at most 0.05 units per physics step. Each step it also keeps
 * MyBackground 8 units below the movie camera at z 10. camIsMoving reports whether the follow
 * target's height changed since the previous step.
 */
using UnityEngine;

public class scr_EventFin : MonoBehaviour {
	
	GameObject MovieCamera;
	
	Camera MovieCamComp;

	GameObject MainCamera;
	Vector3 PosCheckPoint;
	public Vector3 CamPosLastFrame;
	public float speed;
	bool activation;
	bool endMove;
	bool switchCamera;
	public GameObject MovieCam;
	public int destinationLevel;
	public float timeTitle;
	public bool camIsMoving;
	public bool isMvmCam;
	public bool isFollowingCharacter; 
	public GameObject StartTrigger;
	public GameObject Perso1;
	public GameObject Perso2;
	float Distance;
	float CamPlacex;
	float CamPlacey;
	Vector3 CamPos;
	public Vector3 CoordonneeWaypoint;
	public GameObject MyBackground;
	Vector3 BackgroundPos;
	private float BackgroundMoveY;
	// Use this for initialization
	void Start () {
		MainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		MainCamera.camera.active = false;
		MovieCamera = Instantiate(MovieCam, MainCamera.transform.position, MainCamera.transform.rotation) as GameObject;
		MovieCamComp = MovieCamera.GetComponent<Camera> ();
		MovieCamComp.active = true;
		MovieCamComp.orthographicSize = 16;
		isMvmCam = false;
		isFollowingCharacter = false;
		
		
	}
	
	void FixedUpdate () {
		// The players may spawn after Start, so they are looked up here; X is fixed from their
		// midpoint then, and only Y is updated later.
		if (Perso1 == null || Perso2 == null) {
			Perso1 = GameObject.FindGameObjectWithTag ("pA");
			Perso2 = GameObject.FindGameObjectWithTag ("pB");
			CamPlacex = (Perso1.transform.position.x + Perso2.transform.position.x)/2;
			CamPos.x = CamPlacex;
		}
		if (isFollowingCharacter == true) {
			CamPlacey = (Perso1.transform.position.y + Perso2.transform.position.y)/2;
			// CamPosLastFrame keeps the target from before this step's y update, so camIsMoving is
			// true only when the midpoint's height changed.
			CamPosLastFrame = CamPos; 
			CamPos.y = CamPlacey;
			CamPos.z = -20;
			BackgroundPos = MovieCamera.transform.position;
			BackgroundPos.y = MovieCamera.transform.position.y;
			MyBackground.transform.position = BackgroundPos;
			MovieCamera.transform.position = Vector3.MoveTowards (MovieCamera.transform.position, CamPos, 0.05f);
			
			if (CamPos != CamPosLastFrame) {
				camIsMoving = true;
			} else {
				camIsMoving = false;
			}
		}
		
		if(isMvmCam == true){
			MovieCamera.transform.position = Vector3.MoveTowards (MovieCamera.transform.position, CoordonneeWaypoint, 0.05f);
			CamPlacey = MovieCamera.transform.position.y;
			CamPos.y = CamPlacey;
			CamPos.z = -20;
		}
		
		// This runs after either mode, so the background's y and z always come from here; its x
		// matches the camera's only when follow mode copied it above.
		BackgroundPos = MyBackground.transform.position;
		BackgroundPos.y = MovieCamera.transform.position.y - 8;
		BackgroundPos.z = 10;
		MyBackground.transform.position = BackgroundPos;
	}

	
	public bool Activation {
		get {
			return activation;
		}
		set {
			activation = value;
		}
	}



}
