// Stand-in for the interface plug-in's sliced sprite, which no registry serves: only the members
// that the game's scripts use. Nothing is drawn.
using UnityEngine;

public class UISlicedSprite : MonoBehaviour {

	public enum Type
	{
		Sliced,
		Tiled,
	}

	public virtual Type type { get { return Type.Sliced; } }
}
