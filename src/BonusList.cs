/*
 * Holds the game's catalogue of bonus entries in one static dictionary keyed by string codes. The
 * static constructor builds it once, on first use of the class. Each entry is a Bonus built from
 * numbers, a group number, its own key, localized short and long texts and a few flags; six
 * entries also get delegates that build progress text and decide when to show it from running
 * totals in StatMenu. RaiseBonus passes a key to that entry's Raised method and GainedBonus reads
 * its gained flag. The two level filters return new dictionaries narrowed to entries that are
 * OnScreen and allowed on a given level.
 */
using System.Collections.Generic;
using System.Linq;

public class BonusList
{
	/// <summary>
	/// Group numbers are plain ints, passed by these names in the group position of each entry.
	/// </summary>
	public const int GROUP_METER = 0;
	/// <summary>
	/// Every group value from 0 to 15 is used by at least one entry in the constructor, so a new
	/// group needs a new number above 15 and entries that pass it.
	/// </summary>
	public const int GROUP_FULLTHROTTLE = 1;
	public const int GROUP_CLOSECALL = 2;
	public const int GROUP_SKID = 3;
	public const int GROUP_MAGICIAN = 4;
	public const int GROUP_GAMES = 5;
	public const int GROUP_ACCURATE = 6;
	public const int GROUP_COLLECT = 7;
	public const int GROUP_DESTROYER = 8;
	public const int GROUP_COST = 9;
	public const int GROUP_METER_TOTAL = 10;
	public const int GROUP_SWEEPER = 11;
	public const int GROUP_GRANDSWEEPER = 12;
	public const int GROUP_METER_WITH = 13;
	public const int GROUP_CLOSECALL_WHEELING = 14;
	public const int GROUP_SPEED = 15;
	
	
	/// <summary>
	/// Key constants are the strings stored as dictionary keys and also passed as each Bonus's own
	/// key. Reading a const does not run the static constructor, because the value is compiled into
	/// the caller, so Items may still be unfilled at that point.
	/// </summary>
	public const string METER_1 = "BONUSMETER_1";
	public const string METER_1000 = "BONUSMETER_1000";
	public const string METER_2000 = "BONUSMETER_2000";
	public const string METER_5000 = "BONUSMETER_5000";
	public const string METER_10000 = "BONUSMETER_10000";
	public const string METER_20000 = "BONUSMETER_20000";
	public const string METER_50000 = "BONUSMETER_50000";
	
	
	/// <summary>
	/// The METERTOTAL keys are all added in the constructor, in ascending distance from 1K to
	/// 1000K, with first numbers running from 200 to 220 in the same order.
	/// </summary>
	public const string METERTOTAL_1K = "BONUSMETERTOTAL_1K";
	public const string METERTOTAL_2K = "BONUSMETERTOTAL_2K";
	public const string METERTOTAL_3K = "BONUSMETERTOTAL_3K";
	public const string METERTOTAL_5K = "BONUSMETERTOTAL_5K";
	public const string METERTOTAL_10K = "BONUSMETERTOTAL_10K";
	public const string METERTOTAL_20K = "BONUSMETERTOTAL_20K";
	public const string METERTOTAL_30K = "BONUSMETERTOTAL_30K";
	public const string METERTOTAL_40K = "BONUSMETERTOTAL_40K";
	public const string METERTOTAL_50K = "BONUSMETERTOTAL_50K";
	public const string METERTOTAL_75K = "BONUSMETERTOTAL_75K";
	public const string METERTOTAL_100K = "BONUSMETERTOTAL_100K";
	public const string METERTOTAL_150K = "BONUSMETERTOTAL_150K";
	public const string METERTOTAL_200K = "BONUSMETERTOTAL_200K";
	public const string METERTOTAL_250K = "BONUSMETERTOTAL_250K";
	public const string METERTOTAL_375K = "BONUSMETERTOTAL_375K";
	public const string METERTOTAL_500K = "BONUSMETERTOTAL_500K";
	public const string METERTOTAL_600K = "BONUSMETERTOTAL_600K";
	public const string METERTOTAL_700K = "BONUSMETERTOTAL_700K";
	public const string METERTOTAL_800K = "BONUSMETERTOTAL_800K";
	public const string METERTOTAL_900K = "BONUSMETERTOTAL_900K";
	public const string METERTOTAL_1000K = "BONUSMETERTOTAL_1000K";
	
	/// <summary>
	/// FULLTHROTTLE_60 is added later than the other throttle keys and has a first number of 106,
	/// so its first number does not follow its 5 to 30 siblings (2 to 29).
	/// </summary>
	public const string FULLTHROTTLE_5 = "BONUSFULLTHROTTLE_5";
	public const string FULLTHROTTLE_10 = "BONUSFULLTHROTTLE_10";
	public const string FULLTHROTTLE_15 = "BONUSFULLTHROTTLE_15";
	public const string FULLTHROTTLE_20 = "BONUSFULLTHROTTLE_20";
	public const string FULLTHROTTLE_25 = "BONUSFULLTHROTTLE_25";
	public const string FULLTHROTTLE_30 = "BONUSFULLTHROTTLE_30";
	public const string FULLTHROTTLE_60 = "BONUSFULLTHROTTLE_60";
	
	public const string WHEELING = "BONUSWHEELING";
	
