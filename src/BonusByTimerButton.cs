/*
 * Shows a timed coin bonus button. On wake it compares the player's next bonus time with the clock
 * and starts either ready or with a running countdown. When the TimerManager reports the bonus
 * timer expired, the button switches to ready. A click during the countdown is ignored; otherwise
 * it resets the timer, credits coins, opens the bonus window and starts counting down again.
 */
using UnityEngine;
using System;

public class BonusByTimerButton : MonoBehaviour
{
	public UISprite			clockSprite;
	public BoxCollider		_collider;
	public TimerView 		timerView;

	void Awake()
	{
		TimerManager.OnTimerExpire += OnTimerExpire;
		SetBtnEnable(World.player.get_next_bonus_time() <= DateTime.Now);
	}

	void OnTimerExpire(ETimer timer)
	{
		if(timer == ETimer.bonus)
		{
			timerView.Stop ();
			SetBtnEnable (true);
		}
	}

	void OnClick()
	{
		// A running countdown means the bonus is not due yet, so the click does nothing.
		if(timerView.isEnable())
			return;

		update_bonus();
	}

	void SetBtnEnable(bool _enable)
	{
		if(timerView != null && timerView.labelTimer != null)
		{
			if(_enable)
			{
				timerView.Stop();
				timerView.labelTimer.text = "READY";
				timerView.labelTimer.color = Color.white;
			}
			else
			{
				timerView.labelTimer.color = Color.white;
				timerView.Play();
			}
		}

		if(clockSprite != null)
		{
			if(_enable)
			{
				// In the ready state the clock pulses, ping-ponging between its current scale and
				// 5% larger over 0.8 seconds.
				TweenScale scale = TweenScale.Begin(clockSprite.gameObject, 0.8f, clockSprite.transform.localScale * 1.05f);
				scale.from = clockSprite.transform.localScale;
				scale.style = UITweener.Style.PingPong;
			}
			else
			{
				// Removing the pulse tween and calling MakePixelPerfect returns the sprite to its
				// native size, even if the tween stopped mid-scale.
				TweenScale tween = clockSprite.gameObject.GetComponent<TweenScale>();

				if(tween != null)
				{
					Destroy(tween);
				}
				clockSprite.color = Color.white;
				clockSprite.MakePixelPerfect();
			}
		}
	}

	private void update_bonus()
	{
		// The timer is reset before get_bonus_coins is credited, then SetBtnEnable(false) restarts
		// the countdown view.
		World.player.reset_next_bonus_time();
		World.player.update_monets(World.player.get_bonus_coins());
		WindowManager.show_window(EGameWindow.wnd_bonus_by_timer);
		SoundManager.PlayFX("sfx_alchemy_game_over");
		SetBtnEnable(false);
	}

	void OnDestroy()
	{
		// Unsubscribing from the static event stops TimerManager from calling into a destroyed
		// component.
		TimerManager.OnTimerExpire -= OnTimerExpire;
	}
}
