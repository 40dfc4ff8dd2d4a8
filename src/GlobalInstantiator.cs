/*
 * Instantiates the Globals prefab and a new IAPManager, but only when no object named Globals
 * exists.
 */
using UnityEngine;

public class GlobalInstantiator : MonoBehaviour {

	void Awake()
	{
		if (GameObject.Find("Globals")==null)
		{
			IAPManager.instance = new IAPManager();
			GameObject gb = (GameObject)Instantiate (Resources.Load ("Globals"));
			gb.name = "Globals";
		}
	}
}
