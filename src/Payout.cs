/*
 * Pressing the widget hides the current slot screen's tutorial and tweens the widget to 1.44 times
 * its size, shifted down and forward. Releasing tweens it back to the position and scale captured
 * in Start.
 */
using UnityEngine;

public class Payout : MonoBehaviour
{
	Vector3 startPosition;
	Vector3 startScale;

	void Start()
	{
		startPosition = transform.localPosition;
		startScale = transform.localScale;
	}

	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			((ScreenSlots)ScreenManager.get_current_screen()).tutorial.SetActive(false);
			TweenScale.Begin(gameObject, 0.2f, new Vector3(1.44f, 1.44f));
			TweenPosition.Begin(gameObject, 0.2f, startPosition + new Vector3(0, -166, -200)); 
		}
		else
		{
			TweenScale.Begin(gameObject, 0.2f, startScale);
			TweenPosition.Begin(gameObject, 0.2f, startPosition); 
		}
	}
}
