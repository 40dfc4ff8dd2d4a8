using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade page for the four power-ups. currentIndex 0 to 3 maps to fuel, magnet, shield and nitro,
/// and each upgrade level runs from 0 to 4.
/// </summary>
public class ShopPowerUpMenu : ShopMenu
{
	public Transform	PowerUpCollections;
	public Text Description;

	public GameObject UpdatePanel;

	
	override protected void Awake ()
	{
		purchasableItem = IAPManager.instance.AllPowerUp;
		base.Awake();
	}
	
	override protected void init ()
	{
		currentIndex = 0;
		base.init();
	}
	
	/// <summary>
	/// Here cost holds the current upgrade level, and price holds the effect value for that level,
	/// which is shown in the description.
	/// </summary>
	override protected void RenderSelected ()
	{	
		int price=0;
		int cost = 0;
		
		PowerupProperty item =properties.powerups[ currentIndex ];

		if(currentIndex==0){
			cost = Setups.PowerUpFuelLevel;
			price = Setups.FUEL_QUANTITY [cost];
		}
		if(currentIndex==1){
			cost = Setups.PowerUpMagnetLevel;
			price = Setups.MAGNET_DURATIONS[cost];
		}
		if(currentIndex==2){
			cost = Setups.PowerUpShieldLevel;
			price = Setups.SHIELD_DURATIONS[cost];

		}
		if(currentIndex==3){
			cost = Setups.PowerUpNitroLevel;
			price = Setups.NITRO_QUANTITY[cost];
		}

		Description.text = string.Format(Language.Get ("POWERUPDESCRIPTION"+currentIndex.ToString() ),price);
				
		RandomCameraTitle.instance.lookAt = PowerUpCollections.GetChild(currentIndex);
		RandomCameraTitle.instance.lockAngle = false;
		RandomCameraTitle.instance.offsetLookup = Vector3.up*1.3f;
				
		prevButton.gameObject.SetActive( currentIndex != 0 );		
		nextButton.gameObject.SetActive( currentIndex < 3 );	
		title.text = Language.Get ("POWERUPTITLE" + currentIndex.ToString()) ;

		// Level 4 is the top, so the upgrade panel is hidden. Otherwise the price is that of the
		// next level, e.g. level 2 reads costs[3].
		if(cost == 4){
			UpdatePanel.SetActive(false);
		}
		else{

			UpdatePanel.SetActive(true);
			
			int costo =  item.costs[cost+1];
		
			int coins = Setups.Coins;
			this.price.text = string.Format (Language.Get ("COST"), costo, coins);
			this.price.color = costo > coins ? Color.red : Color.white;
		
			currentCost = costo;
		}


	}


	override public void Buy()
	{
		
		Debug.Log ("BUY PRESSED!");

		if(currentCost > Setups.Coins ){
			RealShop.targetItem = purchasableItem;
			RealShop.notifyPurchaseAt = this;
			
			RealShop.gameObject.SetActive(true);
		}
		else{
		
		PowerupProperty item = properties.powerups[ currentIndex ];
		// The level is read back from the power-up's own PlayerPrefs key and stored raised by one.
		int cost = PlayerPrefs.GetInt( item.PlayerPrefsLevelName, 0 );
		
		
		PlayerPrefs.SetInt( item.PlayerPrefsLevelName, cost + 1 );
		Setups.Coins -= currentCost;
		RenderSelected();
			
		CheckAchievementPowerUp( );
		}
	}

	/// <summary>
	/// Four power-ups at top level 4 sum to 16, which raises the fully upgraded bonus.
	/// </summary>
	void CheckAchievementPowerUp()
	{
	
		int sum = 0;
		
		for (int i=0 ;i< 4; ++i) {
		
			PowerupProperty item = properties.powerups[ i ];

			sum = sum + PlayerPrefs.GetInt( item.PlayerPrefsLevelName, 0 );
		
		}

		if (sum == 16) {
		
			BonusList.RaiseBonus("BONUSPOWERED");
		}
	}
}
