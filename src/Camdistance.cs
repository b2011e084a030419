/*
 * Places the camera at the midpoint of two characters and sizes its orthographic view from their
 * distance, capped at 30, stepping the size 0.1 per frame toward it and never below 16. Nothing is
 * updated while the game manager reports isDiying. When finalEnterTrigger is set, the camera
 * slides toward TargetSecond at Speed per second instead. The public zoom methods start coroutines
 * that drive the size while finalCamOrthoSet keeps Update from touching it; each pair stops the
 * opposite pair's coroutines, and the return coroutines clear the flag to hand the size back to
 * Update. Callers set the zoom rate through VitesseZoom before starting them.
 */
using UnityEngine;
using System.Collections;

public class Camdistance : MonoBehaviour {


	public GameObject Perso1;
	public GameObject Perso2;
	public float Distance;
	public float CamPlacex;
	public float CamPlacey;
	public float Speed;
	public Vector3 CamPos;
	
	public GameObject TargetSecond;
	
	public bool finalCamOrthoSet;

	public bool finalEnterTrigger;

	private bool level3Puzzle;
	private float camDistanceLvL13;
	private float vitesseZoom;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update (){
		if(!Scr_GameManager.Instance().isDiying){
			Distance = Vector2.Distance (Perso1.transform.position, Perso2.transform.position);
			if(Distance >= 30){
				Distance = 30;
			}
			CamPlacex = (Perso1.transform.position.x + Perso2.transform.position.x)/2;
			CamPlacey = (Perso1.transform.position.y + Perso2.transform.position.y)/2;

			if(finalEnterTrigger == false){
				CamPos.x = CamPlacex;
				CamPos.y = CamPlacey;
				CamPos.z = -10;
				transform.position = CamPos;
				
				if(finalCamOrthoSet == false){
				// Snapping within 0.1 keeps the 0.1 steps from overshooting back and forth; size
				// 16.05 with distance 16.1 is set straight to 16.1.
				if(Mathf.Abs(camera.orthographicSize-Distance) < 0.1f){
					camera.orthographicSize = Distance;
				}
				else{
					if(camera.orthographicSize < Distance){
						camera.orthographicSize += 0.1f;
					}
					if(camera.orthographicSize > Distance){
						camera.orthographicSize -= 0.1f;
					}
				}
				
				// The floor is applied after the step, so with distance 10 the size stays at 16.
				if(camera.orthographicSize < 16){
					camera.orthographicSize = 16;
				}
				}
			}
			else{
				if(gameObject.transform.position != TargetSecond.transform.position){
				float step = Speed * Time.deltaTime;
					transform.position = Vector3.MoveTowards(transform.position, TargetSecond.transform.position, step);
					Vector3 test = transform.position;
					// MoveTowards also moves z toward the target's z, so z is forced back to the
					// camera depth of -10.
					test.z = -10;
					transform.position = test;
				}
		}
	}
}

	public void ChangeOrtho(){
		StartCoroutine ("OrthoCoroutine");
	}

	IEnumerator OrthoCoroutine(){
		while(camera.orthographicSize < 16){
			camera.orthographicSize += 0.01f;
			yield return null;
		}
		camera.orthographicSize = 16;
	}

	public void ZoomBackwardLvl_13(){
		finalCamOrthoSet = true;
		StopCoroutine ("RetourCloseToNormal");
		StopCoroutine ("RetourFarToNormal");
		StartCoroutine ("ZoomCameraFar");
	}
	public void ZoomForwardLvl_13(){
		finalCamOrthoSet = true;
		StopCoroutine ("RetourCloseToNormal");
		StopCoroutine ("RetourFarToNormal");
		StartCoroutine ("ZoomCameraClose");
	}

	IEnumerator ZoomCameraClose(){
		while(camera.orthographicSize >= 12){
			camera.orthographicSize -= vitesseZoom;
			yield return null;
		}
		camera.orthographicSize = 12;
	}
	IEnumerator ZoomCameraFar(){
		while(camera.orthographicSize <= 20){
			camera.orthographicSize += vitesseZoom;
			yield return null;
		}
		camera.orthographicSize = 20;
	}

	public void RetourFarToNormalF(){
		StopCoroutine ("ZoomCameraClose");
		StopCoroutine ("ZoomCameraFar");
		StartCoroutine ("RetourFarToNormal");
	}
	public void RetourCloseToNormalF(){
		StopCoroutine ("ZoomCameraClose");
		StopCoroutine ("ZoomCameraFar");
		StartCoroutine ("RetourCloseToNormal");
	}

	IEnumerator RetourCloseToNormal(){
		// Distance is still recomputed by Update during this zoom, so the size grows back toward
		// the players' current distance.
		while(camera.orthographicSize <= Distance){
			camera.orthographicSize += vitesseZoom;
			yield return null;
		}
		camera.orthographicSize = Distance;
		finalCamOrthoSet = false;
	}
	IEnumerator RetourFarToNormal(){
		while(camera.orthographicSize >= 16){
			camera.orthographicSize -= vitesseZoom;
			yield return null;
		}
		camera.orthographicSize = 16;
		finalCamOrthoSet = false;
	}

	public bool Level3Puzzle {
		get {
			return level3Puzzle;
		}
		set {
			level3Puzzle = value;
		}
	}

	public float CamDistanceLvl13 {
		get {
			return camDistanceLvL13;
		}
		set {
			camDistanceLvL13 = value;
		}
	}

	public float VitesseZoom {
		get {
			return vitesseZoom;
		}
		set {
			vitesseZoom = value;
		}
	}
}
