using UnityEngine;

/// <summary>
/// Menu button handlers hooked up from the UI.
/// </summary>
public class Buttons : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NewGame(){
		
		// Loads the scene by name, so it must be in the build settings.
		Application.LoadLevel("scene");
	}
	public void Credits(){
		Application.LoadLevel ("");
	}
	public void QuitGame(){
		Application.Quit ();
	}
}
