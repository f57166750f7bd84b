/*
 * Keeps the player's progress in PlayerPrefs: coins, bet, lines, totals, crystals, extra marks and
 * dates. Each value is read with a default when its key is absent. Updates read the stored value,
 * add the delta and write it back, and most setters then call Save. The bet, line-count and
 * extra-mark events are static, so one subscription hears changes from every Player instance.
 * Subclasses supply init.
 */
using System;
using UnityEngine;

public abstract class Player
{
	public const string TOTAL_SPIN = "total_spin";
	public const string RATE_US_TARGET = "rate_us_target";
	public const string AD_EVERY_SPIN = "spin_ad";
	public const string AD_SPIN_FREQ_OTHER = "spin_freq_other";

	public const int BONUS_HOURS = 3;

	public delegate void EventInt(int value);
	public delegate void EventFloatFloat(float _old, float _new);
	public delegate void EventExtraMarks(EExtraMarkType markType, int count);

	public static event EventInt onLinesCountUpdated;
	public static event EventFloatFloat onPlayerBetChanged;
	public static event EventExtraMarks onExtraMarksCountChanged;

	public abstract void init(EventHandler onInited);

	protected static DateTime get_date(string key, DateTime def)
	{
		// Dates are saved as the string of DateTime.ToBinary; a missing key yields def through the
		// same encoding.
		return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(key, def.ToBinary().ToString())));
	}

	protected static void set_date(string key, DateTime date)
	{
		PlayerPrefs.SetString(key, date.ToBinary().ToString());
		PlayerPrefs.Save();
	}

	public float get_monets()
	{
		return PlayerPrefs.GetFloat("coins", 0);
	}

	public void update_monets(float delta)
	{
		PlayerPrefs.SetFloat("coins", get_monets() + delta);
		PlayerPrefs.Save();
	}

	public float get_last_bet()
	{
		// With no saved bet the default is next_bet(0, 1), the first ladder step, 1.
		return PlayerPrefs.GetFloat("bet", GameData.next_bet(0, 1));
	}

	public void set_last_bet(float bet)
	{
		// The old value is read before the write, so the event gets both values.
		float old = get_last_bet();
		PlayerPrefs.SetFloat("bet", bet);
		PlayerPrefs.Save();
		if (onPlayerBetChanged != null)
			onPlayerBetChanged(old, bet);
	}

	public int get_last_bet_lines()
	{
		// The default is max_lines(1), which is 9.
		return PlayerPrefs.GetInt("lines", GameData.max_lines(1));
	}

	public void set_last_bet_lines(int lines)
	{
		PlayerPrefs.SetInt("lines", lines);
		PlayerPrefs.Save();
		if (onLinesCountUpdated != null)
			onLinesCountUpdated(lines);
	}

	public void update_total_bets(float bet)
	{
		PlayerPrefs.SetFloat("total_bets", PlayerPrefs.GetFloat("total_bets", 0) + bet);
	}

	public void update_total_wins(float win)
	{
		PlayerPrefs.SetFloat("total_wins", PlayerPrefs.GetFloat("total_wins", 0) + win);
		PlayerPrefs.Save();
	}

	public int get_boost_counter()
	{
		return PlayerPrefs.GetInt("boost_counter", 0);
	}

	public void set_boost_counter(int count)
	{
		PlayerPrefs.SetInt("boost_counter", count);
	}

	public int play_times()
	{
		return PlayerPrefs.GetInt("play_times", 0);
	}

	public void update_play_times()
	{
		PlayerPrefs.SetInt("play_times", play_times() + 1);
		PlayerPrefs.Save();
	}

	public DateTime get_first_time_enter()
	{
		// Until first_enter is saved, each call returns the current time.
		return get_date("first_enter", DateTime.Now);
	}

	public DateTime get_next_bonus_time()
	{
		// With no saved time, the bonus is due now.
		return get_date("next_bonus_time", DateTime.Now);
	}

	public void reset_next_bonus_time()
	{
		set_date("next_bonus_time", DateTime.Now.AddHours(BONUS_HOURS));
	}

	public int get_bonus_coins()
	{
		// Twice the stored rewarded_prize, so 4000 when none is stored.
		return PlayerPrefs.GetInt("rewarded_prize", 2000) * 2;
	}

	public int get_crystals_count()
	{
		return PlayerPrefs.GetInt("crystals", 0);
	}

	public void update_crystals_count(int delta)
	{
		PlayerPrefs.SetInt("crystals", get_crystals_count() + delta);
		PlayerPrefs.Save();
	}

	public int get_extra_count(EExtraMarkType markType)
	{
		// The key is extra_ plus the enum name, for example extra_wild.
		return PlayerPrefs.GetInt("extra_" + markType, 0);
	}

	public void update_extra_count(EExtraMarkType markType, int delta)
	{
		int count = get_extra_count(markType) + delta;
		PlayerPrefs.SetInt("extra_" + markType, count);
		PlayerPrefs.Save();
		// Listeners receive the new total, not the delta.
		if (onExtraMarksCountChanged != null)
			onExtraMarksCountChanged(markType, count);
	}

	public int get_extra_bonus_count()
	{
		return get_extra_count(EExtraMarkType.bonus);
	}

	public int get_extra_wild_count()
	{
		return get_extra_count(EExtraMarkType.wild);
	}

	public int get_extra_scatter_count()
	{
		// The scatter count lives under the cherry key.
		return get_extra_count(EExtraMarkType.cherry);
	}
}
