/*
 * Tweens the object's colour in or out, and can pop a sprite in by shrinking its scale while it
 * fades in.
 */
using UnityEngine;

public class EffectBS : MonoBehaviour {
	
	public float				m_lagTime=0.5f;

	/// <summary>
	/// Both branches move the object to local z -100 and then tween over m_lagTime: true fades from
	/// transparent to opaque, false does the reverse.
	/// </summary>
	public void ChangeColor(bool hideit)
	{
		if(hideit)
		{
			transform.localPosition=new Vector3(0,0,-100);
			GetComponent<UITexture>().color=new Color(1,1,1,0);
			
			TweenColor.Begin(gameObject,m_lagTime,new Color(1,1,1,1));
		}
		else
		{
			transform.localPosition=new Vector3(0,0,-100);
			GetComponent<UITexture>().color=new Color(1,1,1,1);
			
			TweenColor.Begin(gameObject,m_lagTime,new Color(1,1,1,0));
		}
	}
	
	
	public void ChangeColorAndSize()
	{
		GetComponent<UISprite>().MakePixelPerfect();
		Vector3 v=transform.localScale;
		// The scale starts at four times the pixel-perfect size and shrinks to 0.1 while the
		// sprite fades in.
		transform.localScale=v*4;
		
		GetComponent<UISprite>().color=new Color(1,1,1,0);
		TweenColor.Begin(gameObject,m_lagTime,new Color(1,1,1,1));
		TweenScale.Begin(gameObject,m_lagTime,new Vector3(0.1f,0.1f,0.1f));
	}
	
}
