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
		if (labelTimer == null)
			return;

		TimeSpan left = World.player.get_next_bonus_time() - DateTime.Now;
		// A bonus paid elsewhere (the slots screen pays a due one at its start) restarts the count.
		playing |= left > TimeSpan.Zero;
		if (!playing)
			return;
		if (left < TimeSpan.Zero)
			left = TimeSpan.Zero;
		labelTimer.text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}
}
