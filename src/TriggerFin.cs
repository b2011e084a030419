/*
 * Trigger that acts once both players have entered, depending on which flags are set.
 * followCharacter or mvtCamera switch the linked scr_EventFin between following the players and
 * moving to nextCheckPoint, then deactivate this object. lanceGlish starts a glitch animation on
 * the background and, after 5 seconds, saves destinationLevel, stops the game manager's music and
 * sets SesameEnd to 2.
 */
using UnityEngine;
using System.Collections;

public class TriggerFin : MonoBehaviour {
	public GameObject MyEvent;
	public bool followCharacter;
	public bool mvtCamera;
	public GameObject nextCheckPoint;
	private bool oneTime = true;
	public bool lanceGlish;
	public int destinationLevel;
	public GameObject MyBackground;
	private Animator Anim;
	bool enterpA;
	bool enterpB;
	
	
	
	
	// Use this for initialization
	void Start () {
		if (MyBackground != null) {
			Anim = MyBackground.gameObject.GetComponent<Animator> ();
		
		}
	}
	
	
	void FixedUpdate () {
		
		if (enterpA == true && enterpB == true && followCharacter == true) {
			MyEvent.GetComponent<scr_EventFin>().isFollowingCharacter = true;
			MyEvent.GetComponent<scr_EventFin>().isMvmCam = false;
			gameObject.SetActive(false);
		}

		if (enterpA == true && enterpB == true && mvtCamera == true) {

			
			MyEvent.GetComponent<scr_EventFin>().isFollowingCharacter = false;
			MyEvent.GetComponent<scr_EventFin>().isMvmCam = true;
			MyEvent.GetComponent<scr_EventFin>().CoordonneeWaypoint = nextCheckPoint.transform.position;
			gameObject.SetActive(false);
		}
		if (enterpA == true && enterpB == true && lanceGlish == true  && oneTime == true) {
			Debug.Log("lanceEvent");
			// Clearing oneTime keeps later steps, where both flags are still true, from starting
			// the glitch again.
			oneTime = false;
			StartCoroutine ("LaunchGlitch");
		}
		
		
	}
	/// <summary>
	/// There is no exit handler, so a player who has entered counts as inside from then on.
	/// </summary>
	void OnTriggerEnter2D(Collider2D c)
	{
		if(c.tag == "pA")
		{
			Debug.Log ("enterpA");
			enterpA = true;
		}
		if(c.tag == "pB")
		{
			Debug.Log ("enterpB");
			enterpB = true;
		}
		
	}
	IEnumerator LaunchGlitch()
	{
		Debug.Log("lanceglitch");
		Anim.SetBool("isGlitching", true);
		yield return new WaitForSeconds (5);
		PlayerPrefs.SetInt ("LevelSave", destinationLevel);
		Scr_GameManager.Instance().LevelToLoad = destinationLevel;
		Scr_GameManager.Instance().musicComp.gameObject.GetComponent<AudioSource>().Stop();
		Scr_GameManager.Instance().SesameEnd = 2;
	}
}
