/*
 * Drives the menu scene end to end through the host's text commands and checks both the printed
 * views and the static game state behind them (Setups, PlayerPrefs, BonusList, billing grants).
 * Each test begins with Menu() or Player.Start, which gives a new empty prefs file, because that
 * state is shared and would otherwise leak between tests. Screen appends "screen" so the returned
 * text ends with the view as it stands after every command. Row cuts one entry out of a printed
 * list. Steps inside a test depend on order: a view must be open before its buttons are clicked,
 * and Billing.Grant must come before the popup's Buy for a real-money purchase to succeed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Menu scene, played through the host's commands.</summary>
public class MenuTests
{
	/// <summary>
	/// Printed only while the home view is up, so its absence proves another view replaced home;
	/// PopupShown plays the same role for the real-money popup.
	/// </summary>
	const string HomeShown = "Play: \"PLAY\"";
	const string PopupShown = "Close: \"CLOSE\"";

	/// <summary>A fresh start, past the splash, on the home view.</summary>
	static void Menu()
	{
		Player.Start();
		Player.Type("run 3.1");
	}

	/// <summary>Types the commands, then `screen`.</summary>
	static string Screen(params string[] commands)
	{
		// Player.Type returns everything printed during all the commands, so the result also holds
		// any earlier output that comes before the screen dump.
		return Player.Type(commands.Append("screen").ToArray());
	}

	/// <summary>The lines that one list row prints, from its description on.</summary>
	static string Row(string shown, string description)
	{
		// The trailing newline in the search keeps a description from matching a longer one that
		// starts with the same words.
		int start = shown.IndexOf("Description: \"" + description + "\"\n", StringComparison.Ordinal);
		Assert.True(start >= 0, description + " is not listed");
		// Searching from start skips the row's own first line, which has no leading newline. For
		// "Description: \"A\"\nGained: [ ]\nDescription: \"B\"", Row(shown, "A") returns
		// "Description: \"A\"\nGained: [ ]"; a last row runs to the end of the text.
		int end = shown.IndexOf("\nDescription:", start, StringComparison.Ordinal);
		return end < 0 ? shown.Substring(start) : shown.Substring(start, end - start);
	}

	static BikeMenu Model(string name)
	{
		return GameObject.Find(name).GetComponent<BikeMenu>();
	}

	// 1. navigation
	[Fact]
	public void EveryViewOpensFromItsButtonAndHomeComesBack()
	{
		Menu();
		// Each mark is a label printed only on that view, so it must appear after the button and
		// vanish after Home.
		foreach (var (button, mark) in new[] { ("Options", "Sound:"), ("Shop", "Bikes:"), ("Challenge", "Gained:"),
			("Stat", "Value:"), ("Online", "Leaderboards:") })
		{
			string shown = Screen("click MainMenuManager " + button);
			Assert.Contains(mark, shown);
			Assert.DoesNotContain(HomeShown, shown);
			shown = Screen("click MainMenuManager Home");
			Assert.Contains(HomeShown, shown);
			Assert.DoesNotContain(mark, shown);
		}
		Player.Type("click MainMenuManager Shop");
		// The shop's sub-pages return with Back to the shop list, which "Bikes:" identifies, not
		// to home.
		foreach (var (button, page, mark) in new[] { ("ShopMotorBike", "ShopBikeMenu", "SpeedBar:"),
			("ShopBiker", "ShopBikerMenu", "AggressivityBar:"), ("ShopPowerUp", "ShopPowerUpMenu", "Title: \"FUEL\"") })
		{
			string shown = Screen("click MainMenuManager " + button);
			Assert.Contains(mark, shown);
			Assert.DoesNotContain("Bikes:", shown);
			Assert.Contains("Bikes:", Screen("click " + page + " Back"));
		}
		Player.Type("click MainMenuManager Home");

		// The chosen bike's model, with the chosen bike's and rider's textures, and the camera turning around it.
		Assert.Equal("bike0", Model("HONDA").moto.sharedMaterial.mainTexture.name);
		Assert.Equal("rider0", Model("HONDA").biker.sharedMaterial.mainTexture.name);
		Assert.Equal("HONDA", RandomCameraTitle.instance.lookAt.name);
		var camera = Camera.main.transform;
		Vector3 before = camera.position;
		Player.Type("run 1");
		// After one second of play the camera must have moved; a dot product above 0.9 keeps the
		// model within about 26 degrees of the camera's forward axis.
		Assert.True(Vector3.Distance(before, camera.position) > 0.1f);
		Vector3 toModel = Model("HONDA").transform.position - camera.position;
		Assert.True(Vector3.Dot(camera.forward, toModel.normalized) > 0.9f);
	}

	// 2. options
	[Fact]
	public void OptionsSwitchSoundCycleQualityAndResetErasesProgress()
	{
		Menu();
		Assert.Contains("Sound: \"SOUND: ON\"", Screen("click MainMenuManager Options"));
		Assert.Contains("Sound: \"SOUND: OFF\"", Screen("click MainMenuManager SoundOnOff"));
		// The default of 1 means a missing key reads as sound on, so the 0 proves the switch was
		// saved.
		Assert.Equal(0, PlayerPrefs.GetInt("SOUNDONOFF", 1));
		Assert.True(AudioListener.pause);

		// Three presses pass every level once, so one of them wraps high to low.
		string[] names = { "LOW", "MEDIUM", "HIGH" };
		for (int i = 0; i < 3; i++)
		{
			// The next level is taken from the current one before each click, so the loop works
			// from any start; with three levels, 1 goes to 2, then wraps to 0, then 1.
			int next = (Setups.QualityLevel + 1) % 3;
			Assert.Contains("Quality: \"QUALITY: " + names[next] + "\"", Screen("click MainMenuManager QualitySet"));
			Assert.Equal(next, PlayerPrefs.GetInt("QUALITYLEVEL", -1));
			Assert.Equal(next, QualitySettings.GetQualityLevel());
		}

		// Non-zero coins and bike index are set first, so the zeros after Reset show it erased
		// them; sound, switched off above, must also come back on.
		Setups.Coins = 900;
		Setups.LastMotoIndex = 2;
		string shown = Screen("click MainMenuManager Reset");
		Assert.Equal(0, Setups.Coins);
		Assert.Equal(0, Setups.LastMotoIndex);
		Assert.True(Setups.IsSoundOn);
		Assert.False(AudioListener.pause);
		Assert.Contains(HomeShown, shown);
	}

	// 3. garage: paging and stat bars
	[Fact]
	public void GaragePagesTenBikesAndTenRidersWithTheirStatBars()
	{
		Menu();
		// The "run 5" lets the stat bars settle before their widths are read.
		string shown = Screen("click MainMenuManager Shop", "click MainMenuManager ShopMotorBike", "run 5");
		Assert.Contains("Title: \"BIKE 1\"", shown);
		Assert.Contains("SpeedBar: width 20", shown);
		Assert.Contains("BrakeBar: width 20", shown);
		Assert.DoesNotContain("Prev:", shown);
		// Nine Next clicks take the page from the first of ten items to the last.
		for (int i = 0; i < 9; i++) Player.Type("click ShopBikeMenu Next");
		shown = Screen("run 5");
		Assert.Contains("Title: \"BIKE 10\"", shown);
		Assert.Contains("NitroBar: width 80", shown);
		Assert.DoesNotContain("Next:", shown);
		Assert.Equal("BIKE 10", RandomCameraTitle.instance.lookAt.name);
		shown = Screen("click ShopBikeMenu Prev", "run 5");
		Assert.Contains("Title: \"BIKE 9\"", shown);
		// The expected 73.3 equals 20 + 60 × 8 / 9, eight ninths of the way from the first item's
		// width of 20 to the last one's 80.
		Assert.Contains("SpeedBar: width 73.3", shown);
		Assert.Contains("Next:", shown);

		shown = Screen("click ShopBikeMenu Back", "click MainMenuManager ShopBiker", "run 5");
		Assert.Contains("Title: \"RIDER 1\"", shown);
		Assert.Contains("AggressivityBar: width 20", shown);
		for (int i = 0; i < 9; i++) Player.Type("click ShopBikerMenu Next");
		shown = Screen("run 5");
		Assert.Contains("Title: \"RIDER 10\"", shown);
		Assert.Contains("GuideBar: width 80", shown);
		Assert.DoesNotContain("Next:", shown);
		Assert.Equal("RIDER 10", RandomCameraTitle.instance.lookAt.name);
	}

	// 3. garage: buying with coins and choosing
	[Fact]
	public void BuyWithEnoughCoinsTakesTheItemAndUseChoosesIt()
	{
		Menu();
		Setups.Coins = 500;
		Player.Type("click MainMenuManager Shop", "click MainMenuManager ShopMotorBike", "click ShopBikeMenu Next");
		// A bike not yet bought is drawn with the "Locked" material until its purchase.
		Assert.Equal("Locked", GameObject.Find("BIKE 2").GetComponent<Renderer>().sharedMaterial.name);
		string shown = Screen("click ShopBikeMenu Buy");
		// Exactly 500 coins are spent on the second bike, leaving none.
		Assert.Equal(0, Setups.Coins);
		Assert.Contains("Use: \"USE\"", shown);
		Assert.DoesNotContain("Buy: \"BUY\"", shown);
		Assert.DoesNotContain(PopupShown, shown);
		Assert.NotEqual("Locked", GameObject.Find("BIKE 2").GetComponent<Renderer>().sharedMaterial.name);

		Assert.Contains("Bikes:", Screen("click ShopBikeMenu Use"));
		// The index counts from zero, so the second bike is 1.
		Assert.Equal(1, Setups.LastMotoIndex);
		// The second bike is a CHOPPER: the garage now shows that model with its texture.
		Assert.Equal("bike1", Model("CHOPPER").moto.sharedMaterial.mainTexture.name);
		Assert.Equal("CHOPPER", RandomCameraTitle.instance.lookAt.name);

		// The second rider costs 400, as the return to zero coins shows.
		Setups.Coins = 400;
		Player.Type("click MainMenuManager ShopBiker", "click ShopBikerMenu Next");
		// A rider of a bike other than HONDA is shown on the other rig.
		Assert.Equal("HarleyBiker", RandomCameraTitle.instance.lookAt.parent.name);
		Player.Type("click ShopBikerMenu Buy", "click ShopBikerMenu Use");
		Assert.Equal(0, Setups.Coins);
		Assert.Equal(1, Setups.LastBikerIndex);
		Assert.Equal("rider1", Model("CHOPPER").biker.sharedMaterial.mainTexture.name);
	}

	// 3. garage: too few coins
	[Fact]
	public void TooFewCoinsOpenTheRealMoneyPopupAndARefusedPurchaseChangesNothing()
	{
		Menu();
		// One coin short of the second bike's 500, so Buy opens the popup instead of spending.
		Setups.Coins = 499;
		Player.Type("click MainMenuManager Shop", "click MainMenuManager ShopMotorBike", "click ShopBikeMenu Next");
		string shown = Screen("click ShopBikeMenu Buy");
		Assert.Contains("Title: \"ALL BIKES\"", shown);
		Assert.Contains("Price: \"2.99 USD\"", shown);
		// With no billing grant the purchase is refused, and the popup stays open showing the
		// failure.
		shown = Screen("click RealShopPopup Buy");
		Assert.Contains("Message: \"THE PURCHASE FAILED.\"", shown);
		Assert.Contains(PopupShown, shown);
		shown = Screen("click RealShopPopup Close");
		Assert.DoesNotContain(PopupShown, shown);
		Assert.Contains("Buy: \"BUY\"", shown);
		Assert.Equal(499, Setups.Coins);
		// The bike's pref, read with a default of 0, is still unset after the refused purchase.
		Assert.Equal(0, PlayerPrefs.GetInt("BikeItem1", 0));

		Setups.Coins = 399;
		Player.Type("click ShopBikeMenu Back", "click MainMenuManager ShopBiker", "click ShopBikerMenu Next");
		shown = Screen("click ShopBikerMenu Buy");
		Assert.Contains("Title: \"ALL RIDERS\"", shown);
		// Opened again, the popup starts without the last refusal's message.
		Assert.Contains("Message: \"\"", shown);
		Player.Type("click RealShopPopup Buy", "click RealShopPopup Close");
		Assert.Equal(399, Setups.Coins);
		Assert.Equal(0, PlayerPrefs.GetInt("BikerItem1", 0));
	}

	[Fact]
	public void GrantedAllBikesPurchaseMakesEveryBikeUsableButNoRider()
	{
		Menu();
		Player.Type("click MainMenuManager Shop", "click MainMenuManager ShopMotorBike", "click ShopBikeMenu Next",
			"click ShopBikeMenu Buy");
		// The grant must come before the popup's Buy; the loop then checks the second to the tenth
		// bike, each offering Use and not Buy.
		Billing.Grant("allmoto");
		string shown = Screen("click RealShopPopup Buy");
		Assert.DoesNotContain(PopupShown, shown);
		for (int i = 1; i < 10; i++)
		{
			Assert.Contains("Use: \"USE\"", shown);
			Assert.DoesNotContain("Buy: \"BUY\"", shown);
			shown = Screen("click ShopBikeMenu Next");
		}
		// A fresh start has no coins, so zero here shows nothing was charged in coins.
		Assert.Equal(0, Setups.Coins);

		shown = Screen("click ShopBikeMenu Back", "click MainMenuManager ShopBiker", "click ShopBikerMenu Next");
		Assert.Contains("Buy: \"BUY\"", shown);
	}

	[Fact]
	public void BuyingTheLastBikeOrRiderRaisesItsBonusOnce()
	{
		Menu();
		// 45 is 1 + 2 + … + 9; the k-th bike past the first is expected to cost 500 × k, so all
		// nine spend exactly 22,500, and the 1000 left at the end is what raising MOTOBIKES pays.
		Setups.Coins = 500 * 45;
		Player.Type("click MainMenuManager Shop", "click MainMenuManager ShopMotorBike");
		for (int i = 1; i < 10; i++)
		{
			Assert.Equal(0, PlayerPrefs.GetInt(BonusList.MOTOBIKES, 0));
			Player.Type("click ShopBikeMenu Next", "click ShopBikeMenu Buy");
		}
		Assert.Equal(1, PlayerPrefs.GetInt(BonusList.MOTOBIKES, 0));
		Assert.Equal(0, PlayerPrefs.GetInt(BonusList.BIKERS, 0));
		Assert.Equal(1000, Setups.Coins);

		// Riders follow the same pattern at 400 × k, spending all 18,000 before the RIDERS bonus
		// pays 1000.
		Setups.Coins = 400 * 45;
		Player.Type("click ShopBikeMenu Back", "click MainMenuManager ShopBiker");
		for (int i = 1; i < 10; i++)
		{
			Assert.Equal(0, PlayerPrefs.GetInt(BonusList.BIKERS, 0));
			Player.Type("click ShopBikerMenu Next", "click ShopBikerMenu Buy");
		}
		Assert.Equal(1, PlayerPrefs.GetInt(BonusList.BIKERS, 0));
		Assert.Equal(1000, Setups.Coins);
	}

	// 4. power-up upgrades
	[Fact]
	public void PowerUpBuyRaisesTheLevelUpToFourWhereThePanelHides()
	{
		Menu();
		// Fuel levels cost 200, 400, 800 and 1600, which add up to 3000, so four buys end at
		// exactly zero coins.
		Setups.Coins = 3000;
		string shown = Screen("click MainMenuManager Shop", "click MainMenuManager ShopPowerUp");
		Assert.Contains("Title: \"FUEL\"", shown);
		Assert.Contains("Description: \"EACH FUEL CAN ADDS 5 LITERS.\"", shown);
		Assert.Contains("Price: \"COST: 200 $ (YOU HAVE 3000 $)\"", shown);
		Assert.DoesNotContain("Prev:", shown);

		shown = Screen("click ShopPowerUpMenu Buy");
		Assert.Equal(1, Setups.PowerUpFuelLevel);
		Assert.Contains("Description: \"EACH FUEL CAN ADDS 6 LITERS.\"", shown);
		Assert.Contains("Price: \"COST: 400 $ (YOU HAVE 2800 $)\"", shown);

		shown = Screen("click ShopPowerUpMenu Buy", "click ShopPowerUpMenu Buy", "click ShopPowerUpMenu Buy");
		Assert.Equal(4, Setups.PowerUpFuelLevel);
		Assert.Equal(0, Setups.Coins);
		Assert.Contains("Description: \"EACH FUEL CAN ADDS 15 LITERS.\"", shown);
		Assert.DoesNotContain("Price:", shown);
		Assert.DoesNotContain("Buy:", shown);

		// Three Next clicks move from the first page, FUEL, to the fourth and last, NITRO, still
		// at level 0.
		shown = Screen("click ShopPowerUpMenu Next", "click ShopPowerUpMenu Next", "click ShopPowerUpMenu Next");
		Assert.Contains("Title: \"NITRO\"", shown);
		Assert.Contains("Description: \"EACH NITRO ADDS 5 SECONDS OF BOOST.\"", shown);
		Assert.Contains("Price: \"COST: 200 $ (YOU HAVE 0 $)\"", shown);
		Assert.DoesNotContain("Next:", shown);
	}

	[Fact]
	public void PowerUpWithTooFewCoinsOpensThePopupAndTheGrantedPackShowsTheTopLevel()
	{
		Menu();
		// One coin short of a level-0 upgrade's 200.
		Setups.Coins = 199;
		string shown = Screen("click MainMenuManager Shop", "click MainMenuManager ShopPowerUp", "click ShopPowerUpMenu Buy");
		Assert.Contains("Title: \"ALL POWER-UPS AT TOP LEVEL\"", shown);
		Player.Type("click RealShopPopup Buy", "click RealShopPopup Close");
		Assert.Equal(0, Setups.PowerUpFuelLevel);
		Assert.Equal(199, Setups.Coins);

		Player.Type("click ShopPowerUpMenu Buy");
		Billing.Grant("allpowerup");
		shown = Screen("click RealShopPopup Buy");
		Assert.DoesNotContain(PopupShown, shown);
		Assert.Contains("Description: \"EACH FUEL CAN ADDS 15 LITERS.\"", shown);
		Assert.DoesNotContain("Price:", shown);
		Assert.Equal(199, Setups.Coins);
	}

	[Fact]
	public void AllFourPowerUpsAtTheTopRaisePowered()
	{
		Menu();
		// Each of the four pages needs 3000 to reach level 4; after every fourth Buy (i = 3, 7,
		// 11) the page moves on, and the 1000 left at the end comes from raising POWERED.
		Setups.Coins = 4 * 3000;
		Player.Type("click MainMenuManager Shop", "click MainMenuManager ShopPowerUp");
		for (int i = 0; i < 16; i++)
		{
			Assert.Equal(0, PlayerPrefs.GetInt(BonusList.POWERED, 0));
			Player.Type("click ShopPowerUpMenu Buy");
			if (i % 4 == 3) Player.Type("click ShopPowerUpMenu Next");
		}
		Assert.Equal(1, PlayerPrefs.GetInt(BonusList.POWERED, 0));
		Assert.Equal(1000, Setups.Coins);
	}

	// 5. challenges list
	[Fact]
	public void ChallengesListShowsTheGainedAndTheNextOfEachGroup()
	{
		Menu();
		// The short run gives the list time to build before the screen dump.
		string shown = Screen("click MainMenuManager Challenge", "run 0.1");
		Assert.Contains("Gained: [ ]", Row(shown, "FIRST METER"));
		// A group shows only its gained entries and the next one, so "1 KM" waits for "FIRST
		// METER".
		Assert.DoesNotContain("Description: \"1 KM\"", shown);
		// A hidden challenge shows the hidden texts until gained.
		Assert.Contains("Description: \"SECRET CHALLENGE\"", shown);
		Assert.DoesNotContain("\"HARD BRAKE\"", shown);
		// Progress is shown where the challenge has it.
		Assert.Contains("LongDescription: \"Sweep 25 vehicles in all. (25 left)\"", Row(shown, "GRAND SWEEPER 25"));

		// Challenges are raised directly; the later "run 0.1" lets the list refresh.
		BonusList.RaiseBonus(BonusList.METER_1);
		BonusList.RaiseBonus(BonusList.SKID);
		shown = Screen("run 0.1");
		Assert.Contains("Gained: [x]", Row(shown, "FIRST METER"));
		Assert.Contains("Gained: [ ]", Row(shown, "1 KM"));
		Assert.Contains("Gained: [x]", Row(shown, "HARD BRAKE"));
		// The gained entry must not be listed twice once its group's next entry appears.
		Assert.Single(shown.Split('\n'), l => l == "Description: \"FIRST METER\"");
	}

	// 6. statistics
	[Fact]
	public void StatisticsShowThirteenTotalsSummedOverAllLevels()
	{
		Menu();
		// Stat values are stored under the level in Setups.LastLevelIndex at the time they are
		// set, so each tuple goes to its own level.
		foreach (var (level, games, best, meters) in new[] { (0, 2, 1200, 10000), (5, 5, 300, 2345) })
		{
			Setups.LastLevelIndex = level;
			StatMenu.GameTotal = games;
			StatMenu.BestPerfectGame = best;
			StatMenu.LastRecordTotal = meters;
		}
		Setups.LastLevelIndex = 3;
		Setups.Coins = 12345;

		string shown = Screen("click MainMenuManager Stat");
		Assert.Equal(13, shown.Split('\n').Count(l => l.StartsWith("Value:")));
		// 2 + 5 rides; the distance is 10,000 + 2,345, printed with a thousands separator.
		Assert.Contains("Value: \"7\"", Row(shown, "RIDES"));
		Assert.Contains("Value: \"12,345\"", Row(shown, "COINS"));
		Assert.Contains("Value: \"12,345\"", Row(shown, "DISTANCE IN ALL (M)"));
		// The best ride without a stop is the best level's, not a sum.
		Assert.Contains("Value: \"1,200\"", Row(shown, "BEST RIDE WITHOUT A STOP (M)"));
		// Reading the stats across levels must leave the chosen level as it was.
		Assert.Equal(3, Setups.LastLevelIndex);
	}

	// 7. level picker
	[Fact]
	public void FirstLevelsVisitStartsLevelZeroAndLaterVisitsShowThePicker()
	{
		Menu();
		// The first visit ignores the stored level 3 and loads level 0; RoadManager existing shows
		// the level scene loaded.
		Setups.LastLevelIndex = 3;
		Player.Type("click MainMenuManager ShowLevel", "run 0.1");
		Assert.Equal(0, Setups.LastLevelIndex);
		Assert.NotNull(GameObject.Find("RoadManager"));

		// Restart keeps the prefs file, so the first-visit flag stays set and the second visit
		// opens the picker instead.
		Player.Restart();
		string shown = Screen("run 3.1", "click MainMenuManager ShowLevel", "run 0.1");
		Assert.Null(GameObject.Find("RoadManager"));
		Assert.Contains("Title: \"LEVEL 1\"", shown);
		Assert.Contains("Image: texture level0", shown);
		Assert.Contains("Start: \"START\"", shown);
		Assert.DoesNotContain("Prev:", shown);
	}

	[Fact]
	public void OfflineTheLevelsButtonShowsTheConnectionMessage()
	{
		Menu();
		string shown = Screen("net off", "click MainMenuManager ShowLevel", "run 0.1");
		Assert.Contains("AndroidMessage: NO CONNECTION", shown);
		Assert.Contains(HomeShown, shown);
		Assert.Null(GameObject.Find("RoadManager"));
		// The flag stays unset while offline, so the first-visit path is still to come.
		Assert.Equal(0, PlayerPrefs.GetInt("FIRST_SHOW_LEVEL", 0));
	}

	// 8. online
	[Fact]
	public void OnlineButtonsReachTheServicesAndRateUsLogsItsOutcome()
	{
		// Offline the service is not reached; the challenge of the 0 m ride reaches it at the next start.
		Player.Start();
		// A ride is played offline by holding the up arrow for 20 seconds; the challenge is raised
		// locally, but nothing reaches the service.
		string offline = Player.Type("net off", "run 4", "click MainMenuManager StartGame", "run 1",
			"click GameMenu HelpContinue", "click GameMenu StartLevel", "key UpArrow down", "run 20");
		Assert.Contains("GooglePlayConnection.Connect", offline);
		Assert.Contains("BONUS RAISED:BONUSACCURATE", offline);
		foreach (string unseen in new[] { "Connected!", "SubmitScoreById", "UnlockAchievementById" })
			Assert.DoesNotContain(unseen, offline);
		Player.Restart();
		// The restarted host sends the kept challenge's unlock during its first 3.1 seconds.
		Assert.Contains("achievement update\nGooglePlayManager.UnlockAchievementById <ACHIEVEMENT_ID_ACCURATE>", Player.Type("run 3.1"));

		Player.Type("click MainMenuManager Online");
		Assert.Contains("GooglePlayManager.ShowLeaderBoardsUI", Player.Type("click MainMenuManager ShowLeaderboard"));
		string achievements = Player.Type("click MainMenuManager ShowAchivement");
		// Only the challenge gained in the ride is unlocked; GAMES is only revealed.
		Assert.Contains("<ACHIEVEMENT_ID_ACCURATE> STATE_UNLOCKED", achievements);
		Assert.Contains("<ACHIEVEMENT_ID_GAMES> STATE_REVEALED", achievements);
		Assert.Contains("GooglePlayManager.LoadAchievements", Player.Type("click MainMenuManager ShowAllQuest"));
		Assert.Contains("FB.Mobile.AppInvite", Player.Type("click MainMenuManager AppInvite"));

		// Each answer is logged with its own code, and only RATED unlocks an achievement.
		foreach (var (answer, code) in new[] { ("RATED", 1), ("REMIND", 2), ("DECLINED", 3) })
		{
			string log = Player.Type("click MainMenuManager RateUs", "answer " + answer);
			Assert.Contains("AndroidRateUsPopUp: RATE US", log);
			Assert.Contains("FB.LogAppEvent rate " + code + " {result=" + answer + "}", log);
			Assert.Equal(answer == "RATED", log.Contains("UnlockAchievementById"));
		}
	}
}
