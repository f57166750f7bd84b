/*
 * Bonus popup that, once shown, animates its label and then closes itself after two seconds.
 */
using UnityEngine;
using System.Collections;

public class Window_BonusByTimer : WindowBase 
{
	public UILabel labelBonus;

	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_bonus_by_timer;
	}

	public override void OnWindowShow()
	{
		base.OnWindowShow();

		StartCoroutine(hideDelayed());
	}

	internal override bool CanShowBanner()
	{
		return true;
	}

	IEnumerator hideDelayed()
	{
		// The label is given twice the stored rewarded_prize value, which is 4000 when the key is
		// unset.
		TweenValue.BeginUILabel(labelBonus.gameObject, labelBonus.transform, 1.0f, 0.0f, PlayerPrefs.GetInt("rewarded_prize", 2000) * 2);
		yield return new WaitForSeconds(2.0f);
		hide();
	}
}
