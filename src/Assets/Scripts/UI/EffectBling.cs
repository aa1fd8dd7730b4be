/*
 * Makes the object blink while enabled by ping-ponging its colour toward gray, and resets it to
 * white when disabled.
 */
using UnityEngine;

public class EffectBling : MonoBehaviour {

	public  float		m_lagTime=0.5f;
	
	TweenColor			m_ct;
    void OnEnable () 
	{
		m_ct=TweenColor.Begin(gameObject,m_lagTime,Color.gray);
		m_ct.style=UITweener.Style.PingPong;
	}
	
	void OnDisable()
	{
		// Needs OnEnable to have run first so that m_ct is set.
		m_ct.color=UnityEngine.Color.white;
		m_ct.enabled=false;
	}

}
