// Stand-in for the Unity 4 engine (built-in components): a plain replacement written from what the
// game's scripts call. Nothing is drawn or heard; each keeps the state that the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>
		/// The first enabled camera on an active object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject o in Host.objects)
				{
					Camera c = o.GetComponent<Camera>();
					if (c != null && c.enabled && o.tag == "MainCamera" && o.activeInHierarchy)
						return c;
				}
				return null;
			}
		}

		/// <summary>
		/// Orthographic projection through the camera's position, size and rect onto the screen.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float pixelWidth = rect.width * Screen.width;
			float pixelHeight = rect.height * Screen.height;
			float halfWidth = orthographicSize * pixelWidth / pixelHeight;
			return new Vector3(
				rect.x * Screen.width + (d.x / (2 * halfWidth) + 0.5f) * pixelWidth,
				rect.y * Screen.height + (d.y / (2 * orthographicSize) + 0.5f) * pixelHeight,
				d.z);
		}
	}

	public sealed class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		internal string playedState;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }

		public bool GetBool(string name)
		{
			object v;
			return parameters.TryGetValue(name, out v) && (bool)v;
		}

		public int GetInteger(string name)
		{
			object v;
			return parameters.TryGetValue(name, out v) ? (int)v : 0;
		}

		public void Play(string stateName)
		{
			playedState = stateName;
		}

		internal override void Cloned()
		{
			parameters = new Dictionary<string, object>(parameters);
		}
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		internal AudioClip oneShot;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// Play only sets isPlaying, which stays true until Stop, unlike Unity, where it turns
		/// false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { oneShot = clip; }
		/// <summary>
		/// volumeScale is ignored here, while Unity scales the clip's loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShot = clip; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public sealed class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal Vector2 center { get { return (Vector2)transform.position + offset; } }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float drag;
		internal Vector2 force;

		public void AddForce(Vector2 force)
		{
			this.force += force;
		}
	}
}
