using UnityEngine;
using UnityEngine.UI;
using Make = Build;

/// <summary>
/// The Level scene as the engine's editor holds it: the light, sky and rain; RoadManager with the
/// game data and its template collections (road parts, traffic cars, coin, power-ups, fuel); one bike
/// per model; and the canvas with GameMenuManager, its views, the HUD and the bonus panel.
/// Lengths are world units: a path meter is 3 of them and a lane RoadManager.CorsiaWidth (9) wide.
/// </summary>
public static class LevelScene
{
	public static void Build()
	{
		var light = Make.Add<Light>("Light");
		light.transform.rotation = Quaternion.Euler(50, -30, 0);

		var sky = Make.Obj("Sky");
		var skyRenderer = sky.AddComponent<MeshRenderer>();
		skyRenderer.sharedMaterial = new Material(Shader.Find("Skybox"));
		sky.AddComponent<QT_SkyBox>();

		var rain = Make.Obj("Rain");
		rain.AddComponent<Rain>();
		rain.AddComponent<ParticleSystem>();
		var mist = Make.Add<ParticleSystem>("Mist", rain.transform);
		mist.gameObject.AddComponent<QualityLevelFilter>().EnabledFromQuality = 2;

		var road = Make.Obj("RoadManager");
		var manager = road.AddComponent<RoadManager>();
		manager.purchasableProperties = GameData.AddProperties(road);
		manager.Rain = rain;
		manager.skyMaterial = skyRenderer;
		manager.sceneLight = light;

		manager.roadsCollection = Make.Obj("Roads", road.transform).transform;
		RoadPart("Straight", manager.roadsCollection,
			Path(PathDefiner.RoadType.Straight, 3));
		RoadPart("CurveLeft", manager.roadsCollection,
			Path(PathDefiner.RoadType.Straight, 1), Path(PathDefiner.RoadType.CurveLeft, 1), Path(PathDefiner.RoadType.Straight, 1));
		RoadPart("CurveRight", manager.roadsCollection,
			Path(PathDefiner.RoadType.Straight, 1), Path(PathDefiner.RoadType.CurveRight, 1), Path(PathDefiner.RoadType.Straight, 1));

		// Named after the kinds BikerController counts when the shield smashes them (no spaces, so the
		// host's commands can name their clones).
		manager.veicleCollection = Make.Obj("Vehicles", road.transform).transform;
		var ambulance = Car("Ambulance", manager.veicleCollection, 50, 10);
		var lights = Make.Add<Ambu_Light>("Lights", ambulance.transform);
		lights.changeEvery = 0.5f;
		lights.transform.localPosition = new Vector3(0, 3.2f, 0);
		Make.Add<Light>("LightRed", lights.transform).color = Color.red;
		Make.Add<Light>("LightBlue", lights.transform).color = Color.blue;
		Car("Truck_red", manager.veicleCollection, 30, 14);
		Car("Truck_blue", manager.veicleCollection, 30, 14);
		Car("Truck_orange", manager.veicleCollection, 32, 14);
		Car("Truck_yellow", manager.veicleCollection, 32, 14);
		Car("Micra", manager.veicleCollection, 38, 7);
		Car("BMW_berlina", manager.veicleCollection, 45, 9);
		Car("Nissan", manager.veicleCollection, 40, 8);
		Car("BMW_Cabrio", manager.veicleCollection, 46, 8);
		Car("Fiesta", manager.veicleCollection, 38, 7);

		// The coin's own trigger takes it; its child Coin's wider trigger is the magnet's reach.
		manager.coinsCollection = Make.Obj("Coins", road.transform).transform;
		manager.coinPowerup = Pickup("Coin", manager.coinsCollection, Powerup.PowerupType.Coin);
		var reach = Make.Obj("Coin", manager.coinPowerup.transform);
		reach.AddComponent<Coin>();
		reach.AddComponent<RotatorTrigger>();
		var reachCollider = reach.AddComponent<SphereCollider>();
		reachCollider.isTrigger = true;
		reachCollider.radius = 20;

		manager.powerupCollection = Make.Obj("Powerups", road.transform).transform;
		Pickup("Magnet", manager.powerupCollection, Powerup.PowerupType.Magnet);
		Pickup("Nitro", manager.powerupCollection, Powerup.PowerupType.Nitro);
		Pickup("Shield", manager.powerupCollection, Powerup.PowerupType.Shield);

		// The fuel can is a template of its own, kept out of sight until RoadManager clones it.
		var templates = Make.Obj("Templates", null, false);
		manager.FuelPowerUp = Pickup("Fuel", templates.transform, Powerup.PowerupType.Fuel).gameObject;

		// After RoadManager, which keeps only the chosen model active before the bikes wake.
		var bikes = Make.Obj("Motorbikes");
		manager.MotorbikesCollection = bikes.transform;
		foreach (var model in GameData.ModelNames)
		{
			Bike(model, bikes.transform);
		}

		Menus();
	}

