/*
 * Help popup that only sets its window type; WindowBase skips the ad banner for this type.
 */
using UnityEngine;

public class Window_Help : WindowBase
{
	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_help;
	}

	internal override bool CanShowBanner()
	{
        return true;
    }
}
