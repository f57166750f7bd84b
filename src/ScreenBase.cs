/*
 * Base screen whose defaults subclasses override: an invalid type, game_music at full volume,
 * no-op init and back, and always closable. Start plays background music and reports the screen as
 * loaded.
 */
using UnityEngine;

public class ScreenBase : MonoBehaviour
{
	public virtual EScreen GetScreenType()
	{
		return EScreen.invalid;
	}

	public virtual void Init(object init_params)
	{
	}

	public virtual string GetBackGroungClipName()
	{
		return "game_music";
	}

	public virtual float GetBackGroungVolume()
	{
		return 1.0f;
	}

	public virtual void Start()
	{
		SoundManager.PlayBackgroundMusic();
		ScreenManager.ScreenIsLoaded(GetScreenType());
	}
	
	public virtual void OnBack()
	{
	}

    public virtual bool CanCloseScreen()
    {
        return true;
    }
}
