/*
 * Shop screen for four upgradable power-ups, where buying raises a level instead of marking
 * ownership. init always restarts at index 0. RenderSelected reads the current level and effect
 * value from Setups, aims the title camera at the matching child of PowerUpCollections, and prices
 * the next level until level 4. Buy stores the raised level in PlayerPrefs and then checks whether
 * every power-up is maxed.
 */
using UnityEngine;
using UnityEngine.UI;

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
	/// The effect value of the current upgrade level is shown in the description.
	/// </summary>
	override protected void RenderSelected ()
	{	
		int quantity=0;
		int level = 0;
		
		PowerupProperty item =properties.powerups[ currentIndex ];

		// Index 0 is fuel, 1 magnet, 2 shield, 3 nitro; any other index keeps level and quantity
		// at 0.
		if(currentIndex==0){
			level = Setups.PowerUpFuelLevel;
			quantity = Setups.FUEL_QUANTITY [level];
		}
		if(currentIndex==1){
			level = Setups.PowerUpMagnetLevel;
			quantity = Setups.MAGNET_DURATIONS[level];
		}
		if(currentIndex==2){
			level = Setups.PowerUpShieldLevel;
			quantity = Setups.SHIELD_DURATIONS[level];

		}
		if(currentIndex==3){
			level = Setups.PowerUpNitroLevel;
			quantity = Setups.NITRO_QUANTITY[level];
		}

		Description.text = string.Format(Language.Get ("POWERUPDESCRIPTION"+currentIndex.ToString() ),quantity);
				
		RandomCameraTitle.instance.lookAt = PowerUpCollections.GetChild(currentIndex);
		RandomCameraTitle.instance.lockAngle = false;
		RandomCameraTitle.instance.offsetLookup = Vector3.up*1.3f;
				
		prevButton.gameObject.SetActive( currentIndex != 0 );		
		nextButton.gameObject.SetActive( currentIndex < 3 );	
		title.text = Language.Get ("POWERUPTITLE" + currentIndex.ToString()) ;

		// Level 4 hides the upgrade panel and leaves currentCost unchanged; otherwise the next
		// price is costs[level + 1], e.g. level 2 reads costs[3], so costs needs five entries.
		if(level == 4){
			UpdatePanel.SetActive(false);
		}
		else{

			UpdatePanel.SetActive(true);
			
			int costo =  item.costs[level+1];
		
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
		// The display only advances if the matching Setups level reads this same key.
		int level = PlayerPrefs.GetInt( item.PlayerPrefsLevelName, 0 );
		
		
		PlayerPrefs.SetInt( item.PlayerPrefsLevelName, level + 1 );
		Setups.Coins -= currentCost;
		RenderSelected();
			
		CheckAchievementPowerUp( );
		}
	}

	void CheckAchievementPowerUp()
	{
	
		int sum = 0;
		
		for (int i=0 ;i< 4; ++i) {
		
			PowerupProperty item = properties.powerups[ i ];

			sum = sum + PlayerPrefs.GetInt( item.PlayerPrefsLevelName, 0 );
		
		}

		// Sixteen is four power-ups at level 4 each.
		if (sum == 16) {
		
			BonusList.RaiseBonus("BONUSPOWERED");
		}
	}
}
