/*
 * Runs the slot screen. It gives the base class fixed music settings and the screen type, and
 * hides Hundle when a saved preference says so. On Start it plays music, counts a play, shows the
 * tutorial on the first play, grants a timed bonus when one is due and may show an interstitial
 * ad. The remaining methods are handlers that open windows or links, and OnBack leaves auto-spin
 * before quitting.
 */
using UnityEngine;
using System.Collections;

public class ScreenSlots : ScreenBase
{
    public GameObject StoreWindow;
    public GameObject Hundle;
    public GameObject bonusParticales;
    public GameObject tutorial;

    public override string GetBackGroungClipName()
    {
        return "slot_theme";
    }

    public override float GetBackGroungVolume()
    {
        return 0.6f;
    }

    public override EScreen GetScreenType()
    {
        return EScreen.slots;
    }

    public override void Init(object init_params)
    {
        // The preference defaults to 1, so Hundle stays visible unless the value was saved as 0.
        if (PlayerPrefs.GetInt("SHOW_HANDLE", 1) == 0)
        {
            Hundle.SetActive(false);
        }
    }

    public override void Start()
    {
        SoundManager.PlayBackgroundMusic();

        ScreenManager.ScreenIsLoaded(GetScreenType());
        World.player.update_play_times();
        // update_play_times runs first, so a count of 1 here means this is the first play, and
        // only then does the tutorial appear.
        if (World.player.play_times() == 1)
        {
            tutorial.SetActive(true);
        }
        // A bonus whose time is now or already past is granted by the coroutine below; a future
        // time grants nothing.
        if (World.player.get_next_bonus_time() <= System.DateTime.Now)
        {
            StartCoroutine(update_bonus());
        }

        if (AdsManager.interstitialOnOpen)
        {
            // A setting of 2 selects the video ad, and any other value shows the static one.
            if (AdsManager.lobbyInterstitial == 2)
            {
                AdsManager.ShowVideo();
            }
            else
            {
                AdsManager.ShowStatic();
            }
        }
    }

    IEnumerator update_bonus()
    {
        yield return new WaitForSeconds(1);
        // The timer is reset before paying, and the payout is double the saved prize: with the
        // default 2000 the player gets 4000 coins, one second after the screen starts.
        World.player.reset_next_bonus_time();
        World.player.update_monets(PlayerPrefs.GetInt("rewarded_prize", 2000) * 2);
        WindowManager.show_window(EGameWindow.wnd_bonus_by_timer, null);
        bonusParticales.SetActive(true);
        SoundManager.PlayFX("sfx_alchemy_game_over");
    }

    void ShowFirstPayButton()
    {
        GameObject obj = Resources.Load("prefabs/first_pay_button") as GameObject;
        GameObject instObj = Instantiate(obj) as GameObject;
        instObj.transform.parent = transform;
        instObj.transform.localPosition = new Vector3(-574, 254, -2);
        instObj.transform.localScale = Vector3.one;
    }

    void on_castom_banner()
    {
        print("on_castom_banner");
        Application.OpenURL(CustomAdsHandlar.bannerUrl);

    }
    void on_castom_inerstitial()
    {
        print("on_castom_inerstitial");
        Application.OpenURL(CustomAdsHandlar.interstitialUrl);
    }

    void on_settings()
    {
        WindowManager.show_window(EGameWindow.wnd_settings);
    }

    void on_help()
    {
        WindowManager.show_window(EGameWindow.wnd_help);
    }

    void on_shop()
    {
        WindowManager.show_window(EGameWindow.wnd_shop);
    }

    void on_promo()
    {
        if (SpinCounter.CheckPromo())
        {
            WindowManager.show_window(EGameWindow.wnd_promo);
        }
    }

    public override void OnBack()
    {
        // While auto-spin runs, a back press only turns it off; the app quits only on a press made
        // while auto-spin is off.
        if (UISpinButton.AutoMode)
        {
            UISlotController.instance.SetAutoSpinMode(false);
            return;
        }
        Application.Quit();
    }
}
