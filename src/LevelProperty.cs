using System;
using UnityEngine;

/// <summary>
/// One level of PurchasableProperties.levelProperty: its picture in the level picker, its traffic,
/// light, sky and weather. probabilityOverride holds one weight per road part template, in the order
/// of RoadManager.roadsCollection's children.
/// </summary>
[Serializable]
public class LevelProperty
{
	public Texture image;
	public float trafficSpeedVelocity = .75f;
	public int numberOfCorsie = 5;
	public float TrafficEvey = 25;
	public bool rain;
	public float LightIntensity = 1;
	public Color AmbientColor;
	public Material SkyMaterial;
	public Color SkyColor;
	public bool fog;
	public Color fogColor;
	public int[] probabilityOverride;
}
