// Stand-in for the iTween tween library, written from its callers: ValueTo, ScaleTo, RotateTo and
// PunchScale with "time", "delay" and "easetype". Each tween is an iTween component on its target,
// so GetComponent<iTween>() finds it and Destroy stops it; it removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeOutBounce, easeOutElastic, spring }

	string kind;
	Hashtable args;
	float elapsed, delay, time;
	EaseType ease;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		// An odd last argument is dropped here; iTween's own Hash logs an error and returns null
		// instead.
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// Calls "onupdate" on "onupdatetarget" with the eased value from "from" to "to" every frame.
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args, new Vector3(Convert.ToSingle(args["from"]), 0f), new Vector3(Convert.ToSingle(args["to"]), 0f)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, target.transform.localScale, (Vector3)args["scale"]); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args, target.transform.eulerAngles, (Vector3)args["rotation"]); }
	// Shakes the scale by "amount" and settles back.
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args, target.transform.localScale, (Vector3)args["amount"]); }

	static void Launch(GameObject target, string kind, Hashtable args, Vector3 from, Vector3 to)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.from = from;
		tween.to = to;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		// Without "easetype" this stub eases linearly, whereas iTween's own default is
		// easeOutExpo.
		tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		if (kind == "rotate")
			tween.to = from + new Vector3(Turn(to.x - from.x), Turn(to.y - from.y), Turn(to.z - from.z));
	}

	static float Turn(float degrees) { return ((degrees % 360f) + 540f) % 360f - 180f; }

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		float e = Ease(ease, t);
		if (kind == "value")
		{
			GameObject target = args["onupdatetarget"] as GameObject ?? gameObject;
			target.SendMessage((string)args["onupdate"], from.x + (to.x - from.x) * e, SendMessageOptions.DontRequireReceiver);
		}
		else if (kind == "scale") transform.localScale = from + (to - from) * e;
		else if (kind == "rotate") transform.eulerAngles = from + (to - from) * e;
		else transform.localScale = from + to * ((float)Math.Sin(t * Math.PI * 4) * (1f - t));
		if (t >= 1f) Destroy(this);
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeOutBack:
				t -= 1f;
				return t * t * (2.70158f * t + 1.70158f) + 1f;
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			case EaseType.easeOutElastic:
				return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075f) * 2 * Math.PI / 0.3f)) + 1f;
			case EaseType.spring:
				return 1f - (1f - t) * (1f - t) * (float)Math.Cos(t * Math.PI * 3);
			default:
				return t;
		}
	}
}
