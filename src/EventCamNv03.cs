/*
 * Zoom trigger for the two players. When both are inside, it sets the camera's backward zoom speed
 * and starts the backward zoom once. When either leaves, it sets the forward speed and returns the
 * camera to normal size. launchZoom alternates between the two, so each fires once per entry and
 * exit.
 */
using UnityEngine;

public class EventCamNv03 : MonoBehaviour {
	
	
	bool enterpA;
	bool enterpB;
	bool launchZoom;
	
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
	
	void FixedUpdate () {
		if (enterpA == true && enterpB == true && launchZoom == true) {
			Debug.Log ("zoomA");
			launchZoom = false;
			Camera.main.GetComponent<Camdistance> ().VitesseZoom = vitesseZoomArriere;
			Camera.main.GetComponent<Camdistance> ().finalCamOrthoSet = true;
			Camera.main.GetComponent<Camdistance> ().ZoomBackwardLvl_13 ();
		}
		// An exit flag stays true until that player re-enters, so the return runs again only after
		// a new zoom clears launchZoom.
		if (exitpA == true || exitpB == true) {
			if(launchZoom == false){
				Debug.Log ("zoomO");
				launchZoom = true;
				Camera.main.GetComponent<Camdistance> ().VitesseZoom = vitesseZoomAvant;
				Camera.main.GetComponent<Camdistance> ().RetourFarToNormalF();
			}
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D c)
	{
		if(c.tag == "pA")
		{
			enterpA = true;
			exitpA = false;
			Debug.Log("enter");
		}
		if(c.tag == "pB")
		{
			enterpB = true;
			exitpB = false;
			Debug.Log("enter");
		}
	}	
	void OnTriggerExit2D(Collider2D c)
	{
		
		if(c.tag == "pA")
		{
			exitpA = true;
			enterpA = false;
			Debug.Log("exit");
		}
		if(c.tag == "pB")
		{
			exitpB = true;
			enterpB = false;
			Debug.Log("exit");
		}
	}
}
