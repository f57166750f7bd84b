/*
 * Queries the Android device through Unity's Java bridge: the active network's type name and
 * connected state, whether the screen size class counts as large, and an encrypted device
 * identifier. Java class handles and the Configuration object are created on first use and then
 * reused. Network info is fetched fresh on every call into the shared mNetworkInfo field.
 */
using System;
using UnityEngine;
public class AndroidConfig
{
    private AndroidJavaObject mConfig;
    private AndroidJavaObject mNetworkInfo;

    public AndroidConfig()
    {
    }

    private AndroidJavaClass configClass;
    private AndroidJavaClass contextClass;

    /// <summary>
    /// Reads the active network's type name from the connectivity service, or returns null when
    /// Android reports no active network.
    /// </summary>
    public String getNetworkTypeName()
    {
         if (contextClass == null)
            contextClass = new AndroidJavaClass("android.content.Context");

        using (AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                .GetStatic<AndroidJavaObject>("currentActivity"))
                 mNetworkInfo = unityPlayer
                    .Call<AndroidJavaObject>("getSystemService", contextClass.GetStatic<String>("CONNECTIVITY_SERVICE"))
                    .Call<AndroidJavaObject>("getActiveNetworkInfo");
                   

        return mNetworkInfo == null ? null : mNetworkInfo.Call<String>("getTypeName");
    }

    public bool isConnected()
    {
        if (contextClass == null)
            contextClass = new AndroidJavaClass("android.content.Context");

        using (AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                .GetStatic<AndroidJavaObject>("currentActivity"))
                mNetworkInfo = unityPlayer
                   .Call<AndroidJavaObject>("getSystemService", contextClass.GetStatic<String>("CONNECTIVITY_SERVICE"))
                   .Call<AndroidJavaObject>("getActiveNetworkInfo");

        // Short-circuiting skips the Java call when there is no active network, so that case
        // yields false.
        return mNetworkInfo != null && mNetworkInfo.Call<bool>("isConnected");
    }

    public bool isTablet()
    {
        if (configClass == null)
            configClass = new AndroidJavaClass("android.content.res.Configuration");

        // The Configuration is read once, so later layout changes are not seen by this instance.
        if (mConfig == null)
            using (AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                .GetStatic<AndroidJavaObject>("currentActivity"))
                mConfig = unityPlayer
                    .Call<AndroidJavaObject>("getResources")
                    .Call<AndroidJavaObject>("getConfiguration");

        // Masks screenLayout down to its size bits and compares them with the large constant, so
        // both large and extra-large screens count as tablets.
        return (mConfig.Get<int>("screenLayout") & configClass.GetStatic<int>("SCREENLAYOUT_SIZE_MASK")) >=
                configClass.GetStatic<int>("SCREENLAYOUT_SIZE_LARGE");
    }

    public string getEncryptedUserId(string password)
    {
        string userId = SystemInfo.deviceUniqueIdentifier;
        return StringCipher.Encrypt(userId, password);
    }
}
