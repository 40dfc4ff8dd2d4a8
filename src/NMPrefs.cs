/*
 * Stores booleans in PlayerPrefs as 1 or 0 and keeps per-key call counters.
 */
using UnityEngine;

public class NMPrefs
{
    public static bool PingPong(string key)
    {
        bool val = GetBool(key, true);
        SetBool(key, !val);
        return val;
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        return 1 == PlayerPrefs.GetInt(key, defaultValue?1:0);
    }

	public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }


	static public bool FirstTime(string key)
	{
		return First(key, 1);
	}

	/// <summary>
	/// The counter starts at 1 when absent and rises on each true result, so First(key, 2) is true
	/// for two calls and then false.
	/// </summary>
	static public bool First(string key, int times)
	{
		int playPrev = PlayerPrefs.GetInt (key, 1);

		if (playPrev <= times) {
			PlayerPrefs.SetInt (key, playPrev + 1);
			return true;
		}
		return false;
	}

}
