/*
 * Serializable data for one rider: name, cost, texture and four handling values.
 */
using UnityEngine;

[System.Serializable]
public class BikerProperty 
{
	public string name = "Antony";
	public int Cost;
	public Texture texture;
	public float Aggressivity = 20.0f;
	public float Reactivity = 50.0f;
	public float Guide = 25.0f;
	public float Brake = 1.0f;
}
