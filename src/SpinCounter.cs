/*
 * Counts spins, keeps a lifetime total in PlayerPrefs and shows an interstitial every configured
 * number of spins; it also checks whether promo files exist.
 */
using System.IO;
using System.Linq;
using UnityEngine;

public class SpinCounter
{
    private static int spinNumber;
    public static bool saveAutoMode;

    /// <summary>
    /// Both frequencies are read from PlayerPrefs once, when the class is first used, so changes
    /// later in the same session are not seen.
    /// </summary>
    private static readonly int spinAmount = PlayerPrefs.GetInt(Player.AD_EVERY_SPIN, 20);
    private static readonly int otherFreq = PlayerPrefs.GetInt(Player.AD_SPIN_FREQ_OTHER, 100);

    public static void AddSpin()
    {
        PlayerPrefs.SetInt(Player.TOTAL_SPIN, PlayerPrefs.GetInt(Player.TOTAL_SPIN, 0) + 1);
        // With the default of 20, calls 1 to 19 return here, and the 20th resets the counter and
        // shows an ad.
        if (++spinNumber < spinAmount)
        {
            return;
        }
        spinNumber = 0;

        if (CustomAdsHandlar.active)
        {
            CustomAdsHandlar.ShowInterstitial();
            // The custom ad path stops auto-spin and remembers whether it was on.
            saveAutoMode = UISpinButton.AutoMode;
            if (UISpinButton.AutoMode)
            {
                UISlotController.instance.Stop();
                UISpinButton.AutoMode = false;
            }
            return;
        }

        if (AdsManager.lobbyInterstitial == 2)
        {
            AdsManager.ShowVideo();
        }
        else
        {
            AdsManager.ShowStatic();
        }
    }

    public static bool CheckPromo()
    {
        // True when at least one file in the promo folder ends with the promo extension.
        return Directory.GetFiles(PromoController.FullPath)
            .Where(x => x.EndsWith(PromoController.Extension))
            .ToArray().Length > 0;
    }
}
