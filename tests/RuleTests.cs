using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game's jobs rest on, through the game's own code: road geometry, level locks,
/// the continue cost, challenges, saved flags, purchases, power-up timers, the stats record and
/// the texts.
/// </summary>
public class RuleTests : IDisposable
{
	/// <summary>Forgets the tests' own billing grants.</summary>
	public void Dispose()
	{
		Billing.Clear();
	}

	// Road geometry, worked out here from the shapes themselves: a path meter is 3 world units, a
	// straight is 28 meters a multiplier, a curve is an arc of radius 42 meters (126 units) turning
	// 90 degrees a multiplier. Left-handed, Y up: the right of heading (x, z) is (z, -x).

	static Vector3 Right(Vector3 heading)
	{
		return new Vector3(heading.z, 0, -heading.x);
	}

	static float Length(PathDefiner entry)
	{
		return (entry.type == PathDefiner.RoadType.Straight ? 28f : 42f * (float)Math.PI / 2f) * entry.multiplier;
	}

	/// <summary>Where the road is, and where it heads, the given meters along the path.</summary>
	static Vector3 Along(Vector3 point, Vector3 heading, PathDefiner[] path, float meter, out Vector3 headingThere)
	{
		foreach (var entry in path)
		{
			float s = Math.Min(meter, Length(entry));
			if (entry.type == PathDefiner.RoadType.Straight)
			{
				point += heading * 3f * s;
			}
			else
			{
				Vector3 side = entry.type == PathDefiner.RoadType.CurveRight ? Right(heading) : -Right(heading);
				float angle = s / 42f;
				point += heading * 126f * (float)Math.Sin(angle) + side * 126f * (1f - (float)Math.Cos(angle));
				heading = heading * (float)Math.Cos(angle) + side * (float)Math.Sin(angle);
			}
			meter -= s;
			if (meter <= 0) break;
		}
		headingThere = heading;
		return point;
	}

	static Vector3 Along(RoadPart part, float meter)
	{
		Vector3 heading;
		return Along(part.transform.position, part.transform.forward, part.path, meter, out heading);
	}

	static Vector3 HeadingAt(RoadPart part, float meter)
	{
		Vector3 heading;
		Along(part.transform.position, part.transform.forward, part.path, meter, out heading);
		return heading;
	}

	static void Near(Vector3 expected, Vector3 actual, string what)
	{
		Assert.True((expected - actual).magnitude < 0.02f, what + ": expected " + expected + ", got " + actual);
	}

	static PathDefiner Entry(PathDefiner.RoadType type, int multiplier = 1)
	{
		return new PathDefiner { type = type, multiplier = multiplier };
	}

	static RoadPart Part(Vector3 position, float yaw, params PathDefiner[] path)
	{
		var part = new GameObject("RoadPart").AddComponent<RoadPart>();
		part.transform.position = position;
		part.transform.rotation = Quaternion.Euler(0, yaw, 0);
		part.path = path;
		return part;
	}

	const PathDefiner.RoadType S = PathDefiner.RoadType.Straight;
	const PathDefiner.RoadType L = PathDefiner.RoadType.CurveLeft;
	const PathDefiner.RoadType R = PathDefiner.RoadType.CurveRight;

