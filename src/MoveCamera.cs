/*
 * Flies a spawned movie camera from the main camera's position to a checkpoint once Activation
 * turns true, then asks the game manager to load the next level. Start clones MovieCam at the main
 * camera and keeps it inactive. FixedUpdate swaps the active camera, moves the clone toward
 * MyCheckPointCamera and, on arrival, saves destinationLevel and starts WaitForTitle. After
 * timeTitle seconds, WaitForTitle sets the manager's LevelToLoad and SesameEnd.
 */
using UnityEngine;
using System.Collections;

public class MoveCamera : MonoBehaviour 
{
	public GameObject MyCheckPointCamera;
	public GameObject MyTrigger;
	private GameObject MovieCamera;
	private GameObject MainCamera;
	
	private Vector3 PosCheckPoint;
	public float speed;
	
	private bool activation;
	private bool endMove;
	private bool switchCamera;
	public GameObject MovieCam;
	public int destinationLevel;

	public float timeTitle;

	public Camera MovieCamComp;
	public GameObject MyBackGround;

	/// <summary>
	/// TriggerIn and TeleportNv3 set this to true; after Start, nothing in this class sets it back
	/// to false.
	/// </summary>
	public bool Activation
	{
		get { return activation; }
		set { activation = value; }
	}
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () 
	{

		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		MovieCamera = Instantiate(MovieCam, MainCamera.transform.position, MainCamera.transform.rotation) as GameObject;

		MovieCamera.camera.active = false;
		MovieCamComp = MovieCamera.GetComponent<Camera>();
		MovieCamComp.orthographicSize = 20;

		activation = false;
		endMove = false;
		switchCamera = true;
	}

	void FixedUpdate () 
	{	
		// switchCamera starts true and is cleared here, so the camera swap and the unparenting of
		// MyBackGround happen on the first activated step only.
		if(activation && switchCamera)
		{
			MovieCamera.transform.position = MainCamera.transform.position;
			MyBackGround.transform.parent = null;
			MainCamera.camera.active = false;
			MovieCamera.camera.active = true;
			switchCamera = false;
		}
		
		if(activation && !endMove)
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so speed 10 at a 0.02 s step
			// moves 0.2 units per step. MoveTowards never overshoots, so the exact equality test
			// below is eventually met.
			float step = speed * Time.deltaTime;
			MovieCamera.transform.position = Vector3.MoveTowards(MovieCamera.transform.position, MyCheckPointCamera.transform.position, step);
			
			if(MovieCamera.transform.position == MyCheckPointCamera.transform.position)
			{
				PlayerPrefs.SetInt("LevelSave", destinationLevel);

				// endMove stops the flight, so the coroutine is started only once.
				endMove = true;
				StartCoroutine("WaitForTitle");
			}
		}
	}

	IEnumerator WaitForTitle()
			{
			yield return new WaitForSeconds(timeTitle);
			// Sets SesameEnd to 2, so the GameManager loads destinationLevel.
			Scr_GameManager.Instance().LevelToLoad = destinationLevel;
			Scr_GameManager.Instance().SesameEnd = 2;
			}

}
