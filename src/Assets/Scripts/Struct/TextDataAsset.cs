/*
 * Asset of key and value string pairs used for the game's text.
 */
using UnityEngine;

public class TextDataAsset : ScriptableObject {
	public data[]				m_data;
	
	[System.Serializable]	
	public class data
	{
		public string			m_key;
		public string			m_value;
	}
}
