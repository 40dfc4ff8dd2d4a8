/*
 * Serializable per-bike stats set in the inspector; ShopMenu.Awake scans these across all bikes
 * for their min and max values.
 */
using System;
using UnityEngine;

[Serializable]
public class MotoProperty
{
	public int Cost;		

	public string ModelName;

	public string name = "GH-234";
	public Texture texture;
	public float Velocity = 100;
	public float Acceleration = 1;
	public float FuelCapacity = 15;
	public float FuelConsume = 1;
	public float NitroCapacity = 5;
	public float SkidTime = 2;
	public float SkidForce = 0.4f;
	public float Brake = 1;

}