	[Fact]
	public void RoadPart_ends_and_points_lie_on_its_straights_and_quarter_circles()
	{
		Engine.Reset();
		// The shapes at the origin heading +Z, as numbers: a left curve ends 126 ahead and 126 to the
		// left heading -X; a right one to the right heading +X; halfway is 45 degrees round.
		float r45 = 126f * (float)Math.Sqrt(0.5);
		var straight = Part(Vector3.zero, 0, Entry(S));
		var left = Part(Vector3.zero, 0, Entry(L));
		var right = Part(Vector3.zero, 0, Entry(R));
		foreach (var p in new[] { straight, left, right }) p.Initialize(3);
		Assert.Equal(28f, straight.TotalLenght, 3);
		Assert.Equal(65.97f, left.TotalLenght, 2);
		Near(new Vector3(0, 0, 84), straight.LastPoint, "straight end");
		Near(new Vector3(0, 0, 1), straight.LastForward, "straight heading");
		Near(new Vector3(0, 0, 30), straight.positionAt(10), "straight at 10 m");
		Near(new Vector3(-126, 0, 126), left.LastPoint, "left curve end");
		Near(new Vector3(-1, 0, 0), left.LastForward, "left curve heading");
		Near(new Vector3(-126 + r45, 0, r45), left.positionAt(left.TotalLenght / 2), "left curve halfway");
		Near(new Vector3(126, 0, 126), right.LastPoint, "right curve end");
		Near(new Vector3(1, 0, 0), right.LastForward, "right curve heading");
		Near(new Vector3(126 - r45, 0, r45), right.positionAt(right.TotalLenght / 2), "right curve halfway");

		// Mixed paths at a turned, moved start, and a double curve (half a circle).
		var parts = new[] {
			Part(new Vector3(10, 0, -20), 90, Entry(S), Entry(L), Entry(S, 2), Entry(R), Entry(S)),
			Part(new Vector3(-5, 0, 7), -30, Entry(R, 2), Entry(L)),
		};
		foreach (var part in parts)
		{
			part.Initialize(0);
			float total = part.path.Sum(Length);
			Assert.Equal(total, part.TotalLenght, 2);
			Near(Along(part, total), part.LastPoint, "end point");
			Near(HeadingAt(part, total), part.LastForward, "end heading");
			for (float m = 0; m < total; m += 6.5f)
				Near(Along(part, m), part.positionAt(m), "point at " + m + " m");
			// Meters out of the part are held at its ends.
			Near(part.transform.position, part.positionAt(-10), "before the start");
			Near(part.LastPoint, part.positionAt(total + 50), "past the end");
		}

		// RoadManager chains the next part at the last one's end, facing its end heading: the road
		// goes on without a break.
		var first = parts[0];
		var next = Part(first.LastPoint, 0, Entry(L), Entry(S));
		next.transform.LookAt(first.LastPoint + first.LastForward);
		next.Initialize(1);
		Vector3 heading;
		Vector3 end = Along(first.LastPoint, first.LastForward, next.path, next.TotalLenght, out heading);
		Near(first.positionAt(first.TotalLenght), next.positionAt(0), "joint");
		Near(end, next.LastPoint, "chained end");
		Near(heading, next.LastForward, "chained heading");
	}

	[Fact]
	public void RoadFollower_steps_along_one_entry_with_its_right_hand_and_curve_side()
	{
		Engine.Reset();
		foreach (var type in new[] { S, L, R })
		{
			var part = Part(new Vector3(3, 0, 4), 60, Entry(type, type == S ? 3 : 1));
			part.Initialize(0);
			float total = part.TotalLenght;
			float side = type == S ? 0 : type == L ? -1 : 1;
			var follower = new RoadFollower(part);
			float meter = 0;
			int steps = 0;
			while (follower.GetResidualLenght(5) > 0)
			{
				Assert.Equal(total - meter - 5, follower.GetResidualLenght(5), 3);
				Vector3 point = follower.GetNextPointForStep(5);
				meter += 5;
				steps++;
				Assert.Equal(meter, follower.CurrentPosition, 3);
				Near(Along(part, meter), point, type + " point at " + meter + " m");
				Near(Right(HeadingAt(part, meter)), follower.GetCurrentRightDirection(), type + " right at " + meter + " m");
				Assert.Equal(side, follower.CurrentCurveFactor);
			}
			Assert.Equal((int)Math.Ceiling(total / 5) - 1, steps);
			Assert.True(follower.GetResidualLenght(5) <= 0);
		}
	}

