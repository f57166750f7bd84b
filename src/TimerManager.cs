/*
 * Raises OnTimerExpire with ETimer.bonus each time the player's next bonus time turns from future
 * to past, comparing with the previous frame through bonus_expired; StartTimers adds this
 * component at most once.
 */
using System;
using UnityEngine;

public class TimerManager : MonoBehaviour
{
	public delegate void EventTimer(ETimer timer);
	public static event EventTimer OnTimerExpire;

	bool bonus_expired;

	public static void StartTimers(GameObject go)
	{
		if (go.GetComponent<TimerManager>() == null)
			go.AddComponent<TimerManager>();
	}

	void Update()
	{
		bool expired = World.player.get_next_bonus_time() <= DateTime.Now;
		if (expired && !bonus_expired && OnTimerExpire != null)
			OnTimerExpire(ETimer.bonus);
		bonus_expired = expired;
	}
}
