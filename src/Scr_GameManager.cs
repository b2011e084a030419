/*
 * Coordinates each scene and is reached through the static Instance(). Awake records the instance
 * and finds or creates the "Music" object. Start lifts the two spawn points, caches their
 * positions, finds the bomb and spawns both players, then hands them to the bomb and to the
 * Camdistance camera. Other scripts share state through isDiying, theyShouldSnap, SesameEnd and
 * LevelToLoad. When SesameEnd reaches 2, FixedUpdate switches the music for some levels and loads
 * LevelToLoad. PlayerABDead plays the death animations, destroys both players and reloads the
 * current scene after the same delay.
 */
using UnityEngine;


public class Scr_GameManager : MonoBehaviour
{
	public Transform playerStartA;
	public Transform playerStartB;
	
	public GameObject cam;
	
	private Camdistance camComp;
	
	private Vector2 playerStartAposition;
	private Vector2 playerStartBposition;

	public bool isDiying;

	private GameObject playerA;
	private GameObject playerB;
	
	public GameObject prePlayerA;
	public GameObject prePlayerB;

	public GameObject preMusic;
	private GameObject music;
	public MusicStay musicComp;
	public Scr_FonctionDistanceAB preBomb;

	/// <summary>
	/// Set in Awake, so Instance() returns null until a manager has awakened, and the last manager
	/// to awaken replaces any earlier one.
	/// </summary>
	private static Scr_GameManager instance;
	
	private bool oneTimeRespawn;

	public bool theyShouldSnap;
	/// <summary>
	/// Raised by the teleport pads as players arrive and lowered as they leave. MoveCamera sets it
	/// straight to 2. FixedUpdate loads a level whenever it equals 2.
	/// </summary>
	private int sesameEnd = 0;
	private int levelToLoad;

	private Scr_GameManager()
	{
	}

	public static Scr_GameManager Instance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		// A "Music"-tagged object already in the scene is reused; a new one is made from preMusic
		// only if none exists.
		music = GameObject.FindGameObjectWithTag("Music");
		if(!music)
			{
			music = Instantiate(preMusic) as GameObject;
			}
	}

   void Start()
   {
		musicComp = music.GetComponent<MusicStay>();
	  camComp = cam.GetComponent<Camdistance>();
	  
	playerStartA = GameObject.Find("Pre_PlayerStartA").GetComponent<Transform>();
	playerStartB = GameObject.Find("Pre_PlayerStartB").GetComponent<Transform>();
	// Translate moves 1.25 units along each marker's own up axis before the positions are cached,
	// so both players spawn above their markers.
	playerStartA.Translate(new Vector3(0,1.25f,0));
	playerStartB.Translate(new Vector3(0,1.25f,0));
      preBomb = GameObject.Find("Pre_Bomb").GetComponent<Scr_FonctionDistanceAB>();
	playerStartAposition = playerStartA.position;
	playerStartBposition = playerStartB.position;
      
	SpawnPlayerAB();
   }

   void FixedUpdate()
   {
      if(sesameEnd == 2)
	  {
		// Only levels 4, 12, 16 and 20 change the track, to tracks 1 through 4. Any other level
		// index keeps the current music.
		switch (levelToLoad)
		  {
			  case 4 :
				  musicComp.ChangeMusic(1);
				  break;
			  case 12 :
				  musicComp.ChangeMusic(2);
				  break;
			  case 16 :
				  musicComp.ChangeMusic(3);
				  break;
			  case 20 :
				  musicComp.ChangeMusic(4);
				  break;
			  default :
				  break;
		  }	
		Application.LoadLevel(levelToLoad);
	  }
   }


	void SpawnPlayerAB()
   	{
		// Runs only when both players are absent. It also clears isDiying, so the bomb and the
		// teleports are active again.
		if(playerA == null && playerB == null)
   		{
      			playerA = Instantiate (prePlayerA, playerStartAposition, playerStartA.rotation) as GameObject;
				
      			preBomb.PA = playerA;
				playerB = Instantiate (prePlayerB, playerStartBposition, playerStartB.rotation) as GameObject;
      			preBomb.PB = playerB;
      			
				camComp.Perso1 = playerA;
				camComp.Perso2 = playerB;
				isDiying = false;
   		}
	}


	void ResetLevel(float time)
	{
		Debug.Log("Reset Niveau");
	}
	
	
	public void PlayerABDead(float time, string animMortP1, string animMortP2, string causeOfDeath)
	{
		isDiying = true;
		// A "Fall" death animation sets that player's sortingOrder to -1, which draws it behind
		// sprites with a higher order in its sorting layer.
		if(animMortP1 == "FallP1")
		{
			playerA.renderer.sortingOrder = -1;
		}
		if(animMortP2 == "FallP2")
		{
			playerB.renderer.sortingOrder = -1;
		}
      	playerA.GetComponent<Animator>().Play(animMortP1);
		
      	playerB.GetComponent<Animator>().Play(animMortP2);
      
		
		
      	// Both players are destroyed after the same delay that triggers the scene reload below.
      	Destroy(playerA.gameObject,time);
      	Destroy(playerB.gameObject,time);
      	
		// Invoke calls by name, with no arguments, after time seconds; it reloads the scene that
		// is currently loaded.
		Invoke("ResetLevel", time);
	}
	
	void ResetLevel()
   	{
      	Application.LoadLevel(Application.loadedLevel);
   	}

	public GameObject PlayerA 
	{
		get { return playerA;}
		set { playerA = value; }
	}
    
	public GameObject PlayerB
	{
		get { return playerB;}
		set { playerB = value; }
	}

	public int SesameEnd
	{
		get { return sesameEnd;}
		set { sesameEnd = value; }
	}

	public int LevelToLoad
	{
		get {return levelToLoad;}
		set {levelToLoad = value;}
	}

	public GameObject Music 
	{
		get { return music;}
		set { music = value;}
	}
}
