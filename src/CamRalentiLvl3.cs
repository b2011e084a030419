/*
 * When a collider tagged pA or pB enters this trigger, the main camera's Camdistance is told to
 * zoom backward at vitesseZoomArriere, and that character's speed is set to 8. Update keeps
 * searching for the object tagged Music until it finds one, and ChangeSound fades that audio out
 * before switching it to Clip2.
 */
using UnityEngine;
using System.Collections;

public class CamRalentiLvl3 : MonoBehaviour {

	
	public GameObject music;
	public AudioClip Clip2;
	public float vitesseZoomArriere;
	
	// Update is called once per frame
	void Update () {
		if(music==null)
		{
			music = GameObject.FindGameObjectWithTag("Music");
		}
	}
	void OnTriggerEnter2D (Collider2D c) {
	
	if(c.tag == "pA"||c.tag == "pB")
	{
		Debug.Log("zoomA");
		Camera.main.gameObject.GetComponent<Camdistance>().finalCamOrthoSet = true;
		Camera.main.gameObject.GetComponent<Camdistance>().VitesseZoom = vitesseZoomArriere;
		Camera.main.gameObject.GetComponent<Camdistance>().ZoomBackwardLvl_13();
	}
	if(c.tag == "pA")
		{c.gameObject.GetComponent<Character>().speed= 8f;}
	if(c.tag == "pB")
		{c.gameObject.GetComponent<Character>().speed = 8f;}
	}
	IEnumerator ChangeSound()
	{
		// The volume drops by 0.01 each frame, so a fade from full volume 1 takes about 100 frames
		// before the clip is swapped and played at volume 1.
		while(music.GetComponent<AudioSource>().volume>0)
		{
		music.GetComponent<AudioSource>().volume -= 0.01f;
			yield return null;
		}
		music.GetComponent<AudioSource>().volume = 0;
		music.GetComponent<AudioSource>().clip = Clip2;
		music.GetComponent<AudioSource>().Play();
		music.GetComponent<AudioSource>().volume = 1;
	}
}
