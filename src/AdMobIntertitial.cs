/*
 * Wraps GoogleMobileAd interstitials behind a static instance. InitInterstitial subscribes to the
 * load, fail and close events, and RequestInterstitial starts a load. Those events then set or
 * clear a ready flag, and ShowInterstitial checks that flag before it shows anything.
 * InitInterstitial must run first, or the flag never changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdMobIntertitial : MonoBehaviour {

	/// <summary>
	/// Set in Awake. The event handlers read and write the ready flag through this reference, so
	/// the object that awakened last holds the state.
	/// </summary>
	public static AdMobIntertitial instance = null;

	private void Awake()
	{
		instance = this;
	}


	private void Start ()
	{
		
	}

	public void InitInterstitial()
	{
		GoogleMobileAd.Init ();
		GoogleMobileAd.OnInterstitialClosed += GoogleMobileAd_OnInterstitialClosed;
		GoogleMobileAd.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
		GoogleMobileAd.OnInterstitialLoaded += OnInterstitialLoaded;
	}

	bool IsInterstisialsAdReady = false;

	public void RequestInterstitial()
	{
		GoogleMobileAd.LoadInterstitialAd();
	}

	void OnInterstitialLoaded()
	{
		Debug.Log ("OnInterstitialLoaded");
		instance.IsInterstisialsAdReady = true;
	}

	void OnInterstitialFailedLoading()
	{
		Debug.Log ("OnInterstitialFailedLoading");
		instance.IsInterstisialsAdReady = false;
	}

	private void GoogleMobileAd_OnInterstitialClosed ()
	{
		instance.IsInterstisialsAdReady = false;
	}


	/// <summary>
	/// Returns false without showing when no ad has loaded since the last failure or close.
	/// </summary>
	public bool ShowInterstitial()
	{
		Debug.Log ("ShowInterstitial:"+instance.IsInterstisialsAdReady.ToString());
		if (instance.IsInterstisialsAdReady)
		{
			GoogleMobileAd.ShowInterstitialAd();
			return true;
		}
		return false;
	}

}
