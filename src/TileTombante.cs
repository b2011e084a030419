/*
 * A tile that starts its "Fall" animation when either player enters it, and remembers which
 * players' Character components are standing on it. Destroy turns off its collider and lowers
 * TilesActuallyTouching for each player still remembered.
 */
using UnityEngine;

public class TileTombante : MonoBehaviour {

	
	// Use this for initialization
	void Start () 
	{
		Deadly = false;
	}
	
	public bool Deadly;
	public float Timer;

	private Character playerAIsOnMe;
	private Character playerBIsOnMe;
	
	void OnTriggerEnter2D(Collider2D c)
	{

		
	if(c.tag == "pA")
		{
			gameObject.GetComponent<Animator>().SetBool("Fall", true);
		    playerAIsOnMe = c.gameObject.GetComponent <Character>();
		}
		if(c.tag == "pB")
		{
			gameObject.GetComponent<Animator>().SetBool("Fall", true);
			playerBIsOnMe = c.gameObject.GetComponent <Character>();

		}
	}

	void OnTriggerExit2D(Collider2D c)
	{
		if(c.tag == "pA")
		{
			// Clearing the reference on exit means Destroy only lowers the counters of players who
			// are still on the tile.
			playerAIsOnMe = null;
		}

		if(c.tag == "pB")
		{
			playerBIsOnMe = null;
		}
	}

	public void Destroy()
	{
		collider2D.enabled = false;
		if(playerAIsOnMe)
			playerAIsOnMe.TilesActuallyTouching --;
		if(playerBIsOnMe)
			playerBIsOnMe.TilesActuallyTouching --;
	}

	void OpenSound ()
	{
		audio.Play();
	}
}
