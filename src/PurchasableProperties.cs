/*
 * Inspector arrays of bike, biker, power-up and level data, read by the shop and stats menus.
 */
using UnityEngine;

public class PurchasableProperties : MonoBehaviour{
	public MotoProperty[] motos;
	public BikerProperty[] biker;
	public PowerupProperty[] powerups;
	public LevelProperty[] levelProperty;

}
