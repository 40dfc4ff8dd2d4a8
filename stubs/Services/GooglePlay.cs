// Stands in for the Android plug-in's Google Play games module (GooglePlayConnection, GooglePlayManager
// and their results): Connect succeeds at once while the network is reachable and fails without it;
// the service holds the game's achievements, which the host hands it at start (each distinct
// achievementID of BonusList.Items), revealed until unlocked; achievements and leaderboard scores are
// kept in memory.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public enum GPConnectionState
{
	STATE_DISCONNECTED,
	STATE_CONNECTED
}

public enum GPAchievementState
{
	STATE_UNLOCKED,
	STATE_REVEALED
}

public class GooglePlayResult
{
	public GooglePlayResult(bool isSucceeded)
	{
		IsSucceeded = isSucceeded;
	}

	public bool IsSucceeded { get; private set; }
}

public class GP_AchievementResult : GooglePlayResult
{
	public GP_AchievementResult(string achievementId) : base(true)
	{
		this.achievementId = achievementId;
	}

	public string achievementId { get; private set; }
}

public class GooglePlayConnectionResult
{
	public GooglePlayConnectionResult(bool isSuccess)
	{
		IsSuccess = isSuccess;
	}

	public bool IsSuccess { get; private set; }
}

public class GooglePlayerTemplate
{
}

public class GPAchievement
{
	public GPAchievement(string id, GPAchievementState state)
	{
		Id = id;
		State = state;
	}

	public string Id { get; private set; }
	public GPAchievementState State { get; internal set; }
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public static GPConnectionState State { get; private set; }

	// The host's start, as a new run of the app: not connected, and no handler registered yet.
	public static void HostStart()
	{
		State = GPConnectionState.STATE_DISCONNECTED;
		ActionConnectionResultReceived = null;
	}

	public void Connect()
	{
		Debug.Log("GooglePlayConnection.Connect");
		bool reachable = Application.internetReachability != NetworkReachability.NotReachable;
		if (reachable)
		{
			State = GPConnectionState.STATE_CONNECTED;
			GooglePlayManager.Instance.player = new GooglePlayerTemplate();
		}
		if (ActionConnectionResultReceived != null)
			ActionConnectionResultReceived(new GooglePlayConnectionResult(reachable));
	}
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;
	public static event Action<GP_AchievementResult> ActionAchievementUpdated;

	readonly Dictionary<string, long> scores = new Dictionary<string, long>();

	public GooglePlayerTemplate player { get; internal set; }

	// The game's achievements that the host handed in, then any other id unlocked.
	public List<GPAchievement> Achievements { get; private set; } = new List<GPAchievement>();

	// The host's start: no handler registered yet; the service holds each achievement id it is
	// handed, revealed, and keeps as they are those it already holds.
	public static void HostStart(IEnumerable<string> achievementIds)
	{
		ActionAchievementsLoaded = null;
		ActionAchievementUpdated = null;
		foreach (string id in achievementIds)
			if (Instance.Achievements.Find(a => a.Id == id) == null)
				Instance.Achievements.Add(new GPAchievement(id, GPAchievementState.STATE_REVEALED));
	}

	public void LoadAchievements()
	{
		Debug.Log("GooglePlayManager.LoadAchievements: " + Achievements.Count);
		if (ActionAchievementsLoaded != null)
			ActionAchievementsLoaded(new GooglePlayResult(true));
	}

	public void UnlockAchievementById(string achievementId)
	{
		Debug.Log("GooglePlayManager.UnlockAchievementById " + achievementId);
		GPAchievement achievement = Achievements.Find(a => a.Id == achievementId);
		if (achievement == null)
			Achievements.Add(new GPAchievement(achievementId, GPAchievementState.STATE_UNLOCKED));
		else
			achievement.State = GPAchievementState.STATE_UNLOCKED;
		if (ActionAchievementUpdated != null)
			ActionAchievementUpdated(new GP_AchievementResult(achievementId));
	}

	// A leaderboard keeps the best score submitted to it.
	public void SubmitScoreById(string leaderboardId, long score)
	{
		Debug.Log("GooglePlayManager.SubmitScoreById " + leaderboardId + " " + score);
		long best;
		if (!scores.TryGetValue(leaderboardId, out best) || score > best)
			scores[leaderboardId] = score;
	}

	public void ShowLeaderBoardsUI()
	{
		Debug.Log("GooglePlayManager.ShowLeaderBoardsUI: " + scores.Count + " leaderboards");
		foreach (KeyValuePair<string, long> score in scores)
			Debug.Log("  " + score.Key + " " + score.Value);
	}

	public void ShowAchievementsUI()
	{
		Debug.Log("GooglePlayManager.ShowAchievementsUI: " + Achievements.Count + " achievements");
		foreach (GPAchievement achievement in Achievements)
			Debug.Log("  " + achievement.Id + " " + achievement.State);
	}
}
