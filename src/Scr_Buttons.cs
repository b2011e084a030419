/*
 * A pressure button that flips every listed Ingredients object when the first player stays on it,
 * and flips them again when the last player leaves. whoActivatedMe and nmbrOfPeopleOverMe record
 * who is on it, so a second player's arrival or the first player's departure does not retrigger
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scr_Buttons : MonoBehaviour {
	public List <Ingredients> activables = new List <Ingredients>();
	public float delayBetweenActivations = 0.4f;
	private bool isRythmed;
	private Animator anim;

	public bool alreadyActivated;
	string whoActivatedMe;
	int nmbrOfPeopleOverMe;

	public AudioClip InSound;
	private AudioSource myAudioSource; 
	void Start () 
	{
		myAudioSource = gameObject.GetComponent<AudioSource> ();
		anim = gameObject.GetComponent <Animator>();
	}

	void OnTriggerStay2D (Collider2D c) 
	{
		if(c.tag == "pA" || c.tag == "pB")
		{
			// Counts the other player once they join the first; the cap of 2 stops repeated stay
			// callbacks from adding more.
			if(whoActivatedMe !=null && whoActivatedMe != c.tag && nmbrOfPeopleOverMe<2)
			{
				nmbrOfPeopleOverMe++;
			}
			if(alreadyActivated == false )
			{
				nmbrOfPeopleOverMe++;
				whoActivatedMe = c.tag;
				anim.SetBool("On",true);
				myAudioSource.PlayOneShot (InSound);
				for( int i=0; i<activables.Count; i++)
				{
					// Example: with the default 0.4 second delay, items 0, 1 and 2 switch after 0,
					// 0.4 and 0.8 seconds.
					if (isRythmed == true)
					{
						if(activables[i].IsInvoking("Activate"))
						{
							CancelInvoke("Activate");
						}
						else if(activables[i].IsInvoking("Deactivate"))
						{
							CancelInvoke("Deactivate");
						}
						else
						{
							if(activables[i].isActivated == true)
							{
								activables[i].Invoke("Deactivate", delayBetweenActivations * i);
							}
							if(activables[i].isActivated == false)
							{
								activables[i].Invoke("Activate", delayBetweenActivations * i);
							}
						}
					}
					else if(activables[i].isActivated == false )
					{
						activables[i].Activate();
					}
					else 
					{
						activables[i].Deactivate();
					}
				}
				alreadyActivated = true;
			}
		}
	}

	void OnTriggerExit2D (Collider2D c)
	{
		if(c.tag == "pA" || c.tag == "pB")
		{
			// When the activator leaves while the other player stays, the name passes to the
			// remaining player so their exit is matched.
			if(c.tag == whoActivatedMe)
			{
				if(whoActivatedMe == "pA")
				{
					whoActivatedMe = "pB";
				}
				else
				{
					whoActivatedMe = "pA";
				}
			}
			nmbrOfPeopleOverMe--;
	
			// Zero means nobody is left, so the items are flipped back and the button can fire
			// again.
			if(nmbrOfPeopleOverMe == 0)
			{
				whoActivatedMe = null;
				anim.SetBool("On",false);
				for( int i=0; i<activables.Count; i++)
				{
					if (isRythmed == true)
					{
						if(activables[i].IsInvoking("Activate"))
						{
							CancelInvoke("Activate");
						}
						else if(activables[i].IsInvoking("Deactivate"))
						{
							CancelInvoke("Deactivate");
						}
						else
						{
							if(activables[i].isActivated == true)
							{
								activables[i].Invoke("Deactivate", delayBetweenActivations * i);
							}
							if(activables[i].isActivated == false)
							{
								activables[i].Invoke("Activate", delayBetweenActivations * i);
							}
						}
					}
					else if(activables[i].isActivated == false )
					{
						activables[i].Activate();
					}
					else 
					{
						activables[i].Deactivate();
					}
				}
				alreadyActivated = false;
			}
		}
	}
}