	[Fact]
	public void RoadFollower_crosses_entries_and_jumps_with_SetPositionAt()
	{
		Engine.Reset();
		// As the level's curve parts: straight, curve, straight, then the other curve and a straight.
		var part = Part(new Vector3(-40, 0, 12), -90, Entry(S), Entry(L), Entry(S), Entry(R), Entry(S));
		part.Initialize(0);
		float total = part.TotalLenght;

		var follower = new RoadFollower(part);
		var rights = new List<Tuple<float, Vector3>>();
		float meter = 0;
		while (follower.GetResidualLenght(4) > 0)
		{
			Vector3 point = follower.GetNextPointForStep(4);
			meter += 4;
			Near(Along(part, meter), point, "point at " + meter + " m");
			rights.Add(Tuple.Create(meter, follower.GetCurrentRightDirection()));
		}

		// One step from the start over three entries, as a pickup is placed.
		Near(Along(part, 150), new RoadFollower(part).GetNextPointForStep(150), "a step of 150 m");

		// Jumps forward over whole entries, then back, then steps on from there.
		foreach (float at in new[] { 150f, 200f, 20f, 94f })
		{
			follower.SetPositionAt(at);
			Assert.Equal(at, follower.CurrentPosition, 3);
			Assert.Equal(total - at - 3, follower.GetResidualLenght(3), 3);
			Near(Along(part, at), follower.GetNextPointForStep(0), "point after SetPositionAt(" + at + ")");
			Near(Along(part, at + 10), follower.GetNextPointForStep(10), "10 m on from " + at);
		}
		follower.SetPositionAt(total);
		Near(part.LastPoint, follower.GetNextPointForStep(0), "SetPositionAt the end");

		// The right hand, across the road at each step (coins and traffic lanes are laid along it),
		// also on the straights after a curve.
		foreach (var right in rights)
			Near(Right(HeadingAt(part, right.Item1)), right.Item2, "right at " + right.Item1 + " m");
	}

	static T Find<T>() where T : Component
	{
		return Engine.AllObjects.Select(o => o.GetComponent<T>()).First(c => c != null);
	}

	static string Text(string key, params object[] values)
	{
		return string.Format(Language.Get(key), values);
	}

	static void Raise(int level, IEnumerable<string> codes)
	{
		Setups.LastLevelIndex = level;
		foreach (var code in codes) BonusList.RaiseBonus(code);
		Setups.LastLevelIndex = 0;
	}

	[Fact]
	public void LevelMenu_locks_a_level_until_the_one_before_has_its_challenges_or_the_pack_is_bought()
	{
		Assert.Equal(15, LevelMenu.challenge_need_to_unlock(0));
		Assert.Equal(18, LevelMenu.challenge_need_to_unlock(1));
		Assert.Equal(21, LevelMenu.challenge_need_to_unlock(2));

		Player.Start();
		PlayerPrefs.SetInt("FIRST_SHOW_LEVEL", 1);
		Player.Type("run 4", "click MainMenuManager ShowLevel", "run 0.5");
		var menu = Find<LevelMenu>();
		Assert.True(menu.gameObject.activeInHierarchy);
		Assert.False(menu.lockImage.activeSelf);
		Assert.Equal(Language.Get("LEVEL_START"), menu.stato.text);

		// Level 1 needs 15 challenges gained on level 0; ones gained on level 1 do not count.
		var codes = BonusList.ItemsForLevel(0).Keys.Take(15).ToArray();
		Raise(0, codes.Take(14));
		Raise(1, codes.Skip(14));
		Player.Type("click LevelMenu Next");
		Assert.True(menu.lockImage.activeSelf);
		Assert.Equal(Text("LEVEL_LOCK", 15), menu.stato.text);
		Assert.Equal(Language.Get("UNLOCK"), menu.StartButton.text);
		Assert.Equal(0, Setups.LastLevelIndex);

		// A locked level offers the level pack instead of starting.
		Player.Type("click LevelMenu StartLevel", "run 0.1");
		var popup = Find<RealShopPopup>();
		Assert.True(popup.gameObject.activeSelf);
		Assert.Same(IAPManager.instance.LevelPack, popup.targetItem);
		Assert.True(menu != null, "the menu is still there");
		Player.Type("click RealShopPopup Close", "click LevelMenu Prev");
		Assert.Equal(Text("LEVEL_STAT_PRE", 14, 15), menu.stato.text);

		// The 15th on level 0 opens level 1, which shows its own one out of 18.
		Raise(0, codes.Skip(14));
		Player.Type("click LevelMenu Next");
		Assert.False(menu.lockImage.activeSelf);
		Assert.Equal(Language.Get("START"), menu.StartButton.text);
		Assert.Equal(Text("LEVEL_STAT_PRE", 1, 18), menu.stato.text);
		Player.Type("click LevelMenu Prev");
		Assert.Equal(Text("LEVEL_STAT_POST", 15), menu.stato.text);

		// Level 2 needs 18 on level 1, unless the pack is bought through the popup.
		Player.Type("click LevelMenu Next", "click LevelMenu Next");
		Assert.True(menu.lockImage.activeSelf);
		Assert.Equal(Text("LEVEL_LOCK", 18), menu.stato.text);
		Player.Type("click LevelMenu StartLevel", "click RealShopPopup Buy");
		Assert.True(menu.lockImage.activeSelf);
		Billing.Grant("levelpack");
		Player.Type("click RealShopPopup Buy");
		Assert.False(popup.gameObject.activeSelf);
		Assert.False(menu.lockImage.activeSelf);
		Assert.Equal(Language.Get("LEVEL_STAT_NEW"), menu.stato.text);
		Assert.Equal(0, Setups.LastLevelIndex);
		Player.Type("click LevelMenu StartLevel", "run 0.1");
		Assert.True(menu == null && GameMenuManager.instance != null, "the level is loaded");
		Assert.Equal(2, Setups.LastLevelIndex);
	}

