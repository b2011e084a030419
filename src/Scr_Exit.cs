/*
 * A door driven by button counts: Activate and Deactivate adjust activationNmbr, and each physics
 * step marks the door activated once the count reaches nmbrOfButtonsNeeded. The OpenDoor flag on
 * its own Animator, and on the optional rest and step Animators, follows isActivated, inverted
 * when isOpen is true. The parameterless methods set a child Lethal's state or play the open or
 * close clip, and StopMoving sets the manager's isDiying flag and gives the music object's
 * AudioSource Clip2.
 */
using UnityEngine;

public class Scr_Exit : Ingredients {
	public int nmbrOfButtonsNeeded = 1;
	public bool isOpen;
	private Animator Anim;
	public Animator animMyRest;
	public Animator animStep;
	int activationNmbr;
	public AudioClip openSound;
	public AudioClip closeSound;
	public AudioClip Clip2;
	private Lethal myLethal;
	private BoxCollider2D myBoxCollider;
	private AudioSource myAudioSource;
	public GameObject music;
	void Start () 
	{
		myAudioSource = gameObject.GetComponent<AudioSource>();
		Anim = gameObject.GetComponent<Animator> ();
		myLethal = gameObject.GetComponentInChildren<Lethal> ();
		if(myLethal != null)
		{
			// The child Lethal starts lethal only if isActivated was already true at start.
			myLethal.IsLethal = isActivated;
			
		}
		myBoxCollider = gameObject.GetComponent<BoxCollider2D> ();
	}

	void FixedUpdate () 
	{
		// Example: with nmbrOfButtonsNeeded 2, one pressed button gives a count of 1 and keeps the
		// door inactive; a second raises it to 2 and activates it.
		if(activationNmbr >= nmbrOfButtonsNeeded )
		{
			isActivated = true; 
		}
		else
		{
			isActivated = false; 
		}

		if(music == null)
		{
			music = GameObject.FindGameObjectWithTag("Music");
		}

		if (isOpen == true)
		{
			if (isActivated == true)
			{
				if(animMyRest != null)
				{
					animMyRest.SetBool ("OpenDoor", false);
				}
				Anim.SetBool ("OpenDoor", false);
				if(animStep != null)
				{
					animStep.SetBool ("OpenDoor",false);
				}
			}
			else
			{
				if(animMyRest != null)
				{
					animMyRest.SetBool ("OpenDoor", true);
				}
				Anim.SetBool ("OpenDoor", true);
				if(animStep != null)
				{
					animStep.SetBool ("OpenDoor",true);
				}
				

			}
		}
		else
		{
			if(isActivated == true )
			{
				if(animMyRest != null)
				{
					animMyRest.SetBool ("OpenDoor", true);
				}
				Anim.SetBool ("OpenDoor", true);
				if(animStep != null)
				{
					animStep.SetBool ("OpenDoor", true);
	
				}

			}
			else
			{
				if(animMyRest != null)
				{
					animMyRest.SetBool ("OpenDoor", false);
				}
				Anim.SetBool ("OpenDoor", false);
				if(animStep != null)
				{
					animStep.SetBool ("OpenDoor", false);
	
				}

			}
		}
	}

	void LethalOn()
	{
		myLethal.IsLethal = true;
	}
	void LethalOff()
	{
		myLethal.IsLethal = false;
	}

	void OpenSound()
	{
		myAudioSource.PlayOneShot(openSound);
	}
	void CloseSound()
	{
		myAudioSource.PlayOneShot(closeSound);
	}

	void StopMoving()
	{
		Scr_GameManager.Instance ().isDiying = true;
		music.GetComponent<AudioSource> ().clip = Clip2;
	}

	public override void Activate()
	{
		activationNmbr ++ ;
	}
	public override void Deactivate()
	{
		activationNmbr -- ;
	}
}