	/// <summary>
	/// The wheeling close-call keys belong to GROUP_CLOSECALL_WHEELING, together with WHEELING, not
	/// to GROUP_CLOSECALL, so code that groups by number keeps them apart from the plain close
	/// calls.
	/// </summary>
	public const string CLOSE_CALL_WHEELING = "BONUSCLOSE_CALL_WHEELING";
	public const string CLOSE_CALLx2_WHEELING = "BONUSCLOSE_CALLx2_WHEELING";
	public const string CLOSE_CALLx3_WHEELING = "BONUSCLOSE_CALLx3_WHEELING";
	public const string CLOSE_CALLx4_WHEELING = "BONUSCLOSE_CALLx4_WHEELING";
	public const string CLOSE_CALLx5_WHEELING = "BONUSCLOSE_CALLx5_WHEELING";
	public const string CLOSE_CALL = "BONUSCLOSE_CALL";
	public const string CLOSE_CALLx2 = "BONUSCLOSE_CALLx2";
	public const string CLOSE_CALLx3 = "BONUSCLOSE_CALLx3";
	public const string CLOSE_CALLx4 = "BONUSCLOSE_CALLx4";
	public const string CLOSE_CALLx5 = "BONUSCLOSE_CALLx5";
	public const string CLOSE_CALLx6 = "BONUSCLOSE_CALLx6";
	public const string CLOSE_CALLx7 = "BONUSCLOSE_CALLx7";
	public const string CLOSE_CALLx8 = "BONUSCLOSE_CALLx8";
	public const string CLOSE_CALLx9 = "BONUSCLOSE_CALLx9";
	public const string CLOSE_CALLx10 = "BONUSCLOSE_CALLx10";
	public const string CLOSE_CALLx10PLUS = "BONUSCLOSE_CALLx10PLUS";
	
	/// <summary>
	/// Lookups compare the exact string value, so a caller that types a key by hand must match
	/// these values rather than the constant names.
	/// </summary>
	public const string SKID = "BONUSSKID";
	public const string SPEED = "BONUSSPEED";	
	public const string SHIELDS = "BONUSSHIELDS";
	public const string FUELS = "BONUSFUELS";
	public const string NITROS = "BONUSNITROS";
	public const string MAGNETS = "BONUSMAGNETS";
	public const string GAMES = "BONUSGAMES";
	public const string ACCURATE = "BONUSACCURATE";
	public const string POWERED = "BONUSPOWERED";
	public const string MOTOBIKES = "BONUSMOTOBIKES";
	public const string BIKERS = "BONUSBIKERS";
	public const string DESTROYER = "BONUSDESTROYER";
	
	/// <summary>
	/// All five sweeper entries pass the same short-text key, SWEEPER_SHORT, and differ only in
	/// their description key and numbers.
	/// </summary>
	public const string SWEEPER1 = "BONUSSWEEPER1";
	public const string SWEEPER2 = "BONUSSWEEPER2";
	public const string SWEEPER3 = "BONUSSWEEPER3";
	public const string SWEEPER4 = "BONUSSWEEPER4";
	public const string SWEEPER5 = "BONUSSWEEPER5";
	
	public const string GRANDSWEEPER25 = "BONUSGRANDSWEEPER25";
	public const string GRANDSWEEPER50 = "BONUSGRANDSWEEPER50";
	public const string GRANDSWEEPER75 = "BONUSGRANDSWEEPER75";
	public const string GRANDSWEEPER100 = "BONUSGRANDSWEEPER100";
	
	/// <summary>
	/// The four RESERVE entries share the short-text key RESERVE_TANK_SHORT and sit in
	/// GROUP_MAGICIAN, not in a group of their own.
	/// </summary>
	public const string RESERVE= "BONUSRESERVE";
	public const string RESERVE2 = "BONUSRESERVE2";
	public const string RESERVE5 = "BONUSRESERVE5";
	public const string RESERVE10 = "BONUSRESERVE10";
	
	public const string COSTOFFUEL = "BONUSCOSTOFFUEL";
	public const string COSTOFHEALTH = "BONUSCOSTOFHEALTH";
	
	public const string COMBO = "BONUSCOMBO";
	
	/// <summary>
	/// The constant names have an underscore before RAIN, TRAFFIC and DARKNESS, but the string
	/// values do not, e.g. "BONUSMETER_2KRAIN".
	/// </summary>
	public const string METER_2K_RAIN = "BONUSMETER_2KRAIN";
	public const string METER_2K_TRAFFIC = "BONUSMETER_2KTRAFFIC";
	public const string METER_2K_DARKNESS = "BONUSMETER_2KDARKNESS";
	
	/// <summary>
	/// Public and mutable: any code can add, remove or replace entries, and both filters and both
	/// lookup methods read whatever it holds at call time. Keys must stay unique, because
	/// Dictionary.Add throws on a duplicate.
	/// </summary>
	public static Dictionary<string, Bonus> Items;
	
	
	/// <summary>
	/// Recomputed on every read: it walks all of Items and returns a new dictionary, so two reads
	/// give two separate objects. It reads Setups.LastLevelIndex at the moment of the get. Adding
	/// or removing keys in the result leaves Items unchanged.
	/// </summary>
	public static Dictionary<string, Bonus> ItemsForCurrentLevel
	{
		get
		{
			// An entry passes when its onlyForLevel is -1 (any level) or equals the current level
			// index, and its OnScreen is true. Both conditions must hold. ToDictionary cannot meet
			// a duplicate key here because the source keys are already unique.
			return (
				from a in Items 
				where
					(a.Value.onlyForLevel == -1 || a.Value.onlyForLevel == Setups.LastLevelIndex) &&
					a.Value.OnScreen
				select a).ToDictionary(a => a.Key, a => a.Value);
		}
	}
	
