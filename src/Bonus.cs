using System;
using UnityEngine;

/// <summary>
/// One challenge of BonusList. Gaining it stores 1 in PlayerPrefs under its code, and under its code
/// followed by "_LEVEL" and the level being played, so a challenge counts once for each level.
/// </summary>
public class Bonus
{
	public float order;
	public int coinsGained;
	public int group;
	public string description;
	public string longDescription;
	public string achievementID;
	public bool isVisible;
	public bool OnScreen;
	public int onlyForLevel;

	/// <summary>
	/// GameMenuManager.GameID of the ride in which it was last gained; ChallengeElement marks it new
	/// while that ride's results are shown.
	/// </summary>
	public string newfor_gameid;

	/// <summary>
	/// A progress text for the challenges list, or null when the challenge shows none.
	/// </summary>
	public Func<string> GetProgress = delegate { return null; };

	public Func<bool> goodTimeForShow = delegate { return true; };

	string code;

	/// <summary>
	/// steps is not read. The garage challenges pass inGame false and onlyForLevel -100, which keeps
	/// them out of every level's list.
	/// </summary>
	public Bonus(float order, int coins, int group, string code, string description, string longDescription, string achievementID, bool isVisible, bool OnScreen, int steps, bool inGame = true, int onlyForLevel = -1)
	{
		this.order = order;
		this.coinsGained = coins;
		this.group = group;
		this.code = code;
		this.description = description;
		this.longDescription = longDescription;
		this.achievementID = achievementID;
		this.isVisible = isVisible;
		this.OnScreen = OnScreen;
		this.onlyForLevel = onlyForLevel;
	}

	public bool gained
	{
		get
		{
			return PlayerPrefs.GetInt(code, 0) == 1;
		}
	}

	public bool GainedForLevel(int level)
	{
		return PlayerPrefs.GetInt(code + "_LEVEL" + level, 0) == 1;
	}

	/// <summary>
	/// Does nothing when already gained for the level being played. Otherwise records the gain and
	/// pays the coins: in a ride into GameMenuManager.currentCoins, which GameEnd adds to
	/// Setups.Coins; in the menu straight into Setups.Coins.
	/// </summary>
	public void Raised()
	{
		int level = Setups.LastLevelIndex;
		if (GainedForLevel(level))
			return;

		PlayerPrefs.SetInt(code + "_LEVEL" + level, 1);
		PlayerPrefs.SetInt(code, 1);
		Debug.Log("BONUS RAISED:" + code + " level:" + level);

		if (GameMenuManager.instance != null)
		{
			newfor_gameid = GameMenuManager.instance.GameID;
			GameMenuManager.instance.currentCoins += coinsGained;
		}
		else
		{
			Setups.Coins += coinsGained;
		}

		if (BonusPanel.instance != null)
			BonusPanel.instance.AddBonus(this);

		// The challenges list is rebuilt the next time it shows.
		if (MainMenuManager.instance != null)
			MainMenuManager.instance.RefreshPanel = true;

		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
			GooglePlayManager.Instance.UnlockAchievementById(achievementID);

		PlayerPrefs.Save();
	}
}
