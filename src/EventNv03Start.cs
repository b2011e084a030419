using UnityEngine;

/// <summary>
/// Holds references to four doors, a trigger and two cameras.
/// </summary>
public class EventNv03Start : MonoBehaviour
{
	public GameObject Door01;
	public GameObject Door02;
	public GameObject Door03;
	public GameObject Door04;
	private bool activateEvent;
	public GameObject Trigger;

	public GameObject MainCam;
	public GameObject MovieCam;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
