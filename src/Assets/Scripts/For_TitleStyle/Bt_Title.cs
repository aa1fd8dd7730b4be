/*
 * Runs the title screen's start button as a coroutine. It stops the label's animation and starts
 * its blinking, shows the m_bs effect fading in after 1.5 seconds, and loads the select scene
 * another 0.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Bt_Title : MonoBehaviour {	
	public enum Function{
		Start,
	}
	public Function			m_func;
	
	//---------------------------------------- Loop -------------------------------------------
	// Use this for initialization
	void Start () {
	}
		
	IEnumerator OnClick()
	{
		switch(m_func)
		{
		case Function.Start:
			SoundManager.GetIns().PlaySound(SoundType.btstart);
			
			ManagerTitle.GetIns().m_label.animation.Stop();
			ManagerTitle.GetIns().m_label.GetComponent<EffectBling>().enabled=true;
			
			yield return new WaitForSeconds(1.5f);
			ManagerTitle.GetIns().m_bs.gameObject.SetActive(true);
			// ChangeColor(true) fades the texture from transparent to opaque over m_bs's lag time.
			ManagerTitle.GetIns().m_bs.ChangeColor(true);
			
			yield return new WaitForSeconds(0.5f);
			Application.LoadLevel("select");
			
			break;
		}
	}
}
