/*
 * Popup shown before the bonus game; the start button, or back, closes it, and closing loads the
 * match-3 screen.
 */
using UnityEngine;

public class Window_BonusGame : WindowBase 
{
	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_bonus_game;
	}

	internal override bool CanShowBanner()
	{
		return true;
	}

	void on_button_start()
	{
		hide();
	}

	public override void OnWindowClose()
	{
		// Loading happens in the close step, so it runs only after the hide tween finishes.
		ScreenManager.load_screen (EScreen.match3);
	}

    public override void OnBack()
    {
        on_button_start();
    }
}
