using UnityEngine;

public class ForParticles : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{
		// Reapplied every frame so the particles stay on the Foreground sorting layer.
		particleSystem.renderer.sortingLayerName = "Foreground";
	}
}
