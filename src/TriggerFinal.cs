/*
 * Handles the end trigger. The first player to enter switches the main camera's Camdistance to its
 * final orthographic setting and starts fading the music into Clip2. Every player who enters gets
 * a speed of 8.
 */
using UnityEngine;
using System.Collections;

public class TriggerFinal : MonoBehaviour 
{
	public GameObject music;
	public AudioClip Clip2;
	
	public bool alreadyActivated;
	
	// Update is called once per frame
	void Update () 
	{
		// The "Music" object is looked up every frame until found, and ChangeSound needs it set by
		// the time a player enters.
		if(music == null)
		{
			music = GameObject.FindGameObjectWithTag("Music");
		}
	}
	
	void OnTriggerEnter2D(Collider2D c)
	{
		if(c.tag == "pA" || c.tag == "pB")
		{
			if(!alreadyActivated)
			{

				
				Camera.main.GetComponent<Camdistance>().finalCamOrthoSet = true;
				Camera.main.GetComponent<Camdistance>().ChangeOrtho();
				StartCoroutine("ChangeSound");

				alreadyActivated = true;
			}
		}
		if(c.tag == "pA")
		{
			c.GetComponent<Character>().speed = 8;
			
		}
		if(c.tag == "pB")
		{
			c.GetComponent<Character>().speed = 8;
		}
			
	}
	
	IEnumerator ChangeSound ()
	{
		
		
		// Lowers the volume by 0.01 each frame, so starting from 1 it takes about 100 frames. It
		// then swaps in Clip2 and plays it at full volume.
		while(music.GetComponent<AudioSource>().volume >0)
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
