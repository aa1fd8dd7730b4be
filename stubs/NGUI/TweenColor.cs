// Stand-in for NGUI's TweenColor: tweens the color of the UIWidget on its GameObject.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	Color mColor = Color.white;

	/// <summary>
	/// Only a UIWidget is driven here. NGUI's TweenColor also tweens a Light or material color,
	/// which this stub just stores.
	/// </summary>
	public Color color
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.color : mColor;
		}
		set
		{
			mColor = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}

	protected override void Sample(float factor)
	{
		color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		comp.EndAtOnce();
		return comp;
	}
}