	static PathDefiner Path(PathDefiner.RoadType type, int multiplier)
	{
		return new PathDefiner { type = type, multiplier = multiplier };
	}

	static void RoadPart(string name, Transform parent, params PathDefiner[] path)
	{
		var part = Make.Add<RoadPart>(name, parent);
		part.path = path;
		var asphalt = Make.Add<MeshRenderer>("Asphalt", part.transform);
		asphalt.sharedMaterial = new Material(Shader.Find("Standard"));
	}

	/// <summary>
	/// A traffic car: its body collider, tagged traffic; a SlowZone reaching back from its tail, where
	/// a faster car coming up behind brakes; and a LockPass along each side, where a car in the next
	/// lane may not steer into it (the zone on its left locks that car's right, and the other way).
	/// </summary>
	static GameObject Car(string name, Transform parent, float speed, float length)
	{
		var car = Make.Obj(name, parent);
		car.tag = "traffic";
		var logic = car.AddComponent<TrafficCarLogic>();
		logic.speed = speed;
		var body = car.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 1.5f, 0);
		body.size = new Vector3(4, 3, length);
		var look = Make.Add<MeshRenderer>("Body", car.transform);
		look.sharedMaterial = new Material(Shader.Find("Standard"));

		var slow = Make.Add<SlowZone>("SlowZone", car.transform);
		slow.parent = logic;
		var slowArea = slow.gameObject.AddComponent<BoxCollider>();
		slowArea.isTrigger = true;
		slowArea.center = new Vector3(0, 1.5f, -length / 2 - 10);
		slowArea.size = new Vector3(3, 3, 20);

