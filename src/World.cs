/*
 * Boots the game from one scene object. Awake locks rotation, touches the config and starts the
 * player's init. The player callback subscribes to the resources-loaded event and starts loading;
 * that event creates the price manager, loads the slots screen, starts timers and creates
 * persistent billing and ad objects. The static accessors go through instance, so they throw
 * before Awake, and priceManager is null until resources load.
 */
using UnityEngine;
using OpenIAB;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;

public class World : MonoBehaviour
{
	public static World instance;

	public static Player player; // logic of game
	public bool debug;
	
	PriceManager m_priceManager;

	public string current_config_name = "default";

	public UIFont m_game_font;              // font for interface element
	public UIAtlas m_game_atlas;       // atlas for interface element

	public Transform spinner;
	
	bool appLovinInited = false;

	void Awake()
	{
		InitPortraitSupport();

		// Reading Instance runs the one-time config read here if it has not happened yet.
		PriceManager p = GameConfData.Instance.m_priceManager;

		Utils.debug = debug;
		
		instance = this;
		player = new PlayerMobile();
		
		player.init(OnPlayerInited);
	}
	
	public static PriceManager priceManager
	{
		get { return instance.m_priceManager; }
	}

	public static UIFont GameFont
	{
		get { return instance.m_game_font; }
	}

	public static UIAtlas GameAtlas
	{
		get { return instance.m_game_atlas; }
	}

	// Use this for initialization
	void Start()
	{
	}
	
	void OnPlayerInited(object sender, EventArgs e)
	{
		// Subscribing before StartLoad means a load that completes synchronously still reaches
		// OnResLodaded.
		ResourcesManager.OnResourcesLoaded += OnResLodaded;
		ResourcesManager.instance.StartLoad();
	}
	
	void OnResLodaded()
	{
		m_priceManager = new PriceManager();
		
		ScreenManager.load_screen(EScreen.slots);
		
		TimerManager.StartTimers(gameObject);
        InitComponents();
	}

	void OnApplicationPause(bool pause)
	{
		// On resume the rotation flags are recomputed, so they follow the current
		// AllowAutorotation result.
		if (!pause)
		{
			InitPortraitSupport();
		}
	}

	void InitPortraitSupport()
	{
		bool allowAutorotation = AndroidRotationLockUtil.AllowAutorotation();

		Screen.autorotateToPortrait = true;
		// Portrait is always allowed and landscape never is; upside-down portrait follows
		// AllowAutorotation.
		Screen.autorotateToPortraitUpsideDown = allowAutorotation;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
	}

    void InitComponents()
    {
        //BILLING:
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Each Find guard stops a re-run, such as after a scene reload, from duplicating these
        // objects, which DontDestroyOnLoad keeps across scene loads.
        if (GameObject.Find("OpenIAB") == null)
        {
            GameObject OpenIAB_handler= new GameObject("OpenIAB");
            OpenIAB_handler.AddComponent<OpenIABSlots>();
            DontDestroyOnLoad(OpenIAB_handler);
        }
        //ADS
        if (GameObject.Find("OpenIABEventManager") == null) {
            GameObject OpenIABEvent_handler = new GameObject("OpenIABEventManager");
            OpenIABEvent_handler.AddComponent<OpenIABEventManager>();
            DontDestroyOnLoad(OpenIABEvent_handler);
        }

        if (GameObject.Find("CustomAdDownloader") == null) {
            GameObject CustomAdDownloader_handler = new GameObject("CustomAdDownloader");
            CustomAdDownloader_handler.AddComponent<CustomAdDownloader>();
            DontDestroyOnLoad(CustomAdDownloader_handler);
        }
        
        if (GameObject.Find("GoogleAds") == null) {
            GameObject GoogleAds_handler = new GameObject("GoogleAds");
            GoogleAds_handler.AddComponent<GoogleAdsHandler>();
            DontDestroyOnLoad(GoogleAds_handler);
        }

        if (GameObject.Find("AdsManager") == null) {
            GameObject ads_manager = new GameObject("AdsManager");
            ads_manager.AddComponent<AdsManager>();
            DontDestroyOnLoad(ads_manager);
        }
        
		if (GameObject.Find("Localization") != null) {
			DontDestroyOnLoad(GameObject.Find("Localization"));
		}
    }

    public static EGameWindow GetRandomGame()
    {
        // Always returns the wheel of fortune window.
        return EGameWindow.wnd_wheel_fortune;
    }

	public static void ShowSpinner()
	{
		// Throws if called before Awake or with no spinner assigned.
		instance.spinner.gameObject.SetActiveRecursively(true);
	}

	public static void HideSpinner()
	{
		instance.spinner.gameObject.SetActiveRecursively(false);
	}
}
