/*
 * Defines the game styles and the per-style settings asset. Styles run Normal1 to Normal3, then
 * Combo1 to Combo3, then Title and Select; the button code groups them by switch and compares them
 * with ==. Each Data entry holds odds, three BonusData sets, ranges for player count and beauty
 * ids, money limits, yuanbao costs and a required level.
 */
using UnityEngine;

public class GameStyleDataAsset : ScriptableObject {
	
	public enum Style
	{
		Normal1,
		Normal2,
		Normal3,
		Combo1,
		Combo2,
		Combo3,
		
		Title,
		Select,
	}
	
	public Data[]		m_data;
	
	[System.Serializable]
	public class Data
	{
		// base
		public int		m_odds;
		public BonusData	m_bonusC3;
		public BonusData	m_bonusC6;
		public BonusData	m_bonusC9;
	
		public int		m_playerCountMin;
		public int		m_playerCountMax;
		
		public int		m_beautyStartId;
		public int		m_beautyEndId;
		
		public int		m_beautybonusStartId;
		public int		m_beautybonusEndId;
		
		// money
		public int		m_imoneyInitMin;
		/// <summary>
		/// RandomGame deducts this amount from saved money when it picks this style.
		/// </summary>
		public int		m_imoneyInitMax;
		public int		m_imoneyHoldMax;
		
		// yuanbao
		public int		m_yuanbaoContinue;
		public int		m_yuanbaoFixUsed;
		public int		m_yuanbaoChangeCard;
		
		public int		m_requireLevel;
	}
}
