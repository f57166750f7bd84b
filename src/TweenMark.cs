/*
 * Animates a winning reel symbol by scaling it along the element-win curve from SlotTweenManager,
 * using unscaled real time, then removes itself. While the symbol is at least 1.19 times its base
 * scale, it is raised to depth 100 and flashes toward gray. Dropping below that restores depth 0
 * and white. Create it through Begin, which supplies the curve, base scale and duration.
 */
using UnityEngine;

public class TweenMark : IgnoreTimeScale
{
	private float startTime;
	private float playTime;
	private AnimationCurve curve;

	private bool isTweenColor;

	void Update()
	{
		float delta = UpdateRealTimeDelta();

		// startTime holds elapsed time counting up from zero, not a start timestamp.
		startTime += delta;

		transform.localScale = m_scale * curve.Evaluate(startTime);	

		if(!isTweenColor)
		{
			if(transform.localScale.x / m_scale.x >= 1.19f)
			{
				isTweenColor = true;
				GetComponent<UIWidget>().depth = 100;

				TweenColor color = TweenColor.Begin(this.gameObject, 0.125f, Color.gray);
				color.style = UITweener.Style.PingPong;
				
			}
		}

		if(isTweenColor)
		{
			if(transform.localScale.x / m_scale.x < 1.19f)
			{
				isTweenColor = false;
				GetComponent<UIWidget>().depth = 0;
				Destroy(this.GetComponent<TweenColor>());
				GetComponent<UIBarabanSprite>().color = Color.white;
			}
		}

		if(startTime >= playTime)
		{
			// MakePixelPerfect resets the sprite to its native size before the component destroys
			// itself.
			GetComponent<UIBarabanSprite>().MakePixelPerfect();
			Destroy(this);
		}
	}

	Vector3 m_scale = Vector3.one;

	public static TweenMark Begin(GameObject go, Vector3 scale) 
	{
		TweenMark comp = go.AddComponent<TweenMark>();
		comp.curve = SlotTweenManager.get_curve(ETweenType.elemet_win);
		comp.m_scale = scale;
		// Duration is the latest keyframe time, so a curve whose keys end at 1.5 plays for 1.5
		// seconds.
		foreach(Keyframe kf in comp.curve.keys)
			if(kf.time > comp.playTime) comp.playTime = kf.time;

		return comp;
	}
}
