/*
 * Handles the main spin/stop button. A click spins when idle, and stops the reels once the slot
 * controller signals that stopping is allowed. Holding for one second performs a click and turns
 * on auto mode, which is announced through the static OnAutoSpinModeEvent. Slot controller events
 * switch the label between spin and stop, and lock the button by disabling its collider and
 * graying all child widgets.
 */
using UnityEngine;
using System.Collections;

public class UISpinButton : MonoBehaviour
{
	public delegate void EventBool(bool _auto);

	public static event EventBool OnAutoSpinModeEvent;

	public BoxCollider _collider;

	public UILabel labelSpin;
	public GameObject labelHold;
	private bool isPressed;
	private TweenValueInt tweener;
	private bool disClick = false;

	public static bool m_autoMode = false;

	private bool longPrass;

	private bool isOver = false;

	public Light buttonLight;

	private bool isStopButton;

	void Awake()
	{
		widgets = gameObject.GetComponentsInChildren<UIWidget>();
		UISlotController.OnSpinCancelEvent += OnSpinCancelEvent;
		UISlotController.OnSpinEvent += OnSpinEvent;
		UISlotController.OnStopEvent += OnStopEvent;
		UISlotController.OnCanStopEvent += OnCanStopEvent;
	}

	public static bool AutoMode
	{
		get
		{
			return m_autoMode;
		}
		// The setter raises the event even when the value is unchanged; writing m_autoMode
		// directly skips the event.
		set
		{
			m_autoMode = value;
			if (OnAutoSpinModeEvent != null)
				OnAutoSpinModeEvent(value);
		}
	}


	void OnSpinEvent()
	{
		if (!m_autoMode)
			LockWidgets(true);
	}

	void OnSpinCancelEvent()
	{
		isStopButton = false;
		LockWidgets(false);
	}

	

	void OnStopEvent()
	{
		// After a stop the button stays locked while auto mode is on and unlocks otherwise.
		LockWidgets(m_autoMode);

		labelSpin.text = Localization.instance.Get("lbl_spin");
		labelHold.SetActive(true);
		isStopButton = false;
	}

	void OnCanStopEvent()
	{
		
		labelSpin.text = Localization.instance.Get("lbl_stop");
		labelHold.SetActive(false);
		LockWidgets(false);
		isStopButton = true;

	}

	void OnClick()
	{
		// longPrass suppresses the click that follows the release of a long press, which already
		// clicked from the coroutine.
		if (longPrass)
			return;
		if (isStopButton)
		{
			UISlotController.instance.Stop();
			AutoMode = false;
			LockWidgets(true);
		}
		else
		{
			isStopButton = true;
			LockWidgets(true);
			UISlotController.instance.Spin();
		}
	}

	void OnPress(bool isPressed)
	{
		this.isPressed = isPressed;
		if (isPressed)
		{
			transform.localPosition += 2.0f * Vector3.down;
			StartCoroutine(longPress());
		}
		else {
			transform.localPosition += 2.0f * Vector3.up;

			// longPrass is cleared only at the end of the frame, after the release's OnClick has
			// seen it and returned.
			StartCoroutine(releaseDelay());
		}
	}

	IEnumerator releaseDelay ()
	{
		yield return new WaitForEndOfFrame();

		longPrass = false;
	}

	IEnumerator longPress ()
	{
		float duration = 0;
		// Counts held time with scaled deltaTime. Releasing early ends the loop with duration
		// under 1, and nothing happens.
		while (duration < 1 && isPressed)
		{
			duration += Time.deltaTime;
			yield return null;
		}

		if (duration >= 1)
		{
			// OnClick runs before longPrass is set, so this click acts normally, spinning when
			// idle or stopping when stoppable, before auto mode is turned on.
			OnClick();
			longPrass = true;
			AutoMode = true;
		}
	}

	/// <summary>
	/// Filled from all child widgets in Awake; before that, LockWidgets only changes the collider.
	/// </summary>
	UIWidget[] widgets = new UIWidget[0];

	private void LockWidgets(bool _lock)
	{
		if(_collider != null)
		 _collider.enabled = !_lock;

		for (int i = 0; i < widgets.Length; i++)
		{
			widgets[i].color = _lock ? Color.gray : Color.white;
		}
	}

	void OnDestroy()
	{
		UISlotController.OnSpinCancelEvent -= OnSpinCancelEvent;
		UISlotController.OnSpinEvent -= OnSpinEvent;
		UISlotController.OnStopEvent -= OnStopEvent;
		UISlotController.OnCanStopEvent -= OnCanStopEvent;
	}
}
