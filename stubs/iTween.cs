// Stand-in for iTween, the tween library: each tween runs on the Unity stand-in's clock after its
// delay, for its time, then calls its oncomplete method by name; ValueTo calls onupdate every frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { easeInOutSine }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = args["islocal"] is true;
		Run(target, args, () => local ? t.localPosition : t.position, v => { if (local) t.localPosition = v; else t.position = v; },
			v => args["position"] as Vector3? ?? new Vector3(Get(args, "x", v.x), Get(args, "y", v.y), Get(args, "z", v.z)), true);
	}

	public static void ScaleFrom(GameObject target, Hashtable args) => Scale(target, args, true);

	public static void ScaleTo(GameObject target, Hashtable args) => Scale(target, args, false);

	static void Scale(GameObject target, Hashtable args, bool from) =>
		Run(target, args, () => target.transform.localScale, v => target.transform.localScale = v, v => (Vector3)args["scale"], from);

	/// <summary>Turns by "x", "y" and "z" full turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args) =>
		Run(target, args, () => target.transform.eulerAngles, v => target.transform.eulerAngles = v,
			v => v + new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0)) * 360, false);

	public static void ValueTo(GameObject target, Hashtable args) =>
		Run(target, args, () => new Vector3(Get(args, "from", 0), 0, 0), v => Send(args, "onupdate", target, v.x),
			v => new Vector3(Get(args, "to", 0), 0, 0), false);

	/// <summary>
	/// Moves a value from its start to its end. A From tween jumps to the given value at once and
	/// comes back; the others take their start when their delay is over.
	/// </summary>
	static void Run(GameObject target, Hashtable args, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, bool from)
	{
		float begin = Engine.time + Get(args, "delay", 0), time = Get(args, "time", 1);
		bool started = from;
		Vector3 a = default, b = default;
		if (from)
		{
			b = get();
			a = end(b);
			set(a);
		}
		Engine.Schedule(target, false, () =>
		{
			if (Engine.time < begin)
				return true;
			if (!started)
			{
				a = get();
				b = end(a);
				started = true;
			}
			float p = time > 0 ? Math.Min(1, (Engine.time - begin) / time) : 1;
			float eased = args["easetype"] is EaseType.easeInOutSine ? (1 - MathF.Cos(MathF.PI * p)) / 2 : p;
			set(p < 1 ? Vector3.Lerp(a, b, eased) : b);
			if (p < 1)
				return true;
			Send(args, "oncomplete", target, args["oncompleteparams"]);
			return false;
		});
	}

	static float Get(Hashtable args, string key, float otherwise) => args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;

	static void Send(Hashtable args, string key, GameObject target, object value)
	{
		if (args[key] is string method)
			((args[key + "target"] as GameObject) ?? target).SendMessage(method, value);
	}
}
