/*
 * Builds the Menu scene's object tree in code. One PurchasableProperties from GameData goes to the
 * manager, the shop pages, the stat list and the level picker, so they all read the same costs and
 * stats. The title camera and the model collections the garage pages turn through are built first,
 * then the canvas. The popup is built before the views so that each selling page can be handed it.
 * Views are only created and wired here; no view's script is called.
 */
using UnityEngine;
using UnityEngine.UI;
using Make = Build;

/// <summary>
/// The Menu scene as the engine's editor scene holds it: the title camera and the 3D models it
/// turns around, and a canvas with the ten views of MainMenuManager (only Home active at load; the
/// others wake when SetView first opens them) and the real-money popup (hidden).
/// Each button is an object named for its On Click: MainMenuManager's methods on "MainMenuManager",
/// the garage pages' on "ShopBikeMenu", "ShopBikerMenu", "ShopPowerUpMenu", the level picker's on
/// "LevelMenu", the popup's on "RealShopPopup".
/// </summary>
public static class MenuScene
{
	public static void Build()
	{
		// The data sits on its own root object. The ten bikes, ten riders and four power-ups it
		// holds size the model collections below.
		var properties = GameData.AddProperties(Make.Obj("PurchasableProperties"));

		var selection = BuildCurrentMotoSelection();
		var camera = Make.Add<Camera>("MainCamera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 5, -9);
		// Child 0 is the first model of GameData.ModelNames, placed at local x 0 by
		// BuildCurrentMotoSelection.
		camera.gameObject.AddComponent<RandomCameraTitle>().lookAt = selection.GetChild(0);
		// The count comes from the data's array, so there is one child per bike entry: 10 here,
		// named "BIKE 1" to "BIKE 10". These match properties.motos[i].name in both text and
		// index.
		var motoMeshes = Models("MotoMeshCollection", new Vector3(20, 0, 0), properties.motos.Length, "BIKE ");
		// The two rider collections share one position and one naming. Each has one child per
		// biker entry, and the riders page receives both.
		var hondaBiker = Models("HondaBiker", new Vector3(40, 0, 0), properties.biker.Length, "RIDER ");
		var harleyBiker = Models("HarleyBiker", new Vector3(40, 0, 0), properties.biker.Length, "RIDER ");
		var powerUps = Make.Obj("PowerUpCollections").transform;
		powerUps.position = new Vector3(60, 0, 0);
		// Power-up models take the power-up's own name with no number, for example "FUEL" and
		// "NITRO".
		foreach (var powerup in properties.powerups)
			Model(powerup.name, powerUps);

		// The editor's screenshot tool; it removes itself when the scene wakes.
		Make.Add<CaptureScreen>("CaptureScreen");
		var canvas = Make.Ui("Canvas").transform;
		// The popup is the canvas's first child and starts inactive.
		var popup = BuildRealShopPopup(canvas);

		// The root object's name is what the host's click command looks up to reach
		// MainMenuManager's methods.
		var manager = Make.Add<MainMenuManager>("MainMenuManager");
		manager.properties = properties;
		manager.CurrentMotoSelection = selection;

		// Home is the only view made active. Every other View call keeps the default of false.
		manager.HomeView = View("HomeView", canvas, true);
		Button("Play", manager.HomeView, "PLAY");
		Button("Levels", manager.HomeView, "LEVELS");
		Button("Garage", manager.HomeView, "GARAGE");
		Button("Challenges", manager.HomeView, "CHALLENGES");
		Button("Stats", manager.HomeView, "STATISTICS");
		Button("Options", manager.HomeView, "OPTIONS");
		Button("Online", manager.HomeView, "ONLINE");
		// Only buttons the manager must reach are stored; the rest exist just to be clicked by
		// name.
		manager.QuitButton = Button("Quit", manager.HomeView, "QUIT");

		manager.OptionsView = View("OptionsView", canvas);
		manager.soundText = Make.Label("Sound", manager.OptionsView);
		manager.qualityText = Make.Label("Quality", manager.OptionsView);
		manager.ResetButton = Button("Reset", manager.OptionsView, "RESET");
		// Several views hold a button named "Home". The host's click takes the first active object
		// of that name, so which one it presses depends on which views are active.
		Button("Home", manager.OptionsView, "HOME");

		manager.ShopView = View("ShopView", canvas);
		Button("Bikes", manager.ShopView, "BIKES");
		Button("Riders", manager.ShopView, "RIDERS");
		Button("PowerUps", manager.ShopView, "POWER-UPS");
		Button("Home", manager.ShopView, "HOME");

		// The view object has the same name as the ChallengeMenu script added to it.
		manager.ChallengeView = View("ChallengeMenu", canvas);
		var challenges = manager.ChallengeView.gameObject.AddComponent<ChallengeMenu>();
		challenges.vGroup = Make.Ui("List", manager.ChallengeView).AddComponent<VerticalLayoutGroup>();
		challenges.scrollBar = Make.Ui("Scrollbar", manager.ChallengeView).AddComponent<Scrollbar>();
		Button("Home", manager.ChallengeView, "HOME");

		manager.shopMotorbikeView = View("ShopBikeMenu", canvas);
		var bikes = manager.shopMotorbikeView.gameObject.AddComponent<ShopBikeMenu>();
		// ShopPage fills the fields the bike and rider pages share. "BikeItem" is the page's
		// itemPrefsId.
		ShopPage(bikes, "BikeItem", properties, popup);
		// The stat bars are UITargetWidth objects, whose rect width the host's screen command
		// prints.
		bikes.bar_Speed = Bar("SpeedBar", manager.shopMotorbikeView);
		bikes.bar_Acceleration = Bar("AccelerationBar", manager.shopMotorbikeView);
		bikes.bar_Brake = Bar("BrakeBar", manager.shopMotorbikeView);
		bikes.bar_FuelCapacity = Bar("FuelCapacityBar", manager.shopMotorbikeView);
		bikes.bar_FuelConsume = Bar("FuelConsumeBar", manager.shopMotorbikeView);
		bikes.bar_Nitro = Bar("NitroBar", manager.shopMotorbikeView);
		bikes.MotoMeshCollection = motoMeshes;
		// Each page gets its own "Locked" material, separate from the models' materials.
		bikes.lockedMaterial = Blank("Locked");

		manager.shopBikerView = View("ShopBikerMenu", canvas);
		var riders = manager.shopBikerView.gameObject.AddComponent<ShopBikerMenu>();
		ShopPage(riders, "BikerItem", properties, popup);
		riders.bar_Aggressivity = Bar("AggressivityBar", manager.shopBikerView);
		riders.bar_Reactivity = Bar("ReactivityBar", manager.shopBikerView);
		riders.bar_Guide = Bar("GuideBar", manager.shopBikerView);
		// "BrakeBar" is also the name of a bar on the bike page.
		riders.bar_BikerBrake = Bar("BrakeBar", manager.shopBikerView);
		riders.HondaBiker = hondaBiker;
		riders.HarleyBiker = harleyBiker;
		riders.lockedMaterial = Blank("Locked");

		manager.shopPowerupView = View("ShopPowerUpMenu", canvas);
		var upgrades = manager.shopPowerupView.gameObject.AddComponent<ShopPowerUpMenu>();
		// The power-up page is wired by hand rather than through ShopPage: it has no use button,
		// and its price and buy button live under UpgradePanel.
		upgrades.properties = properties;
		upgrades.RealShop = popup;
		upgrades.title = Make.Label("Title", manager.shopPowerupView);
		upgrades.Description = Make.Label("Description", manager.shopPowerupView);
		upgrades.prevButton = Button("Prev", manager.shopPowerupView, "<");
		upgrades.nextButton = Button("Next", manager.shopPowerupView, ">");
		upgrades.UpdatePanel = Make.Ui("UpgradePanel", manager.shopPowerupView);
		// Because price and buy are children of UpgradePanel, deactivating that panel takes both
		// out of the active hierarchy as well.
		upgrades.price = Make.Label("Price", upgrades.UpdatePanel.transform);
		upgrades.buyButton = Button("Buy", upgrades.UpdatePanel.transform, "UPGRADE");
		Button("Back", manager.shopPowerupView, "BACK");
		upgrades.PowerUpCollections = powerUps;

		manager.OnlineView = View("OnlineView", canvas);
		Button("Leaderboards", manager.OnlineView, "LEADERBOARDS");
		Button("Achievements", manager.OnlineView, "ACHIEVEMENTS");
		Button("Quests", manager.OnlineView, "QUESTS");
		Button("Invite", manager.OnlineView, "INVITE FRIENDS");
		Button("RateUs", manager.OnlineView, "RATE US");
		Button("Home", manager.OnlineView, "HOME");

		manager.statView = View("StatMenu", canvas);
		var stats = manager.statView.gameObject.AddComponent<StatMenu>();
		stats.vGroup = Make.Ui("List", manager.statView).AddComponent<VerticalLayoutGroup>();
		stats.scrollBar = Make.Ui("Scrollbar", manager.statView).AddComponent<Scrollbar>();
		stats.purchasableProperties = properties;
		Button("Home", manager.statView, "HOME");

		manager.levelGameView = View("LevelMenu", canvas);
		var levels = manager.levelGameView.gameObject.AddComponent<LevelMenu>();
		levels.properties = properties;
		levels.RealShop = popup;
		levels.title = Make.Label("Title", manager.levelGameView);
		// The level image is a RawImage, and the screen command prints its texture name.
		levels.image = Make.Ui("Image", manager.levelGameView).AddComponent<RawImage>();
		levels.stato = Make.Label("State", manager.levelGameView);
		levels.lockImage = Make.Label("Locked", manager.levelGameView, "LOCKED").gameObject;
		levels.prev = Button("Prev", manager.levelGameView, "<");
		levels.next = Button("Next", manager.levelGameView, ">");
		// Unlike the other buttons, StartButton is stored as a Text and is made with empty text.
		levels.StartButton = Make.Label("Start", manager.levelGameView);
		Button("Home", manager.levelGameView, "HOME");
	}

	/// <summary>One model per GameData.ModelNames, each with its bike and rider renderers (BikeMenu).</summary>
	static Transform BuildCurrentMotoSelection()
	{
		var selection = Make.Obj("CurrentMotoSelection").transform;
		for (int i = 0; i < GameData.ModelNames.Length; i++)
		{
			var model = Make.Add<BikeMenu>(GameData.ModelNames[i], selection);
			// Models sit 6 units apart on x: HONDA at 0, CHOPPER at 6, RACER at 12.
			model.transform.localPosition = new Vector3(i * 6, 0, 0);
			model.moto = Model("Moto", model.transform);
			model.biker = Model("Biker", model.transform);
		}
		return selection;
	}

	/// <summary>A collection of count models named PREFIX 1, PREFIX 2... in the index order of the data.</summary>
	static Transform Models(string name, Vector3 position, int count, string prefix)
	{
		var collection = Make.Obj(name).transform;
		collection.position = position;
		for (int i = 0; i < count; i++)
			Model(prefix + (i + 1), collection);
		return collection;
	}

	static Renderer Model(string name, Transform parent)
	{
		var renderer = Make.Add<MeshRenderer>(name, parent);
		// Each model gets its own material named after it, so changing one model's material leaves
		// the others untouched.
		renderer.material = Blank(name);
		return renderer;
	}

	static Material Blank(string name)
	{
		var material = new Material(Shader.Find("Standard"));
		material.name = name;
		// A 1x1 texture makes mainTexture non-null from the start.
		material.mainTexture = new Texture2D(1, 1);
		return material;
	}

	static RectTransform View(string name, Transform canvas, bool active = false)
	{
		// The cast holds because Make.Ui always creates its object with a RectTransform.
		return (RectTransform)Make.Ui(name, canvas, active).transform;
	}

	/// <summary>A button is its label; its On Click is a `click` on the object that holds the script.</summary>
	static GameObject Button(string name, Transform parent, string label)
	{
		// The stored button object and its Text are one and the same object.
		return Make.Label(name, parent, label).gameObject;
	}

	static UITargetWidth Bar(string name, Transform parent)
	{
		return Make.Ui(name, parent).AddComponent<UITargetWidth>();
	}

	/// <summary>The fields that ShopBikeMenu and ShopBikerMenu share: title, price and the four buttons.</summary>
	static void ShopPage(ShopMenu page, string itemPrefsId, PurchasableProperties properties, RealShopPopup popup)
	{
		// The page script was added to its view's object, so the labels and buttons become
		// children of that view.
		var view = page.transform;
		page.itemPrefsId = itemPrefsId;
		page.properties = properties;
		page.RealShop = popup;
		page.title = Make.Label("Title", view);
		page.price = Make.Label("Price", view);
		page.prevButton = Button("Prev", view, "<");
		page.nextButton = Button("Next", view, ">");
		page.buyButton = Button("Buy", view, "BUY");
		page.useButton = Button("Use", view, "USE");
		Button("Back", view, "BACK");
	}

	static RealShopPopup BuildRealShopPopup(Transform canvas)
	{
		var popup = Make.Ui("RealShopPopup", canvas, false).AddComponent<RealShopPopup>();
		popup.title = Make.Label("Title", popup.transform);
		popup.price = Make.Label("Price", popup.transform);
		popup.message = Make.Label("Message", popup.transform);
		// Buy and Close are not stored; they are pressed by a click on "RealShopPopup".
		Button("Buy", popup.transform, "BUY");
		Button("Close", popup.transform, "CLOSE");
		return popup;
	}
}
