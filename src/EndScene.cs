/*
 * Moves a Character along the Nodes list as a scripted walk while its onMovie flag is set,
 * stepping toward the current node at Speed each physics step. On reaching a node it copies that
 * node's animation axes, or, for a stop node, sets Speed to zero, shows a standing pose and
 * schedules ChangeSpeed after timeStopped, then advances to the next node. At the last node it
 * applies that node's axes and characterSpeed and stays there.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndScene : MonoBehaviour {
	
	public List<GameObject> Nodes = new List<GameObject>();
	public float Speed;
	public float NewSpeed;
	int i = 0;
	float myXaxisValue;
	float myYaxisValue;
	// Use this for initialization
	void Start () {
		GetComponent<Character> ().onMovie = true;
	
	}
	bool amiStop;
	bool myStop;
	
	void FixedUpdate () {
		
		float step =  Speed * Time.deltaTime;
		
		if(GetComponent<Character> ().onMovie == true ){
			if (this.transform.position == Nodes[i].transform.position){
				if(i >= Nodes.Count-1){
					GetComponent<Character> ().xAxisValueForAnimation = Nodes[i].GetComponent<Node>().xAxis;
					GetComponent<Character> ().yAxisValueForAnimation = Nodes [i].GetComponent<Node> ().yAxis;
					GetComponent<Character> ().speed = Nodes [i].GetComponent<Node>().characterSpeed;	
				}
				else{
					if(Nodes[i].GetComponent<Node>().stop == true){
						Speed = 0;
						NewSpeed = Nodes [i].GetComponent<Node>().characterSpeed;
						if(IsInvoking("ChangeSpeed") == false){
							GetComponent<Character> ().xAxisValueForAnimation = 0;
							GetComponent<Character> ().yAxisValueForAnimation = 0;
							Invoke ("ChangeSpeed",Nodes [i].GetComponent<Node>().timeStopped);
						}

					}
					else{
						GetComponent<Character> ().xAxisValueForAnimation = Nodes[i].GetComponent<Node>().xAxis;
						GetComponent<Character> ().yAxisValueForAnimation = Nodes [i].GetComponent<Node> ().yAxis;
					}
					i++;
				}
			}
			else {
				this.transform.position = Vector3.MoveTowards(transform.position, Nodes[i].transform.position, step);
			}
		}
	}
	
	public void ChangeSpeed(){
		Speed = NewSpeed;
		// i was already advanced past the stop node, so i-1 is that node; clearing its stop flag
		// resumes with its axes and speed.
		GetComponent<Character>().xAxisValueForAnimation = Nodes[i-1].GetComponent<Node>().xAxis;
		GetComponent<Character> ().yAxisValueForAnimation = Nodes [i-1].GetComponent<Node> ().yAxis;
		Nodes [i-1].GetComponent<Node> ().stop = false;
	}
}
