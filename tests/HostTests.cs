using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start: the splash, the app link, and the settings kept from one start to the next.</summary>
public class HostTests
{
	const string HomeShown = "Play: \"PLAY\"";

	[Fact]
	public void SplashInitsCreatesGlobalsOnceAndShowsHomeAfterThreeSeconds()
	{
		Player.Start();
		// Setups.Init has stored the settings before the first frame.
		Assert.True(PlayerPrefs.HasKey("QUALITYLEVEL"));
		Assert.True(PlayerPrefs.HasKey("SOUNDONOFF"));

		Assert.DoesNotContain(HomeShown, Player.Type("run 2.9", "screen"));
		Assert.NotNull(GameObject.Find("Intro"));

		Assert.Contains(HomeShown, Player.Type("run 0.2", "screen"));
		Assert.Null(GameObject.Find("Intro"));
		// Globals came through the scene change, and only one of it.
		Assert.Single(Engine.AllObjects, o => o.name == "Globals");
		Assert.NotNull(FacebookManager.instance);
		Assert.NotNull(OnLineManager.instance);
	}

	[Fact]
	public void AppLinkLogsTheFacebookEventWithBothParameters()
	{
		string log = Player.Start("--link", "https://example.org/app?a=1&b=2", "--deferred-link", "https://example.org/install?c=3&d=4");

		string line = log.Split('\n').Single(l => l.Contains("fb_mobile_deeplinking_activate"));
		Assert.Contains("=a=1", line);
		Assert.Contains("=b=2", line);
		Assert.Contains("fb_mobile_deeplinking_install 1 {motocity_promo_item1=c=3, motocity_promo_item2=d=4}", log);

		// A link with fewer parameters logs those it has.
		log = Player.Start("--link", "https://example.org/app?a=1", "--deferred-link", "https://example.org/install");
		Assert.Contains("fb_mobile_deeplinking_activate 1 {motocity_promo_item1=a=1}", log);
		Assert.Contains("fb_mobile_deeplinking_install 1 {}", log);
	}

	[Fact]
	public void SecondStartKeepsSoundAndQuality()
	{
		Player.Start();
		Player.Type("run 3.1", "click MainMenuManager Options", "click MainMenuManager SoundOnOff");
		// Up to the level after the one the machine chose, so that Init's own choice would undo it.
		int quality = (Setups.QualityLevel + 1) % 3;
		Player.Type("click MainMenuManager QualitySet");

		Player.Restart();
		string shown = Player.Type("run 3.1", "click MainMenuManager Options", "screen");

		Assert.Contains("Sound: \"SOUND: OFF\"", shown);
		Assert.Equal(quality, Setups.QualityLevel);
		Assert.Equal(quality, QualitySettings.GetQualityLevel());
		Assert.True(AudioListener.pause);
	}
}
