using UnityEngine;

public class Setups
{
	#region Static Variables

	public static readonly int[] MAGNET_DURATIONS = { 10, 12, 14, 16, 20 };
	public static readonly int[] SHIELD_DURATIONS = { 10, 12, 14, 16, 20 };
	public static readonly int[] FUEL_QUANTITY = { 5, 6, 8, 10, 15 };
	public static readonly int[] NITRO_QUANTITY = { 5, 6, 8, 10, 15 };

	public static bool forceShopMenu = false;

	#endregion

	#region Public Functions

	const string PREFS_MAGNET_LEVEL = "MAGNET_LEVEL";
	const string PREFS_SHIELD_LEVEL = "SHIELD_LEVEL";

	const string PREFS_FUEL_LEVEL = "FUEL_LEVEL";
	const string PREFS_NITRO_LEVEL = "NITRO_LEVEL";

	const string PREFS_COIN = "C77625243";
	const string PREFS_SOUND = "SOUNDONOFF";
	const string PREFS_QUALITY = "QUALITYLEVEL";
	const string PREFS_LASTMOTO = "LASTMOTO";
	const string PREFS_LASTBIKER = "LASTBIKER";
	const string PREFS_LASTLEVEL = "LASTLEVEL";

	const string PREFS_LOGINTIMES = "LOGINTIMES";
	const string PREFS_NOADS = "NOADS";

	const string PREFS_NOTIFICATION = "DELETENOTIFICATION";
	const string PREFS_NOTIFICATIONMISSION = "NOTIFICATIONMISSION";

	static public void Init()
	{
		if (!PlayerPrefs.HasKey(PREFS_QUALITY))
		{
			if (SystemInfo.processorCount > 3) QualityLevel = 2;
			else if (SystemInfo.processorCount > 1) QualityLevel = 1;
			else QualityLevel = 0;
		}

		IsSoundOn = IsSoundOn;
		QualityLevel = QualityLevel;
	}

	static public void InitAppType ()
	{

	}

	static public void TypeAppMessage ()
	{
		
	}

	static public int QualityLevel
	{
		get
		{
			return PlayerPrefs.GetInt(PREFS_QUALITY, 1);
		}
		set
		{
			if (value > 2) value = 0;

			PlayerPrefs.SetInt(PREFS_QUALITY, value);

			if (QualitySettings.GetQualityLevel() != value)
			{
				Debug.Log("SET QUALITY LEVEL:" + value);
				QualitySettings.SetQualityLevel(value, true);
			}
		}
	}

	static void OnDialogClose()
	{
		Application.Quit();
	}

