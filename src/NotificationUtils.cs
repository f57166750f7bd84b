/*
 * Gives the Android bundle id from the game config, and opens an app's store page by package.
 */
using UnityEngine;

public class NotificationUtils
{
	public static string getPackageName()
	{
		return GameConfData.Instance.m_BundleAndroid;
	}

	public static void OpenInMarket(string package)
	{
		Application.OpenURL("market://details?id=" + package);
	}
}
