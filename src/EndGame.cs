/*
 * Sets the speed of the Character on a collider staying here to NewSpeed.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {
	public float NewSpeed;


	void OnTriggerStay2D(Collider2D c) {
		c.gameObject.GetComponent <Character> ().speed = NewSpeed;
	}

}
