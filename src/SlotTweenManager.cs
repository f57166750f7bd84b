/*
 * Builds a fresh scale curve for each tween type; times are in seconds.
 */
using UnityEngine;

public class SlotTweenManager
{
	public static AnimationCurve get_curve(ETweenType type)
	{
		switch (type)
		{
			case ETweenType.window_show:
				// Grows from 0.01 to an overshoot of 1.1 at 0.2, then settles to 1 at 0.3.
				return new AnimationCurve(new Keyframe(0f, 0.01f), new Keyframe(0.2f, 1.1f), new Keyframe(0.3f, 1f));
			case ETweenType.window_hide:
				return new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.2f, 0.01f));
			default:
				// Two pulses up to 1.25 over one second.
				return new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.25f, 1.25f), new Keyframe(0.5f, 1f), new Keyframe(0.75f, 1.25f), new Keyframe(1f, 1f));
		}
	}
}
