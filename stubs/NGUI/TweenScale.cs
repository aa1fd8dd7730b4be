// Stand-in for NGUI's TweenScale: tweens transform.localScale.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	/// <summary>
	/// Only localScale is set; NGUI's updateTable option for a parent UITable is absent.
	/// </summary>
	protected override void Sample(float factor)
	{
		scale = from + (to - from) * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		comp.EndAtOnce();
		return comp;
	}
}
