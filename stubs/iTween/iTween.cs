// Stand-in for iTween: MoveTo (point or path), ScaleTo and ShakePosition over game time, each a component that removes itself when done.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Imitates iTween with only two ease types; MoveTo takes a path only as Vector3[] and a position
/// only as a Vector3, where iTween also accepts Transforms.
/// </summary>
public class iTween
{
	public enum EaseType { easeOutExpo, linear }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3[] path = args.Contains("path") ? (Vector3[])args["path"] : new Vector3[] { (Vector3)args["position"] };
		float time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		EaseType ease = args.Contains("easeType") ? (EaseType)args["easeType"] : EaseType.easeOutExpo;
		Begin<iTweenMoveTo>(target, time, ease).SetPath(path);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Begin<iTweenMoveTo>(target, time, EaseType.easeOutExpo).SetPath(new Vector3[] { position });
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		iTweenScaleTo comp = Begin<iTweenScaleTo>(target, time, EaseType.easeOutExpo);
		comp.from = target.transform.localScale;
		comp.to = scale;
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTweenShake comp = Begin<iTweenShake>(target, time, EaseType.linear);
		comp.home = target.transform.position;
		comp.amount = amount;
	}

	static T Begin<T>(GameObject target, float time, EaseType ease) where T : iTweenAction
	{
		T old = target.GetComponent<T>();
		if (old != null) { old.Stop(); UnityEngine.Object.Destroy(old); }
		T comp = target.AddComponent<T>();
		comp.time = time;
		comp.easeType = ease;
		return comp;
	}

	public static float Ease(EaseType ease, float t)
	{
		if (ease == EaseType.linear) return t;
		return 1f - (float)Math.Pow(2, -10 * t);
	}
}

public abstract class iTweenAction : MonoBehaviour
{
	public float time = 1f;
	public iTween.EaseType easeType = iTween.EaseType.easeOutExpo;
	float mElapsed = 0f;

	void Update()
	{
		mElapsed += Time.deltaTime;
		if (mElapsed >= time)
		{
			Finish();
			Stop();
			Destroy(this);
		}
		else Apply(mElapsed / time);
	}

	public virtual void Stop() { enabled = false; }

	// percentage runs 0..1 over time; Finish puts the target exactly at the end.
	protected abstract void Apply(float percentage);
	protected abstract void Finish();
}

public class iTweenMoveTo : iTweenAction
{
	Vector3[] mPoints;

	// The path runs from the current position through each point in turn, on a Catmull-Rom curve.
	public void SetPath(Vector3[] path)
	{
		Vector3 start = transform.position;
		Vector3 d = path[0] - start;
		bool atStart = d.x == 0 && d.y == 0 && d.z == 0;
		int n = path.Length + (atStart ? 0 : 1);
		mPoints = new Vector3[n + 2];
		if (!atStart) mPoints[1] = start;
		Array.Copy(path, 0, mPoints, atStart ? 1 : 2, path.Length);
		mPoints[0] = mPoints[1] + (mPoints[1] - mPoints[2 < n + 1 ? 2 : 1]);
		mPoints[n + 1] = mPoints[n] + (mPoints[n] - mPoints[n > 1 ? n - 1 : n]);
	}

	protected override void Apply(float percentage)
	{
		float t = iTween.Ease(easeType, percentage);
		int sections = mPoints.Length - 3;
		if (sections < 1) { transform.position = mPoints[1]; return; }
		int i = Math.Min((int)Math.Floor(t * sections), sections - 1);
		if (i < 0) i = 0;
		float u = t * sections - i;
		Vector3 a = mPoints[i], b = mPoints[i + 1], c = mPoints[i + 2], e = mPoints[i + 3];
		transform.position = ((b * 3f - a - c * 3f + e) * (u * u * u)
			+ (a * 2f - b * 5f + c * 4f - e) * (u * u)
			+ (c - a) * u + b * 2f) * 0.5f;
	}

	protected override void Finish() { transform.position = mPoints[mPoints.Length - 2]; }
}

public class iTweenScaleTo : iTweenAction
{
	public Vector3 from, to;

	protected override void Apply(float percentage)
	{
		transform.localScale = from + (to - from) * iTween.Ease(easeType, percentage);
	}

	protected override void Finish() { transform.localScale = to; }
}

public class iTweenShake : iTweenAction
{
	public Vector3 home, amount;
	bool mDone;

	protected override void Apply(float percentage)
	{
		float fade = 1f - percentage;
		transform.position = home + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x) * fade,
			UnityEngine.Random.Range(-amount.y, amount.y) * fade, UnityEngine.Random.Range(-amount.z, amount.z) * fade);
	}

	protected override void Finish() { mDone = true; transform.position = home; }

	// A shake cut short still puts the object back where it was.
	public override void Stop()
	{
		if (!mDone) Finish();
		base.Stop();
	}
}
