/*
 * Runs a timed room sequence when both players stand in its trigger. Start opens doors 1 and 2 and
 * turns off both particle emitters. Once both players are inside, CloseTheDoor zooms the camera
 * in, closes doors 1 and 2, sprays particles for 2.5 seconds, then opens doors 3 and 4 and sets
 * retourNormalCam. After that, the first step on which either player has left returns the camera
 * to normal size at the backward zoom speed and disables the trigger collider, a single time.
 */
using UnityEngine;
using System.Collections;

public class TriggerEvent03Strat : MonoBehaviour {

	bool enterpA;
	bool enterpB;
	bool exitpA;
	bool exitpB;
	bool bothInside;
	bool retourNormalCam;
	bool alreadyDone;
	public GameObject Door01;
	public GameObject Door02;
	public GameObject Door03;
	public GameObject Door04;
	public GameObject MainCam;
	public GameObject MovieCam;
	public float vitesseZoomAvant;
	public float vitesseZoomArriere;
	public GameObject ParticuleSysShower01;
	public GameObject ParticuleSysShower02;
	ParticleSystem ParticulSyst01;
	ParticleSystem ParticulSyst02;
	// Use this for initialization
	void Start () {
		bothInside = false;
		Door01.GetComponent<Scr_Exit> ().Activate ();
		Door02.GetComponent<Scr_Exit> ().Activate ();
		ParticulSyst01 = ParticuleSysShower01.GetComponent<ParticleSystem> ();
		ParticulSyst02 = ParticuleSysShower02.GetComponent<ParticleSystem> ();
		ParticulSyst01.enableEmission = false;
		ParticulSyst02.enableEmission = false;
	}
	
	void FixedUpdate () {

		// The bothInside latch makes the sequence start once per entry of both players instead of on
		// every physics step.
		if (enterpA == true && enterpB == true && bothInside == false) {
			bothInside = true;
			Camera.main.GetComponent<Camdistance> ().VitesseZoom = vitesseZoomAvant;
			StartCoroutine ("CloseTheDoor");
		}

		if (exitpA == true || exitpB == true) {
			// Before retourNormalCam is set, a player leaving changes nothing here; alreadyDone
			// keeps the reset to one time even though the exit flags stay true.
			if(retourNormalCam == true && alreadyDone == false){
				bothInside = false;
				Camera.main.GetComponent<Camdistance> ().VitesseZoom = vitesseZoomArriere;
				Camera.main.GetComponent<Camdistance> ().RetourCloseToNormalF ();
				// With the collider off, no further enter or exit events arrive, so the flags keep
				// their last values.
				collider2D.enabled = false;
				alreadyDone = true;
			}
			
		}
	}
	
	void OnTriggerEnter2D(Collider2D c)
	{
		if(c.tag == "pA")
		{
			enterpA = true;
			exitpA = false;
		}
		if(c.tag == "pB")
		{
			enterpB = true;
			exitpB = false;
		}
	}	
	void OnTriggerExit2D(Collider2D c)
	{

		if(c.tag == "pA")
		{
			exitpA = true;
			enterpA = false;
		}
		if(c.tag == "pB")
		{
			exitpB = true;
			enterpB = false;
		}
	}

	IEnumerator CloseTheDoor()
	{
		retourNormalCam = false;
		Camera.main.GetComponent<Camdistance> ().VitesseZoom = vitesseZoomAvant;
		Camera.main.GetComponent<Camdistance> ().ZoomForwardLvl_13 ();
		Debug.Log ("Animation Spray");
		yield return new WaitForSeconds (0.05f);
		Door01.GetComponent<Scr_Exit> ().Deactivate ();
		Door02.GetComponent<Scr_Exit> ().Deactivate ();
		yield return new WaitForSeconds (0.5f);
		ParticulSyst01.enableEmission = true;
		ParticulSyst02.enableEmission = true;
		yield return new WaitForSeconds (2.5f);
		ParticulSyst01.enableEmission = false;
		ParticulSyst02.enableEmission = false;
		retourNormalCam = true;
		Door03.GetComponent<Scr_Exit> ().Activate ();
		Door04.GetComponent<Scr_Exit> ().Activate ();
		yield return null;
	}
}
