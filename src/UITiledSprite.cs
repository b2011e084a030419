/*
 * A sliced sprite whose type property always reports Tiled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite {

	#region Properties

	public override Type type { get { return Type.Tiled; } }

	#endregion
}
