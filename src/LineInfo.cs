/*
 * Describes one payline, read from JSON: the row index it crosses on each reel (pivots), a color,
 * and optional per-reel vertical offsets. CheckWonDeep walks a spin's marks along the pivots to
 * find the matching run and its multiplier. ShowLine builds the line through GenerateLine on first
 * use, fades it out, animates the winning marks and pops up the score. GenerateLabelWonScore needs
 * line_go to exist already.
 */
using UnityEngine;
using System.Collections.Generic;
public class LineInfo
{
    public int id;
    public int[] pivots = new int[0];
    public Color lineColor = Color.white;

    /// <summary>
    /// Optional per-reel y offsets for line points and the score label; reels past its length get
    /// no offset.
    /// </summary>
    int[] dy = new int[0];

    public LineInfo(OnePF.JSON json)
    {
        id = json.ToInt("id");
        pivots = json.ToArray<int>("pivots");
        int[] colorValue = json.ToArray<int>("color");
        if (json.fields.ContainsKey("dy"))
        {
            dy = json.ToArray<int>("dy");
        }

        // Fewer than three color entries keep the default white, and alpha is always opaque.
        if (colorValue.Length > 2)
        {
            lineColor = new Color32((byte)colorValue[0], (byte)colorValue[1], (byte)colorValue[2], 0xff);
        }
    }
    /// <summary>
    /// Returns the run length minus one, or -1 when a reel is missing, and sets mark to the mark
    /// that leads the run. It multiplies multiple by each visited mark's multiple, so the value
    /// passed in scales the result.
    /// </summary>
    public int CheckWonDeep(Dictionary<int, MarkInfo[]> table, ref MarkInfo mark, ref int multiple, ref bool aniBar)
    {
        int score = -1;
        bool isScatters = false;
        mark = table[0][pivots[0]];

        for (int item = 0; item < pivots.Length; ++item)
        {
            if (!table.ContainsKey(item) || (table[item].Length < pivots[item]))
                return -1; // Whole line is not found

            // A cherry anywhere on the line switches to scatter counting. Cherries and wilds then
            // each add one wherever they sit, and other marks neither add to the score nor stop
            // the walk.
            if (table[item][pivots[item]].markType == EExtraMarkType.cherry)
                isScatters = true;
        }
        for (int item = 0; item < pivots.Length; ++item)
        {
            MarkInfo currentMark = table[item][pivots[item]];
            // This multiplication happens before the match check, so the mark that breaks the run
            // also contributes its multiple.
            multiple *= currentMark.multiple;
            // Marks match only when they are the same MarkInfo instance. A leading wild hands the
            // lead to the first different mark: W, A, A, B scores 0, 1 and 2, then breaks and
            // returns 2.
            if (currentMark.markType == EExtraMarkType.cherry || !isScatters && mark.markType == EExtraMarkType.wild && mark != currentMark)
            {
                mark = currentMark;
                score += 1;
            }
            else
            {

                if ((!isScatters) && mark == currentMark || currentMark.markType == EExtraMarkType.cherry || currentMark.markType == EExtraMarkType.wild)
                    ++score;
                else
                {
                    if (!isScatters)
                    {
                        // Two different bar marks still extend the run, and they flag aniBar so
                        // that ShowLine animates every mark on the line.
                        if (mark.markType == EExtraMarkType.bar && currentMark.markType == EExtraMarkType.bar)
                        {
                            aniBar = true;
                            score += 1;
                        }
                        else
                            break;
                    }
                }
            }
        }
        // A run led only by wilds drops its accumulated multiplier.
        if(mark.markType == EExtraMarkType.wild)
        {
            multiple = 1;
        }
        return score;
    }