		LockZone(car.transform, "LockLeft", LockPass.LockType.Right, -RoadManager.CorsiaWidth * 0.75f, length);
		LockZone(car.transform, "LockRight", LockPass.LockType.Left, RoadManager.CorsiaWidth * 0.75f, length);
		return car;
	}

	static void LockZone(Transform car, string name, LockPass.LockType type, float x, float length)
	{
		var zone = Make.Add<LockPass>(name, car);
		zone.lockType = type;
		var area = zone.gameObject.AddComponent<BoxCollider>();
		area.isTrigger = true;
		area.center = new Vector3(x, 1.5f, 0);
		area.size = new Vector3(RoadManager.CorsiaWidth * 0.5f, 3, length + 10);
	}

	static Powerup Pickup(string name, Transform parent, Powerup.PowerupType type)
	{
		var pickup = Make.Add<Powerup>(name, parent);
		pickup.powerupType = type;
		var area = pickup.gameObject.AddComponent<SphereCollider>();
		area.isTrigger = true;
		area.radius = 2.5f;
		pickup.gameObject.AddComponent<AudioSource>();
		var look = pickup.gameObject.AddComponent<MeshRenderer>();
		look.sharedMaterial = new Material(Shader.Find("Standard"));
		return pickup;
	}

	/// <summary>
	/// One bike: the model's object faces back along the road (BikerController looks behind it), so
	/// its local +z is behind the rider. Its camera holds a world-placed follower view and the fixed
	/// helmet view, which hides the rider.
	/// </summary>
	static void Bike(string model, Transform parent)
	{
		var bike = Make.Obj(model, parent);
		bike.tag = "Player";
		var animator = bike.AddComponent<Animator>();
		animator.AddRule("nitro", "Base.whellie", "WhellieStartEvent", 0.2f);
		animator.AddRule("hardbrake", "Base.skid", "SkidStartEvent", 0.1f);
		animator.AddRule("crashed", "Base.crashed");
		animator.AddRule("ResumeGame", "Base.standup", "EndResumeAnimation", 2f);
		animator.AddRule("kickleft", "Base.drive-kickleft", "hitLeft", 0.2f);
		animator.AddRule("kickright", "Base.drive-kickright", "hitRight", 0.2f);
		bike.AddComponent<AudioSource>().loop = true;
		bike.AddComponent<Halo>().enabled = false;
		var body = bike.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 1.5f, 0);
		body.size = new Vector3(2, 3, 6);
		bike.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		var controller = bike.AddComponent<BikerController>();

		controller.MotoRender = Make.Add<MeshRenderer>("Moto", bike.transform);
		controller.MotoRender.sharedMaterial = new Material(Shader.Find("Standard"));
		controller.BikerRender = Make.Add<MeshRenderer>("Rider", bike.transform);
		controller.BikerRender.sharedMaterial = new Material(Shader.Find("Standard"));
		controller.waterEffect = Make.Add<ParticleSystem>("Spray", bike.transform);
		controller.nitro_particle = Make.Add<ParticleSystem>("NitroFlame", bike.transform);
		controller.skid_particle = Make.Add<ParticleSystem>("SkidSmoke", bike.transform);
		controller.sound_Crash = Make.Add<AudioSource>("CrashSound", bike.transform).gameObject;
		controller.sound_Nitro = Make.Add<AudioSource>("NitroSound", bike.transform).gameObject;
		controller.sound_Skid = Make.Add<AudioSource>("SkidSound", bike.transform).gameObject;

		var camera = Make.Add<Camera>("Camera", bike.transform);
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 2.4f, 0.3f);
		camera.transform.localRotation = Quaternion.Euler(8, 180, 0);
		var views = camera.gameObject.AddComponent<BikerCameraController>();
		views.positions = new[] {
			new BikerCameraPosition {
				mode = BikerCameraPosition.BikerCameraFollowMode.Follower, target = bike.transform,
				positionOffset = new Vector3(0, 9, -24), angles = new Vector3(14, 0, 0), POV = 60 },
			new BikerCameraPosition {
				mode = BikerCameraPosition.BikerCameraFollowMode.Fixed, target = bike.transform,
				positionOffset = new Vector3(0, 2.4f, 0.3f), angles = new Vector3(8, 180, 0),
				hide = controller.BikerRender.gameObject, POV = 70 } };
	}

	/// <summary>
	/// The canvas: GameMenuManager on it holds the seven views; GameMenuManager.Awake picks the one
	/// shown (the challenges, or the help on the very first ride), so all start hidden here.
	/// </summary>
	static void Menus()
	{
		var canvas = Make.Ui("GameMenu");
		var menu = canvas.AddComponent<GameMenuManager>();
		menu.recordPanelNewRecordColor = new Color(1, 0.8f, 0);

		// The ride's HUD.
		var inGame = Make.Ui("InGame", canvas.transform, false);
		menu.InGameMenu = inGame;
		var page = inGame.AddComponent<InGamePageView>();
		page.FuelColor = Color.red;
		page.NitroColor = new Color(0, 0.8f, 1);
		// The speed needle sweeps its range over 0..200, past the fastest bike's top speed.
		page.speedMultiplicator = 1f / 200f;
		page.FuelImage = Make.Ui("FuelGauge", inGame.transform).AddComponent<Image>();
		page.fuel = Needle("FuelNeedle", page.FuelImage.transform);
		page.NitroImage = Make.Ui("NitroGauge", inGame.transform).AddComponent<Image>();
		page.nitro = Needle("NitroNeedle", page.NitroImage.transform);
		var speedGauge = Make.Ui("SpeedGauge", inGame.transform);
		speedGauge.AddComponent<Image>();
		page.tachimeter = Needle("SpeedNeedle", speedGauge.transform);
		page.Shield = Make.Ui("ShieldIcon", inGame.transform);
		page.Shield.AddComponent<Image>();
		page.Magnet = Make.Ui("MagnetIcon", inGame.transform);
		page.Magnet.AddComponent<Image>();
		menu.currentCoinLabel = Make.Label("Coins", inGame.transform);
		var meters = Make.Label("Meters", inGame.transform);
		meters.gameObject.AddComponent<MeterRaised>().text = meters;
		Make.Label("PauseButton", inGame.transform, "II");
		// ButtonPressed splits the screen: right above the lowest quarter accelerates, right below
		// it is nitro, left brakes.
		var zones = Make.Ui("TouchZones", inGame.transform);
		zones.AddComponent<ButtonPressed>();
		TouchZones(zones.transform);
		page.WarningFuel = Make.Ui("FuelWarning", inGame.transform);
		page.WarningFuel.AddComponent<Image>();
		Make.Label("FuelWarningText", page.WarningFuel.transform, "FUEL RESERVE! PICK UP FUEL CANS TO RIDE ON")
			.gameObject.AddComponent<TextLamp>();
		Make.Label("FuelWarningOk", page.WarningFuel.transform, "OK");
		// The warning stops time; its spinner turns on unscaled time.
		var spinner = Make.Ui("Spinner", page.WarningFuel.transform);
		spinner.AddComponent<WaitRotate>().target = (RectTransform)spinner.transform;

		// Pause.
		var pause = Make.Ui("Pause", canvas.transform, false);
		menu.PauseMenu = pause;
		Make.Label("PauseTitle", pause.transform, "PAUSE");
		Make.Label("ResumeButton", pause.transform, "RESUME");
		menu.soundText = Make.Label("SoundButton", pause.transform);
		Make.Label("CameraButton", pause.transform, "CAMERA");
		Make.Label("HelpButton", pause.transform, "HELP");
		Make.Label("ChallengesButton", pause.transform, "CHALLENGES");
		Make.Label("PauseRestartButton", pause.transform, "RESTART");
		Make.Label("PauseMenuButton", pause.transform, "MENU");

		// Help, first shown before the very first ride.
		var help = Make.Ui("Help", canvas.transform, false);
		menu.HelpMenu = help;
		Make.Label("HelpTitle", help.transform, "HOW TO RIDE");
		Make.Label("HelpText", help.transform,
			"Tilt to steer. Right side: accelerate, lower right corner: nitro. Left side: brake.");
		var lamps = Make.Ui("HelpZones", help.transform);
		lamps.AddComponent<ZoneLamp>().curve = new AnimationCurve(
			new Keyframe(0, 0.2f), new Keyframe(0.5f, 1), new Keyframe(1, 0.2f));
		TouchZones(lamps.transform);
		Make.Label("HelpContinueButton", help.transform, "CONTINUE");

		// Challenges of the ride, shown at the start with time stopped until START.
		var challenges = Make.Ui("Challenges", canvas.transform, false);
		menu.achivementMenu = challenges;
		Make.Label("ChallengesTitle", challenges.transform, "CHALLENGES");
		var list = challenges.AddComponent<ChallengeMenu>();
		list.vGroup = Make.Ui("ChallengeList", challenges.transform).AddComponent<VerticalLayoutGroup>();
		list.scrollBar = Make.Ui("ChallengeScroll", challenges.transform).AddComponent<Scrollbar>();
		Make.Label("StartButton", challenges.transform, "START").gameObject.AddComponent<TextLamp>();

		// Continue after a game over.
		var resume = Make.Ui("Continue", canvas.transform, false);
		menu.ContinueMenu = resume;
		Make.Label("ContinueTitle", resume.transform, "CONTINUE?");
		menu.meterRaisedContinueLabel = Make.Label("ContinueMeters", resume.transform);
		menu.medipackIcon = Make.Ui("MedipackIcon", resume.transform).AddComponent<Image>();
		menu.fuelIcon = Make.Ui("FuelpackIcon", resume.transform).AddComponent<Image>();
		menu.MedipackCostText = Make.Label("ContinueCost", resume.transform);
		menu.MedipackCostCurrentCoinText = Make.Label("ContinueCoins", resume.transform);
		Make.Label("NoContinueButton", resume.transform, "NO THANKS");

		// Results: meters, then coins, then the record, each zooming in after the one before.
		var end = Make.Ui("Results", canvas.transform, false);
		menu.EndMenu = end;
		end.AddComponent<AudioSource>();
		end.AddComponent<AchvimentListGained>().vGroup =
			Make.Ui("GainedList", end.transform).AddComponent<VerticalLayoutGroup>();
		menu.meterPanel = ResultPanel("MeterPanel", end.transform);
		menu.meterRaisedLabel = Make.Label("ResultMeters", menu.meterPanel.transform);
		menu.coinsPanel = ResultPanel("CoinsPanel", end.transform);
		menu.coinsRaisedLabel = Make.Label("ResultCoins", menu.coinsPanel.transform);
		menu.recordPanel = ResultPanel("RecordPanel", end.transform);
		menu.recordLabel = Make.Label("ResultRecord", menu.recordPanel.transform);
		Make.Label("RestartButton", end.transform, "RESTART");
		Make.Label("MenuButton", end.transform, "MENU");
		menu.GarageButton = Make.Label("GarageButton", end.transform, "GARAGE").gameObject;

		// The real-money popup for the continue packs, opened over the continue view.
		var shop = Make.Ui("Shop", canvas.transform, false);
		menu.realShopMenu = shop;
		var popup = shop.AddComponent<RealShopPopup>();
		shop.AddComponent<Image>();
		popup.title = Make.Label("ShopItem", shop.transform);
		popup.price = Make.Label("ShopPrice", shop.transform);
		popup.message = Make.Label("ShopMessage", shop.transform);
		Make.Label("ShopBuyButton", shop.transform, "BUY");
		Make.Label("ShopCloseButton", shop.transform, "CLOSE");

		var bonus = Make.Ui("BonusPanel", canvas.transform);
		bonus.AddComponent<AudioSource>();
		bonus.AddComponent<Image>();
		bonus.AddComponent<BonusPanel>().text = Make.Label("BonusText", bonus.transform);

		Make.Label("FPS", canvas.transform).gameObject.AddComponent<FPS>();
	}

	static RectTransform Needle(string name, Transform gauge)
	{
		var needle = Make.Ui(name, gauge);
		needle.AddComponent<Image>();
		return (RectTransform)needle.transform;
	}

	static void TouchZones(Transform parent)
	{
		Make.Ui("AccelerateZone", parent).AddComponent<Image>();
		Make.Ui("NitroZone", parent).AddComponent<Image>();
		Make.Ui("BrakeZone", parent).AddComponent<Image>();
	}

	static GameObject ResultPanel(string name, Transform parent)
	{
		var panel = Make.Ui(name, parent);
		panel.AddComponent<Image>();
		panel.AddComponent<AudioSource>();
		panel.AddComponent<UIEffectZoom>();
		return panel;
	}
}
