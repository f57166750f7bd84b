/*
 * Plays effects and looped music from Resources/sounds through AudioSources on one holder object
 * kept across scene loads. Each effect name keeps its own source, which later plays reuse. The
 * switches are saved as volumes: audiovul as 1 or 0, musicvul as 0.8 or 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager
{
	static GameObject holder;
	static AudioSource music;
	static Dictionary<string, AudioSource> fx = new Dictionary<string, AudioSource>();

	/// <summary>
	/// Read once when the class is first used; any saved value above zero counts as on.
	/// </summary>
	public static bool enable_sound = PlayerPrefs.GetFloat("audiovul", 1f) > 0f;
	public static bool enable_music = PlayerPrefs.GetFloat("musicvul", 0.8f) > 0f;

	public static void set_enable_sound(bool enable)
	{
		enable_sound = enable;
		PlayerPrefs.SetFloat("audiovul", enable ? 1f : 0f);
		PlayerPrefs.Save();
		if (!enable)
		{
			// Turning sound off stops every effect, looped or not; music is not touched.
			foreach (AudioSource source in fx.Values)
				source.Stop();
		}
	}

	public static void set_enable_music(bool enable)
	{
		enable_music = enable;
		PlayerPrefs.SetFloat("musicvul", enable ? 0.8f : 0f);
		PlayerPrefs.Save();
		PlayBackgroundMusic();
	}

	static GameObject Holder()
	{
		if (holder == null)
		{
			holder = new GameObject("SoundManager");
			Object.DontDestroyOnLoad(holder);
			// A rebuilt holder has none of the old sources, so the cached references are dropped.
			music = null;
			fx.Clear();
		}
		return holder;
	}

	public static void PlayFX(string name, bool loop = false, float volume = 1f, float pitch = 1f)
	{
		if (!enable_sound)
			return;

		AudioSource source;
		// With no holder, a fresh source is made even if the name is cached.
		if (holder == null || !fx.TryGetValue(name, out source))
		{
			source = Holder().AddComponent<AudioSource>();
			source.clip = Resources.Load("sounds/" + name) as AudioClip;
			fx[name] = source;
		}
		source.loop = loop;
		// Scaled by the saved sound volume, which is 1 when sound is on.
		source.volume = volume * PlayerPrefs.GetFloat("audiovul", 1f);
		source.pitch = pitch;
		source.Play();
	}

	public static void StopFX(string name)
	{
		if (fx.ContainsKey(name))
			fx[name].Stop();
	}

	public static void StopLongFX()
	{
		foreach (AudioSource source in fx.Values)
		{
			if (source.loop)
				source.Stop();
		}
	}

	public static void PlayBackgroundMusic()
	{
		ScreenBase screen = ScreenManager.get_current_screen();
		// The clip name and volume come from the current screen, so without a screen nothing
		// plays.
		if (screen == null)
			return;

		if (music == null)
			music = Holder().AddComponent<AudioSource>();
		music.clip = Resources.Load("sounds/" + screen.GetBackGroungClipName()) as AudioClip;
		music.loop = true;
		music.volume = screen.GetBackGroungVolume() * PlayerPrefs.GetFloat("musicvul", 0.8f);
		if (enable_music)
			music.Play();
		else
			music.Stop();
	}
}
