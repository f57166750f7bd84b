/*
 * A window that opens the store page for the app's own package and then closes itself.
 */
using UnityEngine;

public class Window_RateUs : WindowBase
{
    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_rate_us;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    private void on_rate()
    {
        NotificationUtils.OpenInMarket(NotificationUtils.getPackageName());
        hide();
    }
}