	[Fact]
	public void Continue_cost_doubles_per_cause_and_the_pack_makes_the_first_free_then_halves_it()
	{
		Player.Start();
		Setups.Coins = 1000;
		PlayerPrefs.SetInt("SHOW_CONTINUE", 2);
		Player.Type("run 4", "click MainMenuManager StartGame", "run 1");
		var menu = GameMenuManager.instance;
		Assert.NotNull(menu);

		// A challenge gained in the ride is paid into the ride's coins, and the game over adds them.
		var bonus = BonusList.Items[BonusList.CLOSE_CALL];
		BonusList.RaiseBonus(BonusList.CLOSE_CALL);
		Assert.Equal(bonus.coinsGained, menu.currentCoins);
		Assert.Equal(1000, Setups.Coins);
		int coins = 1000 + bonus.coinsGained;

		Action<BikerController.GameOverCause, string> over = (cause, shown) =>
		{
			menu.GameEnd(500, cause);
			Assert.True(menu.ContinueMenu.activeSelf);
			Assert.Equal(coins, Setups.Coins);
			Assert.Equal(cause == BikerController.GameOverCause.Crash, menu.medipackIcon.gameObject.activeSelf);
			Assert.Equal(shown, menu.MedipackCostText.text);
		};
		Action<int> resume = cost =>
		{
			menu.ResumeGame();
			coins -= cost;
			Assert.Equal(coins, Setups.Coins);
			Assert.Equal(0, menu.currentCoins);
			Assert.False(menu.realShopMenu.activeSelf);
		};
		var crash = BikerController.GameOverCause.Crash;
		var noFuel = BikerController.GameOverCause.NoFuel;

		over(crash, "100 ?"); resume(100);
		over(crash, "200 ?"); resume(200);
		over(noFuel, "100 ?"); resume(100);
		over(crash, "400 ?"); resume(400);

		// Short of coins, the continue offers the pack of the cause; bought, the price halves.
		over(crash, "800 ?");
		menu.ResumeGame();
		Assert.True(menu.realShopMenu.activeSelf);
		Assert.Same(IAPManager.instance.MediPack, menu.realShopMenu.GetComponent<RealShopPopup>().targetItem);
		Assert.Equal(coins, Setups.Coins);
		Billing.Grant("medipack");
		Player.Type("click Shop Buy");
		Assert.False(menu.realShopMenu.activeSelf);
		Assert.Equal("200 ?", menu.MedipackCostText.text);
		resume(200);

		over(noFuel, "200 ?");
		menu.ResumeGame();
		Assert.Same(IAPManager.instance.FuelPack, menu.realShopMenu.GetComponent<RealShopPopup>().targetItem);
		Player.Type("click Shop Close");

		// With the fuel pack the first no-fuel continue is free, then 50, 100.
		Player.Start();
		Billing.Grant("fuelpack");
		Setups.Coins = 1000;
		PlayerPrefs.SetInt("SHOW_CONTINUE", 2);
		Player.Type("run 4", "click MainMenuManager StartGame", "run 1");
		menu = GameMenuManager.instance;
		coins = 1000;
		over(noFuel, Language.Get("CONTINUE")); resume(0);
		over(noFuel, "50 ?"); resume(50);
		over(noFuel, "100 ?"); resume(100);
		over(crash, "100 ?"); resume(100);
	}

