using System;
using UnityEngine;

public class TimerView : MonoBehaviour
{
	public UILabel labelTimer;

	bool playing;

	public void Play()
	{
		playing = true;
		Update();
	}

	public void Stop()
	{
		playing = false;
	}

	public bool isEnable()
	{
		return playing;
	}

	void Update()
	{
		if (!playing || labelTimer == null)
			return;

		TimeSpan left = World.player.get_next_bonus_time() - DateTime.Now;
		if (left < TimeSpan.Zero)
			left = TimeSpan.Zero;
		labelTimer.text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}
}