    public void ShowLine(UISlotController slotController, SpinResult.WonLineInfo wonInfo = null, System.Action<UITweener> OnEndShowLine = null)
    {
        if (line_go == null)
            GenerateLine(slotController);

        if (line_go != null)
        {
            // Both line objects fade from opaque to clear over 1.5 s; OnEndShowLine fires when the
            // wide line's fade ends.
            TweenAlpha tween = TweenAlpha.Begin(line_go, 1.5f, 0f);

            tween.from = 1f;

            tween.method = UITweener.Method.EaseIn;
            tween.OnEndTweenAction = OnEndShowLine;

            TweenAlpha tweenOver = TweenAlpha.Begin(line_go_over, 1.5f, 0f);
            tweenOver.from = 1f;
            tweenOver.method = UITweener.Method.EaseIn;
        }

        if (wonInfo != null)
        {
            for (int item = 0; item < slotController.barabans.Length; ++item)
            {
                // A reel's mark animates when the win came from bars, when the mark is wild, or
                // when its sprite name matches the leading mark's.
                if(wonInfo.anibar || slotController.barabans[item].GetSpriteById(pivots[item]).markInfo.markType == EExtraMarkType.wild
                    || wonInfo.leadMark.spriteName == slotController.barabans[item].GetSpriteById(pivots[item]).spriteName)
                    slotController.barabans[item].AnimateSprite(pivots[item], line_go.transform.localPosition);
            }
            GenerateLabelWonScore(slotController, wonInfo.score);
        }
    }

    public GameObject line_go;
    public GameObject line_go_over;
    public void GenerateLine(UISlotController slotController)
    {
        // Both objects get the same name. The wide colored line is drawn first, and a 25-wide
        // white line with depth 1 goes on top of it.
        line_go = new GameObject("Line_" + id.ToString().PadLeft(2, '0'));
        line_go.transform.parent = slotController.transform;
        line_go.transform.localScale = Vector3.one;
        line_go.transform.localPosition = new Vector3(0, 0, -1);

        UILineRenderer renderer = line_go.AddComponent<UILineRenderer>();
        renderer.atlas = slotController.InterfaceAtlas;
        renderer.spriteName = slotController.m_lines_manager.winLinesSpriteName;
        renderer.lineWidth = 40;

        List<Vector3> points = new List<Vector3>();

        for (int item = 0; item < slotController.barabans.Length; ++item)
        {
            Vector3 pos = slotController.barabans[item].GetSpritePosition(pivots[item]);
            Vector3 pos1 = line_go.transform.InverseTransformPoint(pos);
            if (item < dy.Length)
            {
                pos1.y += dy[item];
            }
            points.Add(pos1);

        }
        Vector3 startPoint = points[0];
        startPoint.x -= 200;
        points.Insert(0, startPoint);
        Vector3 endtPoint = points[points.Count - 1];
        endtPoint.x += 200;
        points.Add(endtPoint);

        renderer.points = points.ToArray();
        renderer.color = lineColor;

        renderer.MarkAsChanged();

        line_go_over = new GameObject("Line_" + id.ToString().PadLeft(2, '0'));
        line_go_over.transform.parent = slotController.transform;
        line_go_over.transform.localScale = Vector3.one;
        line_go_over.transform.localPosition = new Vector3(0, 0, -1);

        UILineRenderer renderer_over = line_go_over.AddComponent<UILineRenderer>();
        renderer_over.atlas = slotController.InterfaceAtlas;
        renderer_over.spriteName = slotController.m_lines_manager.winLinesSpriteName;
        renderer_over.lineWidth = 25;
        renderer_over.points = points.ToArray();
        renderer_over.color = Color.white;
        renderer_over.MarkAsChanged();
        renderer_over.depth = 1;
    }

    public void GenerateLabelWonScore(UISlotController slotController, float score)
    {
        // Picks the middle reel, or the left one of the two middle reels: 5 pivots give index 2
        // and 4 pivots give index 1.
        int center = Mathf.CeilToInt(pivots.Length * 0.5f) - 1;

        Vector3 pos = slotController.barabans[center].GetSpritePosition(pivots[center]);
        Vector3 pos1 = line_go.transform.InverseTransformPoint(pos);

        if (center < dy.Length)
        {
            pos1.y += dy[center];
        }
        pos1.z = -3;
        var go = new GameObject("WON_LABEL");
        go.transform.parent = slotController.transform;
        go.transform.localPosition = pos1;
        UILabel label = go.AddComponent<UILabel>();
        label.depth = 10;
        label.color = lineColor;
        label.font = World.GameFont;
        label.effectStyle = UILabel.Effect.Outline;
        label.effectColor = Color.black;
        label.text = string.Format("{0:0.##}", score);
        go.transform.localScale = new Vector3(10, 10, 1);
        TweenScale.Begin(go, 1f, new Vector3(100, 100, 0)).method = UITweener.Method.EaseOut;

        UnityEngine.Object.Destroy(go, 1.05f);
    }
}
