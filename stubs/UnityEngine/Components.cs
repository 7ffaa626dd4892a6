// Stand-in for the Unity engine: renderers, colliders and physics, agents, animation, audio, GUI and camera.
// Nothing is drawn or animated; art is blank named placeholders; sounds are written to the log by name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class Avatar : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material materialInstance;
		public bool enabled = true;
		public Material material { get { return materialInstance ?? (materialInstance = new Material()); } set { materialInstance = value; } }
		internal override void Copied() { if (materialInstance != null) materialInstance = (Material)materialInstance.ShallowCopy(); }
	}

	/// <summary>Axis-aligned world bounds are enough for rays and triggers.</summary>
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		protected abstract Vector3 LocalExtents { get; }

		/// <summary>
		/// World bounds here ignore the transform's rotation and treat spheres and capsules as
		/// boxes, so a ray or trigger can touch empty corners; in Unity a collider keeps its own
		/// shape and turns with its transform.
		/// </summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), s = transform.lossyScale, e = LocalExtents;
			Vector3 ext = new Vector3(Mathf.Abs(e.x * s.x), Mathf.Abs(e.y * s.y), Mathf.Abs(e.z * s.z));
			min = c - ext;
			max = c + ext;
		}

		internal bool Overlaps(Collider other)
		{
			Bounds(out Vector3 amin, out Vector3 amax);
			other.Bounds(out Vector3 bmin, out Vector3 bmax);
			for (int i = 0; i < 3; i++)
				if (amax[i] < bmin[i] || bmax[i] < amin[i]) return false;
			return true;
		}

		/// <summary>Distance along the ray to where it enters the bounds, or -1 (also when it starts inside).</summary>
		internal float Enter(Ray ray, float maxDistance, out Vector3 normal)
		{
			Bounds(out Vector3 min, out Vector3 max);
			float tmin = 0, tmax = maxDistance;
			normal = Vector3.zero;
			bool entered = false;
			for (int a = 0; a < 3; a++)
			{
				float o = ray.origin[a], d = ray.direction[a];
				if (Mathf.Abs(d) < 1e-9f)
				{
					if (o < min[a] || o > max[a]) return -1;
					continue;
				}
				float t1 = (min[a] - o) / d, t2 = (max[a] - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) { tmin = t1; entered = true; normal = Vector3.zero; normal[a] = d > 0 ? -1 : 1; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return -1;
			}
			return entered ? tmin : -1;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		protected override Vector3 LocalExtents { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		protected override Vector3 LocalExtents { get { return new Vector3(radius, radius, radius); } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		protected override Vector3 LocalExtents { get { return new Vector3(radius, System.MathF.Max(height / 2, radius), radius); } }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled, non-trigger collider the ray enters (the Ignore Raycast layer is skipped).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Host.Live().Where(g => g.layer != 2).SelectMany(g => g.components.OfType<Collider>()))
			{
				// This stub skips trigger colliders, while Unity's raycasts hit triggers by
				// default unless the query is set to ignore them.
				if (!c.enabled || c.isTrigger || c.destroyed) continue;
				float d = c.Enter(ray, maxDistance, out Vector3 normal);
				if (d < 0 || d >= best) continue;
				best = d;
				hitInfo = new RaycastHit { collider = c, distance = d, normal = normal, point = ray.origin + ray.direction * d };
			}
			return best < float.MaxValue;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		/// <summary>A force applied over one fixed step of 0.02 s.</summary>
		public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
		/// <summary>
		/// Bodies fly freely under gravity with no collisions, drag or rest, unlike Unity, where a
		/// rigidbody stops against other colliders.
		/// </summary>
		internal void Step(float dt)
		{
			if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
			transform.position += velocity * dt;
		}
	}

	/// <summary>Moves its transform in a straight line to the destination at speed, facing its way.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		bool hasPath;
		public Vector3 destination { get; private set; }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }
		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
		/// <summary>
		/// This agent reaches full speed at once, turns instantly and crosses anything in its way,
		/// while Unity's agent accelerates, turns at a limited angular speed and follows the baked
		/// navigation mesh.
		/// </summary>
		internal void Step(float dt)
		{
			if (!enabled || !hasPath) return;
			Vector3 to = destination - transform.position;
			float left = to.magnitude - stoppingDistance;
			if (left <= 0) return;
			Vector3 flat = new Vector3(to.x, 0, to.z);
			if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
			transform.position += to.normalized * System.MathF.Min(speed * dt, left);
		}
	}

	public class Animation : Behaviour { }

	/// <summary>Keeps its parameters; nothing animates.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public Avatar avatar;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out bool v) && v; }
		/// <summary>
		/// Here a trigger stays true until something sets it false and any parameter name is
		/// accepted; in Unity a trigger is reset when a transition consumes it and an unknown name
		/// only logs a warning.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public static int StringToHash(string name)
		{
			int h = unchecked((int)2166136261);
			foreach (char ch in name) h = unchecked((h ^ ch) * 16777619);
			return h;
		}
		internal override void Copied() { parameters = new Dictionary<string, bool>(parameters); }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	/// <summary>Silent: each clip started is written to the log by name.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		public AudioClip clip;
		public AudioRolloffMode rolloffMode;
		public void PlayOneShot(AudioClip sound) { if (sound) Host.Log("sound: " + sound.name); }
		public void Play() { if (clip) Host.Log("music: " + clip.name); }
		public void Pause() { }
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		/// <summary>Whether a screen point falls on pixelInset placed at transform.position times the screen size.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			return new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
		public float lineSpacing = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return (Camera)Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			float tan = System.MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((2 * p.x / Screen.width - 1) * tan * aspect, (2 * p.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public float lineSpacing = 1;
		public TextAnchor alignment;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}
}

namespace Boo.Lang.Runtime
{
	/// <summary>Stand-in for the Boo runtime's string concatenation.</summary>
	public static class RuntimeServices
	{
		public static string op_Addition(string a, object b) { return a + b; }
		public static string op_Addition(object a, string b) { return a + b; }
		public static string op_Addition(string a, string b) { return a + b; }
	}
}

namespace UnityScript.Lang
{
	/// <summary>Stand-in for the UnityScript runtime's builtins.</summary>
	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, System.Globalization.CultureInfo.InvariantCulture); }
	}
}
