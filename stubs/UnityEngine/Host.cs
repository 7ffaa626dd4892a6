// Stand-in for the Unity engine: the player loop and the hooks a host program uses to drive it
// (register scene builders, load a scene, run one frame, keep prefabs out of the scene).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static string pendingScene;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static bool building;
		static int frame;

		/// <summary>Where print, Debug.Log, sounds and scene loads are written.</summary>
		public static Action<string> Log = Console.WriteLine;
		/// <summary>Exceptions thrown by scripts; the frame goes on, as in Unity.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static void Register(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		/// <summary>Marks a template object (and its children): it stays out of the scene and gets no messages.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform c in go.transform.children) Prefab(c.gameObject);
			return go;
		}

		public static void Load(string name) { pendingScene = name; LoadPending(); }

		/// <summary>The active scene object with this name, or null.</summary>
		public static GameObject Find(string name) { return Live().FirstOrDefault(g => g.name == name); }

		/// <summary>The active scene objects (prefabs left out).</summary>
		public static GameObject[] Live() { return objects.Where(g => !g.destroyed && !g.prefab && g.activeInHierarchy).ToArray(); }

		static MonoBehaviour[] Scripts() { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

		/// <summary>
		/// Physics steps and trigger messages come after Update and coroutines here, whereas Unity
		/// runs FixedUpdate physics and trigger callbacks before Update; as in Unity, every newly
		/// running script gets Start before any script gets Update, and scaled deltaTime drives
		/// movement.
		/// </summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			MonoBehaviour[] scripts = Scripts();
			foreach (MonoBehaviour mb in scripts)
				if (Runs(mb) && !mb.started) { mb.started = true; Send(mb, "Start"); }
			Mouse();
			foreach (MonoBehaviour mb in scripts)
				if (Runs(mb) && mb.started) Send(mb, "Update");
			StepCoroutines();
			foreach (Component c in Live().SelectMany(g => g.components).ToArray())
			{
				if (c is NavMeshAgent agent) agent.Step(Time.deltaTime);
				else if (c is Rigidbody body) body.Step(Time.deltaTime);
			}
			Triggers();
			foreach (MonoBehaviour mb in Scripts())
				if (Runs(mb) && mb.started) Send(mb, "LateUpdate");
			float now = Time.time;
			var due = destroyQueue.Where(d => d.at <= now).ToArray();
			destroyQueue.RemoveAll(d => d.at <= now);
			foreach (var d in due) DestroyNow(d.obj);
			LoadPending();
		}

		static bool Clickable(GameObject g)
		{
			if (!g || g.prefab || !g.activeInHierarchy) return false;
			GUIElement e = g.GetComponent<GUIElement>();
			return e == null || e.enabled;
		}

		/// <summary>
		/// OnMouseUpAsButton goes out on every release here, while Unity sends it only when the
		/// pointer is still over the object that was pressed.
		/// </summary>
		static void Mouse()
		{
			if (Input.pressTarget)
			{
				Input.held = Input.pressTarget;
				Input.pressTarget = null;
				if (Clickable(Input.held)) Input.held.SendMessage("OnMouseDown");
			}
			else if (Clickable(Input.held)) Input.held.SendMessage("OnMouseDrag");
			if (!Input.releasePending) return;
			Input.releasePending = false;
			if (Clickable(Input.held))
			{
				Input.held.SendMessage("OnMouseUp");
				Input.held.SendMessage("OnMouseUpAsButton");
			}
			Input.held = null;
		}

		/// <summary>Calls a message by name; a method returning IEnumerator is started as a coroutine.</summary>
		internal static void Send(MonoBehaviour mb, string name, object arg = null)
		{
			var key = (mb.GetType(), name, arg != null);
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderBy(x => (x.GetParameters().Length == 1) == (arg != null) ? 0 : 1).FirstOrDefault();
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator e) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Report(mb, name, ex.InnerException); }
		}

		static void Report(MonoBehaviour mb, string name, Exception ex)
		{
			string line = "Exception in " + mb.GetType().Name + "." + name + ": " + ex;
			Errors.Add(line);
			Log(line);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = frame;
			c.waitFor = null;
			c.resumeAt = 0;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception ex) { c.done = true; Report(c.owner, "coroutine", ex); return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
			else if (y is Coroutine co) c.waitFor = co;
			else if (y is IEnumerator e) c.waitFor = StartCoroutine(c.owner, e);
		}

		static void StepCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.steppedFrame == frame || (c.waitFor != null && !c.waitFor.done) || Time.time < c.resumeAt) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine c in coroutines)
				for (Transform t = c.owner.transform; (object)t != null; t = t.parent)
					if (t.gameObject == go) c.done = true;
		}

		internal static void AwakeTree(GameObject go)
		{
			if (building || go.prefab || go.destroyed || !go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				if (!mb.awoken && !mb.destroyed) { mb.awoken = true; Send(mb, "Awake"); }
			foreach (Transform t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
		}

		/// <summary>Instantiate: copies the object, its children and components; fields that point inside the original point at the copies.</summary>
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour mb in map.Values.OfType<MonoBehaviour>().ToArray()) Remap(mb, map);
			AwakeTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, Object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, layer = src.layer };
			go.SetActive(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform, s = src.transform;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			t.SetParentKeepLocal(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				// The shallow copy keeps every field, private and NonSerialized ones included,
				// while Unity's Instantiate copies only serialized fields and leaves the rest at
				// their initial values.
				Component cc = (Component)c.ShallowCopy();
				cc.gameObject = go;
				if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				cc.Copied();
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in s.children.ToArray()) CopyTree(child.gameObject, t, map);
			return go;
		}

		static void Remap(MonoBehaviour mb, Dictionary<object, Object> map)
		{
			for (Type type = mb.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(mb);
					if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(mb, m);
					else if (v is Object[] array)
					{
						Object[] copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if ((object)copy[i] != null && map.TryGetValue(copy[i], out m)) copy[i] = m;
						f.SetValue(mb, copy);
					}
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					if (mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
		}

		/// <summary>Sends OnTriggerEnter/Stay/Exit to both objects while their bounds overlap and one is a trigger.</summary>
		static void Triggers()
		{
			Collider[] cols = Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider a = cols[i], b = cols[j];
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					if (!a || !b || !a.enabled || !b.enabled) continue;
					string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					now.Add((a, b));
					a.gameObject.SendMessage(message, b);
					b.gameObject.SendMessage(message, a);
				}
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && a && b)
				{
					a.gameObject.SendMessage("OnTriggerExit", b);
					b.gameObject.SendMessage("OnTriggerExit", a);
				}
			touching = now;
		}

		static void LoadPending()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action build)) { Log("No scene named " + name); return; }
			// Every root object is destroyed on a load, including any that Unity would keep
			// through DontDestroyOnLoad.
			foreach (GameObject go in objects.ToArray())
				if ((object)go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			touching.Clear();
			Input.Reset();
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneOrder.IndexOf(name);
			Log("Loaded scene " + name);
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if ((object)go.transform.parent == null) AwakeTree(go);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Input as the host sets it: touches, named buttons, the mouse position and mouse presses on one object.</summary>
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static readonly HashSet<string> wanted = new HashSet<string>(), down = new HashSet<string>(), before = new HashSet<string>();
		internal static GameObject pressTarget, held;
		internal static bool releasePending;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; set; }
		/// <summary>
		/// Any button name works here, while Unity throws for a name that is not set up in its
		/// input settings.
		/// </summary>
		public static bool GetButtonDown(string name) { return down.Contains(name) && !before.Contains(name); }
		public static bool GetButtonUp(string name) { return !down.Contains(name) && before.Contains(name); }

		public static void SetButton(string name, bool pressed) { if (pressed) wanted.Add(name); else wanted.Remove(name); }
		public static void SetTouches(params Touch[] list) { touches = list; }
		/// <summary>The mouse goes down on this object (OnMouseDown, then OnMouseDrag each frame while held).</summary>
		public static void MouseDown(GameObject target) { pressTarget = target; }
		/// <summary>The mouse is released over the held object (OnMouseUp, OnMouseUpAsButton).</summary>
		public static void MouseUp() { releasePending = true; }

		internal static void NextFrame()
		{
			before.Clear(); before.UnionWith(down);
			down.Clear(); down.UnionWith(wanted);
		}
		internal static void Reset() { pressTarget = held = null; releasePending = false; touches = new Touch[0]; }
	}
}
