/*
 * Records the visible marks of each baraban after a spin and scores them against paylines. Columns
 * arrive from SlotModel through AddToResult. CalculateWonResult then asks each line's LineInfo for
 * its winning depth and lead mark, and turns that into a score from the bet and the mark's ratio.
 * Won lines build up in a list that callers read through GetWonLines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpinResult
{
    public class WonLineInfo
    {
        public int line_id;
        public float score;
        public int line_deep;
        public MarkInfo leadMark;
        public bool anibar;

        public WonLineInfo(int id, float score, int deep, MarkInfo leadMark, bool anibar)
        {
            line_id = id;
            this.score = score;
            line_deep = deep;
            this.anibar = anibar;
            this.leadMark = leadMark;
        }
    }

    private float bet;
    private int lines_count;

    /// <summary>
    /// Maps each baraban id to its visible marks, stored in reverse of the incoming list's tail.
    /// </summary>
    private Dictionary<int, MarkInfo[]> result_table = new Dictionary<int, MarkInfo[]>();
    private List<WonLineInfo> won_lines = new List<WonLineInfo>();
    private SlotModel slotModel;

    public SpinResult(SlotModel slotModel, float bet, int lines_count)
    {
        this.slotModel = slotModel;
        this.bet = bet;
        this.lines_count = lines_count;
        result_table = new Dictionary<int, MarkInfo[]>();
    }

    public List<WonLineInfo> GetWonLines()
    {
        return won_lines;
    }

    public void AddToResult(int baraban_id, List<MarkInfo> marksList)
    {
        int marks_count = slotModel.barabans_info[baraban_id].marks_on_screen;

        // Takes the last marks_on_screen entries and reverses them: from a 32-mark list with 3 on
        // screen, indices 29, 30, 31 become 31, 30, 29. A shorter list makes GetRange throw, and a
        // repeated id replaces the earlier column.
        var result = marksList.GetRange(marksList.Count - marks_count, marks_count);
        result.Reverse();

        if (result_table.ContainsKey(baraban_id))
        {
            result_table[baraban_id] = result.ToArray();
        }
        else
        {
            result_table.Add(baraban_id, result.ToArray());
        }
    }

    public List<UIBarabanSprite> GetMarksByType(EExtraMarkType markType, UISlotController controller)
    {
        List<UIBarabanSprite> marks = new List<UIBarabanSprite>();

        // Columns are indexed by the loop counter, so baraban ids must run from 0 to Count-1; j is
        // the row passed to GetSpriteById.
        for (int i = 0; i < result_table.Count; i++)
        {
            for (int j = 0; j < result_table[i].Length; j++)
            {
                var mark = result_table[i][j].markType;
                if (mark == markType)
                {
                    marks.Add(controller.barabans[i].GetSpriteById(j));
                }
            }
        }
        return marks;
    }

    public Dictionary<EExtraMarkType, int> CheckExtraMark()
    {
        Dictionary<EExtraMarkType, int> extraInfo = new Dictionary<EExtraMarkType, int>();

        for (int i = 0; i < result_table.Count; i++)
        {
            // The first and last rows are skipped: with 3 marks per column only row 1 is counted,
            // and with 5 marks rows 1 to 3 are.
            for (int j = 1; j < result_table[i].Length - 1; j++)
            {
                var mark = result_table[i][j].markType;
                if (extraInfo.ContainsKey(mark))
                    extraInfo[mark] += 1;
                else
                    extraInfo.Add(mark, 1);
            }
        }
        return extraInfo;
    }

    public float CalculateWonResult()
    {
        float totalScore = 0;

        // Lines are numbered from 1, and ids missing from lines_info are skipped.
        for (int i = 1; i <= lines_count; i++)
        {
            MarkInfo lead_mark = null;
            int leadMarkCounter = 1;
            bool anibar = false;
            if (slotModel.lines_info.ContainsKey(i))
            {
                var won_deep = slotModel.lines_info[i].CheckWonDeep(result_table, ref lead_mark, ref leadMarkCounter, ref anibar);
                if (lead_mark != null)
                {
                    float scoreOfLine;
                    // A depth-2 match with the anibar flag pays bet times the model's anibar value
                    // times the lead count: bet 10, anibar 5 and count 1 give 50. Otherwise the
                    // mark's ratio for that depth is used.
                    if (anibar && won_deep == 2)
                    {
                        scoreOfLine = bet * slotModel.anibar * leadMarkCounter;
                    }
                    else
                    {
                        scoreOfLine = bet * lead_mark.rationInfo.GetRation(won_deep) * leadMarkCounter;
                    }
                    // Only positive scores are recorded. won_lines is appended to on every call,
                    // so calling twice lists each line twice.
                    if (scoreOfLine > 0)
                    {
                        won_lines.Add(new WonLineInfo(i, scoreOfLine, won_deep, lead_mark, anibar));
                        totalScore += scoreOfLine;
                    }
                }
            }
        }

        return totalScore;
    }
}
