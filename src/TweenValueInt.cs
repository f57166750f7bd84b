/*
 * Interpolates between two ints, rounding down, and sends functionName to target only when the
 * whole number changes. It sends functionNameFinish once when the end value is reached outside
 * loop mode.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Value (int)")]
public class TweenValueInt : UITweener
{
    public int from;

    public int _value;
    
    int prewValue;

    public Transform target;
    
    public int to = 1;
    
    public string functionName = "SetValue";
    
    public string functionNameFinish = "OnValueFinish";
    
    bool callFinish = false;
    
    public int Value
    {
        get{return _value;}
        set{_value = value;}
    }
    
    protected override void OnUpdate(float factor)
    {
        // Example: from 0, to 10, factor 0.55 gives 5.5, floored to 5.
        _value = Mathf.FloorToInt(from * (1f - factor) + to * factor);
        if ( target != null && prewValue != _value ){
            target.SendMessage(functionName, _value, SendMessageOptions.DontRequireReceiver);
        }
        prewValue = _value;
        // In loop mode, reaching to resets the value to from and skips the finish message.
        if (style == Style.Loop && _value >= to){
            _value = from;
            return;
        }
        else if ( !callFinish && _value == to ){
            if ( target != null )
                target.SendMessage(functionNameFinish, _value, SendMessageOptions.DontRequireReceiver);
            callFinish = true;
        }
    }
    static public TweenValueInt Begin(GameObject go, float duration, int fromValue, int targetValue){
        TweenValueInt comp = Begin<TweenValueInt>(go, duration);
        comp.from = fromValue;
        comp.to = targetValue;
        comp.callFinish = false;
        // One below from makes the first update's value differ, so the starting number is sent
        // too; callFinish is cleared only here.
        comp.prewValue = comp.from - 1;
        return comp;
    }
}
