/*
 * Starts this object's AudioSource when StartMusic is called.
 */
using UnityEngine;

public class SoundInMenu : MonoBehaviour 
{
	
	public void StartMusic()

	{
gameObject.GetComponent<AudioSource>().Play();
	}
	
}
