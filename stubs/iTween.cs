// A small working replacement for iTween, written from its callers: tweens of an object's local
// position, scale and rotation, or of a plain value, over the engine's frames, eased. Each tween is
// a script on the tweened object, as in iTween.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeOutBounce }
	public enum LoopType { none, pingPong }

	string kind, onupdate;
	Vector3 from, to;
	Vector3[] path;
	float time, elapsed;
	EaseType ease;
	LoopType loop;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}
	/// <summary>
	/// Moves always use localPosition here, while iTween's MoveTo works in world space unless
	/// "islocal" is set.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "position", args, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "position", args, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotation", args, false); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args, false); }
	public static void Stop(GameObject target) {
		foreach (iTween tween in target.components.OfType<iTween>().ToList()) DestroyNow(tween);
	}

	// The arguments are read at once: the callers reuse and clear their Hashtable.
	static void Launch(GameObject target, string kind, Hashtable args, bool fromGiven) {
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.time = Convert.ToSingle(args["time"] ?? 1f);
		// Without an easetype this stub runs linear, whereas iTween defaults to easeOutExpo.
		t.ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.linear;
		t.loop = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
		t.onupdate = args["onupdate"] as string;
		if (kind == "value") {
			// Only float values tween here; iTween's ValueTo also takes Vector3, Color and other
			// types.
			t.from.x = Convert.ToSingle(args["from"]);
			t.to.x = Convert.ToSingle(args["to"]);
			return;
		}
		Vector3 now = t.Get();
		Vector3[] path = args["path"] as Vector3[];
		if (path != null) { t.path = new[] { now }.Concat(path).ToArray(); return; }
		Vector3 given = new Vector3(Axis(args, "x", now.x), Axis(args, "y", now.y), Axis(args, "z", now.z));
		t.from = fromGiven ? given : now;
		t.to = fromGiven ? now : given;
		if (fromGiven) t.Set(given);
	}

	static float Axis(Hashtable args, string key, float now) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : now; }

	Vector3 Get() {
		return kind == "position" ? transform.localPosition : kind == "scale" ? transform.localScale : transform.localEulerAngles;
	}

	void Set(Vector3 v) {
		if (kind == "position") transform.localPosition = v;
		else if (kind == "scale") transform.localScale = v;
		else transform.localEulerAngles = v;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float e) {
		return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
	}

	float Ease(float p) {
		switch (ease) {
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeOutQuad: return p * (2 - p);
			case EaseType.easeOutBounce:
				if (p < 1 / 2.75f) return 7.5625f * p * p;
				if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f;
				return 7.5625f * p * p + 0.984375f;
			default: return p;
		}
	}

	void Update() {
		elapsed += Time.deltaTime;
		float p = Math.Min(elapsed / time, 1f), e = Ease(p);
		if (kind == "value") {
			if (onupdate != null) gameObject.SendMessage(onupdate, from.x + (to.x - from.x) * e);
		} else {
			float along = e * (path == null ? 1 : path.Length - 1);
			int i = Math.Min((int)along, path == null ? 0 : path.Length - 2);
			Set(path == null ? Lerp(from, to, e) : Lerp(path[i], path[i + 1], along - i));
			if (onupdate != null) gameObject.SendMessage(onupdate);
		}
		if (p < 1) return;
		if (loop == LoopType.pingPong) {
			Vector3 back = from;
			from = to;
			to = back;
			elapsed = 0;
		} else DestroyNow(this);
	}
}
