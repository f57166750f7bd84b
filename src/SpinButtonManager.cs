/*
 * Drives a spin button that spins on release and turns on auto-spin when held longer than
 * pressedTime. Auto mode changes arrive through UISpinButton's static event; they move the spin
 * label down and show the auto label, or undo both. A press while auto mode is on turns auto-spin
 * off through the slot controller instead of spinning.
 */
using UnityEngine;

public class SpinButtonManager : MonoBehaviour 
{
	private bool isPlaying;

	public static bool isAuto = false;
	private bool isPressed;
	public float pressedTime;

	public	UILabel	labelAuto;
	public	UILabel	labelSpin;

	void Awake()
	{
		UISpinButton.OnAutoSpinModeEvent += OnAutoSpinModeChanged;
		UISlotController.OnSpinEvent += OnSpinEvent;
		UISlotController.OnStopEvent += OnStopEvent;
	}

	void OnAutoSpinModeChanged(bool _autoSpin)
	{
		if (_autoSpin)
			SetAutoMode();
		else
			ResetAutoSpinMode();
	}

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			// pressBegin is the press time that Update measures against. Clearing isPressed on an
			// auto press keeps Update from also starting auto mode.
			pressBegin = Time.time;
			if (isAuto)
			{
				UISlotController.instance.SetAutoSpinMode(false);
				isPressed = false;
				return;
			}
		}
		else
		{
			// Every release zeroes pressBegin and sends a spin.
			pressBegin = 0f;
			SendSpin();
		}
		isPressed = pressed;
	}

	private float pressBegin;
	void Update()
	{
		// Fires once per hold: after more than pressedTime seconds it enables auto-spin, spins,
		// and clears both flags so later frames skip it.
		if (pressBegin != 0f && isPressed && Time.time - pressBegin > pressedTime)
		{

			if (isPressed)
			{
				UISlotController.instance.SetAutoSpinMode(true);
				SendSpin();
				isPressed = false;
				pressBegin = 0f;
			}
			return;
		}
	}

	void SendSpin()
	{
		UISlotController.instance.Spin();
	}

	private void ResetAutoSpinMode()
	{
		// Both mode setters return early when already in the requested state, so repeated events
		// don't reapply the label offsets.
		if (!isAuto)
			return;
		isAuto = false;
		labelAuto.alpha = 0;
		Vector3 pos = labelSpin.transform.localPosition;
		pos.y = 0;
		labelSpin.transform.localPosition = pos;
		isPressed = false;
	}

	private void SetAutoMode()
	{
		if (isAuto)
			return;

		isAuto = true;

			Vector3 pos = labelSpin.transform.localPosition;
			pos.y = -14;
			labelSpin.transform.localPosition = pos;
			labelAuto.alpha = 1;

	}

	void OnSpinEvent()
	{
		isPlaying = true;
	}

	void OnStopEvent()
	{
		isPlaying = false;
	}

	void OnFreeSpin(int free_count)
	{
		// Any positive count shows as "free:" plus the count, so 3 gives free:3; zero or less
		// shows SPIN.
		labelSpin.text = (free_count > 0 ? "free:" + free_count : "SPIN");
	}

	void OnDestroy()
	{
		UISpinButton.OnAutoSpinModeEvent -= OnAutoSpinModeChanged;
		UISlotController.OnSpinEvent -= OnSpinEvent;
		UISlotController.OnStopEvent -= OnStopEvent;
	}
}
