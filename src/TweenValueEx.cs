/*
 * Interpolates a float between from and to and hands each value to the setValueFunction delegate,
 * if one is assigned. Begin starts from the last computed value, so repeated calls continue
 * smoothly.
 */
using System;
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Value (float)")]
public class TweenValueEx : UITweener
{
    public float from;

    private float _value;

	public Transform target;

    public Action<float> setValueFunction;
	
	public float to = 1f;

    public float Value
    {
        get { return _value; }
        set { _value = value; }
    }

	protected override void OnUpdate (float factor)
	{
		_value = from * (1f - factor) + to * factor;
        if (setValueFunction != null)
        {
            setValueFunction(_value);
        }
	}

    static public TweenValueEx Begin(GameObject go, float duration, float targetValue)
    {
        TweenValueEx comp = UITweener.Begin<TweenValueEx>(go, duration);
        comp.from = comp._value;
        comp.to = targetValue;
        return comp;
    }
}
