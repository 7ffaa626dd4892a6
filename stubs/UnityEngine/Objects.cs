// Stand-in for the Unity engine: objects, components, transforms, coroutines and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Base of everything in a scene; a destroyed Object compares equal to null.</summary>
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Host.destroyQueue.Add((obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
		public static Object[] FindObjectsOfType(Type type)
		{
			// Only components are searched, so FindObjectsOfType(typeof(GameObject)) comes back
			// empty here, unlike Unity, which returns the scene's GameObjects.
			return Host.Live().SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		bool activeSelfValue = true;
		internal bool prefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
		{
			foreach (Type t in components)
				if (t != typeof(RectTransform)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was && !activeInHierarchy) Host.StopCoroutines(this);
			if (!was && activeInHierarchy) Host.AwakeTree(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Host.AwakeTree(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

		/// <summary>Calls the named method on every script of this object; one returning IEnumerator runs as a coroutine.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				Host.Send(mb, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
		/// <summary>Lets a copy made by Instantiate drop state it must not share with the original.</summary>
		internal virtual void Copied() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled here only stores the flag, unlike Unity, which calls OnEnable or
		/// OnDisable on the change.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Position, rotation and scale in a parent/child hierarchy.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// World position and rotation are kept across the reparent but localScale is left
				// as it was, so the world scale can change, unlike Unity, which also adjusts the
				// local scale.
				Vector3 p = position; Quaternion r = rotation;
				SetParentKeepLocal(value);
				position = p; rotation = r;
			}
		}
		internal void SetParentKeepLocal(Transform value)
		{
			if ((object)parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if ((object)value != null) value.children.Add(this);
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTransform == null ? v : parentTransform.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition), s = localScale;
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Translate(float x, float y, float z) { position += TransformDirection(new Vector3(x, y, z)); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
		public Transform GetChild(int index) { return children[index]; }
	}

	public class RectTransform : Transform { }

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal Coroutine waitFor;
		internal int steppedFrame;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>The scene is replaced at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingScene = name; }
		/// <summary>
		/// An index outside the scene list queues a scene named "#" plus the index, unlike Unity,
		/// which logs an error and loads nothing.
		/// </summary>
		public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < Host.sceneOrder.Count ? Host.sceneOrder[index] : "#" + index); }
	}

	/// <summary>Kept in memory; a missing key reads as 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}
}