	[Fact]
	public void BonusList_lists_each_level_its_own_challenges_and_looks_codes_up()
	{
		Engine.Reset();
		// Each code constant is the key of its challenge.
		var codes = typeof(BonusList).GetFields().Where(f => f.IsLiteral && f.FieldType == typeof(string)).Select(f => (string)f.GetValue(null)).ToArray();
		Assert.Equal(codes.Length, BonusList.Items.Count);
		Assert.All(codes, code => Assert.Contains(code, BonusList.Items.Keys));
		var level0 = BonusList.ItemsForLevel(0);
		var level1 = BonusList.ItemsForLevel(1);
		var everyLevel = BonusList.ItemsForLevel(-1);
		Assert.DoesNotContain(BonusList.METER_2K_RAIN, level0.Keys);
		Assert.Contains(BonusList.METER_2K_RAIN, level1.Keys);
		Assert.DoesNotContain(BonusList.METER_2K_TRAFFIC, level1.Keys);
		Assert.Contains(BonusList.METER_2K_TRAFFIC, BonusList.ItemsForLevel(2).Keys);
		Assert.Contains(BonusList.METER_2K_DARKNESS, BonusList.ItemsForLevel(3).Keys);
		Assert.Equal(everyLevel.Count, level0.Count);
		Assert.Equal(everyLevel.Count + 1, level1.Count);
		// The garage challenges belong to no level.
		foreach (var level in new[] { level0, level1, everyLevel })
		{
			Assert.DoesNotContain(BonusList.POWERED, level.Keys);
			Assert.DoesNotContain(BonusList.MOTOBIKES, level.Keys);
		}
		Setups.LastLevelIndex = 1;
		Assert.Equal(level1.Keys.OrderBy(k => k), BonusList.ItemsForCurrentLevel.Keys.OrderBy(k => k));
		Assert.Same(BonusList.Items[BonusList.SKID], BonusList.ItemsForCurrentLevel[BonusList.SKID]);

		// Raising goes by code; unknown codes raise nothing and read as not gained.
		Setups.Coins = 0;
		Assert.False(BonusList.GainedBonus(BonusList.SKID));
		BonusList.RaiseBonus("BONUSNOSUCHTHING");
		Assert.False(BonusList.GainedBonus("BONUSNOSUCHTHING"));
		Assert.Equal(0, Setups.Coins);
		BonusList.RaiseBonus(BonusList.SKID);
		Assert.True(BonusList.GainedBonus(BonusList.SKID));
		Assert.False(BonusList.GainedBonus(BonusList.SPEED));
	}

	[Fact]
	public void Bonus_is_recorded_and_paid_once_per_level_into_the_coins_in_the_menu()
	{
		Engine.Reset();
		var bonus = BonusList.Items[BonusList.CLOSE_CALLx3];
		Assert.True(bonus.coinsGained > 0);
		Setups.Coins = 7;
		Setups.LastLevelIndex = 2;
		Assert.False(bonus.gained);
		bonus.Raised();
		bonus.Raised();
		Assert.Equal(7 + bonus.coinsGained, Setups.Coins);
		Assert.True(bonus.gained);
		Assert.True(bonus.GainedForLevel(2));
		Assert.False(bonus.GainedForLevel(0));

		// Another level pays it again, and keeps its own record.
		Setups.LastLevelIndex = 0;
		bonus.Raised();
		Assert.Equal(7 + 2 * bonus.coinsGained, Setups.Coins);
		Assert.True(bonus.GainedForLevel(0));
		Assert.False(bonus.GainedForLevel(1));
		Assert.False(BonusList.Items[BonusList.CLOSE_CALLx4].gained);
	}

