// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): no ad service is reached; ads load and close on the next frame, and nothing is drawn.
using System;
using PluginStandIns;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class BannerView
	{
		string adUnitId;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {}

		public void Show() { Debug.Log("AdMob banner shown: " + adUnitId); }

		public void Hide() { Debug.Log("AdMob banner hidden: " + adUnitId); }
	}

	public class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) {}

		public void LoadAd(AdRequest request)
		{
			Later.Run(delegate
			{
				loaded = true;
				if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			});
		}

		// A loaded ad is shown and closed on the next frame; each object shows one ad.
		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			Later.Run(delegate
			{
				if (AdClosed != null) AdClosed(this, EventArgs.Empty);
			});
		}

		public void Destroy() { loaded = false; }
	}
}
