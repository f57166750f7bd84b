/*
 * Draws a polyline as an NGUI sprite: OnFill adds one separate quad per pair of consecutive
 * points, lineWidth wide, mapped to the whole sprite image and tinted with the widget colour.
 */
using UnityEngine;

public class UILineRenderer : UISprite
{
	public float lineWidth = 10;
	public Vector3[] points = new Vector3[0];

	public static Vector3 RotateVector(Vector3 v, float angle)
	{
		float rad = angle * Mathf.Deg2Rad;
		float cos = Mathf.Cos(rad);
		float sin = Mathf.Sin(rad);
		return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
	}

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		Rect uv = new Rect(0f, 0f, 1f, 1f);
		// The sprite is null whenever the atlas is, so the atlas is set here; without a sprite or
		// texture the full 0..1 texture is used.
		if (sprite != null && atlas.texture != null)
			uv = NGUIMath.ConvertToTexCoords(sprite.outer, atlas.texture.width, atlas.texture.height);

		for (int i = 1; i < points.Length; i++)
		{
			// Half the width across the segment: from (0,0) to (10,0) with width 10, (5,0) turned
			// 90 degrees gives (0,5), so the corners sit at y -5 and +5.
			Vector3 side = RotateVector((points[i] - points[i - 1]).normalized * lineWidth * 0.5f, 90);
			verts.Add(points[i - 1] - side);
			verts.Add(points[i - 1] + side);
			verts.Add(points[i] + side);
			verts.Add(points[i] - side);
			uvs.Add(new Vector2(uv.xMin, uv.yMin));
			uvs.Add(new Vector2(uv.xMin, uv.yMax));
			uvs.Add(new Vector2(uv.xMax, uv.yMax));
			uvs.Add(new Vector2(uv.xMax, uv.yMin));
			for (int c = 0; c < 4; c++)
				cols.Add(color);
		}
	}
}
