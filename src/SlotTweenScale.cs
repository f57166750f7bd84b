/*
 * Scales an object to the target size times its curve value; Begin sets the duration to the
 * curve's last key time.
 */
using UnityEngine;

public class SlotTweenScale : UITweener
{
	public Vector3 to = Vector3.one;
	public AnimationCurve curve;
	public GameObject eventReciever;
	public string functionName;

	protected override void OnUpdate(float factor)
	{
		// factor runs from 0 to 1, and multiplying by duration turns it back into curve time: at
		// factor 0.5 of a 0.3 show tween, the curve is read at 0.15.
		transform.localScale = to * curve.Evaluate(factor * duration);

		// Once factor reaches 1 the receiver is told; it may lack the method.
		if (factor >= 1f && eventReciever != null && !string.IsNullOrEmpty(functionName))
			eventReciever.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}

	public static SlotTweenScale Begin(GameObject go, ETweenType type, Vector3 to)
	{
		AnimationCurve curve = SlotTweenManager.get_curve(type);
		SlotTweenScale comp = UITweener.Begin<SlotTweenScale>(go, curve.keys[curve.keys.Length - 1].time);
		comp.curve = curve;
		comp.to = to;
		return comp;
	}
}
