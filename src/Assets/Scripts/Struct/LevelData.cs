/*
 * Per-level settings: a count, odds, the number of seconds between select-screen bonuses, and a
 * list of possible bonuses.
 */
using UnityEngine;

public class LevelDataAsset : ScriptableObject {

	public data[]				m_data;
	[System.Serializable]	
	public class BounsData
	{
		public TypeBonus		m_typeBouns;
		/// <summary>
		/// m_chance is compared with a roll from 1 to 100; on a miss, m_bonusdefault is granted
		/// instead of m_bonus.
		/// </summary>
		public int				m_chance;
		public int				m_bonus;
		public int				m_bonusdefault;
	}
	
	[System.Serializable]	
	public class data
	{
		public int				m_count;
		public int				m_levelOdds;
		
		public float			m_bonustimer;
		public BounsData[]		m_bonus;
	}
	
}
