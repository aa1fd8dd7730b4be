// Stand-in for NGUI's UITweener: moves a 0..1 factor on with game time and samples it (Once, Loop or PingPong).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;

	float mFactor = 0f;
	float mDirection = 1f;

	void Update()
	{
		mFactor += mDirection * (duration > 0f ? Time.deltaTime / duration : 1000f);

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor)); mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= (float)System.Math.Floor(mFactor); mDirection = 1f; }
		}

		if (style == Style.Once && mFactor >= 1f)
		{
			mFactor = 1f;
			Sample(1f);
			enabled = false;
		}
		else Sample(mFactor);
	}

	protected abstract void Sample(float factor);

	// Gets or adds the tween on go and restarts it from the beginning.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.style = Style.Once;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.enabled = true;
		return comp;
	}

	// Duration 0 jumps straight to the target.
	protected void EndAtOnce()
	{
		if (duration > 0f) return;
		mFactor = 1f;
		Sample(1f);
		enabled = false;
	}
}
