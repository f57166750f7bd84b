/*
 * Tests the windows: the wheel of fortune, the bonus by timer, settings, rate us, level up, help,
 * promo, the window queue and the back key. Most tests call Started(), which boots the game, waits
 * four seconds and requires that no window is open. They then act through Game.Run commands or by
 * calling WindowManager directly. xUnit builds a new instance for each test, so the constructor
 * sends Console output and errors into writers for that test alone; the tests search them for
 * OpenURL lines and exceptions. Dispose puts the console back and deletes every path listed in
 * cleanup. Windows() reads the third printed screen line, which names the open windows in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Jobs 10-14, 16 and 20: the wheel of fortune, the bonus by timer, settings, rate us, level up, help and promo, the window queue and the back key.
[Collection("engine")]
public class WindowJobsTests : IDisposable
{
	readonly StringWriter output = new StringWriter(), log = new StringWriter();
	readonly TextWriter oldOut = Console.Out, oldError = Console.Error;
	readonly List<string> cleanup = new List<string>();

	public WindowJobsTests()
	{
		Console.SetOut(output);
		Console.SetError(log);
	}

	public void Dispose()
	{
		Console.SetOut(oldOut);
		Console.SetError(oldError);
		// Directories are removed with their contents; any other path is deleted as a file.
		cleanup.ForEach(p => { if (Directory.Exists(p)) Directory.Delete(p, true); else File.Delete(p); });
	}

	static string Text(string label)
	{
		GameObject go = GameObject.Find(label);
		// GameObject.Find only sees active objects, so a label that is hidden reads as null.
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	static string Windows()
	{
		return GameHost.Screen().Split('\n')[2];
	}

	static void Started(string prefs = null)
	{
		Game.Start(prefs);
		Game.Run("wait 4");
		Assert.Equal("windows: ", Windows());
	}

	// The result's text names what was granted; the counter it names grows by that much.
	static int Granted(string text, Func<int>[] counters, int[] before)
	{
		// The first word is the amount and the last word picks the counter. For example, "500
		// coins" picks counter 0 and requires the coin balance to have grown by exactly 500.
		string[] w = text.Split(' ');
		int kind = Array.IndexOf(new[] { "coins", "crystals", "wild", "bonus", "scatter" }, w[w.Length - 1]);
		Assert.Equal(int.Parse(w[0]), counters[kind]() - before[kind]);
		return kind;
	}

	[Fact]
	public void WheelSpinsGrantsThePrizeItStopsOnAndOkClosesBoth()
	{
		Started();
		// Same order as the prize words in Granted, so a word's index selects its counter.
		Func<int>[] counters = { () => (int)Game.Coins, World.player.get_crystals_count, World.player.get_extra_wild_count, World.player.get_extra_bonus_count, World.player.get_extra_scatter_count };
		HashSet<int> kinds = new HashSet<int>();
		string[] names = { "coins", "coins", "crystals", "crystals" };
		// Twelve seeded spins, which together must reach all five kinds of prize.
		for (int seed = 0; seed < 12; seed++)
		{
			int[] before = counters.Select(c => c()).ToArray();
			UnityEngine.Random.InitState(seed);
			WindowManager.show_window(EGameWindow.wnd_wheel_fortune);
			Game.Run("wait 5");
			Assert.Equal("windows: wnd_wheel_fortune wnd_win_wheel_fortune", Windows());
			string text = Text("labelWinDescription");
			kinds.Add(Granted(text, counters, before));
			// The wheel has eight sectors of 45 degrees; for example, a z angle of 90 rounds to
			// sector 2, whose prize word is crystals. The result text must end with the word of
			// the sector the wheel stopped on.
			int sector = (int)Math.Round(GameObject.Find("wheel").transform.localEulerAngles.z % 360 / 45);
			Assert.EndsWith(new[] { "coins", "wild", "crystals", "bonus", "coins", "scatter", "coins", "crystals" }[sector], text);
			Game.Run("send wnd_win_wheel_fortune on_button_ok;wait 1");
			Assert.Equal("windows: ", Windows());
		}
		Assert.Equal(5, kinds.Count);
	}

	[Fact]
	public void WheelAgainTakesTenCrystalsAndSpinsAgainElseOpensTheGemsWindow()
	{
		Started();
		// Adds 15 crystals, so the 10 that a second spin costs are surely there.
		World.player.update_crystals_count(15);
		WindowManager.show_window(EGameWindow.wnd_wheel_fortune);
		UnityEngine.Random.InitState(1);
		Game.Run("wait 5");
		int crystals = World.player.get_crystals_count();
		// Spinning again charges 10 crystals, closes the result window and spins the wheel, which
		// then opens a new result.
		Game.Run("send wnd_win_wheel_fortune wheel_again;wait 1");
		Assert.Equal(crystals - 10, World.player.get_crystals_count());
		Assert.Equal("windows: wnd_wheel_fortune", Windows());
		Game.Run("wait 4");
		Assert.Equal("windows: wnd_wheel_fortune wnd_win_wheel_fortune", Windows());
		// Brings the crystals down to exactly 9, one short of the price; nothing is charged and
		// the gems window opens on top.
		World.player.update_crystals_count(9 - World.player.get_crystals_count());
		Game.Run("send wnd_win_wheel_fortune wheel_again;wait 1");
		Assert.Equal(9, World.player.get_crystals_count());
		Assert.Equal("windows: wnd_wheel_fortune wnd_win_wheel_fortune wnd_add_gems", Windows());
		// Back closes only the gems window, and ok then closes both wheel windows.
		Game.Run("back;wait 1;send wnd_win_wheel_fortune on_button_ok;wait 1");
		Assert.Equal("windows: ", Windows());
	}

	[Fact]
	public void BonusByTimerCountsDownPaysWhenReadyWithItsWindowAndRestarts()
	{
		Game.Start();
		// A start with no prefs path pays the first bonus within 1.1 s.
		Game.Run("wait 1.1");
		Assert.Equal(5000, Game.Coins);
		Game.Run("wait 1.5");
		Assert.Equal("4000", Text("labelBonus"));
		// The countdown restarts at three hours once the bonus is paid.
		Assert.StartsWith("02:59:", Text("labelTimer"));
		// A click before the timer is ready pays nothing and opens no window.
		Game.Run("send BonusButton OnClick;wait 3");
		Assert.Equal(5000, Game.Coins);
		Assert.Equal("windows: ", Windows());
		// Moving the saved time one second into the past makes the timer ready on the next frame.
		PlayerPrefs.SetString("next_bonus_time", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
		Game.Run("wait 0.1");
		Assert.Equal("READY", Text("labelTimer"));
		Game.Run("send BonusButton OnClick;wait 0.1");
		Assert.Equal(9000, Game.Coins);
		Assert.Equal("windows: wnd_bonus_by_timer", Windows());
		Assert.StartsWith("02:59:", Text("labelTimer"));
	}

	[Fact]
	public void TimerManagerTellsEachExpiryOnce()
	{
		Started();
		int expired = 0;
		TimerManager.OnTimerExpire += t => expired++;
		PlayerPrefs.SetString("next_bonus_time", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
		// A full second of frames with the time already past still reports a single expiry.
		Game.Run("wait 1");
		Assert.Equal(1, expired);
		// Resetting pushes the time back into the future, so the next expiry counts as a new one.
		World.player.reset_next_bonus_time();
		Game.Run("wait 1");
		PlayerPrefs.SetString("next_bonus_time", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
		Game.Run("wait 1");
		Assert.Equal(2, expired);
	}

	[Fact]
	public void SettingsSwitchMusicSoundAndTheHandleWhichARestartKeeps()
	{
		string prefs = Path.GetTempFileName();
		cleanup.Add(prefs);
		File.Delete(prefs);
		try
		{
			Started(prefs);
			// Switches the handle, music and sound off in the settings, then closes them with
			// back.
			Game.Run("send slots on_settings;wait 1;send checkboxHandle OnClick;send checkboxMusic OnClick;send checkboxSound OnClick;back;wait 1");
			Assert.Equal("windows: ", Windows());
			Assert.Null(GameObject.Find("Handle"));
			Assert.False(SoundManager.enable_music || SoundManager.enable_sound);
			Assert.Equal(0, PlayerPrefs.GetFloat("musicvul"));
			// A second start on the same prefs file must keep the handle hidden and its checkbox
			// cleared.
			Started(prefs);
			Assert.Null(GameObject.Find("Handle"));
			Game.Run("send slots on_settings;wait 1");
			Assert.False(GameObject.Find("checkboxHandle").GetComponent<UICheckbox>().isChecked);
			Game.Run("send checkboxHandle OnClick");
			Assert.NotNull(GameObject.Find("Handle"));
		}
		finally
		{
			// Music and sound switches are static, so they are switched back on for the tests that
			// follow.
			SoundManager.set_enable_music(true);
			SoundManager.set_enable_sound(true);
		}
	}

	[Fact]
	public void RateUsFollowsABigWinOnlyPastTheSpinTargetMovesItAndOpensTheStorePage()
	{
		Started();
		// Seed 84 gives a big win; with the spin count still low, no rate window follows it.
		UnityEngine.Random.InitState(84);
		Game.Run("send SpinButton OnClick;wait 5");
		Assert.Equal("windows: wnd_big_win", Windows());
		Game.Run("wait 10");
		Assert.Equal("windows: ", Windows());
		// Past the spin target, the same big win queues rate us, and the target moves on to 1000.
		PlayerPrefs.SetInt(Player.TOTAL_SPIN, 500);
		UnityEngine.Random.InitState(84);
		Game.Run("send SpinButton OnClick;wait 5");
		Assert.Equal("windows: wnd_big_win", Windows());
		Game.Run("wait 10");
		Assert.Equal("windows: wnd_rate_us", Windows());
		Assert.Equal(EGameWindow.wnd_rate_us, WindowManager.current_window.window_name);
		Assert.Equal(1000, PlayerPrefs.GetInt(Player.RATE_US_TARGET));
		Game.Run("send wnd_rate_us on_rate;wait 1");
		// On this platform OpenURL is printed to Console.Out, which the constructor captured.
		Assert.Contains("OpenURL: market://details?id=" + GameConfData.Instance.m_BundleAndroid, output.ToString());
		Assert.Equal("windows: ", Windows());
	}

	[Fact]
	public void LevelUpShowsTheNewLimitsAndPaysItsBonus()
	{
		Started();
		float coins = Game.Coins;
		WindowManager.show_window(EGameWindow.wnd_level_up);
		Game.Run("wait 1");
		// The level-up text states the limits that apply after the new level.
		Assert.Equal("Now you can play 9 lines with a bet up to 20!", Text("labelText"));
		Assert.Equal("+500 coins", Text("labelBonus"));
		Assert.Equal(coins + 500, Game.Coins);
	}

	[Fact]
	public void HelpClosesAndPromoPagesItsIconsAndPostsTheShowCount()
	{
		// A new directory under the temp path, used as the persistent data path that the promo
		// icons are read from.
		string icons = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		cleanup.Add(icons);
		string old = Simulation.PersistentDataPath;
		Simulation.PersistentDataPath = icons;
		// Game.Serve points the promo stats host at a local listener; the task returns the first
		// request's method, path and body.
		HttpListener server = Game.Serve("promo-stats.example");
		Task<string> posted = server.GetContextAsync().ContinueWith(t =>
		{
			string body = new StreamReader(t.Result.Request.InputStream).ReadToEnd();
			t.Result.Response.Close();
			return t.Result.Request.HttpMethod + " " + t.Result.Request.Url.AbsolutePath + " " + body;
		});
		try
		{
			Started();
			// Help closes on back; promo with no icons yet opens nothing.
			Game.Run("send slots on_help;wait 1;back;wait 1;send slots on_promo;wait 1");
			Assert.Equal("windows: ", Windows());
			for (int i = 0; i < 24; i++)
			{
				// Writes 24 icons, enough for two pages of items.
				File.WriteAllBytes(Path.Combine(PromoController.FullPath, "com.example.app" + i + ".png"), Game.Png);
			}
			Game.Run("send slots on_promo;wait 1");
			Assert.Equal("windows: wnd_promo", Windows());
			Assert.True(posted.Wait(5000));
			Assert.Equal("POST /ads/shown.json showCount=1&platform=Android&package=" + GameConfData.Instance.m_BundleAndroid, posted.Result);
			Assert.Equal(24, UnityEngine.Object.FindObjectsOfType(typeof(SimpleGame.PromoItem)).Length);
			// On the first page there is no left button; after RightPage there is no right button,
			// so 24 items fill exactly two pages.
			Assert.Null(GameObject.Find("ButtonLeft"));
			Game.Run("send wnd_promo RightPage;wait 1");
			Assert.Null(GameObject.Find("ButtonRight"));
			Assert.NotNull(GameObject.Find("ButtonLeft"));
			Game.Run("send Item(Clone) OnClick;back;wait 1");
			Assert.Contains("OpenURL: market://details?id=com.example.app", output.ToString());
			Assert.Equal("windows: ", Windows());
			Assert.DoesNotContain("Exception", log.ToString());
		}
		finally
		{
			server.Close();
			// Removes the host mapping and restores the data path, so later tests do not reach the
			// local listener.
			Simulation.HostMap.Remove("promo-stats.example");
			Simulation.PersistentDataPath = old;
		}
	}

	[Fact]
	public void WindowsWaitTheirTurnBackClosesTheCurrentOneThenEndsAutoSpinThenQuits()
	{
		Started();
		// Three windows are asked for, but only the first is shown; the others wait their turn.
		Game.Run("send slots on_help;send slots on_shop;send slots on_settings;wait 1");
		Assert.Equal("windows: wnd_help", Windows());
		Game.Run("back;wait 1");
		Assert.Equal("windows: wnd_shop", Windows());
		Game.Run("back;wait 1;back;wait 1");
		Assert.Equal("windows: ", Windows());
		// While auto spin runs, back ends it instead of quitting.
		Game.Run("send SpinButton OnPress true;wait 1.2;send SpinButton OnPress false;back");
		Assert.False(UISpinButton.AutoMode);
		Assert.False(Simulation.QuitRequested);
		// Once the spin has ended, back with no window open asks the game to quit.
		Game.Run("wait 5;back");
		Assert.True(Simulation.QuitRequested);
	}

	[Fact]
	public void QueueSortsByPriorityModalsStayOutsideItAndAMissingPrefabShowsNothing()
	{
		Started();
		bool emptied = false;
		// Adding to the list shows nothing until show_windows_list is called.
		WindowManager.add_window_to_show_list(EGameWindow.wnd_help);
		WindowManager.add_window_to_show_list(EGameWindow.wnd_shop);
		WindowManager.add_window_to_show_list(EGameWindow.wnd_settings);
		Assert.Null(WindowManager.current_window);
		WindowManager.show_windows_list(() => emptied = true);
		Game.Run("wait 1");
		// The shop comes first although it was added second, so the list is ordered by priority.
		Assert.Equal("windows: wnd_shop", Windows());
		WindowManager.show_modal_window(EGameWindow.wnd_add_gems);
		Game.Run("wait 1");
		// The modal is placed at a lower z than the current window.
		Assert.True(WindowManager.modal_window.transform.parent.localPosition.z < WindowManager.current_window.transform.localPosition.z);
		Game.Run("back;wait 1");
		Assert.Equal("windows: wnd_shop", Windows());
		// Closing the modal leaves all three queued windows in the list.
		Assert.Equal(3, WindowManager.count_window_in_list());
		// A window shown directly through WindowData goes past the list, and closing it leaves the
		// count at 3.
		new WindowData(EGameWindow.wnd_rate_us, null).show();
		Game.Run("wait 1;send wnd_rate_us hide;wait 1");
		Assert.Equal("windows: wnd_shop", Windows());
		Assert.Equal(3, WindowManager.count_window_in_list());
		Game.Run("send wnd_shop hide;wait 1;send wnd_settings hide;wait 1");
		Assert.Equal("windows: wnd_help", Windows());
		Assert.False(emptied);
		Game.Run("send wnd_help hide;wait 1");
		// The callback runs only when the last queued window, help, has closed.
		Assert.True(emptied);
		WindowData missing = new WindowData(EGameWindow.wnd_invalid, null);
		missing.show();
		// With no prefab behind wnd_invalid, show() leaves the transform null and opens no window.
		Assert.Null(missing.transform);
		Assert.Equal("windows: ", Windows());
	}

	[Fact]
	public void PlayerTellsBetLinesAndExtraMarksChangesWithTheirValues()
	{
		Started();
		List<string> told = new List<string>();
		Player.onPlayerBetChanged += (o, n) => told.Add("bet " + o + ">" + n);
		Player.onLinesCountUpdated += n => told.Add("lines " + n);
		Player.onExtraMarksCountChanged += (m, n) => told.Add(m + " " + n);
		// One bet tap goes from 1 to 2, and one lines tap wraps 9 to 1.
		Game.Run("send Bet on_button_bet;send Lines on_button_lines");
		World.player.update_extra_count(EExtraMarkType.wild, 5);
		World.player.update_extra_count(EExtraMarkType.wild, -2);
		// The extra-mark event reports the new total: 5, then 5 − 2 = 3.
		Assert.Equal(new[] { "bet 1>2", "lines 1", "wild 5", "wild 3" }, told);
	}
}
