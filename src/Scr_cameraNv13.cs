/*
 * Tracks whether pA and pB are inside this trigger and drives the main camera's Camdistance zoom
 * from FixedUpdate. The trigger callbacks only set flags. FixedUpdate zooms backward once both
 * characters are in, and zooms forward again when either one leaves. launchZoom keeps each zoom
 * from being repeated on every physics step.
 */
using UnityEngine;

public class Scr_cameraNv13 : MonoBehaviour {

	bool launchZoom;
	bool enterpA;
	bool enterpB;
	bool exitpA;
	bool exitpB;
	public float vitesseZoomAvant;
	public float vitesseZoomArriere;
	// Use this for initialization
	void Start () {
		exitpA = false;
		exitpB = false;
		launchZoom = true;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(enterpA&&enterpB&& launchZoom)
		{
			Debug.Log("zoomA");
			launchZoom=false;
			Camera.main.gameObject.GetComponent<Camdistance>().VitesseZoom = vitesseZoomArriere;
			Camera.main.gameObject.GetComponent<Camdistance>().finalCamOrthoSet = true;
			Camera.main.gameObject.GetComponent<Camdistance>().ZoomBackwardLvl_13();
		}
		// An exit flag stays true until that character re-enters, so the !launchZoom check is the
		// only thing stopping the forward zoom from firing again on each step.
		if(exitpA || exitpB)
		{
			if(!launchZoom)
			{
			Debug.Log("zoomO");
			launchZoom = true;
				Camera.main.gameObject.GetComponent<Camdistance>().VitesseZoom = vitesseZoomAvant;
				Camera.main.gameObject.GetComponent<Camdistance>().RetourFarToNormalF();
			}
		}
	}
	void OnTriggerEnter2D (Collider2D c) {
	
		if(c.tag == "pA")
		{
			enterpA = true;
			exitpA=false;
			Debug.Log("enter");
		}
		if(c.tag == "pB")
		{
			enterpB= true;
			exitpB= false;
			Debug.Log("enter");
		}
	}
	void OnTriggerExit2D (Collider2D c) {
		
		if(c.tag == "pA")
		{
			exitpA = true;
			enterpA = false;
			Debug.Log("exit");
		}
		if(c.tag == "pB")
		{
			exitpB= true;
			enterpB= false;
			Debug.Log("exit");
		}
	}
}
