// Stand-in for the iTween tweening package: a small working replacement. Each tween is an iTween
// component added to its target; it advances in scaled time (Time.deltaTime) in the frame loop,
// sends onupdate with the eased value and, at the end, oncomplete by SendMessage, then removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>
	/// Only three ease types exist here. iTween has many more and defaults to easeOutExpo, while
	/// Launch falls back to linear.
	/// </summary>
	public enum EaseType { linear, easeInOutCubic, easeInOutCirc }

	enum Kind { Value, Move, Rotate }

	Kind kind;
	Vector3 from, to;
	float time, elapsed;
	bool local, done;
	EaseType ease;
	string onupdate, oncomplete;
	GameObject completeTarget;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		// An odd last argument is dropped silently, where iTween logs an error.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void ValueTo (GameObject target, Hashtable args) {
		Launch (target, args, Kind.Value, new Vector3 (F (args, "from", 0), 0, 0), new Vector3 (F (args, "to", 0), 0, 0));
	}

	public static void MoveTo (GameObject target, Vector3 position, float time) {
		MoveTo (target, Hash ("position", position, "time", time));
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Transform t = target.transform;
		Launch (target, args, Kind.Move, B (args, "islocal") ? t.localPosition : t.position, (Vector3)args ["position"]);
	}

	public static void RotateTo (GameObject target, Hashtable args) {
		Transform t = target.transform;
		Vector3 start = B (args, "islocal") ? t.localEulerAngles : t.eulerAngles, end = (Vector3)args ["rotation"];
		// each angle turns the short way round
		end = start + new Vector3 (Turn (start.x, end.x), Turn (start.y, end.y), Turn (start.z, end.z));
		Launch (target, args, Kind.Rotate, start, end);
	}

	public static void MoveUpdate (GameObject target, Hashtable args) {
		Transform t = target.transform;
		bool isLocal = B (args, "islocal");
		Vector3 p = isLocal ? t.localPosition : t.position;
		p = p + ((Vector3)args ["position"] - p) * Mathf.Clamp01 (Time.deltaTime / F (args, "time", 0.05f));
		if (isLocal) t.localPosition = p;
		else t.position = p;
	}

	public static void Stop (GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween> ()) {
			if (tween.done) continue;
			tween.done = true;
			Destroy (tween);
		}
	}

	static void Launch (GameObject target, Hashtable args, Kind kind, Vector3 from, Vector3 to) {
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.time = F (args, "time", 1f);
		tween.local = B (args, "islocal");
		tween.ease = args.ContainsKey ("easetype") ? (EaseType)args ["easetype"] : EaseType.linear;
		// onupdate always goes to the tween's own object, since an onupdatetarget argument is
		// ignored, as are oncompleteparams and delay.
		tween.onupdate = args ["onupdate"] as string;
		tween.oncomplete = args ["oncomplete"] as string;
		tween.completeTarget = args.ContainsKey ("oncompletetarget") ? (GameObject)args ["oncompletetarget"] : target;
	}

	static float F (Hashtable args, string key, float otherwise) {
		return args.ContainsKey (key) ? System.Convert.ToSingle (args [key]) : otherwise;
	}

	static bool B (Hashtable args, string key) {
		return args.ContainsKey (key) && (bool)args [key];
	}

	static float Turn (float a, float b) {
		return ((b - a) % 360 + 540) % 360 - 180;
	}

	static float Ease (EaseType type, float t) {
		switch (type) {
		case EaseType.easeInOutCubic:
			return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow (2 - 2 * t, 3) / 2;
		case EaseType.easeInOutCirc:
			return t < 0.5f ? (1 - Mathf.Sqrt (1 - 4 * t * t)) / 2 : (Mathf.Sqrt (1 - Mathf.Pow (2 - 2 * t, 2)) + 1) / 2;
		default:
			return t;
		}
	}

	void Update () {
		if (done) return;
		elapsed += Time.deltaTime;
		float t = time <= 0 ? 1 : Mathf.Clamp01 (elapsed / time);
		Vector3 value = from + (to - from) * Ease (ease, t);
		if (kind == Kind.Value) {
			if (onupdate != null) gameObject.SendMessage (onupdate, value.x);
		} else if (kind == Kind.Move) {
			if (local) transform.localPosition = value;
			else transform.position = value;
		} else {
			if (local) transform.localEulerAngles = value;
			else transform.eulerAngles = value;
		}
		if (t < 1) return;
		done = true;
		Destroy (this);
		if (oncomplete != null) completeTarget.SendMessage (oncomplete);
	}
}
