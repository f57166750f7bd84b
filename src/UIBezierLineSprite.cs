/*
 * An NGUI sprite that draws a Bézier path as a strip of quads, one per sample interval, with each
 * quad reaching half_width to either side of the curve. FillSegment and FillSubSegment append
 * vertices, UVs and colours to lists that only grow. OnFill hands the whole accumulated list to
 * NGUI when the widget rebuilds, so callers call MarkAsChanged after appending. Init reads the
 * sprite's outer UV rectangle on the first fill.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBezierLineSprite : UISprite
{
    private bool inited = false;

    private Vector2 u1;
    private Vector2 u2;

    private List<Vector3> v = new List<Vector3>();
    private List<Vector2> u = new List<Vector2>();
    private List<Color> c = new List<Color>();

    private float half_width = 8;

    void Start()
    {
        this.transform.localScale = Vector3.one;
    }

    void Init() {
        mOuterUV = NGUIMath.ConvertToTexCoords(sprite.outer, atlas.texture.width, atlas.texture.height);
        u1 = new Vector2(mOuterUV.xMin, mOuterUV.yMin);
        u2 = new Vector2(mOuterUV.xMax, mOuterUV.yMax);
        inited = true;
    }

    public void FillSegment(BezierLine line, int segment_id) {
        if (!inited) {
            Init();
        }

        BezierSegment segment = line.GetSegment(segment_id);

        // n samples give n-1 quads, indexed 1 to n-1.
        for (int i = 1; i < segment.segments_per_line; i++)
        {
            FillSubSegment(line, segment, i);
        }

        MarkAsChanged();
    }

    public void FillSubSegment(BezierLine line, BezierSegment bs, int sub_segment_id){
        if (!inited)
        {
            Init();
        }

        float t0 = (1f * (sub_segment_id - 1)) / (bs.segments_per_line - 1);
        float t1 = 1f * (sub_segment_id) / (bs.segments_per_line - 1);

        Vector3 prev_point = line.Evaluate(t0, bs);
        Vector3 it_point = line.Evaluate(t1, bs);

        // The interval's direction, scaled to half_width and rotated by -90 and 90 degrees,
        // offsets the corners to both sides at both ends; with the default width each quad is 16
        // units across.
        Vector3 _v1 = prev_point + UILineRenderer.RotateVector(((it_point - prev_point).normalized * half_width), -90);
        Vector3 _v2 = prev_point + UILineRenderer.RotateVector(((it_point - prev_point).normalized * half_width), 90);

        Vector3 _v3 = it_point + UILineRenderer.RotateVector(((it_point - prev_point).normalized * half_width), 90);
        Vector3 _v4 = it_point + UILineRenderer.RotateVector(((it_point - prev_point).normalized * half_width), -90);

        v.Add(_v1); v.Add(_v2); v.Add(_v3); v.Add(_v4);
        // The UV corners follow the vertex order, so the whole sprite rectangle is stretched over
        // every quad.
        u.Add(u2); u.Add(new Vector2(u2.x, u1.y)); u.Add(u1); u.Add(new Vector2(u1.x, u2.y));
        c.Add(Color.white); c.Add(Color.white); c.Add(Color.white); c.Add(Color.white);
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
        v.ForEach(vv => verts.Add(vv));
        u.ForEach(uu => uvs.Add(uu));
        c.ForEach(cc => cols.Add(cc));
	}
}
