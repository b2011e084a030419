/*
 * Fades a background sprite at scene start. The sprite is made fully opaque in Start. Once both
 * players are found, they are held in movie mode for 2 seconds plus a fade in frameNmbr+1 steps
 * 0.05 s apart, toward transparent or, when ajout is set, toward opaque, and are then released.
 */
using UnityEngine;
using System.Collections;

public class EventStart : MonoBehaviour {
	Color myColor;
	public int frameNmbr;
	public GameObject MyBackGround;
	public GameObject pA;
	public GameObject pB;
	public bool ajout;


	// Use this for initialization
	void Start () {

		myColor = MyBackGround.gameObject.GetComponent<SpriteRenderer>().color;
		myColor.a = 1f;
		MyBackGround.gameObject.GetComponent<SpriteRenderer>().color = myColor;
	}
	
	void FixedUpdate () {
		// The players may spawn after Start, so they are looked up here; the fade starts on the
		// first step where both are found.
		if (pA == null || pB == null) {
			pA = GameObject.FindGameObjectWithTag ("pA");
			pB = GameObject.FindGameObjectWithTag ("pB");
			if (pA != null && pB != null)
				StartCoroutine ("Alpha");
		}
	}



	IEnumerator Alpha()
	{

		pA.GetComponent<Character> ().onMovie = true;
		pB.GetComponent<Character> ().onMovie = true;
		pA.GetComponent<Character> ().yAxisValueForAnimation = 0;
		pB.GetComponent<Character> ().yAxisValueForAnimation = 0;
		yield return new WaitForSeconds (2);
		if (ajout == false) {
			// With frameNmbr 20, alpha runs 1, 0.95, … 0 in 21 steps, about 1.05 s.
			for(float i= frameNmbr; i>=0; i--){
				myColor.a = i/frameNmbr;
				MyBackGround.gameObject.GetComponent<SpriteRenderer>().color = myColor;
				yield return new WaitForSeconds (0.05f);
			}
		}
		else{
			for(float i= 0; i<=frameNmbr; i++){
				myColor.a = i/frameNmbr;
				MyBackGround.gameObject.GetComponent<SpriteRenderer>().color = myColor;
				yield return new WaitForSeconds (0.05f);
			}
		}

		pA.GetComponent<Character> ().onMovie = false;
		pB.GetComponent<Character> ().onMovie = false;
	}

}
