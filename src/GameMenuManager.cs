/*
 * Runs the game scene's menus and end-of-run flow. SetView switches between the in-game, pause,
 * help, continue, achievement and end panels and sets Time.timeScale. On game over, GameEnd either
 * shows the results at once or offers a continue, which ResumeGame pays for with a doubling coin
 * cost. NoContinue, or the first game over, leads to GameEndMenu, which saves coins, stats,
 * records and scores. Update then counts the distance up and starts zoom effects that call
 * CoinsStart and then RecordStart.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using SA.Common.Pattern;


using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class GameMenuManager : MonoBehaviour {

    	

    /// <summary>
    /// Text for the record panel; GameEndMenu sets it and RecordStart shows it.
    /// </summary>
    string recordString = "";
	
    /// <summary>
    /// View IDs passed to SetView.
    /// </summary>
    private const int INGAME = 0;
	private const int PAUSE = 1;
	private const int END = 2;
	private const int HELP = 3;
    private const int HELP_FIRST = 4;
    private const int CONTINUE = 5;
    private const int ACHIVEMENT=6;

	public GameObject InGameMenu;
	public GameObject PauseMenu;
	public GameObject EndMenu;
	public GameObject HelpMenu;
	public GameObject ContinueMenu;
    public GameObject realShopMenu;
    public GameObject achivementMenu;

	public Text meterRaisedLabel, meterRaisedContinueLabel, coinsRaisedLabel, recordLabel, currentCoinLabel;
    public Text MedipackCostText, MedipackCostCurrentCoinText;
    public Text soundText;

    public GameObject meterPanel, coinsPanel, recordPanel;
    public Color recordPanelNewRecordColor;

    public Image medipackIcon, fuelIcon;

	/// <summary>
	/// Last view passed to SetView; Update and HelpContinue branch on it.
	/// </summary>
	private int currentView;
	/// <summary>
	/// targetMeter is the distance to show; currentMeter, incrementBase and nextIncrement drive the
	/// count-up in Update.
	/// </summary>
	private int targetMeter;
	private int currentMeter;
	/// <summary>
	/// Starts at -1 so that the first in-game Update always writes the coin label, since
	/// currentCoins starts at 0.
	/// </summary>
	private int currentCoinsDisplaed = -1;
	private int incrementBase;
	private int lastRecord;
	private float nextIncrement;

    [HideInInspector]
	public int currentCoins;
	
    [HideInInspector]
	public int vehiclescrashedTotal;
    [HideInInspector]
	public int vehiclesSweepedTotal;
    [HideInInspector]
	public int GamesTotal;
    /// <summary>
    /// Lifetime vehicle totals loaded in Awake; CheckArchivementsAtEnd adds this run's counts and
    /// saves them back.
    /// </summary>
    [HideInInspector]
	public int TotaleCrashPrec;
    [HideInInspector]
	public int TotaleSweepPrec;
    [HideInInspector]
	public int TotalFuel;
    [HideInInspector]
	public int TotalNitro;
    [HideInInspector]
    public int TotalMagnet;
    [HideInInspector]
    public int TotalShield;
    [HideInInspector]
    public int TotalAmbulance;
    [HideInInspector]
    public int TotalTruckRed;
    [HideInInspector]
    public int TotalTruckBlue;
    [HideInInspector]
    public int TotalTruckYellow;
    [HideInInspector]
    public int TotalTruckOrange;
    [HideInInspector]
    public int TotalMicra;
    [HideInInspector]
    public int TotalBMWBerlina;
    [HideInInspector]
    public int TotalNissan;
    [HideInInspector]
    public int TotalBMWCabrio;
    [HideInInspector]
    public int TotalFiesta;
	/// <summary>
	/// Paid resumes for each cause in this scene load; each one doubles the next cost in
	/// CurrentResumeCost.
	/// </summary>
	private int medipackLevel;
	private int fuelpackLevel;
	/// <summary>
	/// Balance before this run's coins; coinBeforeStartThisGame + currentCoins is the total that is
	/// shown and saved.
	/// </summary>
	private int coinBeforeStartThisGame;
    private int BestGamePerfect;
    /// <summary>
    /// Distance of the latest stretch between game overs; GameEnd resets it to the current distance
    /// after each check.
    /// </summary>
    private int BestGamePerfectPrec;
    private bool BestGamePerfectOk;
    private bool BestGamePerfectQuestOk;
    private int DistanceQuestPerfect = 50000;

    /// <summary>
    /// Cause of the latest game over; it selects the medipack or the fuel pack for the cost, the
    /// shop and the resume.
    /// </summary>
    private BikerController.GameOverCause lastGameOverCause;

    public GameObject GarageButton;

    /// <summary>
    /// Timestamp of this scene load; ChallengeElement compares it with bonus.newfor_gameid to mark
    /// new bonuses.
    /// </summary>
    public string GameID=string.Empty;

    public static GameMenuManager instance = null;

    // Use this for initialization
    void Awake()
    {
        GameID = DateTime.Now.ToString("yyyyMMddHHmmssfff");
        Setups.Init();
        AdMobIntertitial.instance.RequestInterstitial();
        Time.timeScale = 1;
        instance = this;
        // Opens on the achievement view, which freezes time; the first-help view replaces it when
        // NMPrefs.FirstTime returns true.
        SetView(ACHIVEMENT);
        coinsPanel.SetActive(false);
        recordPanel.SetActive(false);
        currentCoins = 0;
        currentCoinsDisplaed = -1;
        if (NMPrefs.FirstTime("SHOW_HELP"))
        {
            SetView(HELP_FIRST);
        }
        // Snapshot of the saved balance; later coin writes rebuild Setups.Coins from it.
        coinBeforeStartThisGame = Setups.Coins;
        TotaleCrashPrec = StatMenu.VehiclesCrashTotal;
        TotaleSweepPrec = StatMenu.VehiclesSweepedTotal;
        BestGamePerfect = StatMenu.BestPerfectGame;
    }
    
    // Use this for initialization
    void Start()
    {
        medipackLevel = 0;
        fuelpackLevel = 0;
    }

	public void GameEnd(float meterRaised, BikerController.GameOverCause GameOverCause){
		targetMeter = (int)(meterRaised);
        lastGameOverCause = GameOverCause;
		// Coins are committed before the continue screen, so its balance text is current.
		Setups.Coins = coinBeforeStartThisGame + currentCoins;
        medipackIcon.gameObject.SetActive(GameOverCause == BikerController.GameOverCause.Crash);
        fuelIcon.gameObject.SetActive(GameOverCause == BikerController.GameOverCause.NoFuel);
        MedipackCostCurrentCoinText.text = string.Format("{0}", Setups.Coins);
        int cost = CurrentResumeCost();
        MedipackCostText.text = string.Format("{0} ?", cost);
        // A cost of 0 is a free resume and shows the localized continue text instead of a price.
        if (cost == 0)
        {
            MedipackCostText.text = Language.Get("CONTINUE");
        }
		meterRaisedContinueLabel.text = string.Format("{0:0} " + Language.Get("METERS"), meterRaised);
		// With exactly one failure so far, the stretch is the whole distance; otherwise it is the
		// distance since the previous game over, e.g. failures at 800 and 2000 give 800 and then
		// 1200.
		if ((BikerController.instance.CrashTimes == 1 && BikerController.instance.NoFuelTimes == 0) ||
			(BikerController.instance.CrashTimes == 0 && BikerController.instance.NoFuelTimes == 1))
		{
			BestGamePerfectPrec=targetMeter; 
		}
		else
		{
			BestGamePerfectPrec = targetMeter-BestGamePerfectPrec; 
		}
		// A stretch longer than the saved best is stored in StatMenu.BestPerfectGame.
		if (BestGamePerfectPrec > BestGamePerfect)
		{
			StatMenu.BestPerfectGame = BestGamePerfectPrec;
			BestGamePerfect = BestGamePerfectPrec;
			BestGamePerfectOk = true;
            Debug.Log("Perfetto:" + BestGamePerfectPrec.ToString());
        }
		if(BestGamePerfectPrec>DistanceQuestPerfect)
		{
			BestGamePerfectQuestOk=true;
		}   
		// Becomes the baseline for the next stretch.
		BestGamePerfectPrec=targetMeter;   

        // Only the first game over ever goes straight to the results; every later one offers the
        // continue screen.
        if (NMPrefs.FirstTime("SHOW_CONTINUE"))
        {
            GameEndMenu(meterRaised);
        }
        else
        {
            SetView(CONTINUE);
        }
	}
    
    public void ResumeGame()
    {
        int toSpend = CurrentResumeCost();

        // When coins are short, the shop opens on the pack that matches the cause instead of
        // resuming, with this GameObject as the purchase notification target.
        if (toSpend > Setups.Coins)
        {
            RealShopPopup popup = realShopMenu.GetComponent<RealShopPopup>();
            if (lastGameOverCause == BikerController.GameOverCause.Crash)
            {
                popup.targetItem = IAPManager.instance.MediPack;
            }
            else
            {
                popup.targetItem = IAPManager.instance.FuelPack;
            }
            popup.notifyPurchaseAt = null;
            popup.notifyPurchaseAtGO = this.gameObject;
            realShopMenu.SetActive(true);
        }
        else
        {
            // Charges the cost and moves this run's coins into the baseline; e.g. baseline 300,
            // 120 collected and cost 100 give baseline 320 and currentCoins 0, so the total drops
            // by exactly the cost.
            coinBeforeStartThisGame = coinBeforeStartThisGame - toSpend + currentCoins;
            currentCoinLabel.text = string.Format("{0}", coinBeforeStartThisGame);
            Setups.Coins = coinBeforeStartThisGame;
            currentCoins = 0;

            if (lastGameOverCause == BikerController.GameOverCause.Crash)
            {
                // Raising the level doubles the next resume price for this cause.
                medipackLevel++;
            }
            else
            {
                fuelpackLevel++;
            }

            if (lastGameOverCause == BikerController.GameOverCause.Crash)
            {
                BikerController.instance.ResumeGameFromCrashed();
            }
            else
            {
                BikerController.instance.ResumeGameFromNoFuel();
            }
            // INGAME puts timeScale back to 1.
            SetView(INGAME);
        }
    }

    /// <summary>
    /// Price of the next resume for the current cause. With the pack purchased, the first resume is
    /// free and later ones cost 50, 100, 200 for levels 1, 2, 3; without it they cost 100, 200, 400
    /// for levels 0, 1, 2.
    /// </summary>
    private int CurrentResumeCost()
    {
        StoreItem item = IAPManager.instance.MediPack;
        int level = medipackLevel;
        if (lastGameOverCause == BikerController.GameOverCause.NoFuel)
        {
            item = IAPManager.instance.FuelPack;
            level = fuelpackLevel;
        }

        if (item.Purchased)
        {
            if (level == 0)
                return 0;
            int cost = 50;
            for (int i = 1; i < level; ++i)
            {
                cost = cost * 2;
            }
            return cost;
        }
        else
        {
            int cost = 100;
            for (int i = 0; i < level; ++i)
            {
                cost = cost * 2;
            }
            return cost;
        }
    }

    /// <summary>
    /// Refreshes the continue screen after a shop purchase. The cost is recomputed and drops to 0
    /// if the pack is now purchased, and the baseline is rederived from Setups.Coins so that any
    /// change made during the purchase is included.
    /// </summary>
    public void EndPurchase()
    {
        int cost = CurrentResumeCost();
        MedipackCostText.text = string.Format("{0} ?", cost);
        if (cost == 0)
        {
            MedipackCostText.text = Language.Get("CONTINUE");
        }
        coinBeforeStartThisGame = Setups.Coins - currentCoins;
        MedipackCostCurrentCoinText.text = string.Format("{0}", currentCoins + coinBeforeStartThisGame);
    }

    public void NoContinue()
    {
        // targetMeter still holds the distance stored by GameEnd.
        GameEndMenu(targetMeter);
    }

    public void GameEndMenu(float meterRaised)
    {
        // Hides the garage button when NMPrefs.First returns true for this key and count.
        if (NMPrefs.First("GARAGE_BUTTON", 2))
        {
            GarageButton.SetActive(false);
        }
        Setups.Coins = coinBeforeStartThisGame + currentCoins;
        PlayerPrefs.Save();
        // One short of even a 0 m target, so Update runs the count and fires the end effects.
        currentMeter = -1;
        // The count-up starts at 5000 m per second, and Update doubles that every second.
        incrementBase = 5000;
        nextIncrement = 1;
        EndMenu.GetComponent<AudioSource>().pitch = 1f;
        targetMeter = (int)(meterRaised);
		meterRaisedLabel.text = string.Format("{0:0} " + Language.Get("METERS"), 0);
		
        string name = "gameOver";
        // Analytics event with the distance, the coins, and the level, moto and biker indices.
        var p = new Dictionary<string, object>();
        p.Add("meter", targetMeter);
        p.Add("coins", currentCoins);
        p.Add("level", Setups.LastLevelIndex);
        p.Add("moto", Setups.LastMotoIndex);
        p.Add("biker", Setups.LastBikerIndex);
        Analytics.CustomEvent(name, p);

        // Adds this run's powerup and failure counts to the lifetime stats.
        StatMenu.Fuel += TotalFuel;
        StatMenu.Magnet += TotalMagnet;
        StatMenu.Nitro += TotalNitro;
        StatMenu.Shield += TotalShield;
        StatMenu.CrashTotal += BikerController.instance.CrashTimes;
        StatMenu.NoFuelTotal += BikerController.instance.NoFuelTimes;
		
		lastRecord = StatMenu.LastRecord;
		// Beating the saved record recolours the panel and stores the truncated distance;
		// otherwise the text shows the old record.
		if (lastRecord < meterRaised)
		{
			recordPanel.GetComponent<Image>().color = recordPanelNewRecordColor;
			StatMenu.LastRecord = (int)meterRaised;
			recordString = "NEW RECORD!";
		}
        else
		{
			recordString = string.Format(Language.Get("LASTRECORD"), lastRecord);
		}
		SubmitScore(meterRaised, Setups.Coins, currentCoins);
		CheckArchivementsAtEnd();
		Setups.Coins = coinBeforeStartThisGame + currentCoins;
		CheckQuestsAtEnd(meterRaised);
		SetView(END);
		// Refreshed after SetView, when EndMenu is already active.
		EndMenu.GetComponent<AchvimentListGained> ().PanelUpdate ();
	}

	private void CheckQuestsAtEnd(float meterRaised){

		targetMeter=(int)(meterRaised);
	}

	private void CheckArchivementsAtEnd()
	{
		// Adds this run's counts to the totals loaded in Awake and writes them back.
		TotaleCrashPrec+=instance.vehiclescrashedTotal;
		StatMenu.VehiclesCrashTotal=TotaleCrashPrec;
		TotaleSweepPrec+=instance.vehiclesSweepedTotal;
		StatMenu.VehiclesSweepedTotal=TotaleSweepPrec;
		int GameTotal = StatMenu.GameTotal;
		GameTotal++;
		StatMenu.GameTotal = GameTotal;
		// From the 200th finished game on, BONUSGAMES is raised while its PlayerPrefs key reads 0.
		if (GameTotal >= 200)
		{
			if (PlayerPrefs.GetInt ("BONUSGAMES",0) == 0) 
			{
				BonusList.RaiseBonus("BONUSGAMES");
			}
		}       
        PlayerPrefs.Save();
    }

    private void SubmitScore(float meterRaised, int TotalCoins, int PartialCoins )
    {
        targetMeter = (int)(meterRaised);

        // Distances that are exact multiples of 1000, including 0, raise BONUSACCURATE; 3000
        // qualifies and 2999 does not.
        if (targetMeter%1000 == 0)
            BonusList.RaiseBonus("BONUSACCURATE");
        

        // Both lifetime distance totals grow by this run's distance.
        int RecordTotalNoLevel  = StatMenu.LastRecordTotalNoLevel;
        RecordTotalNoLevel += targetMeter;
        StatMenu.LastRecordTotalNoLevel = RecordTotalNoLevel;
        int RecordTotal  = StatMenu.LastRecordTotal;
        RecordTotal += targetMeter;
        StatMenu.LastRecordTotal = RecordTotal;

        // Scores are sent only while connected: the first leaderboard gets this run's distance and
        // the second the lifetime total.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
                GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_PLACEHOLDER_1", targetMeter);
                GooglePlayManager.Instance.SubmitScoreById("LEADERBOARD_ID_PLACEHOLDER_2", RecordTotalNoLevel);
        }
    }

	public void EndPause()
	{
		SetView(INGAME);
	}

	public void Menu()
	{
        /*se acquista il coinx2 allora salva qquello raccolto fino a questo istante e ritorna al menu'*/
        if (IAPManager.instance.CoinsX2.Purchased)
        {
            	// The truncated distance so far serves as the run's distance for the stats, the
            	// record and the scores.
            	int ActualMeterRaised = (int)BikerController.instance.MeterRaised;
                Setups.Coins = coinBeforeStartThisGame + currentCoins;
                PlayerPrefs.Save();
                currentMeter = 0;
                incrementBase = 5000;
                nextIncrement = 1;
                EndMenu.GetComponent<AudioSource>().pitch = 1f;
                targetMeter = ActualMeterRaised;

                StatMenu.Fuel += TotalFuel;
                StatMenu.Magnet += TotalMagnet;
                StatMenu.Nitro += TotalNitro;
                StatMenu.Shield += TotalShield;
                StatMenu.CrashTotal += BikerController.instance.CrashTimes;
                StatMenu.NoFuelTotal += BikerController.instance.NoFuelTimes;

                lastRecord = StatMenu.LastRecord;
                if (lastRecord < ActualMeterRaised)
                {
                    StatMenu.LastRecord = ActualMeterRaised;
                }
                SubmitScore(ActualMeterRaised, Setups.Coins, currentCoins);
                Setups.Coins = coinBeforeStartThisGame + currentCoins;

        }
        SceneManager.LoadScene("Menu");
    }

    public void MenuShopFromPush()
    {
        var name = "goToGarage";
        var p = new Dictionary<string, object>();
        p.Add("pushed", true);
        p.Add("games", StatMenu.GameTotal);       
        Analytics.CustomEvent(name, p);

        // Doubles the stored hint threshold on each visit; the default of 2 becomes 4 on the first
        // visit.
        PlayerPrefs.SetInt("UPGRADE_HINT_SHOW_AT", PlayerPrefs.GetInt("UPGRADE_HINT_SHOW_AT", 2) * 2);
        Setups.forceShopMenu = true;
        SceneManager.LoadScene("Menu");
    }

    public void MenuShop()
    {
        var name = "goToGarage";
        var p = new Dictionary<string, object>();
        p.Add("pushed", false);
        p.Add("games", StatMenu.GameTotal);
        Analytics.CustomEvent(name, p);
        
        PlayerPrefs.SetInt("UPGRADE_HINT_SHOW_AT", PlayerPrefs.GetInt("UPGRADE_HINT_SHOW_AT", 2) * 2);
        Setups.forceShopMenu = true;
        SceneManager.LoadScene("Menu");
    }

	public void Restart()
	{
        // Reloading the current scene runs Awake again, which resets the run state and GameID.
        SceneManager.LoadScene(Application.loadedLevelName);
	}

	public void StartLevel()
	{
		SetView(INGAME);
	}

    public void ShowHelpFirst()
    {
        SetView(HELP_FIRST);
    }

	public void HelpContinue()
	{
        // Help opened at the start returns to the achievement view; help opened from pause returns
        // to pause.
        if (currentView == HELP_FIRST)
        {
            SetView(ACHIVEMENT);
        }
        else
        {
            SetView(PAUSE);
        }
	}

	public void Pause()
	{
		RenderSoundMode();
		SetView(PAUSE);
	}

	private void RenderSoundMode()
	{
        soundText.text = Setups.IsSoundOn
            ? Language.Get("SOUNDON")
            : Language.Get("SOUNDOFF");
	}

    private static void HandleShowResult (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log ("The ad is shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log ("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError ("The ad failed to be shown.");
                break;
        }
    }

    public void SetView (int v)
	{
        // Entering the end view shows an ad while NoAds is 0. NMPrefs.PingPong picks the order:
        // when it is true the video is tried first with the interstitial as fallback; otherwise
        // the interstitial goes first and the video plays if ShowInterstitial returns false.
        if (v == END && Setups.NoAds == 0)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            if (NMPrefs.PingPong("ADV_MEDIATION"))
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    Advertisement.Show ("rewardedVideo",options);
                }
                else
                {
                    AdMobIntertitial.instance.ShowInterstitial();
                }
            }
            else
            {
                if (!AdMobIntertitial.instance.ShowInterstitial())
                {
                    Advertisement.Show ("rewardedVideo",options);
                }
            }
        }
		// Exactly one panel is active afterwards; both help ids share HelpMenu.
		currentView = v;
		InGameMenu.SetActive(v == INGAME);
		PauseMenu.SetActive(v == PAUSE);
		EndMenu.SetActive(v == END);
        HelpMenu.SetActive(v == HELP || v==HELP_FIRST);
        ContinueMenu.SetActive(v == CONTINUE);
        achivementMenu.SetActive(v == ACHIVEMENT);
        // Help, pause and achievement freeze time; in-game, continue and end run at normal speed.
        Time.timeScale = (v == HELP || v == HELP_FIRST || v==PAUSE || v==ACHIVEMENT) ? 0f : 1f;
        if (v == HELP_FIRST)
        {
            StaticData.showHelp = false;
        }

	}

    public void ShowAchivement()
    {
        SetView(ACHIVEMENT);
    }

    /// <summary>
    /// Called by the meter panel's zoom effect when the count ends; its own zoom then calls
    /// RecordStart.
    /// </summary>
    public void CoinsStart()
	{
		coinsRaisedLabel.text = string.Format("+{0:0} " + Language.Get("COINS"), currentCoins);
		coinsPanel.SetActive(true);
		coinsPanel.GetComponent<UIEffectZoom>().StartEffect(this.gameObject, "RecordStart");
	}

	public void RecordStart()
	{
        recordLabel.text = recordString;
        recordPanel.SetActive(true);
		recordPanel.GetComponent<UIEffectZoom>().enabled = true;
	}

	public void NextCamera()
	{
		BikerCameraController.instance.NextCamera();
	}

	public void SoundOnOff()
	{
        Setups.IsSoundOn = !Setups.IsSoundOn;
        RenderSoundMode();
	}

	public void FastEndMenu()
	{
		// One below the target lets the next Update finish the count in a single step and still
		// fire the stop and zoom calls.
		currentMeter = targetMeter-1;
	}

	public static float LastADV = 0;
	public static int advCount = 0;

	// Update is called once per frame
	void Update () {
        // Counts the shown distance up to targetMeter while the end view is open; once the two are
        // equal this block stops running, so the zoom starts only once.
        if (currentView == END && targetMeter!=currentMeter)
		{
			if (!EndMenu.GetComponent<AudioSource>().isPlaying)
				EndMenu.GetComponent<AudioSource>().Play();
			// The lower bound of 0 lifts the starting -1, and the int cast truncates; e.g. 5000 ×
			// 0.016 s adds 80 m.
			currentMeter = (int)Mathf.Clamp(currentMeter + incrementBase * Time.deltaTime, 0, targetMeter);
			meterRaisedLabel.text = string.Format("{0:0} " + Language.Get("METERS"), currentMeter);
			if (targetMeter == currentMeter)
			{
				EndMenu.GetComponent<AudioSource>().Stop();
			}
			nextIncrement -= Time.deltaTime;
			// Every second the speed doubles and the pitch rises by 0.025.
			if (nextIncrement < 0)
			{
				nextIncrement+=1f;
				incrementBase = incrementBase * 2;
				EndMenu.GetComponent<AudioSource>().pitch += 0.025f;
			}
			if (targetMeter == currentMeter)
			{
				meterPanel.GetComponent<UIEffectZoom>().StartEffect(this.gameObject, "CoinsStart");
			}
		}
		// The coin label updates only when the count changes, and it shows the whole balance.
		if (currentView == INGAME && currentCoins != currentCoinsDisplaed)
		{
			currentCoinsDisplaed = currentCoins;
			currentCoinLabel.text = string.Format("{0}", currentCoins + coinBeforeStartThisGame);
		}
		
	}
}
