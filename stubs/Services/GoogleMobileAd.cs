// Stands in for the Android plug-in's ad module (GoogleMobileAd): an interstitial always loads, and
// showing it logs and closes it.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
	// Handlers the game adds with +=; loading never fails here, so OnInterstitialFailedLoading is never called.
	public static Action OnInterstitialLoaded;
	public static Action OnInterstitialFailedLoading;
	public static Action OnInterstitialClosed;

	public static void Init()
	{
		Debug.Log("GoogleMobileAd.Init");
	}

	public static void LoadInterstitialAd()
	{
		Debug.Log("GoogleMobileAd.LoadInterstitialAd");
		if (OnInterstitialLoaded != null)
			OnInterstitialLoaded();
	}

	public static void ShowInterstitialAd()
	{
		Debug.Log("GoogleMobileAd.ShowInterstitialAd");
		if (OnInterstitialClosed != null)
			OnInterstitialClosed();
	}
}
