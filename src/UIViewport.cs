using UnityEngine;

/// <summary>
/// Attach this script to a camera object and it will use its current viewable area to make the specified camera
/// focus on it. This is a great way to have location-specific details in a level while keeping the main scene
/// still fully viewable.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom edge comes from bottomRight. On an 800x600
			// screen, tl (200,450) and br (600,150) give rect (0.25, 0.25, 0.5, 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Ortho size follows the rect height, so fullSize 1 and height 0.5 give 0.5.
			float s = fullSize * rect.height;

			// Assigned only on change to avoid resetting the camera every frame.
			if (rect != mCam.rect) mCam.rect = rect;

			if (mCam.orthographicSize != s)
				mCam.orthographicSize = s;
		}
	}
}
