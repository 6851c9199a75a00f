// Stand-in for iTween, the tween library: a small working replacement with only the members and
// keys the scripts use. Each tween is a component on its object, as in the library, so a tween
// whose object is destroyed ends with it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad, easeOutBounce }
	public enum LoopType { pingPong }

	enum Kind { Move, Scale, Rotate, Shake, Value }

	Kind kind;
	Hashtable args;
	float time, delay, elapsed;
	EaseType ease;
	bool is_local, ping_pong, running, stopped;
	Vector3 from, to, shake_origin;
	bool fixed_to;
	string on_update;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) { h[args[i]] = args[i + 1]; }
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

	// Puts the object on the given value at once and runs it back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, Kind.Move, args);
		t.to = t.Current();
		t.fixed_to = true;
		t.Apply(t.Target(t.to));
	}

	// Ends every tween on the object where it stands.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.FindAll<iTween>())
		{
			t.stopped = true;
			Destroy(t);
		}
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		t.time = t.Float("time", 1f);
		t.delay = t.Float("delay", 0f);
		t.ease = t.args["easetype"] is EaseType e ? e : EaseType.linear;
		t.is_local = t.args["islocal"] is bool b && b;
		t.ping_pong = t.args.ContainsKey("looptype");
		t.on_update = t.args["onupdate"] as string;
		return t;
	}

	float Float(string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Current()
	{
		switch (kind)
		{
		case Kind.Scale: return transform.localScale;
		case Kind.Rotate: return transform.localRotation.eulerAngles;
		case Kind.Value: return new Vector3(Float("from", 0f), 0f);
		case Kind.Shake: return transform.localPosition;
		default: return is_local ? transform.localPosition : transform.position;
		}
	}

	Vector3 Target(Vector3 start)
	{
		if (kind == Kind.Value) { return new Vector3(Float("to", 0f), 0f); }
		Vector3 v = args["position"] is Vector3 p ? p : start;
		return new Vector3(Float("x", v.x), Float("y", v.y), Float("z", v.z));
	}

	void Apply(Vector3 v)
	{
		switch (kind)
		{
		case Kind.Scale: transform.localScale = v; break;
		case Kind.Rotate: transform.localRotation = Quaternion.Euler(v.x, v.y, v.z); break;
		case Kind.Shake: transform.localPosition = v; break;
		case Kind.Value:
			// An int where from and to are ints, else a float.
			if (args["from"] is int && args["to"] is int) { gameObject.SendMessage(on_update, (int)Math.Round(v.x)); }
			else { gameObject.SendMessage(on_update, v.x); }
			break;
		default:
			if (is_local) { transform.localPosition = v; } else { transform.position = v; }
			break;
		}
	}

	static float Ease(EaseType ease, float p)
	{
		switch (ease)
		{
		case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
		case EaseType.easeOutBounce:
			if (p < 1f / 2.75f) { return 7.5625f * p * p; }
			if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
			if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
			p -= 2.625f / 2.75f;
			return 7.5625f * p * p + 0.984375f;
		default: return p;
		}
	}

	void Update()
	{
		if (stopped) { return; }
		elapsed += Time.deltaTime;
		if (elapsed < delay - 1e-5f) { return; }
		if (!running)
		{
			running = true;
			from = kind == Kind.Shake ? Vector3.zero : Current();
			shake_origin = transform.localPosition;
			if (!fixed_to) { to = Target(from); }
		}
		float p = time <= 0f ? 1f : (elapsed - delay) / time;
		if (ping_pong)
		{
			p %= 2f;
			Step(p > 1f ? 2f - p : p);
			return;
		}
		if (p >= 1f - 1e-5f)
		{
			if (kind == Kind.Shake) { transform.localPosition = shake_origin; } else { Apply(to); }
			stopped = true;
			Destroy(this);
			return;
		}
		Step(p);
	}

	void Step(float p)
	{
		if (kind == Kind.Shake)
		{
			Vector3 amount = Target(Vector3.zero) * (1f - p);
			Apply(shake_origin + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)));
			return;
		}
		Apply(from + (to - from) * Ease(ease, p));
	}
}
