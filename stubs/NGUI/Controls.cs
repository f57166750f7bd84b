// Stand-in for NGUI's interaction and layout parts: they act on the messages NGUI's input sends (OnClick, OnDrag) and move transforms; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public float GetScaleCoeff()
	{
		return transform.localScale.x;
	}
}

/// <summary>
/// Empty here; NGUI's button tints its target on hover and press.
/// </summary>
public class UIButton : MonoBehaviour {}

/// <summary>
/// Only holds the value here; NGUI's slider follows drags and resizes its foreground.
/// </summary>
public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

/// <summary>
/// NGUI's checkbox also shows or hides its check sprite and handles radio groups; this stub only
/// keeps the state and sends the message.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked, mStarted;

	protected void Start()
	{
		if (!mStarted) mChecked = startsChecked;
		mStarted = true;
	}

	public bool isChecked
	{
		get { return mStarted ? mChecked : startsChecked; }
		set
		{
			mChecked = value;
			mStarted = true;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick()
	{
		isChecked = !isChecked;
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool repositionNow;

	protected void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			int along = maxPerLine > 0 ? n % maxPerLine : n, across = maxPerLine > 0 ? n / maxPerLine : 0;
			if (arrangement == Arrangement.Vertical) { int a = along; along = across; across = a; }
			t.localPosition = new Vector3(cellWidth * along, -cellHeight * across, t.localPosition.z);
			n++;
		}
	}
}

public class UIDragObject : MonoBehaviour
{
	public Transform target;

	/// <summary>
	/// Adds the raw drag delta, with no camera projection or momentum as NGUI's drag does.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		if (target != null) target.localPosition += new Vector3(delta.x, delta.y, 0f);
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	// The drag axis, and the size of the panel's clipped view.
	public Vector2 scale = new Vector2(1f, 0f);
	public Vector2 viewSize;
	public Action onDrag;
	Vector3 mStart;

	protected void Start()
	{
		mStart = transform.localPosition;
	}

	/// <summary>
	/// Moves at once, with no momentum, clipping or spring back inside bounds, unlike NGUI's
	/// draggable panel.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		transform.localPosition += new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
		if (onDrag != null) onDrag();
	}

	// How far the content has been dragged along the axis, from 0 (start) to 1 (its end in view).
	public float VerticalPosition()
	{
		bool x = scale.x != 0f;
		float min = float.MaxValue, max = float.MinValue;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			Vector3 p = transform.InverseTransformPoint(w.transform.position), s = w.transform.localScale;
			float c = x ? p.x : p.y, h = (x ? s.x : s.y) * 0.5f;
			min = Mathf.Min(min, c - h);
			max = Mathf.Max(max, c + h);
		}
		float range = max - min - (x ? viewSize.x : viewSize.y);
		if (range <= 0f) return 0f;
		return Mathf.Clamp01(x ? (mStart.x - transform.localPosition.x) / range : (transform.localPosition.y - mStart.y) / range);
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	protected void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		if ((transform.localPosition - target).magnitude >= 0.5f) return;
		transform.localPosition = target;
		enabled = false;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	// Seconds of pause after each run through the frames.
	public float interval;
	UISprite mSprite;
	UIAtlas mAtlas;
	List<string> mNames = new List<string>();
	float mDelta;
	int mIndex;

	public void Restart()
	{
		mAtlas = null;
		mIndex = 0;
		mDelta = 0f;
		enabled = true;
	}

	protected void Update()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		if (mSprite == null || mSprite.atlas == null || framesPerSecond <= 0) return;
		if (mAtlas != mSprite.atlas)
		{
			mAtlas = mSprite.atlas;
			mNames.Clear();
			foreach (UIAtlas.Sprite s in mAtlas.spriteList)
				if (s.name.StartsWith(namePrefix)) mNames.Add(s.name);
			mNames.Sort();
			mIndex = 0;
		}
		if (mNames.Count == 0 || (mDelta += Time.deltaTime) < 1f / framesPerSecond) return;
		mDelta -= 1f / framesPerSecond;
		mSprite.spriteName = mNames[mIndex];
		if (++mIndex < mNames.Count) return;
		mIndex = 0;
		mDelta -= interval;
	}
}
