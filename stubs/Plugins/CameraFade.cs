// Stand-in for the third-party camera fade script, which no registry serves: it moves its overlay
// colour toward the one asked for over that many seconds of frames. Nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour {

	public Color color = new Color(0, 0, 0, 0);
	Color from;
	Color to;
	float duration;
	float elapsed;

	public void StartFade(Color newColor, float seconds)
	{
		from = color;
		to = newColor;
		duration = seconds;
		elapsed = 0;
	}

	void Update ()
	{
		if (elapsed >= duration)
			return;
		elapsed += Time.deltaTime;
		float t = elapsed >= duration ? 1 : elapsed / duration;
		color = new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
	}
}
