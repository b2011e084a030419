/*
 * Base for objects a Scr_Buttons switches through Activate and Deactivate.
 */
using UnityEngine;

public abstract class Ingredients : MonoBehaviour {
	public bool isActivated;
	public abstract void Activate ();
	public abstract void Deactivate ();

}
