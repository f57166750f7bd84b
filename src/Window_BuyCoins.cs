/*
 * Coin shop popup offering a rewarded video or a purchase of the money_2 product.
 */
using UnityEngine;

public class Window_BuyCoins : WindowBase
{
	public UISpinButtonLocker watchVideoLocker;
	public UILabel watchLabel;

	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_add_found;
	}

	public override void Init (object init_params)
	{
		// The advertised amount reads rewarded_prize from PlayerPrefs, falling back to 2000; the
		// label is only set when Init runs.
		watchLabel.text = "watch a video for " + PlayerPrefs.GetInt("rewarded_prize", 2000) + " coins";
	}

	public void on_button_watch()
	{
		AdsManager.ShowRewardedVideo();
	}

	public void on_button_buy()
	{
		OpenIABSlots.purchaseProduct("money_2");
	}

	internal override bool CanShowBanner()
	{
		return true;
	}
}
