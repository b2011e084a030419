/*
 * Sets finalEnterTrigger on the main camera's Camdistance component once objects tagged pA and pB
 * are both inside this trigger, checking each physics step; nothing here sets it back to false.
 */
using UnityEngine;

public class Changementcameratargetfinal : MonoBehaviour {
	private Camdistance Camdistance;

	private bool EnterpA;
	private bool EnterpB;

	void Start () {
		Camdistance = Camera.main.GetComponent<Camdistance>();
	}

	void FixedUpdate () {
		if (EnterpA == true && EnterpB == true)
		{
			Camdistance.finalEnterTrigger = true;
		}
	
	}
	
	void OnTriggerEnter2D(Collider2D c)
	{
		if(c.tag == "pA")
		{
			EnterpA = true;
		}
		if(c.tag == "pB")
		{
			EnterpB = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D c)
	{
		if(c.tag == "pA")
		{
			EnterpA = false;
		}
		if(c.tag == "pB")
		{
			EnterpB = false;
		}
	}
}
