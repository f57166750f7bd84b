/*
 * Greys out and disables a control while a spin runs. OnSpinEvent locks it, while OnStopEvent and
 * OnSpinCancelEvent unlock it unless auto mode is on. Locking disables the collider and sets each
 * widget's HSV value to 0.5, skipping labels unless includeLabels is set. Unlocking restores the
 * colours captured in Awake.
 */
using UnityEngine;


public class UISpinButtonLocker : MonoBehaviour
{
    public bool includeLabels;
    public BoxCollider _collider;

    UIWidget[] widgets = new UIWidget[0];
    Color[] startColors;

    public bool lock_on_free_spins = false;
    public bool lock_on_auto_spins = false;

    bool is_locked = false;
    bool is_locked_free_spins = false;
    bool is_locked_auto_spins = false;

    public bool stayLocked;

    void Awake()
    {
        UISlotController.OnSpinEvent += new UISlotController.Event(Lock);
        UISlotController.OnStopEvent += new UISlotController.Event(Unlock);
        UISlotController.OnSpinCancelEvent += new UISlotController.Event(Unlock);
        UISpinButton.OnAutoSpinModeEvent += new UISpinButton.EventBool(OnAutoSpin);

        if (_collider == null)
            _collider = gameObject.GetComponent<BoxCollider>();
        widgets = gameObject.GetComponentsInChildren<UIWidget>();
        startColors = new Color[widgets.Length];

        for (int i = 0; i < widgets.Length; i++)
        {
            startColors[i] = widgets[i].color;
        }
    }

    void OnFreeSpin(int count)
    {
        bool ls = count > 0;

        if (!lock_on_free_spins)
            return;

        is_locked_free_spins = ls;

        LockWidgets(ls);
    }

    /// <summary>
    /// Only records the auto flag. It does not lock or unlock by itself, but it makes LockWidgets
    /// refuse later unlocks while it is set.
    /// </summary>
    void OnAutoSpin(bool autoSpin)
    {
        if (lock_on_auto_spins)
            is_locked_auto_spins = autoSpin;
    }

    public void Lock()
    {
        LockWidgets(true);
    }

    public void Unlock()
    {
        if (!UISpinButton.AutoMode)
        {
            LockWidgets(false);
        }
    }

    /// <summary>
    /// The guards run in order. stayLocked freezes the current state. The auto-spin and free-spin
    /// flags veto unlocking when their options are enabled. A request that matches the current
    /// state does nothing, so repeated calls leave colours alone. For example, a widget at value 1
    /// shows at 0.5 while locked.
    /// </summary>
    void LockWidgets(bool lock_)
    {
        if (stayLocked)
            return;

        if (lock_on_auto_spins && is_locked_auto_spins && !lock_)
            return;


        if (lock_on_free_spins && !lock_ && is_locked_free_spins)
            return;

        if ((lock_ && is_locked) || (!lock_ && !is_locked))
            return;

        is_locked = lock_;

        if (_collider != null)
            _collider.enabled = !lock_;

        for (int i = 0; i < widgets.Length; i++)
        {
            if (!includeLabels && widgets[i] is UILabel)
                continue;

            float h = 0;
            float s = 0;
            float v = 0;
            UtilsColor.RGBToHSV(widgets[i].color, out h, out s, out v);
            widgets[i].color = lock_ ? UtilsColor.HSVToRGB(h, s, 0.5f) : startColors[i];
        }
    }

    void OnDestroy()
    {
        UISlotController.OnSpinEvent -= new UISlotController.Event(Lock);
        UISlotController.OnStopEvent -= new UISlotController.Event(Unlock);
        UISlotController.OnSpinCancelEvent -= new UISlotController.Event(Unlock);
        UISpinButton.OnAutoSpinModeEvent -= new UISpinButton.EventBool(OnAutoSpin);
    }
}
