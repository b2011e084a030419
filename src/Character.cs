/*
 * Drives one of two player characters: Update reads player one's or player two's raw axes into the
 * input fields, and FixedUpdate turns them into Animator flags, a force on the 2D rigidbody and
 * the bomb light's pose. Ground triggers keep a count of tiles under the character; when it drops
 * to zero after a first contact, the game manager is told this player fell. The light colour is
 * copied from Pre_Bomb's Scr_FonctionDistanceAB every step, and the manager's isDiying flag gates
 * movement.
 */
using UnityEngine;

public class Character : MonoBehaviour 
{
	public static Character instance;
	public float speed = 10;

	public bool one;
	public float xAxisValue;
	public float yAxisValue;
	public float xAxisValueForAnimation;
	public float yAxisValueForAnimation;

	public Transform vacumDirection;

	public Vector2 Moved;

	public GameObject Pre_Bomb;
	public GameObject BombLight;
	public int ColorState;
	public AudioClip impact;
	public bool isUp;
	public bool vertical;

	public SpriteRenderer myShadow;

	/// <summary>
	/// Stays false until the first Ground contact, so a character starting off any tile is not
	/// reported as fallen.
	/// </summary>
	private bool hasTouchedTheGround = false;
	private int tilesActuallyTouching = 0;
	public int TilesActuallyTouching
	{
		get
		{
			return tilesActuallyTouching;
		}
		set
		{
			tilesActuallyTouching = value;
		}
	}

	public bool onMovie = false;

	private Animator anim;
	private Animator animLight;

	Scr_FonctionDistanceAB ScriptDistance;

	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		anim = GetComponent<Animator>();
		animLight = BombLight.GetComponent<Animator> ();
		Pre_Bomb = GameObject.Find ("Pre_Bomb");
	}

	void OnTriggerEnter2D(Collider2D c)
	{
		if ( c.tag == "Ground")
		{
			tilesActuallyTouching++;
			if (!hasTouchedTheGround)
			{
				hasTouchedTheGround = true;
			}
		}
	}

	void OnTriggerExit2D(Collider2D c)
	{
		if ( c.tag == "Ground")
		{
			tilesActuallyTouching--;
		}
	}


	void Update () 
	{
		// While onMovie is true the axes keep their last values, so FixedUpdate goes on pushing
		// and animating in that direction.
		if (!onMovie)
		{
			//Si on est le perso1.
			if (one)
			{
				xAxisValue = Input.GetAxisRaw ("P1Horizontal");
				yAxisValue = Input.GetAxisRaw ("P1Vertical");
			}
			else
			//Si on est le perso2.
			{
				xAxisValue = Input.GetAxisRaw ("P2Horizontal");
				yAxisValue = Input.GetAxisRaw ("P2Vertical");
			}
			xAxisValueForAnimation = xAxisValue;
			yAxisValueForAnimation = yAxisValue;
		}
	}
	
	void FixedUpdate () 
	{
		if(xAxisValueForAnimation<0)
		{
			anim.SetBool("Right",false);
			anim.SetBool("Left",true);
		}
		else if(xAxisValueForAnimation>0)
		{
			anim.SetBool("Right",true);
			anim.SetBool("Left",false);
		}
		else
		{
			anim.SetBool("Right",false);
			anim.SetBool("Left",false);
		}

		// Example: leaving the last tile takes the count from 1 to 0; if no death is in progress
		// the manager gets a fall animation for this player and an explosion for the other.
		if ((tilesActuallyTouching == 0) && hasTouchedTheGround)
		{	
			myShadow.sortingOrder = -1;
			BombLight.renderer.sortingOrder = -1;

			if (gameObject.tag == "pA")
			{
				if(Scr_GameManager.Instance().isDiying==false){
					Scr_GameManager.Instance().PlayerABDead(2,"FallP1","ExplosionP2","AAaaaaahh...");
				}
			}
			else if(Scr_GameManager.Instance().isDiying==false)
			{
				Scr_GameManager.Instance().PlayerABDead(2,"ExplosionP1","FallP2","AAaaaaahh...");
			}
		}

		if (!Scr_GameManager.Instance().isDiying)
		{
			// Diagonals scale each axis by cos and sin of 45 degrees, about 0.707: with speed 10
			// and both axes at 1 each component is about 283, a total of 400, the same as a
			// straight move.
			if(xAxisValue!=0 && yAxisValue!=0)
			{
				
				rigidbody2D.AddForce(new Vector2((Mathf.Cos(Mathf.PI/4))*xAxisValue*speed*40, (Mathf.Sin(Mathf.PI/4))*yAxisValue*speed*40));
				
			}
			else if(xAxisValue!=0 || yAxisValue!=0)
			{
				rigidbody2D.AddForce(new Vector2(xAxisValue*speed*40, yAxisValue*speed*40));
			}
		}
		ScriptDistance = Pre_Bomb.GetComponent<Scr_FonctionDistanceAB>();
		 ColorState = ScriptDistance.ColorState;
		
		animLight.SetInteger ("Color", ColorState);

		//LA LUMIERE AU BONNE ENDROIT ET IDLE ANIM;
		if (xAxisValueForAnimation == 0 && yAxisValueForAnimation == 0)
		{
			BombLight.transform.localScale = new Vector3 (1, 1, 1);
			BombLight.transform.localPosition = new Vector3 (0, 0, 0);
			anim.SetBool ("IsUp", false);
			anim.SetBool("IsWalking",false);
			anim.SetBool("Vertical",false);
			animLight.SetBool("Vertical",false);
		}

		else
		{
			anim.SetBool("IsWalking",true);
			// Only pure leftward input mirrors the light; any other movement, diagonals included,
			// resets it.
			if (xAxisValueForAnimation < 0 && yAxisValueForAnimation == 0)
			{
				BombLight.transform.localScale = new Vector3 (-1, 1, 1);
			}



			else
			{
				BombLight.transform.localScale = new Vector3 (1, 1, 1);
			}

			if (yAxisValueForAnimation > 0)
			{
				isUp = true;
				vertical = false;
				anim.SetBool ("IsUp", true);
				anim.SetBool("Vertical",false);
				animLight.SetBool("Vertical",false);
			}
			
			if (yAxisValueForAnimation < 0)
			{
				isUp = false;
				vertical = false;
				anim.SetBool ("IsUp", false);
				anim.SetBool("Vertical",false);
				animLight.SetBool("Vertical",false);
			}

			if(yAxisValueForAnimation == 0)
			{
				isUp = false;
				animLight.SetBool("Vertical",false);
				anim.SetBool ("IsUp", false);
				anim.SetBool("Vertical",false);
			}

			// These checks run in order, so purely horizontal input first clears Vertical and then
			// sets it back to true.
			if (yAxisValueForAnimation == 0 && xAxisValueForAnimation != 0)
			{
				isUp = false;
				animLight.SetBool("Vertical",true);
				anim.SetBool ("IsUp", false);
				anim.SetBool("Vertical",true);
			}
		}
	}
	
	public void ReloadLevel()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void SoundExplosion()
	{
		audio.Play();
	}

	public void FallMachin()
	{
		audio.PlayOneShot(impact,0.7f);
	}

	public void StopMoving()
	{
		Scr_GameManager.Instance ().isDiying = true;
	}

	public void StartMoving()
	{
		Scr_GameManager.Instance ().isDiying = false;
	}

}
