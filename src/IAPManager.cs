using UnityEngine;

/// <summary>
/// The real-money items; GlobalInstantiator creates the one instance. Purchase asks the billing
/// service and reports whether the item is now owned.
/// </summary>
public class IAPManager
{
	public static IAPManager instance;

	public StoreItem CoinsX2 = new StoreItem("coinsx2", "DOUBLE COINS", "1.99 USD");
	public StoreItem AllPowerUp = new StoreItem("allpowerup", "ALL POWER-UPS AT TOP LEVEL", "2.99 USD");
	public StoreItem LevelPack = new StoreItem("levelpack", "ALL LEVELS UNLOCKED", "1.99 USD");
	public StoreItem MediPack = new StoreItem("medipack", "MEDI PACK", "0.99 USD");
	public StoreItem FuelPack = new StoreItem("fuelpack", "FUEL PACK", "0.99 USD");
	public StoreItem AllMoto = new StoreItem("allmoto", "ALL BIKES", "2.99 USD");
	public StoreItem AllBiker = new StoreItem("allbiker", "ALL RIDERS", "2.99 USD");

	public bool Purchase(StoreItem item)
	{
		bool purchased = Billing.Purchase(item.productId);
		Debug.Log("PURCHASE " + item.productId + ":" + (purchased ? "OK" : "FAILED"));
		return purchased;
	}
}
