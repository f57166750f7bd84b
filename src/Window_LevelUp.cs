/*
 * Level-up popup that fills its labels with the new line and bet limits and the level bonus. When
 * shown, it credits that bonus and plays a cash sound. The level is fixed at 1 in both places.
 */
using System;
using UnityEngine;

public class Window_LevelUp : WindowBase
{
	public UILabel labelLevel;
	public UILabel labelText;
	public UILabel labelBonus;

	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_level_up;
	}
	
	internal override bool CanShowBanner()
	{
		return true;
	}

	void Start () 
	{
		int level = 1;

		string text = Localization.instance.Get("lbl_new_lvl_features1");

		// The localized text holds &max_lines and &max_bet placeholders, which are replaced by
		// that level's limits.
		text = text.Replace("&max_lines", GameData.max_lines(level).ToString());
		text = text.Replace("&max_bet", GameData.max_bet(level).ToString());
		
		if(labelLevel != null)
		{
			labelLevel.text = level.ToString();
		}

		if(labelText != null)
		{
			labelText.text = text;
		}

		if(labelBonus != null)
		{
			labelBonus.text = "+" + GameData.levelup_bonus(level).ToString() + " " + Localization.instance.Get("lbl_coins");
		}

		
	}

	public override void OnWindowShow()
	{
		base.OnWindowShow ();

		int level = 1;
		// Coins are credited on each show, after the base class has handled the banner.
		float bonus = GameData.levelup_bonus(level);
		
		World.player.update_monets(bonus);

		SoundManager.PlayFX("cash");
	}
}
