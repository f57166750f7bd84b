/*
 * Base for popup windows. Awake fades the background shadow in and shrinks the window, then show
 * plays the open sound and scales the window up. OnWindowShow runs when that tween ends, or at
 * once without a window, and shows an ad banner. hide plays the close sound, fades the shadow and
 * scales the window down, then OnEndHide runs subclass cleanup, notifies the WindowManager and the
 * close callback, hides the banner and destroys the object.
 */
using System;
using UnityEngine;

public class WindowBase : MonoBehaviour 
{
	public WindowData windowData;

	public Transform window;
	public UISprite backgound_shadow;
	public bool custom_sound_open;
	public bool custom_sound_close;
	public string sound_name_open = string.Empty;
	public string sound_name_close = string.Empty;
	/// <summary>
	/// Set by the caller and invoked with windowData after the WindowManager is told of the close.
	/// </summary>
	internal Action<WindowData> OnWindowCloseAction;

	internal virtual float get_shadow_alfa()
	{
		return 0.66f;
	}

	internal virtual bool CanShowBanner()
	{
		return false;
	}

	public virtual EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_invalid;
	}

	public virtual bool OnlyOneInList()
	{
		return true;
	}

	public virtual void Init(object init_params)
	{

	}

	void Awake()
	{
		if(backgound_shadow != null)
		{
			TweenAlpha.Begin(backgound_shadow.gameObject, 0.3f, 0.0f, get_shadow_alfa());
		}

		if(window != null)
		{
			// Starting at 1% scale lets the show tween grow the window from almost nothing; z
			// stays 1.
			window.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		}
	}
	
	public void show()
	{
		// With custom_sound_open set but no name, no open sound plays; the default sound plays
		// only when the flag is off.
		if (custom_sound_open) 
		{
			if (sound_name_open != string.Empty)
			{
				SoundManager.PlayFX (sound_name_open);
			}			
		} 
		else 
		{
			SoundManager.PlayFX ("window-open");
		}
		if(window != null)
		{
			SlotTweenScale tween = SlotTweenScale.Begin(window.gameObject, ETweenType.window_show, Vector3.one);
			// The tween calls OnWindowShow by name on this object when it finishes, so subclass
			// overrides still run.
			tween.eventReciever = gameObject;
			tween.functionName = "OnWindowShow";
		}
		else
		{			
			OnWindowShow();
		}
	}

	public virtual void OnWindowShow()
	{
		EGameWindow wnd = GetWindowType ();
		// Help, promo, big win and mega win windows show no banner, and the same list in OnEndHide
		// skips hiding it.
		if(!wnd.Equals(EGameWindow.wnd_help) && !wnd.Equals(EGameWindow.wnd_promo) && !wnd.Equals(EGameWindow.wnd_big_win) && !wnd.Equals(EGameWindow.wnd_mega_win))
        {
            if (CustomAdsHandlar.active)
                CustomAdsHandlar.ShowBanner();
            else
                GoogleAdsHandler.ShowBanner();
        }
    }

	public virtual void hide()
	{
		// Stops the open sound, chosen by the same rules as show, before the close sound starts.
		if (custom_sound_open) 
		{
			if (sound_name_open != string.Empty)
			{
				SoundManager.StopFX (sound_name_open);
			}			
		} 
		else 
		{
			SoundManager.StopFX ("window-open");
		}

		if (custom_sound_close) 
		{
			if (sound_name_close != string.Empty)
			{
				SoundManager.PlayFX (sound_name_close);
			}			
		} 
		else 
		{
			SoundManager.PlayFX ("window-close");
		}
		
		if(backgound_shadow != null)
		{
			TweenAlpha.Begin(backgound_shadow.gameObject, 0.3f, get_shadow_alfa(), 0.0f);
		}
		
		if(window != null)
		{
			SlotTweenScale tween = SlotTweenScale.Begin(window.gameObject, ETweenType.window_hide, Vector3.one);
			tween.eventReciever = gameObject;
			tween.functionName = "OnEndHide";
		}
		else
		{
			OnEndHide();
		}
	}
	
	private void OnEndHide()
	{
		// Subclass cleanup runs before the manager and callback hear of the close, and all of it
		// before Destroy removes the object at the end of the frame.
		OnWindowClose();

		WindowManager.OnWindowClose(this);

		if (OnWindowCloseAction != null)
		{
			OnWindowCloseAction(windowData);
		}

		EGameWindow wnd = GetWindowType ();
		if(!wnd.Equals(EGameWindow.wnd_help) && !wnd.Equals(EGameWindow.wnd_promo) && !wnd.Equals(EGameWindow.wnd_big_win) && !wnd.Equals(EGameWindow.wnd_mega_win))
        {
            if (CustomAdsHandlar.active)
                CustomAdsHandlar.HideBanner();
            else
                GoogleAdsHandler.HideBanner();
        }

        Destroy(gameObject);
	}

	public virtual void OnWindowClose()
	{

	}

	public virtual void OnBack()
	{
		hide ();
	}
}
