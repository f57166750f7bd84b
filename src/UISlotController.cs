/*
 * Runs one round of the slot. Spin charges the per-line bet times the line count, spins the
 * UIBaraban array through SlotModel and raises OnSpinEvent. The stop of the UIBaraban whose id is
 * barabans.Length-1 triggers settlement. Settlement pays the win, queues bonus and big or mega win
 * windows, re-tunes the model's extra-mark replacement by player age and clears isPlaying. It then
 * shows the queued windows or, in auto mode, schedules the next Spin. The static instance and
 * events let other components start spins and react to each phase.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class UISlotController : MonoBehaviour
{
    public delegate void Event();
    public static event Event OnSpinEvent;
    public static event Event OnSpinCancelEvent;
    public static event Event OnStopEvent;
    public static event Event AnimateBonusEvent;
    public static event Event AnimateScatterEvent;
    public static event Event OnCanStopEvent;

    public delegate void EventGameMark(EExtraMarkType markFound, int count );
    public static event EventGameMark OnGameMarkFound;
    public UILabel feedbackLabel;

    /// <summary>
    /// Static and shared. It is set when a spin is charged and cleared when settlement ends or the
    /// controller is destroyed, blocking overlapping spins.
    /// </summary>
    public static bool isPlaying;

    public AudioClip barabansClip;

    public UIBaraban[] barabans;
    SlotModel m_slot;
    Player m_player;
    public UIAtlas InterfaceAtlas;
    public UIAtlas marksAtlas;
    public UIAtlas bonusAtlas;


    bool auto_spin_mode;

    public UILinesManager m_lines_manager;

    AudioSource barabansSource;

    internal bool last_spin_is_free = false;
    public float volume = 1.0f;
    public float pitch = 1.0f;

    bool isBigMegaWin;

    public static  UISlotController instance = null;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Barabans are generated only in the callback passed to InitAtlases. The lines manager gets
    /// the model immediately.
    /// </summary>
    void Start()
    {
        m_player = World.player;
        m_slot = new SlotModel();
        m_slot.InitAtlases(OnInitedSlotModel);
        m_lines_manager.Init(m_slot, this);
        CheckChangeExpire();
        Player.onLinesCountUpdated += new Player.EventInt(OnLinesCountChanged);
        UIBaraban.OnBarababanStop += new UIBaraban.EventBaraban(OnBarababanStop);
    }

    int handleFeedbackCount = 0;
    string[] feedbackClipNames = {"amazing",
                                    "awesome",
                                    "great_job",
                                    "jackpot",
                                    "make_it_a_double" };

    public int GetAniBarRation()
    {
        return m_slot.anibar;
    }

    void OnLinesCountChanged(int lines_count)
    {
        m_lines_manager.ShowCurrentLines(lines_count);
    }

    void OnInitedSlotModel()
    {
        m_slot.GenerateBarabans(this);
    }

    /// <summary>
    /// Line animation is reset and auto mode latched before the isPlaying check, so a call during a
    /// spin still clears the shown lines. If the stake exceeds the coins, auto mode is turned off,
    /// the add-funds window opens and OnSpinCancelEvent fires without charging. For example, a bet
    /// of 2 over 10 lines with 15 coins cancels; with 25 coins, 20 is deducted and added to total
    /// bets.
    /// </summary>
    internal void Spin()
    {
        m_lines_manager.ResetAnimation();

        auto_spin_mode = UISpinButton.AutoMode;
        if (isPlaying)
            return;

        var bet = m_player.get_last_bet() * m_player.get_last_bet_lines();
        if (bet > m_player.get_monets())
        {
            SetAutoSpinMode(false);
            WindowManager.show_window(EGameWindow.wnd_add_found, null, null);
            if (OnSpinCancelEvent != null)
            {
                OnSpinCancelEvent();
            }

            return;
        }

        SoundManager.PlayFX("Spin Button");

        isPlaying = true;
        m_player.update_monets(-bet);
        m_player.update_total_bets(bet);

        m_slot.Spin(m_player.get_last_bet(), m_player.get_last_bet_lines(), barabans, 1f);
        if (OnSpinEvent != null)
        {
            OnSpinEvent();
            if (SoundManager.enable_sound) {
                // The returned AudioSource is kept so OnAllBarabansStop can stop the sound.
                barabansSource = NGUITools.PlaySound(barabansClip, volume, pitch);
            }
        }

        StartCoroutine(RunStopEvent());
    }

    IEnumerator RunStopEvent()
    {
        yield return new WaitForSeconds(0.2f);
        if (OnCanStopEvent != null)
        {
            OnCanStopEvent();
        }
    }
    
    private void OnBarababanStop(UIBaraban baraban)
    {
        // Settlement keys on the id equal to the last array index, so ids are expected to run from
        // 0 to Length-1.
        if(baraban.id == barabans.Length-1)
        {
            OnAllBarabansStop();
        }
    }

    internal void Stop()
    {
        if (isPlaying)
        {
            m_slot.Stop(barabans);
            SoundManager.PlayFX("stop_button");
        }
    }

    /// <summary>
    /// Winnings are credited and windows queued before isPlaying clears. When any window is queued,
    /// no auto-spin timer starts here, and OnCloseWindowList spins after the windows close.
    /// Otherwise a zero win waits 0.8 s before the next auto spin. A win waits 1 s, showing all
    /// lines and clearing them after 0.5 s. Manual mode instead cycles the won lines.
    /// </summary>
    private void OnAllBarabansStop()
    {

        if (barabansSource != null)
        {
            barabansSource.Stop();
        }

        SoundManager.StopLongFX();

        auto_spin_mode = UISpinButton.AutoMode;

        float win_sum = m_slot.GetSpinResult().CalculateWonResult();

        if (win_sum > 0)
        {
            win_sum = CheckBoostCounter(win_sum);
            m_player.update_monets(win_sum);
            m_player.update_total_wins(win_sum);
        }

        CheckExtraMarksFound();
        isBigMegaWin = false;
        CheckBigMegaWin(win_sum);
        CheckChangeExpire();
        isPlaying = false;

        if (win_sum == 0)
        {
            if (auto_spin_mode)
            {
                if (WindowManager.WindowsCountInList == 0)
                {
                    StartCoroutine("wait_for_second", 0.8f);
                }
                SoundManager.PlayFX("cut_4_nojny");
            }
        }
        else
        {
            SoundManager.PlayFX("cash");
            if (auto_spin_mode)
            {
                m_lines_manager.ShowAllLines();
                StartCoroutine("wait_and_hide_win_lines", 0.5f);
                if (WindowManager.WindowsCountInList == 0)
                {
                    StartCoroutine("wait_for_second", 1.0f);
                }
            }
            else
            {
                m_lines_manager.ShowWonLines();
            }
        }

        if (WindowManager.WindowsCountInList > 0)
        {
            WindowManager.show_windows_list(OnCloseWindowList);
        }
        if (OnStopEvent != null)
        {
            OnStopEvent();
        }
        if (OnWinEvent != null)
        {
            WinInfo e = new WinInfo();
            e.auto_spin_mode = auto_spin_mode;
            e.coins = win_sum;
            OnWinEvent(e);
        }
        SoundManager.StopFX("bonus_rotation");
        SpinCounter.AddSpin();
    }

    /// <summary>
    /// Plain marks are ignored and bonus counts go to CheckBonus. Every other type is forwarded
    /// with its count to OnGameMarkFound.
    /// </summary>
    private void CheckExtraMarksFound()
    {
        var extraMarks = m_slot.GetSpinResult().CheckExtraMark();
        foreach (var mark in extraMarks)
        {
            switch (mark.Key)
            {
                case EExtraMarkType.mark:
                    break;
                case EExtraMarkType.bonus:
                    CheckBonus(mark.Value);
                    break;
                default:
                    if (OnGameMarkFound != null)
                    {
                        OnGameMarkFound(mark.Key, mark.Value);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// After a big or mega win, once total spins reach the stored rate target (default 500), the
    /// target rises by 500 and the rate-us window opens. For example, at 520 spins with target 500
    /// the window shows, and the next target is 1000.
    /// </summary>
    private void OnCloseWindowList()
    {
        if (isBigMegaWin && PlayerPrefs.GetInt(Player.TOTAL_SPIN, 0) >= PlayerPrefs.GetInt(Player.RATE_US_TARGET, 500))
        {
            PlayerPrefs.SetInt(Player.RATE_US_TARGET, PlayerPrefs.GetInt(Player.RATE_US_TARGET, 500) + 500);
            PlayerPrefs.Save();
            WindowManager.show_window(EGameWindow.wnd_rate_us, null, null);
        }

        if (UISpinButton.AutoMode)
        {
            Spin();
        }
    }

    /// <summary>
    /// A positive boost counter multiplies the win once and is then reset to 0. For example, a win
    /// of 30 with counter 3 pays 90.
    /// </summary>
    private float CheckBoostCounter(float score)
    {
        if(m_player.get_boost_counter() > 0)
        {
            score *= m_player.get_boost_counter();
            m_player.set_boost_counter(0);
        }

        return score;
    }


    /// <summary>
    /// A count of one or more picks a random game window. The bonus-game window also turns auto
    /// mode off. The window is queued, not shown, and bonus sprites are told to animate.
    /// </summary>
    private void CheckBonus(int bonus_count)
    {
        if (bonus_count >= 1)
        {
            var bonusGame = World.GetRandomGame();
            if (bonusGame == EGameWindow.wnd_bonus_game)
            {
                SetAutoSpinMode(false);
            }
            WindowManager.add_window_to_show_list(bonusGame, null, null);
            if (AnimateBonusEvent != null)
            {
                AnimateBonusEvent();
            }
        }
    }

    /// <summary>
    /// Picks a replacement tier by player age. The first play uses the high table, under two days
    /// since first entry uses medium, and under seven days uses low; later players get the original
    /// set. Each tier passes the first key its dictionary enumerates, or the enum default when that
    /// dictionary is empty.
    /// </summary>
    private void CheckChangeExpire()
    {
        if (m_player.play_times() == 1)
        {
            var first_key = default(EExtraMarkType);
            foreach (var altList in m_slot.replace_info_high)
            {
                first_key = altList.Key;
                break;
            }
            m_slot.changeExtraHigh(first_key);
        }
        else if (m_player.get_first_time_enter().AddDays(2) > DateTime.Now)
        {
            var first_key = default(EExtraMarkType);
            foreach (var altList in m_slot.replace_info_medium)
            {
                first_key = altList.Key;
                break;
            }
            m_slot.changeExtraMedium(first_key);
        }
        else if (m_player.get_first_time_enter().AddDays(7) > DateTime.Now)
        {
            var first_key = default(EExtraMarkType);
            foreach (var altList in m_slot.replace_info_low)
            {
                first_key = altList.Key;
                break;
            }
            m_slot.changeExtraLow(first_key);
        }
        else
        {
            m_slot.changeExtraOriginal();
        }
    }

    /// <summary>
    /// Ratios are the win over the total stake, checked from the highest threshold down so only one
    /// outcome applies. For example, stake 10 and win 250 with megawin 20 gives ratio 25, which
    /// queues the mega window with win, ratio, megawin and megawin+20. A ratio between feedback and
    /// bigwin instead plays a random praise clip and shows its name upper-cased, with underscores
    /// turned to spaces.
    /// </summary>
    private void CheckBigMegaWin(float win_sum)
    {
        if(win_sum == 0)
        {
            return;
        }
        float bet = m_player.get_last_bet() * m_player.get_last_bet_lines();

        if (win_sum / bet >= m_slot.megawin)
        {
            WindowManager.add_window_to_show_list(EGameWindow.wnd_mega_win, new float[] { win_sum,
                                                                                                (win_sum / bet),
                                                                                                m_slot.megawin,
                                                                                                m_slot.megawin + 20}, null);
         
            isBigMegaWin = true;
        }
        else if (win_sum / bet >= m_slot.bigwin)
        {
            WindowManager.add_window_to_show_list(EGameWindow.wnd_big_win, new float[] { win_sum,
                                                                                                (win_sum / bet),
                                                                                                m_slot.bigwin,
                                                                                                m_slot.megawin }, null);
            isBigMegaWin = true;
        }
        else if (win_sum / bet >= m_slot.feedback)
        {
            string feedbackClipName = feedbackClipNames[UnityEngine.Random.Range(0, feedbackClipNames.Length)];
            SoundManager.PlayFX(feedbackClipName);
            feedbackClipName = feedbackClipName.Replace('_', ' ').ToUpper();
            
            feedbackLabel.text = feedbackClipName;

            feedbackLabel.gameObject.SetActive(true);
            TweenAlpha ta = TweenAlpha.Begin(feedbackLabel.gameObject, 0.5f, 1);
            ta.OnEndTweenAction = handleFeedback;

        }
    }

    /// <summary>
    /// A three-step chain counted by handleFeedbackCount. The first callback holds the label opaque
    /// for 1 s, the second fades it out over 0.5 s, and the third hides it and resets the counter.
    /// </summary>
    public void handleFeedback(UITweener sender)
    {
        GameObject fl = feedbackLabel.gameObject;
        handleFeedbackCount++;
        switch (handleFeedbackCount)
        {
            case 1:
                TweenAlpha ta = TweenAlpha.Begin(fl, 1f, 1.0f);
                ta.OnEndTweenAction = handleFeedback;
                break;
            case 2:
                ta = TweenAlpha.Begin(fl, 0.5f, 0.0f);
                ta.OnEndTweenAction = handleFeedback;
                break;
            case 3:
                fl.SetActive(false);
                handleFeedbackCount = 0;
                break;
        }
    }



    IEnumerator wait_and_hide_win_lines(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        m_lines_manager.ResetAnimation();
    }

    /// <summary>
    /// AutoMode is checked again after the delay, so switching auto off during the pause cancels
    /// the next spin.
    /// </summary>
    IEnumerator wait_for_second(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (UISpinButton.AutoMode)
        {
            Spin();
        }
        yield return 0;
    }

    internal void SetAutoSpinMode(bool auto_spin)
    {
        UISpinButton.AutoMode = auto_spin;
    }

    internal List<UIBarabanSprite> GetSpritesByType(EExtraMarkType markType)
    {
        List<UIBarabanSprite> findedSprites = new List<UIBarabanSprite>();
        for(int i=0; i<barabans.Length;i++)
        {
            foreach(var sprite in barabans[i].GetSpritesResult())
            {
                if (sprite.markInfo.markType == markType)
                {
                    findedSprites.Add(sprite);
                    
                }                
            }
        }
        return findedSprites;
    }

    #region WIN EVENTS

    public delegate void EventWin(WinInfo winInfo);
    public static event EventWin OnWinEvent;
    public class WinInfo
    {
        public float coins;
        public bool auto_spin_mode;
    }

    #endregion


    #region Destroy LifeCycle
    void OnDestroy()
    {
        isPlaying = false;
        UIBaraban.OnBarababanStop -= new UIBaraban.EventBaraban(OnBarababanStop);
        Player.onLinesCountUpdated -= new Player.EventInt(OnLinesCountChanged);
    }
    #endregion
}
