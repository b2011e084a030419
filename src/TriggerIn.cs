/*
 * While both pA and pB are inside this trigger, each fixed step sets MyEvent's
 * MoveCamera.Activation to true.
 */
using UnityEngine;

public class TriggerIn : MonoBehaviour 
{
	private bool activation = true;
	private bool EnterpA;
	private bool EnterpB;
	public GameObject MyEvent;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void FixedUpdate () 
	{
		// The enter flags are cleared on exit, but an Activation that is already true stays true.
		if(EnterpA && EnterpB)
		{
			MyEvent.GetComponent<MoveCamera>().Activation = true;		
		}
	}
	
	void OnTriggerEnter2D(Collider2D c)
	{
		if (c.tag == "pA")
		{
			EnterpA = true;
		}
		
		if (c.tag == "pB")
		{
			EnterpB = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D c)
	{
		if (c.tag == "pA")
		{
			EnterpA = false;
		}
		
		if (c.tag == "pB")
		{
			EnterpB = false;
		}
	}
}
