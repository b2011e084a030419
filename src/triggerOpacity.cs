/*
 * On the first entry by pA or pB, fades MyBackGround's sprite alpha in frameNmbr steps spaced 0.02
 * seconds apart. The fade runs in from 0 when ajoutA is set, and out from 1 otherwise. Start sets
 * the opening alpha, and alreadyStarted keeps the fade from running more than once.
 */
using UnityEngine;
using System.Collections;

public class triggerOpacity : MonoBehaviour
{

	bool EnterpA;
	bool EnterpB;
	public int frameNmbr;
	public GameObject MyBackGround;
	bool alreadyStarted = false;
	private Color myColor;
	public bool ajoutA;
	
	void Start() {
		myColor = MyBackGround.gameObject.GetComponent<SpriteRenderer>().color;
		if(ajoutA == true)	{myColor.a = 0;MyBackGround.gameObject.GetComponent<SpriteRenderer>().color = myColor;}
		else{myColor.a = 1;MyBackGround.gameObject.GetComponent<SpriteRenderer>().color = myColor;}
	}
	void OnTriggerEnter2D(Collider2D c){
		if(c.tag == "pA"||c.tag == "pB")
		{
			if( alreadyStarted == false)
			{
			StartCoroutine("Alpha");
			alreadyStarted = true;
			}
		}
	}

	IEnumerator Alpha()
	{
		if(ajoutA == true)
		{
		for (float i = 1; i <= frameNmbr; i ++)
		{
			myColor.a = i/frameNmbr;
			MyBackGround.gameObject.GetComponent<SpriteRenderer>().color = myColor;
			yield return new WaitForSeconds(0.02f);
		}
		}else if(ajoutA == false)
		{
			// The count includes 0, so frameNmbr 4 gives alpha values of 1, 0.75, 0.5, 0.25 and 0:
			// five steps, ending fully transparent.
			for (float i = frameNmbr; i >= 0; i --)
			{
				myColor.a = i/frameNmbr;
				MyBackGround.gameObject.GetComponent<SpriteRenderer>().color = myColor;
				yield return new WaitForSeconds(0.02f);
			}
		}
	}

}
