/*
 * Exposes two Renderer references set in the inspector, with no behaviour of its own.
 */
using UnityEngine;

public class BikeMenu : MonoBehaviour
{
	public Renderer moto;
	public Renderer biker;
}
