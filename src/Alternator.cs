/*
 * Toggles every Ingredients in activables on a repeating Invoke timer. Each Alternate call flips
 * each target's activation state and then schedules itself again, so the chain runs until
 * Deactivate cancels it. Activate starts the chain at once if this object is inactive, and Start
 * begins it after delayBeforeStart when it is already active.
 */
using UnityEngine;
using System.Collections.Generic;

public class Alternator : Ingredients {
	
	public System.Collections.Generic.List<Ingredients> activables = new List<Ingredients>();
	public float timeActivated = 2f;
	public float timeDeactivated = 2f;
	public float delayBeforeStart = 1f;
	private bool activationStep;
	
	void Start () {
		if(isActivated){
			Invoke("Alternate", delayBeforeStart);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Alternate(){
		foreach(Ingredients activable in activables){
			if(activable.isActivated){
				activable.Deactivate();
			}
			else{
				activable.Activate();
			}
		}
		
		activationStep = !activationStep;
		
		// activationStep starts false, so the first call sets it true and waits timeDeactivated;
		// the next call waits timeActivated, and so on.
		if(!activationStep){
			Invoke("Alternate",timeActivated);
		}
		else{
			Invoke("Alternate",timeDeactivated);
		}
	}
	
	public override void Activate()
	{
		// A second Activate before Deactivate leaves the running timer chain alone.
		if(!isActivated){
			isActivated = true;
			Alternate();
		}
	}
	
	public override void Deactivate()
	{
		if(IsInvoking("Alternate")){
			CancelInvoke("Alternate");	
		}
		isActivated = false;
	}
}
