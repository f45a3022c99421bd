// Stand-in for the iTween tweening plug-in: each tween is a component on the object it moves, scales
// or rotates; it advances in game time (a frozen game does not tween), reaches its target, loops back
// and forth for pingPong, and sends oncomplete to its target, the tweened object by default. Easing is
// linear. A new tween of the same kind on an object replaces the one it has.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine, easeOutElastic }
	public enum LoopType { pingPong }

	string kind;
	Hashtable args;
	bool paused, running, backwards;
	float delay, elapsed, duration;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "position", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotation", args);
	public static void Pause(GameObject target) => SetPaused(target, true);
	public static void Resume(GameObject target) => SetPaused(target, false);

	static void SetPaused(GameObject target, bool paused)
	{
		foreach (iTween t in target.components.OfType<iTween>()) t.paused = paused;
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in target.components.OfType<iTween>().Where(t => t.kind == kind && !t.destroyed)) Destroy(old);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number("delay", 0);
		float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	bool IsLocal => args["islocal"] is bool local && local;

	Vector3 Value
	{
		get => kind == "scale" ? transform.localScale
			: kind == "rotation" ? (IsLocal ? transform.localRotation : transform.rotation).eulerAngles
			: IsLocal ? transform.localPosition : transform.position;
		set
		{
			if (kind == "scale") transform.localScale = value;
			else if (kind == "rotation" && IsLocal) transform.localRotation = Quaternion.Euler(value);
			else if (kind == "rotation") transform.rotation = Quaternion.Euler(value);
			else if (IsLocal) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Update()
	{
		if (paused) return;
		delay -= Time.deltaTime;
		if (delay > 0) return;
		if (!running)
		{
			running = true;
			from = Value;
			to = args[kind] is Vector3 whole ? whole : from;
			if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
			if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
			if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
			duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"])
				: args.ContainsKey("speed") ? (to - from).magnitude / Convert.ToSingle(args["speed"]) : 1;
		}
		elapsed += Time.deltaTime;
		float done = duration <= 0 ? 1 : Math.Clamp(elapsed / duration, 0, 1);
		Value = Vector3.Lerp(from, to, backwards ? 1 - done : done);
		if (done < 1) return;
		if (args["looptype"] is LoopType loop && loop == LoopType.pingPong)
		{
			backwards = !backwards;
			elapsed = 0;
			return;
		}
		Destroy(this);
		if (args["oncomplete"] is string message)
			(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
	}
}
