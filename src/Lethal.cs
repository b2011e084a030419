/*
 * Kills a player that stays in this trigger while IsLethal is true, choosing the animations passed
 * to the game manager from myDeath and from whether pA or pB touched it. Each case calls
 * PlayerABDead only while isDiying is false. Crush also hides the player's sprite and shadow and
 * plays the blood animation and crush sound, and Electrocution plays the shock sound. Scr_Exit
 * switches IsLethal on and off.
 */
using UnityEngine;

public class Lethal : MonoBehaviour {
	public enum Deaths { Explosion, Fall, Crush, Electrocution}
	public Deaths myDeath;
	/// <summary>
	/// Starts true; Scr_Exit changes it through IsLethal.
	/// </summary>
	private bool isLethal = true;
	private AudioSource myAudio;
	public AudioClip shockSound;
	public AudioClip crushSound;
	
	public Animator animBlood;

	void Start () {
		myAudio = gameObject.GetComponent<AudioSource> ();
	}

	void Update () 
	{
	}
	
	void OnTriggerStay2D (Collider2D c)
	{
		if(c.tag == "pA" && isLethal == true)
		{
			// For pA the first name describes this player's death and the second is always
			// ExplosionP2; for pB it is mirrored, with ExplosionP1 always first.
			switch(myDeath)
			{
				case Deaths.Explosion:
					if(Scr_GameManager.Instance().isDiying==false){
						Scr_GameManager.Instance().PlayerABDead (3,"ExplosionP1","ExplosionP2",name);
					}
					break;
				case Deaths.Fall:
					if(Scr_GameManager.Instance().isDiying==false){
						Scr_GameManager.Instance().PlayerABDead (3,"FallP1","ExplosionP2",name);
					}
					break;
				case Deaths.Crush:
					// Hiding happens before the isDiying check, so it repeats on every stay
					// callback, even during a death already in progress.
					c.gameObject.renderer.enabled=false;
					c.GetComponent<Character>().myShadow.enabled=false;
						if(Scr_GameManager.Instance().isDiying==false){
						Scr_GameManager.Instance().PlayerABDead (3,"ExplosionP1","ExplosionP2",name);
						animBlood.SetBool("BloodSplutter",true);
						myAudio.PlayOneShot(crushSound);
						}
					break;
				case Deaths.Electrocution:
					if(Scr_GameManager.Instance().isDiying==false){
						Scr_GameManager.Instance().PlayerABDead (3,"ElectrocuterP1","ExplosionP2",name);
						myAudio.PlayOneShot(shockSound);
					}
					break;
			}
		}

		if(c.tag == "pB" && isLethal == true)
		{
			switch(myDeath)
			{
				case Deaths.Explosion:
					if(Scr_GameManager.Instance().isDiying==false){
						Scr_GameManager.Instance().PlayerABDead (3,"ExplosionP1","ExplosionP2",name);
					}
					break;
				case Deaths.Fall:
					if(Scr_GameManager.Instance().isDiying==false){
						Scr_GameManager.Instance().PlayerABDead (3,"ExplosionP1","FallP2",name);
					}
					break;
				case Deaths.Crush:
					c.gameObject.renderer.enabled=false;
					c.GetComponent<Character>().myShadow.enabled=false;
						if(Scr_GameManager.Instance().isDiying==false){
						Scr_GameManager.Instance().PlayerABDead (3,"ExplosionP1","ExplosionP2",name);
						animBlood.SetBool("BloodSplutter",true);
						myAudio.PlayOneShot(crushSound);
					}
					break;
				case Deaths.Electrocution:
						if(Scr_GameManager.Instance().isDiying==false){
						Scr_GameManager.Instance().PlayerABDead (3,"ExplosionP1","ElectrocuterP2",name);
						myAudio.PlayOneShot(shockSound);
					}
					break;
			}
		}
	}
	public bool IsLethal
	{
		get {return isLethal;}
		set {isLethal=value;}
	}
}
