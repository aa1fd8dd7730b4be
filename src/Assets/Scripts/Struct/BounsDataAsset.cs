/*
 * Asset whose entries each hold a starting money, a money cap and a BonusData list.
 */
using UnityEngine;

public class BounsDataAsset : ScriptableObject {

	public Data[]				m_data;
	
	[System.Serializable]
	public class Data
	{
		public int				m_moneyInit;
		public int				m_moneyMax;
		public BonusData		m_bonus;
	}
}
