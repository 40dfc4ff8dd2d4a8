/*
 * Base shop screen that steps through items by currentIndex, tracks ownership in PlayerPrefs and
 * spends Setups.Coins. Awake precomputes min and max stats over all bikes and bikers. Each enable
 * calls init, which calls the overridable RenderSelected; subclasses draw the item there and can
 * use renderCommon for the buttons and price. Buy either opens the RealShop popup when coins fall
 * short, or records the item as owned, charges currentCost, redraws and checks the collection
 * achievement.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ShopMenu : MonoBehaviour
{

	/// <summary>
	/// Key prefix for ownership flags: itemPrefsId "BikeItem" and index 3 give key "BikeItem3", set
	/// to 1 when bought.
	/// </summary>
	public string itemPrefsId = string.Empty;

	public GameObject nextButton;
	public GameObject prevButton;
	public GameObject buyButton;
	public GameObject useButton;
	public PurchasableProperties properties;
	public Text price;
	public Text title;
	public RealShopPopup RealShop;

	
	protected int currentIndex = 0;

	//speed
	protected float speedMax;
	protected float speedMin;
	
	//acceleration
	protected float accMax;
	protected float accMin;

	//break
	protected float brakeMin;
	protected float brakeMax;

	//fuel
	protected float fuelMax;
	protected float fuelMin;
	//fuelconsume
	protected float fuelConsumeMax;
	protected float fuelConsumeMin;

	//nitro
	protected float nitroMax;
	protected float nitroMin;

	//Biker aggressivity
	protected float AggresivityMax = 0;
	protected float AggresivityMin = 0;

	//Biker reactivity

	protected float ReactivityMax = 0;
	protected float ReactivityMin = 0;

	//Biker guide
	protected float GuideMin = 0;
	protected float GuideMax = 0;

	//Biker brake

	protected float BikerBrakeMax = 0;
	protected float BikerBrakeMin = 0;

	protected StoreItem purchasableItem;

	protected int currentCost;

	virtual protected void Awake()
	{	
		// Linq Max and Min throw on an empty array, so motos and biker each need at least one
		// entry.
		speedMax 			= properties.motos.Max(a => a.Velocity);
		speedMin 			= properties.motos.Min(a => a.Velocity);
		
		accMax 				= properties.motos.Max(a => a.Acceleration);
		accMin 				= properties.motos.Min(a => a.Acceleration);

		//break
		brakeMin			= properties.motos.Min(a => a.Brake);
		brakeMax 			= properties.motos.Max(a => a.Brake);

		//fuel
		fuelMax 			= properties.motos.Max(a => a.FuelCapacity);
		fuelMin 			= properties.motos.Min(a => a.FuelCapacity);
		//fuelconsume
		fuelConsumeMax 		= properties.motos.Max(a => a.FuelConsume);
		fuelConsumeMin 		= properties.motos.Min(a => a.FuelConsume);

		//nitro
		nitroMax 			= properties.motos.Max(a => a.NitroCapacity);
		nitroMin 			= properties.motos.Min(a => a.NitroCapacity);

		//Biker aggressivity
		AggresivityMax 		= properties.biker.Max(a => a.Aggressivity);
		AggresivityMin 		= properties.biker.Min(a => a.Aggressivity);

		//Biker reactivity
		ReactivityMax 		= properties.biker.Max(a => a.Reactivity);
		ReactivityMin 		= properties.biker.Min(a => a.Reactivity);

		//Biker guide
		GuideMax 			= properties.biker.Max(a => a.Guide);
		GuideMin 			= properties.biker.Min(a => a.Guide);

		//Biker brake
		BikerBrakeMax 		= properties.biker.Max(a => a.Brake);
		BikerBrakeMin 		= properties.biker.Min(a => a.Brake);

	}
	
	void OnEnable ()
	{		
		init();
	}
	
	virtual protected void init()
	{
		RenderSelected();
	}
	
	virtual protected void RenderSelected()
	{

	}

	protected bool haveItem( int index )
	{
		// Index 0 is always owned; for any other index whose flag is not 1, a Purchased
		// purchasableItem unlocks it, so purchasableItem must then be non-null.
		return index == 0 || PlayerPrefs.GetInt (itemPrefsId + index.ToString (), 0) == 1 || purchasableItem.Purchased;
	}

	/// <summary>
	/// Shows Use or Buy from ownership, hides Prev at index 0 and Next at lenght - 1 (index 4 of 5
	/// items), colours the price red when cost exceeds coins, and keeps cost in currentCost for
	/// Buy.
	/// </summary>
	protected bool renderCommon(string titleTxt, int lenght, int cost)
	{
		bool have= haveItem(currentIndex);
		useButton.SetActive(have );


		buyButton.SetActive(!have);

		prevButton.gameObject.SetActive( currentIndex != 0 );		
		nextButton.gameObject.SetActive( currentIndex < lenght -1 );	

		int coins = Setups.Coins;
		price.text = string.Format (Language.Get ("COST"), cost, coins);
		price.color = cost > coins ? Color.red : Color.white;
		title.text = titleTxt;

		currentCost = cost;
		return have;
	}

	/// <summary>
	/// No bounds check here; the ends are guarded only by the hidden navigation buttons.
	/// </summary>
	public void Next()
	{
		++currentIndex;
		RenderSelected();
	}

	public void Prev()
	{
		--currentIndex;
		RenderSelected();
	}

	virtual public void Use()
	{		
		Back();
	}

	public void Back()
	{
		MainMenuManager.instance.Shop ();
	}

	public virtual void Buy()
	{
		Debug.Log ("BUY PRESSED!");

		

		// Equal coins are enough; only a strictly higher cost opens the real-money popup, which is
		// given this menu as the one to notify.
		if(currentCost > Setups.Coins ){
			RealShop.targetItem = purchasableItem;
			RealShop.notifyPurchaseAt = this;

			RealShop.gameObject.SetActive(true);
		}
		else{
			// The flag is written before RenderSelected so that the redraw shows the item as
			// owned.
			PlayerPrefs.SetInt(itemPrefsId + currentIndex.ToString(), 1 );
			Setups.Coins -= currentCost;
			RenderSelected();

			Debug.Log (itemPrefsId + currentIndex.ToString());
			CheckAchievementBikeAndBikers (itemPrefsId);
		}

	}

	void CheckAchievementBikeAndBikers(string BikeOrBikers)
	{

		int sum = 0;
		for (int i = 0; i < 10; i++) {

			sum = sum + PlayerPrefs.GetInt (BikeOrBikers + i.ToString(), 0);
		}

		Debug.Log (sum.ToString());


		// Counts flags set to 1 among indices 0 to 9; the bonus fires when exactly nine are set,
		// and is skipped if its own pref key is already nonzero.
		if (sum == 9) {
			
			if (itemPrefsId == "BikeItem") {
				
				
				if( PlayerPrefs.GetInt("BONUSMOTOBIKES", 0 ) == 0 ){
					
					BonusList.RaiseBonus("BONUSMOTOBIKES");
				}
			}
			else{
				
				if( PlayerPrefs.GetInt("BONUSBIKERS", 0 ) == 0 ){
					
					BonusList.RaiseBonus("BONUSBIKERS");
				}
				
			}	
		}

	}

	/// <summary>
	/// Redraws so ownership and price reflect a purchase finished elsewhere, such as in the
	/// RealShop popup.
	/// </summary>
	public void EndPurchase()
	{
		RenderSelected();
	}
}
