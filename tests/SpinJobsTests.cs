/*
 * Drives the whole game as a player would: Game.Start boots it and Game.Run plays text commands
 * such as "wait", "send object method" and "mouse". The assertions read Game.Coins, PlayerPrefs,
 * static flags and GameHost.Screen's printout. Random.InitState right before a spin fixes its
 * outcome, so a seed picks a plain win, a big win, a bonus or a bar mix. After a start most tests
 * wait three to four seconds, which lets the first start's bonus by timer and its window pass
 * before the slot is touched.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SpinJobsTests
{
	// The text of a label on the printed screen, by its path under the anchor.
	static string Label(string path)
	{
		// Label lines are printed as two spaces, the path, ": " and the text. The Substring skips
		// those path.Length + 4 characters, and a label that is not shown gives null.
		string line = GameHost.Screen().Split('\n').FirstOrDefault(l => l.StartsWith("  " + path + ": "));
		return line == null ? null : line.Substring(path.Length + 4);
	}

	static void WaitUntil(System.Func<bool> done)
	{
		// Gives up after 300 steps of 0.1 s, that is 30 s of game time, without failing; the
		// caller's next assertion then reports the failure.
		for (int i = 0; i < 300 && !done(); i++)
		{
			Game.Run("wait 0.1");
		}
	}

	[Fact]
	public void StartPaysTheDueBonusAndASecondStartKeepsTheCoins()
	{
		// A fresh temporary path with no file behind it, so the first start behaves as a new
		// player and the second start reads what the first one saved.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Game.Start(prefs);
		Assert.Contains("SPIN", GameHost.Screen());
		Assert.Equal(1000, Game.Coins);
		Assert.True(((ScreenSlots)ScreenManager.get_current_screen()).tutorial.activeSelf);
		Game.Run("wait 2");
		// The bonus by timer on a first start pays 4000 and opens its window.
		Assert.Equal(1000 + 4000, Game.Coins);
		Assert.Contains("wnd_bonus_by_timer", GameHost.Screen());
		Assert.NotNull(GameObject.Find("OpenIAB"));
		Assert.NotNull(GameObject.Find("AdsManager"));
		Game.Start(prefs);
		Game.Run("wait 2");
		// Still 5000 after the second start: the bonus is not paid again and the tutorial is not
		// shown again.
		Assert.Equal(5000, Game.Coins);
		Assert.False(((ScreenSlots)ScreenManager.get_current_screen()).tutorial.activeSelf);
		File.Delete(prefs);
	}

	[Fact]
	public void SpinTakesBetTimesLinesStopsTheReelsInTurnAndShowsEachWonLine()
	{
		Game.Start();
		Game.Run("wait 3");
		List<int> stops = new List<int>();
		// Records each reel's id as it stops, to check that they stop in order 0 to 4.
		UIBaraban.OnBarababanStop += b => stops.Add(b.id);
		float before = Game.Coins;
		Random.InitState(2);
		Game.Run("send SpinButton OnClick");
		Assert.True(UISlotController.isPlaying);
		// The stake is taken on the click: bet 1 on all 9 lines.
		Assert.Equal(before - 9, Game.Coins);
		Game.Run("wait 5");
		Assert.False(UISlotController.isPlaying);
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, stops);
		Assert.Equal(before - 9 + 10, Game.Coins);
		Assert.Equal("10", Label("slots/Win/label_win_coins"));
		List<UILabel> shown = new List<UILabel>();
		// Polls for 8 s of game time and collects each WON_LABEL once; the first five should add
		// up to the win of 10.
		for (int i = 0; i < 80; i++)
		{
			shown.AddRange(Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Where(l => l.name == "WON_LABEL" && !shown.Contains(l)));
			Game.Run("wait 0.1");
		}
		Assert.Equal(10, shown.Take(5).Sum(l => float.Parse(l.text)));
	}

	[Fact]
	public void AStopTapStopsTheReelsSooner()
	{
		Game.Start();
		Game.Run("wait 3");
		Random.InitState(2);
		Game.Run("send SpinButton OnClick;wait 0.5");
		Assert.Equal("STOP", Label("slots/SpinButton/labelSpin"));
		Game.Run("send SpinButton OnClick;wait 2");
		Assert.False(UISlotController.isPlaying);
		Assert.Equal("SPIN", Label("slots/SpinButton/labelSpin"));
	}

	[Fact]
	public void HoldingSpinSpinsAgainAndAgainWithBetAndLinesLockedUntilATap()
	{
		Game.Start();
		Game.Run("wait 4");
		Random.InitState(5);
		// Holding the spin button for 1.2 s switches on auto spin.
		Game.Run("send SpinButton OnPress true;wait 1.2;send SpinButton OnPress false");
		Assert.Equal("AUTO", Label("slots/AutoSpinButton/labelAuto"));
		int spins = PlayerPrefs.GetInt(Player.TOTAL_SPIN);
		Game.Run("wait 10;send Bet on_button_bet;send Lines on_button_lines");
		Assert.True(PlayerPrefs.GetInt(Player.TOTAL_SPIN) >= spins + 2);
		// Bet and lines taps during auto spin are ignored, so the total stays at 9.
		Assert.Equal("9", Label("slots/Bet/labelBetTotal"));
		// A tap ends auto mode only while a spin is running, so the test first waits for the STOP
		// label.
		WaitUntil(() => Label("slots/SpinButton/labelSpin") == "STOP");
		Game.Run("send SpinButton OnClick;wait 3");
		Assert.False(UISpinButton.AutoMode);
		Assert.Null(Label("slots/AutoSpinButton/labelAuto"));
		Game.Run("wait 2;send Bet on_button_bet");
		Assert.False(UISlotController.isPlaying);
		Assert.Equal("18", Label("slots/Bet/labelBetTotal"));
	}

	[Fact]
	public void ShortOfCoinsTheSpinOpensTheBuyCoinsWindow()
	{
		Game.Start();
		Game.Run("wait 4");
		// Adds the difference, so the balance becomes exactly 5, below the stake of 9.
		World.player.update_monets(5 - Game.Coins);
		Game.Run("send SpinButton OnClick;wait 1");
		Assert.False(UISlotController.isPlaying);
		Assert.Equal(5, Game.Coins);
		Assert.Contains("windows: wnd_add_found", GameHost.Screen());
	}

	[Fact]
	public void BetStepsAndWrapsAndMaxBetSpinsAtTheHighestBetAndLines()
	{
		Game.Start();
		Game.Run("wait 4");
		List<string> totals = new List<string>();
		for (int i = 0; i < 5; i++)
		{
			Game.Run("send Bet on_button_bet");
			totals.Add(Label("slots/Bet/labelBetTotal"));
		}
		// With 9 lines the bet steps 2, 5, 10 and 20, then wraps back to 1; the total is bet × 9.
		Assert.Equal(new[] { "18", "45", "90", "180", "9" }, totals);
		// Steps the lines from 9 to 1, so the max bet also has to raise the lines back to 9 (180 =
		// 20 × 9).
		Game.Run("send Lines on_button_lines");
		float before = Game.Coins;
		Game.Run("send Bet on_button_bet_max");
		Assert.True(UISlotController.isPlaying);
		Assert.Equal(before - 180, Game.Coins);
		Assert.Equal("9", Label("slots/Lines/labelLinesCount"));
		Assert.Equal("180", Label("slots/Bet/labelBetTotal"));
	}

	[Fact]
	public void LinesStepAndWrapShowOnTheReelsAndSetTheStake()
	{
		Game.Start();
		// From the start's 9 lines a tap wraps to 1 and a second tap gives 2; with bet 1 the total
		// is 2.
		Game.Run("wait 4;send Lines on_button_lines");
		Assert.Equal("1", Label("slots/Lines/labelLinesCount"));
		Game.Run("send Lines on_button_lines");
		Assert.Equal("2", Label("slots/Lines/labelLinesCount"));
		Assert.Equal("2", Label("slots/Bet/labelBetTotal"));
		Assert.NotNull(GameObject.Find("Line_02").GetComponent<UILineRenderer>());
		float before = Game.Coins;
		Game.Run("send SpinButton OnClick");
		Assert.Equal(before - 2, Game.Coins);
	}

	[Theory]
	[InlineData(84, "wnd_big_win")]
	[InlineData(130, "wnd_mega_win")]
	public void BigAndMegaWinsOpenTheirWindowCountingUpTheWin(int seed, string window)
	{
		Game.Start();
		Game.Run("wait 4");
		Random.InitState(seed);
		Game.Run("send SpinButton OnClick;wait 5");
		Assert.Contains("windows: " + window, GameHost.Screen());
		string win = Label("slots/Win/label_win_coins");
		// The window's money label counts up to the won amount, and the window closes by itself
		// within 4 s.
		WaitUntil(() => Label(window + "/moneyLabel") == win);
		Assert.Equal(win, Label(window + "/moneyLabel"));
		Game.Run("wait 4");
		Assert.DoesNotContain(window, GameHost.Screen());
	}

	[Fact]
	public void ASmallerGoodWinShowsAFeedbackWord()
	{
		Game.Start();
		Game.Run("wait 4");
		Random.InitState(3);
		Game.Run("send SpinButton OnClick;wait 5");
		Assert.Equal("60", Label("slots/Win/label_win_coins"));
		Assert.NotNull(Label("slots/SlotController/feedbackLabel"));
		// An empty window list ends the printed line, so no win window opened for this 60.
		Assert.Contains("windows: \n", GameHost.Screen());
	}

	[Fact]
	public void BonusMarksTurnTheLaterReelsLongerAnimateAndQueueTheWheel()
	{
		Game.Start();
		Game.Run("wait 4");
		Random.InitState(207);
		// The bonus marks keep the later reels turning past 4.8 s; by 6.8 s they have all stopped.
		Game.Run("send SpinButton OnClick;wait 4.8");
		Assert.True(UISlotController.isPlaying);
		Game.Run("wait 2");
		Assert.False(UISlotController.isPlaying);
		Assert.Contains(Object.FindObjectsOfType(typeof(UISpriteAnimation)).Cast<UISpriteAnimation>(), a => a.namePrefix == "a_bonus_");
		Assert.Contains("windows: wnd_wheel_fortune", GameHost.Screen());
	}

	[Fact]
	public void PayoutZoomsAndHidesTheTutorialAndAFarPulledHandleSpins()
	{
		Game.Start();
		Game.Run("wait 4");
		ScreenSlots screen = (ScreenSlots)ScreenManager.get_current_screen();
		Transform payout = GameObject.Find("Payout").transform;
		Game.Run("send Payout OnPress true;wait 0.3");
		Assert.False(screen.tutorial.activeSelf);
		Assert.Equal(1.44f, payout.localScale.x, 2);
		Game.Run("send Payout OnPress false;wait 0.3");
		Assert.Equal(1f, payout.localScale.x, 2);
		// A pull of 20 pixels does not spin, while the pull of 250 pixels below does.
		Game.Run("mouse 500 400;send Handle OnPress true;mouse 500 380;send Handle OnPress false;wait 1");
		Assert.False(UISlotController.isPlaying);
		Game.Run("mouse 500 400;send Handle OnPress true;mouse 500 150;send Handle OnPress false");
		Assert.True(UISlotController.isPlaying);
	}

	[Fact]
	public void SlotModelSpinGivesAResultWithoutTheReels()
	{
		Simulation.ResourcesPath = Game.Resources;
		// With no controller instance, spin() works on the model alone and touches no reels on
		// screen.
		UISlotController.instance = null;
		SlotModel model = new SlotModel();
		Random.InitState(71);
		SpinResult result = model.spin(2, 9);
		Assert.Equal(60, result.CalculateWonResult());
		SpinResult.WonLineInfo line = Assert.Single(result.GetWonLines());
		Assert.True(line.anibar);
	}
}
