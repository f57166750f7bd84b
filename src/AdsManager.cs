/*
 * Keeps three pools of ad networks that currently have an ad loaded (video, rewarded video and
 * static). Each SDK's load callback fills a pool, and a network is removed when its ad is shown.
 * ShowRewardedVideo, ShowStatic and ShowVideo each pick one network from their pool, weighted by
 * stored JSON rates when a config exists and uniformly otherwise, then call that SDK. Completed
 * rewarded views from Chartboost, AppLovin or an incentivized Vungle ad all end in RewardPlayer,
 * which closes the ad-found window and pays coins. Update checks a stored reset time every frame;
 * when it passes, the daily view counter is zeroed and loadJson fetches fresh settings into the
 * static fields and PlayerPrefs.
 */
using ChartboostSDK;
using GoogleMobileAds.Api;
using OnePF;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs keys; the calls below use matching string literals rather than these constants,
	/// so renaming a constant alone changes nothing.
	/// </summary>
	private const string TIMES_VIEW = "timesview";

	private const string AVALIBLE_REWARDED_TIME = "avalible_rewarded_time";

	private const string REWARDED_VIDEO_ADS = "rewarded_video_ads";

	private const string STATIC_ADS = "static_ads";

	private const string VIDEO_ADS = "video_ads";

	private const string LOBBY_INTERSTITIAL_CHANCE = "lobby_interstitial_chance";

	private const string LOBBY_INTERSTITIAL = "lobby_interstitial";

	private const string INTERSTITIAL_ON_OPEN = "interstitial_on_open";

	private const string DAILY_REWARDED_LIMIT = "daily_rewarded_limit";

	/// <summary>
	/// Read from GameConfData when this class is first touched, so that singleton must already be
	/// set up by then.
	/// </summary>
	private static readonly string ApplovinKey = GameConfData.Instance.m_AppLovinKey;

	private static readonly string admobUnitId = GameConfData.Instance.m_AndroidAdMobInter;

	private static readonly string vungleAppId = GameConfData.Instance.m_VungleAppId;

	/// <summary>
	/// Networks with a loaded non-rewarded video ad. Every add checks Contains first, so a network
	/// appears at most once and the uniform pick is not skewed.
	/// </summary>
	private static List<AdsRate.Advertisers> remainingVideoAdvertisers = new List<AdsRate.Advertisers>();

	/// <summary>
	/// Networks with a loaded rewarded video. ShowRewardedVideo locks the watch button when this is
	/// empty.
	/// </summary>
	public static List<AdsRate.Advertisers> remainingRewardedVideoAdvertisers = new List<AdsRate.Advertisers>();

	private static List<AdsRate.Advertisers> remainingStaticAdvertisers = new List<AdsRate.Advertisers>();

	private static InterstitialAd adMobInterstitial;

	/// <summary>
	/// Awake restores the stored value and loadJson replaces it with the downloaded one.
	/// </summary>
	public static int lobbyInterstitial;

	public static bool interstitialOnOpen;

	public static bool isOpen = false;

	/// <summary>
	/// Rewarded views allowed per day; 10 until a stored or downloaded value replaces it.
	/// </summary>
	private static int limitPerDay;

	/// <summary>
	/// Set by the Show method that started the Vungle ad: true for ShowRewardedVideo, false for
	/// ShowVideo. adFinished uses it to decide whether a completed view pays.
	/// </summary>
	private static bool incentivizedVungle;

	/// <summary>
	/// Only a cache of the stored reset time; Update reloads it from PlayerPrefs every frame.
	/// </summary>
	private DateTime nextRewoardAvalibleTime;

	private Action<bool> onAdPlayable;

	/// <summary>
	/// Weight tables for each ad kind. A serialized value of "{}" means no config, and the Show
	/// methods then pick uniformly.
	/// </summary>
	private static JSON rewardedVideoAds;

	private static JSON videoAds;

	private static JSON staticAds;

	public static AdsManager Instance;

	private void Awake()
	{
		Instance = this;
		// Restores the last downloaded settings so ads can be chosen before today's download
		// finishes; flags are stored as 1 or 0. These fields are null until this runs, so the Show
		// methods need Awake to have happened first.
		interstitialOnOpen = (PlayerPrefs.GetInt("interstitial_on_open", 0) == 1);
		lobbyInterstitial = PlayerPrefs.GetInt("lobby_interstitial", 0);
		limitPerDay = PlayerPrefs.GetInt("daily_rewarded_limit", 10);
		rewardedVideoAds = new JSON(PlayerPrefs.GetString("rewarded_video_ads", "{}"));
		videoAds = new JSON(PlayerPrefs.GetString("video_ads", "{}"));
		staticAds = new JSON(PlayerPrefs.GetString("static_ads", "{}"));
	}

	private void Start()
	{
		// Chartboost runs as a component on its own GameObject kept across scene loads.
		GameObject obj = new GameObject("Chartboost");
		obj.AddComponent<Chartboost>();
		UnityEngine.Object.DontDestroyOnLoad(obj);
		AppLovin.SetSdkKey(ApplovinKey);
		AppLovin.InitializeSdk();
		InitListeners();
	}

	private void InitListeners()
	{
		RequestInterstitial();
		Chartboost.didDismissRewardedVideo += onDismissRewardedVideo;
		Chartboost.didCompleteRewardedVideo += onCompleteRewardedVideo;
		Chartboost.didCacheRewardedVideo += onCacheRewardedVideo;
		Chartboost.didCacheInterstitial += onCacheInterstitial;
		Chartboost.didDismissInterstitial += onDismissInterstitial;
		// Handlers are attached before caching is requested, so the cache callbacks that fill the
		// pools find them in place.
		Chartboost.cacheRewardedVideo(CBLocation.Default);
		Chartboost.cacheInterstitial(CBLocation.Default);
		// AppLovin reports back through Unity messages sent to this GameObject by name, which
		// arrive at onAppLovinEventReceived.
		AppLovin.SetUnityAdListener(gameObject.name);
		AppLovin.PreloadInterstitial();
		AppLovin.LoadRewardedInterstitial();
		Vungle.init(vungleAppId, vungleAppId, string.Empty);
		// Vungle's membership in both video pools follows only this event: an available ad adds it
		// to both, and no ad removes it from both. When an ad is ready, the player is under the
		// daily limit and the ad-found window is open, the watch button is unlocked.
		Vungle.adPlayableEvent += onAdPlayable = delegate(bool isAdAvailable)
		{
			if (isAdAvailable)
			{
				if (PlayerPrefs.GetInt("timesview", 0) < limitPerDay && WindowManager.current_window != null && WindowManager.current_window.window_name == EGameWindow.wnd_add_found)
				{
					// The ad-found window's windowBase is cast to Window_BuyCoins, so that window
					// must use this type.
					Window_BuyCoins window_BuyCoins = (Window_BuyCoins)WindowManager.current_window.windowBase;
					window_BuyCoins.watchVideoLocker.stayLocked = false;
					window_BuyCoins.watchVideoLocker.Unlock();
				}
				UnityEngine.Debug.Log("Vungle An ad is ready to show!");
				if (!remainingVideoAdvertisers.Contains(AdsRate.Advertisers.Vungle))
				{
					remainingVideoAdvertisers.Add(AdsRate.Advertisers.Vungle);
				}
				if (!remainingRewardedVideoAdvertisers.Contains(AdsRate.Advertisers.Vungle))
				{
					remainingRewardedVideoAdvertisers.Add(AdsRate.Advertisers.Vungle);
				}
			}
			else
			{
				UnityEngine.Debug.Log("Vungle No ad is available at this moment.");
				if (remainingVideoAdvertisers.Contains(AdsRate.Advertisers.Vungle))
				{
					remainingVideoAdvertisers.Remove(AdsRate.Advertisers.Vungle);
				}
				if (remainingRewardedVideoAdvertisers.Contains(AdsRate.Advertisers.Vungle))
				{
					remainingRewardedVideoAdvertisers.Remove(AdsRate.Advertisers.Vungle);
				}
			}
		};
		Vungle.onAdFinishedEvent += adFinished;
	}

	/// <summary>
	/// Detaches the SDK handlers so later callbacks no longer reach this destroyed instance.
	/// </summary>
	private void OnDestroy()
	{
		Vungle.onAdFinishedEvent -= adFinished;
		Vungle.adPlayableEvent -= onAdPlayable;
		Chartboost.didDismissRewardedVideo -= onDismissRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= onCompleteRewardedVideo;
		Chartboost.didCacheRewardedVideo -= onCacheRewardedVideo;
		Chartboost.didCacheInterstitial -= onCacheInterstitial;
		Chartboost.didDismissInterstitial -= onDismissInterstitial;
		adMobInterstitial.AdClosed -= HandleAdClosed;
		adMobInterstitial.AdLoaded -= HandleAdLoaded;
	}

	/// <summary>
	/// Locks the watch-video button and sets stayLocked so it remains locked. It casts the current
	/// window to Window_BuyCoins, so it expects the ad-found window to be showing.
	/// </summary>
	private void lockRewardedButton()
	{
		Window_BuyCoins window_BuyCoins = (Window_BuyCoins)WindowManager.current_window.windowBase;
		window_BuyCoins.watchVideoLocker.Lock();
		window_BuyCoins.watchVideoLocker.stayLocked = true;
	}

	/// <summary>
	/// The ad-found window is closed whether it is the current or the modal window. Coins come from
	/// "rewarded_prize", 2000 until loadJson stores a downloaded value.
	/// </summary>
	private static void RewardPlayer()
	{
		if (WindowManager.current_window != null && WindowManager.current_window.window_name == EGameWindow.wnd_add_found)
		{
			WindowManager.current_window.hide();
		}
		if (WindowManager.modal_window != null && WindowManager.modal_window.window_name == EGameWindow.wnd_add_found)
		{
			WindowManager.modal_window.hide();
		}
		World.player.update_monets(PlayerPrefs.GetInt("rewarded_prize", 2000));
		PlayerPrefs.SetInt("timesview", PlayerPrefs.GetInt("timesview", 0) + 1);
	}

	/// <summary>
	/// Each InterstitialAd object is used for one ad: HandleAdClosed calls this again to build,
	/// load and subscribe a fresh object.
	/// </summary>
	private void RequestInterstitial()
	{
		adMobInterstitial = new InterstitialAd(admobUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		adMobInterstitial.LoadAd(request);
		adMobInterstitial.AdClosed += HandleAdClosed;
		adMobInterstitial.AdLoaded += HandleAdLoaded;
	}

	/// <summary>
	/// AdMob joins only the static pool, because ShowStatic is the only picker with an AdMob case.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received.");
		if (!remainingStaticAdvertisers.Contains(AdsRate.Advertisers.Admob))
		{
			remainingStaticAdvertisers.Add(AdsRate.Advertisers.Admob);
		}
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
		adMobInterstitial.Destroy();
		RequestInterstitial();
	}

	/// <summary>
	/// Chartboost rewarded videos feed only the rewarded pool and unlock the watch button under the
	/// same conditions as Vungle.
	/// </summary>
	private void onCacheRewardedVideo(CBLocation loc)
	{
		if (PlayerPrefs.GetInt("timesview", 0) < limitPerDay && WindowManager.current_window != null && WindowManager.current_window.window_name == EGameWindow.wnd_add_found)
		{
			Window_BuyCoins window_BuyCoins = (Window_BuyCoins)WindowManager.current_window.windowBase;
			window_BuyCoins.watchVideoLocker.stayLocked = false;
			window_BuyCoins.watchVideoLocker.Unlock();
		}
		UnityEngine.Debug.Log("############### ChartBoost onCacheRewardedVideo");
		if (!remainingRewardedVideoAdvertisers.Contains(AdsRate.Advertisers.Chartboost))
		{
			remainingRewardedVideoAdvertisers.Add(AdsRate.Advertisers.Chartboost);
		}
	}

	/// <summary>
	/// A Chartboost interstitial counts as both a video and a static ad, so it enters both pools.
	/// </summary>
	private void onCacheInterstitial(CBLocation loc)
	{
		if (!remainingVideoAdvertisers.Contains(AdsRate.Advertisers.Chartboost))
		{
			remainingVideoAdvertisers.Add(AdsRate.Advertisers.Chartboost);
		}
		if (!remainingStaticAdvertisers.Contains(AdsRate.Advertisers.Chartboost))
		{
			remainingStaticAdvertisers.Add(AdsRate.Advertisers.Chartboost);
		}
	}

	/// <summary>
	/// The SDK's reward amount is ignored; RewardPlayer pays the stored prize.
	/// </summary>
	private void onCompleteRewardedVideo(CBLocation loc, int rew)
	{
		RewardPlayer();
	}

	/// <summary>
	/// Music was muted when Chartboost was picked. Caching again at the same location lets
	/// onCacheRewardedVideo put Chartboost back into the rewarded pool.
	/// </summary>
	private void onDismissRewardedVideo(CBLocation loc)
	{
		SoundManager.set_enable_music(true);
		Chartboost.cacheRewardedVideo(loc);
	}

	private void onDismissInterstitial(CBLocation loc)
	{
		SoundManager.set_enable_music(true);
	}

	/// <summary>
	/// Pays only for a full view of an ad that ShowRewardedVideo started as incentivized.
	/// </summary>
	private void adFinished(AdFinishedEventArgs args)
	{
		if (args.IsCompletedView)
		{
			if (incentivizedVungle)
			{
				RewardPlayer();
			}
		}
	}

	/// <summary>
	/// REWARDAPPROVED pays the player. LOADEDINTER adds AppLovin to the video and static pools, and
	/// LOADEDREWARDED adds it to the rewarded pool. The HIDDEN events request a new ad of the same
	/// kind, whose LOADED event refills the pools that the Show method emptied.
	/// </summary>
	private void onAppLovinEventReceived(string ev)
	{
		UnityEngine.Debug.Log("Applovin " + ev);
		if (ev.Equals("REWARDAPPROVED"))
		{
			RewardPlayer();
			return;
		}
		if (string.Equals(ev, "LOADEDINTER"))
		{
			if (!remainingVideoAdvertisers.Contains(AdsRate.Advertisers.Applovin))
			{
				remainingVideoAdvertisers.Add(AdsRate.Advertisers.Applovin);
			}
			if (!remainingStaticAdvertisers.Contains(AdsRate.Advertisers.Applovin))
			{
				remainingStaticAdvertisers.Add(AdsRate.Advertisers.Applovin);
			}
			return;
		}
		if (string.Equals(ev, "LOADEDREWARDED"))
		{
			if (!remainingRewardedVideoAdvertisers.Contains(AdsRate.Advertisers.Applovin))
			{
				remainingRewardedVideoAdvertisers.Add(AdsRate.Advertisers.Applovin);
			}
			return;
		}
		if (string.Equals(ev, "HIDDENINTER") || string.Equals(ev, "HIDDENREWARDED"))
		{
			if (string.Equals(ev, "HIDDENREWARDED"))
			{
				AppLovin.LoadRewardedInterstitial();
			}
			else
			{
				AppLovin.PreloadInterstitial();
			}
		}
	}

	private void Update()
	{
		// Times are stored as DateTime.ToBinary text. A missing key defaults to now, so on a fresh
		// install the first frame resets the counter and fetches settings at once.
		long dateData = Convert.ToInt64(PlayerPrefs.GetString("avalible_rewarded_time", DateTime.Now.ToBinary().ToString()));
		nextRewoardAvalibleTime = DateTime.FromBinary(dateData);
		if (nextRewoardAvalibleTime <= DateTime.Now)
		{
			PlayerPrefs.SetInt("timesview", 0);
			// The next reset is one day after the moment this check fired, not at a fixed hour: a
			// check at 14:30 schedules the next for 14:30 the following day.
			PlayerPrefs.SetString("avalible_rewarded_time", DateTime.Now.AddDays(1.0).ToBinary().ToString());
			StartCoroutine(loadJson());
		}
	}

	public static void ShowRewardedVideo()
	{
		// At or over the daily limit, or with no rewarded ad loaded, the button is locked and
		// nothing is shown.
		if (PlayerPrefs.GetInt("timesview", 0) >= limitPerDay || remainingRewardedVideoAdvertisers.Count == 0)
		{
			Instance.lockRewardedButton();
			return;
		}
		string text = string.Empty;
		foreach (AdsRate.Advertisers advertiser in remainingRewardedVideoAdvertisers)
		{
			text = text + advertiser.ToString() + ",";
		}
		UnityEngine.Debug.Log("Avalible Advertisers:" + text);
		AdsRate.Advertisers randomAdvertiser;
		// Builds weights from the nine rates in the config and passes in the current pool before
		// drawing one network.
		if (rewardedVideoAds.serialized != "{}")
		{
			AdsRate adsRate = new AdsRate(rewardedVideoAds.ToInt("admob_rate"), rewardedVideoAds.ToInt("applovin_rate"), rewardedVideoAds.ToInt("chartboost_rate"), rewardedVideoAds.ToInt("unityads_rate"), rewardedVideoAds.ToInt("adcolony_rate"), rewardedVideoAds.ToInt("vungle_rate"), rewardedVideoAds.ToInt("supersonic_rate"), rewardedVideoAds.ToInt("other_games_rate"), rewardedVideoAds.ToInt("direct_ads_rate"));
			adsRate.CulculatePresenetByRemaining(remainingRewardedVideoAdvertisers);
			randomAdvertiser = adsRate.GetRandomAdvertiser();
		}
		else
		{
			// Random.Range with int bounds excludes the upper bound, so the index stays within 0
			// to Count-1.
			randomAdvertiser = remainingRewardedVideoAdvertisers[UnityEngine.Random.Range(0, remainingRewardedVideoAdvertisers.Count)];
		}
		UnityEngine.Debug.Log("Call Advertisers:" + randomAdvertiser);
		// Music is muted for Chartboost only; Chartboost's dismiss handlers turn it back on.
		if (randomAdvertiser == AdsRate.Advertisers.Chartboost)
		{
			SoundManager.set_enable_music(false);
		}
		switch (randomAdvertiser)
		{
		// AppLovin and Chartboost leave the pool before showing, so they cannot be picked again
		// until their next load callback.
		case AdsRate.Advertisers.Applovin:
			remainingRewardedVideoAdvertisers.Remove(AdsRate.Advertisers.Applovin);
			AppLovin.ShowRewardedInterstitial();
			break;
		case AdsRate.Advertisers.Vungle:
		{
			// The flag is set before playing, so adFinished sees it when the view completes.
			incentivizedVungle = true;
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary["incentivized"] = true;
			// Vungle sound is off only when "musicvul" and "audiovul" are both 0; with defaults
			// 0.8 and 1 it stays on.
			if (PlayerPrefs.GetFloat("musicvul", 0.8f) == 0f && PlayerPrefs.GetFloat("audiovul", 1f) == 0f)
			{
				Vungle.setSoundEnabled(false);
			}
			else
			{
				Vungle.setSoundEnabled(true);
			}
			Vungle.playAdWithOptions(dictionary);
			break;
		}
		case AdsRate.Advertisers.Chartboost:
			remainingRewardedVideoAdvertisers.Remove(AdsRate.Advertisers.Chartboost);
			Chartboost.showRewardedVideo(CBLocation.Default);
			break;
		// DirectAds shows nothing and locks the button. Any advertiser without a case here does
		// nothing at all.
		case AdsRate.Advertisers.DirectAds:
			Instance.lockRewardedButton();
			break;
		}
	}

	/// <summary>
	/// An empty pool returns silently, without locking any button.
	/// </summary>
	public static void ShowStatic()
	{
		if (remainingStaticAdvertisers.Count == 0)
		{
			return;
		}
		string text = string.Empty;
		foreach (AdsRate.Advertisers advertiser in remainingStaticAdvertisers)
		{
			text = text + advertiser.ToString() + ",";
		}
		UnityEngine.Debug.Log("Avalible Advertisers:" + text);
		AdsRate.Advertisers randomAdvertiser;
		if (staticAds.serialized != "{}")
		{
			AdsRate adsRate = new AdsRate(staticAds.ToInt("admob_rate"), staticAds.ToInt("applovin_rate"), staticAds.ToInt("chartboost_rate"), staticAds.ToInt("unityads_rate"), staticAds.ToInt("adcolony_rate"), staticAds.ToInt("vungle_rate"), staticAds.ToInt("supersonic_rate"), staticAds.ToInt("other_games_rate"), staticAds.ToInt("direct_ads_rate"));
			adsRate.CulculatePresenetByRemaining(remainingStaticAdvertisers);
			randomAdvertiser = adsRate.GetRandomAdvertiser();
		}
		else
		{
			randomAdvertiser = remainingStaticAdvertisers[UnityEngine.Random.Range(0, remainingStaticAdvertisers.Count)];
		}
		UnityEngine.Debug.Log("Call Advertisers: " + randomAdvertiser);
		if (randomAdvertiser == AdsRate.Advertisers.Chartboost)
		{
			SoundManager.set_enable_music(false);
		}
		// Only AdMob, Chartboost and AppLovin have cases; any other pick shows nothing.
		switch (randomAdvertiser)
		{
		case AdsRate.Advertisers.Admob:
			remainingStaticAdvertisers.Remove(AdsRate.Advertisers.Admob);
			adMobInterstitial.Show();
			break;
		case AdsRate.Advertisers.Chartboost:
			remainingStaticAdvertisers.Remove(AdsRate.Advertisers.Chartboost);
			remainingVideoAdvertisers.Remove(AdsRate.Advertisers.Chartboost);
			Chartboost.showInterstitial(CBLocation.Default);
			break;
		case AdsRate.Advertisers.Applovin:
			remainingStaticAdvertisers.Remove(AdsRate.Advertisers.Applovin);
			remainingVideoAdvertisers.Remove(AdsRate.Advertisers.Applovin);
			AppLovin.ShowInterstitial();
			break;
		}
	}

	/// <summary>
	/// Same weighted or uniform pick as the other Show methods, over the video pool, with no
	/// logging and no button handling when the pool is empty.
	/// </summary>
	public static void ShowVideo()
	{
		if (remainingVideoAdvertisers.Count != 0)
		{
			AdsRate.Advertisers randomAdvertiser;
			if (videoAds.serialized != "{}")
			{
				AdsRate adsRate = new AdsRate(videoAds.ToInt("admob_rate"), videoAds.ToInt("applovin_rate"), videoAds.ToInt("chartboost_rate"), videoAds.ToInt("unityads_rate"), videoAds.ToInt("adcolony_rate"), videoAds.ToInt("vungle_rate"), videoAds.ToInt("supersonic_rate"), videoAds.ToInt("other_games_rate"), videoAds.ToInt("direct_ads_rate"));
				adsRate.CulculatePresenetByRemaining(remainingVideoAdvertisers);
				randomAdvertiser = adsRate.GetRandomAdvertiser();
			}
			else
			{
				randomAdvertiser = remainingVideoAdvertisers[UnityEngine.Random.Range(0, remainingVideoAdvertisers.Count)];
			}
			if (randomAdvertiser == AdsRate.Advertisers.Chartboost)
			{
				SoundManager.set_enable_music(false);
			}
			switch (randomAdvertiser)
			{
			case AdsRate.Advertisers.Applovin:
				remainingVideoAdvertisers.Remove(AdsRate.Advertisers.Applovin);
				remainingStaticAdvertisers.Remove(AdsRate.Advertisers.Applovin);
				AppLovin.ShowInterstitial();
				break;
			case AdsRate.Advertisers.Vungle:
			{
				// A completed non-incentivized Vungle view does not pay, because adFinished checks
				// this flag.
				incentivizedVungle = false;
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary["incentivized"] = false;
				if (PlayerPrefs.GetFloat("musicvul", 0.8f) == 0f && PlayerPrefs.GetFloat("audiovul", 1f) == 0f)
				{
					Vungle.setSoundEnabled(false);
				}
				else
				{
					Vungle.setSoundEnabled(true);
				}
				Vungle.playAdWithOptions(dictionary);
				break;
			}
			case AdsRate.Advertisers.Chartboost:
				remainingVideoAdvertisers.Remove(AdsRate.Advertisers.Chartboost);
				remainingStaticAdvertisers.Remove(AdsRate.Advertisers.Chartboost);
				Chartboost.showInterstitial(CBLocation.Default);
				break;
			}
		}
	}

	/// <summary>
	/// Update has already reset the counter and scheduled the next check a day ahead, so a failed
	/// request only logs. The previous settings stay in use until the next daily check.
	/// </summary>
	private IEnumerator loadJson()
	{
		string platform = "Android";
		string package = GameConfData.Instance.m_BundleAndroid;
		string url = "https://otherapps.example/ads2.json?platform=" + platform + "&package=" + package + "&ad_type=apps_list";
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			UnityEngine.Debug.Log(www.error);
		}
		else
		{
			JSON json = new JSON(www.text);
			JSON preferences = json.ToJSON("preferences");
			// Values go into the static fields for immediate use and then into PlayerPrefs, so
			// Awake can restore them on the next launch.
			lobbyInterstitial = preferences.ToInt("lobby_interstitial");
			interstitialOnOpen = preferences.ToBoolean("interstitial_on_open");
			staticAds = preferences.ToJSON("static_ads");
			videoAds = preferences.ToJSON("video_ads");
			rewardedVideoAds = preferences.ToJSON("rewarded_video_ads");
			limitPerDay = preferences.ToInt("daily_rewarded_limit");
			PlayerPrefs.SetInt("rewarded_prize", preferences.ToInt("rewarded_prize"));
			// The downloaded "spin_ad" value is stored under Player.AD_EVERY_SPIN.
			PlayerPrefs.SetInt(Player.AD_EVERY_SPIN, preferences.ToInt("spin_ad"));
			PlayerPrefs.SetInt("daily_rewarded_limit", limitPerDay);
			PlayerPrefs.SetInt("interstitial_on_open", interstitialOnOpen ? 1 : 0);
			PlayerPrefs.SetInt("lobby_interstitial", lobbyInterstitial);
			PlayerPrefs.SetString("static_ads", staticAds.serialized);
			PlayerPrefs.SetString("video_ads", videoAds.serialized);
			PlayerPrefs.SetString("rewarded_video_ads", rewardedVideoAds.serialized);
		}
	}
}
