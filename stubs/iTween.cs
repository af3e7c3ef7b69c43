// Stand-in for iTween (tweening library): MoveTo / FadeTo, run on scaled time by an iTween component added to the object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInExpo, easeOutExpo }

	bool fade, started, stopped, orient, flat;
	float time, delay, elapsed, alpha;
	EaseType ease;
	Vector3[] points; // move: [0] is the start, filled in when the tween begins
	List<Material> materials = new List<Material>();
	List<float> fromAlpha = new List<float>();
	GameObject completeTarget;
	string complete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, Hash("time", time), new Vector3[] { Vector3.zero, position });
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		// The "position" key iTween reads is ignored here, so a hash without "path" moves nowhere;
		// path points are joined by straight segments, not iTween's curved path.
		Transform[] path = (Transform[])args["path"] ?? new Transform[0];
		Vector3[] points = new Vector3[path.Length + 1];
		for (int i = 0; i < path.Length; i++)
			points[i + 1] = path[i].position;
		Launch(target, args, points);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, args, null);
	}

	/// <summary>
	/// Draws nothing, unlike iTween, which draws the path as gizmo lines.
	/// </summary>
	public static void DrawPath(Transform[] path)
	{
	}

	static void Launch(GameObject target, Hashtable args, Vector3[] points)
	{
		// A new tween replaces a running one of the same kind on that object.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.fade == (points == null))
				old.Stop();
		iTween tw = target.AddComponent<iTween>();
		tw.fade = points == null;
		tw.points = points;
		// A missing "time" or "easetype" gives 0 s and linear easing here; iTween defaults to 1 s
		// and easeOutExpo.
		tw.time = Convert.ToSingle(args["time"]);
		tw.delay = Convert.ToSingle(args["delay"]);
		tw.alpha = Convert.ToSingle(args["alpha"]);
		tw.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
		tw.orient = args["orienttopath"] is bool b && b;
		tw.flat = (args["axis"] as string) == "y";
		tw.completeTarget = args["oncompletetarget"] as GameObject ?? target;
		tw.complete = args["oncomplete"] as string;
		if (tw.time <= 0 && tw.delay <= 0)
			tw.Step(0);
	}

	void Update()
	{
		if (!stopped)
			Step(Time.deltaTime);
	}

	void Step(float dt)
	{
		if (delay > 0)
		{
			delay -= dt;
			if (delay > 0)
				return;
			dt = -delay;
		}
		if (!started)
			Begin();
		elapsed += dt;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(Ease(t));
		if (t >= 1f)
		{
			Stop();
			if (completeTarget != null && !string.IsNullOrEmpty(complete))
				completeTarget.SendMessage(complete);
		}
	}

	void Begin()
	{
		started = true;
		if (!fade)
		{
			points[0] = transform.position;
			return;
		}
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			materials.Add(r.material);
			fromAlpha.Add(r.material.color.a);
		}
	}

	void Apply(float e)
	{
		if (fade)
		{
			for (int i = 0; i < materials.Count; i++)
			{
				Color c = materials[i].color;
				c.a = Mathf.Lerp(fromAlpha[i], alpha, e);
				materials[i].color = c;
			}
			return;
		}
		Vector3 pos = PointAt(e);
		Vector3 dir = pos - transform.position;
		if (flat)
			dir.y = 0;
		if (orient && dir.sqrMagnitude > 1e-8f)
			transform.rotation = Quaternion.LookRotation(dir);
		transform.position = pos;
	}

	// The point at fraction e of the path's length.
	Vector3 PointAt(float e)
	{
		float total = 0;
		for (int i = 1; i < points.Length; i++)
			total += Vector3.Distance(points[i - 1], points[i]);
		float d = e * total;
		for (int i = 1; i < points.Length; i++)
		{
			float seg = Vector3.Distance(points[i - 1], points[i]);
			if (d <= seg || i == points.Length - 1)
				return seg > 0 ? Vector3.Lerp(points[i - 1], points[i], d / seg) : points[i];
			d -= seg;
		}
		return points[0];
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeInExpo: return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
			case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			default: return t;
		}
	}

	void Stop()
	{
		stopped = true;
		Destroy(this);
	}
}
