/*
 * Stores money, yuanbao, card tips, level, experience, game limit counters, beauty unlocks,
 * volumes and a bonus time in PlayerPrefs, one fixed key per value, through paired static getters
 * and setters. Every setter writes and then calls PlayerPrefs.Save, so each change is flushed on
 * its own rather than batched. Getters pass no default, so a key that was never set reads back as
 * 0 or 0f.
 */
using UnityEngine;

public static class BC_Saver
{
	public enum ELockBeauty
	{
		LOCK_BEAUTY_0,
		LOCK_BEAUTY_1,
	}

	public static bool hasKey(string key)				{ return PlayerPrefs.HasKey(key); }
	public static void setIdentify(int val)				{ SetInt("identify", val); }

	public static int getMoney()						{ return PlayerPrefs.GetInt("money"); }
	public static void setMoney(int val)				{ SetInt("money", val); }
	public static int getYuanbao()						{ return PlayerPrefs.GetInt("yuanbao"); }
	public static void setYuanbao(int val)				{ SetInt("yuanbao", val); }
	public static int getCardTip()						{ return PlayerPrefs.GetInt("cardtip"); }
	public static void setCardTip(int val)				{ SetInt("cardtip", val); }
	public static int getLevel()						{ return PlayerPrefs.GetInt("level"); }
	public static void setLevel(int val)				{ SetInt("level", val); }
	public static int getExp()							{ return PlayerPrefs.GetInt("exp"); }
	public static void setExp(int val)					{ SetInt("exp", val); }

	public static float getSoundVol()					{ return PlayerPrefs.GetFloat("soundvol"); }
	public static void setSoundVol(float val)			{ PlayerPrefs.SetFloat("soundvol", val); PlayerPrefs.Save(); }
	public static float getMusicVol()					{ return PlayerPrefs.GetFloat("musicvol"); }
	public static void setMusicVol(float val)			{ PlayerPrefs.SetFloat("musicvol", val); PlayerPrefs.Save(); }

	public static long getBonusTime()
	{
		string time = PlayerPrefs.GetString("bonustime");
		// The time is kept as a string because PlayerPrefs holds only int, float and string. A
		// missing or empty value gives 0, while a stored string that is not a whole number makes
		// long.Parse throw.
		return string.IsNullOrEmpty(time) ? 0 : long.Parse(time);
	}
	public static void setBonusTime(long val)			{ PlayerPrefs.SetString("bonustime", val.ToString()); PlayerPrefs.Save(); }

	public static int getNoGame2Limit()					{ return PlayerPrefs.GetInt("nogame2limit"); }
	public static void setNoGame2Limit(int val)			{ SetInt("nogame2limit", val); }
	public static int getNoGame3Limit()					{ return PlayerPrefs.GetInt("nogame3limit"); }
	public static void setNoGame3Limit(int val)			{ SetInt("nogame3limit", val); }
	public static int getNoCmoboGame2Limit()			{ return PlayerPrefs.GetInt("nocombogame2limit"); }
	public static void setNoCmoboGame2Limit(int val)	{ SetInt("nocombogame2limit", val); }
	public static int getNoCmoboGame3Limit()			{ return PlayerPrefs.GetInt("nocombogame3limit"); }
	public static void setNoCmoboGame3Limit(int val)	{ SetInt("nocombogame3limit", val); }

	/// <summary>
	/// Marks beauty id as unlocked under the key "beauty"+id, e.g. "beauty3", by storing
	/// LOCK_BEAUTY_1 (1). After that, isUnLockedBeauty returns 1, or 0 for an id never unlocked.
	/// </summary>
	public static void UnLockedBeauty(int id)			{ SetInt("beauty" + id, (int)ELockBeauty.LOCK_BEAUTY_1); }
	public static int isUnLockedBeauty(int id)			{ return PlayerPrefs.GetInt("beauty" + id); }

	/// <summary>
	/// Shared by the int setters; the float and string setters repeat the same write-then-save pair
	/// inline.
	/// </summary>
	private static void SetInt(string key, int val)
	{
		PlayerPrefs.SetInt(key, val);
		PlayerPrefs.Save();
	}
}
