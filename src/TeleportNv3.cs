/*
 * Works as a teleport pad for the final level. Each step it snaps a player inside to 0.7 units
 * above its centre and, like Scr_Teleport, uses SesameEnd to wait for the second player. Once both
 * have arrived, it marks them as dying, saves the level and runs WaitForTeleport. The level is
 * then loaded through MoveCamera, which sets SesameEnd to 2 when its flight ends.
 */
using UnityEngine;
using System.Collections;

public class TeleportNv3 : MonoBehaviour 
{	
	private bool alreadyIncremented;
	public int destinationLevel;
	public GameObject MyEvent;
	public float timeTeleport;
	public float cameraStop01;
	
	private Animator Anim;
	
	void OnTriggerStay2D(Collider2D c)
	{
		if(c.tag == "pA" || c.tag == "pB")
		{
			c.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y +0.7f, transform.position.z);
			
			if(!alreadyIncremented)
			{
				if(Scr_GameManager.Instance().SesameEnd == 1)
				{
					Scr_GameManager.Instance().isDiying = true;
					PlayerPrefs.SetInt("LevelSave", destinationLevel);
					StartCoroutine("WaitForTeleport");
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
			Scr_GameManager.Instance().SesameEnd--;
			alreadyIncremented = false;
		}
		
	}
	
	/// <summary>
	/// Switches to music track 5, activates MyEvent's camera flight after cameraStop01 seconds,
	/// then plays "TeleportOUT" after timeTeleport more seconds. With values of 1 and 2, the
	/// players vanish 3 s after both arrive.
	/// </summary>
	IEnumerator WaitForTeleport ()
	{
		
		Scr_GameManager.Instance().musicComp.ChangeMusic(5);

		yield return new WaitForSeconds(cameraStop01);
		
		
		MyEvent.GetComponent<MoveCamera>().Activation = true;
		
		
		yield return new WaitForSeconds(timeTeleport);
		GameObject.FindGameObjectWithTag("pA").GetComponent<Animator>().Play("TeleportOUT");
		GameObject.FindGameObjectWithTag("pB").GetComponent<Animator>().Play("TeleportOUT");
		
	}
}
