/*
 * On first run, when first_enter is absent, grants 1000 starting coins and stamps the date; the
 * callback runs on every call.
 */
using System;
using UnityEngine;

public class PlayerMobile : Player
{
	public const float START_COINS = 1000;

	public override void init(EventHandler onInited)
	{
		if (!PlayerPrefs.HasKey("first_enter"))
		{
			PlayerPrefs.SetFloat("coins", START_COINS);
			set_date("first_enter", DateTime.Now);
		}

		if (onInited != null)
			onInited(this, EventArgs.Empty);
	}
}
