/*
 * Pulls players toward its centre when attract is true, and pushes them away otherwise, with a
 * force that depends on how far inside the circle trigger they are. whosIn records who is inside:
 * "pA", "pB" or "both". The sound loops from the first entry until the last player leaves.
 */
using UnityEngine;

public class Vacum : MonoBehaviour 
{
	private bool soundPlaying;

	public bool attract;
	private string whosIn;
	private Character theAttracted;
	private float distanceToTheCharacter;

	private CircleCollider2D myCircleCollider;
	private AudioSource myAudioSource;

	private Animator Animate;
	public float powerValue = 800;

	void Awake()
	{
		Animate = GetComponent<Animator>();
		// The Animator's "Push" bool is the inverse of attract and is set once, in Awake.
		Animate.SetBool("Push",!attract);
	}

	void Start()
	{
		myAudioSource = gameObject.GetComponent<AudioSource>();
		// Fixes the fan at z = -4 and keeps its x and y.
		transform.position = new Vector3 (transform.position.x, transform.position.y, -4);
		myCircleCollider = gameObject.GetComponent<CircleCollider2D>();
	}

	void OnTriggerStay2D(Collider2D c)
	{
		if(c.tag == "pA" || c.tag == "pB")
		{
			if(whosIn == null)
			{
				whosIn = c.tag;
			}

			if(whosIn != null && whosIn != "both")
			{
				if(whosIn != c.tag)
				{
					whosIn = "both";
				}
				if(!soundPlaying)
				{
					myAudioSource.Play();
					soundPlaying = true;
				}
			}

			theAttracted = c.GetComponent<Character>();
			// LookAt turns the character's vacumDirection transform toward the fan, and its
			// forward vector becomes the direction of the force.
			theAttracted.vacumDirection.LookAt(transform.position);
			// This is the distance from the centre divided by the radius: 0 at the centre and 1 at
			// the rim, since the radius is read unscaled. With a radius of 5 and a distance of 4,
			// d = 0.8 and the pull factor is 1.2 − 0.8 = 0.4.
			distanceToTheCharacter = Vector2.Distance(transform.position,theAttracted.vacumDirection.transform.position)/myCircleCollider.radius;

			if(attract)
			{
				// Attraction bands: when d ≥ 0.7 the factor falls from 0.5 to 0.2 toward the rim,
				// from 0.3 to 0.7 it is 0.8, and below 0.3 it is 0.9.
				if(distanceToTheCharacter >= 0.7f)
				c.rigidbody2D.AddForce(theAttracted.vacumDirection.forward * powerValue * (1.2f - distanceToTheCharacter));

				else if(distanceToTheCharacter >= 0.3f) 
				c.rigidbody2D.AddForce(theAttracted.vacumDirection.forward * powerValue *0.8f);

				else
				c.rigidbody2D.AddForce(theAttracted.vacumDirection.forward * powerValue *0.9f);
			}

			else
			{
				// Pushing uses 1.2 − d everywhere, so the factor is 1.2 at the centre and 0.2 at
				// the rim.
				c.rigidbody2D.AddForce(-theAttracted.vacumDirection.forward * powerValue * (1.2f - distanceToTheCharacter));
			}
		}
	}

	void OnTriggerExit2D(Collider2D c)
	{
		if(c.tag == "pA" || c.tag == "pB")
		{
			// When the only occupant leaves, the sound stops. When one of "both" leaves, whosIn
			// becomes the tag of the player who remains.
			if(whosIn == c.tag)
			{
				whosIn = null;
				myAudioSource.Stop();
				soundPlaying = false;
			}
			
			if(whosIn == "both")
			{
				if(c.tag == "pA")
				{
					whosIn = "pB";
				}
				
				else
				{
					whosIn = "pA";
				}
			}
		}
	}
}
