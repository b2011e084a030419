using UnityEngine;

/// <summary>
/// Per-waypoint data read by EndScene.
/// </summary>
public class Node : MonoBehaviour {
	
	public float xAxis;
	public float yAxis;
	public float characterSpeed;
	public bool stop;
	public float timeStopped;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
