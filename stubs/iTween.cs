// Stand-in for the iTween tweening library: MoveTo and ScaleTo move linearly over "time" (unscaled
// time with "ignoretimescale"), land exactly on the end value, then send "oncomplete", with
// "oncompleteparams", to its target. A new tween on an object replaces the one running there.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable args;
	bool scale, local, unscaled;
	Vector3 from, to;
	float duration, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLower()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	/// <summary>
	/// Any "easetype" or "delay" in args is ignored: this stub always moves linearly and starts at
	/// once, unlike iTween, whose default ease is easeOutExpo and which waits out "delay" first.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, bool scale)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
		tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.unscaled = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.elapsed = 0;
		tween.from = tween.Value;
		Vector3 end = args.ContainsKey(scale ? "scale" : "position") ? (Vector3)args[scale ? "scale" : "position"] : tween.from;
		if (args.ContainsKey("x")) end.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) end.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) end.z = Convert.ToSingle(args["z"]);
		tween.to = end;
	}

	Vector3 Value
	{
		get { return scale ? transform.localScale : local ? transform.localPosition : transform.position; }
		set { if (scale) transform.localScale = value; else if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		if (args == null) return;
		elapsed += unscaled ? Engine.FrameTime : Time.deltaTime;
		Value = elapsed >= duration ? to : Vector3.Lerp(from, to, elapsed / duration);
		if (elapsed < duration) return;
		Hashtable done = args;
		args = null;
		if (!done.ContainsKey("oncomplete")) return;
		GameObject target = done.ContainsKey("oncompletetarget") ? (GameObject)done["oncompletetarget"] : gameObject;
		target.SendMessage((string)done["oncomplete"], done["oncompleteparams"]);
	}
}
