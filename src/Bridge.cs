/*
 * Opens the bridge through the Animator's OpenBridge flag while the net count of Activate calls is
 * above zero, checked each physics step. Its trigger collider records which player characters,
 * tagged "pA" and "pB", stand on it and raises or lowers each one's TilesActuallyTouching count on
 * entry and exit. DeadlyTrue and DeadlyFalse turn that collider off and on. OpenSound and
 * CloseSound play their clips on the object's AudioSource.
 */
using UnityEngine;

public class Bridge : Ingredients {
	private Animator Anim;
	public AudioClip openSound;
	public AudioClip closeSound;
	public float Timer;
	/// <summary>
	/// Net number of Activate minus Deactivate calls; with two sources active and one then
	/// deactivating, it is 1 and the bridge stays open.
	/// </summary>
	private int activationNmbr;
	Character playerAIsOnMe;
	Character playerBIsOnMe;
	
	AudioSource myAudioSource;
	
	// Use this for initialization
	void Start () {
		// The collider starts enabled only when the bridge is set active before play.
		collider2D.enabled = isActivated;
		myAudioSource = gameObject.GetComponent<AudioSource>();
	}
	
	void FixedUpdate () {
		// isActivated is recomputed from the count every step, so any value set elsewhere lasts
		// only until the next physics step.
		if(activationNmbr > 0){
			isActivated = true;
		}
		else{
			isActivated = false;
		}
		
		if (isActivated == true) {
			Anim = gameObject.GetComponent<Animator> ();
			
			Anim.SetBool("OpenBridge",true);
		} else {
			Anim = gameObject.GetComponent<Animator> ();
			
			Anim.SetBool("OpenBridge",false);
		}
		
	}
	void OnTriggerEnter2D(Collider2D c)
	{
		if(c.tag == "pA")
		{
			playerAIsOnMe = c.gameObject.GetComponent<Character>();
			playerAIsOnMe.TilesActuallyTouching++;
		}
		if(c.tag == "pB")
		{
			playerBIsOnMe = c.gameObject.GetComponent<Character>();
			playerBIsOnMe.TilesActuallyTouching++;
		}
	}	
	void OnTriggerExit2D(Collider2D c)
	{
		
		if(c.tag == "pA")
		{
			playerAIsOnMe.TilesActuallyTouching--;
			playerAIsOnMe = null;
		}
		if(c.tag == "pB")
		{
			playerBIsOnMe.TilesActuallyTouching--;
			playerBIsOnMe = null;
		}
	}

	public void DeadlyTrue(){
		// Turning the collider off stops later trigger events, so the players' counts are
		// decremented here by hand, and they count as off the bridge until they enter again.
		collider2D.enabled = false;
		if(playerAIsOnMe){
			playerAIsOnMe.TilesActuallyTouching--;
			playerAIsOnMe = null;
		}
		if(playerBIsOnMe){
			playerBIsOnMe.TilesActuallyTouching--;
			playerBIsOnMe = null;
		}

	}
	public void DeadlyFalse(){
		collider2D.enabled = true;
	}
	private void OpenSound(){
		myAudioSource.PlayOneShot(openSound);
	}
	private void CloseSound(){
		myAudioSource.PlayOneShot(closeSound);
	}
	
	public override void Activate()
	{
		activationNmbr++;
	}
	
	public override void Deactivate()
	{
		activationNmbr--;
	}
}
