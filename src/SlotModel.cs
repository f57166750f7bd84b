/*
 * Holds one slot setup loaded through SlotConfig: the mark, baraban and line tables, three levels
 * of mark replacement rules and a few payout settings. It produces random mark sequences per
 * baraban. These either go into a standalone SpinResult, or feed UIBaraban objects for an animated
 * spin whose outcome is kept as the current result. Only one replacement level is active at a
 * time, and it is undone before another is applied. Atlases are assigned synchronously, and the
 * callback runs before InitAtlases returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SlotModel
{
    public Dictionary<int, MarkInfo> marks_info = new Dictionary<int, MarkInfo>();
    public Dictionary<int, BarabanInfo> barabans_info = new Dictionary<int, BarabanInfo>();
    public Dictionary<int, LineInfo> lines_info = new Dictionary<int, LineInfo>();
    private Action onInitedAction;
    private Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

    /// <summary>
    /// Rule sets keyed by mark type, filled from the extra_change_high, _medium and _low sections;
    /// at most one of them is applied to the barabans at a time.
    /// </summary>
    public Dictionary<EExtraMarkType, ReplaceInfo> replace_info_high = new Dictionary<EExtraMarkType, ReplaceInfo>();
    public Dictionary<EExtraMarkType, ReplaceInfo> replace_info_medium = new Dictionary<EExtraMarkType, ReplaceInfo>();
    public Dictionary<EExtraMarkType, ReplaceInfo> replace_info_low = new Dictionary<EExtraMarkType, ReplaceInfo>();

    private SpinResult spinResult;
    private int counter;

    public int feedback = 5;
    public int anibar = 5;
    public int bigwin = 17;
    public int megawin = 50;

    public SlotModel(string configName)
    {
        SlotConfig config = new SlotConfig(this);

        config.ReadConfig(configName);
    }

    public SlotModel()
    {
        SlotConfig config = new SlotConfig(this);

        config.ReadConfig("dd");
    }

    enum ReplaceType { Original, Low, Medium, High }
    /// <summary>
    /// Original means no replacement is applied, and the constructors leave the state at this
    /// default.
    /// </summary>
    private ReplaceType currentReplace;
    private EExtraMarkType currentMarkType;

    /// <summary>
    /// Applies the high rule for markType after undoing any other active level. A call made while
    /// high is already active does nothing, even for a different markType. The mark type is
    /// recorded even when no rule exists, so the undo path looks up the same key.
    /// </summary>
    public void changeExtraHigh(EExtraMarkType markType)
    {
        if (currentReplace == ReplaceType.High)
        {
            return;
        }
        if (currentReplace != ReplaceType.Original)
        {
            changeExtraOriginal();
        }
        if (replace_info_high.ContainsKey(markType))
        {
            replace_info_high[markType].MakeReplace(barabans_info, false);
        }
        currentMarkType = markType;
        currentReplace = ReplaceType.High;
    }

    public void changeExtraMedium(EExtraMarkType markType)
    {
        if (currentReplace == ReplaceType.Medium)
        {
            return;
        }
        if (currentReplace != ReplaceType.Original)
        {
            changeExtraOriginal();
        }
        if (replace_info_medium.ContainsKey(markType))
        {
            replace_info_medium[markType].MakeReplace(barabans_info, false);
        }
        currentMarkType = markType;
        currentReplace = ReplaceType.Medium;
    }

    public void changeExtraLow(EExtraMarkType markType)
    {
        if (currentReplace == ReplaceType.Low)
        {
            return;
        }
        if (currentReplace != ReplaceType.Original)
        {
            changeExtraOriginal();
        }
        if (replace_info_low.ContainsKey(markType))
        {
            replace_info_low[markType].MakeReplace(barabans_info, false);
        }
        currentMarkType = markType;
        currentReplace = ReplaceType.Low;
    }

    /// <summary>
    /// Undo calls MakeReplace with true for the recorded level and mark type, then sets the state
    /// to Original; with nothing active it only resets the state.
    /// </summary>
    public void changeExtraOriginal()
    {
        switch (currentReplace)
        {
            case ReplaceType.Low:
                if (replace_info_low.ContainsKey(currentMarkType))
                {
                    replace_info_low[currentMarkType].MakeReplace(barabans_info, true);
                }
                break;
            case ReplaceType.Medium:
                if (replace_info_medium.ContainsKey(currentMarkType))
                {
                    replace_info_medium[currentMarkType].MakeReplace(barabans_info, true);
                }
                break;
            case ReplaceType.High:
                if (replace_info_high.ContainsKey(currentMarkType))
                {
                    replace_info_high[currentMarkType].MakeReplace(barabans_info, true);
                }
                break;
        }
        currentReplace = ReplaceType.Original;
    }

    public void GenerateBarabans(UISlotController controller)
    {
        // The array is sized by count but indexed by id, so ids must run from 0 to Count-1. Each
        // baraban is built with one more mark than it shows on screen.
        controller.barabans = new UIBaraban[barabans_info.Count];
        foreach (var keyVal in barabans_info)
        {
            controller.barabans[keyVal.Key] = UIBarabanTools
                .GenerateBaraban(keyVal.Value, controller, GenerateSpriteList(keyVal.Value.id, keyVal.Value.marks_on_screen + 1));
        }
    }

    public SpinResult spin(float bet, int lines_count)
    {
        // Each baraban gets exactly marks_on_screen marks, which AddToResult then takes whole as
        // that column's result.
        var spinResult = new SpinResult(this, bet, lines_count);
        foreach (var baraban in barabans_info)
        {
            spinResult.AddToResult(baraban.Key,
                GenerateSpriteList(baraban.Key, baraban.Value.marks_on_screen));
        }
        return spinResult;
    }

    public void Spin(float bet, int lines_count, UIBaraban[] ui_barabans, float time_rotation)
    {
        // The new result is stored before the marks are generated so the private GenerateBarabans
        // can record them into it. Start times grow by half a second per index: a time of 2 gives
        // 2, 2.5 and 3 for three barabans, so they finish in index order.
        spinResult = new SpinResult(this, bet, lines_count);

        GenerateBarabans(ui_barabans);
        for (int i = 0; i < ui_barabans.Length; i++)
            ui_barabans[i].Spin(time_rotation + i * 0.5f, 0);
    }

    private void GenerateBarabans(UIBaraban[] ui_barabans)
    {
        // Each animated column gets 32 marks, and the array index is used as the baraban id, so
        // ui_barabans must be ordered by id.
        var spritesCounter = 32;
        for (int i = 0; i < ui_barabans.Length; i++)
        {
            var initSprites = GenerateSpriteList(i, spritesCounter);
            if (spinResult != null)
            {
                // The result must be recorded before InitMarkList, which removes the last
                // sprite_count marks from the same list that AddToResult reads.
                spinResult.AddToResult(i, initSprites);
            }
            ui_barabans[i].InitMarkList(initSprites);
        }
    }

    public void Stop(UIBaraban[] ui_barabans)
    {
        // Stops are staggered 0.15 seconds apart by index.
        for (int i = 0; i < ui_barabans.Length; i++)
            ui_barabans[i].Stop(0.15f * i);
    }

    public List<MarkInfo> GenerateSpriteList(int baraban_id, int count)
    {
        // Every id returned by GetRandomRange must exist in marks_info, or the lookup below
        // throws.
        int[] rand_indexes = this.barabans_info[baraban_id].GetRandomRange(count);
        List<MarkInfo> marksIndexes = new List<MarkInfo>();
        for (int i = 0; i < rand_indexes.Length; i++)
        {
            marksIndexes.Add(marks_info[rand_indexes[i]]);
        }
        return marksIndexes;
    }

    public SpinResult GetSpinResult()
    {
        return spinResult;
    }

    public void InitAtlases(System.Action onInitedAction)
    {
        counter = 0;
        this.onInitedAction = onInitedAction;
        LoadAtlases();
    }

    private void LoadAtlases()
    {
        // SetAtlas runs on every mark before the callback, so onInitedAction must be non-null.
        counter = marks_info.Count;
        foreach (var item in marks_info)
        {
            item.Value.SetAtlas();
        }
        onInitedAction();
    }
}
