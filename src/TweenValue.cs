/*
 * Interpolates a float between from and to as the tweener's factor advances, and routes each value
 * according to uiType. A label gets the value as formatted text, and a slider gets it as its
 * value. Any other type passes it to the ActionValue callback and sends it to target by message.
 * Begin continues from the last computed value, while the label and slider helpers take an
 * explicit start value. Restart re-enables the component and resets both the timer and the value.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Value (float)")]
public class TweenValue : UITweener
{
	public UIType uiType;

	public float from;

    private float _value;

	public Transform target;

    public string format = string.Empty;
	
	public float to = 1f;

    public string customFunction = string.Empty;

    public float Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public void Restart()
	{
		enabled = true;
		RestartTimer();
        // Resetting here means Value reads the start value even before the first update runs.
        _value = from;
	}

	protected override void OnUpdate (float factor)
	{
		// Linear blend, for example from 0, to 100, factor 0.25 gives 25.
		_value = from * (1f - factor) + to * factor;
        switch (uiType)
        {
            case UITweener.UIType.label:
                if (target != null)
                {
                    target.GetComponent<UILabel>().text = string.Format(format, _value);
                }
                break;
            case UITweener.UIType.slider:
                if (target != null)
                {
                    target.GetComponent<UISlider>().sliderValue = _value;
                }
                break;
            default:
                if (ActionValue != null)
                {
                    ActionValue(_value);
                }
                if (target != null)
                {
                    // With no customFunction the receiver's SetValue method gets the value.
                    target.SendMessage(string.IsNullOrEmpty(customFunction) ? "SetValue" : customFunction, _value);
                }
                break;

        }
	}

    static public TweenValue Begin(GameObject go, float duration, float targetValue)
    {
        TweenValue comp = UITweener.Begin<TweenValue>(go, duration);
        comp.customFunction = string.Empty;
        // Starting from the last computed value lets a new tween pick up where the previous one
        // stopped; uiType and target keep their existing settings.
        comp.from = comp._value;
        comp.to = targetValue;
        return comp;
    }

    static public TweenValue BeginUILabel(GameObject go, Transform target, float duration, float fromValue, float targetValue, string format = "{0:0}")
    {
        TweenValue comp = UITweener.Begin<TweenValue>(go, duration);
        comp.target = target;
        comp.customFunction = string.Empty;
        comp.uiType = UITweener.UIType.label;
        comp.from = fromValue;
        comp.to = targetValue;
        comp.format = format;
        return comp;
    }

    static public TweenValue BeginUISlider(GameObject go, Transform target, float duration, float fromValue, float targetValue)
    {
        TweenValue comp = UITweener.Begin<TweenValue>(go, duration);
        comp.target = target;
        comp.customFunction = string.Empty;
        comp.uiType = UITweener.UIType.slider;
        comp.from = fromValue;
        comp.to = targetValue;
        return comp;
    }
}
