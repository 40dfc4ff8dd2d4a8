/*
 * Runs the main menu: SetView shows the one view whose constant matches its argument and hides the
 * others, and the button handlers route to it, to scene loading, or to Google Play, Facebook and
 * rate-popup calls. Awake publishes the static instance, sets time scale to 1, initialises the app
 * setup and, when Setups.NoAds is 0, sets up interstitial and Unity Ads. Start opens the shop
 * instead of home once when Setups.forceShopMenu is set, and clears that flag. For the home and
 * shop views, the garage model of the chosen moto is retextured and the title camera aimed at it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class MainMenuManager  : MonoBehaviour {
	private const int HOME=0;
	private const int OPTIONS=1;
	private const int SHOP=2;	
	private const int CHALLENGE=3;
  	private const int SHOPMOTORBIKE=4;
	private const int SHOPBIKER=5;
	private const int SHOPPOWERUP=6;
	private const int ONLINE=7;
	private const int STAT=8;
	private const int LEVELGAME=9;


	public Transform CurrentMotoSelection;
	public RectTransform HomeView;
	public RectTransform OptionsView;
	public RectTransform ShopView;
	public RectTransform OnlineView;
	public RectTransform ChallengeView;
	public RectTransform shopMotorbikeView;
	public RectTransform shopBikerView;
	public RectTransform shopPowerupView;
	public RectTransform levelGameView;

	public Text soundText;
	public Text qualityText;
 
   	public PurchasableProperties properties;
	public GameObject QuitButton;
	public  RectTransform statView;
	private int currentView=0;
	public GameObject ResetButton;
	[HideInInspector]
	public bool RefreshPanel=false;

	public Serializator SavedOptions;

	public static MainMenuManager instance;


	void Awake(){
		instance = this;
		// Time scale carries over between scenes, so it is set back to 1 whatever the previous
		// scene left.
		Time .timeScale = 1;
		Setups .InitAppType();
		if (Setups.NoAds == 0) {
			AdMobIntertitial.instance.InitInterstitial ();
			// Initialises only once per run; the second argument turns on Unity Ads test mode.
			if (Advertisement.isSupported && !Advertisement.isInitialized ) {
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID" ,true);
			}
		}
		ResetButton.SetActive (false);
		 
	}

	public void Start () {
		if (Setups.forceShopMenu) {
			Setups.forceShopMenu = false;
			SetView (SHOP);
		} else {
			SetView (HOME);
		}
	}

	public void SetView(int v){

		// Only the child whose name equals the chosen moto's ModelName is changed and aimed at.
		// Its shared material is edited, so every renderer using that material shows the new
		// texture.
		if (v == HOME || v == SHOP) {
			MotoProperty motoProperty = properties.motos [Setups.LastMotoIndex];
			BikerProperty bikerProperty = properties.biker [Setups.LastBikerIndex];
			foreach (Transform item in CurrentMotoSelection) {
				if (motoProperty.ModelName.Equals (item.name)) {
					item.GetComponent<BikeMenu> ().moto.sharedMaterial.mainTexture = motoProperty.texture;
					item.GetComponent<BikeMenu> ().biker.sharedMaterial.mainTexture = bikerProperty.texture;
					RandomCameraTitle.instance.lookAt = item.transform;
					RandomCameraTitle.instance.offsetLookup = Vector3.up * 3.5f;
					RandomCameraTitle.instance.lockAngle = false;

				} 
			}


		}
		if (v == SHOP) {
			Analytics.CustomEvent(
				"goToGarage",
				new Dictionary<string, object>() { 
					{ "pushed", false },
					{ "games", StatMenu.GameTotal}
				});
		}
		if (v == STAT) {
			Analytics.CustomEvent(
				"goToStat",
				new Dictionary<string, object>() { 
					{ "games", StatMenu.GameTotal}
				});
		}
		// A value outside 0..9 hides every view.
		HomeView.gameObject.SetActive (v == HOME);
		OptionsView.gameObject.SetActive (v == OPTIONS);
		ShopView.gameObject.SetActive (v == SHOP);
		ChallengeView.gameObject.SetActive (v == CHALLENGE);
		shopMotorbikeView.gameObject.SetActive (v == SHOPMOTORBIKE);
		shopBikerView.gameObject.SetActive (v == SHOPBIKER);
		shopPowerupView.gameObject.SetActive (v == SHOPPOWERUP);
		OnlineView.gameObject.SetActive (v == ONLINE);
		statView.gameObject.SetActive (v == STAT);
		levelGameView.gameObject.SetActive(v == LEVELGAME);
	}

	public void AppInvite(){
		FacebookManager.instance.AppInvite ();
	}

	public void StartGame(){
		SceneManager.LoadScene ("Level");
	}

	public void ShowLeaderboard(){
        GooglePlayManager.Instance.ShowLeaderBoardsUI();
	}

	public void ShowAchivement(){
        GooglePlayManager.Instance.ShowAchievementsUI();

	}

	public void ShowAllQuest(){
        GooglePlayManager.Instance.LoadAchievements();
	}

	public void Shop(){
		 SetView (SHOP);
	}
	public void Challenge(){
		SetView (CHALLENGE);
	}

	public void ShopMotorBike(){
		SetView (SHOPMOTORBIKE);
	}
	public void ShopBiker(){
		SetView (SHOPBIKER);
	}
	public void ShopPowerUp(){
		SetView (SHOPPOWERUP);
	}

	public void Stat(){
		SetView (STAT);
	}

	public void ShowLevel(){
		 // Needs a network connection. The first call ever loads level 0 directly and stores a
		 // PlayerPrefs flag, so every later call shows the level-selection view instead.
		 if (Application.internetReachability != NetworkReachability.NotReachable) {
			if(PlayerPrefs.GetInt("FIRST_SHOW_LEVEL",0)==0){
				PlayerPrefs.SetInt ("FIRST_SHOW_LEVEL", 1);
				Setups.LastLevelIndex = 0;
				SceneManager.LoadScene ("Level");
			}else{
				SetView (LEVELGAME);
			}

		} else {
			OnLineManager.instance.ConnectionMessage ();
		}
	}
	public void Quit(){
		Application.Quit ();	
	}

	public void Options(){
		RenderOptionsText ();
		 SetView (OPTIONS);
	}

	public void Online(){
		SetView (ONLINE);
	}

	void RenderOptionsText()
	{
		soundText.text = Setups.IsSoundOn ? Language.Get ("SOUNDON") : Language.Get ("SOUNDOFF");
		string q ="";
		// Quality 0 shows low, 1 shows medium, and any other value shows high.
		if (Setups.QualityLevel == 0) {
			q = Language.Get ("QUALITYLOW");
		} else if (Setups.QualityLevel == 1) {
			q = Language.Get ("QUALITYMEDIUM");
		} else {
			q = Language.Get ("QUALITYHIGH");
		}
		qualityText.text = q;
	}

	public void SoundOnOff(){
		Setups.IsSoundOn = !Setups.IsSoundOn;
		RenderOptionsText ();
	}


	public void QualitySet(){
		// Any value above 1 is shown as high by RenderOptionsText.
		Setups.QualityLevel++;

		RenderOptionsText ();
	}

	public void Home(){
		SetView (HOME);
	}

	public void Reset(){
		// Deletes every PlayerPrefs key, including FIRST_SHOW_LEVEL, before Setups re-initialises,
		// so the first-level shortcut in ShowLevel happens again.
		PlayerPrefs.DeleteAll ();
		Setups.Init();
		Home ();
	}

	void SetPlayerPrefs(int parziale,int totale)
	{
	}

	/// <summary>
	/// Keeps the popup so its ActionComplete handler can be attached after creation.
	/// </summary>
	AndroidRateUsPopUp rate;
	public void RateUs()
	{

		// The rate URL is formatted with the app's bundle identifier.
		rate = AndroidRateUsPopUp.Create(Language .Get("RATETITLE"), string.Format( Language .Get("RATETEXT"),Application .productName), string.Format(Language .Get("RATEURL") , Application.bundleIdentifier), Language .Get("YES"), Language .Get("LATER"), Language .Get("NO"));
		rate.ActionComplete += OnRatePopUpClose;

	}
	
	
	void OnRatePopUpClose(AndroidDialogResult result) {


		// Each answer is logged with its own code: rated 1, remind 2, declined 3. Only a rating
		// also unlocks an achievement.
		switch (result) {
			case AndroidDialogResult.RATED: 
				GooglePlayManager.Instance.UnlockAchievementById("YOUR_ACHIEVEMENT_ID");				
				FacebookManager.instance.AppLogRateUs (AndroidDialogResult.RATED.ToString(), 1);
				break;
			case AndroidDialogResult.REMIND:
				FacebookManager.instance.AppLogRateUs (AndroidDialogResult.REMIND.ToString(), 2);
				break;
			case AndroidDialogResult.DECLINED: 
				FacebookManager.instance.AppLogRateUs (AndroidDialogResult.DECLINED.ToString(), 3);
				break;

		}

	}




	 
}