	static public bool IsSoundOn
	{
		get
		{
			return PlayerPrefs.GetInt(PREFS_SOUND, 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(PREFS_SOUND, value ? 1 : 0);

			#if !SUPER_EASY
			AudioListener.pause = !IsSoundOn;
			#endif
		}
	}

	static public int LastMotoIndex
	{
		get
		{
			return PlayerPrefs.GetInt(PREFS_LASTMOTO, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREFS_LASTMOTO, value);
		}
	}
	static public int LoginTimes
	{
		get
		{
			return PlayerPrefs.GetInt(PREFS_LOGINTIMES, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREFS_LOGINTIMES, value);
		}
	}

	static public int NoAds
	{
		get
		{
			return PlayerPrefs.GetInt(PREFS_NOADS, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREFS_NOADS, value);
		}
	}

	static public int LastLevelIndex
	{
		get
		{
			return PlayerPrefs.GetInt(PREFS_LASTLEVEL, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREFS_LASTLEVEL, value);
		}
	}

	static public int LastBikerIndex
	{
		get
		{
			return PlayerPrefs.GetInt(PREFS_LASTBIKER, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREFS_LASTBIKER, value);
		}
	}

	static public int Multiplier(int value)
	{
		if (IAPManager.instance.CoinsX2.Purchased)
		{
			return value * 2;
		}

		return value;
	}

	static public int Coins
	{
		get
		{
			return PlayerPrefs.GetInt(PREFS_COIN, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREFS_COIN, value);

			PlayerPrefs.Save();
		}
	}

	static public float CurrentMagnetDuration
	{
		get
		{
			if (IAPManager.instance.AllPowerUp.Purchased)
			{
				return MAGNET_DURATIONS[MAGNET_DURATIONS.Length - 1];
			}

			return MAGNET_DURATIONS[PlayerPrefs.GetInt(PREFS_MAGNET_LEVEL, 0)];
		}
	}

	static public float CurrentShieldDuration
	{
		get
		{
			if (IAPManager.instance.AllPowerUp.Purchased)
			{
				return SHIELD_DURATIONS[SHIELD_DURATIONS.Length - 1];
			}

			return SHIELD_DURATIONS[PlayerPrefs.GetInt(PREFS_SHIELD_LEVEL, 0)];
		}
	}
	static public float CurrentPowerUpFuelQuantity
	{
		get
		{
			if (IAPManager.instance.AllPowerUp.Purchased)
			{
				return FUEL_QUANTITY[FUEL_QUANTITY.Length - 1];
			}

			return FUEL_QUANTITY[PlayerPrefs.GetInt(PREFS_FUEL_LEVEL, 0)];
		}
	}
	static public float CurrentPowerUpNitroQuantity
	{
		get
		{
			if (IAPManager.instance.AllPowerUp.Purchased)
			{
				return NITRO_QUANTITY[NITRO_QUANTITY.Length - 1];
			}

			return NITRO_QUANTITY[PlayerPrefs.GetInt(PREFS_NITRO_LEVEL, 0)];
		}
	}

	static public int PowerUpFuelLevel
	{
		get
		{
			if (IAPManager.instance.AllPowerUp.Purchased)
			{
				return (FUEL_QUANTITY.Length - 1);
			}

			return PlayerPrefs.GetInt(PREFS_FUEL_LEVEL, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREFS_FUEL_LEVEL, value);
			PlayerPrefs.Save();
		}
	}

	static public int PowerUpNitroLevel
	{
		get
		{
			if (IAPManager.instance.AllPowerUp.Purchased)
			{
				return (NITRO_QUANTITY.Length - 1);
			}

			return PlayerPrefs.GetInt(PREFS_NITRO_LEVEL, 0);
		}

		set
		{
			PlayerPrefs.SetInt(PREFS_NITRO_LEVEL, value);
			PlayerPrefs.Save();
		}
	}


	static public int PowerUpMagnetLevel
	{
		get
		{
			if (IAPManager.instance.AllPowerUp.Purchased)
			{
				return (MAGNET_DURATIONS.Length - 1);
			}

			return PlayerPrefs.GetInt(PREFS_MAGNET_LEVEL, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREFS_MAGNET_LEVEL, value);
			PlayerPrefs.Save();
		}
	}

	static public int PowerUpShieldLevel
	{
		get
		{
			if (IAPManager.instance.AllPowerUp.Purchased)
			{
				return (SHIELD_DURATIONS.Length - 1);
			}

			return PlayerPrefs.GetInt(PREFS_SHIELD_LEVEL, 0);
		}
		set
		{
			PlayerPrefs.SetInt(PREFS_SHIELD_LEVEL, value);
			PlayerPrefs.Save();
		}
	}

	static public string Notification
	{
		get
		{
			return PlayerPrefs.GetString(PREFS_NOTIFICATION, string.Empty);
		}
		set
		{
			PlayerPrefs.SetString(PREFS_NOTIFICATION, value);
		}
	}

	static public string NotificationMission
	{
		get
		{
			return PlayerPrefs.GetString(PREFS_NOTIFICATIONMISSION, string.Empty);
		}
		set
		{
			PlayerPrefs.SetString(PREFS_NOTIFICATIONMISSION, value);
		}
	}

	#endregion
}
