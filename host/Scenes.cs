using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the game's scenes (Intro, Menu, Level) and the prefabs that the scripts load by name
/// from Resources (Globals, BonusElementUI, StatElementUI0, StatElementUI1).
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("Intro", BuildIntro);
		Engine.RegisterScene("Menu", MenuScene.Build);
		Engine.RegisterScene("Level", LevelScene.Build);
		Engine.RegisterPrefab("Globals", BuildGlobals);
		Engine.RegisterPrefab("BonusElementUI", BuildBonusElement);
		Engine.RegisterPrefab("StatElementUI0", () => BuildStatElement("StatElementUI0", Color.white));
		Engine.RegisterPrefab("StatElementUI1", () => BuildStatElement("StatElementUI1", new Color(0.5f, 0.5f, 0.5f)));
	}

	/// <summary>The splash: Intro runs Setups.Init and loads the Menu; GlobalInstantiator makes Globals once.</summary>
	static void BuildIntro()
	{
		Build.Add<Intro>("Intro");
		Build.Add<GlobalInstantiator>("GlobalInstantiator");
	}

	/// <summary>The services kept through every scene; DontDestroy keeps the root.</summary>
	static GameObject BuildGlobals()
	{
		var globals = Build.Obj("Globals");
		globals.AddComponent<DontDestroy>();
		globals.AddComponent<AdMobIntertitial>();
		globals.AddComponent<FacebookManager>();
		globals.AddComponent<OnLineManager>();
		return globals;
	}

	/// <summary>
	/// One row of the challenges lists: its Image takes the gained or not gained color, the toggle
	/// ticks it, the "new" label marks a challenge gained in the ride just played.
	/// </summary>
	static GameObject BuildBonusElement()
	{
		var row = Build.Ui("BonusElementUI");
		row.AddComponent<Image>();
		var element = row.AddComponent<ChallengeElement>();
		element.description = Build.Label("Description", row.transform);
		element.LongDescription = Build.Label("LongDescription", row.transform);
		element.toggle = Build.Ui("Gained", row.transform).AddComponent<Toggle>();
		element.newLabel = Build.Label("New", row.transform, "NEW").gameObject;
		element.NotGainedColor = new Color(0.5f, 0.5f, 0.5f);
		element.GainedColor = Color.white;
		return row;
	}

	/// <summary>One row of the statistics list; the two prefabs stripe the rows.</summary>
	static GameObject BuildStatElement(string name, Color stripe)
	{
		var row = Build.Ui(name);
		row.AddComponent<Image>().color = stripe;
		var element = row.AddComponent<StatElement>();
		element.description = Build.Label("Description", row.transform);
		element.value = Build.Label("Value", row.transform);
		return row;
	}
}
