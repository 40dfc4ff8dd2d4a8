using UnityEngine;

/// <summary>
/// This holds all PowerUp data
/// </summary>

[System.Serializable]
public class PowerupProperty
{
	public string name;
	public int[] costs;
	public string   PlayerPrefsLevelName;
	/// <summary>
	/// {0} takes the quantity; for example, 30 gives FILL FUEL WITH 30 LITER.
	/// </summary>
	public string format = "FILL FUEL WITH {0} LITER";
}