	/// <summary>
	/// Same filter as ItemsForCurrentLevel but with the level passed in. With level 2,
	/// METER_2K_TRAFFIC (onlyForLevel 2) can pass while METER_2K_RAIN (1) and METER_2K_DARKNESS (3)
	/// are dropped. Entries whose onlyForLevel is -1 pass for any level, provided OnScreen is true.
	/// </summary>
	public static Dictionary<string, Bonus> ItemsForLevel(int level)
	{
		return (
			from a in Items 
			where
				(a.Value.onlyForLevel == -1 || a.Value.onlyForLevel == level) &&
				a.Value.OnScreen
			select a).ToDictionary(a => a.Key, a => a.Value);
	}
	
	/// <summary>
	/// Runs once, before the first use of Items or any method or property of the class. Every
	/// Language.Get call here is evaluated at that moment, so the short and long texts handed to
	/// each Bonus are the strings for whatever language is active then. If any Add throws, for
	/// example on a repeated key, the class fails to initialize and later uses fail too.
	/// </summary>
	static BonusList()
	{
		Items = new Dictionary<string, Bonus>();
		// METER_1 and METER_1000 pass identical numbers (1 and 10) and the same final count of 1,
		// so the first argument does not tell every entry apart.
		Items.Add(METER_1, new Bonus(1, 10, GROUP_METER, METER_1, Language.Get("RAISE_1_M_SHORT"), Language.Get("RAISE_1_M_DESCRIPTION"), "zzzzzzzzzzzzzz", true, true, 1 ));
		Items.Add(METER_1000, new Bonus(1, 10, GROUP_METER, METER_1000, Language.Get("RAISE_1_KM_SHORT"), Language.Get("RAISE_1_KM_DESCRIPTION"), "zzzzzzzzzzzzzz", true, true, 1));
		Items.Add(METER_2000, new Bonus(8, 50, GROUP_METER, METER_2000, Language.Get("RAISE_2_KM_SHORT"), Language.Get("RAISE_2_KM_DESCRIPTION"), "zzzzzzzzzzzzzz", true, true, 1));
		Items.Add(METER_5000, new Bonus(14, 100, GROUP_METER, METER_5000, Language.Get("RAISE_5_KM_SHORT"), Language.Get("RAISE_5_KM_DESCRIPTION"), "zzzzzzzzzzzzzz", true, true, 3));
		Items.Add(FULLTHROTTLE_5, new Bonus(2, 10, GROUP_FULLTHROTTLE, FULLTHROTTLE_5, Language.Get("FULL_THROTTLE_FOR_5_SEC_SHORT"), Language.Get("FULL_THROTTLE_FOR_5_SEC_DESCRIPTION"), "<ACHIEVEMENT_ID_FULLTHROTTLE>", true, true, 5));
		Items.Add(FULLTHROTTLE_10, new Bonus(9, 15, GROUP_FULLTHROTTLE, FULLTHROTTLE_10, Language.Get("FULL_THROTTLE_FOR_10_SEC_SHORT"), Language.Get("FULL_THROTTLE_FOR_10_SEC_DESCRIPTION"), "<ACHIEVEMENT_ID_FULLTHROTTLE>", true, true, 5));
		Items.Add(FULLTHROTTLE_15, new Bonus(15, 20, GROUP_FULLTHROTTLE, FULLTHROTTLE_15, Language.Get("FULL_THROTTLE_FOR_15_SEC_SHORT"), Language.Get("FULL_THROTTLE_FOR_15_SEC_DESCRIPTION"), "<ACHIEVEMENT_ID_FULLTHROTTLE>", true, true, 5));
		Items.Add(FULLTHROTTLE_20, new Bonus(20, 25, GROUP_FULLTHROTTLE, FULLTHROTTLE_20, Language.Get("FULL_THROTTLE_FOR_20_SEC_SHORT"), Language.Get("FULL_THROTTLE_FOR_20_SEC_DESCRIPTION"), "<ACHIEVEMENT_ID_FULLTHROTTLE>", true, true, 5));
		Items.Add(FULLTHROTTLE_25, new Bonus(25, 40, GROUP_FULLTHROTTLE, FULLTHROTTLE_25, Language.Get("FULL_THROTTLE_FOR_25_SEC_SHORT"), Language.Get("FULL_THROTTLE_FOR_25_SEC_DESCRIPTION"), "<ACHIEVEMENT_ID_FULLTHROTTLE>", true, true, 5));
		Items.Add(FULLTHROTTLE_30, new Bonus(29, 75, GROUP_FULLTHROTTLE, FULLTHROTTLE_30, Language.Get("FULL_THROTTLE_FOR_30_SEC_SHORT"), Language.Get("FULL_THROTTLE_FOR_30_SEC_DESCRIPTION"), "<ACHIEVEMENT_ID_FULLTHROTTLE>", true, true, 5));
		// Close calls x1 to x6 have first numbers 3, 10, 16, 21, 26 and 30 and second numbers 5,
		// 10, 20, 30, 50 and 100. Both rise with the multiplier. x7 to x10PLUS are added further
		// down with first numbers from 109 to 116.
		Items.Add(CLOSE_CALL, new Bonus(3, 5, GROUP_CLOSECALL, CLOSE_CALL, Language.Get("CLOSE_CALL_SHORT"), Language.Get("CLOSE_CALL_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		Items.Add(CLOSE_CALLx2, new Bonus(10, 10, GROUP_CLOSECALL, CLOSE_CALLx2, Language.Get("CLOSE_CALLX2_SHORT"), Language.Get("CLOSE_CALLX2_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		Items.Add(CLOSE_CALLx3, new Bonus(16, 20, GROUP_CLOSECALL, CLOSE_CALLx3, Language.Get("CLOSE_CALLX3_SHORT"), Language.Get("CLOSE_CALLX3_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		Items.Add(CLOSE_CALLx4, new Bonus(21, 30, GROUP_CLOSECALL, CLOSE_CALLx4, Language.Get("CLOSE_CALLX4_SHORT"), Language.Get("CLOSE_CALLX4_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		Items.Add(CLOSE_CALLx5, new Bonus(26, 50, GROUP_CLOSECALL, CLOSE_CALLx5, Language.Get("CLOSE_CALLX5_SHORT"), Language.Get("CLOSE_CALLX5_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		Items.Add(CLOSE_CALLx6, new Bonus(30, 100, GROUP_CLOSECALL, CLOSE_CALLx6, Language.Get("CLOSE_CALLX6_SHORT"), Language.Get("CLOSE_CALLX6_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		Items.Add(SKID, new Bonus(5, 15, GROUP_SKID, SKID, Language.Get("HARD_BRAKE_SHORT"), Language.Get("HARD_BRAKE_DESCRIPTION"), "<ACHIEVEMENT_ID_SKID>", false, true, 1));
		// SPEED passes 4.5f as its first argument, the only fractional first value in the table,
		// so that parameter takes a float.
		Items.Add(SPEED, new Bonus(4.5f, 6, GROUP_SPEED, SPEED, Language.Get("SPEED_SHORT"), Language.Get("SPEED_DESCRIPTION"), "XXXXXXXXXXXX", false, true, 1));
		
		// WHEELING and the close-call wheeling entries share GROUP_CLOSECALL_WHEELING, with first
		// numbers 4, 11, 17, 22 and 27 for WHEELING through x4. The x5 wheeling entry is added
		// later, with 111.
		Items.Add(WHEELING, new Bonus(4, 2, GROUP_CLOSECALL_WHEELING, WHEELING, Language.Get("SHORT_WHEELING"), Language.Get("DESCRIPTION_WHEELING"), "bbbbbbbbbbbb", true, true, 1));
		Items.Add(CLOSE_CALL_WHEELING, new Bonus(11, 9, GROUP_CLOSECALL_WHEELING, CLOSE_CALL_WHEELING, Language.Get("CLOSE_CALL_SHORT_WHEELING"), Language.Get("CLOSE_CALL_DESCRIPTION_WHEELING"), "aaaaaaaaaaaaaaaa", true, true, 1));
		Items.Add(CLOSE_CALLx2_WHEELING, new Bonus(17, 18, GROUP_CLOSECALL_WHEELING, CLOSE_CALLx2_WHEELING, Language.Get("CLOSE_CALLX2_SHORT_WHEELING"), Language.Get("CLOSE_CALLX2_DESCRIPTION_WHEELING"), "aaaaaaaaaaaaaaaa", true, true, 1));
		Items.Add(CLOSE_CALLx3_WHEELING, new Bonus(22, 36, GROUP_CLOSECALL_WHEELING, CLOSE_CALLx3_WHEELING, Language.Get("CLOSE_CALLX3_SHORT_WHEELING"), Language.Get("CLOSE_CALLX3_DESCRIPTION_WHEELING"), "aaaaaaaaaaaaaaaa", true, true, 1));
		Items.Add(CLOSE_CALLx4_WHEELING, new Bonus(27, 52, GROUP_CLOSECALL_WHEELING, CLOSE_CALLx4_WHEELING, Language.Get("CLOSE_CALLX4_SHORT_WHEELING"), Language.Get("CLOSE_CALLX4_DESCRIPTION_WHEELING"), "aaaaaaaaaaaaaaaa", true, true, 1));	
		
		Items.Add(SWEEPER1, new Bonus(6, 20, GROUP_SWEEPER, SWEEPER1, Language.Get("SWEEPER_SHORT"), Language.Get("SWEEPER1_DESCRIPTION"), "<ACHIEVEMENT_ID_SWEEPER>", false, true, 1));
		Items.Add(SWEEPER2, new Bonus(12, 30, GROUP_SWEEPER, SWEEPER2, Language.Get("SWEEPER_SHORT"), Language.Get("SWEEPER2_DESCRIPTION"), "<ACHIEVEMENT_ID_SWEEPER>", false, true, 1));
		Items.Add(SWEEPER3, new Bonus(18, 40, GROUP_SWEEPER, SWEEPER3, Language.Get("SWEEPER_SHORT"), Language.Get("SWEEPER3_DESCRIPTION"), "<ACHIEVEMENT_ID_SWEEPER>", false, true, 1));
		Items.Add(SWEEPER4, new Bonus(23, 50, GROUP_SWEEPER, SWEEPER4, Language.Get("SWEEPER_SHORT"), Language.Get("SWEEPER4_DESCRIPTION"), "<ACHIEVEMENT_ID_SWEEPER>", false, true, 1));
		Items.Add(SWEEPER5, new Bonus(28, 60, GROUP_SWEEPER, SWEEPER5, Language.Get("SWEEPER_SHORT"), Language.Get("SWEEPER5_DESCRIPTION"), "<ACHIEVEMENT_ID_SWEEPER>", false, true, 1));
		
		// First numbers 7, 13, 19 and 24 and second numbers 10, 20, 50 and 100 rise from RESERVE
		// to RESERVE10.
		Items.Add(RESERVE, new Bonus(7, 10, GROUP_MAGICIAN, RESERVE, Language.Get("RESERVE_TANK_SHORT"), Language.Get("RESERVE_TANK_DESCRIPTION"), "<ACHIEVEMENT_ID_RESERVE>", false, true, 1));
		Items.Add(RESERVE2, new Bonus(13, 20, GROUP_MAGICIAN, RESERVE2, Language.Get("RESERVE_TANK_SHORT"), Language.Get("RESERVE2_TANK_DESCRIPTION"), "<ACHIEVEMENT_ID_RESERVE>", false, true, 1));
		Items.Add(RESERVE5, new Bonus(19, 50, GROUP_MAGICIAN, RESERVE5, Language.Get("RESERVE_TANK_SHORT"), Language.Get("RESERVE5_TANK_DESCRIPTION"), "<ACHIEVEMENT_ID_RESERVE>", false, true, 1));
		Items.Add(RESERVE10, new Bonus(24, 100, GROUP_MAGICIAN, RESERVE10, Language.Get("RESERVE_TANK_SHORT"), Language.Get("RESERVE10_TANK_DESCRIPTION"), "<ACHIEVEMENT_ID_RESERVE>", false, true, 1));
		
		// These three are the only entries that set onlyForLevel, each to a different level (1, 2,
		// 3). Only these are dropped by the level filters for a level that does not match.
		Items.Add(METER_2K_RAIN, new Bonus(101, 150, GROUP_METER_WITH, METER_2K_RAIN, Language.Get("METER_2K_RAIN_SHORT"), Language.Get("METER_2K_RAIN_DESCRIPTION"), "BLABLA", false, true, 1, onlyForLevel: 1));
		Items.Add(METER_2K_TRAFFIC, new Bonus(102, 150, GROUP_METER_WITH, METER_2K_TRAFFIC, Language.Get("METER_2K_TRAFFIC_SHORT"), Language.Get("METER_2K_TRAFFIC_DESCRIPTION"), "BLABLA", false, true, 1, onlyForLevel: 2));
		Items.Add(METER_2K_DARKNESS, new Bonus(103, 150, GROUP_METER_WITH, METER_2K_DARKNESS, Language.Get("METER_2K_DARKNESS_SHORT"), Language.Get("METER_2K_DARKNESS_DESCRIPTION"), "BLABLA", false, true, 1, onlyForLevel: 3));
		// From here the first numbers continue at 104 and rise by one per entry up to 121 for
		// ACCURATE, mixing several groups in that run.
		Items.Add(FUELS, new Bonus(104, 100, GROUP_MAGICIAN, FUELS, Language.Get("MAGICIANSFUELS_SHORT"), Language.Get("MAGICIANSFUELS_DESCRIPTION"), "<ACHIEVEMENT_ID_FUELS>", false, true, 1));
		Items.Add(NITROS, new Bonus(105, 200, GROUP_MAGICIAN, NITROS, Language.Get("MAGICIANSNITROS_SHORT"), Language.Get("MAGICIANSNITROS_DESCRIPTION"), "<ACHIEVEMENT_ID_NITROS>", false, true, 1));
		// FULLTHROTTLE_60 passes 30 as its last count, where the other throttle entries pass 5.
		Items.Add(FULLTHROTTLE_60, new Bonus(106, 200, GROUP_FULLTHROTTLE, FULLTHROTTLE_60, Language.Get("FULL_THROTTLE_FOR_60_SEC_SHORT"), Language.Get("FULL_THROTTLE_FOR_60_SEC_DESCRIPTION"), "<ACHIEVEMENT_ID_FULLTHROTTLE>", true, true, 30));
		Items.Add(COMBO, new Bonus(107, 200, GROUP_MAGICIAN, COMBO, Language.Get("MAGICIANSCOMBO_SHORT"), Language.Get("MAGICIANSCOMBO_DESCRIPTION"), "<ACHIEVEMENT_ID_COMBO>", false, true, 1));
		Items.Add(SHIELDS, new Bonus(108, 250, GROUP_MAGICIAN, SHIELDS, Language.Get("MAGICIANSSHIELDS_SHORT"), Language.Get("MAGICIANSSHIELDS_DESCRIPTION"), "<ACHIEVEMENT_ID_SHIELDS>", false, true, 1));
		Items.Add(CLOSE_CALLx7, new Bonus(109, 200, GROUP_CLOSECALL, CLOSE_CALLx7, Language.Get("CLOSE_CALLX7_SHORT"), Language.Get("CLOSE_CALLX7_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		Items.Add(MAGNETS, new Bonus(110, 250, GROUP_MAGICIAN, MAGNETS, Language.Get("MAGICIANSMAGNETS_SHORT"), Language.Get("MAGICIANSMAGNETS_DESCRIPTION"), "<ACHIEVEMENT_ID_MAGNETS>", false, true, 1));		
		Items.Add(CLOSE_CALLx5_WHEELING, new Bonus(111, 200, GROUP_CLOSECALL_WHEELING, CLOSE_CALLx5_WHEELING, Language.Get("CLOSE_CALLX5_SHORT_WHEELING"), Language.Get("CLOSE_CALLX5_DESCRIPTION_WHEELING"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		Items.Add(CLOSE_CALLx8, new Bonus(112, 350, GROUP_CLOSECALL, CLOSE_CALLx8, Language.Get("CLOSE_CALLX8_SHORT"), Language.Get("CLOSE_CALLX8_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		// The METER entries pass growing last counts: 1 up to 2000 meters, then 3, 5, 10 and 30
		// for 5000, 10000, 20000 and 50000.
		Items.Add(METER_10000, new Bonus(113, 200, GROUP_METER, METER_10000, Language.Get("RAISE_10_KM_SHORT"), Language.Get("RAISE_10_KM_DESCRIPTION"), "zzzzzzzzzzzzzz", true, true, 5));
		Items.Add(CLOSE_CALLx9, new Bonus(114, 600, GROUP_CLOSECALL, CLOSE_CALLx9, Language.Get("CLOSE_CALLX9_SHORT"), Language.Get("CLOSE_CALLX9_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		Items.Add(CLOSE_CALLx10, new Bonus(115, 1500, GROUP_CLOSECALL, CLOSE_CALLx10, Language.Get("CLOSE_CALLX10_SHORT"), Language.Get("CLOSE_CALLX10_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		// CLOSE_CALLx10PLUS passes 100 as its second number, lower than the 1500 passed for
		// CLOSE_CALLx10.
		Items.Add(CLOSE_CALLx10PLUS, new Bonus(116, 100, GROUP_CLOSECALL, CLOSE_CALLx10PLUS, Language.Get("CLOSE_CALLX10+_SHORT"), Language.Get("CLOSE_CALLX10+_DESCRIPTION"), "<ACHIEVEMENT_ID_CLOSECALL>", true, true, 1));
		Items.Add(METER_20000, new Bonus(117, 400, GROUP_METER, METER_20000, Language.Get("RAISE_20_KM_SHORT"), Language.Get("RAISE_20_KM_DESCRIPTION"), "zzzzzzzzzzzzzz", true, true, 10));
		Items.Add(METER_50000, new Bonus(118, 1000, GROUP_METER, METER_50000, Language.Get("RAISE_50_KM_SHORT"), Language.Get("RAISE_50_KM_DESCRIPTION"), "zzzzzzzzzzzzzz", true, true, 30));
		Items.Add(COSTOFFUEL, new Bonus(119, 1000, GROUP_COST, COSTOFFUEL, Language.Get("COSTOFFUEL_SHORT"), Language.Get("COSTOFFUEL_DESCRIPTION"), "<ACHIEVEMENT_ID_COSTOFFUEL>", false, true, 1));
		Items.Add(COSTOFHEALTH, new Bonus(120, 1000, GROUP_COST, COSTOFHEALTH, Language.Get("COSTOFHEALTH_SHORT"), Language.Get("COSTOFHEALTH_DESCRIPTION"), "<ACHIEVEMENT_ID_COSTOFHEALTH>", false, true, 1));
		Items.Add(ACCURATE, new Bonus(121, 2000, GROUP_ACCURATE, ACCURATE, Language.Get("ACCURATE_SHORT"), Language.Get("ACCURATE_DESCRIPTION"), "<ACHIEVEMENT_ID_ACCURATE>", false, true, 1));

		// Reused local: each "bonus = new Bonus(...)" inside Add both stores the entry and keeps a
		// reference to it. The delegate assignments that follow then apply to the entry created
		// just before them. Moving an assignment after the next Add would attach it to the wrong
		// entry.
		Bonus bonus;
		// Last counts step up with distance: 20 through 40K, then 30, 50, 100, 300 and finally 500
		// for 1000K.
		Items.Add(METERTOTAL_1K, bonus = new Bonus(200, 50, GROUP_METER_TOTAL, METERTOTAL_1K, Language.Get("RAISE_1_KM_TOTAL_SHORT"), Language.Get("RAISE_1_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_1K>", false, true, 20));
		Items.Add(METERTOTAL_2K, bonus = new Bonus(201, 100, GROUP_METER_TOTAL, METERTOTAL_2K, Language.Get("RAISE_2_KM_TOTAL_SHORT"), Language.Get("RAISE_2_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_2K>", false, true, 20));
		Items.Add(METERTOTAL_3K, bonus = new Bonus(202, 200, GROUP_METER_TOTAL, METERTOTAL_3K, Language.Get("RAISE_3_KM_TOTAL_SHORT"), Language.Get("RAISE_3_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_3K>", false, true, 20));
		Items.Add(METERTOTAL_5K, bonus = new Bonus(203, 300, GROUP_METER_TOTAL, METERTOTAL_5K, Language.Get("RAISE_5_KM_TOTAL_SHORT"), Language.Get("RAISE_5_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_5K>", false, true, 20));
		Items.Add(METERTOTAL_10K, bonus = new Bonus(204, 500, GROUP_METER_TOTAL, METERTOTAL_10K, Language.Get("RAISE_10_KM_TOTAL_SHORT"), Language.Get("RAISE_10_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_10K>", false, true, 20));
		Items.Add(METERTOTAL_20K, bonus = new Bonus(205, 500, GROUP_METER_TOTAL, METERTOTAL_20K, Language.Get("RAISE_20_KM_TOTAL_SHORT"), Language.Get("RAISE_20_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_20K>", false, true, 20));
		Items.Add(METERTOTAL_30K, bonus = new Bonus(206, 500, GROUP_METER_TOTAL, METERTOTAL_30K, Language.Get("RAISE_30_KM_TOTAL_SHORT"), Language.Get("RAISE_30_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_30K>", false, true, 20));
		Items.Add(METERTOTAL_40K, bonus = new Bonus(207, 500, GROUP_METER_TOTAL, METERTOTAL_40K, Language.Get("RAISE_40_KM_TOTAL_SHORT"), Language.Get("RAISE_40_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_40K>", false, true, 20));
		Items.Add(METERTOTAL_50K, bonus = new Bonus(208, 1000, GROUP_METER_TOTAL, METERTOTAL_50K, Language.Get("RAISE_50_KM_TOTAL_SHORT"), Language.Get("RAISE_50_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_50K>", false, true, 30));
		Items.Add(METERTOTAL_75K, bonus = new Bonus(209, 1500, GROUP_METER_TOTAL, METERTOTAL_75K, Language.Get("RAISE_75_KM_TOTAL_SHORT"), Language.Get("RAISE_75_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_75K>", false, true, 30));
		Items.Add(METERTOTAL_100K, bonus = new Bonus(210, 2000, GROUP_METER_TOTAL, METERTOTAL_100K, Language.Get("RAISE_100_KM_TOTAL_SHORT"), Language.Get("RAISE_100_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_100K>", false, true, 50));
		Items.Add(METERTOTAL_150K, bonus = new Bonus(211, 2000, GROUP_METER_TOTAL, METERTOTAL_150K, Language.Get("RAISE_150_KM_TOTAL_SHORT"), Language.Get("RAISE_150_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_150K>", false, true, 50));
		Items.Add(METERTOTAL_200K, bonus = new Bonus(212, 2000, GROUP_METER_TOTAL, METERTOTAL_200K, Language.Get("RAISE_200_KM_TOTAL_SHORT"), Language.Get("RAISE_200_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_200K>", false, true, 100));
		Items.Add(METERTOTAL_250K, bonus = new Bonus(213, 3000, GROUP_METER_TOTAL, METERTOTAL_250K, Language.Get("RAISE_250_KM_TOTAL_SHORT"), Language.Get("RAISE_250_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_250K>", false, true, 100));
		Items.Add(METERTOTAL_375K, bonus = new Bonus(214, 3000, GROUP_METER_TOTAL, METERTOTAL_375K, Language.Get("RAISE_375_KM_TOTAL_SHORT"), Language.Get("RAISE_375_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_375K>", false, true, 100));
		Items.Add(METERTOTAL_500K, bonus = new Bonus(215, 5000, GROUP_METER_TOTAL, METERTOTAL_500K, Language.Get("RAISE_500_KM_TOTAL_SHORT"), Language.Get("RAISE_500_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_500K>", false, true, 300));
		Items.Add(METERTOTAL_600K, bonus = new Bonus(216, 5000, GROUP_METER_TOTAL, METERTOTAL_600K, Language.Get("RAISE_600_KM_TOTAL_SHORT"), Language.Get("RAISE_600_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_600K>", false, true, 300));
		Items.Add(METERTOTAL_700K, bonus = new Bonus(217, 5000, GROUP_METER_TOTAL, METERTOTAL_700K, Language.Get("RAISE_700_KM_TOTAL_SHORT"), Language.Get("RAISE_700_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_700K>", false, true, 300));
		Items.Add(METERTOTAL_800K, bonus = new Bonus(218, 5000, GROUP_METER_TOTAL, METERTOTAL_800K, Language.Get("RAISE_800_KM_TOTAL_SHORT"), Language.Get("RAISE_800_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_800K>", false, true, 300));
		Items.Add(METERTOTAL_900K, bonus = new Bonus(219, 5000, GROUP_METER_TOTAL, METERTOTAL_900K, Language.Get("RAISE_900_KM_TOTAL_SHORT"), Language.Get("RAISE_900_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_900K>", false, true, 300));
		// METERTOTAL_1000K is the only METERTOTAL entry whose first flag is true; the other twenty
		// pass false.
		Items.Add(METERTOTAL_1000K, bonus = new Bonus(220, 5000, GROUP_METER_TOTAL, METERTOTAL_1000K, Language.Get("RAISE_1000_KM_TOTAL_SHORT"), Language.Get("RAISE_1000_KM_TOTAL_DESCRIPTION"), "<ACHIEVEMENT_ID_METERTOTAL_1000K>", true, true, 500));

		
		// The four GRANDSWEEPER entries share the last count 25 and the same show rule; they
		// differ in first number (221 to 224), second number and the target used in their progress
		// text.
		Items.Add(GRANDSWEEPER25, bonus = new Bonus(221, 250, GROUP_GRANDSWEEPER, GRANDSWEEPER25, Language.Get("GRANDSWEEPER25_SHORT"), Language.Get("GRANDSWEEPER25_DESCRIPTION"), "<ACHIEVEMENT_ID_GRANDSWEEPER>", true, true, 25));
		// The delegate reads StatMenu.VehiclesSweepedTotal and fetches STAT_LEFT each time it is
		// called, not when it is created. The text therefore follows the current total and
		// language.
		bonus.GetProgress = delegate
		{
			// Remaining count is the target minus the running total, e.g. 10 vehicles swept gives
			// 25 - 10 = 15 placed into the STAT_LEFT format.
			return string.Format(Language.Get("STAT_LEFT"), 25 - StatMenu.VehiclesSweepedTotal);
		};
		// True once at least two vehicles have been swept in total, because the test is strictly
		// greater than 1.
		bonus.goodTimeForShow = delegate
		{
			return StatMenu.VehiclesSweepedTotal > 1;
		};
		// Same pattern as GRANDSWEEPER25 with a target of 50: at 10 swept the progress text
		// receives 40.
		Items.Add(GRANDSWEEPER50, bonus = new Bonus(222, 700, GROUP_GRANDSWEEPER, GRANDSWEEPER50, Language.Get("GRANDSWEEPER50_SHORT"), Language.Get("GRANDSWEEPER50_DESCRIPTION"), "<ACHIEVEMENT_ID_GRANDSWEEPER>", true, true, 25));
		bonus.GetProgress = delegate
		{
			return string.Format(Language.Get("STAT_LEFT"), 50 - StatMenu.VehiclesSweepedTotal);
		};
		bonus.goodTimeForShow = delegate
		{
			return StatMenu.VehiclesSweepedTotal > 1;
		};
		// Target 75 in the progress text; the show rule is unchanged (more than one vehicle
		// swept).
		Items.Add(GRANDSWEEPER75, bonus = new Bonus(223, 1000, GROUP_GRANDSWEEPER, GRANDSWEEPER75, Language.Get("GRANDSWEEPER75_SHORT"), Language.Get("GRANDSWEEPER75_DESCRIPTION"), "<ACHIEVEMENT_ID_GRANDSWEEPER>", true, true, 25));
		bonus.GetProgress = delegate
		{
			return string.Format(Language.Get("STAT_LEFT"), 75 - StatMenu.VehiclesSweepedTotal);
		};
		bonus.goodTimeForShow = delegate
		{
			return StatMenu.VehiclesSweepedTotal > 1;
		};
		// Target 100 in the progress text; 30 swept gives 70.
		Items.Add(GRANDSWEEPER100, bonus = new Bonus(224, 1500, GROUP_GRANDSWEEPER, GRANDSWEEPER100, Language.Get("GRANDSWEEPER100_SHORT"), Language.Get("GRANDSWEEPER100_DESCRIPTION"), "<ACHIEVEMENT_ID_GRANDSWEEPER>", true, true, 25));
		bonus.GetProgress = delegate
		{
			return string.Format(Language.Get("STAT_LEFT"), 100 - StatMenu.VehiclesSweepedTotal);
		};
		bonus.goodTimeForShow = delegate
		{
			return StatMenu.VehiclesSweepedTotal > 1;
		};
		
		
		
		
		// GAMES passes 200 as its last count, the same figure used as the target in its progress
		// text.
		Items.Add(GAMES, bonus = new Bonus(225, 1000, GROUP_GAMES, GAMES, Language.Get("TOTAL_GAMES_SHORT"), Language.Get("TOTAL_GAMES_DESCRIPTION"), "<ACHIEVEMENT_ID_GAMES>", true, true, 200));
		bonus.GetProgress = delegate
		{
			// Games left is 200 minus StatMenu.GameTotal read at call time, e.g. 150 games played
			// gives 50.
			return string.Format(Language.Get("STAT_LEFT"), 200 - StatMenu.GameTotal);
		};
		bonus.goodTimeForShow = delegate
		{
			// Progress is shown only after more than 20 games, so 21 is the first total that
			// returns true.
			return StatMenu.GameTotal > 20;
		};
		
		// DESTROYER passes 500 as its last count, matching the 500 used in its progress text.
		Items.Add(DESTROYER, bonus = new Bonus(226, 1000, GROUP_DESTROYER, DESTROYER, Language.Get("DESTROYER_SHORT"), Language.Get("DESTROYER_DESCRIPTION"), "<ACHIEVEMENT_ID_DESTROYER>", true, true, 500));
		bonus.GetProgress = delegate
		{
			// Crashes left is 500 minus StatMenu.VehiclesCrashTotal, e.g. 120 crashes gives 380.
			return string.Format(Language.Get("STAT_LEFT"), 500 - StatMenu.VehiclesCrashTotal);
		};
		bonus.goodTimeForShow = delegate
		{
			// Shown only once the crash total exceeds 20.
			return StatMenu.VehiclesCrashTotal  > 20;
		};
		
		
		// These three share the first number 999 and are the only entries that pass two extra
		// positional arguments after the last count, false and -100.
		Items.Add(POWERED, new Bonus(999, 1000, GROUP_COLLECT, POWERED, Language.Get("POWERED_SHORT"), Language.Get("POWERED_DESCRIPTION"), "<ACHIEVEMENT_ID_POWERED>", false, true, 1, false, -100));
		Items.Add(MOTOBIKES, new Bonus(999, 1000, GROUP_COLLECT, MOTOBIKES, Language.Get("BIKES_SHORT"), Language.Get("BIKES_DESCRIPTION"), "<ACHIEVEMENT_ID_MOTOBIKES>", false, true, 1, false, -100));
		Items.Add(BIKERS, new Bonus(999, 1000, GROUP_COLLECT, BIKERS, Language.Get("BIKERS_SHORT"), Language.Get("BIKERS_DESCRIPTION"), "<ACHIEVEMENT_ID_BIKERS>", false, true, 1, false, -100));
		
		
	}

	/// <summary>
	/// Forwards to the entry's Raised method. An unknown key is ignored without error. A null key
	/// makes Dictionary.ContainsKey throw ArgumentNullException.
	/// </summary>
	public static void RaiseBonus(string code)
	{
		// Checking ContainsKey first avoids the KeyNotFoundException the indexer would throw for a
		// missing key.
		if (Items.ContainsKey(code))
		{
			Items[code].Raised();
		}		
	}

	/// <summary>
	/// Reports the entry's gained flag as it stands at call time. An unknown key gives false, the
	/// same answer as a known but ungained entry, so callers cannot tell the two apart from the
	/// result. A null key throws from ContainsKey.
	/// </summary>
	public static bool GainedBonus(string code)
	{
		if (Items.ContainsKey(code))
		{
			// The branch returns the flag's value: true when gained is set, otherwise false.
			if (Items[code].gained)
			{
				return true;
			}
			return false;
		}
		// Reached only when the key is absent from Items.
		return false;
	}
}
