/*
 * Serializable list of bonus entries, each a bonus type and an amount, embedded in other assets.
 */
using UnityEngine;

[System.Serializable]
public class BonusData {
	public Data[]				m_list;
	[System.Serializable]
	public class Data
	{
		public TypeBonus		m_typeBouns;
		public int				m_val;
	}
}
