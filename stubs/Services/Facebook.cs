// Stands in for the Facebook SDK (Facebook.Unity): Init calls back initialized, the app link is the one
// the host was started with (FB.HostAppLink, from --link), the deferred link the one from
// --deferred-link (FB.HostDeferredAppLink, empty without it), invites and app events are logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public interface IAppLinkResult
	{
		string Url { get; }
	}

	public interface IAppInviteResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public static class AppEventName
	{
		public const string Rate = "rate";
	}

	public static class FB
	{
		// The link the app was opened with; the host sets it from its --link option.
		public static string HostAppLink = "";

		// The link that led to the install; the host sets it from its --deferred-link option.
		public static string HostDeferredAppLink = "";

		public static bool IsInitialized { get; private set; }

		public static void Init(Action onInitComplete, Action<bool> onHideUnity)
		{
			Debug.Log("FB.Init");
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp()
		{
			Debug.Log("FB.ActivateApp");
		}

		public static void GetAppLink(Action<IAppLinkResult> callback)
		{
			Debug.Log("FB.GetAppLink " + HostAppLink);
			callback(new AppLinkResult(HostAppLink));
		}

		public static void LogAppEvent(string logEvent, float valueToSum, Dictionary<string, object> parameters)
		{
			Debug.Log("FB.LogAppEvent " + logEvent + " " + valueToSum + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
		}

		public static class Mobile
		{
			public static void FetchDeferredAppLinkData(Action<IAppLinkResult> callback)
			{
				Debug.Log("FB.Mobile.FetchDeferredAppLinkData " + HostDeferredAppLink);
				callback(new AppLinkResult(HostDeferredAppLink));
			}

			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, Action<IAppInviteResult> callback)
			{
				Debug.Log("FB.Mobile.AppInvite " + appLinkUrl + " " + previewImageUrl);
				callback(new AppInviteResult());
			}
		}

		class AppLinkResult : IAppLinkResult
		{
			public AppLinkResult(string url)
			{
				Url = url;
			}

			public string Url { get; private set; }
		}

		class AppInviteResult : IAppInviteResult
		{
			public string Error
			{
				get { return null; }
			}

			public string RawResult
			{
				get { return ""; }
			}
		}
	}
}