	[Fact]
	public void NMPrefs_flags_flip_count_and_keep_their_defaults()
	{
		Engine.Reset();
		Assert.Equal(new[] { true, false, true, false }, Enumerable.Range(0, 4).Select(i => NMPrefs.PingPong("A")).ToArray());
		Assert.True(NMPrefs.PingPong("B"));
		Assert.True(NMPrefs.GetBool("A", false));
		Assert.False(NMPrefs.GetBool("B", true));

		Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => NMPrefs.First("C", 3)).ToArray());
		Assert.True(NMPrefs.FirstTime("D"));
		Assert.False(NMPrefs.FirstTime("D"));
		Assert.True(NMPrefs.FirstTime("E"));

		Assert.True(NMPrefs.GetBool("F", true));
		Assert.False(NMPrefs.GetBool("F", false));
		NMPrefs.SetBool("F", true);
		Assert.True(NMPrefs.GetBool("F", false));
		NMPrefs.SetBool("F", false);
		Assert.False(NMPrefs.GetBool("F", true));
		Assert.False(NMPrefs.PingPong("F"));
		Assert.True(NMPrefs.PingPong("F"));
	}

	[Fact]
	public void Setups_power_ups_and_coins_follow_the_levels_bought_and_the_real_money_items()
	{
		Engine.Reset();
		Billing.Clear();
		if (IAPManager.instance == null) IAPManager.instance = new IAPManager();
		try
		{
			Assert.Equal(35, Setups.Multiplier(35));
			Assert.Equal(10f, Setups.CurrentMagnetDuration);
			Assert.Equal(5f, Setups.CurrentPowerUpFuelQuantity);
			Setups.PowerUpMagnetLevel = 2;
			Setups.PowerUpShieldLevel = 3;
			Setups.PowerUpFuelLevel = 1;
			Setups.PowerUpNitroLevel = 4;
			Action bought = () =>
			{
				Assert.Equal(new[] { 2, 3, 1, 4 }, new[] { Setups.PowerUpMagnetLevel, Setups.PowerUpShieldLevel, Setups.PowerUpFuelLevel, Setups.PowerUpNitroLevel });
				Assert.Equal(new[] { 14f, 16f, 6f, 15f }, new[] { Setups.CurrentMagnetDuration, Setups.CurrentShieldDuration, Setups.CurrentPowerUpFuelQuantity, Setups.CurrentPowerUpNitroQuantity });
			};
			bought();

			Billing.Grant("allpowerup");
			Assert.Equal(new[] { 4, 4, 4, 4 }, new[] { Setups.PowerUpMagnetLevel, Setups.PowerUpShieldLevel, Setups.PowerUpFuelLevel, Setups.PowerUpNitroLevel });
			Assert.Equal(new[] { 20f, 20f, 15f, 15f }, new[] { Setups.CurrentMagnetDuration, Setups.CurrentShieldDuration, Setups.CurrentPowerUpFuelQuantity, Setups.CurrentPowerUpNitroQuantity });
			Assert.Equal(35, Setups.Multiplier(35));
			Billing.Grant("coinsx2");
			Assert.Equal(70, Setups.Multiplier(35));

			// Asked of the billing service each time: without the items the levels bought are back.
			Billing.Clear();
			bought();
			Assert.Equal(35, Setups.Multiplier(35));
		}
		finally
		{
			Billing.Clear();
		}
	}

	[Fact]
	public void PowerupState_runs_out_with_game_time_and_blinks_faster_near_the_end()
	{
		Engine.Reset();
		var state = new PowerupState(0.5f);
		for (int frame = 1; frame < 30; frame++)
		{
			Engine.Step();
			Assert.True(state.Consume(), "frame " + frame);
		}
		Assert.Equal(0.5f - 29f / 60f, state.residualTime, 4);
		// Paused game time does not use it up.
		Time.timeScale = 0;
		Engine.Step();
		Assert.True(state.Consume());
		Assert.Equal(0.5f - 29f / 60f, state.residualTime, 4);
		Time.timeScale = 1;
		Engine.Step();
		state.Consume();
		Engine.Step();
		Assert.False(state.Consume());

		// Shown steadily from 5 s up; below, on and off by halves of 0.5, 0.25 and 0.125 s periods.
		foreach (float t in new[] { 5f, 5.1f, 5.37f, 8f, 30f })
			Assert.True(new PowerupState(t).iconState(), t + " s");
		var bands = new[] { Tuple.Create(3f, 5f, 0.5f), Tuple.Create(2f, 3f, 0.25f), Tuple.Create(0f, 2f, 0.125f) };
		foreach (var band in bands)
		{
			float period = band.Item3;
			var icon = new PowerupState(0);
			Func<float, bool> at = t => { icon.residualTime = t; return icon.iconState(); };
			for (float t = band.Item1 + period / 8; t + period < band.Item2; t += period / 4)
			{
				Assert.NotEqual(at(t), at(t + period / 2));
				Assert.Equal(at(t), at(t + period));
			}
		}
	}

	[Fact]
	public void Serializator_keeps_13_ints_in_52_bytes_and_refuses_short_data()
	{
		var stats = new Serializator {
			GameTotal = 1, Coins = -2, LastRecordTotal = 3, LastRecord = 4, BestPerfectGame = 5, VehiclesSweepedTotal = 6,
			VehiclesCrashTotal = 7, NoFuelTotal = 8, CrashTotal = 9, Fuel = 10, Nitro = 11, Magnet = 12, Shield = int.MaxValue };
		byte[] data = stats.toByteArray();
		Assert.Equal(52, data.Length);
		Assert.Equal(-2, BitConverter.ToInt32(data, 4));
		Assert.Equal(int.MaxValue, BitConverter.ToInt32(data, 48));

		var read = Serializator.fromByteArray(data.Concat(new byte[] { 9, 9, 9 }).ToArray());
		var fields = typeof(Serializator).GetFields();
		Assert.Equal(13, fields.Length);
		foreach (var field in fields)
			Assert.Equal(field.GetValue(stats), field.GetValue(read));

		Assert.Throws<EndOfStreamException>(() => Serializator.fromByteArray(data.Take(51).ToArray()));
		Assert.Throws<EndOfStreamException>(() => Serializator.fromByteArray(new byte[0]));
	}

	[Fact]
	public void Every_key_the_scripts_ask_Language_for_has_a_text()
	{
		var folder = new DirectoryInfo(AppContext.BaseDirectory);
		while (folder != null && !File.Exists(Path.Combine(folder.FullName, "src", "Language.cs")))
			folder = folder.Parent;
		Assert.NotNull(folder);

		var keys = new SortedSet<string>();
		foreach (var file in Directory.GetFiles(Path.Combine(folder.FullName, "src"), "*.cs"))
			foreach (Match match in Regex.Matches(File.ReadAllText(file), @"Language\.Get\s*\(\s*""([^""]+)""\s*\)"))
				keys.Add(match.Groups[1].Value);
		Assert.True(keys.Count > 100, "found " + keys.Count + " keys");
		// And the ones built at run time: the level titles and the power-up pages.
		for (int i = 0; i < 6; i++) keys.Add("LEVEL" + i);
		for (int i = 0; i < 4; i++) keys.Add("POWERUPTITLE" + i);
		// A missing key reads as itself; some texts are their key, so those must be in the strings.
		var written = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Strings.txt"))
			.Select(line => line.Split('=')[0]).ToHashSet();
		var missing = keys.Where(key => Language.Get(key) == key && !written.Contains(key)).ToArray();
		Assert.True(missing.Length == 0, "no text for " + string.Join(", ", missing));

		for (int i = 0; i < 4; i++)
			Assert.Contains("{0}", Language.Get("POWERUPDESCRIPTION" + i));
	}
}
