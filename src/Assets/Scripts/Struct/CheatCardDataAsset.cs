/*
 * Asset whose entries each hold an array of point values.
 */
using UnityEngine;

public class CheatCardDataAsset : ScriptableObject {
	public Data[]				m_data;
	
	[System.Serializable]
	public class Data
	{
		public int[]			m_point;
	}
}
