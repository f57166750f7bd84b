/*
 * Reads Android's accelerometer_rotation system setting through the Java bridge; true only when it
 * is 1, and a missing setting counts as 0.
 */
using UnityEngine;

public class AndroidRotationLockUtil
{
	public static bool AllowAutorotation()
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
		using (AndroidJavaObject resolver = activity.Call<AndroidJavaObject>("getContentResolver"))
		using (AndroidJavaClass system = new AndroidJavaClass("android.provider.Settings$System"))
		{
			return system.CallStatic<int>("getInt", resolver, "accelerometer_rotation", 0) == 1;
		}
	}
}
