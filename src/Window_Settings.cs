/*
 * Settings window with checkboxes for music, sound and the current slot screen's Hundle object.
 * Init seeds each checkbox's start state; the handlers write changes back through SoundManager, or
 * toggle the object and store the choice in PlayerPrefs.
 */
using UnityEngine;

public class Window_Settings : WindowBase
{
	public UICheckbox checkboxMusic;
    public UICheckbox checkboxSound;
    public UICheckbox checkboxHandle;

	private GameObject handle;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_settings;
    }

	internal override bool CanShowBanner()
	{
		return true;
	}

    public override void Init(object init_params)
    {
		// Requires the current screen to be a ScreenSlots; otherwise the as-cast gives null and
		// reading Hundle throws.
		handle = (ScreenManager.get_current_screen() as ScreenSlots).Hundle;

        checkboxMusic.startsChecked = SoundManager.enable_music;
        checkboxSound.startsChecked = SoundManager.enable_sound;
		checkboxHandle.startsChecked = handle.activeSelf;
    }

    private void OnCheckMusic(bool isChecked)
    {
        SoundManager.set_enable_music(isChecked);
    }

    private void OnCheckSound(bool isChecked)
    {
        SoundManager.set_enable_sound(isChecked);
    }

	private void OnCheckHundle(bool isChecked)
	{
		handle.SetActive(isChecked);
		// Saved as 1 or 0 under SHOW_HANDLE and flushed at once.
		PlayerPrefs.SetInt("SHOW_HANDLE", isChecked ? 1 : 0);
		PlayerPrefs.Save();
	}
}
