/*
 * Marks the parent Powerup as magnetized when a player enters this trigger while a magnet is
 * active.
 */
using UnityEngine;

public class Coin : RoadPartDestructor {

	Powerup parent;

	void Start () 
	{
		parent = transform.parent.GetComponent<Powerup> ();
	}

	void OnTriggerEnter(Collider inc)
	{
		if (inc.tag.Contains ("Player"))
		{
			if (BikerController.instance.MagnetPowerup != null)
			{
				parent.magnetized = true;
			}
		}
	}
}
