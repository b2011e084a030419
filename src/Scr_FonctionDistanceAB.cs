/*
 * Turns the distance between the two players into a danger state. Every fixed step it sets
 * ColorState and the Animator's "State" to 2 when they are too close or too far, 1 for the two
 * middle bands and 0 for the safe band. State 2 starts DeathTimer, and any other band cancels it.
 * If the timer runs out, the game manager kills both players. pA and pB are first found by tag,
 * then replaced through PA and PB when the manager spawns the players.
 */
using UnityEngine;
using System.Collections;

public class Scr_FonctionDistanceAB : MonoBehaviour 
{

	public float Timer = 3;

	private Vector2 personnageA;
	private Vector2 personnageB;
	private float distanceAB;
	/// <summary>
	/// The else-if chain tests the thresholds in this order, so they must rise: rougeProche ≤
	/// jauneProche ≤ vert ≤ jauneLoin. For example, with 1, 2, 5, 8 a distance of 6 falls in the
	/// jauneLoin band, which gives state 1.
	/// </summary>
	public float rougeProche;
	public float jauneProche;
	public float vert;
	public float jauneLoin;

	private GameObject pA;
	private GameObject pB;

	public AudioClip CalmBeep;
	public AudioClip MediumBeep; 
	public AudioClip FastBeep; 
	public AudioClip bombDefuse; 

	private bool coroutineStarted;
	public int ColorState;
	
	private Animator Anim;
	
	private bool isDead;
	
	// Use this for initialization
	void Start () 
	{
		pA = GameObject.FindGameObjectWithTag("pA");
		pB = GameObject.FindGameObjectWithTag("pB");
	}



	void FixedUpdate () 
	{
		SetPlayerABPosition();
		
		Anim = gameObject.GetComponent<Animator>();

		// DeathTimer sets coroutineStarted before its first yield, so the flag is already true
		// when this method returns, and the timer is not restarted on later steps.
		if(distanceAB <= rougeProche)
		{
			if(!coroutineStarted)
			StartCoroutine("DeathTimer");


			Anim.SetInteger("State", 2);
			ColorState = 2;
		}
		else if(distanceAB <= jauneProche)
		{
			// Stopping the timer and clearing the flag means that re-entering a red band starts a
			// fresh, full countdown of Timer seconds.
			StopCoroutine("DeathTimer");
			coroutineStarted = false;
			Anim.SetInteger("State", 1);
			ColorState = 1;
		}
		else if(distanceAB <= vert)
		{
			StopCoroutine("DeathTimer");
			coroutineStarted = false;
			Anim.SetInteger("State", 0);
			ColorState = 0;
		}
		else if(distanceAB <= jauneLoin)
		{
			StopCoroutine("DeathTimer");
			coroutineStarted = false;
			Anim.SetInteger("State", 1);
			ColorState = 1;
		}
		else
		{
			if(!coroutineStarted && distanceAB > jauneLoin)
			StartCoroutine("DeathTimer");
			Anim.SetInteger("State", 2);
			ColorState = 2;
		}
	}



	private void SetPlayerABPosition ()
	{
		// If either player is missing, distanceAB keeps its previous value, which is 0 before the
		// first measurement.
		if(pA != null && pB != null)
		{
			// Assigning the Vector3 positions to Vector2 fields drops z, so the distance is
			// measured in the XY plane only.
			personnageA = pA.transform.position;
			personnageB = pB.transform.position;

			distanceAB = DistanceAB (personnageA, personnageB);
		}

	}



	private float DistanceAB (Vector2 positionPersonnageA, Vector2 positionPersonnageB)
	{
		personnageA = positionPersonnageA;
		personnageB = positionPersonnageB;

		return Vector2.Distance (personnageA, personnageB);
	}

	public bool IsDead
		{
			get { return isDead; }
			set { isDead = value; }
		}

	public GameObject PA
	{
		get	{		return pA;	}
		set {		pA = value;	}
	}

	public GameObject PB
	{
		get	{		return pB;	}
		set {		pB = value;	}
	}
	
	IEnumerator DeathTimer()
	{		
		coroutineStarted = true;
		yield return new WaitForSeconds(Timer);
		
		// isDiying is already true when another death or a teleport is under way, so the bomb does
		// not start a second death sequence.
		if (!Scr_GameManager.Instance().isDiying)
		{
			Scr_GameManager.Instance().PlayerABDead(2f, "ExplosionP1", "ExplosionP2", "bimBadaBoom");
		}
	}
			
	void SilentBeep()
	{
		audio.Stop();
	}

	void CalmBeepFunction()
	{
		
		audio.PlayOneShot(CalmBeep);
	}

	void FastBeepFunction()
	{
		
		audio.PlayOneShot(FastBeep);
	}

	void BombDefuse()
	{
		audio.PlayOneShot(bombDefuse);
	}
}
