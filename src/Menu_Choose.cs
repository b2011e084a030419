/*
 * Shows the continue button set when a LevelSave preference exists, otherwise the new-game set;
 * NewGame loads scene index 2 and ContinueGame loads the saved index.
 */
using UnityEngine;

public class Menu_Choose : MonoBehaviour {

	public GameObject ButtonsNoPrefs;
	public GameObject ButtonsPrefs;

	public GameObject sound;
	void Start () 
	{
		if(PlayerPrefs.HasKey("LevelSave"))
		{
			ButtonsPrefs.SetActive (true);
			ButtonsNoPrefs.SetActive (false);
		}
		else
		{
			ButtonsPrefs.SetActive (false);
			ButtonsNoPrefs.SetActive (true);
		}
	}
	
	void NewGame()
	{
		Application.LoadLevel(2);
	}
	
	void ContinueGame()
	{
		Application.LoadLevel(PlayerPrefs.GetInt("LevelSave"));
	}
}
