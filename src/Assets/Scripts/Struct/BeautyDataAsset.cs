/*
 * Asset listing each beauty's id, name, description and cost.
 */
using UnityEngine;

public class BeautyDataAsset : ScriptableObject {
	public Data[]				m_data;

	[System.Serializable]
	public class Data
	{
		public int				m_id;
		public string			m_name;
		public string			m_des;
		public int				m_cost;
	}
}
