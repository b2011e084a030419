// Stand-in for the Unity 4 engine (objects, components, transforms and behaviours): a plain
// replacement written from what the game's scripts call, so that they build and run outside the engine.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool IsDestroyed { get { return destroyed; } }

		static bool IsNull(Object o)
		{
			return (object)o == null || o.IsDestroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return this == o as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here, and passing a component throws
			// InvalidCastException. Unity instead copies the component's object and returns the
			// copied component.
			GameObject source = (GameObject)original;
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		/// <summary>
		/// Copies the object with its children and components; fields that point into the copied
		/// hierarchy are pointed at the copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, null, copies);
			foreach (Object o in copies.Values)
			{
				Component c = o as Component;
				if (c == null)
					continue;
				for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = f.GetValue(c) as Object;
						Object mapped;
						if ((object)value != null && copies.TryGetValue(value, out mapped))
							f.SetValue(c, mapped);
					}
				}
			}
			copy.name = source.name + "(Clone)";
			copy.activeSelf = true;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour>())
				if (b.gameObject.activeInHierarchy)
					b.AwakeOnce();
			return copy;
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(source.name);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.SetParentLocal(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component cc = (Component)c.MemberwiseClone();
				cc.Cloned();
				copy.components.Add(cc);
				copies[c] = cc;
			}
			foreach (Transform child in source.transform.children)
				CopyHierarchy(child.gameObject, copy.transform, copies);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keptOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf
		{
			get { return active; }
			internal set { active = value; }
		}

		internal bool activeInHierarchy
		{
			get { return active && !IsDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			if (!value)
				foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
					b.StopAll();
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component
		{
			T c = (T)System.Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			List<T> all = GetComponentsInChildren<T>();
			return all.Count > 0 ? all[0] : null;
		}

		internal List<T> GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					found.Add((T)c);
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found;
		}

		/// <summary>
		/// Calls the parameterless method of that name on each behaviour, as a coroutine when it
		/// returns IEnumerator.
		/// </summary>
		public void SendMessage(string methodName)
		{
			// When no behaviour has the method, nothing happens here, while Unity's SendMessage by
			// default logs a "has no receiver" error.
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				MethodInfo m = b == null ? null : MonoBehaviour.Method(b.GetType(), methodName, 0);
				if (m == null)
					continue;
				if (m.ReturnType == typeof(IEnumerator))
					b.StartCoroutine(methodName);
				else
					m.Invoke(b, null);
			}
		}

		public static GameObject Find(string name)
		{
			// A name containing '/' is matched literally here, while Unity reads it as a path
			// through the hierarchy.
			return Host.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined simply finds nothing here, unlike Unity, which throws for
			// an undefined tag.
			return Host.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}

		internal void DestroyNow()
		{
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			SetActive(false);
			destroyed = true;
			transform.SetParentLocal(null);
			Host.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool IsDestroyed { get { return destroyed || gameObject.IsDestroyed; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		/// <summary>
		/// The old shortcut for the object's active state.
		/// </summary>
		public bool active
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>
		/// Gives a copy made by Instantiate its own state.
		/// </summary>
		internal virtual void Cloned()
		{
		}
	}

	public sealed class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 position
		{
			// A parent's localScale does not stretch the child's offset here, unlike Unity, where
			// the parent's scale multiplies it.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : parentTransform.rotation.inverse * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : parentTransform.rotation.inverse * value; }
		}

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, new Vector3(0, 1, 0));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal bool awoken;
		internal bool started;
		List<Routine> routines = new List<Routine>();
		List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		sealed class Routine
		{
			public string name;
			public IEnumerator body;
			public int frame;
			public float due;
		}

		/// <summary>
		/// Finds a method by name, of any access, with that many parameters, in the type or its bases.
		/// </summary>
		internal static MethodInfo Method(System.Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (System.Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters)
						found = m;
			methods[key] = found;
			return found;
		}

		internal object Call(string name, params object[] args)
		{
			MethodInfo m = Method(GetType(), name, args.Length);
			return m == null ? null : m.Invoke(this, args);
		}

		internal override void Cloned()
		{
			awoken = false;
			started = false;
			routines = new List<Routine>();
			invokes = new List<KeyValuePair<string, float>>();
		}

		internal void AwakeOnce()
		{
			if (awoken)
				return;
			awoken = true;
			Call("Awake");
		}

		internal bool Running { get { return started && enabled && gameObject.activeInHierarchy; } }

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}

		public bool IsInvoking(string methodName)
		{
			return invokes.Exists(i => i.Key == methodName);
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.Key == methodName);
		}

		/// <summary>
		/// The coroutine starts even on an inactive object here, while Unity refuses to start it
		/// and logs an error.
		/// </summary>
		public void StartCoroutine(string methodName)
		{
			IEnumerator body = (IEnumerator)Call(methodName);
			var routine = new Routine { name = methodName, body = body };
			if (Advance(routine))
				routines.Add(routine);
		}

		public void StopCoroutine(string methodName)
		{
			routines.RemoveAll(r => r.name == methodName);
		}

		internal void StopAll()
		{
			routines.Clear();
			invokes.Clear();
		}

		bool Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
				return false;
			// Only WaitForSeconds delays by time here, and any other yielded value waits one
			// frame. Unity also waits on a yielded coroutine, WaitForEndOfFrame or
			// WaitForFixedUpdate.
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = Host.frame;
			routine.due = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		internal void RunInvokes()
		{
			foreach (KeyValuePair<string, float> i in invokes.ToArray())
			{
				if (i.Value > Time.time + 1e-4f || !invokes.Remove(i))
					continue;
				Call(i.Key);
			}
		}

		internal void RunCoroutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || r.frame == Host.frame || r.due > Time.time + 1e-4f)
					continue;
				if (!Advance(r))
					routines.Remove(r);
			}
		}
	}
}
