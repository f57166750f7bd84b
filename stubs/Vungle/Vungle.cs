// Stand-in for the Vungle plug-in: no ad service is reached; after init an ad is playable on the next frame, and a played ad finishes as a completed view on the next frame.
using System;
using System.Collections.Generic;
using PluginStandIns;

public class AdFinishedEventArgs : EventArgs
{
	public bool IsCompletedView { get; set; }
}

public class Vungle
{
	public static event Action<bool> adPlayableEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	public static void init(string androidAppId, string iosAppId, string windowsAppId)
	{
		Later.Run(delegate { if (adPlayableEvent != null) adPlayableEvent(true); });
	}

	public static void setSoundEnabled(bool enabled) {}

	public static void playAdWithOptions(Dictionary<string, object> options)
	{
		Later.Run(delegate { if (onAdFinishedEvent != null) onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = true }); });
	}
}
