/*
 * Clicking sets the Continue flag on the Menu object's Animator.
 */
using UnityEngine;

public class ContinueGame : MonoBehaviour {
	public GameObject Menu;
	private Animator Animator;
	void OnClick()
	{
		Menu.GetComponent<Animator> ().SetBool ("Continue", true);
	}
}
