/*
 * Bet and line limits by level: next_bet climbs a fixed bet ladder up to the level's cap, then
 * wraps to the first step.
 */
using UnityEngine;

public class GameData
{
	public const int MAX_LINES = 9;

	static readonly float[] bets = { 1, 2, 5, 10, 20, 50, 100 };

	public static float max_bet(int level)
	{
		// Level 1 caps at index 4, a bet of 20.
		return bets[Mathf.Clamp(level + 3, 0, bets.Length - 1)];
	}

	public static float next_bet(float bet, int level)
	{
		foreach (float step in bets)
		{
			if (step > bet && step <= max_bet(level))
				return step;
		}
		return bets[0];
	}

	public static int max_lines(int level)
	{
		return Mathf.Min(MAX_LINES, 5 + level * 4);
	}

	public static float levelup_bonus(int level)
	{
		return 500 * level;
	}
}
