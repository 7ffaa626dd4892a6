// Replacement of the iTween tween library (outside code): the calls the game's scripts make, written from their callers.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One tween on its target: it runs over "time" seconds of scaled time with its "easetype", then
/// removes itself and sends "oncomplete" to "oncompletetarget" (the target when absent) with
/// "oncompleteparams". A new tween of the same kind on one object replaces the running one.
/// </summary>
[System.Serializable]
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeInOutQuad, easeInSine, easeInOutSine, easeInBack, easeInOutBack, easeOutBounce }

	[HideInInspector]
	public bool isRunning;
	private string kind;
	private Hashtable args;
	private float duration, elapsed;
	private EaseType ease;
	private bool local;
	private Vector3 from, to;
	private Quaternion fromRotation, toRotation;

	/// <summary>Builds the arguments from key/value pairs; keys match in any case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
	/// <summary>"amount" is in whole turns: 0.5 is half a turn.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }
	public static void LookTo(GameObject target, Hashtable args) { Launch(target, args, "look"); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fade"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake"); }

	/// <summary>Ends every tween on the object at once, without its oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents(typeof(iTween)))
		{
			tween.isRunning = false;
			DestroyImmediate(tween);
		}
	}

	private static void Launch(GameObject target, Hashtable args, string kind)
	{
		string family = kind == "rotateby" ? "rotate" : kind;
		foreach (iTween old in target.GetComponents(typeof(iTween)))
			if (old.kind == family) DestroyImmediate(old);
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.Setup(family, kind, args);
	}

	private static float Number(Hashtable args, string key, float fallback)
	{
		return args[key] == null ? fallback : Convert.ToSingle(args[key]);
	}

	private void Setup(string family, string method, Hashtable args)
	{
		this.kind = family;
		this.args = args;
		// Only time is read for timing in this stub; iTween's delay and speed keys are ignored.
		this.duration = Number(args, "time", 1);
		this.local = args["islocal"] is bool isLocal && isLocal;
		object easing = args["easetype"];
		// With no easetype the stub eases linearly, whereas iTween's default is easeOutExpo.
		this.ease = easing is EaseType e ? e : (easing is string s && Enum.TryParse(s, out e) ? e : EaseType.linear);
		switch (method)
		{
			case "move":
				from = local ? transform.localPosition : transform.position;
				to = (Vector3)args["position"];
				break;
			case "scale":
				from = transform.localScale;
				to = (Vector3)args["scale"];
				break;
			case "rotate":
				from = transform.localEulerAngles;
				Vector3 goal = (Vector3)args["rotation"];
				// Each axis takes the shorter way round.
				for (int i = 0; i < 3; i++) goal[i] = from[i] + Mathf.Repeat(goal[i] - from[i] + 180, 360) - 180;
				to = goal;
				break;
			case "rotateby":
				from = transform.localEulerAngles;
				to = from + (Vector3)args["amount"] * 360;
				break;
			case "look":
				fromRotation = transform.rotation;
				Vector3 direction = (Vector3)args["looktarget"] - transform.position;
				toRotation = direction == Vector3.zero ? fromRotation : Quaternion.LookRotation(direction);
				break;
			case "fade":
				// Fade reads and writes only this object's GUITexture, unlike iTween, which also
				// fades renderers and, by default, the children.
				from = new Vector3(GetComponent<GUITexture>().color.a, 0, 0);
				to = new Vector3(Number(args, "alpha", 0), 0, 0);
				break;
			case "shake":
				from = transform.position;
				to = args["amount"] is Vector3 amount ? amount : new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
				break;
		}
		isRunning = true;
	}

	public virtual void Update()
	{
		if (!isRunning) return;
		elapsed += Time.deltaTime;
		float progress = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		Apply(progress);
		if (progress < 1) return;
		isRunning = false;
		DestroyImmediate(this);
		if (args["oncomplete"] != null)
		{
			GameObject target = args["oncompletetarget"] as GameObject;
			(target != null ? target : gameObject).SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}

	private void Apply(float progress)
	{
		float t = Ease(ease, progress);
		Vector3 value = from + (to - from) * t;
		switch (kind)
		{
			case "move":
				if (local) transform.localPosition = value; else transform.position = value;
				break;
			case "scale":
				transform.localScale = value;
				break;
			case "rotate":
				transform.localEulerAngles = value;
				break;
			case "look":
				transform.rotation = Quaternion.Slerp(fromRotation, toRotation, t);
				break;
			case "fade":
				GUITexture texture = GetComponent<GUITexture>();
				Color color = texture.color;
				color.a = value.x;
				texture.color = color;
				break;
			case "shake":
				// Random offsets within the amount that die away, then the start position again.
				float left = 1 - progress;
				transform.position = from + new Vector3(UnityEngine.Random.Range(-1f, 1f) * to.x, UnityEngine.Random.Range(-1f, 1f) * to.y, UnityEngine.Random.Range(-1f, 1f) * to.z) * left;
				break;
		}
	}

	private static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f, s2 = s * 1.525f;
		switch (type)
		{
			case EaseType.easeOutQuad: return -t * (t - 2);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			case EaseType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case EaseType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
			case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
			case EaseType.easeInOutBack:
				t *= 2;
				if (t < 1) return t * t * ((s2 + 1) * t - s2) / 2;
				t -= 2;
				return (t * t * ((s2 + 1) * t + s2) + 2) / 2;
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default: return t;
		}
	}
}
