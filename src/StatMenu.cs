/*
 * Builds a lifetime statistics list from PlayerPrefs counters. Most counters are stored per level
 * under a key with Setups.LastLevelIndex appended. Awake therefore sets that index to each level
 * in turn, sums the counters (taking the highest best-perfect value), restores the index and adds
 * one localized row per stat. Rows alternate between two prefabs by lastGroupId parity, and the
 * first Update sets the scrollbar once.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatMenu : MonoBehaviour
{
	public VerticalLayoutGroup	vGroup;
	public GameObject	Reference;
	public Scrollbar scrollBar;
	public PurchasableProperties purchasableProperties;
	
	/// <summary>
	/// Base keys; per-level properties append Setups.LastLevelIndex, so GameTotal at level 2 uses
	/// key "GameTotal2".
	/// </summary>
	private const string PREFS_RECORDMETER = "recordMeterRaised";		
	private const string PREFS_RECORDMETERTOTAL = "recordMeterTotal";				
	private const string PREFS_GAMESTOTAL = "GameTotal";				
	private const string PREFS_VEHICLESCRASHEDTOTAL = "vehiclescrashedTotal";
	private const string PREFS_VEHICLESWEEPEDTOTAL = "vehiclesSweepedTotal";
	#region PREFS
	private const string PREFS_QUALITY = "QUALITYLEVEL";
	private const string PREFS_CRASHTOTAL = "CrashTotal";	
	private const string PREFS_NOFUELTOTAL = "NoFuelTotal";
	private const string PREFS_BESTPERFECTGAME = "BestPerfectGame";	
	private const string PREFS_FUELTOTAL = "FuelTotal";	
	private const string PREFS_NITROTOTAL = "NitroTotal";	
	private const string PREFS_MAGNETTOTAL = "MagnetTotal";
	private const string PREFS_SHIELDTOTAL = "ShiedlTotal";	
	private const string PREFS_FACEBOOKPOST = "FacebookDateLastPost";
	private const string PREFS_RATEUS = "RateUs";
	private const string PREFS_RATEUSDATE = "RateUsReminderDate";
	private const string PREFS_QUESTSTOTAL = "QuestTotal";
	private const string PREFS_QUESTS = "Quest";
	private const string PREFS_QUESTSDATE = "QuestReminderDate";	
	#endregion

	#region PROPERTY
	/// <summary>
	/// Not per level: one value across all levels, shown as the best game.
	/// </summary>
	static public int LastRecord
	{
		set{ PlayerPrefs.SetInt(PREFS_RECORDMETER,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_RECORDMETER,0 ); }
	}
	static public int LastRecordTotal
	{
		// Reads Setups.LastLevelIndex on every access, so the result depends on which level index
		// is set at call time.
		set{ PlayerPrefs.SetInt(PREFS_RECORDMETERTOTAL + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_RECORDMETERTOTAL + Setups.LastLevelIndex,0 ); }
	}
	static public int LastRecordTotalNoLevel
	{
		// Uses the bare key, distinct from every per-level key such as "recordMeterTotal0".
		set{ PlayerPrefs.SetInt(PREFS_RECORDMETERTOTAL,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_RECORDMETERTOTAL,0 ); }
	}	
	static public int VehiclesCrashTotal
	{
		set{ PlayerPrefs.SetInt(PREFS_VEHICLESCRASHEDTOTAL + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_VEHICLESCRASHEDTOTAL + Setups.LastLevelIndex,0 ); }
	}

	static public int GameTotal
	{
		set{ PlayerPrefs.SetInt(PREFS_GAMESTOTAL + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_GAMESTOTAL + Setups.LastLevelIndex,0 ); }
	}	
	
	static public int CrashTotal
	{
		set{ PlayerPrefs.SetInt(PREFS_CRASHTOTAL + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_CRASHTOTAL + Setups.LastLevelIndex,0 ); }
	}		
	
	static public int NoFuelTotal
	{
		set{ PlayerPrefs.SetInt(PREFS_NOFUELTOTAL + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_NOFUELTOTAL + Setups.LastLevelIndex,0 ); }
	}
	
	static public int BestPerfectGame
	{
		set{ PlayerPrefs.SetInt(PREFS_BESTPERFECTGAME + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_BESTPERFECTGAME + Setups.LastLevelIndex, 0 ); }
	}
	
	static public int Fuel
	{
		set{ PlayerPrefs.SetInt(PREFS_FUELTOTAL + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_FUELTOTAL + Setups.LastLevelIndex,0 ); }
	}
	
	static public int Nitro
	{
		set{ PlayerPrefs.SetInt(PREFS_NITROTOTAL + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_NITROTOTAL + Setups.LastLevelIndex,0 ); }
	}
	
	static public int Magnet
	{
		set{ PlayerPrefs.SetInt(PREFS_MAGNETTOTAL + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_MAGNETTOTAL + Setups.LastLevelIndex,0 ); }
	}
	
	static public int Shield
	{
		set{ PlayerPrefs.SetInt(PREFS_SHIELDTOTAL + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_SHIELDTOTAL + Setups.LastLevelIndex,0 ); }
	}

	static public int VehiclesSweepedTotal
	{
		set{ PlayerPrefs.SetInt(PREFS_VEHICLESWEEPEDTOTAL + Setups.LastLevelIndex,value ); }
		get{ return PlayerPrefs.GetInt(PREFS_VEHICLESWEEPEDTOTAL + Setups.LastLevelIndex,0 ); }
	}

	static public string FacebookDatePost
	{
		set{ PlayerPrefs.SetString( PREFS_FACEBOOKPOST, value ); }
		// Returns an empty string when no date was saved.
		get{ return PlayerPrefs.GetString( PREFS_FACEBOOKPOST, string.Empty ); }		
	}
	
	static public string RateUsDate
	{
		set{ PlayerPrefs.SetString( PREFS_RATEUSDATE, value ); }
		get{ return PlayerPrefs.GetString( PREFS_RATEUSDATE, string.Empty );}	
	}
	
	static public int RateUs
	{
		set{ PlayerPrefs.SetInt( PREFS_RATEUS, value ); }
		get{ return PlayerPrefs.GetInt( PREFS_RATEUS, 0 ); }	
	}
	#endregion

	#region PROPERTY
	/// <summary>
	/// Counts rows added; its parity picks the row prefab.
	/// </summary>
	private int lastGroupId=0;
	#endregion
	/// <summary>
	/// One-shot flag consumed by the first Update.
	/// </summary>
	private bool reposition = true;
	
	void Awake()
	{
		foreach( Transform child in vGroup.transform )
		{
			// Destroy is deferred to the end of the frame, so old children are still present while
			// new rows are added.
			Destroy(child.gameObject);
		}			
		
		// Saved because the loop below overwrites Setups.LastLevelIndex; it is restored after the
		// rows are added.
		int prevLvl=Setups.LastLevelIndex;
		
		int tGameTotal=0;
		int tLvlTotal=0;
		int tBestPerfect=0;
		int tDestroyTotal=0;
		int tSweepTotal=0;
		int tNoFuelTotal=0;
		int tCrashTotal=0;
		int tFuelTot=0;
		int tNitroTot=0;
		int tMagnetTot=0;
		int tShieldTot=0;
		// Each pass points every per-level property at level i; e.g. GameTotal values of 4, 0 and
		// 6 over three levels give 10.
		for(int i = 0 ; i < purchasableProperties.levelProperty.Length;++i ){
			Setups.LastLevelIndex=i;
			Debug.LogFormat("LAST RECORD SUM {0} {1}",i,StatMenu.LastRecord);
		
			tGameTotal+= StatMenu.GameTotal;
			tLvlTotal+= StatMenu.LastRecordTotal;
			// The best perfect game is the maximum over levels, not a sum.
			if( StatMenu.BestPerfectGame > tBestPerfect)
				tBestPerfect = StatMenu.BestPerfectGame;
				
			tDestroyTotal += StatMenu.VehiclesCrashTotal;			
			tSweepTotal += StatMenu.VehiclesSweepedTotal;			
			tNoFuelTotal += StatMenu.NoFuelTotal;	
			
			tCrashTotal += StatMenu.CrashTotal;		
			
			tFuelTot +=StatMenu.Fuel;
			tNitroTot +=StatMenu.Nitro;
			tMagnetTot +=StatMenu.Magnet;
			tShieldTot +=StatMenu.Shield;
		}

		// "{0:n0}" gives group separators and no decimals in Language.AppCulture, e.g. 12345 as
		// "12,345" in an English culture.
		add(Language.Get("TOTAL GAMES PLAYED"),string.Format(Language.AppCulture,"{0:n0}",tGameTotal) );
		
		add(Language.Get("TOTAL COINS"),string.Format(Language.AppCulture,"{0:n0}",Setups.Coins )  );
		
		add(Language.Get("TOTAL KM"),string.Format(Language.AppCulture,"{0:n0}",tLvlTotal ) );
		
		// Uses the global LastRecord rather than a per-level total.
		add(Language.Get("BESTGAME"),string.Format(Language.AppCulture,"{0:n0}",StatMenu.LastRecord ) );
		
		add(Language.Get("BESTGAMEPERFECT"),string.Format(Language.AppCulture,"{0:n0}",tBestPerfect) );

		add(Language.Get("TOTAL VEHICLES SWEEPED"),string.Format(Language.AppCulture,"{0:n0}",tSweepTotal) );
		add(Language.Get("TOTAL VEHICLES DESTROYED"),string.Format(Language.AppCulture,"{0:n0}",tDestroyTotal) );
		add(Language.Get("TOTAL NO FUEL"),string.Format(Language.AppCulture,"{0:n0}",tNoFuelTotal ) );
		add(Language.Get("TOTAL CRASH"),string.Format(Language.AppCulture,"{0:n0}",tCrashTotal) );


		
		add(Language.Get("TOTAL FUEL"),string.Format(Language.AppCulture,"{0:n0}",tFuelTot) );
		add(Language.Get("TOTAL NITRO"),string.Format(Language.AppCulture,"{0:n0}",tNitroTot) );
		
		add(Language.Get("TOTAL MAGNET"),string.Format(Language.AppCulture,"{0:n0}",tMagnetTot) );
		add(Language.Get("TOTAL SHIELD"),string.Format(Language.AppCulture,"{0:n0}",tShieldTot ));
		
		// Restores the level index so later reads of per-level stats use the player's level again.
		Setups.LastLevelIndex=prevLvl;
	}
	
	void add( string description, string value )
	{
		// Loads "StatElementUI0" or "StatElementUI1" from Resources by parity, so rows alternate;
		// the prefab must carry a StatElement.
		GameObject go = (GameObject)Instantiate(Resources.Load("StatElementUI"+lastGroupId%2 ));
		go.transform.SetParent( vGroup.transform );
		// SetParent keeps the world transform, which can change local scale under the layout, so
		// scale is reset to 1.
		go.transform.localScale = new Vector3(1,1,1);

		go.GetComponent<StatElement>().init( description, value );
		
		++lastGroupId;
	}
	
	void Update()
	{
		if( reposition )
		{
			// Sets the scrollbar value to 1 once, after Awake has built the rows, then leaves it
			// to the user.
			scrollBar.value = 1;
			reposition = false;
		}
	}
}
