/*
 * Static wrapper around one bottom-anchored standard banner whose unit id comes from the config;
 * every call does nothing until a GoogleAdsHandler has run Awake.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class GoogleAdsHandler : MonoBehaviour {
	private static GoogleAdsHandler instance;

	private static BannerView bannerView;
	private static bool isLoadBanner = false;
	
	/// <summary>
	/// These static initializers read GameConfData.Instance when the type is first used, which
	/// loads the config if needed.
	/// </summary>
	private static readonly string BANNER_AD_UNIT_ID = GameConfData.Instance.m_AndroidAdMobBanner;
	private static readonly string INTERS_AD_UNIT_ID = GameConfData.Instance.m_AndroidAdMobInter;
	
	void Awake()
	{
		instance = this;
	}

	public static void LoadBanner()
	{
		if (instance == null)
			return;

		bannerView = new BannerView(BANNER_AD_UNIT_ID, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		isLoadBanner = true;
	}

	public static void ShowBanner()
	{
		if (instance == null)
			return;

		// The first call only loads the banner; Show runs only on a later call.
		if (!isLoadBanner)
		{
			LoadBanner();
			return;
		}

		bannerView.Show();
	}

	public static void HideBanner()
	{
		if (instance == null || bannerView == null)
			return;
		bannerView.Hide();
	}
}
