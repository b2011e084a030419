/*
 * When OnClick runs, sets the Animator bool named BoolName on Menu to true.
 */
using UnityEngine;

public class StartNewGame : MonoBehaviour 
{
	public GameObject Menu;
	public string BoolName;
	
	void OnClick()
		{
			Menu.GetComponent<Animator>().SetBool(BoolName, true);
		}
}
