// Stand-in for the Chartboost plug-in: no ad service is reached; cached ads report on the next frame, and a shown ad completes and is dismissed on the next frame.
using System;
using PluginStandIns;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public class Chartboost : MonoBehaviour
	{
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;

		public static void cacheInterstitial(CBLocation location)
		{
			Later.Run(delegate { if (didCacheInterstitial != null) didCacheInterstitial(location); });
		}

		public static void showInterstitial(CBLocation location)
		{
			Later.Run(delegate { if (didDismissInterstitial != null) didDismissInterstitial(location); });
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Later.Run(delegate { if (didCacheRewardedVideo != null) didCacheRewardedVideo(location); });
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Later.Run(delegate
			{
				if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 0);
				if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
			});
		}
	}
}
