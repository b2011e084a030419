/*
 * Moves this object at Speed along the Nodes list, aiming one unit above each node, or one unit
 * below when inv is set. With Cycle it wraps from the last node to the first. Without it, Return
 * steps the index back down until the first node's target is reached, then moves forward again.
 */
using UnityEngine;
using System.Collections.Generic;

public class NmiPattern2Nodes : MonoBehaviour 
{

	public List<GameObject> Nodes = new List<GameObject>();
	int i;
	public float Speed;
	public bool Cycle;
	bool Return;
	public bool inv;
	Vector3 destination;

	AudioSource myAudio;

	void Start()
	{
		myAudio = gameObject.GetComponent<AudioSource> ();
		transform.position = Nodes[0].transform.position;
		Return = false;
	}
	
	void Update () 
	{
		float step = Speed * Time.deltaTime;
		if (inv == false) 
		{
			destination = Nodes [i].transform.position + new Vector3 (0, 1, 0);
		} 
		else 
		{
			destination = Nodes [i].transform.position + new Vector3 (0, -1f, 0);
		}

		// Arrival uses Vector3 equality, which MoveTowards reaches because it lands exactly on the
		// target once the remaining distance fits within one step.
		if (transform.position == destination && Return == false)
		{
			if(i >= Nodes.Count-1 && Cycle == false)
				Return = true;
			else
			{
				i++;
				
				if(i > Nodes.Count-1 && Cycle == true)
				{
					i = 0;
				}
			}
		}
		else if(Return == false)
		{
			transform.position = Vector3.MoveTowards(transform.position, destination, step);
		}

		if(transform.position == destination && Return == true)
		{
			i--;

			if(inv == false)
			{
				if(transform.position == Nodes[0].transform.position + new Vector3(0,1,0))
				{
					Return = false;
					i = 0;
				}
			}
			else
			{
				if(transform.position == Nodes[0].transform.position + new Vector3(0,-1,0))
				{
					Return = false;
					i = 0;
				}
			}
		}
		else if(Return == true)
		{
			transform.position = Vector3.MoveTowards(transform.position, destination, step);
		}

	}
}
