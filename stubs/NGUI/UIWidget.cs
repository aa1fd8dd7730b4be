// Stand-in for NGUI's UIWidget, UISprite, UILabel and UITexture: the widget state the game sets (no rendering).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	// Without a renderer there is nothing to measure: the widget keeps its size.
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
