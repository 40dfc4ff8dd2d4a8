using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Level scene's jobs, played as the player does: the host's commands from the Menu to
/// the ride, its keys and touches. Where a situation is hard to reach by riding (a pickup or a car
/// right on the bike), the test puts a clone of the scene's own template or a live traffic car there
/// through its transform; the game's own Update and contacts do the rest.
/// </summary>
public class LevelTests
{
	static BikerController Bike { get { return BikerController.instance; } }
	static GameMenuManager Game { get { return GameMenuManager.instance; } }

	/// <summary>Starts the host on a new prefs file and starts the very first ride.</summary>
	static void FirstRide()
	{
		Player.Start();
		Player.Type("run 4", "click MainMenuManager ShowLevel", "run 1", "click GameMenu HelpContinue",
			"click GameMenu StartLevel");
	}

	static string Frames(int frames)
	{
		return Player.Type("run " + (frames / 60f).ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	static bool Shown(string name)
	{
		return Engine.AllObjects.Any(o => o.name == name && o.activeInHierarchy);
	}

	static GameObject Find(string name)
	{
		return Engine.AllObjects.First(o => o.name == name && o.activeInHierarchy);
	}

	static string Text(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	static T[] Live<T>() where T : Component
	{
		return Engine.AllObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	/// <summary>The bike's offset across the road from its middle line.</summary>
	static float Across()
	{
		var follower = Bike.currentRoadFollower;
		var middle = Bike.currentRoadPart.positionAt(follower.CurrentPosition);
		return Vector3.Dot(Bike.transform.position - middle, follower.GetCurrentRightDirection());
	}

	/// <summary>A clone of the scene's pickup template of that type, put on the bike (plus offset).</summary>
	static Powerup Drop(Powerup.PowerupType type, Vector3 offset)
	{
		var road = RoadManager.instance;
		GameObject template = type == Powerup.PowerupType.Coin ? road.coinPowerup.gameObject
			: type == Powerup.PowerupType.Fuel ? road.FuelPowerUp
			: road.powerupCollection.GetComponentsInChildren<Powerup>(true).First(p => p.powerupType == type).gameObject;
		var clone = (GameObject)Object.Instantiate(template, Bike.transform.position + offset, Quaternion.identity);
		return clone.GetComponent<Powerup>();
	}

	/// <summary>Stops a live traffic car's driving and puts it on the bike; the next frame's contacts meet them.</summary>
	static TrafficCarLogic CarOnBike()
	{
		var car = Live<TrafficCarLogic>().First(c => c.enabled && c.GetComponent<Rigidbody>() != null);
		car.enabled = false;
		car.transform.position = Bike.transform.position;
		return car;
	}

	/// <summary>Puts a car on the bike and waits out the crash; answers what was printed until a game-over view opens.</summary>
	static string Crash()
	{
		CarOnBike();
		string printed = "";
		for (int i = 0; i < 240 && !Shown("Results") && !Shown("Continue"); i++) printed += Frames(1);
		return printed;
	}

	/// <summary>A clone of the scene's car template of that kind on the newest road part, as RoadManager places them.</summary>
	static TrafficCarLogic Car(string kind, float speed, float along)
	{
		var part = Live<RoadPart>().OrderBy(p => p.Index).Last();
		var template = RoadManager.instance.veicleCollection.GetComponentsInChildren<TrafficCarLogic>(true).First(c => c.name == kind);
		var car = ((GameObject)Object.Instantiate(template.gameObject, part.positionAt(along), Quaternion.identity)).GetComponent<TrafficCarLogic>();
		car.currentRoadPart = part;
		car.progress = along;
		car.speed = speed;
		return car;
	}

	/// <summary>Steers out to the road's edge, beside the lanes of traffic, and rides straight on.</summary>
	static void ToTheEdge()
	{
		Player.Type("tilt 1", "run 2.5", "tilt 0");
	}

	static Bonus Challenge(string code)
	{
		return BonusList.Items[code];
	}

	[Fact]
	public void FirstRideShowsHelpThenWaitsOnChallengesWithTimeStoppedAndRidesTheChosenLevelAndBike()
	{
		Player.Start();
		Player.Type("run 4", "click MainMenuManager ShowLevel", "run 1");
		Assert.True(Shown("Help"));
		Assert.Equal(0, Time.timeScale);
		Player.Type("click GameMenu HelpContinue", "run 1");
		Assert.True(Shown("Challenges"));
		Assert.False(Shown("Help"));
		Assert.Equal(0, Time.timeScale);
		var waiting = Bike.transform.position;
		Player.Type("run 1");
		Assert.Equal(waiting, Bike.transform.position);
		Assert.Equal(2, Live<RoadPart>().Length);
		Assert.Equal("HONDA", Bike.name);
		Assert.False(Shown("Rain"));

		Player.Type("click GameMenu StartLevel", "run 1");
		Assert.True(Shown("InGame"));
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(waiting, Bike.transform.position);

		// A second ride, on level 2 (rain; unlocked by the level pack) with bike 2 and rider 3:
		// no help, the challenges view first.
		Billing.Grant("levelpack");
		Setups.LastMotoIndex = 1;
		Setups.LastBikerIndex = 2;
		Player.Type("click GameMenu Menu", "run 1", "click MainMenuManager ShowLevel", "run 1", "click LevelMenu Next",
			"click LevelMenu StartLevel", "run 1");
		Assert.True(Shown("Challenges"));
		Assert.False(Shown("Help"));
		Assert.Equal(1, Setups.LastLevelIndex);
		Assert.True(Shown("Rain"));
		Assert.True(RenderSettings.fog);
		Assert.Equal(4, RoadManager.numberOfCorsie);
		Assert.Equal(0.65f, RoadManager.trafficSpeedMultiplier, 0.001f);
		Assert.Equal("CHOPPER", Bike.name);
		Assert.Equal(new[] { "CHOPPER" }, Live<BikerController>().Select(b => b.name));
		Assert.Equal("bike1", Bike.MotoRender.sharedMaterial.mainTexture.name);
		Assert.Equal("rider2", Bike.BikerRender.sharedMaterial.mainTexture.name);
		Assert.Equal(30, Bike.currentVelocity);
	}

	[Fact]
	public void KeysAndTouchZonesRideWhileFuelNitroDistanceCoinsGaugesAndRoadFollow()
	{
		FirstRide();
		var firstPart = Live<RoadPart>().OrderBy(p => p.Index).First();

		// Tilting steers across the road: out to its edge, beside the lanes of traffic.
		Assert.InRange(Across(), -0.1f, 0.1f);
		ToTheEdge();
		Assert.InRange(System.Math.Abs(Across()), 20.9f, 21.1f);
		float fuel = Bike.currentFuel;
		Player.Type("key UpArrow down", "run 2");
		float throttle = Bike.currentVelocity;
		Assert.InRange(throttle, 40, 70);
		Assert.True(Bike.currentFuel < fuel);
		Assert.Equal(Bike.NitroCapacity, Bike.currentNitro);

		// Nitro past the throttle's 70% of top speed, then a hard brake at top speed skids.
		Player.Type("key RightShift down", "run 3");
		Assert.True(Bike.currentVelocity > 95, "nitro speed " + Bike.currentVelocity);
		Assert.InRange(Bike.currentNitro, Bike.NitroCapacity - 3.1f, Bike.NitroCapacity - 2.9f);
		Player.Type("key RightShift up", "key UpArrow up", "key Space down", "run 0.3");
		Assert.Equal(Animator.StringToHash("Base.skid"), Bike.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash);
		Assert.True(Bike.skid_particle.isPlaying);
		Assert.True(Bike.sound_Skid.GetComponent<AudioSource>().isPlaying);
		Player.Type("key Space up", "key DownArrow down", "run 1", "key DownArrow up");
		Assert.True(Bike.currentVelocity < 60, "braked to " + Bike.currentVelocity);

		// The touch zones: right accelerates, its lowest quarter is nitro, left brakes, the top eighth nothing.
		float before = Bike.currentVelocity;
		Player.Type("touch 1 1000 400 began", "run 1");
		Assert.True(ButtonPressed.Accelerator);
		Assert.True(Bike.currentVelocity > before);
		float nitro = Bike.currentNitro;
		Player.Type("touch 1 1000 400 ended", "touch 2 1000 100 began", "run 1", "touch 2 1000 100 ended");
		Assert.False(ButtonPressed.Accelerator);
		Assert.InRange(Bike.currentNitro, nitro - 1.1f, nitro - 0.9f);
		before = Bike.currentVelocity;
		Player.Type("touch 3 200 400 began", "touch 4 1000 700 began", "run 1");
		Assert.True(ButtonPressed.Brake);
		Assert.False(ButtonPressed.Nitro);
		Assert.True(Bike.currentVelocity < before);
		Player.Type("touch 3 200 400 ended", "touch 4 1000 700 ended", "run 0.1");
		Assert.False(ButtonPressed.Brake);

		// The HUD counts distance and coins; the needles follow.
		Assert.Equal(0, Bike.CrashTimes);
		Assert.True(Bike.MeterRaised > 500);
		Player.Type("run 0.1");
		Assert.Equal(Game.currentCoins.ToString(), Text("Coins"));
		Assert.True(Game.currentCoins > 0);
		Assert.Equal(Bike.MeterRaised, float.Parse(Text("Meters").Split(' ')[0]), 10f);
		var page = Find("InGame").GetComponent<InGamePageView>();
		float angle = page.speedFromAngle + (page.speedToAngle - page.speedFromAngle) * Bike.currentVelocity * page.speedMultiplicator;
		Assert.Equal(Mathf.Repeat(angle, 360), Find("SpeedNeedle").transform.eulerAngles.z, 1f);

		// The road is built ahead and old parts go: no more than four stand at once.
		Assert.True(firstPart == null);
		var parts = Live<RoadPart>();
		Assert.InRange(parts.Length, 2, 4);
		Assert.True(parts.Max(p => p.Index) > Bike.currentRoadPart.Index);
	}

	[Fact]
	public void PickupsPayCoinsDoubledWithCoinsX2RefillFuelAndNitroMagnetPullsAndShieldSmashes()
	{
		FirstRide();
		Player.Type("key UpArrow down");
		ToTheEdge();
		int coins = Game.currentCoins;
		var coin = Drop(Powerup.PowerupType.Coin, Vector3.zero);
		Player.Type("run 0.5");
		Assert.True(coin == null);
		Assert.Equal(coins + 1, Game.currentCoins);
		Billing.Grant("coinsx2");
		coins = Game.currentCoins;
		Drop(Powerup.PowerupType.Coin, Vector3.zero);
		Player.Type("run 0.5");
		Assert.Equal(coins + 2, Game.currentCoins);

		float fuel = Bike.currentFuel;
		Drop(Powerup.PowerupType.Fuel, Vector3.zero);
		Player.Type("run 0.5");
		Assert.Equal(System.Math.Min(Bike.FuelCapacity, fuel + Setups.CurrentPowerUpFuelQuantity), Bike.currentFuel, 0.5f);
		Assert.Equal(1, Game.TotalFuel);

		// Five nitro cans in a row refill the nitro and raise their streak challenge.
		Player.Type("key RightShift down", "run 2", "key RightShift up");
		float nitro = Bike.currentNitro;
		Assert.True(nitro < Bike.NitroCapacity - 1.9f);
		Drop(Powerup.PowerupType.Nitro, Vector3.zero);
		Player.Type("run 0.5");
		Assert.Equal(System.Math.Min(Bike.NitroCapacity, nitro + Setups.CurrentPowerUpNitroQuantity), Bike.currentNitro);
		string printed = "";
		for (int i = 0; i < 4; i++)
		{
			Drop(Powerup.PowerupType.Nitro, Vector3.zero);
			printed += Player.Type("run 0.4");
		}
		Assert.Equal(5, Game.TotalNitro);
		Assert.Contains("BONUS RAISED:BONUSNITROS", printed);

		// A coin off to the side is left behind; with the magnet one is pulled in.
		var right = Bike.currentRoadFollower.GetCurrentRightDirection() * -System.Math.Sign(Across());
		var aside = Drop(Powerup.PowerupType.Coin, right * 12);
		Player.Type("run 1");
		Assert.True(aside != null && aside.transform.parent == null);
		Drop(Powerup.PowerupType.Magnet, Vector3.zero);
		Player.Type("run 0.5");
		Assert.NotNull(Bike.MagnetPowerup);
		Assert.True(Shown("MagnetIcon"));
		coins = Game.currentCoins;
		var pulled = Drop(Powerup.PowerupType.Coin, right * 12);
		Player.Type("run 1");
		Assert.True(pulled == null);
		Assert.True(Bike.CoinsTakedWithMagnet >= 1);
		Assert.True(Game.currentCoins >= coins + 2);

		// The shield smashes a car in the bike's way and counts it by kind.
		Drop(Powerup.PowerupType.Shield, Vector3.zero);
		Player.Type("run 0.5");
		Assert.NotNull(Bike.ShieldPowerup);
		Assert.True(Shown("ShieldIcon"));
		Assert.True(((Behaviour)Bike.GetComponent("Halo")).enabled);
		var car = CarOnBike();
		Frames(2);
		Assert.Equal("hitted", car.tag);
		Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
		Assert.Equal(3000, car.GetComponent<Rigidbody>().explosionForce);
		Assert.Equal(1, Game.vehiclescrashedTotal);
		Assert.Equal(1, Game.TotalAmbulance + Game.TotalTruckRed + Game.TotalTruckBlue + Game.TotalTruckOrange
			+ Game.TotalTruckYellow + Game.TotalMicra + Game.TotalBMWBerlina + Game.TotalNissan + Game.TotalBMWCabrio + Game.TotalFiesta);
		Assert.Equal(0, Bike.CrashTimes);
		// The coins the shield throws out start before they meet the bike.
		Assert.DoesNotContain("Exception", Player.Type("run 3"));

		// Skidding under the shield sweeps a car; the 50th sweep of all rides raises its challenge.
		Game.TotaleSweepPrec = 49;
		Drop(Powerup.PowerupType.Shield, Vector3.zero);
		Player.Type("run 0.5", "key RightShift down", "run 3", "key RightShift up", "key UpArrow up", "key Space down", "run 0.3");
		CarOnBike();
		Assert.Contains("BONUS RAISED:BONUSGRANDSWEEPER50", Frames(2));
	}

	[Fact]
	public void TrafficKeepsItsLanesSlowsBehindSlowerCarsAndTheAmbulanceFlashes()
	{
		FirstRide();
		ToTheEdge();
		var cars = Live<TrafficCarLogic>();
		Assert.NotEmpty(cars);
		var lanes = cars.ToDictionary(c => c, c => c.positionX);
		Player.Type("run 1");
		foreach (var car in cars.Where(c => c != null))
		{
			Assert.Equal(lanes[car], car.positionX);
			Assert.Equal(0, car.positionX % RoadManager.CorsiaWidth);
			Assert.Equal(System.Math.Abs(car.positionX), Vector3.Distance(car.transform.position, car.currentRoadPart.positionAt(car.CurrentPosition)), 0.01f);
		}

		// A fast car comes up behind a slow one in its lane: it brakes, and either stays behind or
		// pulls out to pass where the side is free. The ambulance beside them flashes its lights.
		var slow = Car("Micra", 10, 40);
		var fast = Car("Fiesta", 80, 5);
		var ambulance = Car("Ambulance", 50, 20);
		Frames(1);
		slow.positionX = fast.positionX = 0;
		ambulance.positionX = RoadManager.CorsiaWidth;
		float cruising = fast.currentSpeed;
		Assert.True(cruising > 3 * slow.currentSpeed);
		var lights = ambulance.GetComponentInChildren<Ambu_Light>().transform;
		bool red = lights.GetChild(0).gameObject.activeSelf;
		Assert.NotEqual(red, lights.GetChild(1).gameObject.activeSelf);
		Player.Type("run 0.6");
		Assert.NotEqual(red, lights.GetChild(0).gameObject.activeSelf);
		Assert.NotEqual(lights.GetChild(0).gameObject.activeSelf, lights.GetChild(1).gameObject.activeSelf);
		Player.Type("run 1.4");
		Assert.InRange(fast.currentSpeed, 0, System.Math.Min(cruising / 2, 2 * slow.currentSpeed));
		Assert.True(fast.CurrentPosition < slow.CurrentPosition || fast.positionX != 0);
		// The slow car, with the road free ahead, keeps its own speed at the level's multiplier.
		Assert.InRange(slow.currentSpeed, 9 * RoadManager.trafficSpeedMultiplier, 11 * RoadManager.trafficSpeedMultiplier);
	}

	[Fact]
	public void CrashEndsTheRideAfterThreeSecondsThenContinueCostsDoubleAndTheMediPackIsRefused()
	{
		FirstRide();
		Player.Type("key UpArrow down", "run 1");
		CarOnBike();
		Frames(1);
		Assert.Equal(1, Bike.CrashTimes);
		Assert.Equal(0, Bike.currentVelocity);
		Assert.Equal(Animator.StringToHash("Base.crashed"), Bike.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash);
		var still = Bike.transform.position;
		Player.Type("run 2.9");
		Assert.True(Shown("InGame"));
		Assert.Equal(still, Bike.transform.position);
		// The first game over goes straight to the results.
		Player.Type("run 0.2");
		Assert.True(Shown("Results"));
		Assert.False(Shown("Continue"));

		// Later ones offer Continue at 100 coins, then 200.
		Setups.Coins = 250;
		Player.Type("click GameMenu Restart", "run 1", "click GameMenu StartLevel", "run 1");
		CarOnBike();
		Player.Type("run 3.2");
		Assert.True(Shown("Continue"));
		Assert.True(Shown("MedipackIcon"));
		Assert.False(Shown("FuelpackIcon"));
		int coins = Setups.Coins;
		Assert.True(coins >= 250);
		Assert.Equal("100 ?", Text("ContinueCost"));
		Assert.Equal(coins.ToString(), Text("ContinueCoins"));
		Player.Type("click GameMenu ResumeGame", "run 0.2");
		Assert.Equal(coins - 100, Setups.Coins);
		Assert.True(Shown("InGame"));
		Assert.Equal(Animator.StringToHash("Base.standup"), Bike.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).fullPathHash);
		// Holding the throttle hurries the stand-up (time at 5x); then the ride goes on.
		Assert.Equal(5, Time.timeScale);
		still = Bike.transform.position;
		Player.Type("run 0.1");
		Assert.Equal(still, Bike.transform.position);
		Player.Type("run 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(still, Bike.transform.position);

		// The traffic drove on while the bike lay still; the next road part brings more.
		Player.Type("run 3");
		CarOnBike();
		Player.Type("run 3.2");
		Assert.Equal(2, Bike.CrashTimes);
		Assert.True(Shown("Continue"));
		Assert.Equal("200 ?", Text("ContinueCost"));
		Assert.True(Setups.Coins < 200);
		coins = Setups.Coins;
		Player.Type("click GameMenu ResumeGame");
		Assert.True(Shown("Shop"));
		Assert.Equal("MEDI PACK", Text("ShopItem"));
		Assert.Equal("0.99 USD", Text("ShopPrice"));
		Assert.Contains("Billing.Purchase medipack: not paid", Player.Type("click Shop Buy"));
		Assert.Equal(Language.Get("PURCHASE_FAILED"), Text("ShopMessage"));
		Assert.True(Shown("Shop"));
		Player.Type("click Shop Close", "run 0.5");
		Assert.False(Shown("Shop"));
		Assert.True(Shown("Continue"));
		Assert.Equal(coins, Setups.Coins);
		Assert.Equal(2, Bike.CrashTimes);
	}

	[Fact]
	public void ResultsCountUpThenShowCoinsAndRecordSaveTotalsAndLeadToRestartMenuAndGarage()
	{
		FirstRide();
		Player.Type("key UpArrow down");
		ToTheEdge();
		Player.Type("run 3");
		string printed = Crash();
		int meters = (int)Bike.MeterRaised, coins = Game.currentCoins;
		Assert.True(Shown("Results"));
		Assert.Contains("GooglePlayManager.SubmitScoreById LEADERBOARD_ID_PLACEHOLDER_1 " + meters, printed);
		Assert.Contains("Advertisement.Show rewardedVideo", printed);

		// The meters count up; then the coins panel zooms in; then the record panel.
		var seen = new List<string>();
		while (!Shown("RecordPanel") && seen.Count < 300)
		{
			seen.Add(Text("ResultMeters") + (Shown("CoinsPanel") ? " coins" : ""));
			Frames(1);
		}
		var counted = seen.Select(t => int.Parse(t.Split(' ')[0])).ToList();
		Assert.True(counted.Count(m => m < meters) > 2, string.Join(",", seen));
		Assert.Equal(counted.OrderBy(m => m), counted);
		Assert.DoesNotContain(seen, t => t.EndsWith(" coins") && !t.StartsWith(meters + " M"));
		Assert.Contains(meters + " M coins", seen);
		Assert.Equal("+" + coins + " COINS", Text("ResultCoins"));
		Assert.Equal("NEW RECORD!", Text("ResultRecord"));
		Assert.Equal(new[] { "FIRST METER", "FULL THROTTLE 5 SEC" }, Find("GainedList").GetComponentsInChildren<ChallengeElement>()
			.Where(e => e.newLabel.activeSelf).Select(e => e.description.text).OrderBy(d => d));
		Assert.Equal(coins, Setups.Coins);
		Assert.Equal(meters, StatMenu.LastRecord);
		Assert.False(Shown("GarageButton"));

		// Restart rides the level again; a shorter ride shows the record to beat.
		Player.Type("click GameMenu Restart", "run 0.5");
		Assert.NotNull(GameObject.Find("RoadManager"));
		Assert.True(Shown("Challenges"));
		Player.Type("click GameMenu StartLevel", "run 0.5");
		Crash();
		Player.Type("click GameMenu NoContinue", "click GameMenu FastEndMenu", "run 2.2");
		Assert.Equal(string.Format(Language.Get("LASTRECORD"), meters), Text("ResultRecord"));
		Player.Type("click GameMenu Menu", "run 0.5");
		Assert.True(Shown("HomeView"));

		// The third results show the garage button, which opens the garage.
		Player.Type("click MainMenuManager ShowLevel", "run 0.5", "click LevelMenu StartLevel", "run 0.5",
			"click GameMenu StartLevel", "run 0.5");
		Crash();
		Player.Type("click GameMenu NoContinue");
		Assert.True(Shown("GarageButton"));
		Player.Type("click GameMenu MenuShop", "run 0.5");
		Assert.True(Shown("ShopView"));
		coins = Setups.Coins;

		// Totals and record are saved for the next start of the game.
		Player.Restart();
		Assert.Equal(meters, StatMenu.LastRecord);
		Assert.Equal(3, StatMenu.GameTotal);
		Assert.Equal(coins, Setups.Coins);
	}

	[Fact]
	public void InRideMenusPauseAndResumeSwitchSoundAndCameraAndShowHelpAndChallenges()
	{
		FirstRide();
		Player.Type("key UpArrow down", "run 0.5", "click GameMenu Pause", "run 0.1");
		Assert.True(Shown("Pause"));
		Assert.False(Shown("InGame"));
		Assert.Equal(0, Time.timeScale);
		var paused = Bike.transform.position;
		Player.Type("run 1");
		Assert.Equal(paused, Bike.transform.position);

		Assert.Equal(Language.Get("SOUNDON"), Text("SoundButton"));
		Player.Type("click GameMenu SoundOnOff");
		Assert.Equal(Language.Get("SOUNDOFF"), Text("SoundButton"));
		Assert.False(Setups.IsSoundOn);
		Assert.True(AudioListener.pause);

		// The helmet view hides the rider; the next camera follows from behind and is kept.
		var camera = Bike.BikeCamera;
		Assert.False(Bike.BikerRender.gameObject.activeSelf);
		Player.Type("click GameMenu NextCamera");
		Assert.True(Bike.BikerRender.gameObject.activeSelf);
		Assert.Null(camera.transform.parent);
		Assert.Equal(60, camera.fieldOfView);
		Assert.Equal(0, PlayerPrefs.GetInt("camIndex", 1));

		Player.Type("click GameMenu SetView 3", "run 0.1");
		Assert.True(Shown("Help"));
		Assert.Equal(0, Time.timeScale);
		Player.Type("click GameMenu HelpContinue", "run 0.1");
		Assert.True(Shown("Pause"));
		Player.Type("click GameMenu ShowAchivement", "run 0.1");
		Assert.True(Shown("Challenges"));
		Assert.True(Find("ChallengeList").transform.childCount > 0);
		Assert.Equal(paused, Bike.transform.position);
		Player.Type("click GameMenu StartLevel", "run 0.5");
		Assert.True(Shown("InGame"));
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(paused, Bike.transform.position);
		paused = Bike.transform.position;
		Player.Type("click GameMenu Pause", "run 0.5", "click GameMenu EndPause", "run 0.5");
		Assert.True(Shown("InGame"));
		Assert.NotEqual(paused, Bike.transform.position);

		// The next ride keeps the camera and the sound setting.
		Player.Type("click GameMenu Restart", "run 0.5", "click GameMenu StartLevel", "run 0.5");
		Assert.True(Bike.BikerRender.gameObject.activeSelf);
		Assert.Null(Bike.BikeCamera.transform.parent);
		Player.Type("click GameMenu Pause");
		Assert.Equal(Language.Get("SOUNDOFF"), Text("SoundButton"));
	}

	[Fact]
	public void ChallengesRaisedWhileRidingSlideInOnTheBonusPanelAndPayTheirCoins()
	{
		FirstRide();
		var panel = (RectTransform)BonusPanel.instance.transform;
		var raised = new List<string>();
		var shown = new List<string>();
		bool slid = false;
		void Ride(string command, float seconds)
		{
			Player.Type(command);
			for (int i = 0; i < seconds * 60; i++)
			{
				int coins = Game.currentCoins;
				var codes = Frames(1).Split('\n').Where(l => l.StartsWith("BONUS RAISED:")).Select(l => l.Substring(13).Split(' ')[0]).ToList();
				raised.AddRange(codes);
				// (plus the coin paid each 100 units ridden, which 1000 m brings on the same frame)
				if (codes.Count > 0) Assert.InRange(Game.currentCoins - coins - codes.Sum(c => Challenge(c).coinsGained), 0, 1);
				slid |= panel.pivot.x > 0 && panel.pivot.x < 1;
				if (panel.pivot.x == 1 && !shown.Contains(BonusPanel.instance.text.text)) shown.Add(BonusPanel.instance.text.text);
			}
		}
		// Distance and full throttle on the way out to the road's edge, a wheelie on nitro, a skid
		// braking hard at top speed.
		Ride("key UpArrow down", 0);
		Ride("tilt 1", 2.5f);
		Ride("tilt 0", 3);
		Ride("key RightShift down", 3);
		Ride("key RightShift up", 0);
		Ride("key Space down", 0.5f);
		Ride("key Space up", 3);
		Assert.Equal(new[] { "BONUSMETER_1", "BONUSFULLTHROTTLE_5", "BONUSWHEELING", "BONUSMETER_1000", "BONUSMETERTOTAL_1K", "BONUSSKID" }, raised);
		Assert.True(slid);
		Assert.Equal(raised.Select(c => Challenge(c).description + "\n+ " + Challenge(c).coinsGained + " $"), shown);
		Assert.Equal(0, panel.pivot.x);
		Assert.All(raised, c => Assert.True(Challenge(c).gained));
	}

	[Fact]
	public void TheOneTimeFuelReserveWarningPausesTheRideUntilClosed()
	{
		FirstRide();
		Player.Type("key UpArrow down");
		ToTheEdge();
		for (int i = 0; i < 30 && !Shown("FuelWarning"); i++) Player.Type("run 1");
		Assert.True(Shown("FuelWarning"));
		Assert.InRange(Bike.currentFuel, 0.01f, Bike.FuelCapacity / 4);
		Assert.Equal(0, Time.timeScale);
		var waiting = Bike.transform.position;
		Player.Type("run 1");
		Assert.Equal(waiting, Bike.transform.position);
		Player.Type("click InGame ResumeFuelWarning", "run 0.5");
		Assert.False(Shown("FuelWarning"));
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(waiting, Bike.transform.position);
		Player.Type("run 1");
		Assert.False(Shown("FuelWarning"));

		// A can picked up on reserve raises its challenge.
		Drop(Powerup.PowerupType.Fuel, Vector3.zero);
		Assert.Contains("BONUS RAISED:BONUSRESERVE ", Player.Type("run 0.5"));

		// The next ride on reserve rides on without the warning.
		Player.Type("click GameMenu Restart", "run 0.5", "click GameMenu StartLevel", "run 0.5");
		Bike.currentFuel = Bike.FuelCapacity / 5;
		Player.Type("run 1");
		Assert.False(Shown("FuelWarning"));
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>A challenge gained in a ride is paid, shown, listed, counted and kept.</summary>
	[Fact]
	public void AChallengeGainedInARideIsPaidShownTickedInTheMenuCountedByThePickerAndKeptAfterARestart()
	{
		FirstRide();
		Player.Type("run 0.5");
		Assert.Equal("10", Text("Coins"));
		Assert.Equal("FIRST METER\n+ 10 $", Text("BonusText"));
		Assert.Equal(1, ((RectTransform)BonusPanel.instance.transform).pivot.x);

		void ListedAndCounted()
		{
			Player.Type("click MainMenuManager Challenge", "run 0.5");
			var row = Find("ChallengeMenu").GetComponentsInChildren<ChallengeElement>().Single(e => e.description.text == "FIRST METER");
			Assert.True(row.toggle.isOn);
			Player.Type("click MainMenuManager Home", "click MainMenuManager ShowLevel", "run 0.5");
			Assert.Equal(string.Format(Language.Get("LEVEL_STAT_PRE"), 1, LevelMenu.challenge_need_to_unlock(0)), Text("State"));
			Assert.True(Challenge("BONUSMETER_1").GainedForLevel(0));
			Assert.False(Challenge("BONUSMETER_1").GainedForLevel(1));
		}
		Player.Type("click GameMenu Pause", "click GameMenu Menu", "run 0.5");
		ListedAndCounted();
		// The same after the game is started anew on the same prefs file.
		Player.Restart();
		Player.Type("run 4");
		ListedAndCounted();
	}
}
