using UnityEngine;

/// <summary>
/// Keeps defaultVolume but applies no volume of its own.
/// </summary>
public class VolumeSetter : MonoBehaviour {

	private float defaultVolume;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
