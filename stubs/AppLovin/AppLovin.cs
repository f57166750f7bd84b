// Stand-in for the AppLovin plug-in: no ad service is reached; it reports on the next frame by sending onAppLovinEventReceived to the listener object, as the native SDK does.
using PluginStandIns;

public class AppLovin
{
	static string listener;

	public static void SetSdkKey(string key) {}

	public static void InitializeSdk() {}

	public static void SetUnityAdListener(string objectName)
	{
		listener = objectName;
	}

	static void Report(string ev)
	{
		if (listener != null)
			Later.Send(listener, "onAppLovinEventReceived", ev);
	}

	public static void PreloadInterstitial() { Report("LOADEDINTER"); }

	public static void LoadRewardedInterstitial() { Report("LOADEDREWARDED"); }

	public static void ShowInterstitial() { Report("HIDDENINTER"); }

	public static void ShowRewardedInterstitial()
	{
		Report("REWARDAPPROVED");
		Report("HIDDENREWARDED");
	}
}
