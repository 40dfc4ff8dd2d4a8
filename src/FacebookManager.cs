/*
 * Initializes the Facebook SDK, or reuses one that is already initialized. It then records an app
 * activation and logs a deep-link event and a deferred deep-link event, each with up to two query
 * parameters taken from the link. Game time pauses while the SDK hides the game. A static instance
 * exposes app invites and a rating event.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class FacebookManager : MonoBehaviour {

	public static FacebookManager instance = null;

	void Awake()
	{
		instance = this;
		// Both branches end in the same three calls. When initialization is needed, those calls
		// run from InitCallback once the SDK reports that it is ready.
		if (!FB.IsInitialized)
		{

			FB.Init (InitCallback,OnHideUnity);
		} else {
			FB.ActivateApp ();
			FB.GetAppLink (GetAppLinkCallback);
			FB.Mobile.FetchDeferredAppLinkData (FetchDeferredCallback);
		}

	}


	void InitCallback ()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp ();
			FB.GetAppLink (GetAppLinkCallback);
			FB.Mobile.FetchDeferredAppLinkData (FetchDeferredCallback);
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	void GetAppLinkCallback(IAppLinkResult result)
	{
		if (!string.IsNullOrEmpty (result.Url)) {

			System.Uri uri = new System.Uri (result.Url);
			// Splitting on ? and & leaves the address first, so ".../x?a=1&b=2" gives keys[1]
			// "a=1" and keys[2] "b=2"; a parameter the link lacks is left out of the event.
			string[] keys = uri.AbsoluteUri.Split (new char[] { '?', '&' });
			Dictionary<string, object> parameters = new Dictionary<string, object> ();

			foreach (var key in keys) {
				Debug.Log (key);
			}

			if (keys.Length > 1) parameters ["motocity_promo_item1"] = keys [1];
			if (keys.Length > 2) parameters ["motocity_promo_item2"] = keys [2];
			FB.LogAppEvent ("fb_mobile_deeplinking_activate", 1,parameters);

		} else {
			Debug.Log ("GetAppLinkCallback(result.Url):false");

		}
	}

	void FetchDeferredCallback(IAppLinkResult result)
	{
		if (!string.IsNullOrEmpty (result.Url)) {

			System.Uri uri = new System.Uri (result.Url);
			// Parses the link the same way GetAppLinkCallback does, but logs it as an install
			// event.
			string[] keys = uri.AbsoluteUri.Split (new char[] { '?', '&' });
			Dictionary<string, object> parameters = new Dictionary<string, object> ();

			foreach (var key in keys) {
				Debug.Log (key);
			}

			if (keys.Length > 1) parameters ["motocity_promo_item1"] = keys [1];
			if (keys.Length > 2) parameters ["motocity_promo_item2"] = keys [2];
			FB.LogAppEvent ("fb_mobile_deeplinking_install", 1,parameters);

		} else {
			Debug.Log ("FetchDeferredCallback(result.Url):false");

		}
	}


	void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown) {
			// A time scale of 0 stops time-scaled updates while the SDK covers the game, and 1
			// restores normal speed.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	public void AppInvite()
	{
		FB.Mobile.AppInvite (new System.Uri ("https://fb.me/YOUR_APP_LINK_ID"),new System.Uri ("http://i63.tinypic.com/YOUR_PREVIEW_IMAGE.jpg"),AppInviteCallback);
	}
		
	void AppInviteCallback (IAppInviteResult result)
	{
		Debug.Log("error:"+result.Error);
		Debug.Log("RawResult:"+result.RawResult);
	}

	/// <summary>
	/// Logs a rating event that passes value through unchanged and stores item under the result
	/// key.
	/// </summary>
	public void AppLogRateUs(string item,int value)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters["result"] = item;
		FB.LogAppEvent(AppEventName.Rate,value,parameters);
	}

}
