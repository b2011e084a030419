// Stand-in for the Unity 4 engine's player loop: what the engine's own player does and no script
// calls. It runs the frames, the 2D physics and triggers, the level loads, and takes the host's input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		internal static int frame;
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		/// <summary>
		/// Registers the code that builds a level, as the build settings list the scene files.
		/// </summary>
		public static void Register(int index, string name, Action build)
		{
			scenes[index] = build;
			sceneNames[index] = name;
		}

		public static void SetAxis(string axisName, float value)
		{
			Input.axes[axisName] = value;
		}

		/// <summary>
		/// Keeps the object out of the scene as a prefab: it gets no calls, Find doesn't see it,
		/// and Instantiate copies it.
		/// </summary>
		public static GameObject MakePrefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				MakePrefab(child.gameObject);
			return prefab;
		}

		public static string PrefsFile
		{
			get { return PlayerPrefs.file; }
			set { PlayerPrefs.file = value; PlayerPrefs.Forget(); }
		}

		public static bool QuitRequested { get { return Application.quitRequested; } }

		/// <summary>
		/// Clears the whole world for a fresh start.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			destroys.Clear();
			scenes.Clear();
			sceneNames.Clear();
			touching.Clear();
			Input.axes.Clear();
			frame = 0;
			Application.loadedLevel = 0;
			Application.pendingLevel = null;
			Application.quitRequested = false;
			PlayerPrefs.Forget();
		}

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>
		/// Each frame runs FixedUpdate and physics exactly once, unlike Unity, which runs them on a
		/// fixed timestep zero or several times per frame.
		/// </summary>
		public static void Step()
		{
			StartBehaviours();
			foreach (MonoBehaviour b in Running())
				b.Call("FixedUpdate");
			Physics();
			foreach (MonoBehaviour b in Running())
				b.Call("Update");
			foreach (MonoBehaviour b in Running())
				b.RunInvokes();
			foreach (MonoBehaviour b in Running())
				b.RunCoroutines();
			foreach (MonoBehaviour b in Running())
				b.Call("LateUpdate");
			EndFrame();
			frame++;
		}

		static List<MonoBehaviour> Behaviours()
		{
			var all = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (Component c in o.components)
						if (c is MonoBehaviour && !c.destroyed)
							all.Add((MonoBehaviour)c);
			return all;
		}

		static List<MonoBehaviour> Running()
		{
			return Behaviours().FindAll(b => b.Running);
		}

		/// <summary>
		/// Awake, then Start, until no behaviour that has not had them is left (a Start may create more).
		/// </summary>
		static void StartBehaviours()
		{
			List<MonoBehaviour> waiting;
			while ((waiting = Behaviours().FindAll(b => !b.awoken || !b.started && b.enabled)).Count > 0)
			{
				foreach (MonoBehaviour b in waiting)
					b.AwakeOnce();
				foreach (MonoBehaviour b in waiting)
				{
					if (b.started || !b.enabled || !b.gameObject.activeInHierarchy)
						continue;
					b.started = true;
					b.Call("Start");
				}
			}
		}

		/// <summary>
		/// Only trigger contacts are reported here. Solid colliders never push each other apart and
		/// no OnCollision messages are sent, unlike Unity's 2D physics.
		/// </summary>
		static void Physics()
		{
			foreach (GameObject o in objects.ToArray())
			{
				Rigidbody2D body = o.GetComponent<Rigidbody2D>();
				if (body == null || !o.activeInHierarchy)
					continue;
				body.velocity += body.force / body.mass * Time.deltaTime;
				body.velocity *= 1 / (1 + body.drag * Time.deltaTime);
				body.force = new Vector2(0, 0);
				o.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}

			var colliders = new List<Collider2D>();
			foreach (GameObject o in objects)
				if (o.activeInHierarchy)
					colliders.AddRange(o.components.FindAll(c => c is Collider2D && !c.destroyed && ((Collider2D)c).enabled).ConvertAll(c => (Collider2D)c));

			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Reported(colliders[i], colliders[j]) && Overlap(colliders[i], colliders[j]))
						now.Add(Tuple.Create(colliders[i], colliders[j]));

			foreach (var pair in now)
				Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var pair in touching)
				if (!now.Contains(pair) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
					Send(pair, "OnTriggerExit2D");
			touching = now;
		}

		static bool Reported(Collider2D a, Collider2D b)
		{
			return a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && (HasBody(a.transform) || HasBody(b.transform));
		}

		static bool HasBody(Transform t)
		{
			return t != null && (t.GetComponent<Rigidbody2D>() != null || HasBody(t.parent));
		}

		/// <summary>
		/// Boxes are axis-aligned and unscaled here, while Unity's colliders follow the transform's
		/// rotation and scale.
		/// </summary>
		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D && b is CircleCollider2D)
				return Vector2.Distance(a.center, b.center) < ((CircleCollider2D)a).radius + ((CircleCollider2D)b).radius;
			if (a is CircleCollider2D)
				return Overlap(b, a);
			BoxCollider2D box = (BoxCollider2D)a;
			Vector2 half = box.size / 2;
			Vector2 d = b.center - box.center;
			if (b is BoxCollider2D)
			{
				Vector2 other = ((BoxCollider2D)b).size / 2;
				return Math.Abs(d.x) < half.x + other.x && Math.Abs(d.y) < half.y + other.y;
			}
			// The nearest point of the box to the circle's centre.
			Vector2 near = new Vector2(Math.Clamp(d.x, -half.x, half.x), Math.Clamp(d.y, -half.y, half.y));
			return Vector2.Distance(near, d) < ((CircleCollider2D)b).radius;
		}

		static void Send(Tuple<Collider2D, Collider2D> pair, string message)
		{
			Deliver(pair.Item1, pair.Item2, message);
			Deliver(pair.Item2, pair.Item1, message);
		}

		static void Deliver(Collider2D to, Collider2D other, string message)
		{
			foreach (Component c in to.gameObject.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || !b.Running)
					continue;
				if (MonoBehaviour.Method(b.GetType(), message, 1) != null)
					b.Call(message, other);
				else
					b.Call(message);
			}
		}

		static void EndFrame()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value > Time.time + 1e-4f)
					continue;
				destroys.Remove(d);
				GameObject go = d.Key as GameObject;
				if (go != null)
					go.DestroyNow();
				else if ((object)d.Key != null)
					d.Key.destroyed = true;
			}
			if (Application.pendingLevel.HasValue)
			{
				int level = Application.pendingLevel.Value;
				Application.pendingLevel = null;
				foreach (GameObject o in objects.ToArray())
					if (o.transform.parent == null && !o.keptOnLoad && !o.IsDestroyed)
						o.DestroyNow();
				destroys.Clear();
				touching.Clear();
				Application.loadedLevel = level;
				scenes[level]();
			}
		}
	}
}
