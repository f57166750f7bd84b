// Stand-in for NGUI's tweeners: each frame they advance in simulated time and set their target's value; a Once tween disables itself before its end callbacks run.
using System;
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mLast;

	protected virtual void OnEnable()
	{
		mLast = Time.realtimeSinceStartup;
	}

	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup, delta = Mathf.Max(0f, now - mLast);
		mLast = now;
		return delta;
	}
}

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }
	public enum UIType { none, label, slider }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public Action<UITweener> OnEndTweenAction;
	public Action<object> ActionValue;

	float mTime, mFactor;

	public float tweenFactor { get { return mFactor; } }

	public void RestartTimer()
	{
		mTime = 0f;
		mFactor = 0f;
	}

	/// <summary>
	/// Only plays forward from a factor of 0; NGUI's tweener can also run backward (Play(false),
	/// Toggle), which this stub lacks.
	/// </summary>
	protected void Update()
	{
		mTime += UpdateRealTimeDelta();
		if (mTime < delay) return;
		float t = duration > 0f ? (mTime - delay) / duration : 1f;
		if (style == Style.Once) mFactor = Mathf.Min(t, 1f);
		else if (style == Style.Loop) mFactor = t - Mathf.Floor(t);
		else mFactor = 1f - Mathf.Abs(t % 2f - 1f);
		OnUpdate(Sample(mFactor));
		// A callback of OnUpdate may have restarted the tween, which sets the factor back to 0.
		if (style != Style.Once || mFactor < 1f) return;
		enabled = false;
		if (OnEndTweenAction != null) OnEndTweenAction(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	float Sample(float f)
	{
		switch (method)
		{
			case Method.EaseIn: return 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
			case Method.EaseOut: return Mathf.Sin(0.5f * Mathf.PI * f);
			case Method.EaseInOut: return f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI);
		}
		return f;
	}

	protected abstract void OnUpdate(float factor);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.style = Style.Once;
		comp.RestartTimer();
		comp.enabled = true;
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	UIWidget mWidget;

	public float alpha
	{
		get { return widget != null ? widget.alpha : 0f; }
		set { if (widget != null) widget.alpha = value; }
	}

	UIWidget widget
	{
		get { if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>(); return mWidget; }
	}

	protected override void OnUpdate(float factor)
	{
		alpha = from * (1f - factor) + to * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		return comp;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float from, float to)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = from;
		comp.to = to;
		return comp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	UIWidget mWidget;

	public Color color
	{
		get { return widget != null ? widget.color : Color.white; }
		set { if (widget != null) widget.color = value; }
	}

	UIWidget widget
	{
		get { if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>(); return mWidget; }
	}

	protected override void OnUpdate(float factor)
	{
		color = Color.Lerp(from, to, factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}
