/*
 * Hides its object three seconds after each time it is enabled.
 */
using UnityEngine;

public class EffectTimer : MonoBehaviour {
	
	void OnEnable () 
	{
		Invoke("disableSelf",3);
	}
	
	void disableSelf()
	{
		gameObject.SetActive(false);
	}
}
