/*
 * Acts as a teleport pad that both players must reach. The first player to arrive raises SesameEnd
 * from 0 to 1. When a player is inside while SesameEnd is 1, the pad marks the players as dying,
 * saves destinationLevel, plays "TeleportOUT" on both and starts WaitBeforeTeleport. That
 * coroutine snaps the players, plays the sound, then after 1.2 s sets LevelToLoad and raises
 * SesameEnd to 2, which makes the manager load the level.
 */
using UnityEngine;
using System.Collections;

public class Scr_Teleport : MonoBehaviour 
{	
	private bool alreadyIncremented;
	public int destinationLevel;
	public bool inv;

	private bool isTeleporting;
	
	private GameObject whoIsIn;
	private AudioSource myAudio;
	public AudioClip teleportSound;
	
	private Animator Anim;
	
	// Use this for initialization
	void Start () {
		myAudio = gameObject.GetComponent<AudioSource>();
	}
	
	void Update ()
	{

		// Once theyShouldSnap is true, every pad holds its last occupant 0.7 units above its
		// centre, or below it when inv is set.
		if(Scr_GameManager.Instance().theyShouldSnap && whoIsIn != null)
		{
			if(inv)
			{
				whoIsIn.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y -0.7f, transform.position.z);
			}
			else
			{
				whoIsIn.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y +0.7f, transform.position.z);
			}
		}
	}
	
	void OnTriggerStay2D(Collider2D c)
	{
		if (c.tag == "pA" || c.tag == "pB")
		{
				whoIsIn = c.gameObject;
			// alreadyIncremented is kept per pad, so each pad counts a player once until someone
			// leaves it. With two pads, the first player takes SesameEnd from 0 to 1, and the
			// second pad then sees 1 and starts the teleport.
			if(!alreadyIncremented)
			{
				if(Scr_GameManager.Instance().SesameEnd == 1)
				{
					Scr_GameManager.Instance().isDiying = true;
					PlayerPrefs.SetInt("LevelSave", destinationLevel);

					GameObject.FindGameObjectWithTag("pA").GetComponent<Animator>().Play("TeleportOUT");
					GameObject.FindGameObjectWithTag("pB").GetComponent<Animator>().Play("TeleportOUT");
					
				StartCoroutine("WaitBeforeTeleport");
				}
				
				else
				{
				Scr_GameManager.Instance().SesameEnd++;
				}
				
				alreadyIncremented = true;
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D c)
	{
		if (c.tag == "pA" || c.tag == "pB")
		{
		// Any tagged player leaving lowers the count and re-arms this pad.
		Scr_GameManager.Instance().SesameEnd--;
		alreadyIncremented = false;
		}
	}
	
		IEnumerator WaitBeforeTeleport ()

		{
		Scr_GameManager.Instance().theyShouldSnap = true;
		myAudio.PlayOneShot(teleportSound);
		yield return new WaitForSeconds(1.2f);       
		Scr_GameManager.Instance().LevelToLoad = destinationLevel;
		Scr_GameManager.Instance().SesameEnd++;
		}
}
