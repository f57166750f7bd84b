/*
 * Converts between RGB and HSV with every component in 0..1, hue as a fraction of a full turn;
 * alpha is ignored, and HSVToRGB returns opaque colours.
 */
using UnityEngine;

public class UtilsColor
{
	public static void RGBToHSV(Color color, out float h, out float s, out float v)
	{
		float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		float delta = max - min;

		v = max;
		s = max > 0f ? delta / max : 0f;
		h = 0f;
		if (delta > 0f)
		{
			if (max == color.r)
				h = (color.g - color.b) / delta;
			else if (max == color.g)
				h = 2f + (color.b - color.r) / delta;
			else
				h = 4f + (color.r - color.g) / delta;
			// Scales the 0..6 sector offset to a turn: pure green gives 2/6, about 0.333, and (1,
			// 0, 0.5) gives -0.5/6, wrapped to about 0.917.
			h /= 6f;
			if (h < 0f)
				h += 1f;
		}
	}

	public static Color HSVToRGB(float h, float s, float v)
	{
		// Hue wraps into 0..1 first, so 1.25 acts as 0.25: sector 1.5, i = 1, f = 0.5.
		float sector = (h - Mathf.Floor(h)) * 6f;
		int i = (int)sector;
		float f = sector - i;
		float p = v * (1f - s);
		float q = v * (1f - s * f);
		float t = v * (1f - s * (1f - f));

		switch (i)
		{
			case 0: return new Color(v, t, p);
			case 1: return new Color(q, v, p);
			case 2: return new Color(p, v, t);
			case 3: return new Color(p, q, v);
			case 4: return new Color(t, p, v);
			default: return new Color(v, p, q);
		}
	}
}
