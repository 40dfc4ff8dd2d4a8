using UnityEngine;

/// <summary>
/// The inspector data of PurchasableProperties, shared by the Menu and Level scenes: ten bikes,
/// ten riders, the four power-ups (fuel, magnet, shield, nitro) and six levels.
/// </summary>
static class GameData
{
	public static readonly string[] ModelNames = { "HONDA", "CHOPPER", "RACER" };

	/// <summary>Road part templates of the Level scene, in order: straight, curve left, curve right.</summary>
	public const int RoadTemplates = 3;

	public static PurchasableProperties AddProperties(GameObject go)
	{
		var properties = go.AddComponent<PurchasableProperties>();
		properties.motos = new MotoProperty[10];
		properties.biker = new BikerProperty[10];
		for (int i = 0; i < 10; i++)
		{
			properties.motos[i] = new MotoProperty {
				Cost = i * 500, ModelName = ModelNames[i % ModelNames.Length], name = "BIKE " + (i + 1),
				texture = new Texture2D(1, 1) { name = "bike" + i }, Velocity = 100 + i * 10, Acceleration = 1 + i * 0.2f,
				FuelCapacity = 15 + i, FuelConsume = 1 + i * 0.1f, NitroCapacity = 5 + i, SkidTime = 2, SkidForce = 0.4f,
				Brake = 1 + i * 0.1f };
			properties.biker[i] = new BikerProperty {
				name = "RIDER " + (i + 1), Cost = i * 400, texture = new Texture2D(1, 1) { name = "rider" + i },
				Aggressivity = 20 + i * 5, Reactivity = 50 + i * 5, Guide = 25 + i * 5, Brake = 1 + i * 0.1f };
		}
		string[] names = { "FUEL", "MAGNET", "SHIELD", "NITRO" };
		properties.powerups = new PowerupProperty[4];
		for (int i = 0; i < 4; i++)
		{
			properties.powerups[i] = new PowerupProperty {
				name = names[i], PlayerPrefsLevelName = names[i] + "_LEVEL", costs = new[] { 0, 200, 400, 800, 1600 } };
		}
		// BikerController rides level 1 in the rain, level 2 in the dark and level 5 in heavy traffic.
		properties.levelProperty = new LevelProperty[6];
		for (int i = 0; i < 6; i++)
		{
			properties.levelProperty[i] = new LevelProperty {
				image = new Texture2D(1, 1) { name = "level" + i }, trafficSpeedVelocity = 0.6f + i * 0.05f, numberOfCorsie = i == 5 ? 5 : 3 + i % 2,
				TrafficEvey = i == 5 ? 15 : 25 - i, rain = i == 1, LightIntensity = i == 2 ? 0.2f : 1f,
				AmbientColor = i == 2 ? Color.black : Color.white, SkyMaterial = new Material(Shader.Find("Skybox")),
				SkyColor = i == 2 ? Color.black : Color.white, fog = i == 1, fogColor = Color.white,
				probabilityOverride = new[] { 4, 1, 1 } };
		}
		return properties;
	}
}
