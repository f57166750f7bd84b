/*
 * Drives a started game through GameHost commands and direct calls into AdsManager, SpinCounter
 * and AdsRate, then checks coins, PlayerPrefs, screen text and what the game wrote to the console.
 * Start gives each test a fresh temporary prefs file, so the player begins with 5 coins. Tests
 * that need the ads server call Serve before Start, which maps otherapps.example to a local
 * listener. Dispose undoes what the constructor and Serve set up: the console writers, the host
 * mapping, CustomAdsHandlar.active, the server and the prefs file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Jobs 5, 15, 17-19: the buy-coins window, the shop, the game's own ads, the ad networks, the daily ad settings.
[Collection("engine")]
public class AdsJobsTests : IDisposable
{
	/// <summary>
	/// The daily settings the local server hands out; the asserts on lobby_interstitial,
	/// daily_rewarded_limit, rewarded_prize, spin_ad and the stored ad-weight strings trace back to
	/// these values, and the two url links are what the OpenURL asserts look for.
	/// </summary>
	const string Settings = "{\"preferences\":{\"lobby_interstitial\":1,\"interstitial_on_open\":true,\"daily_rewarded_limit\":4,\"rewarded_prize\":500,\"spin_ad\":3,"
		+ "\"static_ads\":{\"admob_rate\":100},\"video_ads\":{},\"rewarded_video_ads\":{\"applovin_rate\":100}},"
		+ "\"banner\":{\"image\":\"http://otherapps.example/b.png\",\"url\":\"http://ads.example/banner\"},"
		+ "\"interstitial\":{\"image\":\"http://otherapps.example/i.png\",\"url\":\"http://ads.example/inter\"}}";

	/// <summary>
	/// log takes Console.Error, where the "Not paid", "Call Advertisers" and AdMob banner lines are
	/// checked, while output takes Console.Out, where the OpenURL lines are checked.
	/// </summary>
	readonly StringWriter log = new StringWriter(), output = new StringWriter();
	readonly TextWriter oldError = Console.Error, oldOut = Console.Out;
	HttpListener server;
	string prefs;
	/// <summary>
	/// Path and query of every request the server received; it is locked because the listener loop
	/// fills it from another thread while the test reads it.
	/// </summary>
	readonly List<string> asked = new List<string>();

	public AdsJobsTests()
	{
		Console.SetError(log);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetError(oldError);
		Console.SetOut(oldOut);
		Simulation.HostMap.Remove("otherapps.example");
		CustomAdsHandlar.active = false;
		if (server != null) server.Close();
		if (prefs != null) File.Delete(prefs);
	}

	// The ads server on 127.0.0.1 at a free port, reached through the host-name setting.
	void Serve()
	{
		server = Game.Serve("otherapps.example");
		Task.Run(async () =>
		{
			while (server.IsListening)
			{
				HttpListenerContext c = await server.GetContextAsync();
				lock (asked) asked.Add(c.Request.Url.PathAndQuery);
				// Only /ads2.json gets the settings JSON; every other path, such as the banner and
				// interstitial images, gets Game.Png.
				byte[] body = c.Request.Url.AbsolutePath == "/ads2.json" ? Encoding.UTF8.GetBytes(Settings) : Game.Png;
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}
		});
	}

	// A player with 5 coins, no bonus due, and the daily ad settings due in resetDays.
	void Start(string ints = "", int resetDays = 1)
	{
		prefs = Path.GetTempFileName();
		// next_bonus_time lies three hours ahead, so no bonus is paid. avalible_rewarded_time lies
		// resetDays ahead, so -1 makes the daily settings already due. Both dates are stored as
		// DateTime.ToBinary text, which the daily-settings test parses back with
		// DateTime.FromBinary.
		File.WriteAllText(prefs, "{\"ints\":{" + ints + "},\"floats\":{\"coins\":5},\"strings\":{\"first_enter\":\"0\",\"next_bonus_time\":\"" + DateTime.Now.AddHours(3).ToBinary()
			+ "\",\"avalible_rewarded_time\":\"" + DateTime.Now.AddDays(resetDays).ToBinary() + "\"}}");
		Game.Start(prefs);
		// One wait lets the start-up frame run, and with it any settings request that is due.
		Game.Run("wait 1");
	}

	/// <summary>
	/// Writes the field first when value is not null, then returns its current value; null can
	/// therefore never be written, and an unknown name leaves f null and throws.
	/// </summary>
	static object Static(Type t, string name, object value = null)
	{
		FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
		if (value != null) f.SetValue(null, value);
		return f.GetValue(null);
	}

	static List<AdsRate.Advertisers> Pool(string name)
	{
		return (List<AdsRate.Advertisers>)Static(typeof(AdsManager), name);
	}

	static bool Locked()
	{
		// Single throws unless exactly one Window_BuyCoins exists; the watch button counts as
		// locked when the locker's collider is disabled.
		return !UnityEngine.Object.FindObjectsOfType(typeof(Window_BuyCoins)).Cast<Window_BuyCoins>().Single().watchVideoLocker._collider.enabled;
	}

	[Fact]
	public void ShortOfCoinsTheWindowPaysAWatchedAdAndTheStoreAnswersUnpaid()
	{
		Start();
		Game.Run("send SpinButton OnClick");
		Assert.Contains("wnd_add_found", GameHost.Screen());
		Assert.Contains("watch a video for 2000 coins", GameHost.Screen());
		// Buying only asks the store, which answers unpaid, so coins stay at 5. A watched ad then
		// pays 2000 (5 becomes 2005), closes the window and counts one view.
		Game.Run("send wnd_add_found on_button_buy;wait 1");
		Assert.Equal(5, Game.Coins);
		Assert.Contains("Not paid: money_2", log.ToString());
		Game.Run("send wnd_add_found on_button_watch;wait 1");
		Assert.Equal(2005, Game.Coins);
		Assert.DoesNotContain("wnd_add_found", GameHost.Screen());
		Assert.Equal(1, PlayerPrefs.GetInt("timesview"));
	}

	[Fact]
	public void WatchLocksPastTheDailyLimitAndWithNoAdLoaded()
	{
		// One view is already used against a limit of 1, so the watch button locks and no coins
		// are paid.
		Start("\"daily_rewarded_limit\":1,\"timesview\":1");
		Game.Run("send SpinButton OnClick;send wnd_add_found on_button_watch;wait 1");
		Assert.True(Locked());
		Assert.Equal(5, Game.Coins);
		// With views reset the button opens again, but the emptied rewarded pool leaves no ad to
		// show, so watching locks it once more.
		PlayerPrefs.SetInt("timesview", 0);
		AdsManager.remainingRewardedVideoAdvertisers.Clear();
		Game.Run("send wnd_add_found hide;wait 1;send SpinButton OnClick");
		Assert.False(Locked());
		Game.Run("send wnd_add_found on_button_watch;wait 1");
		Assert.True(Locked());
		Assert.Equal(5, Game.Coins);
	}

	[Fact]
	public void RewardedViewsOfEachNetworkPayOnceAndAPlainVungleViewPaysNothing()
	{
		Start();
		// Each rewarded view pays 2000, so coins go 5, 2005, 4005, 6005. The assert below shows
		// Chartboost and Applovin leave the remaining pool once shown, while Vungle stays in it.
		foreach (AdsRate.Advertisers network in new[] { AdsRate.Advertisers.Chartboost, AdsRate.Advertisers.Applovin, AdsRate.Advertisers.Vungle })
		{
			AdsManager.remainingRewardedVideoAdvertisers.Clear();
			AdsManager.remainingRewardedVideoAdvertisers.Add(network);
			float before = Game.Coins;
			AdsManager.ShowRewardedVideo();
			Assert.Equal(network == AdsRate.Advertisers.Vungle, AdsManager.remainingRewardedVideoAdvertisers.Contains(network));
			Game.Run("wait 1");
			Assert.Equal(before + 2000, Game.Coins);
		}
		// A plain video through Vungle pays nothing: coins stay at 6005, and only the three
		// rewarded views are counted.
		Pool("remainingVideoAdvertisers").Clear();
		Pool("remainingVideoAdvertisers").Add(AdsRate.Advertisers.Vungle);
		AdsManager.ShowVideo();
		Game.Run("wait 1");
		Assert.Equal(6005, Game.Coins);
		Assert.Equal(3, PlayerPrefs.GetInt("timesview"));
	}

	[Fact]
	public void ShopBuysAskTheStoreUnpaidAndOnlyASucceededPurchaseGrants()
	{
		Start();
		Game.Run("send slots on_shop;send wnd_shop buy_wild;send wnd_shop buy_scatter;send \"Button (buy)_2\" on_click;send OpenIABEventManager OnPurchaseSucceeded {\"sku\":\"pack_2\"};wait 1");
		Assert.Contains("Not paid: wild", log.ToString());
		Assert.Contains("Not paid: pack_2", log.ToString());
		Assert.Equal(5, Game.Coins);
		Assert.Equal(0, World.player.get_extra_wild_count());
		GameObject store = GameObject.Find("OpenIABEventManager");
		// Each succeeded SKU now grants: wild, scatter and bonus counts reach 5, and the two coin
		// SKUs add 50000 between them.
		foreach (string sku in new[] { "wild", "scatter", "bonus", "money_2", "pack_3" })
		{
			store.SendMessage("OnPurchaseSucceeded", "{\"sku\":\"" + sku + "\"}");
		}
		Game.Run("wait 1");
		Assert.Contains("labelWildCount: 5", GameHost.Screen());
		Assert.Contains("labelScatterCount: 5", GameHost.Screen());
		Assert.Contains("labelBonusCount: 5", GameHost.Screen());
		Assert.Equal(5 + 20000 + 30000, Game.Coins);
	}

	[Fact]
	public void OwnAdsLoadAndEveryNSpinsTheInterstitialOpensItsLink()
	{
		Serve();
		Start();
		Assert.True(CustomAdsHandlar.active);
		Assert.Contains(asked, q => q.Contains("ad_type=custom"));
		PlayerPrefs.SetFloat("coins", 1000);
		// Setting spinNumber to spinAmount - 1 makes the next spin the Nth, which opens
		// wnd_banner.
		Static(typeof(SpinCounter), "spinNumber", (int)Static(typeof(SpinCounter), "spinAmount") - 1);
		Game.Run("send SpinButton OnClick;wait 10");
		Assert.True(WindowManager.contais_window(EGameWindow.wnd_banner));
		// Other windows may sit on top of the banner, so up to five of them are hidden until
		// wnd_banner is current.
		for (int i = 0; i < 5 && WindowManager.current_window.window_name != EGameWindow.wnd_banner; i++)
		{
			Game.Run("send " + WindowManager.current_window.window_name + " hide;wait 2");
		}
		Game.Run("send CustomBanner OnClick;send wnd_banner OnBannerClick;wait 1");
		Assert.Contains("OpenURL: http://ads.example/banner", output.ToString());
		Assert.Contains("OpenURL: http://ads.example/inter", output.ToString());
		Assert.DoesNotContain("wnd_banner", GameHost.Screen());
	}

	[Fact]
	public void SpinCounterOpensTheInterstitialOnTheNthSpinOnly()
	{
		Start();
		CustomAdsHandlar.active = true;
		// Starting the counter from 0, spins 1 to n - 1 open nothing and spin n opens the banner;
		// TOTAL_SPIN reaches n because the prefs start with no ints.
		int n = (int)Static(typeof(SpinCounter), "spinAmount");
		Static(typeof(SpinCounter), "spinNumber", 0);
		for (int i = 1; i < n; i++)
		{
			SpinCounter.AddSpin();
		}
		Assert.False(WindowManager.contais_window(EGameWindow.wnd_banner));
		SpinCounter.AddSpin();
		Assert.True(WindowManager.contais_window(EGameWindow.wnd_banner));
		Assert.Equal(n, PlayerPrefs.GetInt(Player.TOTAL_SPIN));
	}

	[Fact]
	public void DailySettingsAreFetchedIntoTheFieldsAndPlayerPrefsAndTheCounterIsReset()
	{
		Serve();
		// resetDays -1 makes the settings due, so apps_list is requested and the three stored
		// views are reset to 0.
		Start("\"timesview\":3", -1);
		Assert.Contains(asked, q => q.Contains("ad_type=apps_list"));
		Assert.Equal(0, PlayerPrefs.GetInt("timesview"));
		// After the fetch, the next due time lies more than 23 hours ahead.
		Assert.True(DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("avalible_rewarded_time"))) > DateTime.Now.AddHours(23));
		Assert.True(AdsManager.interstitialOnOpen);
		Assert.Equal(1, AdsManager.lobbyInterstitial);
		Assert.Equal(500, PlayerPrefs.GetInt("rewarded_prize"));
		Assert.Equal(3, PlayerPrefs.GetInt(Player.AD_EVERY_SPIN));
		Assert.Equal(4, PlayerPrefs.GetInt("daily_rewarded_limit"));
		Assert.Equal(1, PlayerPrefs.GetInt("interstitial_on_open"));
		Assert.Equal("{\"admob_rate\":100}", PlayerPrefs.GetString("static_ads"));
		Assert.Equal("{\"applovin_rate\":100}", PlayerPrefs.GetString("rewarded_video_ads"));
		// The stored weights pick AppLovin for a rewarded view and AdMob for the interstitial on the next opening.
		AdsManager.lobbyInterstitial = 0;
		// Restarting on the same prefs file brings lobbyInterstitial back from 0 to the stored 1.
		Game.Start(prefs);
		Game.Run("wait 1");
		Assert.Equal(1, AdsManager.lobbyInterstitial);
		Assert.Contains("Call Advertisers: Admob", log.ToString());
		AdsManager.ShowRewardedVideo();
		Assert.Contains("Call Advertisers:Applovin", log.ToString());
		Assert.DoesNotContain(AdsRate.Advertisers.Applovin, AdsManager.remainingRewardedVideoAdvertisers);
	}

	[Fact]
	public void UnreachableSettingsServerKeepsTheStoredSettingsAndADueDayIsNotRefetched()
	{
		// Without Serve the host is unmapped, so the request fails at once. The view counter is
		// still reset, but the stored prize of 700 is kept.
		Start("\"timesview\":3,\"rewarded_prize\":700", -1);
		Assert.Contains("Cannot resolve destination host", log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("timesview"));
		Assert.Equal(700, PlayerPrefs.GetInt("rewarded_prize"));
		// The failed day still set a future due time, so serving now and waiting a frame makes no
		// request and leaves the count of 2 alone.
		Serve();
		PlayerPrefs.SetInt("timesview", 2);
		Game.Run("wait 1");
		Assert.Empty(asked);
		Assert.Equal(2, PlayerPrefs.GetInt("timesview"));
	}

	[Fact]
	public void AdMobBannerShowsFromTheSecondWindowAndHidesAfterEach()
	{
		Start();
		// The shop is opened twice; the AdMob banner appears from the second opening.
		Game.Run("send slots on_shop;wait 1;send wnd_shop hide;wait 1;send slots on_shop;wait 1");
		Assert.Contains("AdMob banner shown", log.ToString());
		Game.Run("send wnd_shop hide;wait 1");
		// LastIndexOf compares the latest entries, so the banner must be hidden after it was last
		// shown.
		Assert.True(log.ToString().LastIndexOf("AdMob banner hidden") > log.ToString().LastIndexOf("AdMob banner shown"));
	}

	[Fact]
	public void WeightsOfNetworksWithNoAdGoToTheLoadedOnesInProportion()
	{
		// A fixed seed makes the 3000 picks repeat from run to run.
		UnityEngine.Random.InitState(7);
		AdsRate rate = new AdsRate(20, 30, 50, 0, 0, 0, 0, 0, 0);
		rate.CulculatePresenetByRemaining(new List<AdsRate.Advertisers> { AdsRate.Advertisers.Applovin, AdsRate.Advertisers.Chartboost, AdsRate.Advertisers.Vungle });
		List<AdsRate.Advertisers> picks = Enumerable.Range(0, 3000).Select(i => rate.GetRandomAdvertiser()).ToList();
		Assert.Equal(2, picks.Distinct().Count());
		Assert.DoesNotContain(AdsRate.Advertisers.Admob, picks);
		// Applovin's share must fall between 34% and 42% of 3000 picks, that is 1020 to 1260.
		Assert.InRange(picks.Count(a => a == AdsRate.Advertisers.Applovin), 3000 * 0.34, 3000 * 0.42);
		AdsRate none = new AdsRate(100, 0, 0, 0, 0, 0, 0, 0, 0);
		// With only Vungle remaining and the only nonzero weight given as the first argument, the
		// pick falls back to DirectAds.
		none.CulculatePresenetByRemaining(new List<AdsRate.Advertisers> { AdsRate.Advertisers.Vungle });
		Assert.Equal(AdsRate.Advertisers.DirectAds, none.GetRandomAdvertiser());
	}
}
