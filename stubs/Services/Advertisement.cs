// Stands in for the Unity Ads service (UnityEngine.Advertisements): supported, initialized on request,
// ready once initialized, and every ad shown reports Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			Debug.Log("Advertisement.Initialize " + gameId + " testMode:" + testMode);
			isInitialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement.Show " + placementId);
			if (options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}
	}
}
